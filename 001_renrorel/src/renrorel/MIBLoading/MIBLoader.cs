/*
 * Imports a folder of MIB files into the stored SNMP tree. Standard MIBs and then the folder's
 * files go into one table keyed by definitions name. Each file's importance is raised once for
 * every import path that reaches it, and the files are parsed from most to least important into
 * one tree rooted at iso. That tree is narrowed to its org branch, merged into the tree
 * SnmpInfoMgr loads, and saved. Errors and cancellation collect in a MIBImportStatus that most
 * later stages check before running, and progress reports run through the Form that owns the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using renrorel.SnmpInfo;
using System.Windows.Forms;

namespace renrorel.MIBLoading
{
    public class MIBLoader
    {
        /// <summary>
        /// A return of true asks to cancel, and InvokeReportProgress records that as
        /// errImportAborted.
        /// </summary>
        public delegate bool ReportProgressDelegate(int percent, string message, bool disableCancel);

        private ReportProgressDelegate m_reportProgress;

        /// <summary>
        /// Keyed by DefinitionsName, so a file loaded later with the same name replaces the earlier
        /// one. Nothing clears it, so files from earlier imports on the same instance stay.
        /// </summary>
        private Dictionary<string, MIBFile> m_files;
        private List<MIBFile> m_parseList;
        /// <summary>
        /// Holds the files on the current recursion path of IncreaseImportances, so an import cycle
        /// is followed only once.
        /// </summary>
        private List<MIBFile> m_importChain;

        public MIBLoader()
        {
            m_files = new Dictionary<string, MIBFile>();
            m_importChain = new List<MIBFile>();
        }

        public KeyValuePair<bool, string> ImportFolder(string folder, ReportProgressDelegate reportProgress)
        {
            MIBImportStatus status = new MIBImportStatus();

            m_reportProgress = reportProgress;

            try
            {
                // PerformImport records its own failures in status, so this catch only sees
                // exceptions it lets through.
                PerformImport(folder, status, reportProgress);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                status.AppendError(new MIBImportError(MIBImpErrCode.errUnknown));
            }

            // The completion report is sent whether the import succeeded, failed or was cancelled,
            // and the cancel option is disabled for it.
            InvokeReportProgress(status, 100, CRMIMessages.IDS_MIB_LOADER_COMPLETED, true);

            return new KeyValuePair<bool, string>(!status.ErrorsEncountered, status.GetStatusMessage());
        }

        internal void PerformImport(string folder, MIBImportStatus status, ReportProgressDelegate reportProgress)
        {
            SnmpOid rootOid = null;

            try
            {
                string[] files;

                files = Directory.GetFiles(folder, "*.mib");

                if (files.Length == 0)
                {
                    status.AppendError(new MIBImportError(MIBImpErrCode.errNoMibFiles, folder));
                    return;
                }

                // Standard MIBs load before the folder's files, so a folder file with the same
                // definitions name replaces the standard one. LoadStandardMibs returns true only
                // on cancellation.
                if (!status.ErrorsEncountered && LoadStandardMibs(status)) return;

                int i = 0;
                MIBFile file;
                foreach (string s in files)
                {
                    // The percent counts the files already loaded: with 4 files it reports 0, 25,
                    // 50 and 75.
                    if (InvokeReportProgress(status, (i * 100) / files.Length, string.Format(CRMIMessages.IDS_MIB_LOADER_LOADING_FILE, s), false)) return;

                    file = new MIBFile(s, status);
                    m_files[file.DefinitionsName] = file;
                    i++;
                }

                if (InvokeReportProgress(status, 100, CRMIMessages.IDS_MIB_LOADER_CREATE_PARSE_LIST, false)) return;

                if (!status.ErrorsEncountered)
                    SetImportances(status);

                if (!status.ErrorsEncountered)
                    CreateParseList();

                if (!status.ErrorsEncountered)
                {
                    rootOid = ParseFiles(status);
                    // Null means cancellation, a parse error or an exception, each already
                    // recorded in status.
                    if (rootOid == null) return;
                }

                if (InvokeReportProgress(status, 100, CRMIMessages.IDS_MIB_LOADER_FINALIZING_IMPORT, true)) return;

                if (!status.ErrorsEncountered && rootOid != null)
                {


                    // There is no break, so if several children are named org, the last one
                    // becomes the root. With none, the iso node itself stays the root.
                    foreach (SnmpOid child in rootOid.SubItems)
                    {
                        if (child.Name == "org")
                        {
                            rootOid = child;
                        }
                    }
                    rootOid.Name = "iso.org";
                    rootOid.ChangeOidPart("43", "1.3");

                    //loadSnmpInfo
                    SnmpOid suNa = SnmpInfoMgr.LoadSnmpInfo();
                    // The freshly parsed branch is merged into the saved tree instead of replacing
                    // it.
                    suNa = SnmpOid.TreeMerge(suNa, rootOid);


                    //savesnmpinfo
                    SnmpInfoMgr.SaveSnmpInfo(suNa);
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                status.AppendError(new MIBImportError(MIBImpErrCode.errUnknown));
            }
        }

        private bool LoadStandardMibs(MIBImportStatus status)
        {
            bool cancelled = false;

            try
            {
                string[] files;

                // An empty folder skips the loop, so the percent division never runs with zero
                // files.
                files = Directory.GetFiles(Config.DataFolder_StdMibs, "*.mib");

                int i = 0;
                MIBFile file;
                foreach (string s in files)
                {
                    if (InvokeReportProgress(status, (i * 100) / files.Length, string.Format(CRMIMessages.IDS_MIB_LOADER_LOADING_STANDARD_FILE, s), false))
                    {
                        cancelled = true;
                        break;
                    }

                    file = new MIBFile(s, status);
                    m_files[file.DefinitionsName] = file;
                    i++;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                // A failure here adds errUnknown but returns false, so PerformImport goes on to
                // load the folder's files.
                status.AppendError(new MIBImportError(MIBImpErrCode.errUnknown));
            }

            return cancelled;
        }

        private void SetImportances(MIBImportStatus status)
        {
            try
            {
                foreach (MIBFile file in m_files.Values)
                {
                    IncreaseImportances(file, status);
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Each import statement adds one to the imported file and then recurses into that file's
        /// own imports. For example, if A imports B and B imports C, visiting A gives B 1 and C 1,
        /// and visiting B gives C one more. So C ends at 2, B at 1 and A at 0.
        /// </summary>
        private void IncreaseImportances(MIBFile file, MIBImportStatus status)
        {
            m_importChain.Add(file);
            try
            {
                MIBFile f;
                foreach (string impdefname in file.ImportedDefs.Keys)
                {
                    if (m_files.ContainsKey(impdefname))
                    {
                        f = m_files[impdefname];
                        // The importance is raised even when the file is already on the chain.
                        // Only the recursion is cut off.
                        f.Importance++;
                        // a file that imports back one already on this chain of imports does not go round again
                        if (!m_importChain.Contains(f))
                            IncreaseImportances(f, status);
                    }
                    else
                    {
                        status.AppendError(new MIBImportError(MIBImpErrCode.errDependencyMissing, impdefname, file.FileName));
                        // After the first missing dependency, the file's remaining imports are not
                        // counted. The recorded error then makes PerformImport skip the parse list
                        // and parsing.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            // The file is removed on the way out, so a file reached again through a different path
            // is walked again and adds to importances again.
            m_importChain.Remove(file);
        }

        private void CreateParseList()
        {
            try
            {
                m_parseList = new List<MIBFile>();

                foreach (MIBFile file in m_files.Values)
                {
                    m_parseList.Add(file);
                }

                // The sort is ascending, so the most imported files end up at the end of the list.
                m_parseList.Sort(new Comparison<MIBFile>(CompareByImportance));
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        private SnmpOid ParseFiles(MIBImportStatus status)
        {
            try
            {
                SnmpOid mergeOid;


                mergeOid = new SnmpOid();
                mergeOid.Name = "iso";
                mergeOid.Oid = "1";

                // Walking backwards parses the most imported files first. In the example above the
                // order is C, then B, then A, so each file comes after the files it depends on.
                for (int i = m_parseList.Count - 1; i >= 0; i--)
                {
                    MIBFile file = m_parseList[i];

                    if (InvokeReportProgress(status, ((m_parseList.Count - i + 1) * 100) / m_parseList.Count, string.Format(CRMIMessages.IDS_MIB_LOADER_PARSE_FILE, file.FileName), false))
                    {
                        mergeOid = null;
                        break;
                    }

                    LANDETROLog.LogInfo("Parsing file \"{0}\" ...", file.FileName);
                    // Every file adds its definitions into the same mergeOid tree.
                    file.FinalParsing(status, mergeOid);
                    if (status.ErrorsEncountered)
                    {
                        mergeOid = null;
                        break;
                    }
                }

                return mergeOid;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                status.AppendError(new MIBImportError(MIBImpErrCode.errUnknown));
            }

            return null;
        }

        private static int CompareByImportance(MIBFile f1, MIBFile f2)
        {
            int res = 0;

            try
            {
                // Subtracting the importances gives an ascending order: negative when f1 has fewer
                // importers than f2.
                res = f1.Importance - f2.Importance;
            }
            catch (Exception e)
            {
                res = 0;
                LANDETROLog.LogException(e);
            }

            return res;
        }

        private bool InvokeReportProgress(MIBImportStatus status, int percent, string text, bool disableCancel)
        {
            bool cancel = false;

            if (m_reportProgress != null)
            {
                // The delegate must be an instance method of a Form. Form.Invoke runs it on that
                // form's UI thread and returns its bool result.
                Form f = (Form)m_reportProgress.Target;
                cancel = (bool)f.Invoke(m_reportProgress, new object[] { percent, text, disableCancel });

                // The aborted error is added only once, however many reports return cancel.
                if (cancel && !(status.HasError(MIBImpErrCode.errImportAborted)))
                    status.AppendError(new MIBImportError(MIBImpErrCode.errImportAborted));
            }

            return cancel;
        }
    }
}
