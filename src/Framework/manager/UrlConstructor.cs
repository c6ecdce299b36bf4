using System;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Builds the addresses of the synchronisation steps. The first one is the central server the
    /// workstation key names (its address and port, plain http); after the greeting, Update
    /// switches to each central database it lists. Every address names the workstation (its
    /// number and its chamber) in its query, so a step only appends "&amp;name=value" pairs.
    /// </summary>
    public class UrlConstructor
    {
        private readonly IcodInfo icodInfo;
        private string host;
        private int port;

        /// <summary>"http" or "https" (the latter with the workstation's client certificate).</summary>
        public string Cdbproto { get; private set; }

        public UrlConstructor(IcodInfo icodInfo)
        {
            this.icodInfo = icodInfo;
            host = icodInfo.serverAddr;
            port = icodInfo.serverPort;
            Cdbproto = "http";
        }

        public void Update(ProtoCfgInfo cdbProtoInfo)
        {
            host = cdbProtoInfo.host;
            port = cdbProtoInfo.port;
            Cdbproto = cdbProtoInfo.proto;
        }

        /// <summary>The step's address, or null when there is no server to call.</summary>
        public string Construct(string stepSuffix)
        {
            if (String.IsNullOrEmpty(host) || String.IsNullOrEmpty(Cdbproto) || port <= 0)
                return null;
            return Cdbproto + "://" + host + ":" + port + "/" + stepSuffix + "?arm=" + icodInfo.armNr
                   + "&belmevel=" + Uri.EscapeDataString(icodInfo.belmevelNrStr ?? "");
        }
    }
}
