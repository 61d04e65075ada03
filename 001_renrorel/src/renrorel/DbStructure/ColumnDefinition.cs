/*
 * Holds one database column's definition as plain settable properties and derives a filter field
 * type from the schema type name. FieldType has no backing field and is recomputed from
 * SchemaTypeName on each read, so changing the type name changes it at once. Every value starts at
 * its default except AutoIncrementStep, which the constructor sets to 1.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
namespace renrorel.DbStructure
{
	public class ColumnDefinition
	{
		/// <summary>
		/// Lowercases with the invariant culture, so "DateTime" and "DATETIME" both map to
		/// TimeStamp; id, int and long give Numeric, shortstring and longstring give String, and
		/// any other name gives None. A null argument throws at the ToLower call.
		/// </summary>
		public renrorel.FilteringConfig.FieldType SchemaTypeToFieldType( string fieldType )
		{
			fieldType = fieldType.ToLower( CultureInfo.InvariantCulture );
			if( fieldType == "id" || fieldType == "int" || fieldType == "long" )
			{
				return renrorel.FilteringConfig.FieldType.Numeric;
			}
			else if( fieldType == "datetime" )
			{
				return renrorel.FilteringConfig.FieldType.TimeStamp;
			}
			else if( fieldType == "date" )
			{
				return renrorel.FilteringConfig.FieldType.Date;
			}
			else if( fieldType == "time" )
			{
				return renrorel.FilteringConfig.FieldType.Time;
			}
			else if( String.Compare( fieldType, "shortstring" ) == 0 ||
					 String.Compare( fieldType, "longstring" ) == 0 )
			{
				return renrorel.FilteringConfig.FieldType.String;
			}
			else
			{
				return renrorel.FilteringConfig.FieldType.None;
			}
		}

		/// <summary>
		/// Calls SchemaTypeToFieldType on every read, so a null SchemaTypeName makes this getter
		/// throw.
		/// </summary>
		public renrorel.FilteringConfig.FieldType FieldType
		{
			get
			{
				return SchemaTypeToFieldType( SchemaTypeName );
			}
		}

		public string Name
		{
			set
			{
				m_name = value;
			}
			get
			{
				return m_name;
			}
		}

		public string DisplayName
		{
			set
			{
				m_displayName = value;
			}
			get
			{
				return m_displayName;
			}
		}

		public string SchemaTypeName
		{
			set
			{
				m_schemaType = value;
			}
			get
			{				
				return m_schemaType;
			}
		}

		/// <summary>
		/// Stored separately from Length; the class does not tie the two values together.
		/// </summary>
		public bool HasLength
		{
			get
			{
				return m_hasLenght;
			}
			set
			{
				m_hasLenght = value;
			}
		}

		public long Length
		{
			set
			{
				m_lenght = value;
			}
			get
			{
				return m_lenght;
			}
		}

		public long NumericTypeCode
		{
			get
			{
				return m_numericTypeCode;
			}
			set
			{
				m_numericTypeCode = value;
			}
		}

		public string StringTypeCode
		{
			get
			{
				return m_stringTypeCode;
			}
			set
			{
				m_stringTypeCode = value;
			}
		}

		public bool AutoIncrement
		{
			set
			{
				m_autoIncrement = value;
			}
			get
			{
				return m_autoIncrement;
			}
		}

		public int AutoIncrementSeed
		{
			set
			{
				m_autoIncrementSeed = value;
			}
			get
			{
				return m_autoIncrementSeed;
			}
		}

		public int AutoIncrementStep
		{
			set
			{
				m_autoIncrementStep = value;
			}
			get
			{
				return m_autoIncrementStep;
			}
		}

		public bool IsPrimaryKey
		{
			set
			{
				m_primaryKey = value;
			}
			get
			{
				return m_primaryKey;
			}
		}

		public bool SupportsNullValues
		{
			set
			{
				m_supportsNullValues = value;
			}
			get
			{
				return m_supportsNullValues;
			}
		}

		/// <summary>
		/// Only the step gets a non-zero starting value; the seed stays 0 and every flag stays
		/// false until it is set.
		/// </summary>
		public ColumnDefinition()
		{
			m_autoIncrementStep = 1;
		}

		public bool Index
		{
			get { return m_index; }
			set { m_index = value; }
		}

		string			m_name;
		string			m_displayName;
		string			m_schemaType;
		long			m_numericTypeCode;
		string			m_stringTypeCode;
		bool			m_hasLenght;
		long			m_lenght;
		bool			m_primaryKey;
		bool			m_autoIncrement;
		int				m_autoIncrementSeed;
		int				m_autoIncrementStep;
		bool			m_supportsNullValues;
		bool			m_index;
	}
}
