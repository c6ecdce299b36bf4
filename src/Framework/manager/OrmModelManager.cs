using System;
using JalvaTor.Framework.exception;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JalvaTor.Framework.events;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using NHibernate;
using NHibernate.Criterion;
using Expression = JalvaTor.Framework.util.Expression;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Stores one kind of model through NHibernate. Each operation runs in its own transaction on
    /// the thread's session and closes the session when done.
    /// </summary>
    public abstract class OrmModelManager<T> : IModelManager<T> where T : class
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(OrmModelManager<T>));

        protected NHibernateSessionManager SessionManager
        {
            get { return NHibernateSessionManager.Instance; }
        }

        public abstract Type getModelClass();

        public virtual T findModelById(object id)
        {
            return Query(session => (T)session.Get(getModelClass(), id), "error_model_find");
        }

        /// <summary>
        /// Runs a read on the thread's session and closes it; a failure becomes an AppException
        /// with the key.
        /// </summary>
        protected TResult Query<TResult>(Func<ISession, TResult> query, string errorKey)
        {
            try
            {
                return query(OpenSession());
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AppException(errorKey, e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        /// <summary>The first model the HQL query with the named parameters finds, or null.</summary>
        protected T FindFirst(string hql, params object[] nameValuePairs)
        {
            return Query(session =>
            {
                IQuery query = session.CreateQuery(hql).SetMaxResults(1);
                for (int i = 0; i < nameValuePairs.Length; i += 2)
                {
                    query.SetParameter((string)nameValuePairs[i], nameValuePairs[i + 1]);
                }
                IList<T> list = query.List<T>();
                return list.Count > 0 ? list[0] : null;
            }, "error_model_find");
        }

        /// <summary>
        /// The models that pass every applied filter, sorted; with a scroller only its page (and
        /// the count of all rows when it asks for it), without one all rows.
        /// </summary>
        public virtual Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> exps, ICollection<SortField> sorts)
        {
            if (scroller == null)
            {
                scroller = new Scroller<T>();
            }
            try
            {
                ISession session = OpenSession();
                if (scroller.GetAllRowCount && scroller.RowCount > 0)
                {
                    ICriteria count = Criteria(session, exps);
                    count.SetProjection(Projections.RowCount());
                    scroller.AllRowCount = Convert.ToInt32(count.UniqueResult());
                }
                ICriteria query = Criteria(session, exps);
                if (sorts != null)
                {
                    foreach (SortField sort in sorts)
                    {
                        query.AddOrder(new Order(sort.FieldName, sort.isAsc()));
                    }
                }
                if (scroller.RowCount > 0)
                {
                    if (scroller.StartPos >= scroller.AllRowCount && scroller.AllRowCount > 0)
                    {
                        scroller.StartPos = (scroller.AllRowCount - 1) / scroller.RowCount * scroller.RowCount;
                    }
                    query.SetFirstResult(scroller.StartPos);
                    query.SetMaxResults(scroller.RowCount);
                }
                scroller.RetList = query.List<T>();
                if (scroller.RowCount <= 0)
                {
                    scroller.AllRowCount = scroller.RetList.Count;
                }
                return scroller;
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception e)
            {
                log.Error("error_model_list", e);
                throw new AppException("error_model_list", e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        private ICriteria Criteria(ISession session, ICollection<Expression> exps)
        {
            ICriteria criteria = session.CreateCriteria(getModelClass());
            if (exps == null)
            {
                return criteria;
            }
            Disjunction any = null;
            foreach (Expression exp in exps)
            {
                if (!exp.IsApplied)
                {
                    continue;
                }
                if (exp.IsOr)
                {
                    any = any ?? Restrictions.Disjunction();
                    any.Add(exp.ToCriterion());
                }
                else
                {
                    criteria.Add(exp.ToCriterion());
                }
            }
            if (any != null)
            {
                criteria.Add(any);
            }
            return criteria;
        }

        public virtual T createModel(T model)
        {
            validateModel(model, true);
            return Store(model, session => session.Save(model), "error_model_create");
        }

        public virtual T updateModel(T model)
        {
            validateModel(model, false);
            return updateModelWithoutValidate(model);
        }

        /// <summary>
        /// Merges, so an instance read elsewhere (e.g. deserialised from XML) can be stored over
        /// the row of the same id.
        /// </summary>
        public virtual T updateModelWithoutValidate(T model)
        {
            return Store(model, session => session.Merge(model), "error_model_update");
        }

        public virtual T eraseModel(T model)
        {
            return Store(model, session => session.Delete(session.Merge(model)), "error_model_delete");
        }

        /// <summary>Deletes every stored model of this kind.</summary>
        public void DeleteAll()
        {
            Store(null, session => session.Delete("from " + getModelClass().Name), "error_model_delete");
        }

        /// <summary>
        /// Rules every stored model must meet; none here. A manager overrides it and throws
        /// AppValidateException with the key of the broken rule.
        /// </summary>
        public virtual T validateModel(T model, bool isNew)
        {
            return model;
        }

        /// <summary>
        /// Whether a stored model of this kind has the title.
        /// </summary>
        protected bool IsTitleExists(string title)
        {
            return Query(session => session.CreateQuery("select count(o) from " + getModelClass().Name + " o where o.Title = :title")
                .SetParameter("title", title)
                .UniqueResult<long>() > 0, "system_error");
        }

        /// <summary>
        /// Replaces every stored model of this kind with those the reference file received from
        /// the central server reads as (parse), then records the file's version for the
        /// workstation. An empty file or list leaves the reference as it is.
        /// </summary>
        protected void ReplaceReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e, Func<string, IList<T>> parse)
        {
            string xml = new StreamReader(e.Content, Encoding.UTF8).ReadToEnd();
            IList<T> models = string.IsNullOrEmpty(xml) ? null : parse(xml);
            if (models == null || models.Count == 0)
            {
                return;
            }
            FileVersion fileVersion = e.FileVersion;
            Store(null, session =>
            {
                session.Delete("from " + getModelClass().Name);
                foreach (T model in models)
                {
                    session.Save(model);
                }
            }, "error_update_reference_acod");
            IArmFileVersionManager manager = ArmFileVersionManager.Instance;
            ArmFileVersion version = manager.GetArmFileVersion(arm, fileVersion.name);
            if (version == null)
            {
                version = new ArmFileVersion { Arm = arm, FileName = fileVersion.name };
            }
            version.Version = int.Parse(fileVersion.version);
            if (version.Id == 0)
            {
                manager.createModel(version);
            }
            else
            {
                manager.updateModel(version);
            }
        }

        protected ISession OpenSession()
        {
            ISession session = SessionManager.GetSession();
            if (session == null)
            {
                throw new AppException("error_database_connection");
            }
            return session;
        }

        private T Store(T model, Action<ISession> action, string errorKey)
        {
            try
            {
                ISession session = OpenSession();
                SessionManager.BeginTransaction();
                action(session);
                session.Flush();
                SessionManager.CommitTransaction();
                return model;
            }
            catch (AppException)
            {
                SessionManager.RollbackTransaction();
                throw;
            }
            catch (Exception e)
            {
                log.Error(errorKey, e);
                SessionManager.RollbackTransaction();
                throw new AppException(errorKey, e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }
    }
}
