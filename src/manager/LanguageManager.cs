/*
 * Replaces the stored languages with those from a received reference file and records that file's
 * version for an arm. UpdateReference reads the content as UTF-8 and parses it against a schema.
 * It then deletes every stored language in a transaction of its own, creates each parsed language,
 * and finally updates the arm's file version record. One shared instance, held in a nested class,
 * is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using NHibernate;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.events;
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.service;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Carnet.manager {
    public class LanguageManager : Framework.manager.OrmModelManager<Language>, ILanguageManager {

        private class Nested {
            internal static readonly LanguageManager LanguageManager = new LanguageManager();
        }

        public static LanguageManager Instance {
            get { return Nested.LanguageManager; }
        }

        public override Type getModelClass() {
            return typeof(Language);
        }
        
        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e) {
            StreamReader sr = new StreamReader(e.Content, Encoding.UTF8);            
            // Mirem si esta buit    
            string content = sr.ReadToEnd();
            // An empty or missing body is ignored, so neither the stored languages nor the
            // recorded version change.
            if (String.IsNullOrEmpty(content)) {
                return;
            }
            // Desem nova versió:
            try {
                // The file's languages replace the stored ones; a file with none leaves them as
                // they are. App exceptions pass through unchanged; any other failure is wrapped so
                // callers only ever see an AppException.
                IList<Language> languages = XmlParser.ParseLanguage(content, "language.xsd");
                if (languages.Count == 0) {
                    return;
                }
                // The deletion is committed in its own transaction before any parsed language is
                // created.
                ClearReference();
                foreach (Language language in languages) {
                    createModel(language);
                }
                // The version is saved only after every language has been created, so an exception
                // before this point leaves the previously recorded version in place.
                SaveReferenceFileVersion(arm, e.FileVersion);
            } catch(AppParseException pe) {
                throw pe;
            } catch(AppException ae) {
                throw ae;
            }  catch(Exception ex) {
                throw new AppException("error_update_reference_acod", ex);
            }        
        }
        
        /// <summary>
        /// Deletes every Language row with a single HQL delete, then flushes, commits and closes
        /// the session; any failure that is not an AppException is wrapped as system_error.
        /// </summary>
        private void ClearReference() {
            try {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Language language");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            } catch(AppException ae) {
                throw ae;
            } catch(Exception ex) {
                throw new AppException("system_error", ex);
            }
        }
        
        /// <summary>
        /// Looks up the arm's stored version record by the file's name; if there is none, nothing
        /// is saved. The version text must parse as an integer, so "3" is stored as 3. A
        /// non-numeric value is wrapped in an AppException whose key ends with the file name.
        /// </summary>
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion) {
            IArmFileVersionManager armFileVersionManager = ArmFileVersionManager.Instance;
            ArmFileVersion armFileVersion = armFileVersionManager.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion==null) {
                return;
            }
            try {
                armFileVersion.Version = int.Parse(fileVersion.version);
                armFileVersionManager.updateModel(armFileVersion);
            } catch(AppException ae) {
                throw ae;
            } catch(Exception ex) {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }
    }    
}
