using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace JalvaTor.Framework.gui
{
    /// <summary>
    /// Reads a TableLayoutPanel's LayoutSettings from a form's resources (its column and row
    /// styles and cells, as the designer writes them) so that a panel under Mono takes them.
    /// Mono's panel takes settings only when they come marked as deserialised; its own converter
    /// leaves that mark off and the panel throws "LayoutSettings value cannot be set directly".
    /// This converter sets the mark where it exists and does nothing more elsewhere. It is
    /// registered for TableLayoutSettings when the assembly loads, before any form reads its
    /// resources.
    /// </summary>
    public class TableLayoutSettingsConverter : TableLayoutSettingsTypeConverter
    {
        private static readonly FieldInfo deserialised =
            typeof(TableLayoutSettings).GetField("isSerialized", BindingFlags.Instance | BindingFlags.NonPublic);

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            if (deserialised != null)
            {
                TypeDescriptor.AddAttributes(typeof(TableLayoutSettings), new TypeConverterAttribute(typeof(TableLayoutSettingsConverter)));
            }
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object settings = base.ConvertFrom(context, culture, value);
            if (settings is TableLayoutSettings)
            {
                deserialised.SetValue(settings, true);
            }
            return settings;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method the runtime runs when the assembly loads; .NET Framework 4.8 has the
    /// feature but not the attribute the compiler looks for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
