/*
 * Batches DRow objects from any thread and forwards them to LogicProcessor on a single background
 * thread. Add appends to a list under SyncRoot. The lazily created singleton's thread wakes every
 * 250 ms, moves the whole list into a new one, clears it under the same lock, and passes that
 * batch to ProcessEventsAsync outside the lock. CleanUp aborts the thread, which the loop treats
 * as a stop signal.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using DLibCommon.Row;

using Logic;

namespace landetro.NSM
{
    public class DRowWriter : Disposable
    {
        public const string MONITORING_TABLE_NAME = "events";

        private Thread _thread;
        private object SyncRoot = new object();
        private readonly List<DRow> rows = new List<DRow>();

        private static readonly object __instanceLock = new object();
        private static DRowWriter __instance;
        public static DRowWriter Instance
        {
            get
            {
                // Creation happens under __instanceLock, so concurrent first callers share one
                // instance and one writer thread.
                lock (__instanceLock)
                {
                    if (__instance == null)
                    {
                        __instance = new DRowWriter();
                    }
                    return __instance;
                }
            }
        }

        private DRowWriter()
        {
            var ts = new ThreadStart(Runner);
            // A background thread does not keep the process alive, so rows still queued at process
            // exit are not written.
            _thread = new Thread(ts) { IsBackground = true };
            _thread.Start();
        }

        private void Runner()
        {
            NSMLog.LogInfo("DRowWriter.Runner - enter");
            while (true)
            {
                try
                {
                    Thread.Sleep(250);
                    List<DRow> nrows = null;
                    lock (SyncRoot)
                    {
                        // Copying and clearing inside the lock holds Add back only for the swap,
                        // not for the processing call; the batch may be empty and is still passed
                        // on.
                        nrows = new List<DRow>(rows);
                        rows.Clear();
                    }
                    if (nrows == null)
                        continue;

                    var succ = LogicProcessor.ProcessEventsAsync(nrows);
                    if (!succ)
                        NSMLog.LogWarning("DRowWriter.Runner: DRowWriter LogicProcessor.ProcessEventsAsync returns false!");
                }
                catch (ThreadInterruptedException)
                {
                    break;
                }
                catch (ThreadAbortException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    NSMLog.LogException(ex);
                }
            }
            NSMLog.LogInfo("DRowWriter.Runner - exit");
        }

        /// <summary>
        /// Add <see cref="DRow"/> object to wrier queue
        /// </summary>
        /// <param name="row">DRow object</param>
        public void Add(DRow row)
        {
            if (row == null)
                return;
            lock (SyncRoot)
            {
                rows.Add(row);
            }
        }

        #region disposable

        protected override void CleanUp()
        {
            if (_thread == null)
                return;

            try
            {
                _thread.Abort();
            }
            catch { }
        }

        #endregion
    }
}
