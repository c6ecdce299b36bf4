/*
 * Holds process-wide state in static fields, each paired with a setter that overwrites it and a
 * getter that returns the last stored value. Nothing is computed, checked or converted on the way
 * in or out. A getter returns null until its setter has run, so the setters have to be called
 * before any reader relies on these values.
 */
using System.Reflection;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Framework.service
{
    /// <summary>
    /// Process-wide state: the program's assembly, the text service, the database paths and
    /// session manager, and the current workstation and user.
    /// </summary>
    public static class GlobalContextService
    {
        private static string assemblyName;
        private static Assembly assembly;
        private static IGlobalResourceManager globalResourceManager;
        private static string dbmsExePath;
        private static string aliasLdb;
        private static NHibernateSessionManager sessionManager;
        private static Arm currentArm;
        private static UserProfile currentUser;

        /// <summary>
        /// Each Set replaces the stored reference for every later reader in the process, since the
        /// field is static. Calling it again with null clears the value.
        /// </summary>
        public static void SetAssemblyName(string name) { assemblyName = name; }
        public static string GetAssemblyName() { return assemblyName; }

        public static void SetAssembly(Assembly value) { assembly = value; }
        public static Assembly GetAssembly() { return assembly; }

        public static void SetGlobalResourseManager(IGlobalResourceManager manager) { globalResourceManager = manager; }
        public static IGlobalResourceManager GetGlobalResourseManager() { return globalResourceManager; }

        public static void SetDBMSExePath(string path) { dbmsExePath = path; }
        public static string GetDBMSExePath() { return dbmsExePath; }

        public static void SetAliasLdb(string path) { aliasLdb = path; }
        public static string GetAliasLdb() { return aliasLdb; }

        public static void SetNHibernateSessionManager(NHibernateSessionManager manager) { sessionManager = manager; }
        public static NHibernateSessionManager GetNHibernateSessionManager() { return sessionManager; }

        /// <summary>
        /// The workstation and user pairs each touch only their own field, so setting one leaves
        /// the other as it was.
        /// </summary>
        public static void SetCurrentArm(Arm arm) { currentArm = arm; }
        public static Arm GetCurrentArm() { return currentArm; }

        public static void SetCurrentUser(UserProfile user) { currentUser = user; }
        public static UserProfile GetCurrentUser() { return currentUser; }
    }
}
