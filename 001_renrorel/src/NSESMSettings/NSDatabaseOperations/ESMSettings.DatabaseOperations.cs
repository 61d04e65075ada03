/*
 * Resolves the Database Operations settings nodes by dotted path ids through
 * renrorel.ConfigMgr.LocObj. The static classes name fixed nodes, and each instance class names
 * one child entry beneath ImportExportJobs or beneath Database Operations itself. Every _DObj read
 * performs a fresh lookup and nothing is cached here, so no call order is required.
 */
using System;
using renrorel.ESMSettings.Data;
using EncryptionModule;
using System.Data.OleDb;
using System.Data.Common;

namespace NSESMSettings.NSDatabaseOperations
{
    public static class O_ImpExpJobs
    {
        private  const string OBJECT_ID = "ESM Settings.Database Operations.ImportExportJobs";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
    public class C_ImpExpJobInfo
    {
        private string OBJECT_ID;
        /// <summary>
        /// Field initializers run before either constructor body, so new C_ImpExpJobInfo("J1")
        /// yields ESM Settings.Database Operations.ImportExportJobs.J1.
        /// </summary>
        private string PARENT_OBJECT_ID = "ESM Settings.Database Operations.ImportExportJobs.";

        public C_ImpExpJobInfo(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_ImpExpJobInfo(string parentName, string objId)
        {
            // Replaces the default parent: parentName "A.B" with objId "J1" gives "A.B.J1"; a
            // parentName ending in a dot would produce two dots.
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object

        }
    public static class O_DatabaseOperations
    {
        private  const string OBJECT_ID = "ESM Settings.Database Operations";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
    public class C_JobInfo
    {
        private string OBJECT_ID;
        /// <summary>
        /// Equals O_DatabaseOperations' id plus a dot, so these entries are direct children of
        /// Database Operations.
        /// </summary>
        private string PARENT_OBJECT_ID = "ESM Settings.Database Operations.";

        public C_JobInfo(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_JobInfo(string parentName, string objId)
        {
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object

        }
}
