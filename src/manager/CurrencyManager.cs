/*
 * Stores currencies through the ORM base class, with one shared instance. It can look up a
 * currency by code, or replace the whole currency list from a central reference file whose XML is
 * read into the nested CurrencyList against the currency schema.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.manager
{
    public class CurrencyManager : OrmModelManager<Currency>, ICurrencyManager
    {
        private static readonly CurrencyManager instance = new CurrencyManager();

        public static CurrencyManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(Currency);
        }

        /// <summary>The currency of that code, or null.</summary>
        public Currency GetCurrencyByCode(string code)
        {
            // The code is bound as the named parameter; if several rows match, only the first is
            // returned.
            return FindFirst("from Currency c where c.Code = :code", "code", code);
        }

        /// <summary>
        /// Replaces the currency list with that of a reference file from the central server.
        /// </summary>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            // The lambda only turns the file's XML into currencies; ReplaceReference swaps them in
            // for the workstation.
            ReplaceReference(arm, e, xml => XmlParser.Parse<CurrencyList>(xml, "currency.xsd").Currencies);
        }

        /// <summary>
        /// These names must match the file: a currencies root with one currency element per entry.
        /// </summary>
        [XmlRoot("currencies")]
        public class CurrencyList
        {
            [XmlElement("currency")]
            public List<Currency> Currencies = new List<Currency>();
        }
    }
}
