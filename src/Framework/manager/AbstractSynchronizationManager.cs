using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Schema;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using log4net;
using static JalvaTor.Framework.events.InternetSyncEventArgs;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// A synchronisation of the workstation with the central server. Every operation greets the
    /// server named by the workstation key ("hello"), which lists the central databases; the
    /// operation's steps then run against the first of them that answers. The program supplies
    /// what is its own: the packet of certificates to send, what to do with the answers, and which
    /// manager takes a reference file.
    /// </summary>
    public abstract class AbstractSynchronizationManager
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(AbstractSynchronizationManager));

        protected Arm _currentArm;
        private readonly string certificateSecurityName;

        protected HelloInfo helloResponse;
        protected VersionInfo versionResponse;
        protected SaveCertificate saveCertificate;
        protected CertificateChanges certificateChanges;

        /// <summary>Where DoRestore writes the central server's copy of the workstation's data.</summary>
        protected string syncZipFilePath;

        /// <summary>The new program file DoSync downloaded, or null.</summary>
        protected string programUpdateFilePath;

        public string ProgramUpdateFilePath
        {
            get { return programUpdateFilePath; }
        }

        public event EventHandler<HelloResponseEventArgs> HelloResponse;

        /// <summary>The workstation's key (_currentArm.ArmIcod.Icod) was renewed: the new one is to be stored.</summary>
        public event EventHandler SaveNewIcod;

        public event ErrorXsdEventHandler ErrorXsd;

        protected AbstractSynchronizationManager(Arm arm, string certificateSecurityName, CertificateType type)
        {
            _currentArm = arm;
            this.certificateSecurityName = certificateSecurityName;
        }

        #region Program's part

        protected abstract void OnAfterSimProjectStepExecute(object sender, ContentEventArgs e);
        protected abstract void OnAfterChangesStepExecute(object sender, ContentEventArgs e);
        protected abstract void MakeCertificateChanges(CertificateChanges changes);
        protected abstract string GetCertBody(Arm arm);
        protected abstract void MakeSyncPostedCertificate(SaveCertificate saveCertificate);
        protected abstract void OnAfterRestoreStepExecute(object sender, ContentEventArgs e);
        protected abstract void OnAfterProgramFileStepExecute(object sender, ProgramUpdateFileRecieveEventArgs e);
        /// <summary>The manager type whose UpdateReference takes that reference file, or null.</summary>
        protected abstract Type GetReferenceUpdater(FileVersion fileVersion);
        /// <summary>The kind of workstation program, as the central server names it.</summary>
        protected abstract string GetArmTypeStr();
        protected abstract string GetVersionSuffix();
        protected abstract string GetRestoreSuffix();

        #endregion

        #region Operations

        /// <summary>
        /// The whole synchronisation: renewal of an expired key, a newer program (downloaded for
        /// the updater), newer reference lists and XML schemas, the changes the central office
        /// made, then every certificate not yet sent.
        /// </summary>
        public void DoSync()
        {
            X509Certificate2 x509 = GetSecurityCertificate(certificateSecurityName);
            UrlConstructor urlConstructor = Connect(x509, true);
            ForEachCdb(urlConstructor, () =>
            {
                VersionStepHandler(urlConstructor, x509);
                FileVersion program = versionResponse.GetArmFileVersion();
                if (program != null && CheckVersion4Update(_currentArm.Version, program.version))
                    RunStep(urlConstructor, x509, "program", "&name=" + Uri.EscapeDataString(program.name),
                            (s, e) => OnAfterProgramFileStepExecute(s, new ProgramUpdateFileRecieveEventArgs(e.Content, program.name)));
                UpdateFiles(urlConstructor, x509);

                ArmSyncInfo syncInfo = new ArmSyncInfoManager().GetLastArmSyncInfo(_currentArm);
                RunStep(urlConstructor, x509, "changes", "&lastChangeId=" + (syncInfo == null ? 0 : syncInfo.LastChangeId),
                        OnAfterChangesStepExecute);
                MakeCertificateChanges(certificateChanges);

                SaveStep saveStep = new SaveStep(_currentArm, x509);
                saveStep.AfterStepExecute += OnAfterSaveStepExecute;
                saveStep.Execute(urlConstructor, GetCertBody(_currentArm));
                MakeSyncPostedCertificate(saveCertificate);
            });
        }

        /// <summary>Downloads the central database's copy of the workstation's data into fileName.</summary>
        public void DoRestore(string fileName)
        {
            syncZipFilePath = fileName;
            X509Certificate2 x509 = GetSecurityCertificate(certificateSecurityName);
            UrlConstructor urlConstructor = Connect(x509, false);
            ForEachCdb(urlConstructor, () => RunStep(urlConstructor, x509, GetRestoreSuffix(), "", OnAfterRestoreStepExecute));
        }

        /// <summary>Downloads the SIM project of that number (OnAfterSimProjectStepExecute takes it).</summary>
        public void DoSimProject(string projectNr)
        {
            X509Certificate2 x509 = GetSecurityCertificate(certificateSecurityName);
            UrlConstructor urlConstructor = Connect(x509, false);
            ForEachCdb(urlConstructor, () => RunStep(urlConstructor, x509, "simproject",
                "&number=" + Uri.EscapeDataString(projectNr ?? ""), OnAfterSimProjectStepExecute));
        }

        #endregion

        #region Steps

        /// <summary>The workstation's client certificate of that name, or null when it has none.</summary>
        protected X509Certificate2 GetSecurityCertificate(string name)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySubjectName, name, false);
                return found.Count > 0 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Greets the server the key names: helloResponse gets its central databases, and the
        /// user its messages. A refusal throws its text.
        /// </summary>
        protected void HelloStepHandler(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            RunStep(urlConstructor, x509, "hello", "&version=" + Uri.EscapeDataString(_currentArm.Version ?? ""),
                    (s, e) => helloResponse = Read<HelloInfo>(e, "hello"));
            if (helloResponse.status > 0)
                throw new AppSyncException(helloResponse.statusText);
            if (HelloResponse != null)
                HelloResponse(this, new HelloResponseEventArgs(helloResponse));
        }

        protected void VersionStepHandler(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            RunStep(urlConstructor, x509, GetVersionSuffix(), "&type=" + Uri.EscapeDataString(GetArmTypeStr()),
                    (s, e) => versionResponse = Read<VersionInfo>(e, "version"));
        }

        /// <summary>Whether newVersion is later than currentVersion (missing parts count as 0).</summary>
        protected bool CheckVersion4Update(string currentVersion, string newVersion)
        {
            return ToVersion(newVersion) > ToVersion(currentVersion);
        }

        protected void OnAfterSaveStepExecute(object sender, ContentEventArgs e)
        {
            saveCertificate = Read<SaveCertificate>(e, "save");
        }

        /// <summary>Records the newest change of the central server the workstation now holds.</summary>
        protected void SaveNewArmSyncInfo(CertificateChanges changes)
        {
            new ArmSyncInfoManager().createModel(new ArmSyncInfo
            {
                Arm = _currentArm,
                LastChangeId = changes.lastChangeId,
                SyncDate = DateTime.Now
            });
        }

        /// <summary>The SIM server's error document, or null when the answer is something else.</summary>
        protected ErrorMsgSim ErrorSimHandler(string response)
        {
            if (!response.TrimStart().StartsWith("<error", StringComparison.Ordinal))
                return null;
            return XmlParser.Parse<ErrorMsgSim>(response, null);
        }

        #endregion

        #region Helpers

        private UrlConstructor Connect(X509Certificate2 x509, bool renewExpiredKey)
        {
            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);
            try
            {
                HelloStepHandler(urlConstructor, x509);
                if (renewExpiredKey && DateUtil.EndOfDay(_currentArm.ArmIcod.IcodInfo.keyExpiration) < DateTime.Now)
                    RenewKey(urlConstructor, x509);
            }
            catch (WebException ex)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", ex);
            }
            return urlConstructor;
        }

        /// <summary>
        /// Asks the server the key names for a new key. Granted, the workstation runs with it and
        /// SaveNewIcod has it stored; refused, the refusal's text is thrown.
        /// </summary>
        private void RenewKey(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            RegistrationInfo registration = null;
            RunStep(urlConstructor, x509, "registration", "", (s, e) => registration = Read<RegistrationInfo>(e, "registration"));
            if (registration.status != 0 || String.IsNullOrEmpty(registration.icod))
                throw new AppSyncException(String.IsNullOrEmpty(registration.statusText) ? "error_sync_##_registration" : registration.statusText);
            _currentArm.ArmIcod.Icod = Convert.FromBase64String(registration.icod);
            _currentArm.ArmIcod.IcodInfo = null;
            if (SaveNewIcod != null)
                SaveNewIcod(this, EventArgs.Empty);
        }

        /// <summary>Runs the action against each central database in turn until one answers.</summary>
        private void ForEachCdb(UrlConstructor urlConstructor, Action action)
        {
            if (helloResponse.cdbCfg.Count == 0)
                throw new AppSyncException("error_sync_##_nocdb");
            for (int i = 0; ; i++)
            {
                urlConstructor.Update(helloResponse.cdbCfg[i]);
                try
                {
                    action();
                    return;
                }
                catch (WebException ex)
                {
                    if (i == helloResponse.cdbCfg.Count - 1)
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", ex);
                }
            }
        }

        private void RunStep(UrlConstructor urlConstructor, X509Certificate2 x509, string stepSuffix, string query,
                             AfterStepExecuteEventHandler handler)
        {
            Step step = new Step(_currentArm, x509);
            step.AfterStepExecute += handler;
            step.Execute(urlConstructor, stepSuffix, query);
        }

        /// <summary>
        /// Brings the reference lists and XML schemas the workstation holds up to the central
        /// database's versions. A list goes to its manager's UpdateReference; a schema that cannot
        /// be stored is reported through ErrorXsd and the others go on.
        /// </summary>
        private void UpdateFiles(UrlConstructor urlConstructor, X509Certificate2 x509)
        {
            IArmFileVersionManager versionManager = ArmFileVersionManager.Instance;
            foreach (FileVersion fileVersion in versionResponse.files)
            {
                ArmFileVersion local = versionManager.GetArmFileVersion(_currentArm, fileVersion.name)
                                       ?? versionManager.createModel(new ArmFileVersion { Arm = _currentArm, FileName = fileVersion.name });
                if (local.Version >= int.Parse(fileVersion.version))
                    continue;
                string query = "&name=" + Uri.EscapeDataString(fileVersion.name);
                if (fileVersion.name.EndsWith(".xsd", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        RunStep(urlConstructor, x509, "file", query, (s, e) => SaveXsd(e.Content, fileVersion, local));
                    }
                    catch (AppException ex)
                    {
                        IGlobalResourceManager texts = GlobalContextService.GetGlobalResourseManager();
                        if (ErrorXsd != null)
                            ErrorXsd(this, fileVersion.name + ": " + (texts == null ? ex.Message : texts.GetString(ex.Message)));
                    }
                    continue;
                }
                Type managerType = GetReferenceUpdater(fileVersion);
                if (managerType != null)
                    RunStep(urlConstructor, x509, "file", query, (s, e) => UpdateReference(managerType, e.Content, fileVersion));
            }
        }

        private void SaveXsd(Stream content, FileVersion fileVersion, ArmFileVersion local)
        {
            MemoryStream bytes = new MemoryStream();
            content.CopyTo(bytes);
            try
            {
                bytes.Position = 0;
                XmlSchema.Read(bytes, null);
            }
            catch (Exception ex)
            {
                throw new AppParseException("error_parse_xsd", ex);
            }
            XsdSchemaManager schemaManager = new XsdSchemaManager();
            XsdSchema schema = schemaManager.GetXsdSchemaByFileName(fileVersion.name) ?? new XsdSchema { FileName = fileVersion.name };
            schema.FileContent = AESDecryptor.Encrypt(bytes.ToArray());
            if (schema.Id == 0)
                schemaManager.createModel(schema);
            else
                schemaManager.updateModel(schema);
            local.Version = int.Parse(fileVersion.version);
            ArmFileVersionManager.Instance.updateModel(local);
        }

        private void UpdateReference(Type managerType, Stream content, FileVersion fileVersion)
        {
            object manager = managerType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            try
            {
                managerType.GetMethod("UpdateReference").Invoke(manager, new object[] { _currentArm, new ReferenceFileRecieveEventArgs(content, fileVersion) });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        /// <summary>A step's XML answer as T; an empty or unreadable answer is a synchronisation error.</summary>
        private static T Read<T>(ContentEventArgs e, string stepName)
        {
            string xml = new StreamReader(e.Content, Encoding.UTF8).ReadToEnd();
            if (String.IsNullOrEmpty(xml))
                throw new AppSyncException("error_sync_##_responseisempty");
            try
            {
                return XmlParser.Parse<T>(xml, stepName + "Response.xsd");
            }
            catch (AppParseException ex)
            {
                throw new AppSyncException("error_sync_##_responseparsing", ex);
            }
        }

        private static Version ToVersion(string text)
        {
            Version version;
            if (!Version.TryParse(text, out version))
                return new Version();
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        #endregion
    }
}
