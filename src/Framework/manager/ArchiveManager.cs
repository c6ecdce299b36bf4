using System;
using System.IO;
using System.IO.Compression;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using JalvaTor.Framework.exception;
using NHibernate.Cfg;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Archives of the local database: a zip holding a backup the database server makes of it,
    /// and the restore of such a backup over the database.
    /// </summary>
    public class ArchiveManager
    {
        private const string BackupEntry = "DBCARNET.fbk";
        private static readonly ArchiveManager instance = new ArchiveManager();

        public static ArchiveManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Writes the archive into the folder. A name ending in .zip is the file's name; any
        /// other name is followed by the date and time of the archive.
        /// </summary>
        public string CreateArchive(string folder, string name)
        {
            string fileName = name.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)
                ? name : name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".zip";
            string archive = Path.Combine(folder, fileName);
            string backup = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fbk");
            try
            {
                FbBackup service = new FbBackup(ConnectionString());
                service.BackupFiles.Add(new FbBackupFile(backup));
                service.Verbose = true;
                service.Execute();
                File.Delete(archive);
                using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
                {
                    zip.CreateEntryFromFile(backup, BackupEntry);
                }
                return archive;
            }
            catch (Exception e)
            {
                throw new AppException("error_create_archive", e);
            }
            finally
            {
                File.Delete(backup);
            }
        }

        /// <summary>
        /// Replaces the database with the backup of the archive. The database is shut down first,
        /// which ends the attachments of every thread (a worker may be reading it), and is brought
        /// online again when the restore fails; the pooled connections so ended are dropped.
        /// </summary>
        public void RestoreFromArchive(string archive)
        {
            string backup = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".fbk");
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(archive))
                {
                    ZipArchiveEntry entry = zip.GetEntry(BackupEntry);
                    if (entry == null)
                    {
                        throw new AppException("error_restore_archive_wrongfile");
                    }
                    entry.ExtractToFile(backup);
                }
                NHibernateSessionManager.Instance.CloseSession();
                FbConfiguration configuration = new FbConfiguration(ConnectionString());
                configuration.DatabaseShutdown2(FbShutdownOnlineMode.Full, FbShutdownType.ForceShutdown, 0);
                FbRestore service = new FbRestore(ConnectionString());
                service.BackupFiles.Add(new FbBackupFile(backup));
                service.Verbose = true;
                service.Options = FbRestoreFlags.Replace;
                try
                {
                    service.Execute();
                }
                catch
                {
                    configuration.DatabaseOnline2(FbShutdownOnlineMode.Normal);
                    throw;
                }
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AppException("error_restore_archive", e);
            }
            finally
            {
                FbConnection.ClearAllPools();
                File.Delete(backup);
            }
        }

        private static string ConnectionString()
        {
            return NHibernateSessionManager.Instance.cfg.GetProperty(NHibernate.Cfg.Environment.ConnectionString);
        }
    }
}
