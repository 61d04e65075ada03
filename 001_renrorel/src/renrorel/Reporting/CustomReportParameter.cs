namespace renrorel.Reporting
{
    /// <summary>
    /// This auxiliary class contains a pair of values used when building query 
    /// parameters.
    /// One element corresponds to the parameter name 
    /// and the other element correspond to the value of this parameter.
    /// </summary>
    public class CustomReportParameter
    {
        private string paramName;
        private string paramValue;

        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        public string ParamValue
        {
            get { return paramValue; }
            set { paramValue = value; }
        }
    }
}
