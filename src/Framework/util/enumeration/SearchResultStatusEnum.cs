namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>Outcome of a search in a reference list.</summary>
    public enum SearchResultStatusEnum
    {
        Found,
        NotFound
    }
}
