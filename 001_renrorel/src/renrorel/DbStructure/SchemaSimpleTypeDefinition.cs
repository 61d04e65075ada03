/*
 * Holds a schema simple type's name, the name of its base type and a pair of minimum and maximum
 * lengths, with HasLength kept beside them; the class sets no defaults and checks nothing, so both
 * lengths are 0 until assigned.
 */
namespace renrorel.DbStructure
{
    public class SchemaSimpleTypeDefinition
    {
        private string m_baseTypeName;
        private string m_typeName;

        private int m_maxLength;
        private int m_minLength;
        /// <summary>
        /// Nothing here ties HasLength to MinLength or MaxLength; callers set each one themselves.
        /// </summary>
        private bool m_hasLength;

        public string TypeName
        {
            set { m_typeName = value; }
            get { return m_typeName; }
        }

        public string BaseTypeName
        {
            set { m_baseTypeName = value; }
            get { return m_baseTypeName; }
        }

        public int MaxLength
        {
            set { m_maxLength = value; }
            get { return m_maxLength; }
        }

        public int MinLength
        {
            set { m_minLength = value; }
            get { return m_minLength; }
        }

        public bool HasLength
        {
            set { m_hasLength = value; }
            get { return m_hasLength; }
        }
    }

}
