using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.action
{
    /// <summary>
    /// List action for representatives, sorted by Title ascending. Representative.Title carries
    /// no [CriterionElement], so the list's title filter (any part, any case) is added here.
    /// </summary>
    public class RepresentativeListAction : AbstractModelListAction<Representative>
    {
        public RepresentativeListAction()
        {
            AddExpression("Title", new Expression(Condition.ILIKEANYWHERE, "Title", false, false, null, null));
            setSort("Title", true, true, SortField.Order.ASC);
        }

        public override Representative getNewModel()
        {
            return new Representative();
        }

        protected override IModelManager<Representative> getModelManager()
        {
            return RepresentativeManager.Instance;
        }
    }
}
