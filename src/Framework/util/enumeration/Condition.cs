namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// How a search value is compared with a field: the list actions and the managers turn it
    /// into a criterion.
    /// </summary>
    public enum Condition
    {
        Equally,
        Eq,
        EQ,
        NotEquals,
        NEQ,
        /// <summary>Case-insensitive substring.</summary>
        IC,
        ILIKEANYWHERE,
        StringContainsLowerCase,
        /// <summary>Case-sensitive substring.</summary>
        C,
        /// <summary>Case-insensitive prefix.</summary>
        starts,
        CaseInsensitiveEqually,
        BeginDay,
        EndDay,
        In,
        SimpleText
    }
}
