/*
 * Stores the workstation record, Belmevel rows, user profiles and XSD schemas, each through the
 * shared ORM base class. Workstation and user settings live in the database as XML text in
 * SettingsContent. Load turns that text into a typed settings object, and Save writes the object
 * back into the text before merging the row. Every query opens and closes the thread's session
 * itself, so a returned model is detached from any session.
 */
using System;
using System.Collections.Generic;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;

namespace JalvaTor.Framework.manager
{
    public interface IArmManager : IModelManager<Arm>
    {
        /// <summary>The workstation stored in this database, or null before its first start.</summary>
        Arm GetArm();

        void LoadArmSettings(Arm arm);

        void SaveArmSettings(Arm arm);
    }

    public class ArmManager : OrmModelManager<Arm>, IArmManager
    {
        private static readonly ArmManager instance = new ArmManager();

        public static ArmManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(Arm);
        }

        public Arm GetArm()
        {
            // The lowest id comes first, and FindFirst takes only one row, so when several rows
            // exist the oldest one wins.
            return FindFirst("from Arm a order by a.Id");
        }

        public void LoadArmSettings(Arm arm)
        {
            // This replaces whatever ArmSettings held with the object parsed from the stored text;
            // later edits reach the database only through SaveArmSettings.
            arm.ArmSettings = ArmSettings.FromXml<ArmSettings>(arm.SettingsContent);
        }

        public void SaveArmSettings(Arm arm)
        {
            // Serialising must come before the merge, or the row would keep the old XML. The merge
            // skips validateModel.
            arm.SettingsContent = arm.ArmSettings.ToXml();
            updateModelWithoutValidate(arm);
        }
    }

    public class BelmevelManager : OrmModelManager<Belmevel>
    {
        private static readonly BelmevelManager instance = new BelmevelManager();

        public static BelmevelManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(Belmevel);
        }
    }

    public interface IUserProfileManager : IModelManager<UserProfile>
    {
        IList<UserProfile> GetUserListByArm(Arm arm);

        void LoadUserSettings(UserProfile user);

        void SaveUserSettings(UserProfile user);
    }

    public class UserProfileManager : OrmModelManager<UserProfile>, IUserProfileManager
    {
        private static readonly UserProfileManager instance = new UserProfileManager();

        public static UserProfileManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(UserProfile);
        }

        public IList<UserProfile> GetUserListByArm(Arm arm)
        {
            // Profiles are matched on the workstation's id and sorted by login; a failure surfaces
            // as AppException with error_model_list.
            return Query(session => session.CreateQuery("from UserProfile u where u.Arm.Id = :armId order by u.Login")
                .SetParameter("armId", arm.Id)
                .List<UserProfile>(), "error_model_list");
        }

        public void LoadUserSettings(UserProfile user)
        {
            user.UserSettings = ArmSettings.FromXml<UserSettings>(user.SettingsContent);
        }

        public void SaveUserSettings(UserProfile user)
        {
            user.SettingsContent = user.UserSettings.ToXml();
            updateModelWithoutValidate(user);
        }
    }

    public interface IXsdSchemaManager : IModelManager<XsdSchema>
    {
        XsdSchema GetXsdSchemaByFileName(string fileName);
    }

    public class XsdSchemaManager : OrmModelManager<XsdSchema>, IXsdSchemaManager
    {
        public override Type getModelClass()
        {
            return typeof(XsdSchema);
        }

        public XsdSchema GetXsdSchemaByFileName(string fileName)
        {
            // The query has no ordering, so if several schemas share a file name, which one is
            // returned is not fixed; it returns null when none exists.
            return FindFirst("from XsdSchema x where x.FileName = :fileName", "fileName", fileName);
        }
    }
}
