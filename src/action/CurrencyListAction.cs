/*
 * Plugs Currency into the generic model-list base class, supplying new blank instances and the
 * shared CurrencyManager instance as its data source.
 */
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.action {
    public class CurrencyListAction : AbstractModelListAction<Currency> {

        public CurrencyListAction() : base () {
            // Default ordering is ascending by Code, set at construction.
            base.setSort("Code", true, true, SortField.Order.ASC);
        }

        public override Currency getNewModel() {
            return new Currency();
        }

        protected override IModelManager<Currency> getModelManager() {
            return CurrencyManager.Instance;
        }
    }
}
