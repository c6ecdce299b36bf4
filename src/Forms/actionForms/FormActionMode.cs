namespace JalvaTor.Carnet.Forms.actionForms
{
    /// <summary>
    /// What a form is opened for. EDIT browses and edits the entries (a list's mode 0); a list
    /// opened in any other mode picks one entry (see ReferenceState).
    /// </summary>
    public enum FormActionMode
    {
        EDIT = 0
    }
}
