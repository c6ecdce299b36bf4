using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.action
{
    /// <summary>The users of the workstation, as the user forms edit them.</summary>
    public class UserProfileListAction : AbstractModelListAction<UserProfile>
    {
        public override UserProfile getNewModel()
        {
            return new UserProfile();
        }

        protected override IModelManager<UserProfile> getModelManager()
        {
            return UserProfileManager.Instance;
        }

        /// <summary>Deletes every user.</summary>
        public void Clear()
        {
            UserProfileManager.Instance.DeleteAll();
        }
    }

    /// <summary>The workstations recorded in the database.</summary>
    public class ArmListAction : AbstractModelListAction<Arm>
    {
        public override Arm getNewModel()
        {
            return new Arm();
        }

        protected override IModelManager<Arm> getModelManager()
        {
            return ArmManager.Instance;
        }

        /// <summary>Deletes every workstation.</summary>
        public void Clear()
        {
            ArmManager.Instance.DeleteAll();
        }
    }

    /// <summary>The chambers of commerce recorded in the database.</summary>
    public class BelmevelListAction : AbstractModelListAction<Belmevel>
    {
        public override Belmevel getNewModel()
        {
            return new Belmevel();
        }

        protected override IModelManager<Belmevel> getModelManager()
        {
            return BelmevelManager.Instance;
        }

        /// <summary>Deletes every chamber.</summary>
        public void Clear()
        {
            BelmevelManager.Instance.DeleteAll();
        }
    }
}
