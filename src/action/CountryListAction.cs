using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.action
{
    /// <summary>
    /// List action for countries, sorted by Title ascending.
    /// </summary>
    public class CountryListAction : AbstractModelListAction<Country>
    {
        public CountryListAction()
        {
            setSort("Title", true, true, SortField.Order.ASC);
        }

        public override Country getNewModel()
        {
            return new Country();
        }

        protected override IModelManager<Country> getModelManager()
        {
            return CountryManager.Instance;
        }

        /// <summary>
        /// Keeps only countries with an English title, under the key "NotEmptyTitleEn". The
        /// condition TitleEn &lt;&gt; '' is not true for a null TitleEn either, so those go too.
        /// </summary>
        public void AddNotEmptyTitleEnFilter()
        {
            AddExpression("NotEmptyTitleEn", new Expression(Condition.NEQ, "TitleEn", false, false, null, ""));
        }
    }
}
