using EncryptionModule;
using NSESMSettings.NSDatabases;
using renrorel.ESMSettings.Data;

namespace renrorel.DbConnections
{
    /// <summary>
    /// The database connections kept in the settings ("ESM Settings.Databases", one object each, its server, database,
    /// user name and password encrypted); the first of them is the main database.
    /// </summary>
    public static class DbConnsMgr
    {
        /// <summary>
        /// The main database's connection; one with no server or database when none is set.
        /// </summary>
        public static DbConnInfo MainDatabaseConnection
        {
            get
            {
                DbConnInfo info = new DbConnInfo();
                foreach (DObj obj in O_Databases._DObj.Objs.Values)
                {
                    C_Database db = new C_Database(obj.Name);
                    info.Id = obj.Id;
                    info.Server = Encrypter.Decrypt(db.Server);
                    info.DbName = Encrypter.Decrypt(db.Database);
                    info.UserName = Encrypter.Decrypt(db.Username);
                    info.Password = Encrypter.Decrypt(db.Password);
                    info.Path = db.Path;
                    info.UseWinAuth = db.UseWinAuth;
                    break;
                }
                return info;
            }
        }
    }
}
