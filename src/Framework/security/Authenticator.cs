using System;
using System.Collections.Generic;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;

namespace JalvaTor.Framework.security
{
    /// <summary>
    /// Checks a user's login and password on a workstation and makes the user the current one.
    /// </summary>
    public class Authenticator
    {
        private static readonly Authenticator instance = new Authenticator();

        public static Authenticator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// With createFirstUser, a workstation that has no user yet gets this login and password
        /// as its first user.
        /// </summary>
        public UserProfile Authenticate(string login, string password, Arm arm, bool createFirstUser)
        {
            IUserProfileManager manager = UserProfileManager.Instance;
            IList<UserProfile> users = manager.GetUserListByArm(arm);
            UserProfile user = null;
            foreach (UserProfile candidate in users)
            {
                if (string.Equals(candidate.Login, login, StringComparison.OrdinalIgnoreCase))
                {
                    user = candidate;
                }
            }
            if (user == null && createFirstUser && users.Count == 0 && !string.IsNullOrEmpty(login))
            {
                user = new UserProfile();
                user.Login = login;
                user.Password = password;
                user.Arm = arm;
                manager.createModel(user);
            }
            if (user == null || !string.Equals(user.Password ?? string.Empty, password ?? string.Empty))
            {
                throw new AppException("error_login_incorrect");
            }
            GlobalContextService.SetCurrentUser(user);
            return user;
        }
    }
}
