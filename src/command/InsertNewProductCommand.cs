using JalvaTor.Carnet.action;

namespace JalvaTor.Carnet.command
{
    /// <summary>
    /// Adds a goods description to the product reference list. The outcome comes as
    /// AppAddNewReferenceElement "reference_element_exists" or "reference_element_added".
    /// </summary>
    public class InsertNewProductCommand
    {
        private readonly string title;

        public InsertNewProductCommand(string title)
        {
            this.title = title;
        }

        public void Execute()
        {
            new ProductListAction().InsertNew(title);
        }
    }
}
