/*
 * Fills a user's zero-valued display settings with defaults, saves them and makes that user the
 * current one.
 */
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.service;

namespace JalvaTor.Carnet.util.helper
{
    public static class UserSettingsHelper
    {
        /// <summary>
        /// Инициализирует настройки пользователя user значениями по умолчанию
        /// </summary>
        /// <param name="userSettings"></param>
        /// <param name="user"></param>
        public static UserProfile InitDefaultUserSettings(this UserSettings userSettings, UserProfile user)
        {
            IUserProfileManager manager = UserProfileManager.Instance;
            // Settings are loaded into user first, so the zero checks below see the stored values.
            manager.LoadUserSettings(user);

            // Zero means unset, so only zeros are replaced: here by 1000 items per page, and below
            // by grid font size 7. Any other stored value is kept.
            if (user.UserSettings.ItemCountOnPage == 0)
                user.UserSettings.ItemCountOnPage = 1000;

            if (user.UserSettings.GridFontSize == 0)
                user.UserSettings.GridFontSize = 7;

            manager.SaveUserSettings(user);

            // The user becomes current only after saving, so the global context holds the
            // defaulted settings.
            GlobalContextService.SetCurrentUser(user);

            return user;
        }
    }
}
