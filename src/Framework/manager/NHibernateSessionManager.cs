using System.Threading;
using JalvaTor.Framework.model;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// The NHibernate configuration and session factory of the local database. Each thread has
    /// its own session (background workers use the database too); a closed session is opened
    /// again on the next GetSession.
    /// </summary>
    public sealed class NHibernateSessionManager
    {
        private static readonly NHibernateSessionManager instance = new NHibernateSessionManager();

        public static NHibernateSessionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The configuration: the program adds its own mappings and the connection string before
        /// InitSessionFactory.
        /// </summary>
        public Configuration cfg;

        private ISessionFactory sessionFactory;
        private readonly ThreadLocal<ISession> threadSession = new ThreadLocal<ISession>();

        private NHibernateSessionManager()
        {
            cfg = new Configuration();
            cfg.SetProperty(Environment.Dialect, typeof(NHibernate.Dialect.FirebirdDialect).AssemblyQualifiedName);
            cfg.SetProperty(Environment.ConnectionDriver, typeof(NHibernate.Driver.FirebirdClientDriver).AssemblyQualifiedName);
            cfg.SetProperty(Environment.ConnectionProvider, typeof(NHibernate.Connection.DriverConnectionProvider).AssemblyQualifiedName);
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Belmevel)));
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Arm)));
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(ArmIcod)));
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(ArmSyncInfo)));
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(UserProfile)));
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(XsdSchema)));
            cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(ArmFileVersion)));
            cfg.AppendListeners(NHibernate.Event.ListenerType.PostLoad, new NHibernate.Event.IPostLoadEventListener[] { new XmlContentLoadListener() });
        }

        public void InitSessionFactory()
        {
            sessionFactory = cfg.BuildSessionFactory();
        }

        /// <summary>
        /// The session of this thread, or null while there is no session factory.
        /// </summary>
        public ISession GetSession()
        {
            if (sessionFactory == null)
            {
                return null;
            }
            ISession session = threadSession.Value;
            if (session == null || !session.IsOpen)
            {
                session = sessionFactory.OpenSession();
                threadSession.Value = session;
            }
            return session;
        }

        public void BeginTransaction()
        {
            ISession session = GetSession();
            if (session != null && !IsActive(session.GetCurrentTransaction()))
            {
                session.BeginTransaction();
            }
        }

        public void CommitTransaction()
        {
            ITransaction transaction = CurrentTransaction();
            if (IsActive(transaction))
            {
                transaction.Commit();
            }
        }

        /// <summary>
        /// Rolls back the transaction of this thread's session, however it was begun; does
        /// nothing when none is active.
        /// </summary>
        public void RollbackTransaction()
        {
            ITransaction transaction = CurrentTransaction();
            if (IsActive(transaction))
            {
                transaction.Rollback();
            }
        }

        public void CloseSession()
        {
            ISession session = threadSession.Value;
            threadSession.Value = null;
            if (session != null && session.IsOpen)
            {
                session.Close();
            }
        }

        private ITransaction CurrentTransaction()
        {
            ISession session = threadSession.Value;
            return session != null && session.IsOpen ? session.GetCurrentTransaction() : null;
        }

        private static bool IsActive(ITransaction transaction)
        {
            return transaction != null && transaction.IsActive;
        }
    }
}
