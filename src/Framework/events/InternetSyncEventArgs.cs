using System;
using System.IO;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.events
{
    /// <summary>
    /// The events of a synchronisation with the central server, as nested types.
    /// </summary>
    public static class InternetSyncEventArgs
    {
        /// <summary>A reference file received from the central server, with its version.</summary>
        public class ReferenceFileRecieveEventArgs : EventArgs
        {
            public Stream Content { get; private set; }
            public FileVersion FileVersion { get; private set; }

            public ReferenceFileRecieveEventArgs(Stream content, FileVersion fileVersion)
            {
                Content = content;
                FileVersion = fileVersion;
            }
        }
    }
}
