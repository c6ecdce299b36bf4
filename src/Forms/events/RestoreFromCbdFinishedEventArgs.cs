/*
 * Event data that carries the certificates collected when a restore from the central database
 * finishes.
 */
using System;
using System.Collections.Generic;

namespace JalvaTor.Carnet.Forms.events
{
    public class RestoreFromCbdFinishedEventArgs : EventArgs
    {
        private IList<JalvaTor.Carnet.models.Certificate> _certificates;
        public IList<JalvaTor.Carnet.models.Certificate> Certificates
        {
            get { return _certificates; }
        }

        /// <summary>
        /// The list is kept as passed, so later changes to it show through Certificates.
        /// </summary>
        public RestoreFromCbdFinishedEventArgs(IList<JalvaTor.Carnet.models.Certificate> certificates)
        {
            this._certificates = certificates;
        }
    }
}
