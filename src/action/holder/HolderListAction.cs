/*
 * Adapts the generic model list action to holders: the shared HolderManager instance does the
 * storage, and each new entry starts as a blank Holder.
 */
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.action.holder
{
    /// <summary>
    /// List action for holders, sorted by Title ascending.
    /// </summary>
    public class HolderListAction : AbstractModelListAction<Holder>
    {
        public HolderListAction()
        {
            setSort("Title", true, true, SortField.Order.ASC);
        }

        public override Holder getNewModel()
        {
            return new Holder();
        }

        protected override IModelManager<Holder> getModelManager()
        {
            // Every instance of this action works through the same manager object.
            return HolderManager.Instance;
        }
    }
}
