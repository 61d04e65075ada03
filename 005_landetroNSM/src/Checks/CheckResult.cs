using System;
using System.Collections;
using System.Collections.Generic;

using landetro.NSM.Properties;

namespace landetro.NSM.Checks
{
    [Serializable()]
    public class CheckResult
    {
        private readonly List<string> _messages = new List<string>();

        #region .ctor
        public CheckResult(AllProperties detachedClone, Guid computerId, int runNr, bool isTest)
        {
            IsTest = isTest;
            RaiseMessage(Ex.Translate("Check: '{0}'", detachedClone.GeneralPropeties.Name));
            var p = detachedClone.CustomPropertiesObject as CustomCheckPropeties;
            var s = p.DumpProperties();
            AddMessage(s);
            DetachedClone = detachedClone;
            StartRun = DateTime.UtcNow;
            RunNr = runNr;
            ComputerId = computerId;

            var c = ComputersManagerWrapper.GetComputerById(computerId);
            if (c != null)
            {
                ComputerName = c.Name;
            }
            else
            {
                // computer not found
                if (computerId != Guid.Empty)
                {
                    ComputerName = string.Format(Ex.Translate("Computer not found (id: {0})"), computerId.ToString());
                }
            }
        }

        #endregion

        #region status messages
        public void RaiseMessage(string msg)
        {
            if (!IsTest)
                return;
            ApplicationServices.Instance.RaiseNewMessage(msg);
        }
        #endregion

        #region public properties
        public bool IsTest { get; private set; }
        public string[] Messages
        {
            get
            {
                return _messages.ToArray();
            }
        }
        public string ResultText { get; private set; }
        public DateTime StartRun { get; private set; }
        public DateTime EndRun { get; private set; }
        public bool Succeeded { get; private set; }
        public string EndMessage { get; private set; }
        public int RunNr { get; private set; }
        public Guid ComputerId { get; private set; }
        public string ComputerName { get; private set; }
        #endregion

        #region result
        public void SetEndMessage(bool successfully, string s)
        {
            var ne = Environment.NewLine;
            var msg = "EXIT" + ne;
            msg += "check result: " + successfully + ne;
            msg += s;
            RaiseMessage(msg);
            Succeeded = successfully;
            EndMessage = s;
            EndRun = DateTime.UtcNow;
            var te = EndRun - StartRun;
            RaiseMessage("Total ms: " + te.TotalMilliseconds);
        }
        #endregion


        public void AddMessage(string s)
        {
            RaiseMessage(s);
            _messages.Add(s);
        }

        /// <summary>
        /// Gets cloned property <see cref="AllProperties"/>
        /// </summary>
        public AllProperties DetachedClone { get; private set; }


        #region Browser

        /// <summary>
        /// Store a <see cref="AllProperties"/> attribute from browser fields
        /// </summary>
        /// <typeparam name="T">Attribute type</typeparam>
        /// <param name="columnName">Columm name for browse</param>
        /// <param name="keyName">Key name in dictionary</param>
        /// <param name="defaultValue">The default value</param>
        /// <param name="browserFields">All properties browse fields object</param>
        public void AddBrowseColumn<T>(string columnName, string keyName, T defaultValue, Dictionary<string, string> browserFields)
        {
            object value = defaultValue;
            try
            {
                if (browserFields.ContainsKey(keyName))
                {
                    value = browserFields[keyName];
                }
                if (typeof(T) == typeof(byte))
                {
                    value = Convert.ToByte(value);
                }
                else if (typeof(T) == typeof(uint))
                {
                    value = Convert.ToUInt32(value);
                }
                else if (typeof(T) == typeof(long))
                {
                    value = Convert.ToInt64(value);
                }
                else if (typeof(T) == typeof(ulong))
                {
                    value = Convert.ToUInt64(value);
                }
                else
                {
                    value = (T)value;
                }
            }
            catch (Exception ex)
            {
                NSMLog.LogException(ex);
                value = defaultValue;
            }
            lock (((ICollection)columns).SyncRoot)
            {
                columns[columnName] = value;
            }
        }

        #endregion

        #region Error

        /// <summary>
        /// This method is called when an error occur as a report tool. The error is stored in <see cref="CheckResult.LastError"/>.
        /// </summary>
        /// <param name="lastError">The last error</param>
        public void SetErrorOcurred(string lastError)
        {
            ErrorOcurred = true;
            LastError = lastError;
        }

        /// <summary>
        /// Gets a value indicating the last error
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// Gets a value indicating true if an error occurred
        /// </summary>
        public bool ErrorOcurred { get; private set; }

        #endregion

        #region columns

        private readonly Dictionary<string, object> columns = new Dictionary<string, object>();

        /// <summary>
        /// store all columns and its values in the thread safe sync dictionary
        /// </summary>
        /// <param name="columnName">Columm name for browse</param>
        /// <param name="value">the column value</param>
        public void AddBrowseColumn(string columnName, object value)
        {
            lock (((ICollection)columns).SyncRoot)
            {
                columns[columnName] = value;
            }
        }

        /// <summary>
        /// Update row with values from dictionary synchronized with columns stored in <paramref name="row"/>
        /// </summary>
        /// <param name="row">The <see cref="DLibCommon.Row.DRow"/> object</param>
        public void UpdateDRow(DLibCommon.Row.DRow row)
        {
            lock (((ICollection)columns).SyncRoot)
            {
                foreach (var columnName in columns.Keys)
                {
                    try
                    {
                        var cn = columnName;
                        var val = columns[columnName];

                        if (val == null)
                            continue;

                        CheckResultHelper.WriteColumn(row, cn, val);
                    }
                    catch (Exception ex)
                    {
                        NSMLog.LogException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
