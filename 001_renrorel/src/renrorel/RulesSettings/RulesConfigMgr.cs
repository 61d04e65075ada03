/*
 * Reads the column descriptions for one rule type from toolcfg_rulesConfig.xml in the data folder,
 * loading the file again on every call and returning an empty list when no Columns element
 * matches.
 */
using System.Collections.Generic;
using System.Xml;

using renrorel.ESMSettings.Data;
using renrorel.FiltersSettings;
using FieldType = renrorel.FilteringConfig.FieldType;

namespace renrorel.RulesSettings
{
    public static class RulesConfigMgr
    {
        public static List<RuleColumnInfo> GetColumnsInfo(RuleType type)
        {
            List<RuleColumnInfo> columnsInfo = new List<RuleColumnInfo>();

            string fileName = Config.DataFolder + @"\toolcfg_rulesConfig.xml";

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileName);

            XmlNodeList nodes;

            // The rule type's integer value selects the Columns block, e.g. a value of 2 gives
            // RulesConfiguration/Columns[@id="2"]/Column.
            string expression = string.Format("RulesConfiguration/Columns[@id=\"{0}\"]/Column", (int)type);

            LANDETROLog.LogInfo(expression);

            nodes = xDoc.SelectNodes(expression);

            RuleColumnInfo info;

            foreach (XmlNode node in nodes)
            {
                info = new RuleColumnInfo();
                // <Column id="WINRULES_EVTID_COLUMN">
                info.ColumnId = node.Attributes["id"].Value;
                // Children are read by position, so each Column must have field type, field name,
                // SQL name and extended flag as its first four child nodes, in that order.
                info.FieldType = (FieldType)(int.Parse(node.ChildNodes[0].FirstChild.Value));

                info.FieldName = node.ChildNodes[1].FirstChild.Value;  
                // <SqlName>fname</SqlName>
                info.SqlFieldName = node.ChildNodes[2].FirstChild.Value;

                // <Extended>0</Extended>
                info.Extended = int.Parse(node.ChildNodes[3].FirstChild.Value);

                columnsInfo.Add(info);
            }

            return columnsInfo;
        }
     }
}
