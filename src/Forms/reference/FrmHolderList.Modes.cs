namespace JalvaTor.Carnet.Forms.reference
{
    public partial class FrmHolderList
    {
        /// <summary>
        /// The list's modes as its uint mode: Reference picks a holder for the caller (mode 0
        /// browses and edits the list).
        /// </summary>
        public enum Modes : uint
        {
            Reference = 1
        }
    }
}
