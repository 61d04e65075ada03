using System;
using System.Collections.Generic;
using renrorel.DbStructure;
using System.Security.Cryptography;

namespace renrorel.ImportExportSettings
{
    [Serializable]
    public class ImpExpJob
    {
        bool m_rolloverDatabase;
        
        int m_maxDbSize;

        int m_maxDbNo;

        bool m_runJobIfMainDbOverMaxSize;

        int m_maxMainDbSize;
       
        Guid m_id;

        bool m_enabled;

        JobType m_jobType;

        Dictionary<LogType, JobFilter> m_filters;

        List<LogType> m_logTypes;

        int m_priority;

        bool m_purgeSource;

        int m_backupEventsOlderThanHours = 0;

        string m_password;

        string m_name;

        // Decryption
        bool m_decryptAnonymizedData;
        string m_password1;
        string m_password2;

        LocationType m_sourceLocType;

        LocationType m_destinationLocType;

        Location m_sourceLocation;

        Location m_destinationLocation;

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public ImpExpJob()
        {
            m_id = Guid.NewGuid();
            m_logTypes = new List<LogType>();
            m_filters = new Dictionary<LogType, JobFilter>();
            m_sourceLocation = new Location();
            m_destinationLocation = new Location();
            m_jobType = JobType.Undefined;
            m_name = m_id.ToString();
        }

        /// <summary>
        /// Gets or sets the unique job Id.
        /// </summary>
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Gets or sets the job type.
        /// </summary>
        public JobType JobType
        {
            get { return m_jobType; }
            set 
            {
                m_jobType = value;

                switch (value)
                {
                    case ImportExportSettings.JobType.MoveToFolder:
                        SourceLocType = LocationType.MainDatabase;
                        DestinationLocType = LocationType.Folder;
                        PurgeSource = true;
                        break;
                    case ImportExportSettings.JobType.CopyToFolder:
                        SourceLocType = LocationType.MainDatabase;
                        DestinationLocType = LocationType.Folder;
                        PurgeSource = false;
                        break;
                    case ImportExportSettings.JobType.MoveToDatabase:
                        SourceLocType = LocationType.MainDatabase;
                        DestinationLocType = LocationType.BackupDatabase;
                        PurgeSource = true;
                        break;
                    case ImportExportSettings.JobType.CopyToDatabase:
                        SourceLocType = LocationType.MainDatabase;
                        DestinationLocType = LocationType.BackupDatabase;
                        PurgeSource = false;
                        break;
                    case ImportExportSettings.JobType.MoveFromFolder:
                        SourceLocType = LocationType.Folder;
                        DestinationLocType = LocationType.MainDatabase;
                        PurgeSource = true;
                        break;
                    case ImportExportSettings.JobType.CopyFromFolder:
                        SourceLocType = LocationType.Folder;
                        DestinationLocType = LocationType.MainDatabase;
                        PurgeSource = false;
                        break;
                    case ImportExportSettings.JobType.Delete:
                        SourceLocType = LocationType.MainDatabase;
                        DestinationLocType = LocationType.Null;
                        PurgeSource = true;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets if the job is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Gets or sets the LogType/JobFilter dictionary.
        /// </summary>
        public Dictionary<LogType, JobFilter> Filters
        {
            get { return m_filters; }
            set { m_filters = value; }
        }

        /// <summary>
        /// Gets or sets the List(LogType) of log types.
        /// </summary>
        public List<LogType> LogTypes
        {
            get { return m_logTypes; }
            set { m_logTypes = value; }
        }

        /// <summary>
        /// Gets or sets the job priority.
        /// </summary>
        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }

        /// <summary>
        /// Gets or sets the source location.
        /// </summary>
        public Location SourceLocation
        {
            get { return m_sourceLocation; }
            set { m_sourceLocation = value; }
        }

        /// <summary>
        /// Gets or sets the destination location.
        /// </summary>
        public Location DestinationLocation
        {
            get { return m_destinationLocation; }
            set { m_destinationLocation = value; }
        }

        /// <summary>
        /// Gets or sets destination location type.
        /// </summary>
        public LocationType DestinationLocType
        {
            get { return m_destinationLocType; }
            set { m_destinationLocType = value; }
        }

        /// <summary>
        /// Gets or sets source location type.
        /// </summary>
        public LocationType SourceLocType
        {
            get { return m_sourceLocType; }
            set { m_sourceLocType = value; }
        }

        /// <summary>
        /// Gets or sets if source location should be purged.
        /// </summary>
        public bool PurgeSource
        {
            get { return m_purgeSource; }
            set { m_purgeSource = value; }
        }

        /// <summary>
        /// Gets or sets the backup events older than X hours.
        /// </summary>
        public int BackupEventsOlderThanHours
        {
            get { return m_backupEventsOlderThanHours; }
            set { m_backupEventsOlderThanHours = value; }
        }

        /// <summary>
        /// Property for the backup database password.
        /// </summary>
        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        /// <summary>
        /// Gets or sets the Name of the job.
        /// </summary>
        internal string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets if the destination db should be rolled over.
        /// </summary>
        public bool RolloverDatabase
        {
            get { return m_rolloverDatabase; }
            set { m_rolloverDatabase = value; }
        }

        /// <summary>
        /// Gets or sets the maximum destination db size.
        /// </summary>
        public int MaxDbSize
        {
            get { return m_maxDbSize; }
            set { m_maxDbSize = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of destination databases.
        /// </summary>
        public int MaxDbNo
        {
            get { return m_maxDbNo; }
            set { m_maxDbNo = value; }
        }

        /// <summary>
        /// Gets or sets if the job should run if the main database is over the maximum size.
        /// </summary>
        public bool RunJobIfMainDbOverMaxSize
        {
            get { return m_runJobIfMainDbOverMaxSize; }
            set { m_runJobIfMainDbOverMaxSize = value; }
        }

        /// <summary>
        /// Gets or sets the maximum allowed main database size.
        /// </summary>
        public int MaxMainDbSize
        {
            get { return m_maxMainDbSize; }
            set { m_maxMainDbSize = value; }
        }

        /// <summary>
        /// Gets or sets whether anonymized data must be decrypted
        /// </summary>
        public bool DecryptAnonymizedData
        {
            get { return m_decryptAnonymizedData; }
            set { m_decryptAnonymizedData = value; }
        }
        /// <summary>
        /// Gets or sets the first password, for importing anonymized data.
        /// </summary>
        public string Password1
        {
            get { return m_password1; }
            set { m_password1 = value; }
        }
        /// <summary>
        /// Gets or sets the second password, for importing anonymized data.
        /// </summary>
        public string Password2
        {
            get { return m_password2; }
            set { m_password2 = value; }
        }
    }
}
