using System;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.manager;

namespace JalvaTor.Carnet.manager
{
    public class UsageManager : OrmModelManager<Usage>, IUsageManager
    {
        private static readonly UsageManager instance = new UsageManager();

        public static UsageManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(Usage);
        }

        public bool IsElementByTitleExists(string title)
        {
            return IsTitleExists(title);
        }
    }
}
