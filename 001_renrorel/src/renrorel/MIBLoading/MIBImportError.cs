/*
 * Records one MIB import failure as an error code plus optional format arguments. It renders the
 * failure by appending a message from CRMIMessages on a new line to the caller's text. Codes whose
 * message has placeholders are formatted with the stored arguments, while errUnknown and
 * errImportAborted append fixed text.
 */
using System;

namespace renrorel.MIBLoading
{
    /// <summary>
    /// Contains error code and additional error message parmeters (compatible to format string)
    /// </summary>
    class MIBImportError
    {
        MIBImpErrCode m_code;
        object[] m_param;

        public MIBImportError(MIBImpErrCode code)
        {
            m_code = code;
            // With no arguments the array stays null, so this constructor suits only codes whose
            // text is appended unformatted, because String.Format throws on a null argument array.
            m_param = null;
        }

        public MIBImportError(MIBImpErrCode code, params object[] param)
        {
            m_code = code;
            // the messages take up to four values ({0}..{3}); those not given stay empty
            m_param = new object[4];
            // Passing more than four values makes CopyTo throw an ArgumentException.
            param.CopyTo(m_param, 0);
        }

        public string AppendToString(string message)
        {
            message += Environment.NewLine;
            // A code not listed here adds only the newline: "Import failed" comes back as "Import
            // failed" followed by Environment.NewLine.
            switch (m_code)
            {
                case MIBImpErrCode.errUnknown:
                    message += CRMIMessages.IDS_MIB_LOADER_ERROR_UNKNOWN;
                    break;
                case MIBImpErrCode.errNoMibFiles:
                    message += String.Format(CRMIMessages.IDS_MIB_LOADER_ERROR_NO_FILES, m_param);
                    break;
                case MIBImpErrCode.errCannotOpenFile:
                    message += String.Format(CRMIMessages.IDS_MIB_LOADER_ERROR_CANNOT_OPEN_FILE, m_param);
                    break;
                case MIBImpErrCode.errErrorParsingFile:
                    message += String.Format(CRMIMessages.IDS_MIB_LOADER_ERROR_CANNOT_PARSE_FILE, m_param);
                    break;
                case MIBImpErrCode.errDependencyMissing:
                    message += String.Format(CRMIMessages.IDS_MIB_LOADER_ERROR_DEPENDENCY_MISSING, m_param);
                    break;
                case MIBImpErrCode.errImportAborted:
                    message += CRMIMessages.IDS_MIB_LOADER_CANCELED;
                    break;
            }
            return message;
        }
        public MIBImpErrCode Code { get { return m_code; } }
    }
}
