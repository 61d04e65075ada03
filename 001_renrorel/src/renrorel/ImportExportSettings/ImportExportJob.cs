using System;
using renrorel.FilteringConfig;

namespace renrorel.ImportExportSettings
{
    /// <summary>
    /// An import/export job of the database operations, as ImpExpSettingsMgr loads and saves it.
    /// </summary>
    public class ImportExportJob
    {
        /// <summary>Stored as int ("ImpExpJobType").</summary>
        public enum JobType
        {
        }

        /// <summary>Stored as int ("DBAuthenticationType").</summary>
        public enum AuthenticationType
        {
        }

        public ImportExportJob()
        {
            Name = "";
            AnonPassword1 = "";
            AnonPassword2 = "";
            DLibName = "";
            DestinationDLibName = "";
            DestinationPath = "";
            DestinationPassword = "";
            Path = "";
            Password = "";
            SqlServerName = "";
            SqlDatabaseName = "";
            SqlUserName = "";
            SqlPassword = "";
            Occurrence = "";
            PeriodFilter = new Filter();
            Filter = new Filter();
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public bool Enabled { get; set; }
        public JobType Type { get; set; }
        public AuthenticationType DBAuthenticationType { get; set; }
        public string AnonPassword1 { get; set; }
        public string AnonPassword2 { get; set; }
        public bool DeAnonymize { get; set; }
        public bool Decrypt { get; set; }
        public string DLibName { get; set; }
        public string DestinationDLibName { get; set; }
        public string DestinationPath { get; set; }
        public string DestinationPassword { get; set; }
        public string Path { get; set; }
        public string Password { get; set; }
        public string SqlServerName { get; set; }
        public string SqlDatabaseName { get; set; }
        public string SqlUserName { get; set; }
        public string SqlPassword { get; set; }
        public bool IsSourceDBMain { get; set; }
        public bool IsDestinationDBMain { get; set; }
        public bool HasMarkAsDeletedEnabled { get; set; }
        public int TimeAmount { get; set; }
        public string Occurrence { get; set; }
        public Filter PeriodFilter { get; set; }
        public Filter Filter { get; set; }
    }
}
