using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalvaTor.Carnet;
using JalvaTor.Carnet.Forms;
using JalvaTor.Carnet.util;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;
using Xunit;

namespace Carnet.Tests
{
    /// <summary>
    /// The program's start run once, as Program.Main and FrmStarter do it, on the test database
    /// named by CARNET_TEST_DB (scripts/test.sh makes it fresh): settings, texts, then the
    /// starter's checks, which build the session factory and stop at the missing key file.
    /// </summary>
    public class TestDatabase
    {
        public FrmStarter Starter { get; private set; }

        public TestDatabase()
        {
            string database = Environment.GetEnvironmentVariable("CARNET_TEST_DB");
            Assert.False(string.IsNullOrEmpty(database), "CARNET_TEST_DB is not set: run scripts/test.sh");

            typeof(FrmStarter).Assembly.GetType("JalvaTor.Carnet.Program")
                .GetField("appSettings").SetValue(null, AppSettings.Instance);
            GlobalContextService.SetGlobalResourseManager(new GlobalResourceManager(new System.Globalization.CultureInfo("ru-RU")));

            Starter = new FrmStarter();
            FieldInfo connection = Field("connectionString");
            string connectionString = (string)connection.GetValue(Starter);
            connection.SetValue(Starter, Regex.Replace(connectionString, "Database=[^;]*", "Database=" + database));
            Invoke(Starter, "CheckAppication");
        }

        public static FieldInfo Field(string name)
        {
            return typeof(FrmStarter).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        /// <summary>A port of this machine that nothing listens on, for a central server stand-in.</summary>
        public static int FreePort()
        {
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<TestDatabase>
    {
    }
}
