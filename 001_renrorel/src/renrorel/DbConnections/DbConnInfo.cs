using System;

namespace renrorel.DbConnections
{
	/// <summary>
    /// Connection information for a single database.
	/// </summary>
	[Serializable]
	public class DbConnInfo
	{
		/// <summary>
		/// The name of the server to connect.
		/// </summary>
		private string m_server;
		/// <summary>
		/// The path to the local database if the local provider is used.
		/// </summary>
		private string m_path;
		/// <summary>
		/// The name of the database to connect.
		/// </summary>
		private string m_dbName;
		/// <summary>
		/// Indicates that the server should use windows authentication.
		/// </summary>
		private bool m_useWinAuth;
		/// <summary>
		/// The user name to use for sql authentication.
		/// </summary>
		private string m_userName;
		/// <summary>
		/// The password to use for sql authentication.
		/// </summary>
		private string m_password;
        /// <summary>
        /// Indicates whether the transaction data should be encrypted before saving to db.
        /// </summary>
        private bool m_encryptDb;
        /// <summary>
        /// The password used for database encryption.
        /// </summary>
        private string m_encryptionPassword;

        /// <summary>
        /// The database id.
        /// </summary>
        private Guid m_id;
        /// <summary>
        /// Specifies whether the database is Unicode or not.
        /// </summary>
        private bool m_isUnicode;

        public DbConnInfo()
        {
            Server          = "";
            Path            = "";
            DbName          = "";
            UserName        = "";
            Password        = "";
            EncryptionPassword = "";
        }

        public bool IsEqual(DbConnInfo other)
        {
            return string.Compare(Server ?? "", other.Server ?? "", true) == 0
                && string.Compare(DbName ?? "", other.DbName ?? "", true) == 0
                && string.Compare(Path ?? "", other.Path ?? "", true) == 0;
        }

		/// <summary>
		/// Gets or sets the name of the server to connect.
		/// </summary>
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

		/// <summary>
		/// Gets or sets the path to the local database if the local provider is used.
		/// </summary>
        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

		/// <summary>
		/// Gets or sets the name of the database to connect.
		/// </summary>
        public string DbName
        {
            get { return m_dbName; }
            set { m_dbName = value; }
        }

		/// <summary>
		/// Gets or sets whether the server should use windows authentication.
		/// </summary>
        public bool UseWinAuth
        {
            get { return m_useWinAuth; }
            set { m_useWinAuth = value; }
        }

		/// <summary>
		/// Gets or sets the user name to use for sql authentication.
		/// </summary>
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

		/// <summary>
		/// Gets or sets the password to use for sql authentication.
		/// </summary>
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        /// <summary>
        /// Gets or sets the password used for database encryption.
        /// </summary>
        public string EncryptionPassword
        {
            get { return m_encryptionPassword; }
            set { m_encryptionPassword = value; }
        }

        /// <summary>
        /// Gets or sets the database Guid.
        /// </summary>
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Determines whether the database is Unicode.
        /// </summary>
        public bool IsUnicode
        {
            get { return m_isUnicode; }
            set { m_isUnicode = value; }
        }

        /// <summary>
        /// Gets or sets whether the database operations are encrypted.
        /// </summary>
        public bool EncryptDb
        {
            get { return m_encryptDb; }
            set { m_encryptDb = value; }
        }
	}
}
