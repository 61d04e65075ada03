using System;
using System.Reflection;
using System.Xml.Schema;
using System.IO;

namespace renrorel.DbStructure {
	/// <summary>
	/// This is a helper class offering instantiation of wanted schemas from within the assembly.
	/// Schema is kept in the static member of the class.
	/// </summary>
	public class SchemaLoader {
		
		static private XmlSchema m_logDatabaseSchema;

		/// <summary>
		/// Static constructor.
		/// </summary>
		static SchemaLoader() {
			m_logDatabaseSchema = null;
		}
		
		/// <summary>
		/// Reads the specific schema from within assembly:
		/// </summary>
		/// <param name="schemaName"></param>
		/// <returns></returns>
		static private XmlSchema LoadSchema(string schemaName) {
			XmlSchema schema = null;

			try {
				Stream stream;
				Assembly assembly = Assembly.GetExecutingAssembly();
				string resourceName = "renrorel." + schemaName;
				stream = assembly.GetManifestResourceStream(resourceName);
				using (stream) {
					schema = XmlSchema.Read(stream, new ValidationEventHandler(ShowCompileError));
				}
			} catch(Exception ex) {
				LANDETROLog.LogError("Exception when loading schema: {0}.", ex.Message);
			}
			return schema;
		}

		static private void ShowCompileError(object sender, ValidationEventArgs e) {
			LANDETROLog.LogError("Validation Error: {0}", e.Message);
		}

		/// <summary>
		/// Gets the schema for log database object.
		/// </summary>
		static public XmlSchema LogDatabaseSchema {
			get { 
				if (m_logDatabaseSchema == null) {
					m_logDatabaseSchema = LoadSchema("LogDatabase - Schema.xsd");
				}
				return m_logDatabaseSchema;
			}
		}
	}
}
