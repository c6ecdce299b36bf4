/*
 * Gives access to Representative records through NHibernate as one shared instance and checks
 * whether a representative with a given title exists. The check runs a count query on a session
 * from SessionManager, and CloseSession is called in finally whether the query succeeds or fails.
 */
using System;

using NHibernate;
using NHibernate.Criterion;

using JalvaTor.Carnet.models;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;

namespace JalvaTor.Carnet.manager
{
    /// <summary>
    /// Это файл описывает класс, с помощью которого мы можем получить объект представителя.
    /// </summary>
    public class RepresentativeManager : OrmModelManager<Representative>, IRepresentativeManager
    {

        /// <summary>
        /// Returns the one instance held by Nested, built by that class's type initializer.
        /// </summary>
        public static RepresentativeManager Instance
        {
            get
            {
                return Nested.RepresentativeManager;
            }
        }

        /// <summary>
        /// Метод, который возвращает тип своего объекта
        /// </summary>
        /// <returns></returns>
        public override Type getModelClass()
        {
            return typeof(Representative);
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
                // Matches Title exactly, with the value bound as a parameter; any count above zero
                // gives true.
                long element_count = SessionManager.GetSession().CreateQuery(
                      "select count(o) from Representative o where o.Title=:title")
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
                // Errors other than AppException are wrapped under the system_error key;
                // AppException is rethrown unchanged.
                throw new AppException("system_error", err);
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        private class Nested
        {
            internal static readonly RepresentativeManager RepresentativeManager = new RepresentativeManager();
        }
    }
}
