using System;
using System.Collections.Generic;
using System.IO;

namespace renrorel
{
    public static class ChecksMgr
    {
        const String CHECKS_MASK = "*.check";
        const String CHECKS_EXTENSION = ".check";

        public static List<string> GetUserChecks()
        {
            List<String> checksList = null;

            try
            {
                List<String> checksFilesList = new List<string>();
                checksList = new List<String>();
                checksFilesList.AddRange(Directory.GetFiles(Config.DataFolder_Checks, CHECKS_MASK));
                foreach (String file in checksFilesList)
                {
                    checksList.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return checksList;
        }

        public static List<string> GetInternalChecks()
        {
            List<String> internalChecksList = null;
            try
            {
                List<String> internalChecksFilesList = new List<string>();
                internalChecksList = new List<String>();
                internalChecksFilesList.AddRange(Directory.GetFiles(Config.DataFolder_ChecksInternal, CHECKS_MASK));
                foreach (String file in internalChecksFilesList)
                {
                    internalChecksList.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return internalChecksList;
        }

        public static Check LoadCheckFile(String checkName, Boolean internalCheck)
        {
            try
            {
                if (internalCheck)
                {
                    return Utils.ObjectFromXMLStr<Check>(File.ReadAllText(Config.DataFolder_ChecksInternal + @"\" + checkName + CHECKS_EXTENSION));
                }
                else
                {
                    return Utils.ObjectFromXMLStr<Check>(File.ReadAllText(Config.DataFolder_Checks + @"\" + checkName + CHECKS_EXTENSION));
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return null;
        }



        public static void SaveCheckFile(String checkName, Check checkData, Boolean internalCheck)
        {
            try
            {
                if (internalCheck)
                {
                    File.WriteAllText(Config.DataFolder_ChecksInternal + @"\" + checkName + CHECKS_EXTENSION, Utils.ObjectToXMLStr<Check>(checkData), System.Text.Encoding.UTF8);
                }
                else
                {
                    File.WriteAllText(Config.DataFolder_Checks + @"\" + checkName + CHECKS_EXTENSION, Utils.ObjectToXMLStr<Check>(checkData), System.Text.Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }


        public static void DeleteCheckFile(String checkName, Boolean internalCheck)
        {
            try
            {

                if (internalCheck)
                {
                    File.Delete(Config.DataFolder_ChecksInternal + @"\" + checkName + CHECKS_EXTENSION);
                }
                else
                {
                    File.Delete(Config.DataFolder_Checks + @"\" + checkName + CHECKS_EXTENSION);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

    }//--- class Ends        
}
