/*
 * Manages Certificate entities over NHibernate, adding lookups, searches, reports and status
 * operations to the generic OrmModelManager base, and is exposed as one shared instance. Most
 * lookups pass a list of Expression filters to the base getList, while search, statistics and
 * unsync counts run HQL, native SQL or Criteria queries on the session directly. A Sync flag
 * tracks what has been sent: createModel and updateModel set it to 0, UpdateSyncCertificate sets
 * it to 1, and every update path rebuilds XmlContent through XmlBuilder first. The issue, spoil
 * and return operations change the certificate, call SynchronizationManager for the arm and then
 * save it as synced; if any step throws, they reset the changed fields and save again. Reference
 * numbers are formatted by GenerateReferenceNr from the lowest free sequence that
 * GenerateNextReferenceNr reads back out of stored reference numbers. Attached files live under a
 * documents folder next to the executable, one subfolder per certificate Id.
 */
using System;
using System.Collections.Generic;
using NHibernate.Criterion;
using NHibernate.Util;
using NHibernate;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using ExpressionCondition = JalvaTor.Framework.util.enumeration.Condition;
using Expression = JalvaTor.Framework.util.Expression;
using System.IO;
using System.Windows.Forms;
using JalvaTor.Carnet.util.exception;
using NHibernate.Type;
using System.Text;
using JalvaTor.Framework;
using System.Collections;

namespace JalvaTor.Carnet.manager {
    /// <summary>
    /// Inherits create, update, validation and the Expression-based getList from OrmModelManager;
    /// most lookups below build a short filter list, call getList with only that list, and take
    /// RetList.
    /// </summary>
    public class CertificateManager : OrmModelManager<Certificate>, ICertificateManager {
        #region Class Nested
        /// <summary>
        /// Holds the shared instance; the runtime creates it once, during type initialization of
        /// this nested class, and Instance returns it.
        /// </summary>
        private class Nested {
            internal static readonly CertificateManager CertificateManager = new CertificateManager();
        }
        #endregion

        #region Fields
        public static CertificateManager Instance {
            get {
                return Nested.CertificateManager; 
            }
        }
        #endregion

        #region Overrides of OrmModelManager<Certificate>
        /// <summary>
        /// Tells the generic base which mapped entity type it works on.
        /// </summary>
        public override System.Type getModelClass() {
            return typeof(Certificate);
        }
        #endregion

        #region Getting List

        /// <summary>
        /// Получает список несинхронизированных карнетов для отправки на Пост
        /// </summary>
        /// <param name="arm"></param>
        /// <returns></returns>
        public IList<Certificate> GetListForPost(Arm arm) {
            try {
                ICollection<Expression> exps = new List<Expression>();
                // Keeps certificates of this arm whose status is anything but New and whose Sync
                // flag is 0, meaning they were created or updated since the last
                // UpdateSyncCertificate.
                exps.Add(new Expression(ExpressionCondition.NotEquals, "Status", false, false, null, (int)CertificateStatus.New));
                exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
                exps.Add(new Expression(ExpressionCondition.Equally, "Sync", false, false, null, 0));
                return getList(null, exps, null).RetList;
            } catch(AppException) {
                throw;
            }
        }

        /// <summary>
        /// Получает список Карнетов, созданных начиная с заданной даты
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="certLastDate"></param>
        /// <returns></returns>
        public IList<Certificate> GetListByCreationDate(Arm arm, DateTime certLastDate) {
            ICollection<Expression> exps = new List<Expression>();
            // Applies the BeginDay condition to Created with certLastDate and limits the result to
            // this arm; Expression decides how BeginDay turns the date into a bound.
            exps.Add(new Expression(ExpressionCondition.BeginDay, "Created", false, false, null, certLastDate));
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            return getList(null, exps, null).RetList;
        }

        /// <summary>
        /// Получает список Сертификатов для загрузки в файл заполнения
        /// </summary>
        /// <param name="arm"></param>
        /// <returns></returns>
        public IList<Certificate> GetListForUploadInFile(Arm arm) {
            ICollection<Expression> exps = new List<Expression>();
            // Same filter as GetListForPost without the Sync test, so the arm's synced and
            // unsynced certificates are both returned.
            exps.Add(new Expression(ExpressionCondition.NotEquals, "Status", false, false, null, (int)CertificateStatus.New));
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            return getList(null, exps, null).RetList;
        }

        /// <summary>
        /// Returns the first match for the arm and blank number, or null when there is none. The
        /// only difference from GetCertificateByBlankNr is the fourth Expression argument on
        /// BlankNo, which is true here and false there.
        /// </summary>
        public Certificate GetByBlankNr(Arm arm, string blankNr) {
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            exps.Add(new Expression(ExpressionCondition.Equally, "BlankNo", false, true, null, blankNr));
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                return lst[0];
            }
            return null;
        }


        public IList<Certificate> GetListByIdList(IList<int> list) {
            ICollection<Expression> exps = new List<Expression>();
            // Loads every certificate whose Id is in the given list, with no arm filter.
            exps.Add(new Expression(ExpressionCondition.In, "Id", false, false, null, list));
            return getList(null, exps, null).RetList;
        }
        #endregion



