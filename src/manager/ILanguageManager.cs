using JalvaTor.Carnet.models;
using JalvaTor.Framework.model;

namespace JalvaTor.Carnet.manager
{
    using manager = Framework.manager;
    using events = Framework.events;

    /// <summary>
    /// Language reference list; UpdateReference applies a reference file received during internet
    /// sync for the given Arm.
    /// </summary>
    public interface ILanguageManager : manager.IModelManager<Language>
    {
        void UpdateReference(Arm arm, events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);
    }
}
