using System;
using System.Collections;
using JalvaTor.Framework.util.enumeration;
using NHibernate.Criterion;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// A filter on one field of a model: how it compares (Condition) and the value. A filter
    /// whose value is null is not applied, unless it is a null check (EQ, NEQ) or marked
    /// nullable, where null means "field is null".
    /// </summary>
    public class Expression
    {
        public Condition FieldCondition { get; set; }

        public string FieldName { get; set; }

        /// <summary>Joins the filter with OR instead of AND.</summary>
        public bool IsOr { get; set; }

        /// <summary>A null value means "the field is null".</summary>
        public bool IsNullable { get; set; }

        /// <summary>The value a range filter ends with.</summary>
        public object ExpValueTo { get; set; }

        public object ExpValue { get; set; }

        public Expression(Condition fieldCondition, string fieldName, bool isOr, bool isNullable, object expValueTo, object expValue)
        {
            FieldCondition = fieldCondition;
            FieldName = fieldName;
            IsOr = isOr;
            IsNullable = isNullable;
            ExpValueTo = expValueTo;
            ExpValue = expValue;
        }

        /// <summary>Whether the filter takes part in a query.</summary>
        public bool IsApplied
        {
            get
            {
                return FieldCondition != Condition.SimpleText &&
                       (ExpValue != null || IsNullable || FieldCondition == Condition.EQ || FieldCondition == Condition.NEQ);
            }
        }

        /// <summary>The filter as a criterion of a criteria query.</summary>
        public ICriterion ToCriterion()
        {
            if (ExpValue == null)
            {
                return FieldCondition == Condition.NEQ || FieldCondition == Condition.NotEquals
                    ? Restrictions.IsNotNull(FieldName) : Restrictions.IsNull(FieldName);
            }
            switch (FieldCondition)
            {
                case Condition.NotEquals:
                case Condition.NEQ:
                    return Restrictions.Not(Restrictions.Eq(FieldName, ExpValue));
                case Condition.IC:
                case Condition.ILIKEANYWHERE:
                case Condition.StringContainsLowerCase:
                    return Restrictions.InsensitiveLike(FieldName, ExpValue.ToString(), MatchMode.Anywhere);
                case Condition.C:
                    return Restrictions.Like(FieldName, ExpValue.ToString(), MatchMode.Anywhere);
                case Condition.starts:
                    return Restrictions.InsensitiveLike(FieldName, ExpValue.ToString(), MatchMode.Start);
                case Condition.CaseInsensitiveEqually:
                    return Restrictions.InsensitiveLike(FieldName, ExpValue.ToString(), MatchMode.Exact);
                case Condition.BeginDay:
                    return Restrictions.Ge(FieldName, DateUtil.BeginOfDay((DateTime)ExpValue));
                case Condition.EndDay:
                    return Restrictions.Le(FieldName, DateUtil.EndOfDay((DateTime)ExpValue));
                case Condition.In:
                    return Restrictions.In(FieldName, (ICollection)ExpValue);
                default:
                    return Restrictions.Eq(FieldName, ExpValue);
            }
        }

        /// <summary>
        /// The filter as HQL over alias.FieldName, with the placeholder :FieldName, or
        /// :FieldNameFrom / :FieldNameTo for the day bounds.
        /// </summary>
        public static string produceCriterionForNative(Expression e, string alias)
        {
            string field = alias + "." + e.FieldName;
            switch (e.FieldCondition)
            {
                case Condition.BeginDay:
                    return field + " >= :" + e.FieldName + "From";
                case Condition.EndDay:
                    return field + " <= :" + e.FieldName + "To";
                case Condition.NotEquals:
                case Condition.NEQ:
                    return field + " <> :" + e.FieldName;
                case Condition.IC:
                case Condition.ILIKEANYWHERE:
                case Condition.StringContainsLowerCase:
                case Condition.C:
                case Condition.starts:
                case Condition.CaseInsensitiveEqually:
                    return "lower(" + field + ") like lower(:" + e.FieldName + ")";
                case Condition.In:
                    return field + " in (:" + e.FieldName + ")";
                default:
                    return field + " = :" + e.FieldName;
            }
        }
    }
}
