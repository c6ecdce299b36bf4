/*
 * Gives one shared manager for Usage records and refreshes the usage reference list from files the
 * central server sends. UpdateReference passes ReplaceReference a function that reads the received
 * XML, using the schema name usage.xsd, into a UsageList and hands back its usages.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.events;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.manager
{
    public class UsageManager : OrmModelManager<Usage>, IUsageManager
    {
        private static readonly UsageManager instance = new UsageManager();

        public static UsageManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(Usage);
        }

        public bool IsElementByTitleExists(string title)
        {
            return IsTitleExists(title);
        }

        /// <summary>
        /// Replaces the usage list with that of a reference file from the central server.
        /// </summary>
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            ReplaceReference(arm, e, xml => XmlParser.Parse<UsageList>(xml, "usage.xsd").Usages);
        }

        [XmlRoot("usages")]
        public class UsageList
        {
            /// <summary>
            /// With XmlElement on a list, each usage element sits directly under usages and becomes
            /// one entry, with no extra wrapper element.
            /// </summary>
            [XmlElement("usage")]
            public List<Usage> Usages = new List<Usage>();
        }
    }
}
