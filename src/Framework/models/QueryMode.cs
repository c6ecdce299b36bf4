namespace JalvaTor.Framework.models
{
    /// <summary>
    /// The modes a reference list form is opened in, as the form's uint mode: List browses and
    /// edits the entries; any other value picks one entry for the caller.
    /// </summary>
    public static class QueryMode
    {
        public const uint List = 0;
    }
}
