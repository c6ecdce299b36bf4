using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using NHibernate.Event;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// A model that keeps part of itself only as XML in its XmlContent column (a certificate:
    /// holder, representatives, countries, goods) gets that part back when it is loaded, so what
    /// is sent to the central server, or stored again, is the whole model. Only members without
    /// a column of their own are set, and only where the XML says otherwise. XML that cannot
    /// be read leaves the model as its columns give it (the error is logged).
    /// </summary>
    public class XmlContentLoadListener : IPostLoadEventListener
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(XmlContentLoadListener));

        public void OnPostLoad(PostLoadEvent @event)
        {
            object entity = @event.Entity;
            PropertyInfo content = entity.GetType().GetProperty("XmlContent");
            string xml = content == null ? null : content.GetValue(entity) as string;
            if (string.IsNullOrEmpty(xml))
                return;
            object whole;
            try
            {
                whole = new XmlSerializer(entity.GetType()).Deserialize(new StringReader(xml));
            }
            catch (InvalidOperationException e)
            {
                log.Error("XmlContent of " + entity.GetType().Name + " " + @event.Id + " cannot be read", e);
                return;
            }
            foreach (PropertyInfo property in entity.GetType().GetProperties())
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || IsStoredOrIgnored(property))
                    continue;
                object value = property.GetValue(whole);
                if (!Equals(value, property.GetValue(entity)))
                    property.SetValue(entity, value);
            }
        }

        private static bool IsStoredOrIgnored(PropertyInfo property)
        {
            return property.GetCustomAttributes(true).Any(a => a is XmlIgnoreAttribute
                || a.GetType().Namespace == typeof(NHibernate.Mapping.Attributes.PropertyAttribute).Namespace);
        }
    }
}
