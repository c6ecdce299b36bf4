/*
 * Gives one shared manager for Holder records through Instance, which reports Holder as its model
 * class and answers title checks through the base IsTitleExists.
 */
using System;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.manager;

namespace JalvaTor.Carnet.manager
{
    public class HolderManager : OrmModelManager<Holder>, IHolderManager
    {
        /// <summary>
        /// Built once when the class is first used, so every caller shares it.
        /// </summary>
        private static readonly HolderManager instance = new HolderManager();

        public static HolderManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(Holder);
        }

        public bool IsElementByTitleExists(string title)
        {
            return IsTitleExists(title);
        }
    }
}
