/*
 * Keeps local certificate records in step with a remote server: it parses the server's responses,
 * applies certificate changes to local storage, and sends single certificates or lists of them for
 * saving, validation and return. Each of DoSyncCertificate, DoSyncValidate,
 * DoSyncCertificateWithDocument, DoSyncReturn and CheckVersion first calls HelloStepHandler and
 * then walks helloResponse.cdbCfg, pointing the UrlConstructor at one entry after another. The
 * first entry that finishes without a WebException ends the walk, and a WebException on the last
 * entry becomes a connection error. The nested Step classes send an HTTP request and pass the
 * response stream to AfterStepExecute. Handlers here parse that stream into shared fields, which
 * the calling method reads right after Execute returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.IO.Compression;
using System.Diagnostics;

using JalvaTor;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.exception;
using JalvaTor.Carnet.util.xml;
using static JalvaTor.Carnet.util.xml.PojoClasses;
using JalvaTor.Framework;
using static JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Carnet.manager {
	/// <summary>
	/// Holds per-call results in instance fields (simProject, validateCertificate and inherited
	/// ones such as certificateChanges). Two syncs running at once on one instance would overwrite
	/// each other's results.
	/// </summary>
	public class SynchronizationManager : AbstractSynchronizationManager {
		/// <summary>
		/// Set by OnAfterSimProjectStepExecute. It is cleared first, so a response that fails to
		/// parse leaves it null rather than holding the previous project.
		/// </summary>
		public Certificate simProject;
        /// <summary>
        /// Result holder shared by the validate and return flows. DoSyncValidate and DoSyncReturn
        /// reset it to null before sending, and their response handlers fill it.
        /// </summary>
        public ValidateCertificate validateCertificate;
        /// <summary>
        /// Name passed to the base constructor and to every GetSecurityCertificate call here to
        /// pick the client certificate used on https requests.
        /// </summary>
        protected static string _certificateSecurityName = "Carnet ATA";

		#region Constructors & Destructors

		/// <summary>
		/// Binds the manager to one Arm. The base keeps it as _currentArm, which every request and
		/// local lookup below uses.
		/// </summary>
		public SynchronizationManager( Arm arm ) : base( arm, _certificateSecurityName, CertificateType.CARNET_SIMLE ) {}

		#endregion

		#region SIM Project synchronization

		/// <summary>
		/// Turns the sim-project response into a Certificate in three stages: read the whole stream
		/// as UTF-8, reject a server-reported error, then parse against the schema. Each stage maps
		/// its failure to its own message key.
		/// </summary>
		protected override void OnAfterSimProjectStepExecute( object sender, ContentEventArgs e ) {
			simProject = null;
			String simProjectRaw;

			// The catch below takes any Exception, so the empty-response exception thrown here
			// reaches the caller as error_sync_00_systemerror, with the empty-response exception
			// as its inner exception.
			try {
				StreamReader reader = new StreamReader( e.Content, Encoding.UTF8 );
				simProjectRaw = reader.ReadToEnd();
				if( String.IsNullOrEmpty( simProjectRaw ) )
					throw new AppSyncException( "error_sync_##_simprojectresponseisempty" );
			} catch( Exception ex ) {
				throw new AppSyncException( "error_sync_00_systemerror", ex );
			}

			// Writes the full raw response to the log before any error check, so a rejected
			// response can still be inspected there.
			log.Info( "simproject content: " + simProjectRaw );
			try {
				// A non-null ErrorMsgSim means the server answered with an error document. It is
				// raised as info_sim_response_error before parsing is attempted.
				ErrorMsgSim errorSim = ErrorSimHandler( simProjectRaw );
				if( errorSim != null ) {
					throw new AppSyncException( "info_sim_response_error", errorSim );
				}
			} catch( AppSyncException appExp ) {
				throw appExp;
			}

			// parse xml to model object
			try {
				// Parsing is checked against the named XSD. A null result is treated the same way
				// as an empty response.
				simProject = XmlParser.ParseSimProject( simProjectRaw, "simProject.xsd" );
				if( simProject == null )
					throw new AppSyncException( "error_sync_##_simprojectresponseisempty" );
			} catch( AppParseException e1 ) {
				throw new AppSyncException( "error_sync_##_simprojectresponseparsing", e1 );
			} catch( AppException e1 ) {
				throw new AppSyncException( e1.Message, e1 );
			} catch( Exception ex ) {
				throw new AppSyncException( "error_sync_00_systemerror", ex );
			}
		}

		#endregion

		#region Certificate changes synchronization

		/// <summary>
		/// Applies server-side certificate changes. It first deletes local certificates from the
		/// start of the change date, then matches every change to a local certificate, and writes
		/// updates only if all of them matched.
		/// </summary>
		protected override void MakeCertificateChanges( CertificateChanges changes ) {
			ICertificateManager certificateManager = new CertificateManager();

			// delete certificates by after date which is DateTime.MinValue by default
			try {
				// DateUtil.BeginOfDay rounds the change date down to midnight, so records from the
				// whole day of changes.date are covered by the delete.
				certificateManager.DeleteCertificates( _currentArm, DateUtil.BeginOfDay( changes.date ) );
			} catch( AppException appExp ) {
				// Application errors from the delete pass through unchanged. Other exceptions are
				// wrapped under a delete-specific key.
				throw appExp;
			} catch( Exception ex ) {
				throw new AppException( "error_sync_##_deletecertificates", ex );
			}

			// save certificate chages
			try {
                // Keyed by the change id. A repeated id makes Dictionary.Add throw
                // ArgumentException, which the general catch below turns into
                // error_sync_##_cantupdatecert before anything is updated.
                IDictionary<int, Certificate> foundedCertificates = new Dictionary<int, Certificate>();
                IList<CertificateChange> notFoundedCertificates = new List<CertificateChange>();

                // First pass: look up only, change nothing. The update loop runs only when this
                // pass has found a match for every change.
                foreach (CertificateChange certificateChange in changes.certificateList)
                {
                    // The lookup uses RETURNED in place of ANULLATED. For example, a change with
                    // oldStatus ANULLATED searches for a local certificate with status RETURNED,
                    // while any other oldStatus is searched as given.
                    int oldStatus = certificateChange.oldStatus == (int)CertificateStatus.ANULLATED ? (int)CertificateStatus.RETURNED :
                                    certificateChange.oldStatus;
                    Certificate foundCertificate = certificateManager.GetCertificateForChanges(_currentArm, certificateChange.oldBlankNoStr, 
                                                                                                certificateChange.oldReferenceNo, 
                                                                                                oldStatus);
                    // A missing match is still added to the dictionary as null. This is harmless
                    // because the count check after the loop throws before that dictionary is
                    // read.
                    if (foundCertificate == null) notFoundedCertificates.Add(certificateChange);
                    foundedCertificates.Add(certificateChange.id, foundCertificate);
                }

                // check not founded certificates                
                if (0 != notFoundedCertificates.Count)
					throw new AppSyncCertificateChangeException( "error_sync_##_cantupdatecert_certificate_null",
					                                             notFoundedCertificates );

                // update certificates
                foreach (var foundCertificate in foundedCertificates)
                {
                    // Single finds the change for this id again. Ids are already unique here,
                    // because a repeated id failed the dictionary Add in the first pass.
                    var findedCertificateChange = changes.certificateList.Single(p => p.id == foundCertificate.Key);
                    foundCertificate.Value.ReferenceNo = findedCertificateChange.newReferenceNo;
                    // Stores the new status as is. The ANULLATED-to-RETURNED mapping applied only
                    // to the lookup above.
                    foundCertificate.Value.Status = findedCertificateChange.newStatus;

                    // при выходе из статуса ANULLATED сбрасываются сведения о возврате
                    if (findedCertificateChange.oldStatus == (int)CertificateStatus.ANULLATED &&
                        findedCertificateChange.newStatus != (int)CertificateStatus.ANULLATED)
                    {
                        // Example: oldStatus ANULLATED with newStatus RETURNED clears these three
                        // fields, while ANULLATED to ANULLATED keeps them.
                        foundCertificate.Value.ReturnComment = string.Empty;
                        foundCertificate.Value.ReturnExpert = string.Empty;
                        foundCertificate.Value.Returned = null;
                    }

                    // Each certificate is saved on its own, so an exception partway through leaves
                    // the earlier ones updated.
                    certificateManager.UpdateSyncCertificate(foundCertificate.Value);
                }

				// save new arm info
                SaveNewArmSyncInfo(certificateChanges);
			} catch( AppException appExp ) {
                // AppExceptions, including AppSyncCertificateChangeException with its list of
                // unmatched changes, reach the caller unchanged. Anything else is wrapped as
                // cantupdatecert.
                throw appExp;
			} catch( Exception ex ) {
				throw new AppException( "error_sync_##_cantupdatecert", ex );
			}
		}

		#endregion

		#region Certificate post synchronization

		/// <summary>
		/// Builds the XML package of certificates waiting to be posted for this Arm.
		/// </summary>
		protected override String GetCertBody( Arm arm ) {
			ICertificateManager certificateManager = new CertificateManager();
			IList<Certificate> certificates = certificateManager.GetListForPost( arm );
			// A null or empty list is replaced by an empty one, so a package is always built, even
			// when there is nothing to post.
			if( certificates == null || certificates.Count == 0 )
				certificates = new List<Certificate>();
			return XmlBuilder.BuildCertificatePackage( arm, certificates );
		}

		/// <summary>
		/// Processes the server's answer to a post. An overall status above 1 rejects the whole
		/// answer with the server's statusText. Otherwise each error entry with status 0 or 1 marks
		/// its local certificate as synced.
		/// </summary>
		protected override void MakeSyncPostedCertificate( SaveCertificate saveCertificate ) {
			if( saveCertificate.status > 1 )
				throw new AppSyncException( saveCertificate.statusText );

			ICertificateManager oCertificateManager = new CertificateManager();
			foreach( CertificateError certificateError in saveCertificate.errorList ) {
				// Entries with status 2 or more are skipped, so their certificates stay unsynced
				// locally and are not reported here.
				if( certificateError.status <= 1 ) {
					// A blank number with no local certificate stops processing of the remaining
					// entries. Entries already handled stay updated.
					Certificate certificate = oCertificateManager.GetByBlankNr( _currentArm, certificateError.blankNr );
					if( certificate == null )
						throw new AppSyncException( "error_sync_cantfind_certificate" );
					oCertificateManager.UpdateSyncCertificate( certificate );
				}
			}
		}

		#endregion

		#region Synchronization restore

		/// <summary>
		/// Restore content is not parsed here. It is only written to syncZipFilePath in encrypted
		/// form.
		/// </summary>
		protected override void OnAfterRestoreStepExecute( object sender, ContentEventArgs e ) {
			SaveSyncZipFile( e.Content );
		}

		/// <summary>
		/// Сохраняет полученный файл обновления во временном файле,
		/// предварительно его шифруя
		/// </summary>
		/// <param name="stream">Поток, из которого берутся данные</param>
		private void SaveSyncZipFile( Stream stream ) {
			// Copies the whole response into memory in 4 KB chunks, because the encryption call
			// below needs a complete byte array.
			byte[] responseContent;
			using( MemoryStream ms = new MemoryStream() ) {
				int count;
				byte[] buffer = new byte[ 4096 ];
				while( ( count = stream.Read( buffer, 0, buffer.Length ) ) > 0 ) {
					ms.Write( buffer, 0, count );
				}
				responseContent = ms.ToArray();
			}

			// Encrypts with the Arm's key before anything touches disk, so the file at
			// syncZipFilePath never holds the plain content.
			byte[] encodedContent = AESDecryptor.Encrypt( responseContent, _currentArm.ArmIcod.IcodInfo.armKey );

			FileStream fileOut = null;
			BinaryWriter binaryOut = null;
			try {
				// FileMode.Create replaces any file already at syncZipFilePath.
				fileOut = new FileStream( syncZipFilePath, FileMode.Create, FileAccess.Write, FileShare.Write );
				binaryOut = new BinaryWriter( fileOut );
				binaryOut.Write( encodedContent );
			} catch( Exception ex ) {
				throw new AppSyncException( "error_sync_##_cantsaveinfile", ex );
			} finally {
				// Closes the file and the writer, and also the incoming response stream, even when
				// writing failed.
				if( fileOut != null )
					fileOut.Close();
				if( binaryOut != null )
					binaryOut.Close();
				stream.Close();
			}
		}

		/// <summary>
		/// Finds the manager type that applies a reference file. The path is: file version name,
		/// then the stored ArmFileVersion, then the file name before its first dot, then a type in
		/// the JalvaTor.Carnet.models namespace, then that type's ManagerClassAttribute. It returns
		/// null as soon as any link is missing.
		/// </summary>
		protected override Type GetReferenceUpdater( FileVersion fileVersion ) {
			Assembly assembly = Assembly.GetExecutingAssembly();

			// fetch by fileVersion.name
			IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;
			// Returns null when this Arm has no stored record for the file name.
			ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion( _currentArm, fileVersion.name );

			if( armFileVersion == null ) return null;

			string tableName = "";
			// Example: FileName "Table.xml" gives "Table", and "a.b.c" gives "a". A name with no
			// dot is used whole. A null FileName gives a null tableName, so the namespace prefix
			// alone is looked up and the lookup returns null.
			if( !String.IsNullOrEmpty( armFileVersion.FileName ) && armFileVersion.FileName.Contains( "." ) )
				tableName = armFileVersion.FileName.Split( new char[] { '.' } )[ 0 ];
			else
				tableName = armFileVersion.FileName;

			// fetch by tableName
			Type type = assembly.GetType( "JalvaTor.Carnet.models." + tableName );
			if( type == null )
				return null;

			// inherit is false, so the attribute must sit on the model type itself. An attribute
			// declared only on a base class is not found.
			object[] attrs = type.GetCustomAttributes( typeof( ManagerClassAttribute ), false );
			if( attrs.Length == 0 ) {
				return null;
			}

			// Only the first attribute is used if several are present.
			ManagerClassAttribute mc = (ManagerClassAttribute)attrs[ 0 ];
			if( mc == null )
				return null;

			return mc.manager;
		}

		#endregion

		#region Synchronization check version

		/// <summary>
		/// The application name serves as the Arm type string sent to the server.
		/// </summary>
		protected override String GetArmTypeStr() {
			return Program.GetApplicationName();
		}

		/// <summary>
		/// Saves a downloaded program update to the temp directory under the file name supplied in
		/// the event. The full path is recorded in programUpdateFilePath.
		/// </summary>
		protected override void OnAfterProgramFileStepExecute( Object sender,
		                                                       ProgramUpdateFileRecieveEventArgs e ) {
			byte[] content;
			using( MemoryStream ms = new MemoryStream() ) {
				int count;
				byte[] buffer = new byte[ 4096 ];
				while( ( count = e.Content.Read( buffer, 0, buffer.Length ) ) > 0 ) {
					ms.Write( buffer, 0, count );
				}
				content = ms.ToArray();
			}

			FileStream fileOut = null;
			BinaryWriter binaryOut = null;
			// The path is set before the write, so after a failed write the field still names the
			// file that was being written.
			programUpdateFilePath = Path.GetTempPath() + e.FileName;
			try {
				// FileMode.Create overwrites an older download with the same name.
				fileOut = new FileStream( programUpdateFilePath, FileMode.Create, FileAccess.Write, FileShare.Write );
				binaryOut = new BinaryWriter( fileOut );
				binaryOut.Write( content );
			} catch( Exception ex ) {
				throw new AppSyncException( "error_sync_##_cantsaveprogramfile", ex );
			} finally {
				// Closes the input stream in all cases, whether or not the file write succeeded.
				if( fileOut != null )
					fileOut.Close();
				if( binaryOut != null )
					binaryOut.Close();
				e.Content.Close();
			}
		}

		#endregion

		/// <summary>
		/// URL suffix for the version-check request.
		/// </summary>
		protected override string GetVersionSuffix() {
			return "version2";
		}

        /// <summary>
        /// Posts a batch of certificates. It sends a hello, then tries each server entry until one
        /// save succeeds, and then marks the certificates that the server accepted as synced
        /// locally. Timings for each stage go to the log.
        /// </summary>
        public void DoSyncCertificate(IList<Certificate> certificates)
        {
            Stopwatch allTimeTimer = new Stopwatch();
            allTimeTimer.Start();
            X509Certificate2 x509 = GetSecurityCertificate(_certificateSecurityName);
            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

            // These ServicePointManager settings apply to the whole process, not just this call:
            // no Expect: 100-continue wait, one connection per endpoint, Nagle off, and no
            // certificate revocation-list check.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 1;
            ServicePointManager.UseNagleAlgorithm = false;

            ServicePointManager.CheckCertificateRevocationList = false;

            Stopwatch hello = null;
            try
            {
                hello = new Stopwatch();
                hello.Start();
                // The loop below reads helloResponse.cdbCfg after this call, so a failed hello
                // must not fall through to the loop. WebException is converted right here.
                HelloStepHandler(urlConstructor, x509);
                hello.Stop();
                log.Info(String.Format("Hello request: {0}", hello.Elapsed));
            }
            catch (WebException ex1)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", ex1);
            }

            // moving on the cdb's
            int currentCdb = 0;
            // Failover walk. Example with three entries: a WebException on the first gives
            // currentCdb 1, not 3, so the second is tried; a WebException on the third gives 3 ==
            // 3, so AppSyncConnectionException is thrown. Other exceptions leave at once.
            foreach (ProtoCfgInfo cdbProtoInfoElement in helloResponse.cdbCfg)
            {
                try
                {
                    ++currentCdb;
                    urlConstructor.Update(cdbProtoInfoElement);

                    Stopwatch certBuild = new Stopwatch();
                    certBuild.Start();
                    // The package is rebuilt on each attempt, so a retry on the next entry sends
                    // the same certificates again.
                    string postDataString = XmlBuilder.BuildCertificatePackage(_currentArm, certificates);
                    certBuild.Stop();
                    log.Info(String.Format("certBuild: {0}", certBuild.Elapsed));
                    SaveStep saveStep = new SaveStep(_currentArm, x509);

                    // The handler must be attached before Execute, because the response arrives
                    // only through this event.
                    saveStep.AfterStepExecute += OnAfterSaveStepExecute;

                    Stopwatch save = new Stopwatch();
                    save.Start();
                    saveStep.Execute(urlConstructor, postDataString);
                    save.Stop();
                    log.Info(String.Format("Save request: {0}", save.Elapsed));

                    // Uses the inherited saveCertificate, read right after Execute, to mark
                    // accepted certificates as synced.
                    MakeSyncPostedCertificate(saveCertificate);
                    // A successful entry ends the method here, before the total-time log.
                    return;
                }
                catch (WebException ex)
                {
                    if (currentCdb == helloResponse.cdbCfg.Count)
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", ex);
                }
            }

            // Reached only when cdbCfg is empty. Every non-empty walk either returns or throws on
            // its last entry.
            allTimeTimer.Stop();
            log.Info(String.Format("DoSyncCertificate total: {0}", allTimeTimer.Elapsed));
        }

        /// <summary>
        /// Reports its result through exceptions. It returns normally when the Arm's version is
        /// current, and throws AppSyncNewVersion carrying the server's version when an update is
        /// available.
        /// </summary>
        public void CheckVersion() {            
			try {
				X509Certificate2 x509 = GetSecurityCertificate( _certificateSecurityName );
				UrlConstructor urlConstructor = new UrlConstructor( _currentArm.ArmIcod.IcodInfo );

				// Unlike the Do methods, a WebException here is not converted on the spot. It
				// reaches the outer catch and becomes check_version_falied.
				HelloStepHandler( urlConstructor, x509 );

				// moving on cdb's
				int currentCdb = 0;
				foreach( ProtoCfgInfo cdbProtoInfoElement in helloResponse.cdbCfg ) {
					try {
						++currentCdb;
						urlConstructor.Update( cdbProtoInfoElement );

						VersionStepHandler( urlConstructor, x509 );

						FileVersion fileVersion = versionResponse.GetArmFileVersion();
						// Compares the local Arm version with the server's file version to decide
						// whether an update is needed.
						bool isNeedUpdate = CheckVersion4Update( _currentArm.Version, fileVersion.version );

						if( !isNeedUpdate ) return;
							
						// Thrown inside the inner try but not a WebException, so it skips the
						// failover walk and is rethrown as is by the outer catch.
						throw new AppSyncNewVersion( "new_verion_avaliable", fileVersion.version );
					} catch( WebException ex1 ) {
						if( currentCdb == helloResponse.cdbCfg.Count )
							throw new AppSyncConnectionException( "error_sync_##_connectionerror", ex1 );
					}
				}
			} catch( AppSyncNewVersion ex ) {
				// Any other exception, including the connection error raised after the last entry,
				// is caught below and wrapped as check_version_falied.
				throw ex;
            
			} catch( Exception ex1 ) {
				throw new AppException( "check_version_falied", ex1 );
			}
		}

		#region Overrides of AbstractSynchronizationManager

		/// <summary>
		/// Parses the changes response into certificateChanges.
		/// </summary>
		protected override void OnAfterChangesStepExecute( object sender, ContentEventArgs e ) {
			string changeResponseXML;

			try {
				StreamReader reader = new StreamReader( e.Content, Encoding.UTF8 );
				changeResponseXML = reader.ReadToEnd();
				if( String.IsNullOrEmpty( changeResponseXML ) )
					throw new AppSyncException( "error_sync_##_changesresponseisempty" );
			} catch( AppException appExp ) {
				throw appExp;
			} catch( Exception ex ) {
				throw new AppSyncException( "error_sync_00_systemerror", ex );
			}

			try {
				// A null parse result counts as an empty response, so certificateChanges is never
				// left null without an exception.
				certificateChanges = XmlParser.ParseChanges( changeResponseXML, "changesResponse.xsd" );
				if( certificateChanges == null )
					throw new AppSyncException( "error_sync_##_changesresponseisempty" );
			} catch( AppParseException e1 ) {
				throw new AppSyncException( "error_sync_##_changesresponseparsing", e1 );
			} catch( AppException e1 ) {
				throw new AppSyncException( e1.Message, e1 );
			} catch( Exception ex ) {
				throw new AppSyncException( "error_sync_00_systemerror", ex );
			}
		}

        /// <summary>
        /// Validates one certificate against the server without changing local data. A server
        /// status above 0 is raised as AppSyncValidateException carrying the parsed answer.
        /// </summary>
        public void DoSyncValidate(Certificate certificate)
        {           
            // Cleared so that a result left over from an earlier validate or return call is not
            // mistaken for this one's.
            validateCertificate = null;
            X509Certificate2 x509 = GetSecurityCertificate(_certificateSecurityName);
            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 1;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.CheckCertificateRevocationList = false;

            try
            {
                HelloStepHandler(urlConstructor, x509);
            }
            catch (WebException ex1)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", ex1);
            }

            // moving on the cdb's
            int currentCdb = 0;
            foreach (ProtoCfgInfo cdbProtoInfoElement in helloResponse.cdbCfg)
            {
                try
                {
                    ++currentCdb;
                    urlConstructor.Update(cdbProtoInfoElement);
                    // Wraps the single certificate in the same package format used for batch
                    // posts.
                    string postDataString = XmlBuilder.BuildCertificatePackage(_currentArm,
                                                                               new List<Certificate> { certificate });

                    ValidateStep validateStep = new ValidateStep(_currentArm, x509);

                    validateStep.AfterStepExecute +=
                        OnAfterValidateStepExecute;

                    validateStep.Execute(urlConstructor, postDataString);

                    // A null result means the handler never ran, and it passes as valid. Status 0
                    // is valid.
                    if (validateCertificate != null && validateCertificate.status > 0)
                        throw new AppSyncValidateException("Заключение не прошло валидацию в Ц" + ("\u0411" + "Д."), validateCertificate);

                    return;
                }
                catch (WebException ex)
                {
                    if (currentCdb == helloResponse.cdbCfg.Count)
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", ex);
                }
            }          
        }

        /// <summary>
        /// Reads the validate response as UTF-8 and parses it into validateCertificate. An empty
        /// body is not rejected here and goes straight to the parser.
        /// </summary>
        private void OnAfterValidateStepExecute(object sender, ContentEventArgs e)
        {
            string strResponse;
            try
            {
                StreamReader reader = new StreamReader(e.Content, Encoding.UTF8);

                strResponse = reader.ReadToEnd();
            }
            catch (AppException appExp)
            {
                throw appExp;
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_00_systemerror", ex);
            }

            // parse xml to model object
            try
            {
                // Parsed against validateCertificate.xsd. A null result is reported as an empty
                // validate response.
                validateCertificate = XmlParser.ParseValidateCertificate(strResponse, "validateCertificate.xsd");
                if (validateCertificate == null)
                    throw new AppSyncException("error_sync_##_validateresponseisempty");
            }
            catch (AppParseException e1)
            {
                throw new AppSyncException("error_sync_##_validateresponseparsing", e1);
            }
            catch (AppException e1)
            {
                throw new AppSyncException(e1.Message, e1);
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_00_systemerror", ex);
            }
        }

        /// <summary>
        /// Saves one certificate through a multipart request that can carry attached documents. Any
        /// nonzero save status is raised as an error.
        /// </summary>
        public void DoSyncCertificateWithDocument(Certificate certificate)
        {
            Stopwatch allTimeTimer = new Stopwatch();
            allTimeTimer.Start();
            X509Certificate2 x509 = GetSecurityCertificate(_certificateSecurityName);
            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 1;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.CheckCertificateRevocationList = false;

            try
            {
                HelloStepHandler(urlConstructor, x509);
            }
            catch (WebException ex1)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", ex1);
            }

            // moving on the cdb's
            int currentCdb = 0;
            foreach (ProtoCfgInfo cdbProtoInfoElement in helloResponse.cdbCfg)
            {
                try
                {
                    ++currentCdb;
                    urlConstructor.Update(cdbProtoInfoElement);

                    SaveWithDocumentStep saveWithDocumentStep = new SaveWithDocumentStep(_currentArm, x509);
                    saveWithDocumentStep.AfterStepExecute += OnAfterSaveStepExecute;

                    // The Arm is passed in explicitly because the nested step builds the
                    // certificate package itself.
                    saveWithDocumentStep.Execute(urlConstructor, certificate, _currentArm);

                    // Stricter than MakeSyncPostedCertificate, which tolerates status 1. The local
                    // certificate is not marked synced by this method.
                    if (saveCertificate.status != 0)
                        throw new AppSyncException(saveCertificate.GetErrorString);

                    return;
                }
                catch (WebException ex)
                {
                    if (currentCdb == helloResponse.cdbCfg.Count)
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", ex);
                }
            }

            // As in DoSyncCertificate, reached only when cdbCfg has no entries.
            allTimeTimer.Stop();
            log.Info(String.Format("DoSyncCertificate total: {0}", allTimeTimer.Elapsed));
        }

        /// <summary>
        /// Same processing as MakeSyncPostedCertificate, except that a failing overall status
        /// reports the error text for the given blank number instead of the server's status text.
        /// </summary>
        protected void MakeSyncPostedCertificate(SaveCertificate saveCertificate, string blankNo)
        {
            if (saveCertificate.status > 1)
                throw new AppSyncException(saveCertificate.GetErrorStringByBlankNo(blankNo));

            ICertificateManager oCertificateManager = new CertificateManager();
            foreach (CertificateError certificateError in saveCertificate.errorList)
            {
                // Status 0 or 1 marks the local certificate as synced. Higher statuses are left
                // untouched.
                if (certificateError.status <= 1)
                {
                    var certificate = oCertificateManager.GetByBlankNr(_currentArm, certificateError.blankNr);
                    if (certificate == null)
                        throw new AppSyncException("error_sync_cantfind_certificate");
                    oCertificateManager.UpdateSyncCertificate(certificate);
                }
            }
        }

        /// <summary>
        /// Sends a certificate's return data as a GET query and reuses validateCertificate as the
        /// holder for the server's answer.
        /// </summary>
        public void DoSyncReturn(Certificate certificate)
        {
            validateCertificate = null;
            X509Certificate2 x509 = GetSecurityCertificate(_certificateSecurityName);
            UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);

            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 1;
            ServicePointManager.UseNagleAlgorithm = false;
            ServicePointManager.CheckCertificateRevocationList = false;

            try
            {
                HelloStepHandler(urlConstructor, x509);
            }
            catch (WebException ex1)
            {
                throw new AppSyncConnectionException("error_sync_##_connectionerror", ex1);
            }

            // moving on the cdb's
            int currentCdb = 0;
            foreach (ProtoCfgInfo cdbProtoInfoElement in helloResponse.cdbCfg)
            {
                try
                {
                    ++currentCdb;
                    urlConstructor.Update(cdbProtoInfoElement);
                  
                    ReturnStep returnStep = new ReturnStep(_currentArm, x509);

                    returnStep.AfterStepExecute += OnAfterReturnStepExecute;

                    // The certificate's fields go into the URL, so no request body is built here.
                    returnStep.Execute(urlConstructor, certificate);

                    // A status above 0 becomes an AppSyncException with the parsed error text. A
                    // null result means no response was handled, and the call is treated as
                    // success.
                    if (validateCertificate != null && validateCertificate.status > 0)
                        throw new AppSyncException(validateCertificate.GetErrorString);

                    return;
                }
                catch (WebException ex)
                {
                    if (currentCdb == helloResponse.cdbCfg.Count)
                        throw new AppSyncConnectionException("error_sync_##_connectionerror", ex);
                }
            }
        }

        /// <summary>
        /// Same read-then-parse sequence as the validate handler. The return answer is parsed with
        /// the same schema and into the same field.
        /// </summary>
        private void OnAfterReturnStepExecute(object sender, ContentEventArgs e)
        {
            string strResponse;
            try
            {
                StreamReader reader = new StreamReader(e.Content, Encoding.UTF8);

                strResponse = reader.ReadToEnd();
            }
            catch (AppException appExp)
            {
                throw appExp;
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_00_systemerror", ex);
            }

            // parse xml to model object
            try
            {
                // Any failure leaves validateCertificate either null or the freshly parsed value,
                // never the previous one, because the caller cleared it first.
                validateCertificate = XmlParser.ParseValidateCertificate(strResponse, "validateCertificate.xsd");
                if (validateCertificate == null)
                    throw new AppSyncException("error_sync_##_validateresponseisempty");
            }
            catch (AppParseException e1)
            {
                throw new AppSyncException("error_sync_##_validateresponseparsing", e1);
            }
            catch (AppException e1)
            {
                throw new AppSyncException(e1.Message, e1);
            }
            catch (Exception ex)
            {
                throw new AppSyncException("error_sync_00_systemerror", ex);
            }
        }

        /// <summary>
        /// URL suffix for restore requests.
        /// </summary>
        protected override string GetRestoreSuffix() {
            return "restore2";
        }

		#endregion

        #region Nested type: ValidateStep

        /// <summary>
        /// Sends a certificate package as the single form field certBody to the validate2 URL and
        /// passes the response stream to AfterStepExecute.
        /// </summary>
        public class ValidateStep : Step
        {
            #region Fields

            private const string stepSuffix = "validate2";

            #endregion

            #region Event delegates

            /// <summary>
            /// Backing delegates for the custom events below. They are null until a handler is
            /// attached.
            /// </summary>
            private BeforeStepExecuteEventHandler beforeStepExecuteEventHandler;
            private AfterStepExecuteEventHandler afterStepExecuteEventHandler;

            #endregion

            #region Constructors & Destructors

            public ValidateStep(Arm arm, X509Certificate2 x509)
                : base(arm, x509)
            {
            }

            #endregion

            /// <summary>
            /// Throws AppSyncException for an empty URL and for a response other than 200. HTTP
            /// errors come from GetResponse as WebException, which the caller's failover loop
            /// catches.
            /// </summary>
            public void Execute(UrlConstructor urlConstructor, string postData)
            {
                string requestedUrl = urlConstructor.Construct(stepSuffix);
                if (String.IsNullOrEmpty(requestedUrl))
                    throw new AppSyncException("error_sync_##_badvalidateurl");

                OnBeforeValidateStepRequest(requestedUrl);

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestedUrl);
                httpWebRequest.Proxy = null;

                httpWebRequest.Method = "POST";
                // Allows twice the base step timeout.
                httpWebRequest.Timeout = timeOut * 2;
                // The client certificate is attached only when the current entry's protocol is
                // exactly "https".
                if (urlConstructor.Cdbproto.Equals("https"))
                    httpWebRequest.ClientCertificates.Add(x509);

                // URL-encodes the XML so it survives form encoding. For example, "<a>" becomes
                // "%3ca%3e".
                string encodedPostData = HttpUtility.UrlEncode(postData);
                byte[] byteArray = Encoding.UTF8.GetBytes("certBody=" + encodedPostData);

                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // The length is the UTF-8 byte count of the whole "certBody=..." string, which
                // matches exactly what is written below.
                httpWebRequest.ContentLength = byteArray.Length;
                
                Stream newStream = httpWebRequest.GetRequestStream();

                newStream.Write(byteArray, 0, byteArray.Length);
                // The request stream must be closed before GetResponse, or the request is not
                // finished.
                newStream.Close();

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                if (httpWebResponse == null)
                    throw new AppSyncException("error_sync_##_validatecertnoresponse");

                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new AppSyncException("error_sync_##_validatecertbadresponse");

                // Handlers read the stream synchronously, and the response is closed only after
                // they return.
                OnAfterValidateStepRequest(httpWebResponse.GetResponseStream());
                httpWebResponse.Close();
            }

            #region Event handlers

            public event BeforeStepExecuteEventHandler BeforeStepExecute
            {
                // Synchronized accessors lock on the instance while changing the handler list.
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { beforeStepExecuteEventHandler += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { beforeStepExecuteEventHandler -= value; }
            }

            /// <summary>
            /// Raises BeforeStepExecute with the URL about to be requested, if anyone is
            /// subscribed.
            /// </summary>
            public virtual void OnBeforeValidateStepRequest(String url)
            {
                if (beforeStepExecuteEventHandler != null)
                    beforeStepExecuteEventHandler(this, new ConnectionEventArgs(url));
            }

            public event AfterStepExecuteEventHandler AfterStepExecute
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { afterStepExecuteEventHandler += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { afterStepExecuteEventHandler -= value; }
            }

            /// <summary>
            /// Raises AfterStepExecute with the live response stream. Nothing is parsed if no
            /// handler is attached.
            /// </summary>
            public virtual void OnAfterValidateStepRequest(Stream content)
            {
                if (afterStepExecuteEventHandler != null)
                    afterStepExecuteEventHandler(this, new ContentEventArgs(content));
            }

            #endregion
        }

        #endregion

        #region Nested type: SaveWithDocumentStep

        /// <summary>
        /// Posts to the save2 URL a multipart body that holds the certificate package plus, for
        /// returned certificates, their document files.
        /// </summary>
        public class SaveWithDocumentStep : Step
        {
            #region Fields

            private const string stepSuffix = "save2";

            #endregion

            #region Event delegates

            private BeforeStepExecuteEventHandler beforeStepExecuteEventHandler;
            private AfterStepExecuteEventHandler afterStepExecuteEventHandler;

            #endregion

            #region Constructors & Destructors

            public SaveWithDocumentStep(Arm arm, X509Certificate2 x509)
                : base(arm, x509)
            {
            }

            #endregion

            public void Execute(UrlConstructor urlConstructor, Certificate certificate, Arm arm)
            {
                string requestedUrl = urlConstructor.Construct(stepSuffix);
                if (String.IsNullOrEmpty(requestedUrl))
                    throw new AppSyncException("error_sync_##_badsaveurl");

                OnBeforeSaveWithDocumentStepRequest(requestedUrl);

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestedUrl);
                httpWebRequest.Proxy = null;

                httpWebRequest.Method = "POST";
                // Five times the base timeout, since attached files can make the body large.
                httpWebRequest.Timeout = timeOut * 5;

                if (urlConstructor.Cdbproto.Equals("https"))
                    httpWebRequest.ClientCertificates.Add(x509);

                Dictionary<string, object> postParameters = new Dictionary<string, object>();
                var certString = XmlBuilder.BuildCertificatePackage(arm, new List<Certificate>{certificate});

                var fileBytes = new byte[0];
                FileInfo fileInfo;
                // Files are sent only for a RETURNED certificate that has files. Otherwise only
                // certBody is posted.
                if (certificate.CertificateStatus.Equals(CertificateStatus.RETURNED) && certificate.HasFiles())
                {
                    foreach (var file in certificate.Representatives)
                    {
                        if (String.IsNullOrEmpty(file.FileName))
                            continue;
                        // Example: certificate Id 42 with file Idx 3 reads "<exe
                        // dir>\documents\42\3" and sends it as field "r3".
                        fileInfo = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\documents\\" +
                                                certificate.Id + "\\" + file.Idx);
                        // Representatives with no file name, a missing file on disk or zero bytes
                        // are skipped without any error.
                        if (!fileInfo.Exists)
                            continue;
                        fileBytes = File.ReadAllBytes(fileInfo.FullName);
                        if (fileBytes.Length > 0)
                            postParameters.Add(("r" + file.Idx), new FileParameter(fileBytes));
                    }                    
                }
                // certBody is added after the files, so it enters the body after them.
                postParameters.Add("certBody", certString);

                // Ten dashes plus a new GUID in "N" format (32 hex digits) give a boundary
                // unlikely to appear inside the data.
                string formDataBoundary = string.Format("----------{0:N}", Guid.NewGuid());

                byte[] byteArray = GetMultipartFormData(postParameters, formDataBoundary);
                httpWebRequest.ContentType = "multipart/form-data; boundary=" + formDataBoundary;
                // ContentLength comes from the fully built byte array, so the whole body is built
                // in memory first.
                httpWebRequest.ContentLength = byteArray.Length;

                Stream newStream = httpWebRequest.GetRequestStream();

                newStream.Write(byteArray, 0, byteArray.Length);
                newStream.Close();

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                // Same response handling as ValidateStep, with save-specific message keys.
                if (httpWebResponse == null)
                    throw new AppSyncException("error_sync_##_postcertnoresponse");

                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new AppSyncException("error_sync_##_postcertbadresponse");
                OnAfterSaveWithDocumentStepRequest(httpWebResponse.GetResponseStream());
                httpWebResponse.Close();
            }

            /// <summary>
            /// Encode multipart/form-data
            /// </summary>
            /// <param name="postParameters"></param>
            /// <param name="boundary"></param>
            /// <returns></returns>
            private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
            {
                // Builds the multipart body in memory. Every part starts with "--boundary", parts
                // are separated by CRLF, and the body ends with "--boundary--". Example for a
                // single field: "--B\r\nContent-Disposition: form-data;
                // name=\"certBody\"\r\n\r\nX\r\n--B--\r\n".
                Stream formDataStream = new MemoryStream();
                bool needsCLRF = false;

                foreach (var param in postParameters)
                {
                    // The separating CRLF is written before every part except the first, so no
                    // empty line comes before the first boundary.
                    if (needsCLRF)
                        formDataStream.Write(Encoding.UTF8.GetBytes("\r\n"), 0, 
                                             Encoding.UTF8.GetByteCount("\r\n"));

                    needsCLRF = true;

                    // File parts carry a filename that defaults to the field key and a content
                    // type that defaults to application/octet-stream. Text parts carry only a
                    // name.
                    if (param.Value is FileParameter)   // Upload file
                    {
                        FileParameter fileToUpload = (FileParameter)param.Value;

                        // Add just the first part of this param, since we will write the file data directly to the Stream
                        string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n", boundary, param.Key, fileToUpload.FileName ?? param.Key, fileToUpload.ContentType ?? "application/octet-stream");

                        formDataStream.Write(Encoding.UTF8.GetBytes(header), 0, Encoding.UTF8.GetByteCount(header));

                        // Write the file data directly to the Stream, rather than serializing it to a string.
						formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length );
                    }
                    else    // Text field
                    {
                        // The text value is written as is after the blank line, through
                        // string.Format on the object.
                        string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}", boundary, param.Key, param.Value);
                        formDataStream.Write(Encoding.UTF8.GetBytes(postData), 0, Encoding.UTF8.GetByteCount(postData));
                    }
                }

                // Add the end of the request
                string footer = "\r\n--" + boundary + "--\r\n";
                formDataStream.Write(Encoding.UTF8.GetBytes(footer), 0, Encoding.UTF8.GetByteCount(footer));

                // Dump the Stream into a byte[]
                formDataStream.Position = 0;
                byte[] formData = new byte[formDataStream.Length];
                // One Read call is enough here, because a MemoryStream returns all the requested
                // bytes.
                formDataStream.Read(formData, 0, formData.Length);
                formDataStream.Close();

                return formData;
            }            

            #region Nested type: FileParameter

            /// <summary>
            /// Raw bytes of one uploaded file, with an optional file name and content type. A null
            /// name or type falls back to the defaults in GetMultipartFormData.
            /// </summary>
            public class FileParameter
            {
                public byte[] File { get; set; }
                public string FileName { get; set; }
                public string ContentType { get; set; }

                /// <summary>
                /// The shorter constructors chain down to the full one, passing null for the
                /// missing values.
                /// </summary>
                public FileParameter(byte[] file) : this(file, null)
                {
                }

                public FileParameter(byte[] file, string filename) : this(file, filename, null)
                {
                }

                public FileParameter(byte[] file, string filename, string contenttype)
                {
                    File = file;
                    FileName = filename;
                    ContentType = contenttype;
                }
            }

            #endregion

            #region Event handlers

            public event BeforeStepExecuteEventHandler BeforeStepExecute
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { beforeStepExecuteEventHandler += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { beforeStepExecuteEventHandler -= value; }
            }

            public virtual void OnBeforeSaveWithDocumentStepRequest(String url)
            {
                if (beforeStepExecuteEventHandler != null)
                    beforeStepExecuteEventHandler(this, new ConnectionEventArgs(url));
            }

            public event AfterStepExecuteEventHandler AfterStepExecute
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { afterStepExecuteEventHandler += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { afterStepExecuteEventHandler -= value; }
            }

            public virtual void OnAfterSaveWithDocumentStepRequest(Stream content)
            {
                if (afterStepExecuteEventHandler != null)
                    afterStepExecuteEventHandler(this, new ContentEventArgs(content));
            }

            #endregion
        }

        #endregion

        #region Nested type: ReturnStep

        /// <summary>
        /// Sends a certificate's return details as query parameters of a GET to the "return" URL
        /// and passes the response to AfterStepExecute.
        /// </summary>
        public class ReturnStep : Step
        {
            #region Fields

            private const string stepSuffix = "return";

            #endregion

            #region Event delegates

            private BeforeStepExecuteEventHandler beforeStepExecuteEventHandler;
            private AfterStepExecuteEventHandler afterStepExecuteEventHandler;

            #endregion

            #region Constructors & Destructors

            public ReturnStep(Arm arm, X509Certificate2 x509)
                : base(arm, x509)
            {
            }

            #endregion

            public void Execute(UrlConstructor urlConstructor, Certificate certificate)
            {
                string requestedUrl = urlConstructor.Construct(stepSuffix);
                if (String.IsNullOrEmpty(requestedUrl))
                    throw new AppSyncException("error_sync_##_badreturnurl");

                // The query is appended to the constructed URL as is. ReturnExpert and
                // ReturnComment are URL-encoded, while BlankNo, ReferenceNo and ReturnedCert are
                // inserted as their plain string forms.
                requestedUrl += "&guid=" + certificate.BlankNo + "&referenceNo=" + certificate.ReferenceNo + 
                                "&returned=" + certificate.ReturnedCert + "&returnExpert=" + HttpUtility.UrlEncode(certificate.ReturnExpert) + 
                                "&returnComment=" + HttpUtility.UrlEncode(certificate.ReturnComment);                
                OnBeforeReturnStepRequest(requestedUrl);
                HttpWebRequest httpWebRequest = null;
                httpWebRequest = (HttpWebRequest)WebRequest.Create(requestedUrl);
                httpWebRequest.Proxy = null;

                httpWebRequest.Method = "GET";
                // Uses the base timeout unchanged, unlike the POST steps.
                httpWebRequest.Timeout = timeOut;
                if (urlConstructor.Cdbproto.Equals("https"))
                    httpWebRequest.ClientCertificates.Add(x509);

                if (urlConstructor.Cdbproto.Equals("https"))
                    httpWebRequest.ClientCertificates.Add(x509);

                // A non-success HTTP status surfaces from GetResponse as WebException, which lets
                // the caller move on to the next server entry.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                if (httpWebResponse == null)
                    throw new AppSyncException("error_sync_##_returnnoresponse");

                if (httpWebResponse.StatusCode != HttpStatusCode.OK)
                    throw new AppSyncException("error_sync_##_returnbadresponse");
                // The handler must finish reading before the response is closed on the next line.
                OnAfterReturnStepRequest(httpWebResponse.GetResponseStream());
                httpWebResponse.Close();
            }

            #region Event handlers

            public event BeforeStepExecuteEventHandler BeforeStepExecute
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { beforeStepExecuteEventHandler += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { beforeStepExecuteEventHandler -= value; }
            }

            /// <summary>
            /// Passes the full query URL, including the return details, to BeforeStepExecute
            /// subscribers.
            /// </summary>
            public virtual void OnBeforeReturnStepRequest(String url)
            {
                if (beforeStepExecuteEventHandler != null)
                    beforeStepExecuteEventHandler(this, new ConnectionEventArgs(url));
            }

            public event AfterStepExecuteEventHandler AfterStepExecute
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add { afterStepExecuteEventHandler += value; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove { afterStepExecuteEventHandler -= value; }
            }

            /// <summary>
            /// Hands the return response stream to subscribers such as OnAfterReturnStepExecute.
            /// </summary>
            public virtual void OnAfterReturnStepRequest(Stream content)
            {
                if (afterStepExecuteEventHandler != null)
                    afterStepExecuteEventHandler(this, new ContentEventArgs(content));
            }

            #endregion
        }

        #endregion
    }
}
