/*
 * Starts the desktop application as a single instance: a system-wide named mutex stops a second
 * launch, then the culture, global resources and visual styles are set and the version is written
 * to the registry. After that, FrmStarter runs as the main form. When that form raises
 * SetCurrentArm, OnSetCurrentArm sets up the chosen arm's default settings and resets its number
 * range once the stored year has passed. changeAlias separately points the Firebird alias CARNETdb
 * at the database file next to the executable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using JalvaTor.Framework.service;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.Carnet.util;
using NHibernate;
using System.Threading;
using JalvaTor.Framework.settings;
using JalvaTor.Carnet.Forms;
using JalvaTor.Framework.model;
using System.Data;
using JalvaTor.Carnet.util.helper;
using Microsoft.Win32;

namespace JalvaTor.Carnet
{
    static class Program
    {
        /// <summary>
        /// The mutex name is built from this GUID, so every copy that shares it counts as the same
        /// application for the single-instance check.
        /// </summary>
        private static string appGuid = "d8dec6a1-0149-4599-99b7-d589a3678c55";
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FrmStarter));
        public static AppSettings appSettings;

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Any exception that reaches Main is logged by its message only, so no stack trace is
            // recorded and the application simply exits.
            try
            {
                // The "Global\\" prefix makes the mutex visible across all terminal sessions, so
                // one instance runs per machine. The mutex stays alive until Application.Run
                // returns and the using block ends.
                using (System.Threading.Mutex mutex = new System.Threading.Mutex(false, "Global\\" + appGuid))
                {
                    //не мы первые 
                    if (!mutex.WaitOne(0, false))
                    {
                        // WaitOne with a zero timeout returns at once, and false means another
                        // process already owns the mutex.
                        MessageBox.Show("Приложение уже запущено.", "Предупреждение");
                        return;
                    }
                    // Settings are loaded first because the culture below is read from them.
                    appSettings = AppSettings.Instance;

                    //Необходимо для доступа к глобальным ресурсам из всех сборок
                    GlobalContextService.SetAssemblyName(Assembly.GetExecutingAssembly().FullName);
                    GlobalContextService.SetAssembly(Assembly.GetExecutingAssembly());
                    // Culture is applied to this UI thread before any form is built, so resources
                    // resolved later use it.
                    CultureInfo culture = SetCultureInfo(appSettings.Culture);
                    IGlobalResourceManager globalResourceManager = new GlobalResourceManager(culture);
                    GlobalContextService.SetGlobalResourseManager(globalResourceManager);
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    RegistryWriteVersion();
                    FrmStarter frmStarter = new FrmStarter();
                    // The handler is attached before Run so the arm chosen in the starter form is
                    // always processed.
                    frmStarter.SetCurrentArm += OnSetCurrentArm;
                    Application.Run(frmStarter);

                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
            }

        }

        private static void OnSetCurrentArm(object sender, JalvaTor.Carnet.Forms.events.ChooseEventArgs<Arm> e)
        {
            Arm arm = e.ChoosenModel ;

            // An AppException carrying a resource key is thrown when the form reports no chosen
            // arm.
            if (arm == null)
            {
                throw new AppException("error_current_armundefined");
            }

            ArmSettingsHelper.InitDefaultArmSettings(arm.ArmSettings, arm);
            // A RangeModifyYear of zero skips the check. If the stored year is lower than the
            // current year, for example one year behind, ResetRange is called.
            if (ArmSettingsHelper.RangeModifyYear != 0) {
                
                // по истечении срочного карнета, ак номера должны быть сброшены
                if (ArmSettingsHelper.RangeModifyYear < DateTime.Now.Year)
                {
                    ArmSettingsHelper.ResetRange(arm.ArmSettings, arm);
                }
            }
        }

        /// <summary>
        /// установка локализации
        /// </summary>
        /// <param name="culture">например, ru-RU</param>
        private static CultureInfo SetCultureInfo(String culture)
        {
            // An unknown culture name makes this constructor throw, which Main catches and logs,
            // so startup stops.
            CultureInfo cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            return cultureInfo;
        }

        public static string GetArmVersion ()
		{
			string ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			string[] versionMass = ver.Split ('.');
			if (versionMass.Length >= 2) {
				ver = versionMass [0] + "." + versionMass [1];
			}
			return ver;
		}

		public static string GetApplicationName()
		{
            // The assembly's simple name is returned in lower case.
            return Assembly.GetExecutingAssembly().GetName().Name.ToLower();

		}

        /// <summary>
        /// Any failure to open the Firebird registry key, or a missing path, directory or file,
        /// makes this return silently without changes.
        /// </summary>
        public static void changeAlias()
        {
            RegistryKey subKey;
            try
            {
                subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Firebird Project\Firebird Server\Instances");
            }
            catch (Exception)
            {
                return;
            }
            if (subKey == null) { return; }

            string _FBPath = (string)subKey.GetValue("DefaultInstance");
            subKey.Close();
            if (String.IsNullOrEmpty(_FBPath)) { return; }
            System.IO.DirectoryInfo iniDir = new System.IO.DirectoryInfo(_FBPath);
            if (!iniDir.Exists) { return; }

            // "aliases.conf" is appended to FullName without a separator, so the file is found
            // only when the registry path ends in a backslash.
            System.IO.FileInfo info = new System.IO.FileInfo(iniDir.FullName + "aliases.conf");

            if (!info.Exists) { return; }

            // The file is read line by line in code page 1251, and the same encoding is used when
            // it is written back.
            string[] fileList = System.IO.File.ReadAllLines(info.FullName, System.Text.Encoding.GetEncoding(1251));
            List<string> strList = new List<string>();
            bool isExist = false;
            foreach (string str in fileList)
            {

                // Every line that begins with CARNETdb is replaced, including duplicates. Lines
                // with anything before that prefix are kept as they are.
                if (str.StartsWith("CARNETdb"))
                {
                    strList.Add("CARNETdb = " + System.IO.Path.GetDirectoryName((Application.ExecutablePath)) + "\\Data\\DBCARNET.FDB");
                    isExist = true;
                }
                else
                {
                    strList.Add(str);

                }
            }

            // The alias is appended only when no existing line was replaced.
            if (!isExist)
            {
                strList.Add("CARNETdb = " + System.IO.Path.GetDirectoryName((Application.ExecutablePath)) + "\\Data\\DBCARNET.FDB");
            }

            if (strList.Count > 0)
            {
                fileList = new string[strList.Count];
                strList.CopyTo(fileList);
                // The file is read and rewritten in the Windows-1251 code page.
                System.IO.File.WriteAllLines(info.FullName, fileList, System.Text.Encoding.GetEncoding(1251));
            }
        }

        /// <summary>
        /// A missing HKLM key or a denied open returns without writing. Exceptions from SetValue
        /// are not caught here and would reach Main's handler.
        /// </summary>
        private static void RegistryWriteVersion() {
            RegistryKey subKey;
            try
            {
                subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Quabelix\CARNET", true);
            }
            catch (Exception) {
                return;
            }
            using (subKey)
            {
                if (subKey != null)
                {
                    subKey.SetValue("Version", GetArmVersion());
                }
            }
        }      
    }

        
}
