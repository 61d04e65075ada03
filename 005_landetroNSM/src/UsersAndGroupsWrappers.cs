/*
 * Exposes the groups and users of one shared renrorel.UsersSettings.UsersManager through instance
 * methods. The manager is created on first access to Manager and then reused by every wrapper
 * instance, since the field is static.
 */
using System;
using System.Linq;
using landetro.NSM.Properties;
using landetro.NSM.Engine;
using System.Security.Cryptography.X509Certificates;
using landetro.NSM.Attributes;

namespace landetro.NSM
{
    public class UsersAndGroupsWrappers
    {
        public static renrorel.UsersSettings.UsersManager Manager
        {
            get
            {
                if (__usersManager == null)
                {
                    __usersManager = new renrorel.UsersSettings.UsersManager();
                }
                return __usersManager;
            }
        }
        private static renrorel.UsersSettings.UsersManager __usersManager = null;

        /// <summary>
        /// ToArray gives the caller a new array on each call.
        /// </summary>
        public renrorel.UsersSettings.Group[] GetGroups()
        {
            return Manager.GetGroups().ToArray();
        }

        public renrorel.UsersSettings.User[] GetUsers()
        {
            return Manager.GetUsers().ToArray();
        }

        /// <summary>
        /// Lookups by id pass straight to the shared manager, which decides what an unknown id
        /// returns.
        /// </summary>
        public renrorel.UsersSettings.Group GetGroupById(Guid id)
        {
            return Manager.GetGroupById(id);
        }

        public renrorel.UsersSettings.User GetUserById(Guid id)
        {
            return Manager.GetUserById(id);
        }
    }
}