        #region Deleteing Methods
        /// <summary>
        /// Bulk-deletes every certificate of the arm created on or before cleanDate, so the bound
        /// is inclusive. It runs one HQL delete whose positional parameters are typed as the Arm
        /// entity and as a DateTime.
        /// </summary>
        public void DeleteCertificates(Arm arm, DateTime cleanDate) {
            try {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Certificate cert WHERE cert.Arm = ? AND cert.Created <= ?", new object[]{arm, cleanDate}, new IType[]{
                                                                                                                    NHibernate.NHibernateUtil.Entity(typeof(Arm)), NHibernate.NHibernateUtil.DateTime});
                // Flushes, commits, then closes, in that order; the close happens only on this
                // success path.
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
                
            } catch (AppException appEx) {
                throw appEx;
            } catch(Exception ex) {
                // Any failure other than an AppException is wrapped under the system_error key; an
                // AppException passes through unchanged.
                throw new AppException("system_error", ex);
            }
        }

        #endregion

        #region Search
        public Scroller<Certificate> GetListByGoods(Scroller<Certificate> scroller, ICollection<Expression> expressions,
                                                    ICollection<SortField> sorts, IList goodsList,
                                                    string goodsCriteria, bool orCondition) {
            // Matches Certificate c to its CertificateSearch row by equal Id; cs supplies the good
            // titles and the criteria text that the goods filters search.
            string sqlSelect = "SELECT c From Certificate c, CertificateSearch cs, Arm a";
            string sqlSelectCount = "SELECT count(*) From Certificate c, CertificateSearch cs, Arm a";
            string where = " WHERE c.Id = cs.Id ";
	    
            try {
                // Only expressions that have a value and a condition other than SimpleText become
                // clauses, rendered for alias c. AddQueryParams applies the same test, so each
                // placeholder added here also gets a value bound there.
                foreach(Expression expression in expressions) {
                    if(expression.ExpValue != null && expression.FieldCondition != ExpressionCondition.SimpleText) {
                        where += " and " + Expression.produceCriterionForNative(expression, "c");
                    }
                }
                
                // Each good becomes a lower-case LIKE on cs.GoodTitle with a parameter named
                // Good0, Good1 and so on, and orCondition picks the joiner. Example: two goods
                // with orCondition false give (lower(cs.GoodTitle) like :Good0 and
                // lower(cs.GoodTitle) like :Good1).
                if(goodsList != null) {
                     where += " and (";
                    if(!orCondition) {
                        for (int i=0; i < goodsList.Count; i++ ) {    
                             if (i == 0) {
                                where += " lower(cs.GoodTitle) like :Good" + i.ToString();
                            } else {
                                where += " and lower(cs.GoodTitle) like :Good" + i.ToString();
                            }
                        }
                    }else {
                         for (int i=0; i < goodsList.Count; i++ ) {    
                            if (i == 0) {
                                where += " lower(cs.GoodTitle) like :Good" + i.ToString();
                            } else {
                                where += " or lower(cs.GoodTitle) like :Good" + i.ToString();
                            }
                        }
                    }
                     where += ")";
                }

                // Criteria text is matched the same way, as a case-insensitive substring of
                // cs.Criteria.
                if (!string.IsNullOrEmpty(goodsCriteria)) {
                    where += " and lower(cs.Criteria) like :Criteria";
                }

                NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
                ISession session = sessionManager.GetSession();
                // The count query and the page query are separate IQuery objects, so parameters
                // are bound to each. The count runs only when the scroller asks for it; otherwise
                // the AllRowCount already in the scroller is used below.
                IQuery queryCount = session.CreateQuery(sqlSelectCount + where);
                AddQueryParams(queryCount, expressions, goodsList, goodsCriteria);
                if (scroller.GetAllRowCount) {
                    object countResult = queryCount.UniqueResult();
                    scroller.AllRowCount = (countResult == null? 0 : Convert.ToInt32(countResult));
                }

                string orderBy = GetSortQuery("c", sorts);
                IQuery query = session.CreateQuery(sqlSelect + where + orderBy);
                AddQueryParams(query, expressions, goodsList, goodsCriteria);
                int startPosition = scroller.StartPos;
                int rowCount = scroller.RowCount;
                int allRowCount = scroller.AllRowCount;
                // Clamps the page. A non-positive RowCount means all rows, the start is moved back
                // so the last page is full, and the result is floored at 0. Example: 45 rows,
                // RowCount 20 and StartPos 40 give start 25; 5 rows with RowCount 20 give -15,
                // which becomes 0.
                if (rowCount <= 0) {
                    rowCount = allRowCount;
                }
                if (startPosition > allRowCount - rowCount) {
                    startPosition = allRowCount - rowCount;
                }
                if (startPosition < 0) {
                    startPosition = 0;
                }
                // Writes the adjusted start back so the caller sees which page was actually
                // returned.
                scroller.StartPos = startPosition;
                query.SetFirstResult(startPosition);
                query.SetMaxResults(rowCount);
                scroller.RetList = query.List<Certificate>();
                return scroller;
            } catch(Exception ex) {
                // Every failure here, an AppException included, is wrapped under error_model_list.
                throw new AppException("error_model_list", ex);
            }

        }

        /// <summary>
        /// Returns null when there are no sorts; appending null to the query string adds nothing,
        /// so the query then has no ORDER BY.
        /// </summary>
        private string GetSortQuery(string alias, ICollection<SortField> sorts) {
            if(sorts == null || sorts.Count == 0) {
                return null;
            }
            string orderBy = " ORDER BY ";
            foreach(SortField sortField in sorts) {
                // The fields are joined with commas, in the order given.
                orderBy += (orderBy == " ORDER BY " ? " " : ", ") + alias + "." + sortField.FieldName + " " + sortField.Orders;
            }
            return orderBy;
        }


        /// <summary>
        /// Binds values for the clauses GetListByGoods built. BeginDay expressions bind under
        /// FieldName plus From, EndDay expressions under FieldName plus To, and all others under
        /// FieldName itself.
        /// </summary>
        private void AddQueryParams(IQuery query, ICollection<Expression> expressions, IList goodsList, string goodsCriteria) {
            foreach (Expression expression in expressions) {
                if (expression.ExpValue != null && expression.FieldCondition != ExpressionCondition.SimpleText) {
                    if (expression.FieldCondition == ExpressionCondition.BeginDay) {
                        query.SetParameter(expression.FieldName + "From", expression.ExpValue);
                    } else if (expression.FieldCondition == ExpressionCondition.EndDay) {
                        query.SetParameter(expression.FieldName + "To", expression.ExpValue);
                    } else {
                        query.SetParameter(expression.FieldName, expression.ExpValue);
                    }
                }
            }

            if(goodsList != null) {
                    for (int i=0; i < goodsList.Count; i++ ) {    
                        // Each good is trimmed, lower-cased and wrapped in % for a substring
                        // match, so "  Steel " binds as "%steel%". List items are cast to string,
                        // so each must be a string.
                        query.SetParameter<string>("Good" + i.ToString(), "%" + ((string)goodsList[i]).Trim().ToLower() + "%");
                    }
            }
            if (!string.IsNullOrEmpty(goodsCriteria)) {
                query.SetParameter<string>("Criteria", "%" + goodsCriteria.Trim().ToLower() + "%");
            }
        }
        #endregion

        #region ReferenceNo
        /// <summary>
        /// Builds "RU/&lt;BelmevelNr upper-case&gt;/&lt;two-digit year&gt;/&lt;sequence padded to 4
        /// digits&gt;", for example "RU/AB/24/0007". Sequences of 10000 or more print with more
        /// digits, which changes the length the offset in GenerateNextReferenceNr expects after the
        /// year.
        /// </summary>
        public string GenerateReferenceNr(Arm arm, int refNrStart, int refNrEnd) {
            StringBuilder sb = new StringBuilder("RU/");
            sb.Append(arm.Belmevel.BelmevelNr.ToUpper()).Append("/");
            sb.Append(DateUtilImpl.Get2LastNumOfYear()).Append("/");
            // The sequence is only read from existing records, not reserved here. It counts as
            // taken once a certificate carrying it is saved with one of the statuses
            // GenerateNextReferenceNr looks at.
            sb.Append((GenerateNextReferenceNr(arm, refNrStart, refNrEnd)).ToString("0000"));
            return sb.ToString();
        }

        

        /// <summary>
        /// Returns the lowest free sequence number in the range refNrStart to refNrEnd for this
        /// arm. Only certificates whose createdmodified falls in the current calendar year are
        /// looked at.
        /// </summary>
        public int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd) {
            IList<int> refNrQueryResult; 
            try {
                ISession session = SessionManager.GetSession();
                if(session == null) {
                    throw new AppException("error_database_connection");
                }
                // Offset of the sequence part inside "RU/<BelmevelNr>/<yy>/<nnnn>": 3 for "RU/", the
                // BelmevelNr length, 1 for its slash, 3 for "yy/", and 1 because SQL substring
                // positions start at 1. Example: BelmevelNr "AB" gives 3+2+1+3+1 = 10, and substring
                // from 10 of "RU/AB/24/0042" is "0042". The layout must match GenerateReferenceNr
                // or the cast picks up the wrong characters.
                int start = 3 + arm.Belmevel.BelmevelNr.Length + 1 + 3 + 1;

                // This native SQL cuts the sequence out of referenceno at the computed offset and
                // casts it to integer. It keeps values inside the range, with one of the listed
                // statuses and a createdmodified in the current year, and returns them in
                // ascending order so gaps can be found by comparing neighbours.
                IQuery query = session.CreateSQLQuery(
                    "select cast(substring(referenceno from " + start +
                    ") as integer) from certificate " +
                    "where arm = :armId and cast(substring(referenceno from " + start + " )as integer) >= :refNrStart and cast(substring(referenceno from " + start + " )as integer) <= :refNrEnd " +
                    "and status IN (" + (int)CertificateStatus.Canceled + ", " + (int)CertificateStatus.ReplacedIssued + ", " + (int)CertificateStatus.Issued +
                    ", " + (int)CertificateStatus.Lost + ", " + (int)CertificateStatus.New + ") and createdmodified >= :yearStart and createdmodified <= :yearEnd " +
                    "order by cast(substring(referenceno from " + start + " )as integer) asc")
                        .SetParameter("armId", arm.Id)
                        .SetParameter("refNrStart", refNrStart)
                        .SetParameter("refNrEnd", refNrEnd)
                        .SetParameter("yearStart", DateUtil.BeginOfYear(DateTime.Now))
                        .SetParameter("yearEnd", DateUtil.EndOfYear(DateTime.Now));
                refNrQueryResult = query.List<int>();
            } catch(AppException ex) {
                throw ex;
            } catch(Exception ex) {
                throw new AppException("error_system", ex);
            }
            // Works on the sorted numbers: when none are found the result is refNrStart, and when
            // one is found the result is the next number, unless that one already equals refNrEnd.
            if(refNrQueryResult == null || refNrQueryResult.Count == 0) {
                //если сертификатов нет, то выходит следующий по порядку номер из параметра
                return refNrStart;
            } else if(refNrQueryResult.Count == 1) {
                if(refNrQueryResult[0] == refNrEnd) {
                    throw new ReferenceNrGenerateException("error_thereIsNoFreeRefNr");
                }
                return refNrQueryResult[0] + 1;
            } else {
                // With several numbers, the first hole between neighbours is filled, so found 1,
                // 2, 4 gives 3. Holes below the first found number are not looked at: found 3, 4
                // with refNrStart 1 gives 5.
                for (int i = 0; i < refNrQueryResult.Count - 1; i++ ) {    
                    if(refNrQueryResult[i+1] - refNrQueryResult[i] > 1) {
                        return refNrQueryResult[i] + 1;
                    }
                }                
                // With no hole, the number after the largest is used unless it passes refNrEnd;
                // found 1, 2, 3 with refNrEnd 3 throws.
                if ((refNrQueryResult[refNrQueryResult.Count - 1] + 1) > refNrEnd) {
                    throw new ReferenceNrGenerateException("error_thereIsNoFreeRefNr");
                }
                return (refNrQueryResult[refNrQueryResult.Count - 1] + 1);
            }
        }

        #endregion

        #region Override private methods
        public override Certificate createModel(Certificate model) {
            ISession session = SessionManager.GetSession();
            if(session == null) {
                throw new AppException("error_database_connection");
            }
            // Stamps a new certificate with the current time and starts it unsynced, with Sync 0,
            // before the base create runs.
            model.Created = DateTime.Now;
            model.Sync = 0;
            return base.createModel(model);
        }

        /// <summary>
        /// Marks the certificate synced, rebuilds its XML and saves it through the base
        /// updateModelWithoutValidate. This skips validation and also skips the override below,
        /// which would rebuild the XML a second time.
        /// </summary>
        public Certificate UpdateSyncCertificate(Certificate model) {
            model.Sync = 1;
            model.XmlContent = XmlBuilder.BuildCertificate(model);
            return base.updateModelWithoutValidate(model);
        }

        public override Certificate updateModel(Certificate model) {
            ISession session = SessionManager.GetSession();
            if(session == null) {
                throw new AppException("error_database_connection");
            }
            model.Sync = 0; //при каждом обновлении карнета снимаем признак синхронизирования
            // Rebuilds XmlContent from the current state before the base update validates and
            // saves, so the stored XML matches the saved fields.
            model.XmlContent = XmlBuilder.BuildCertificate(model);
            return base.updateModel(model);
        }

        #endregion
        /// <summary>
        /// Validates, then marks the certificate issued (status 7) and synchronises it. On any
        /// failure, status, expert and comment are reset, Created is put back, and all is saved.
        /// </summary>
        public Certificate DoIssue(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus, string comment) {
            // Validation runs before any field changes, so a validation failure leaves the
            // certificate untouched and unsaved.
            ValidateBeforeIssue(certificate);
            // Keeps Created so it can be put back, because issuing overwrites it with the issue
            // time.
            DateTime oldCreated = certificate.Created;
            certificate.Status = (int)CertificateStatus.Issued;
            certificate.Created = DateTime.Now;
            certificate.IssueExpert = expert;
            certificate.Comment = comment;
            try  {
               SynchronizationManager syncMgr = new SynchronizationManager(arm);

                // Runs sync validation, then sync with the document; the certificate is saved as
                // synced only if both succeed.
                syncMgr.DoSyncValidate(certificate);
                syncMgr.DoSyncCertificateWithDocument(certificate);

                //сохранение
                UpdateSyncCertificate(certificate);
                return certificate;
              
	       } catch (AppSyncValidateException exsv) {
                 // The restore uses the oldStatus passed in rather than a value read here, so the
                 // caller has to pass the status the certificate had before the call.
                 certificate.IssueExpert = string.Empty;
                 certificate.Comment = string.Empty;
                 certificate.Status = (int)oldStatus;
                 certificate.Created = oldCreated;
                 exsv.OperationErrorMessage = "Карнет не может быть выдан.";

                // Saves the restored state through the override, which rebuilds XmlContent from
                // the restored fields; Sync is left as it stood.
                updateModelWithoutValidate(certificate);
                 throw exsv;
            } catch(AppException appEx) {
                certificate.IssueExpert = string.Empty;
                certificate.Comment = string.Empty;
                certificate.Status = (int)oldStatus;
                certificate.Created = oldCreated;
                updateModelWithoutValidate(certificate);
                throw appEx;
            } catch(Exception ex) {
                certificate.IssueExpert = string.Empty;
                certificate.Comment = string.Empty;
                certificate.Status = (int)oldStatus;
                certificate.Created = oldCreated;
                updateModelWithoutValidate(certificate);
                // Unexpected exceptions are wrapped with the operation message, while the two
                // branches above rethrow the original exception after the restore.
                throw new AppException("Карнет не может быть выдан.", ex);
            } 
        }

        /// <summary>
        /// Marks the certificate spoiled. It keeps the modification fields and the status for a
        /// restore, sets them to now, the expert and the comment, syncs the certificate as a
        /// one-item batch with no prior validation, and saves it as synced. On failure the same
        /// four fields are put back and saved, and the exception is rethrown or wrapped as in
        /// DoIssue.
        /// </summary>
        public Certificate DoCorrupt(Certificate certificate, string expert, Arm arm, CertificateStatus oldStatus, string comment) {
            // Modified is nullable, so a null original is restored as null.
            DateTime? oldModified = certificate.Modified;            
            string oldModifierExpert = certificate.ModifierExpert;
            string oldModifiCation = certificate.ModificationComment;
            certificate.Status = (int)CertificateStatus.Corrupt;
            certificate.Modified = DateTime.Now;
            certificate.ModifierExpert = expert;
            certificate.ModificationComment = comment;
            try  {                
                SynchronizationManager syncMgr = new SynchronizationManager(arm);
                syncMgr.DoSyncCertificate(new List<Certificate>(){certificate});
                UpdateSyncCertificate(certificate);
                return certificate;
            } catch (AppSyncValidateException exsv) {
                certificate.Modified = oldModified;
                certificate.ModifierExpert = oldModifierExpert;
                certificate.ModificationComment = oldModifiCation;
                certificate.Status = (int)oldStatus;
                exsv.OperationErrorMessage = "Карнет не может быть испорчен.";
                updateModelWithoutValidate(certificate);
                throw exsv;
            } catch(AppException appEx) {
                certificate.Modified = oldModified;
                certificate.ModifierExpert = oldModifierExpert;
                certificate.ModificationComment = oldModifiCation;
                certificate.Status = (int)oldStatus;
                updateModelWithoutValidate(certificate);
                throw appEx;
            } catch(Exception ex) {
                certificate.Modified = oldModified;
                certificate.ModifierExpert = oldModifierExpert;
                certificate.ModificationComment = oldModifiCation;
                certificate.Status = (int)oldStatus;
                updateModelWithoutValidate(certificate);
                throw new AppException("Карнет не может быть испорчен.", ex);
            }
        }

        /// <summary>
        /// Matches ReferenceNo exactly across all arms and returns the first row found, or null
        /// when there is none.
        /// </summary>
        public Certificate GetCertificateByRefNo(string refNo) {
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.Equally, "ReferenceNo", false, false, null, refNo));
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                return lst[0];
            }
            return null;
        }

        /// <summary>
        /// Deletes the certificate's documents folder, documents\&lt;Id&gt; under the executable's
        /// directory, together with all its contents. Any error there is swallowed, so the record
        /// is erased even if the folder stays.
        /// </summary>
        public void DeleteCertificate(Certificate certificate) {
            try {
                DirectoryInfo di =
                    new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\documents\\" + certificate.Id);
                if(di.Exists)
                    di.Delete(true);
            } catch(Exception) {

            }
            eraseModel(certificate);
        }

        /// <summary>
        /// Runs its checks in this order: non-empty ReferenceNo, the Issued date test, a unique
        /// reference number, then at least one country. The first check that fails throws an
        /// AppValidateException with its message key; if all pass, the base validateModel runs.
        /// </summary>
        public Certificate ValidateBeforeSave(Certificate model, bool isNew) {
            if (string.IsNullOrEmpty(model.ReferenceNo)) {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }

            if (DateUtilImpl.DateLessThen2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier) {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }

            if (!CheckUniqueReferenceNo(model.ReferenceNo, isNew, model.Id)) {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }

            if (model.Countries.Count < 1) {
                throw new AppValidateException("error_certificate_validate_countryListIsEmpty");
            }

            return validateModel(model, isNew);
        }

        public void ValidateBeforeIssue(Certificate model) {
            // Treats an Id of 0 as not yet saved, and runs the full save validation first.
            ValidateBeforeSave(model, model.Id == 0);
            // Then checks the expiry: validation fails when ValidTillLessOrEqualOneYear reports
            // Later or Equals, or when ValidTillMoreOrEqualIssied reports Earlier.
            if (DateUtilImpl.ValidTillLessOrEqualOneYear(model.Expiration, model.Issued) == DateUtilImpl.DateComparisonResult.Later
                || DateUtilImpl.ValidTillLessOrEqualOneYear(model.Expiration, model.Issued) == DateUtilImpl.DateComparisonResult.Equals) {
                throw new AppValidateException("error_certificate_validate_validTillLessOrEqualOneYear");
            }
            if (DateUtilImpl.ValidTillMoreOrEqualIssied(model.Expiration, model.Issued) == DateUtilImpl.DateComparisonResult.Earlier) {
                throw new AppValidateException("error_certificate_validate_validTillMoreIssued");
            }
        }

        /// <summary>
        /// Spoiled certificates (status 8) do not take up a reference number. A new record needs
        /// zero matches. An existing record (of that id) may match only itself. The comparison
        /// ignores case.
        /// </summary>
        public bool CheckUniqueReferenceNo(string referenceNo, bool isNew, int id) {
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.CaseInsensitiveEqually, "ReferenceNo", false, false, null, referenceNo));
            exps.Add(new Expression(ExpressionCondition.NotEquals, "Status", false, false, null, (int)CertificateStatus.Corrupt));
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                if (isNew) {
                    return false;
                }
            }
            // Example when editing id 5: matches [5] pass, [7] fail, [5, 7] fail, and no matches
            // pass. There is no arm filter, so matches in any arm count.
            if (!isNew && lst != null && (lst.Count > 1 || (lst.Count == 1 && lst[0].Id != id))) {
                return false;
            }
            return true;
        }

        public IList<Certificate> GetRelatedCertificates(Certificate certificate) {
            try {
                IList<Certificate> list = null;
                NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
                ISession session = sessionManager.GetSession();
                // One query gathers the certificate with this reference number and any certificate
                // whose HasDuplicate or DuplicateFor holds that number. There is no arm filter,
                // and the given certificate is itself in the result when it is stored with that
                // number.
                IQuery query = session.CreateQuery("FROM Certificate AS certificate WHERE certificate.ReferenceNo = :refNr OR " +
                    " certificate.HasDuplicate = :refNr OR certificate.DuplicateFor = :refNr")
                        .SetParameter("refNr", certificate.ReferenceNo);
                list = query.List<Certificate>();

                return list;
            } catch(AppException appEx) {
                throw appEx;
            }
        }


        public int GetCountCertificatesByStatus(Arm arm, CertificateStatus status) {
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            exps.Add(new Expression(ExpressionCondition.Equally, "Status", false, false, null, (int)status));
            // Counts by loading the matching entities and taking the list size; returns 0 when
            // there are none.
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                return lst.Count;
            }
            return 0;
        }

        /// <summary>
        /// Returns the first match for the arm and blank number, or null.
        /// </summary>
        public Certificate GetCertificateByBlankNr(Arm arm, string blankNr) {
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            exps.Add(new Expression(ExpressionCondition.Equally, "BlankNo", false, false, null, blankNr));
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                return lst[0];
            }
            return null;
        }

        /// <summary>
        /// Builds a status report for one arm. The keys Arm, CertificateItem.Title, SenderList,
        /// SenderListOr, IssuedFrom and IssuedTo are all read with the indexer, so each must exist
        /// in the dictionary even when its value is null.
        /// </summary>
        public CertificateStat GetCertificateStat(IDictionary<string, Expression> expressions) {
            NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
            ISession session = sessionManager.GetSession();
            ICriteria query = session.CreateCriteria<Certificate>("c");
            // Фильтр по Арму
            Arm arm = expressions["Arm"].ExpValue as Arm;
            query.Add(Restrictions.Eq("Arm", arm));

            // Goods are only copied into the report header; they do not filter the query.
            IList<string> goods = expressions["CertificateItem.Title"].ExpValue as IList<string>;

            // Фильтр по ЭкспОргу
            IList<string> exporters = expressions["SenderList"].ExpValue as IList<string>;
            if(exporters != null && exporters.Count > 0) {
                // Each exporter is matched as a case-insensitive substring of Sender. When
                // SenderListOr is true the matches are joined with OR; otherwise every exporter
                // must match.
                if (expressions["SenderListOr"] != null && expressions["SenderListOr"].ExpValue != null && (bool)expressions["SenderListOr"].ExpValue)
                {
                    Disjunction orCond = Restrictions.Disjunction();
                    foreach (string exporter in exporters)
                    {
                        orCond.Add(Restrictions.InsensitiveLike("Sender", "%" + exporter + "%"));
                    }
                    query.Add(orCond);
                }
                else
                {
                    Conjunction andCond = Restrictions.Conjunction();
                    foreach (string exporter in exporters)
                    {
                        andCond.Add(Restrictions.InsensitiveLike("Sender", "%" + exporter + "%"));
                    }
                    query.Add(andCond);
                }
            }

            // Both dates start as default(DateTime) and keep that value when no bound is given, so
            // the report then shows the default. Bounds that are given are inclusive, applied as
            // Ge and Le on Issued.
            DateTime dtFrom = new DateTime();
            if (expressions["IssuedFrom"] != null && expressions["IssuedFrom"].ExpValue != null) {
                dtFrom = expressions["IssuedFrom"].ExpValue is DateTime? (DateTime)expressions["IssuedFrom"].ExpValue : new DateTime();
                query.Add(Restrictions.Ge("Issued", expressions["IssuedFrom"].ExpValue));
            }

            DateTime dtTo = new DateTime();
            if (expressions["IssuedTo"] != null && expressions["IssuedTo"].ExpValue != null) {
                dtTo = expressions["IssuedTo"].ExpValue is DateTime? (DateTime)expressions["IssuedTo"].ExpValue : new DateTime();
                query.Add(Restrictions.Le("Issued", expressions["IssuedTo"].ExpValue));
            }

            //Statuses п е р е ч е н ь статусов в этом отчете
            query.Add(Restrictions.In("Status", new int[] {
                                                      (int)CertificateStatus.Issued, (int)CertificateStatus.ReplacedIssued
                                                  }));
            //Grouping
            query.SetProjection( // Do grouping for all fields
                Projections.ProjectionList().Add(Projections.GroupProperty("Status")).Add(
                    Projections.Count("Id"))
                );


            // Each result row is object[] {status, count}, with one row per status among Issued
            // and ReplacedIssued.
            IList list = query.List();

            //make presentation
            CertificateStat stat = new CertificateStat();
            stat.BelmevelInfo = arm.ArmIcod.IcodInfo.belmevelName;
            stat.Arm = arm.Idx.ToString();
            stat.DateFrom = dtFrom.ToShortDateString();
            stat.DateTo = dtTo.ToShortDateString();
            stat.LstExporters = exporters;
            stat.LstGoods = goods;
            stat.StatList = list;
            int total = 0;
            IGlobalResourceManager grm = GlobalContextService.GetGlobalResourseManager();
            // Changes the rows in place, replacing each status value with its localized
            // description in upper case and summing the counts. A totals row is then appended to
            // the same list, so counts of 3 and 2 give a final row with 5.
            foreach (object[] row in stat.StatList) {
                row[0] = grm.GetString(ExtentionCertificateStatus.GetDescription(ExtentionCertificateStatus.GetStatusByValue((int) row[0]))).ToUpper();
                total += int.Parse(row[1].ToString());
            }
            stat.StatList.Add(new object[] {"ВСЕГО", total});
            return stat;
        }


        /// <summary>
        /// Counts the arm's certificates per status with native SQL, covering all statuses; each
        /// row is [status, count] in the types the driver returns.
        /// </summary>
        public IList<object[]> GetCertificatesStatusCount(Arm arm) {
            ISession session = SessionManager.GetSession();
            IQuery query = session.CreateSQLQuery("select c.status, count(c.id) from certificate c where c.arm=:armId group by c.status");
            return query.SetParameter<int>("armId", arm.Id).List<object[]>();
        }

        /// <summary>
        /// Returns true when the arm has at least one certificate with sync 0 and a status other
        /// than 12. count(*) comes back as a long and is converted to int?, and a null result reads
        /// as 0.
        /// </summary>
        public bool IsExistsUnsync(Arm arm) {
            int? count = (int?)SessionManager.GetSession().CreateSQLQuery("select count(*) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12")
                .SetParameter<int>(0, arm.Id).UniqueResult<long?>();
            return count.GetValueOrDefault() > 0;
        }

        /// <summary>
        /// Runs the same count as IsExistsUnsync and returns it as a nullable int.
        /// </summary>
        public int? GetUnsyncCount(Arm arm) {
            return (int?)SessionManager.GetSession().CreateSQLQuery("select count(*) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12")
                .SetParameter<int>(0, arm.Id).UniqueResult<long?>();
        }

        /// <summary>
        /// Lists the same unsynced set as text: a header line, then for each row a running number
        /// from 1, the reference number, the status padded to seven digits and its localized
        /// description. For example, status 5 prints as 0000005.
        /// </summary>
        public StringBuilder GetUnsyncCertificatesToString(Arm arm) {
            StringBuilder str = new StringBuilder();
            str.AppendLine("Список не синхронизированных заключении:");
            IList<object[]> list = SessionManager.GetSession().CreateSQLQuery("select c.referenceno, c.status from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12")
                .SetParameter<int>(0, arm.Id).List<object[]>();
            int number = 0;
            IGlobalResourceManager grm = GlobalContextService.GetGlobalResourseManager();
            foreach (object[] row in list) {
                str.AppendFormat(" {0}   {1}   {2}   {3}", ++number, row[0], ((int)row[1]).ToString("0000000"), grm.GetString(ExtentionCertificateStatus.GetDescription((int)row[1]))).AppendLine();
            }
            return str;
        }

        /// <summary>
        /// Loads the same unsynced set as IsExistsUnsync, as entities through HQL.
        /// </summary>
        public IList<Certificate> GetUnsyncCertificates(Arm arm) {
            ISession session = SessionManager.GetSession();
            return session.CreateQuery("from Certificate c where c.Arm=:arm and c.Sync=0 and c.Status <> 12").SetParameter("arm", arm)
                .List<Certificate>();
        }

        /// <summary>
        /// Метод переопределен для того, чтобы обеспечить построение xml-файла для сертификата при обновлении
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override Certificate updateModelWithoutValidate(Certificate model) {
            // DoIssue, DoCorrupt and RollbackReturned save through this override, so their
            // restored states get fresh XML; UpdateSyncCertificate bypasses it.
            model.XmlContent = XmlBuilder.BuildCertificate(model);
            return base.updateModelWithoutValidate(model);
        }


        #region Searching
        /// <summary>
        /// Returns the scroller exactly as given: no query runs, and the filters and sorts are not
        /// read.
        /// </summary>
        public Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller,
                                                      IDictionary<string, Expression> expressions,
                                                      ICollection<SortField> sorts) {
            return scroller;
        }

        /// <summary>
        /// Returns a Certificate criteria with alias c and no restrictions; the expressions are not
        /// read.
        /// </summary>
        private DetachedCriteria GetCriteriaForSearch(IDictionary<string, Expression> expressions) {
            DetachedCriteria criteria = DetachedCriteria.For<Certificate>("c");
            return criteria;
        }


        /// <summary>
        /// Matches the reference number exactly within one arm and returns the first match, or
        /// null.
        /// </summary>
        public Certificate GetCertificateByReferenceNr(Arm arm, string refNr) {
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            exps.Add(new Expression(ExpressionCondition.Equally, "ReferenceNo", false, false, null, refNr));
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                return lst[0];
            }
            return null;
        }

        /// <summary>
        /// Calls AddSearchInfoInTransaction for each certificate inside one transaction begun on
        /// the session, then flushes and commits. On failure it rolls back through SessionManager,
        /// and the session is closed in every case, success included.
        /// </summary>
        public void FillSearchCertificate(IList<Certificate> certificates) {
            ISession session = SessionManager.GetSession();
            ITransaction trans = session.BeginTransaction();
            try  {
                foreach (Certificate certificate in certificates) {
                    AddSearchInfoInTransaction(session, certificate);
                }
                session.Flush();
                trans.Commit();
            } catch (AppException appEx) {
                SessionManager.RollbackTransaction();
                throw appEx;
            } catch (Exception ex) {
                SessionManager.RollbackTransaction();
                throw new AppException("error_background_searchcertificate_fill", ex);
            } finally {
                SessionManager.CloseSession();
            }
        }

        private void AddSearchInfoInTransaction(ISession session, Certificate model) {
        }

        #endregion
        #region for connection
        /// <summary>
        /// Метод возвращает количество Карнетов для заданного АРМа
        /// </summary>
        /// <param name="arm"></param>
        /// <returns></returns>
        public long GetAllCertificateCount(Arm arm) {
            // Counts the arm's certificates of every status with HQL; the count comes back as a
            // long.
            ISession session = SessionManager.GetSession();
            return session.CreateQuery("select count(c.id) from Certificate c where c.Arm=:arm")
                    .SetParameter<Arm>("arm", arm).UniqueResult<long>();
        }

        #endregion for connection

        #region Корректирование заключений
        /// <summary>
        /// Получает заключение по бланку, номеру и статусу
        /// </summary>
        /// <param name="arm"></param>
        /// <param name="blankNr"></param>
        /// <param name="refNr"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public Certificate GetCertificateForChanges(Arm arm, string blankNr, string refNr, int status) {
            // Arm, blank number, reference number and status must all match; returns the first
            // match, or null.
            ICollection<Expression> exps = new List<Expression>();
            exps.Add(new Expression(ExpressionCondition.Equally, "Arm", false, false, null, arm));
            exps.Add(new Expression(ExpressionCondition.Equally, "BlankNo", false, false, null, blankNr));
            exps.Add(new Expression(ExpressionCondition.Equally, "ReferenceNo", false, false, null, refNr));
            exps.Add(new Expression(ExpressionCondition.Equally, "Status", false, false, null, status));
            IList<Certificate> lst = getList(null, exps, null).RetList;
            if (lst != null && lst.Count > 0) {
                return lst[0];
            }
            return null;
        }


        /// <summary>
        /// Возвратить карнет
        /// </summary>
        /// <param name="certificate">Карнет</param>
        /// <param name="arm">Арм</param>
        /// <returns></returns>
        public Certificate DoReturned(Certificate certificate, Arm arm) {
            // Sets no fields itself: whatever Returned, ReturnExpert and ReturnComment hold is
            // synced through DoSyncReturn and then saved as synced. On failure those three fields
            // are cleared rather than restored to earlier values, then saved, and the exception is
            // rethrown or wrapped.
            try {
                SynchronizationManager syncMgr = new SynchronizationManager(arm);
                syncMgr.DoSyncReturn(certificate);
                UpdateSyncCertificate(certificate);
                return certificate;
            } catch (AppSyncValidateException exsv) {
                RollbackReturned(certificate);
                exsv.OperationErrorMessage = "Карнет не может быть возвращен.";
                throw exsv;
            } catch(AppException appEx) {
                RollbackReturned(certificate);
                throw appEx;
            } catch(Exception ex) {
                RollbackReturned(certificate);
                throw new AppException("Карнет не может быть возвращен.", ex);
            } 
        }

        /// <summary>
        /// Clears the return data and saves without validation, through the XML-rebuilding
        /// override.
        /// </summary>
        private void RollbackReturned(Certificate certificate) {
            certificate.Returned = null;
            certificate.ReturnExpert = string.Empty;
            certificate.ReturnComment = string.Empty;
            updateModelWithoutValidate(certificate);
        }

        /// <summary>
        /// When FileId is set, deletes the item's file, documents\&lt;certificate
        /// Id&gt;\&lt;FileId&gt; under the executable's directory, then clears the file fields and
        /// detaches the item from the certificate. A failed delete throws before anything is
        /// cleared, and a null item does nothing.
        /// </summary>
        public void RemoveRepresentativeItem(Certificate certificate, RepresentativeItem representativeItem) {
            if (representativeItem != null) {
                if (!string.IsNullOrEmpty(representativeItem.FileId)) {
                    try {
                        FileInfo fi =
                            new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\documents\\" +
                                certificate.Id + "\\" + representativeItem.FileId);
                        if (fi.Exists) {
                            fi.Delete();
                        }
                    } catch (AppException appEx) {
                        throw appEx;
                    } catch (Exception ex) {
                        throw new AppException("Ошибка при отсоединении файла от карнета", ex);
                    } 
                }
                representativeItem.FileName = string.Empty;
                representativeItem.FileSize = 0;
                representativeItem.FileId = string.Empty;
                certificate.RemoveRepresentative(representativeItem);
            }
        }

        /// <summary>
        /// Deletes the file the same way as RemoveRepresentativeItem but keeps the item on the
        /// certificate, and also clears FilePath and FileOperation.
        /// </summary>
        public void RemoveRepresentativeItemFile(Certificate certificate, RepresentativeItem representativeItem) {
            if (representativeItem != null) {
                if (!string.IsNullOrEmpty(representativeItem.FileId)) {
                    try {
                        FileInfo fi =
                            new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\documents\\" +
                                certificate.Id + "\\" + representativeItem.FileId);
                        if (fi.Exists) {
                            fi.Delete();
                        }
                    } catch (AppException appEx) {
                        throw appEx;
                    } catch (Exception ex) {
                        throw new AppException("Ошибка при отсоединении файла от карнета", ex);
                    } 
                }
                representativeItem.FileName = string.Empty;
                representativeItem.FileSize = 0;
                representativeItem.FileId = string.Empty;
                representativeItem.FilePath = string.Empty;
                representativeItem.FileOperation = null;
            }
        }
        #endregion
    }
}

/* end class: CertificateManager */
