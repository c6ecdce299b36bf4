/*
 * Extends the generic Currency manager with one operation, UpdateReference, which takes an Arm and
 * the event arguments for a received reference file.
 */
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.manager
{
    using events = Framework.events;
    using manager = Framework.manager;
    using SearchResultStatusEnum = JalvaTor.Framework.util.enumeration.SearchResultStatusEnum;
    public interface ICurrencyManager : manager.IModelManager<Currency>
    {
        void UpdateReference(Arm arm, events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);
    }
}
