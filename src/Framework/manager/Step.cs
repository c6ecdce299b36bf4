using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using static JalvaTor.Framework.events.InternetSyncEventArgs;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// One request of a synchronisation to a central database. The answer's body goes to
    /// AfterStepExecute while the answer is open; the answer is closed afterwards, whatever the
    /// handler does.
    /// </summary>
    public class Step
    {
        /// <summary>Milliseconds a plain request may take; uploads get a multiple of it.</summary>
        protected int timeOut = 30000;

        /// <summary>The workstation's client certificate, sent to https databases.</summary>
        protected X509Certificate2 x509;

        public event AfterStepExecuteEventHandler AfterStepExecute;

        public Step(Arm arm, X509Certificate2 x509)
        {
            this.x509 = x509;
        }

        /// <summary>GET of the step's address with the query pairs appended.</summary>
        public void Execute(UrlConstructor urlConstructor, string stepSuffix, string query)
        {
            Send(urlConstructor, stepSuffix, query, null);
        }

        /// <summary>
        /// Calls the step's address: a GET, or a form POST of formData. An answer other than
        /// 200 makes GetResponse throw a WebException, as an unreachable server does.
        /// </summary>
        protected void Send(UrlConstructor urlConstructor, string stepSuffix, string query, byte[] formData)
        {
            string url = urlConstructor.Construct(stepSuffix);
            if (String.IsNullOrEmpty(url))
                throw new AppSyncException("error_sync_##_badurl");
            url += query;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = null;
            request.Timeout = formData == null ? timeOut : timeOut * 2;
            if ("https".Equals(urlConstructor.Cdbproto) && x509 != null)
                request.ClientCertificates.Add(x509);
            if (formData != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = formData.Length;
                using (Stream body = request.GetRequestStream())
                    body.Write(formData, 0, formData.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream content = response.GetResponseStream())
            {
                if (AfterStepExecute != null)
                    AfterStepExecute(this, new ContentEventArgs(content));
            }
        }
    }

    /// <summary>Posts a packet of certificates ("certBody") to the central database.</summary>
    public class SaveStep : Step
    {
        private const string stepSuffix = "save";

        public SaveStep(Arm arm, X509Certificate2 x509) : base(arm, x509)
        {
        }

        public void Execute(UrlConstructor urlConstructor, string postData)
        {
            Send(urlConstructor, stepSuffix, "", Encoding.UTF8.GetBytes("certBody=" + HttpUtility.UrlEncode(postData)));
        }
    }
}
