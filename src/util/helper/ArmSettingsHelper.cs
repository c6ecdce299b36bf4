using System;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;

namespace JalvaTor.Carnet.util.helper
{
    /// <summary>
    /// Defaults and values of the current workstation's settings.
    /// </summary>
    public static class ArmSettingsHelper
    {
        public const int DefaultReferenceNrStart = 1;
        public const int DefaultReferenceNrEnd = 9999;

        /// <summary>
        /// Loads the workstation's settings, fills the values still unset with defaults, saves
        /// them and makes the workstation the current one.
        /// </summary>
        public static Arm InitDefaultArmSettings(this ArmSettings armSettings, Arm arm)
        {
            IArmManager manager = ArmManager.Instance;
            manager.LoadArmSettings(arm);

            if (arm.ArmSettings.GetInt("ReferenceNrStart") == 0)
                arm.ArmSettings.SetValue("ReferenceNrStart", DefaultReferenceNrStart);

            if (arm.ArmSettings.GetInt("ReferenceNrEnd") == 0)
                arm.ArmSettings.SetValue("ReferenceNrEnd", DefaultReferenceNrEnd);

            manager.SaveArmSettings(arm);
            GlobalContextService.SetCurrentArm(arm);
            return arm;
        }

        /// <summary>
        /// Puts the reference-number range back to its defaults and records the year of the
        /// change.
        /// </summary>
        public static void ResetRange(this ArmSettings armSettings, Arm arm)
        {
            arm.ArmSettings.SetValue("ReferenceNrStart", DefaultReferenceNrStart);
            arm.ArmSettings.SetValue("ReferenceNrEnd", DefaultReferenceNrEnd);
            arm.ArmSettings.SetValue("RangeModifyYear", DateTime.Now.Year);
            ArmManager.Instance.SaveArmSettings(arm);
        }

        /// <summary>The year the range was last changed; 0 when never.</summary>
        public static int RangeModifyYear
        {
            get { return Current.GetInt("RangeModifyYear"); }
        }

        public static int ReferenceNrStart
        {
            get { return Current.GetInt("ReferenceNrStart"); }
        }

        public static int ReferenceNrEnd
        {
            get { return Current.GetInt("ReferenceNrEnd"); }
        }

        public static string ArchiveFilePath
        {
            get { return Current.GetString("ArchiveFilePath"); }
        }

        private static ArmSettings Current
        {
            get { return GlobalContextService.GetCurrentArm().ArmSettings; }
        }
    }
}
