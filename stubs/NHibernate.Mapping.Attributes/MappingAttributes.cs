// Stand-in for the NHibernate.Mapping.Attributes library (its package is not served by this
// machine's NuGet), written from this project's callers: only the attributes and members they
// use. It has no NHibernate dependency; HbmSerializer only writes hbm XML.
using System;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>
    /// Common base: <see cref="Position"/> orders the sibling elements declared on one member,
    /// e.g. <c>[Id(0, ...)]</c> then <c>[Generator(1, ...)]</c>.
    /// </summary>
    public abstract class BaseAttribute : Attribute
    {
        protected BaseAttribute() { }
        protected BaseAttribute(int position) { Position = position; }

        public int Position { get; }
    }

    /// <summary>lazy= of a many-to-one: "false", "proxy" or "no-proxy".</summary>
    public enum Laziness { False, Proxy, NoProxy }

    /// <summary>lazy= of a collection: "true", "false" or "extra".</summary>
    public enum CollectionLazy { True, False, Extra }

    /// <summary>Maps a class: &lt;class name=".." table=".." schema=".." lazy=".."&gt;.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
    public class ClassAttribute : BaseAttribute
    {
        private bool lazy;

        public ClassAttribute() { }
        public ClassAttribute(int position) : base(position) { }

        public string Table { get; set; }
        public string Schema { get; set; }
        /// <summary>The mapped class; when neither this nor <see cref="Name"/> is set, the type carrying the attribute.</summary>
        public Type NameType { get; set; }
        public string Name { get; set; }
        /// <summary>Written as lazy="true|false" only when set.</summary>
        public bool Lazy { get { return lazy; } set { lazy = value; LazySpecified = true; } }

        internal bool LazySpecified { get; private set; }
    }

    /// <summary>Maps the identifier: &lt;id&gt;; its generator comes from <see cref="GeneratorAttribute"/> on the same member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class IdAttribute : BaseAttribute
    {
        public IdAttribute() { }
        public IdAttribute(int position) : base(position) { }

        /// <summary>Defaults to the member name.</summary>
        public string Name { get; set; }
        public string Column { get; set; }
        public Type TypeType { get; set; }
        public string Type { get; set; }
        public string UnsavedValue { get; set; }
    }

    /// <summary>&lt;generator class=".."/&gt; inside the &lt;id&gt; of the same member; without it the id gets "assigned".</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class GeneratorAttribute : BaseAttribute
    {
        public GeneratorAttribute() { }
        public GeneratorAttribute(int position) : base(position) { }

        /// <summary>e.g. "increment", "native", "assigned".</summary>
        public string Class { get; set; }
    }

    /// <summary>Maps a plain value: &lt;property&gt;.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class PropertyAttribute : BaseAttribute
    {
        private bool notNull, insert, update;

        public PropertyAttribute() { }
        public PropertyAttribute(int position) : base(position) { }

        /// <summary>Defaults to the member name.</summary>
        public string Name { get; set; }
        public string Column { get; set; }
        public Type TypeType { get; set; }
        public string Type { get; set; }
        /// <summary>Written only when greater than 0.</summary>
        public int Length { get; set; }
        public string Formula { get; set; }
        public bool NotNull { get { return notNull; } set { notNull = value; NotNullSpecified = true; } }
        public bool Insert { get { return insert; } set { insert = value; InsertSpecified = true; } }
        public bool Update { get { return update; } set { update = value; UpdateSpecified = true; } }

        internal bool NotNullSpecified { get; private set; }
        internal bool InsertSpecified { get; private set; }
        internal bool UpdateSpecified { get; private set; }
    }

    /// <summary>Maps a reference to another entity: &lt;many-to-one&gt;.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class ManyToOneAttribute : BaseAttribute
    {
        private bool notNull, insert, update;
        private Laziness lazy;

        public ManyToOneAttribute() { }
        public ManyToOneAttribute(int position) : base(position) { }

        /// <summary>Defaults to the member name.</summary>
        public string Name { get; set; }
        public string Column { get; set; }
        /// <summary>Takes precedence over <see cref="Class"/>.</summary>
        public Type ClassType { get; set; }
        public string Class { get; set; }
        public string Cascade { get; set; }
        /// <summary>e.g. "ignore" or "exception".</summary>
        public string NotFound { get; set; }
        /// <summary>"join" or "select".</summary>
        public string Fetch { get; set; }
        /// <summary>Written only when set.</summary>
        public Laziness Lazy { get { return lazy; } set { lazy = value; LazySpecified = true; } }
        public bool NotNull { get { return notNull; } set { notNull = value; NotNullSpecified = true; } }
        public bool Insert { get { return insert; } set { insert = value; InsertSpecified = true; } }
        public bool Update { get { return update; } set { update = value; UpdateSpecified = true; } }

        internal bool LazySpecified { get; private set; }
        internal bool NotNullSpecified { get; private set; }
        internal bool InsertSpecified { get; private set; }
        internal bool UpdateSpecified { get; private set; }
    }

    /// <summary>
    /// Maps a collection: &lt;bag&gt;, holding the <see cref="KeyAttribute"/> and one of
    /// <see cref="OneToManyAttribute"/>, <see cref="ManyToManyAttribute"/> or
    /// <see cref="ElementAttribute"/> declared on the same member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class BagAttribute : BaseAttribute
    {
        private bool inverse;
        private CollectionLazy lazy;

        public BagAttribute() { }
        public BagAttribute(int position) : base(position) { }

        /// <summary>Defaults to the member name.</summary>
        public string Name { get; set; }
        public string Table { get; set; }
        public string Cascade { get; set; }
        public string OrderBy { get; set; }
        /// <summary>"join", "select" or "subselect".</summary>
        public string Fetch { get; set; }
        /// <summary>Written only when set.</summary>
        public CollectionLazy Lazy { get { return lazy; } set { lazy = value; LazySpecified = true; } }
        public bool Inverse { get { return inverse; } set { inverse = value; InverseSpecified = true; } }

        internal bool LazySpecified { get; private set; }
        internal bool InverseSpecified { get; private set; }
    }

    /// <summary>&lt;key column=".."/&gt; of the collection on the same member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class KeyAttribute : BaseAttribute
    {
        public KeyAttribute() { }
        public KeyAttribute(int position) : base(position) { }

        public string Column { get; set; }
    }

    /// <summary>&lt;one-to-many class=".."/&gt; of the collection on the same member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class OneToManyAttribute : BaseAttribute
    {
        public OneToManyAttribute() { }
        public OneToManyAttribute(int position) : base(position) { }

        /// <summary>Takes precedence over <see cref="Class"/>.</summary>
        public Type ClassType { get; set; }
        public string Class { get; set; }
    }

    /// <summary>&lt;many-to-many class=".." column=".."/&gt; of the collection on the same member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ManyToManyAttribute : BaseAttribute
    {
        public ManyToManyAttribute() { }
        public ManyToManyAttribute(int position) : base(position) { }

        public Type ClassType { get; set; }
        public string Column { get; set; }
    }

    /// <summary>&lt;element column=".." type=".." length=".."/&gt; of the collection on the same member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ElementAttribute : BaseAttribute
    {
        public ElementAttribute() { }
        public ElementAttribute(int position) : base(position) { }

        public string Column { get; set; }
        public Type TypeType { get; set; }
        public string Type { get; set; }
        /// <summary>Written only when greater than 0.</summary>
        public int Length { get; set; }
    }
}
