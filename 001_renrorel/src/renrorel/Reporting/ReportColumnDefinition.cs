using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using renrorel.FilteringConfig;

namespace renrorel.Reporting
{
    /// <summary>
    /// This class defines the columns contained in a given report.
    /// </summary>
    public class ReportColumnDefinition
    {
        public ReportColumnDefinition()
        {
            Conditions = new List<FilterLine>();
        }

        public ReportColumnDefinition(string name, NameMappingType nameType)
        {
            this.Name = name;
            this.NameType = nameType;
            Conditions = new List<FilterLine>();
        }

        public ReportColumnDefinition(string name, NameMappingType nameType, List<FilterLine> conditions)
        {
            this.Name = name;
            this.NameType = nameType;

            Conditions = new List<FilterLine>(conditions.Count);
            for (int i=0; i<conditions.Count;i++)
            {
                Conditions.Add(conditions[i].Clone());
            }
        }

        public string Name { get; set; }

        [DefaultValue(NameMappingType.FieldName)]
        public NameMappingType NameType { get; set; }

        public List<FilterLine> Conditions { get; set; }

        // For efficiency, we save a pointer to evaluator for this ReportColumn
        [XmlIgnore]
        public object Evaluator { get; set; }

        /// <summary>
        /// Returns a string formed by concatenating the display values
        /// contained in the list of filter lines.
        /// </summary>
        /// <returns>A string formed by concatenating the display values</returns>
        public string GetDisplayColumns()
        {
            StringBuilder resultStr = new StringBuilder();
            for (int i = 0; i < Conditions.Count; i++)
            {
                resultStr.Append(Conditions[i].GetDisplayValue(i == Conditions.Count - 1));
            }
            return resultStr.ToString();
        }

        internal ReportColumnDefinition Copy()
        {
            ReportColumnDefinition result = new ReportColumnDefinition(this.Name, this.NameType);

            if (result.Conditions != null)
            {
                result.Conditions = new List<FilterLine>(this.Conditions.Count);
                for (int i = 0; i < this.Conditions.Count; i++)
                {
                    result.Conditions.Add(this.Conditions[i].Clone());
                }
            }


            return result;
        }
    }
}
