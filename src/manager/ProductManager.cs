/*
 * Manages the Product table through NHibernate sessions obtained from SessionManager and is used
 * as one shared instance. Each public method works on the session, wraps failures in an
 * AppException with a message key, and calls CloseSession in finally, so every call ends with the
 * session closed whether it succeeds or fails. Clear removes products through an HQL delete, while
 * FillProductList empties the table with raw SQL and rebuilds it from certificate item titles.
 * Both run inside a transaction that is rolled back on error.
 */
using System;

using NHibernate;
using NHibernate.Criterion;

using JalvaTor.Carnet.models;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;

namespace JalvaTor.Carnet.manager
{
    public class ProductManager : OrmModelManager<Product>, IProductManager
    {

        /// <summary>
        /// The single instance is created by the type initializer of Nested, no later than the
        /// first read of this property.
        /// </summary>
        public static ProductManager Instance
        {
            get
            {
                return Nested.ProductManager;
            }
        }

        /// <summary>
        /// Метод, который возвращает тип своего объекта
        /// </summary>
        /// <returns></returns>
        public override Type getModelClass()
        {
            return typeof(Product);
        }

        /// <summary>
        /// Метод проверяет,что представленный объект существует
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool IsElementByTitleExists(string title)
        {
            try
            {
                // Counts products whose Title equals the argument exactly, with the value bound as
                // a parameter; for example, two rows with that title give 2, so the method returns
                // true.
                long element_count = SessionManager.GetSession().CreateQuery(
                      "select count(o) from Product o where o.Title=:title")
                      .SetParameter("title", title)
                      .UniqueResult<long>();

                return element_count > 0;
            }
            catch (AppException e)
            {
                throw e;
            }
            catch (Exception err)
            {
                // AppException is rethrown unchanged above; any other error is wrapped under the
                // system_error key.
                throw new AppException("system_error", err);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        public void Clear() 
        {
            try
            {
                ISession session = SessionManager.GetSession();

                SessionManager.BeginTransaction();

                // The HQL delete removes every Product through the session, and Flush sends the
                // deletes to the database before the commit.
                session.Delete("from Product");

                SessionManager.GetSession().Flush();

                SessionManager.CommitTransaction();

                session.Close();

            }
            catch (AppException e)
            {
                // Rolling back here undoes any deletes already flushed before the failure.
                SessionManager.RollbackTransaction();
                throw e;
            }
            catch (Exception err)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("system_error", err);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }
        public void FillProductList()
        {
            try
            {
                ISession session = SessionManager.GetSession();

                // A null session is reported as error_database_connection, but the catch below
                // rewraps it under error_system.
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                SessionManager.BeginTransaction();
                // Raw SQL bypasses the mapping and deletes all rows in one statement; calling
                // UniqueResult is what executes it.
                IQuery query = session.CreateSQLQuery("Delete from Product");
                query.UniqueResult();
                // Rebuilds the list from titles of items on certificates with status 7, skipping
                // null titles; titles that differ only by case or outer spaces are grouped into
                // one product, and the lower(trim()) check skips titles already in product. Ids
                // come from the GEN_PRODUCT_ID sequence.
                query = session.CreateSQLQuery("insert into product(id, title) select next value for GEN_PRODUCT_ID, title     from (           select min(ci.title) as title from certificate_item ci            inner join certificate as cert on cert.ID = ci.certificate and cert.status = 7            where ci.title is not null                and not exists(                select id                from product g                where lower(trim(g.title)) = lower(trim(ci.title)) ) group by lower(trim(ci.title)) )"); 
               query.UniqueResult();
                session.Flush();
                SessionManager.CommitTransaction();
            }
            catch (Exception e)
            {
                // Any failure, AppException included, undoes both the delete and the insert.
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", e);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        private class Nested
        {
            internal static readonly ProductManager ProductManager = new ProductManager();
        }
    }
}
