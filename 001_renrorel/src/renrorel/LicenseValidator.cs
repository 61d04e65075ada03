using System;
using System.Runtime.InteropServices;

namespace renrorel.LicenseValidator
{
    public class LicenseValidator
    {
        [DllImport("plmodlop.dll", EntryPoint = "ProcessDataEx", CharSet = CharSet.Ansi)]
        private static extern System.Int32 ProcessDataEx([MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll", EntryPoint = "ProcessDataExOld", CharSet = CharSet.Ansi)]
        private static extern System.Int32 ProcessDataExOld([MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll", EntryPoint = "Initialize")]
        public static extern System.Int32 Initialize([MarshalAs(UnmanagedType.I4)] System.Int32 dwevalperiod);

        [DllImport("plmodlop.dll", EntryPoint = "Uninitialize")]
        public static extern void Uninitialize([MarshalAs(UnmanagedType.I4)] int p_handle);

        private ExData exData;

        public int InitializeEx()
        {
            if (this.IsValid)
                return Initialize(this.EvaluationDays);
            else
                return 0;
        }

        public LicenseValidator(string key)
        {
            this.ValidateLicense(key);
        }

        private void InitializeResult()
        {
            exData.IsValid = exData.IsForReseller = exData.HasConnector = exData.HasNFR = exData.Is82Key = false;
            exData.IsExpired = exData.IsEvaluation = true;
            exData.IsUnlimited = false;

            exData.EvaluationDays = exData.ComputersAllowed = exData.ServersAllowed = exData.WorkstationsAllowed = exData.DaysPassed = -1;

        }

        private void ValidateLicense(string key)
        {
            InitializeResult();
            try
            {
                int i = ProcessDataEx(key, ref exData);
            }
            catch
            {
            }
        }

        private struct ExData
        {
            public bool IsValid;
            public bool IsExpired;
            public bool IsEvaluation;
            public bool IsUnlimited;
            public bool IsForReseller;
            public int EvaluationDays;
            public int ComputersAllowed;
            public int ServersAllowed;
            public int WorkstationsAllowed;
            public int DaysPassed;
            public bool HasConnector;
            public bool HasNFR;

            public bool Is82Key;
        }

        public int EvaluationDays
        {
            get
            {
                return exData.EvaluationDays;
            }
        }
        public bool IsExpired
        {
            get
            {
                return exData.IsExpired;
            }
        }
        public bool IsValid
        {
            get
            {
                return exData.IsValid;
            }
        }
        public bool IsEvaluation
        {
            get
            {
                return exData.IsEvaluation;
            }
        }

        public bool IsUnlimited
        {
            get
            {
                return exData.IsUnlimited;
            }
        }
        public int ComputersAllowed
        {
            get
            {
                return (exData.WorkstationsAllowed + exData.ServersAllowed);
            }
        }
        public int WorkstationsAllowed
        {
            get
            {
                return exData.WorkstationsAllowed;
            }
        }
        public int ServersAllowed
        {
            get
            {
                return exData.ServersAllowed;
            }
        }

        public int DaysPassed
        {
            get
            {
                return exData.DaysPassed;
            }
        }
        public bool HasConnector
        {
            get
            {
                return exData.HasConnector;
            }
        }
        public bool HasW3CLogs
        {
            get
            {
                return true;
            }
        }
        public bool HasSyslog
        {
            get
            {
                return true;
            }
        }
        public bool HasSQLAudit
        {
            get
            {
                return true;
            }
        }
        public bool HasSNMPTraps
        {
            get
            {
                return true;
            }
        }
        public bool HasReportPack
        {
            get
            {
                return true;
            }
        }
        public bool HasPCI
        {
            get
            {
                return true;
            }
        }
        public bool HasNFR
        {
            get
            {
                return exData.HasNFR;
            }
        }
        public bool IsForReseller
        {
            get
            {
                return exData.IsForReseller;
            }
        }
        public bool Is82Key
        {
            get
            {
                return exData.Is82Key;
            }
        }
    }

}
