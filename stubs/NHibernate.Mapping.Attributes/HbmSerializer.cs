// Stand-in for the NHibernate.Mapping.Attributes library (its package is not served by this
// machine's NuGet), written from this project's callers: only the attributes and members they
// use. It has no NHibernate dependency; HbmSerializer only writes hbm XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>
    /// Turns the mapping attributes of one class into an hbm document
    /// (urn:nhibernate-mapping-2.2) for <c>Configuration.AddInputStream</c>.
    /// </summary>
    public class HbmSerializer
    {
        private const string Ns = "urn:nhibernate-mapping-2.2";
        private const BindingFlags DeclaredInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static HbmSerializer Default { get; } = new HbmSerializer();

        /// <summary>
        /// The mapping of <paramref name="type"/>, which must carry a <see cref="ClassAttribute"/>,
        /// as a UTF-8 document positioned at 0. Members are the instance properties and fields of
        /// the type and its bases, base first; the &lt;id&gt; is written before the rest.
        /// </summary>
        public MemoryStream Serialize(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            var cls = (ClassAttribute)Attribute.GetCustomAttribute(type, typeof(ClassAttribute), true);
            if (cls == null)
                throw new ArgumentException("Type " + type.FullName + " has no [Class] attribute.", nameof(type));

            var members = CollectMembers(type);
            var ids = new List<KeyValuePair<MemberInfo, BaseAttribute[]>>();
            var rest = new List<KeyValuePair<MemberInfo, BaseAttribute[]>>();
            foreach (var m in members)
            {
                var attrs = Attribute.GetCustomAttributes(m, typeof(BaseAttribute), true)
                    .Cast<BaseAttribute>().OrderBy(a => a.Position).ToArray();
                if (attrs.Length == 0) continue;
                var entry = new KeyValuePair<MemberInfo, BaseAttribute[]>(m, attrs);
                if (attrs.Any(a => a is IdAttribute)) ids.Add(entry); else rest.Add(entry);
            }
            if (ids.Count > 1)
                throw new ArgumentException("Type " + type.FullName + " has more than one [Id] member.", nameof(type));

            var stream = new MemoryStream();
            var settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                Indent = true,
                IndentChars = "  ",
                CloseOutput = false,
            };
            using (var w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("hibernate-mapping", Ns);
                w.WriteStartElement("class", Ns);
                string className = cls.NameType != null ? TypeName(cls.NameType)
                    : !string.IsNullOrEmpty(cls.Name) ? cls.Name
                    : TypeName(type);
                Attr(w, "name", className);
                Attr(w, "table", cls.Table);
                Attr(w, "schema", cls.Schema);
                if (cls.LazySpecified) Attr(w, "lazy", Bool(cls.Lazy));

                foreach (var e in ids) WriteMember(w, e.Key, e.Value);
                foreach (var e in rest) WriteMember(w, e.Key, e.Value);

                w.WriteEndElement(); // class
                w.WriteEndElement(); // hibernate-mapping
                w.WriteEndDocument();
            }
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Properties and fields, base class first, each level declared-only. An overriding
        /// property takes the place of the one it overrides (its attributes are then read with
        /// inheritance, so those on the base declaration still count).
        /// </summary>
        private static List<MemberInfo> CollectMembers(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);

            var result = new List<MemberInfo>();
            var propertySlots = new Dictionary<MethodInfo, int>();
            foreach (var t in chain)
            {
                foreach (var p in t.GetProperties(DeclaredInstance))
                {
                    if (p.GetIndexParameters().Length > 0) continue;
                    var accessor = p.GetGetMethod(true) ?? p.GetSetMethod(true);
                    var root = accessor?.GetBaseDefinition();
                    int slot;
                    if (root != null && propertySlots.TryGetValue(root, out slot))
                    {
                        result[slot] = p;
                        continue;
                    }
                    if (root != null) propertySlots[root] = result.Count;
                    result.Add(p);
                }
                foreach (var f in t.GetFields(DeclaredInstance))
                    result.Add(f);
            }
            return result;
        }

        private static void WriteMember(XmlWriter w, MemberInfo member, BaseAttribute[] attrs)
        {
            IdAttribute id = attrs.OfType<IdAttribute>().FirstOrDefault();
            GeneratorAttribute generator = attrs.OfType<GeneratorAttribute>().FirstOrDefault();
            BagAttribute bag = attrs.OfType<BagAttribute>().FirstOrDefault();
            var inBag = attrs.Where(a => a is KeyAttribute || a is OneToManyAttribute
                                         || a is ManyToManyAttribute || a is ElementAttribute).ToArray();

            if (generator != null && id == null)
                throw new InvalidOperationException(Where(member) + " has [Generator] without [Id].");
            if (inBag.Length > 0 && bag == null)
                throw new InvalidOperationException(Where(member) + " has collection parts without [Bag].");

            // Only [Id], [Property], [ManyToOne] and [Bag] write an element here, while
            // [Generator] and the bag parts are read inside those. Any other mapping attribute on
            // a member is passed over in this stub. The library, unlike this stub, maps its wider
            // set of hbm elements, such as sets, lists, components and versions.
            foreach (var a in attrs)
            {
                if (a is IdAttribute)
                    WriteId(w, member, id, generator);
                else if (a is PropertyAttribute)
                    WriteProperty(w, member, (PropertyAttribute)a);
                else if (a is ManyToOneAttribute)
                    WriteManyToOne(w, member, (ManyToOneAttribute)a);
                else if (a is BagAttribute)
                    WriteBag(w, member, bag, inBag);
            }
        }

        private static void WriteId(XmlWriter w, MemberInfo member, IdAttribute id, GeneratorAttribute generator)
        {
            w.WriteStartElement("id", Ns);
            WriteName(w, member, id.Name);
            Attr(w, "column", id.Column);
            Attr(w, "type", TypeOf(id.TypeType, id.Type));
            Attr(w, "unsaved-value", id.UnsavedValue);
            w.WriteStartElement("generator", Ns);
            Attr(w, "class", generator == null || string.IsNullOrEmpty(generator.Class) ? "assigned" : generator.Class);
            w.WriteEndElement();
            w.WriteEndElement();
        }

        private static void WriteProperty(XmlWriter w, MemberInfo member, PropertyAttribute p)
        {
            w.WriteStartElement("property", Ns);
            WriteName(w, member, p.Name);
            Attr(w, "column", p.Column);
            Attr(w, "type", TypeOf(p.TypeType, p.Type));
            if (p.Length > 0) Attr(w, "length", p.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (p.NotNullSpecified) Attr(w, "not-null", Bool(p.NotNull));
            if (p.InsertSpecified) Attr(w, "insert", Bool(p.Insert));
            if (p.UpdateSpecified) Attr(w, "update", Bool(p.Update));
            Attr(w, "formula", p.Formula);
            w.WriteEndElement();
        }

        private static void WriteManyToOne(XmlWriter w, MemberInfo member, ManyToOneAttribute m)
        {
            w.WriteStartElement("many-to-one", Ns);
            WriteName(w, member, m.Name);
            Attr(w, "column", m.Column);
            Attr(w, "class", TypeOf(m.ClassType, m.Class));
            if (m.LazySpecified) Attr(w, "lazy", m.Lazy == Laziness.False ? "false" : m.Lazy == Laziness.Proxy ? "proxy" : "no-proxy");
            Attr(w, "cascade", m.Cascade);
            Attr(w, "not-found", m.NotFound);
            Attr(w, "fetch", m.Fetch);
            if (m.InsertSpecified) Attr(w, "insert", Bool(m.Insert));
            if (m.UpdateSpecified) Attr(w, "update", Bool(m.Update));
            if (m.NotNullSpecified) Attr(w, "not-null", Bool(m.NotNull));
            w.WriteEndElement();
        }

        private static void WriteBag(XmlWriter w, MemberInfo member, BagAttribute b, BaseAttribute[] parts)
        {
            w.WriteStartElement("bag", Ns);
            WriteName(w, member, b.Name);
            Attr(w, "table", b.Table);
            if (b.LazySpecified) Attr(w, "lazy", b.Lazy == CollectionLazy.True ? "true" : b.Lazy == CollectionLazy.False ? "false" : "extra");
            Attr(w, "cascade", b.Cascade);
            if (b.InverseSpecified) Attr(w, "inverse", Bool(b.Inverse));
            Attr(w, "order-by", b.OrderBy);
            Attr(w, "fetch", b.Fetch);

            // The hbm schema wants <key> before the element mapping, whatever the positions say.
            var key = parts.OfType<KeyAttribute>().FirstOrDefault();
            if (key == null)
                throw new InvalidOperationException(Where(member) + " has [Bag] without [Key].");
            w.WriteStartElement("key", Ns);
            Attr(w, "column", key.Column);
            w.WriteEndElement();

            var elementPart = parts.FirstOrDefault(a => !(a is KeyAttribute));
            if (elementPart == null)
                throw new InvalidOperationException(Where(member) + " has [Bag] without [OneToMany], [ManyToMany] or [Element].");
            if (elementPart is OneToManyAttribute)
            {
                var o = (OneToManyAttribute)elementPart;
                w.WriteStartElement("one-to-many", Ns);
                Attr(w, "class", TypeOf(o.ClassType, o.Class));
                w.WriteEndElement();
            }
            else if (elementPart is ManyToManyAttribute)
            {
                var m = (ManyToManyAttribute)elementPart;
                w.WriteStartElement("many-to-many", Ns);
                Attr(w, "class", TypeOf(m.ClassType, null));
                Attr(w, "column", m.Column);
                w.WriteEndElement();
            }
            else
            {
                var e = (ElementAttribute)elementPart;
                w.WriteStartElement("element", Ns);
                Attr(w, "column", e.Column);
                Attr(w, "type", TypeOf(e.TypeType, e.Type));
                if (e.Length > 0) Attr(w, "length", e.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>
        /// name= (the member name unless given); a field mapped under its own name also gets
        /// access="field", since NHibernate otherwise looks for a property.
        /// </summary>
        private static void WriteName(XmlWriter w, MemberInfo member, string name)
        {
            if (string.IsNullOrEmpty(name)) name = member.Name;
            Attr(w, "name", name);
            if (member is FieldInfo && name == member.Name) Attr(w, "access", "field");
        }

        private static string TypeOf(Type type, string name)
        {
            return type != null ? TypeName(type) : name;
        }

        /// <summary>
        /// How a type is named in the hbm: "FullName, AssemblyName" (nested types keep their '+'),
        /// except types of mscorlib, which get the short name NHibernate knows (Int32, String,
        /// DateTime...), byte[] which becomes "BinaryBlob", and Nullable&lt;T&gt; which is named as T.
        /// </summary>
        internal static string TypeName(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(byte[])) return "BinaryBlob";
            if (type.Assembly == typeof(object).Assembly)
            {
                if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(DateTimeOffset)
                    || type == typeof(TimeSpan) || type == typeof(Guid))
                    return type.Name;
                return type.FullName;
            }
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        private static string Where(MemberInfo member)
        {
            return member.DeclaringType.FullName + "." + member.Name;
        }

        private static string Bool(bool value)
        {
            return value ? "true" : "false";
        }

        private static void Attr(XmlWriter w, string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) w.WriteAttributeString(name, value);
        }
    }
}
