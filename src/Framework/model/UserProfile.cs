using System;
using JalvaTor.Framework.settings;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// A user of the workstation: login, password, the permissions the menus ask for, and the
    /// user's own display settings.
    /// </summary>
    [Class(Table = "USERPROFILE", NameType = typeof(UserProfile), Lazy = false)]
    public class UserProfile : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public int Id { get; set; }

        [Property(Column = "LOGIN", Length = 50)]
        public string Login { get; set; }

        [Property(Column = "PASSWORD", Length = 50)]
        public string Password { get; set; }

        [ManyToOne(Column = "ARM", ClassType = typeof(Arm), Lazy = Laziness.False, NotFound = "ignore")]
        public Arm Arm { get; set; }

        /// <summary>Settings stored as XML; UserProfileManager loads them into UserSettings.</summary>
        [Property(Column = "SETTINGS", Type = "StringClob")]
        public string SettingsContent { get; set; }

        /// <summary>
        /// The permission keys the user has, separated by ';'. None listed means every
        /// permission, as the workstation's users have unless the list narrows them.
        /// </summary>
        [Property(Column = "PERMISSIONS", Length = 2000)]
        public string Permissions { get; set; }

        public UserSettings UserSettings { get; set; }

        public UserProfile()
        {
            UserSettings = new UserSettings();
        }

        public bool IsPermitted(string permissionKey)
        {
            return string.IsNullOrEmpty(Permissions) || Array.IndexOf(Permissions.Split(';'), permissionKey) >= 0;
        }

        public override string getDescription()
        {
            return Login;
        }
    }
}
