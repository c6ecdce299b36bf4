namespace JalvaTor.Carnet.util.enums
{
    /// <summary>
    /// The kinds of counterpart of a carnet: the sender (holder, exporter) and the recipient
    /// (representative, importer). The main menu opens the reference list of each kind with its
    /// value as the list's mode, so both are 0, the mode that browses and edits the list.
    /// </summary>
    public enum CounterpartType
    {
        Sender = 0,
        Recipient = 0
    }
}
