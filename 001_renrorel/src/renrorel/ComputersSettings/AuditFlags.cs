namespace renrorel.ComputersSettings
{
    /// <summary>
    /// This class is used to represent Log Type (Success, failure, etc) for
    /// audit loggers. Since you should always some sort of flag set (success/failure)
    /// to get any event into an audit log, we are encapsulating this mini-system
    /// into a class with some packing/unpacking advantages.
    /// </summary>
    public class AuditFlags
    {
        private bool m_success;
        private bool m_failure;

        public string Pack()
        {
            string retLine=(Success?"1":"0")+","+
                (Failure?"1":"0");
            return retLine;
        }

        public void Unpack(string packedFlags)
        {
            string[] parts=packedFlags.Split(',');
            Success=(parts[0]=="1");
            Failure=(parts[1]=="1");
        }

        public bool Success
        {
            get { return m_success; }
            set { m_success = value; }
        }
        public bool Failure
        {
            get { return m_failure; }
            set { m_failure = value; }
        }
    }
}
