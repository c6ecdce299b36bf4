using System;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util.attribute
{
    /// <summary>
    /// Marks a property as searchable and says how the list filter compares it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CriterionElementAttribute : Attribute
    {
        public Condition value = Condition.IC;

        public CriterionElementAttribute()
        {
        }

        public CriterionElementAttribute(Condition value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Names the manager that updates a reference list from a file sent by the central server.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ManagerClassAttribute : Attribute
    {
        public Type manager;
    }
}
