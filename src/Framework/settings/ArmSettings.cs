using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace JalvaTor.Framework.settings
{
    /// <summary>
    /// Named values of one workstation (reference-number range, archive folder, ...), stored as
    /// XML in the workstation's record.
    /// </summary>
    [XmlRoot("armSettings")]
    public class ArmSettings
    {
        [XmlElement("setting")]
        public List<SettingValue> Values = new List<SettingValue>();

        public string GetString(string key)
        {
            SettingValue value = Values.Find(v => v.Name == key);
            return value == null ? null : value.Value;
        }

        public int GetInt(string key)
        {
            int result;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public void SetValue(string key, object value)
        {
            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            SettingValue setting = Values.Find(v => v.Name == key);
            if (setting == null)
            {
                Values.Add(new SettingValue { Name = key, Value = text });
            }
            else
            {
                setting.Value = text;
            }
        }

        public string ToXml()
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(GetType()).Serialize(writer, this);
            return writer.ToString();
        }

        public static T FromXml<T>(string xml) where T : new()
        {
            if (string.IsNullOrEmpty(xml))
            {
                return new T();
            }
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }
    }

    public class SettingValue
    {
        [XmlAttribute("name")]
        public string Name;

        [XmlText]
        public string Value;
    }

    /// <summary>
    /// One user's display settings: page size, grid font, and the layout of each form.
    /// </summary>
    [XmlRoot("userSettings")]
    public class UserSettings
    {
        public int ItemCountOnPage;

        public float GridFontSize;

        public string ToXml()
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(GetType()).Serialize(writer, this);
            return writer.ToString();
        }
    }
}
