/*
 * Extends the generic Holder manager with a single boolean check, IsElementByTitleExists, that
 * looks a record up by a title string.
 */
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.manager
{
    using SearchResultStatusEnum = JalvaTor.Framework.util.enumeration.SearchResultStatusEnum;
    using manager = Framework.manager;
    using events = Framework.events;

    public interface IHolderManager : manager.IModelManager<Holder>
    {
        bool IsElementByTitleExists(string title);
    }
}
