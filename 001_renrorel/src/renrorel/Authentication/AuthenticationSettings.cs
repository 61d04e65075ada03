using System;
using System.IO;
using renrorel.ImportExportSettings;
using renrorel.UsersSettings;
using EncryptionModule;

namespace renrorel.Authentication
{
    /// <summary>
    /// Esta classe armazena dados relacionados com a autenticação no ESM
    /// </summary>
    public static class AuthenticationSettings
    {
        private static string m_authFile;
        private static Guid m_userId;
        private static int m_rights;

        static AuthenticationSettings()
        {
            try
            {
                m_authFile = Config.DataFolder + "\\toolcfg_authentication";
                LANDETROLog.LogInfo("Auth file name is: '{0}'", m_authFile);

                if (!AuthFileExists)
                {
                    CreateDefaultAuthFile();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        #region Public Properties

        /// <summary>
        /// Retorna/Devolve o utilizador de autodiscovery
        /// </summary>
        public static string AutoDiscoveryUser
        {
            get { return Encrypter.Decrypt(NSESMSettings.NSAuthentication.O_Authentication.EncryptedADUserName); }
            set { NSESMSettings.NSAuthentication.O_Authentication.EncryptedADUserName = Encrypter.Encrypt(value); }
        }

        /// <summary>
        /// Retorna/Devolve a pass de autodiscovery
        /// </summary>
        public static string AutoDiscoveryPass
        {
            get { return Encrypter.Decrypt(NSESMSettings.NSAuthentication.O_Authentication.EncryptedADPassword); }
            set { NSESMSettings.NSAuthentication.O_Authentication.EncryptedADPassword = Encrypter.Encrypt(value); }
        }

        /// <summary>
        /// Nome do utilizador por defeito do ESM
        /// </summary>
        public static string DefaultUser
        {
            get { return "EventsManagerAdministrator"; }
        }

        /// <summary>
        /// Password do utilizador por defeito do ESM
        /// </summary>
        public static string DefaultPass
        {
            get { return ""; }
        }

        /// <summary>
        /// Os direitos do utilizador de default do ESM
        /// </summary>
        public static int DefaultRights
        {
            get { return 0; }
        }

        /// <summary>
        /// O número de direitos do utilizador que fez login
        /// </summary>
        public static int Rights
        {
            get { return m_rights; }
        }

        /// <summary>
        /// O id do utilizador que fez login
        /// </summary>
        public static Guid UserId
        {
            get { return m_userId; }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Teste se existe um utilizador com o nome e a password passados
        /// </summary>
        /// <param name="userName">O nome do utilizador</param>
        /// <param name="password">A password</param>
        /// <returns>true se conseguir fazer o login, false se não</returns>
        public static bool LoginUser(string userName, string password)
        {
            bool ret;

            try
            {
                UsersManager mgr = new UsersManager();

                User tmpUser = mgr.GetUserByName(userName);

                if (ret = (tmpUser != null && tmpUser.Password == password))
                {
                    m_userId = tmpUser.Id;
                    m_rights = tmpUser.Rights;

                    foreach (Guid id in tmpUser.GroupsIds)
                    {
                        Group grp = mgr.GetGroupById(id);
                        m_rights |= grp.Rights;
                    }
                }
                else
                {
                    m_userId = Guid.Empty;
                    m_rights = DefaultRights;
                }
            }
            catch (Exception ex)
            {
                ret = false;
                LANDETROLog.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Faz login como se fosse o utilizador de default do ESM
        /// </summary>
        public static bool LoginDefaultUser()
        {
            return LoginUser(DefaultUser, DefaultPass);
        }

        /// <summary>
        /// Indica se a autenticação está activa
        /// </summary>
        public static bool AuthenticationEnabled
        {
            get
            {
                if (!File.Exists(m_authFile))
                {
                    LANDETROLog.LogInfo("File does not exist, creating");
                    CreateDefaultAuthFile();
                }
                else
                    LANDETROLog.LogInfo("File exists, returning value");


                return GetAuthFileValue();
            }
            set
            {
                LANDETROLog.LogInfo("Setting authentication enabled value to {0}", value);

                if (File.Exists(m_authFile))
                    File.Delete(m_authFile);

                CreateAuthFile(value);
            }
        }

        /// <summary>
        /// Indica se o ficheiro de autenticação existe
        /// </summary>
        public static bool AuthFileExists
        {
            get { return File.Exists(m_authFile); }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Vê o conteúdo do ficheiro de autenticação para saber se a autenticação está activa
        /// </summary>
        /// <returns>Se a autenticação está activa</returns>
        private static bool GetAuthFileValue()
        {
            string str;
            StreamReader stm;
            string[] arrAux;
            bool valid;
            DateTime written;

            try
            {
                stm = new StreamReader(m_authFile);
                str = stm.ReadLine();
                stm.Close();

                str = Encrypter.Decrypt(str);

                arrAux = str.Split(new[] { ';' });

                valid = true;
                valid = valid && arrAux[0] == ImpExpSettingsMgr.EsmInstanceId;
                valid = valid && DateTime.TryParse(arrAux[2], out written) && File.GetLastWriteTimeUtc(m_authFile).Date >= written.Date;

                if (valid)
                    return "true" == arrAux[3];
                else
                {
                    LANDETROLog.LogWarning("Authentication file is invalid");
                    return true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return true;
            }
        }

        /// <summary>
        /// Cria um ficheiro de autenticação por defeito
        /// </summary>
        public static void CreateDefaultAuthFile()
        {
            LANDETROLog.LogInfo("Creating default authentication file.");

            CreateAuthFile(CheckIfAuthFileWasDeleted());
        }

        /// <summary>
        /// Cria um ficheiro de autenticação válido
        /// </summary>
        /// <param name="enabled">Se a autenticação está activa ou não</param>
        private static void CreateAuthFile(bool enabled)
        {
            try
            {
                LANDETROLog.LogInfo("Creating authentication file '{0}'", m_authFile);

                LANDETROLog.LogInfo("Preparing authentication string");
                string str = ImpExpSettingsMgr.EsmInstanceId + ";" + Guid.NewGuid().ToString() + ";" + DateTime.UtcNow.Date.ToString() + ";";

                LANDETROLog.LogInfo("Encrypting authentication string");
                if (enabled)
                    str += "true";
                else
                    str += "false";

                str = Encrypter.Encrypt(str);

                LANDETROLog.LogInfo("Authentication string prepared");

                StreamWriter stm = new StreamWriter(m_authFile);
                stm.Write(str);
                stm.Close();

                LANDETROLog.LogInfo("File '{0}' written.", m_authFile);

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Determina se o ficheiro de autenticação foi apagado
        /// </summary>
        /// <returns>Se foi apagado</returns>
        private static bool CheckIfAuthFileWasDeleted()
        {
            try
            {
                LANDETROLog.LogInfo("Checking if auth file was deleted.");

                if (File.Exists(m_authFile))
                    return false;

                string prev = Config.DataFolder + "\\Settings\\ESM Settings\\Databases.xml.gz";

                bool wasDeleted = false;
                wasDeleted = wasDeleted || File.GetCreationTime(prev) < File.GetLastWriteTime(prev);

                if (wasDeleted)
                {
                    LANDETROLog.LogInfo("Seems like the file was deleted, checking to see if can do a default login.");
                    wasDeleted = !LoginDefaultUser();
                }

                if (wasDeleted)
                    LANDETROLog.LogInfo("File was deleted");

                return wasDeleted;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
        }
        #endregion


    }
}
