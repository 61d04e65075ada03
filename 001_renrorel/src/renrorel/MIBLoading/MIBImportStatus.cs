/*
 * Collects errors raised while importing MIB files and turns them into a single status message.
 * The error list is created by the first AppendError, and m_errorsEncountered guards every read of
 * it, so a status with no errors holds a null list. GetStatusMessage logs the message it returns,
 * as a warning when errors exist and as info otherwise.
 */
using System;
using System.Collections.Generic;

namespace renrorel.MIBLoading
{
    class MIBImportStatus
    {
        #region Public Methods

        public MIBImportStatus()
        {
            m_errorsEncountered = false;
            m_errors = null;
        }

        public String GetStatusMessage()
        {
            if (m_errorsEncountered)
            {
                String buffer = CRMIMessages.IDS_MIB_LOADER_ERROR_INTRO;
                // Each error receives the text built so far and returns the extended text, so
                // errors appear in the order they were appended.
                foreach (MIBImportError err in m_errors)
                {
                    buffer = err.AppendToString(buffer);
                }

                LANDETROLog.LogWarning(buffer);

                return buffer;
            }
            else
            {
                string message = CRMIMessages.IDS_MIB_LOADER_SUCCESS;
                LANDETROLog.LogInfo(message);
                return message;
            }
        }

        #endregion  

        #region Error Methods

        public void AppendError(MIBImportError error)
        {
            // The flag and the list are set together here, which keeps the list non-null whenever
            // the flag is true.
            if (!m_errorsEncountered)
            {
                m_errors = new List<MIBImportError>();
                m_errorsEncountered = true;
            }
            m_errors.Add(error);
        }

        /// <summary>
        /// Returns true if the error encountered contains error
        /// with the error code
        /// </summary>
        /// <param name="code">Error Code</param>
        public bool HasError(MIBImpErrCode code)
        {
            // Linear scan that returns true at the first error whose Code equals code, and false
            // when no errors were recorded.
            if (m_errorsEncountered)
            {
                foreach (MIBImportError e in m_errors)
                {
                    if (code == e.Code)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Properties

        public bool ErrorsEncountered
        {
            get { return m_errorsEncountered; }
        }

        #endregion

        #region Member Data
        bool m_errorsEncountered;
        List<MIBImportError> m_errors;
        #endregion
    }
}
