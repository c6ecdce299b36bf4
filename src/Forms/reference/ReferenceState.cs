namespace JalvaTor.Carnet.Forms.reference
{
    /// <summary>
    /// How a reference list is opened: SELECT_MODE picks one entry for the caller (any list mode
    /// other than 0, which browses and edits).
    /// </summary>
    public enum ReferenceState
    {
        SELECT_MODE = 1
    }
}
