/*
 * An NHibernate-mapped entity stored in table CERTIFICATE_SEARCH, with an integer key Id in column
 * ID and a Title in column TITLE. Lazy is false, so it is not loaded through a lazy proxy. Its
 * description shows only the id.
 */
using NHibernate.Mapping.Attributes;
using System;
using JalvaTor.Framework.model;

namespace JalvaTor.Carnet.models
{
    [Class(Table = "CERTIFICATE_SEARCH", NameType = typeof(CertificateSearch), Lazy = false)]
    public class CertificateSearch : AbstractModel
    {
        #region Fields

        private int id;
        private string title;

        #endregion

        #region Constructors

        public CertificateSearch() { }

        /// <summary>
        /// goodTitle is stored as Title.
        /// </summary>
        public CertificateSearch(int id, string goodTitle)
        {
            this.id = id;
            this.title = goodTitle;
        }

        #endregion

        #region Properties

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        } 

        [Property(0, Name = "Title", Column = "TITLE", TypeType = typeof(string))]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        } 

        #endregion

        #region Methods

        public override string getDescription()
        {
            // Shows the id in parentheses, so Id 7 gives "(7)". Title is not included.
            return "(" + id + ")";
        } 

        #endregion
    }
}
