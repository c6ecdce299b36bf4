using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.action
{
    /// <summary>
    /// List action for usages (the intended use texts of a carnet), sorted by Title ascending.
    /// </summary>
    public class UsageListAction : AbstractModelListAction<Usage>
    {
        public UsageListAction()
        {
            setSort("Title", true, true, SortField.Order.ASC);
        }

        /// <summary>
        /// A new usage with an empty text: its rich text is empty rather than absent, since the
        /// usage editor binds it to a rich text box, which takes no null under Mono.
        /// </summary>
        public override Usage getNewModel()
        {
            return new Usage { TitleRtf = "" };
        }

        protected override IModelManager<Usage> getModelManager()
        {
            return UsageManager.Instance;
        }
    }
}
