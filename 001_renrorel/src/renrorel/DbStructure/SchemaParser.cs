/*
 * Turns a loaded XmlSchema into TableDefinition objects, each holding ColumnDefinition entries
 * with types, lengths, keys and display names. Parse first fills the complex-type and simple-type
 * lookup tables from the schema's top-level items, then builds one table per top-level element,
 * and the column code reads those lookups. Display names come from resource strings keyed by
 * lowercased table and column names. Tables and GetTableDefinition only read what earlier Parse
 * calls collected.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using renrorel.FiltersSettings;
using FieldType = renrorel.FilteringConfig.FieldType;
using System.Globalization;

namespace renrorel.DbStructure {
	/// <summary>
	/// Class that parses xml data structure.
	/// </summary>
	public class SchemaParser {
		/// <summary>
		/// Tables in the order their elements appear in the schema; this list grows with every
		/// Parse call and is never cleared.
		/// </summary>
		private ArrayList m_tables;
		/// <summary>
		/// Simple type name mapped to SchemaSimpleTypeDefinition; it must be filled before columns
		/// are built so AddColumnTypeInfo can find length limits.
		/// </summary>
		private Hashtable m_types;
		/// <summary>
		/// Complex type name mapped to XmlSchemaComplexType, used when a table element refers to a
		/// named type instead of defining one inline.
		/// </summary>
		private Hashtable m_complexTypes;
		private ResStrings m_resStrings;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SchemaParser() {
			m_tables = new ArrayList();
			m_types = new Hashtable();
			m_complexTypes = new Hashtable();
			m_resStrings = new ResStrings();
			// The module is set once here so every LoadDisplayName lookup resolves against the
			// "renrorel" resources.
			m_resStrings.SetModule("renrorel");
		}

		/// <summary>
		/// Extracts and sets extra column attributes (primary key, autoincrement..):
		/// </summary>
		private static void ExtractColumnAttributes(ColumnDefinition columnDefinition, XmlSchemaElement columnStructure) {
			// Only attributes outside the schema namespace end up here, and the match is on the
			// prefixed name, so only attributes written with the "msdata" prefix are recognized; a
			// value that bool.Parse or int.Parse rejects throws out of Parse.
			if (columnStructure.UnhandledAttributes != null) {
				foreach (XmlAttribute attribute in columnStructure.UnhandledAttributes) {
					switch (attribute.Name) { 
						case "msdata:AutoIncrement": 
							columnDefinition.AutoIncrement = bool.Parse(attribute.Value);
							break; 
						case "msdata:AutoIncrementSeed": 
							columnDefinition.AutoIncrementSeed = int.Parse(attribute.Value);
							break; 
						case "msdata:AutoIncrementStep": 
							columnDefinition.AutoIncrementStep = int.Parse(attribute.Value);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Extracts data on type limits (length, min, max, etc).
		/// </summary>
		/// <param name="columnDefinition"></param>
		private void AddColumnTypeInfo(ColumnDefinition columnDefinition) {
			// Only columns typed with a simple type defined in this schema get limits; built-in
			// types such as "long" leave HasLength unset so the defaults in AddColumnDefinitions
			// apply. Only MaxLength is copied, not MinLength.
			if (m_types.Contains(columnDefinition.SchemaTypeName)) {
				SchemaSimpleTypeDefinition typeDefinition = (SchemaSimpleTypeDefinition)m_types[columnDefinition.SchemaTypeName];
				columnDefinition.HasLength = typeDefinition.HasLength;
				columnDefinition.Length = typeDefinition.MaxLength;
			}
		}

		/// <summary>
		/// Loads the display name from the resx files.
		/// </summary>
		/// <param name="tableName">The name of the table.</param>
		/// <param name="columnName">The name of the column. This should be null if it is a table display name:</param>
		/// <returns></returns>
		private string LoadDisplayName(string tableName, string columnName) {
			// Stays empty if the resource lookup throws, so a failed lookup yields "" rather than
			// an exception.
			string displayName = "";
			try {
				// Parentheses are stripped because AddColumnDefinitions restored them in the name;
				// for example table "Events" and column "Count(x)" give the key
				// "IDS_events_countx".
				if (columnName != null) {
					columnName = columnName.ToLower(CultureInfo.InvariantCulture);
					columnName = columnName.Replace("(", string.Empty);
					columnName = columnName.Replace(")", string.Empty);
				}
				tableName = tableName.ToLower(CultureInfo.InvariantCulture);
				string columnStringName = "IDS_" + tableName;
				// A null or empty column name yields the table key alone, such as "IDS_events".
				if (columnName!=null && columnName.Length > 0) {
					columnStringName += "_" + columnName;
				}

				displayName = m_resStrings.GetString(columnStringName);
			} catch(Exception ex) {
				LANDETROLog.LogError("Exception when geting display name: {0}", ex.Message);
			}
			return displayName;
		}

		private string LoadDisplayName(string tableName) {
			return LoadDisplayName(tableName, null);
		}

		/// <summary>
		/// Gets the table primary key.
		/// </summary>
		/// <param name="tableStructure"></param>
		/// <returns></returns>
		private static string GetPrimaryKeyName(XmlSchemaElement tableStructure) {
			// With several key constraints the last one wins; with none, "" is returned and no
			// column is marked as primary key.
			string id = "";
			for (int idx = 0; idx < tableStructure.Constraints.Count; idx++) {
				if (tableStructure.Constraints[idx] is XmlSchemaKey) {
					XmlSchemaKey keyConstraint = (XmlSchemaKey)tableStructure.Constraints[idx];
					XmlSchemaXPath key = (XmlSchemaXPath)keyConstraint.Fields[0];
					// The first field's XPath is split on ':' and the part after the prefix kept,
					// so "mstns:ID" gives "ID"; a path without a prefix has no second part and
					// throws.
					string[] parts = key.XPath.Split(':');
					id = parts[1];
				}
			}

			return id;
		}

		/// <summary>
		/// Adds column definitions to the specified table.
		/// </summary>
		/// <param name="tableDefinition"></param>
		/// <param name="tableStructure"></param>
		private void AddColumnDefinitions(TableDefinition tableDefinition, XmlSchemaElement tableStructure) {
			XmlSchemaComplexType type;
			// A table element whose type is named needs ExtractCompexTypes to have run, or the
			// lookup returns null.
			if (tableStructure.SchemaType == null)
				type = (XmlSchemaComplexType)m_complexTypes[tableStructure.SchemaTypeName.Name];
			else
				type = (XmlSchemaComplexType)tableStructure.SchemaType;

			// The content model is cast to a sequence; any other particle type makes the cast
			// throw.
			XmlSchemaSequence columnsStructure = (XmlSchemaSequence)type.Particle;
			string primaryKey = GetPrimaryKeyName(tableStructure);

			string tableName;
			// A complex type named "EVTS" uses "EVENTS" as the resource table name for display
			// names, while tableDefinition.Name keeps its own value.
			if (type.Name == "EVTS")
				tableName = "EVENTS";
			else
				tableName = tableDefinition.Name;

			// Create a column definition for each column:
			foreach (XmlSchemaElement columnStructure in columnsStructure.Items) {
				ColumnDefinition columnDefinition = new ColumnDefinition();
				columnDefinition.Name = columnStructure.Name;
				// XML names encode '(' and ')' as _x0028_ and _x0029_; decoding them here makes
				// Name match the real column name.
				columnDefinition.Name = columnDefinition.Name.Replace("_x0028_", "(");
				columnDefinition.Name = columnDefinition.Name.Replace("_x0029_", ")");
				columnDefinition.DisplayName = LoadDisplayName(tableName, columnDefinition.Name);
				columnDefinition.SchemaTypeName = columnStructure.SchemaTypeName.Name;
				columnDefinition.SupportsNullValues = columnStructure.IsNillable;
				// Any Id that contains "index" anywhere marks the column as indexed.
				if (!String.IsNullOrEmpty(columnStructure.Id)) {
					if (columnStructure.Id.Contains("index")) {
						columnDefinition.Index = true;
					}
				}

				// Schema type info and attributes are applied before the defaults below, so a
				// length taken from the schema is never overwritten by them.
				AddColumnTypeInfo(columnDefinition);
				ExtractColumnAttributes(columnDefinition, columnStructure);

				// Numeric columns with no schema length get a byte width: 8 when the schema type
				// is "long", 4 for every other numeric type.
				if (columnDefinition.FieldType == FieldType.Number && !columnDefinition.HasLength) {
					if (columnDefinition.SchemaTypeName == "long") {
						columnDefinition.HasLength = true;
						columnDefinition.Length = 8;
					} else {
						columnDefinition.HasLength = true;
						columnDefinition.Length = 4;							
					}
				}

				// Date, time and timestamp columns with no schema length default to 16.
				if (columnDefinition.FieldType == FieldType.Date || columnDefinition.FieldType == FieldType.Time || columnDefinition.FieldType == FieldType.TimeStamp) {
					if (!columnDefinition.HasLength) {
						columnDefinition.HasLength = true;
						columnDefinition.Length = 16;
					}
				}

				if (columnDefinition.Name == primaryKey) {
					columnDefinition.IsPrimaryKey = true;
				}

				tableDefinition.Columns.Add(columnDefinition);
				// Both hashes overwrite on a repeated key, so two columns with the same display
				// name (for example both "" after failed lookups) leave only the later one in
				// ColumnsDisplayHash while Columns keeps both.
				tableDefinition.ColumnsNameHash[columnDefinition.Name] = columnDefinition;
				tableDefinition.ColumnsDisplayHash[columnDefinition.DisplayName] = columnDefinition;
			}
		}

		/// <summary>
		/// Extracts all complex data types from the schema.
		/// </summary>
		/// <param name="schema"></param>
		private void ExtractCompexTypes(XmlSchema schema) {
			// A later complex type with the same name replaces the earlier one in the lookup.
			for (int idx = 0; idx < schema.Items.Count; idx++) {
				if (schema.Items[idx] is XmlSchemaComplexType) {
					XmlSchemaComplexType definition = (XmlSchemaComplexType)schema.Items[idx];
					m_complexTypes[definition.Name] = definition;
				}
			}
		}

		/// <summary>
		/// Extracts all type definitions on certain column.
		/// </summary>
		/// <param name="schema"></param>
		private void ExtractSimpleTypeDefinitions(XmlSchema schema) {
			for (int idx = 0; idx < schema.Items.Count; idx++) {
				if (schema.Items[idx] is XmlSchemaSimpleType) {
					XmlSchemaSimpleType definition = (XmlSchemaSimpleType)schema.Items[idx];
					SchemaSimpleTypeDefinition typeDefinition = new SchemaSimpleTypeDefinition();
					typeDefinition.TypeName = definition.Name;
					// Only restrictions are read; list and union types are stored with no length
					// and no base type name.
					if (definition.Content is XmlSchemaSimpleTypeRestriction) {
						XmlSchemaSimpleTypeRestriction restriction = (XmlSchemaSimpleTypeRestriction)definition.Content;
						for (int idx2 = 0; idx2 < restriction.Facets.Count; idx2++) {
							if (restriction.Facets[idx2] is XmlSchemaMinLengthFacet) {
								XmlSchemaMinLengthFacet facet = (XmlSchemaMinLengthFacet)restriction.Facets[idx2];
								typeDefinition.MinLength = int.Parse(facet.Value);
								typeDefinition.HasLength = true;
							}

							if (restriction.Facets[idx2] is XmlSchemaMaxLengthFacet) {
								XmlSchemaMaxLengthFacet facet = (XmlSchemaMaxLengthFacet)restriction.Facets[idx2];
								typeDefinition.MaxLength = int.Parse(facet.Value);
								typeDefinition.HasLength = true;
							}
						}
						typeDefinition.BaseTypeName = restriction.BaseTypeName.Name;

					}
					// Hashtable.Add throws ArgumentException on a repeated type name, which
					// includes running Parse a second time on the same schema.
					m_types.Add(typeDefinition.TypeName, typeDefinition);
				}
			}
		}

		/// <summary>
		/// Parses the passes xml schema.
		/// </summary>
		/// <param name="schema"></param>
		public void Parse(XmlSchema schema) {
			LANDETROLog.LogInfo("Parsing schema");
			// Both lookup tables must be filled before any table element is processed, because
			// AddColumnDefinitions and AddColumnTypeInfo read them.
			ExtractCompexTypes(schema);
			ExtractSimpleTypeDefinitions(schema);
			
			for (int i = 0; i < schema.Items.Count; i++) {
				if (schema.Items[i] is XmlSchemaElement) {
					XmlSchemaElement tableStructure = (XmlSchemaElement)(schema.Items[i]);
					TableDefinition tableDefinition = new TableDefinition();
					// Table names are stored lowercase so GetTableDefinition can match them
					// whatever case the caller uses.
					tableDefinition.Name = tableStructure.Name.ToLower(CultureInfo.InvariantCulture);
	
					AddColumnDefinitions(tableDefinition, tableStructure);

					m_tables.Add(tableDefinition);
				}
			}
		}

		/// <summary>
		/// Gets a definition for wanted table.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public TableDefinition GetTableDefinition(string tableName) {
			// Linear scan returning the first match; null when the name is unknown or Parse has
			// not run.
			tableName = tableName.ToLower(CultureInfo.InvariantCulture);

			foreach (TableDefinition tableDef in Tables) {
				if (tableDef.Name == tableName)
					return tableDef;
 			}
			return null;
		}

		/// <summary>
		/// Property that returns defined tables in schema.
		/// </summary>
		public ArrayList Tables {
			get { return m_tables; }
		}
	}
}
