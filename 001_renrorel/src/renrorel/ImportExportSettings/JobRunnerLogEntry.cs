/*
 * Holds one parsed line of the job run log: when the run was logged, which job ran, whether it
 * succeeded and its message. JobRunnerLog fills each property from one semicolon-separated field.
 */
using System;

namespace renrorel.ImportExportSettings
{
    public class JobRunnerLogEntry
    {
        private DateTime m_timeStamp;
        private Guid m_jobId;
        private bool m_success;
        private string m_message;

        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        public Guid JobId
        {
            get { return m_jobId; }
            set { m_jobId = value; }
        }

        public bool Success
        {
            get { return m_success; }
            set { m_success = value; }
        }

        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }
    };
}
