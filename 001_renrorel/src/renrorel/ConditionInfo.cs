/*
 * Plain holder for a condition stored as three strings: tag id, operator and value. Nothing is
 * validated or parsed here, and after the empty constructor all three are null.
 */
namespace renrorel
{
    public class ConditionInfo
    {
        private string m_tagId;
        public string TagId
        {
            get
            {
                return m_tagId;
            }
            set
            {
                m_tagId = value;
            }
        }
        /// <summary>
        /// Kept as text; this class enforces no set of allowed operators.
        /// </summary>
        private string m_operator;
        public string Operator
        {
            get
            {
                return m_operator;
            }
            set
            {
                m_operator = value;
            }
        }
        private string m_value;
        public string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }

        public ConditionInfo()
        {
        }
    }
}
