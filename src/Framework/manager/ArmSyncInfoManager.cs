using System;
using System.Collections.Generic;
using JalvaTor.Framework.exception;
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
            try
            {
                IList<ArmSyncInfo> list = OpenSession()
                    .CreateQuery("from ArmSyncInfo s where s.Arm.Id = :armId order by s.Id desc")
                    .SetParameter("armId", arm.Id)
                    .SetMaxResults(1)
                    .List<ArmSyncInfo>();
                return list.Count > 0 ? list[0] : null;
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AppException("error_model_find", e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }
    }
}
