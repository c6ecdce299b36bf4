using System;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// A synchronisation with the central server that failed: its Message is a resource key, or
    /// the server's own text.
    /// </summary>
    public class AppSyncException : AppException
    {
        /// <summary>The SIM server's error document, when the failure is its refusal.</summary>
        public ErrorMsgSim ErrorMsgSim { get; private set; }

        public AppSyncException(string key) : base(key) { }
        public AppSyncException(string key, Exception inner) : base(key, inner) { }

        public AppSyncException(string key, ErrorMsgSim errorMsgSim) : base(key)
        {
            ErrorMsgSim = errorMsgSim;
        }
    }

    /// <summary>No central database could be reached.</summary>
    public class AppSyncConnectionException : AppSyncException
    {
        public AppSyncConnectionException(string key, Exception inner) : base(key, inner) { }
    }
}
