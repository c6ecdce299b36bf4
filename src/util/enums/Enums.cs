namespace JalvaTor.Carnet.util.enums
{
    /// <summary>The modes of the synchronisation window (its formMode).</summary>
    public enum SynchronizationType : uint
    {
        /// <summary>The whole synchronisation: to the server, to a file, from the central database.</summary>
        Register = 0,
        /// <summary>The renewal of an expired key only.</summary>
        Registration = 1
    }

    /// <summary>The modes of the user form (its frmMode).</summary>
    public enum UserActionType : uint
    {
        Add = 0,
        /// <summary>The user's own password; the login stays as it is.</summary>
        UpdatePassword = 1
    }
}
