/*
 * Looks up localized strings by alias for one culture chosen at construction. The framework
 * assembly's resource table is searched first and this assembly's second, both ignoring case. Any
 * alias that is missing, maps to an empty value or makes the lookup throw comes back unchanged, so
 * callers always get some text.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.util
{
    public class GlobalResourceManager: IGlobalResourceManager
    {
        private ResourceManager _currentResourseManager;
        private ResourceManager _frmwrkResourseManager;

        /// <summary>
        /// This initializer runs before the constructor body, which then replaces it with the
        /// culture argument.
        /// </summary>
        private CultureInfo _culture = Thread.CurrentThread.CurrentUICulture;

        public GlobalResourceManager(CultureInfo culture)
        {
            this._culture = culture;
            InitManager();
        }

        private void InitManager()
        {
            Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            _currentResourseManager = new ResourceManager("JalvaTor.Carnet.Properties.Resources", executingAssembly);
            _currentResourseManager.IgnoreCase = true;

            Assembly frameworkAssembly = Assembly.GetAssembly(typeof(DateUtil));

            _frmwrkResourseManager = new ResourceManager("JalvaTor.Framework.Properties.Resources", frameworkAssembly);
            _frmwrkResourseManager.IgnoreCase = true;
        }

        public string GetString(string alias)
        {
            string returnVal;

            try
            {
                // Because the framework table is searched first, it wins when both tables define
                // the same alias.
                returnVal = _frmwrkResourseManager.GetString(alias, _culture);

                if (String.IsNullOrEmpty(returnVal))
                {
                    returnVal = _currentResourseManager.GetString(alias, _culture);

                    if (String.IsNullOrEmpty(returnVal))
                    {
                        return alias;
                    }
                }
            }
            catch (Exception)
            {
                // A lookup error returns the alias unchanged instead of propagating.
                return alias;
            }

            return returnVal;
        }

        /// <summary>
        /// Turns dots into underscores, e.g. "menu.file" becomes "menu_file".
        /// </summary>
        private string BeforeGetString(string alias)
        {
            return alias.Replace(".", "_");
        }
    }
}
