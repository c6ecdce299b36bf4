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

        /// <summary>The body of a step's answer, read while the answer is open.</summary>
        public class ContentEventArgs : EventArgs
        {
            public Stream Content { get; private set; }

            public ContentEventArgs(Stream content)
            {
                Content = content;
            }
        }

        /// <summary>The address a step is about to call.</summary>
        public class ConnectionEventArgs : EventArgs
        {
            public string Url { get; private set; }

            public ConnectionEventArgs(string url)
            {
                Url = url;
            }
        }

        /// <summary>A new program file sent by the central server, and the name to store it under.</summary>
        public class ProgramUpdateFileRecieveEventArgs : ContentEventArgs
        {
            public string FileName { get; private set; }

            public ProgramUpdateFileRecieveEventArgs(Stream content, string fileName) : base(content)
            {
                FileName = fileName;
            }
        }

        /// <summary>The central server's greeting: its databases and its messages to the user.</summary>
        public class HelloResponseEventArgs : EventArgs
        {
            public HelloInfo Response { get; private set; }

            public HelloResponseEventArgs(HelloInfo response)
            {
                Response = response;
            }
        }

        public delegate void BeforeStepExecuteEventHandler(object sender, ConnectionEventArgs e);

        public delegate void AfterStepExecuteEventHandler(object sender, ContentEventArgs e);

        /// <summary>An XML schema from the central server could not be stored; msg says why.</summary>
        public delegate void ErrorXsdEventHandler(object sender, string msg);
    }
}
