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

        [XmlElement("form")]
        public List<FormSettings> FormSettingsList = new List<FormSettings>();

        /// <summary>The stored layout of the form, null when there is none.</summary>
        public FormSettings GetFormSettings(string formName)
        {
            return FormSettingsList.Find(f => f.FormName == formName);
        }

        /// <summary>Stores the form's layout in place of one of the same form.</summary>
        public void AddFormSettings(FormSettings formSettings)
        {
            FormSettingsList.RemoveAll(f => f.FormName == formSettings.FormName);
            FormSettingsList.Add(formSettings);
        }

        public string ToXml()
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(GetType()).Serialize(writer, this);
            return writer.ToString();
        }
    }

    /// <summary>The layout of one form's grids.</summary>
    public class FormSettings
    {
        [XmlAttribute("name")]
        public string FormName;

        [XmlElement("grid")]
        public List<GridSettings> GridSettingsList = new List<GridSettings>();

        public FormSettings()
        {
        }

        public FormSettings(string formName)
        {
            FormName = formName;
        }

        /// <summary>The stored layout of the grid, null when there is none.</summary>
        public GridSettings GetGridSettings(string gridName)
        {
            return GridSettingsList.Find(g => g.GridName == gridName);
        }

        /// <summary>Stores the grid's layout in place of one of the same grid.</summary>
        public void AddGridSettings(GridSettings gridSettings)
        {
            GridSettingsList.RemoveAll(g => g.GridName == gridSettings.GridName);
            GridSettingsList.Add(gridSettings);
        }
    }

    /// <summary>The layout of one grid: the row header width and each column.</summary>
    public class GridSettings
    {
        [XmlAttribute("name")]
        public string GridName;

        public int RowHeadersWidth;

        [XmlElement("column")]
        public List<ColumnSettings> ColumnSettingsList = new List<ColumnSettings>();

        public GridSettings()
        {
        }

        public GridSettings(string gridName)
        {
            GridName = gridName;
        }
    }

    /// <summary>
    /// One column of a grid: visible or not, its place on screen (DisplayIndex), its place in the
    /// grid's column collection (Index) and its width.
    /// </summary>
    public class ColumnSettings
    {
        [XmlAttribute("name")]
        public string Name;

        [XmlAttribute("visible")]
        public bool Visible;

        [XmlAttribute("displayIndex")]
        public int DisplayIndex;

        [XmlAttribute("index")]
        public int Index;

        [XmlAttribute("width")]
        public int Width;

        public ColumnSettings()
        {
        }

        public ColumnSettings(string name, bool visible, int displayIndex, int index, int width)
        {
            Name = name;
            Visible = visible;
            DisplayIndex = displayIndex;
            Index = index;
            Width = width;
        }
    }
}
