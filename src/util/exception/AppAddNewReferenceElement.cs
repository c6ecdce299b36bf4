using JalvaTor.Framework.exception;

namespace JalvaTor.Carnet.util.exception
{
    /// <summary>
    /// The outcome of adding an entry to a reference list from the editor: added, or already
    /// there. Its Message is the key of the text shown as a warning.
    /// </summary>
    public class AppAddNewReferenceElement : AppException
    {
        public AppAddNewReferenceElement(string key) : base(key)
        {
        }
    }
}
