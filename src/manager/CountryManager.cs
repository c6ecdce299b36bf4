/*
 * Replaces the stored Country reference table with an XML file received during sync, then records
 * that file's version for the given Arm. UpdateReference reads and parses the file. It calls
 * ClearReference to delete every Country row, inserts each parsed country through createModel, and
 * lastly calls SaveReferenceFileVersion. One shared instance is reached through Instance, which
 * the nested class creates lazily.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using NHibernate;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using static JalvaTor.Framework.util.xml.PojoClasses;



namespace JalvaTor.Carnet.manager
{
    public class CountryManager : OrmModelManager<Country>, ICountryManager
    {
        public static CountryManager Instance
        {
            get { return Nested.CountryManager; }
        }

        public override Type getModelClass()
        {
            return typeof(Country);
        }

        /// <summary>
        /// Returns without touching the table when the stream text is empty or parsing yields no
        /// countries, so an empty file does not wipe existing rows. Parse and application
        /// exceptions are rethrown, and any other failure is wrapped under the key
        /// error_update_reference_acod.
        /// </summary>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            StreamReader sr = new StreamReader(e.Content, Encoding.UTF8);
            String xml = sr.ReadToEnd();
            if (String.IsNullOrEmpty(xml))
                return;

            try
            {
                // The second argument names the schema file handed to the parser.
                IList<Country> Countries = XmlParser.ParseCountry(xml, "country.xsd");

                if (Countries == null || Countries.Count == 0)
                    return;

                // Old countries are deleted before new ones are inserted, in a separate
                // transaction, so a failure while inserting can leave the table partly filled;
                // the failure is thrown and the version is not recorded, so the next sync brings
                // the file again.
                ClearReference();

                foreach (Country Country in Countries)
                {
                    createModel(Country);
                }

                SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch (AppParseException ex)
            {
                throw ex;
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_update_reference_acod", ex);
            }
        }

        /// <summary>
        /// Deletes all Country rows with an HQL query, then flushes and commits in its own
        /// transaction before closing the session. Errors other than AppException become
        /// system_error.
        /// </summary>
        private void ClearReference()
        {
            try
            {
                ISession saveSession = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                saveSession.Delete("FROM Country country");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                saveSession.Close();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("system_error", ex);
            }
        }

        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            IArmFileVersionManager manager = ArmFileVersionManager.Instance;

            // The record is looked up by arm and file name. When none exists the method returns
            // silently and no version is saved.
            ArmFileVersion aFV = manager.GetArmFileVersion(arm, fileVersion.name);
            if (aFV == null)
                return;

            try
            {
                // The version arrives as text, so "12" is stored as 12. A non-numeric value makes
                // int.Parse throw, and the error is wrapped with the file name appended to the
                // key, for example error_save_fileversion_reference_country for a file named
                // country.
                aFV.Version = int.Parse(fileVersion.version);
                manager.updateModel(aFV);
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        #region  Вложенный класс Nested
        private class Nested
        {
            /// <summary>
            /// The empty static constructor keeps the field from being initialised ahead of first
            /// use, so the single CountryManager is created when Instance is first read.
            /// </summary>
            static Nested()
            {
            }
            internal static readonly CountryManager CountryManager = new CountryManager();
        }
        #endregion
    }
}
