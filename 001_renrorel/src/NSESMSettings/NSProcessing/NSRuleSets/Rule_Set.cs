/*
 * Describes rule folders and rule sets as views onto configuration objects under "ESM
 * Settings.Processing.Rule Sets". Each instance stores only its composed ID, and every property
 * lookup fetches the object again through ConfigMgr.LocObj. Getters write a default value into the
 * object when a key is missing. Folders and rule sets share the Name, Priority and Type keys, so a
 * folder and a rule set built with the same ID read the same values.
 */
using System;
using System.Collections.Generic;
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets
{
    public class C_RuleFolder
    {
        /*
         *  Fields
         */
        private string OBJECT_ID;

        private string PARENT_OBJECT_ID = "ESM Settings.Processing.Rule Sets.";

        public renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }

        /// <summary>
        /// objId "F1" gives "ESM Settings.Processing.Rule Sets.F1". The two-argument constructor
        /// instead puts parentName plus a dot in front.
        /// </summary>
        public C_RuleFolder(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_RuleFolder(string parentName, string objId)
        {
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public string Name
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Name")) { _DObj["Name"] = val; } return (string)_DObj["Name"]; }
            set { _DObj["Name"] = value; }
        }

        public int Priority
        {
            // Missing Priority and Type values are both stored as 0, so an untouched folder reads
            // priority 0 and type 0.
            get { int val = 0; if (!_DObj.Vals.ContainsKey("Priority")) { _DObj["Priority"] = val; } return (int)_DObj["Priority"]; }
            set { _DObj["Priority"] = value; }
        }

        public int Type
        {
            get { int val = 0; if (!_DObj.Vals.ContainsKey("Type")) { _DObj["Type"] = val; } return (int)_DObj["Type"]; }
            set { _DObj["Type"] = value; }
        }

    }

    public class C_RuleSet
    {
        /*
         *  Fields
         */
        private string OBJECT_ID;


        private string PARENT_OBJECT_ID = "ESM Settings.Processing.Rule Sets.";

        public renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }

        public C_RuleSet(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_RuleSet(string parentName, string objId)
        {
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public string Name
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Name")) { _DObj["Name"] = val; } return (string)_DObj["Name"]; }
            set { _DObj["Name"] = value; }
        }

        public string Description
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Description")) { _DObj["Description"] = val; } return (string)_DObj["Description"]; }
            set { _DObj["Description"] = value; }
        }

        public int Priority
        {
            get { int val = 0; if (!_DObj.Vals.ContainsKey("Priority")) { _DObj["Priority"] = val; } return (int)_DObj["Priority"]; }
            set { _DObj["Priority"] = value; }
        }

        public List<string> EventLogs
        {
            // The empty default list is saved under "EventLogs" before being read back and cast to
            // List<string>; any other stored type makes the cast throw.
            get { List<string> val = new List<string>(); if (!_DObj.Vals.ContainsKey("EventLogs")) { _DObj["EventLogs"] = val; } return (List<string>)_DObj["EventLogs"]; }
            set { _DObj["EventLogs"] = value; }
        }

        public int Type
        {
            get { int val = 0; if (!_DObj.Vals.ContainsKey("Type")) { _DObj["Type"] = val; } return (int)_DObj["Type"]; }
            set { _DObj["Type"] = value; }
        }
    }
}
