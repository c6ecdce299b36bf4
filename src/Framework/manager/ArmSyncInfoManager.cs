using System;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IArmSyncInfoManager : IModelManager<ArmSyncInfo>
    {
        ArmSyncInfo GetLastArmSyncInfo(Arm arm);
    }

    /// <summary>
    /// The record of each synchronisation of a workstation: the last change of the central server
    /// it has applied, and when.
    /// </summary>
    public class ArmSyncInfoManager : OrmModelManager<ArmSyncInfo>, IArmSyncInfoManager
    {
        public override Type getModelClass()
        {
            return typeof(ArmSyncInfo);
        }

        /// <summary>The newest record of the workstation, or null before its first synchronisation.</summary>
        public ArmSyncInfo GetLastArmSyncInfo(Arm arm)
        {
            return FindFirst("from ArmSyncInfo s where s.Arm.Id = :armId order by s.Id desc", "armId", arm.Id);
        }
    }
}
