using System;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.events
{
    /// <summary>A certificate project downloaded from the SIM server.</summary>
    public class SimDownloadDocumentEventArgs : EventArgs
    {
        public SimDownloadDocumentEventArgs(Certificate document)
        {
            Document = document;
        }

        public Certificate Document { get; private set; }
    }
}
