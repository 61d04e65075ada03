// Stand-in for the outside events database library (DLib.v2): a database (DBase) of named tables (DTable) and their column
// lists (DTableInfo, DColInfo). A table's standard columns come from the schema "<Data>/LogDatabase - Schema.xsd" (the table
// of the same name, e.g. EVENTS for "events"); a column that a stored row sets and the table lacks is added, typed from
// the value. Rows are kept in a SQLite file through Mono's provider.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using DLibCommon.Row;
using Mono.Data.Sqlite;

namespace DLib.v2
{
    public class DBase
    {
        readonly string m_file;
        readonly Dictionary<string, DTable> m_tables = new Dictionary<string, DTable>(StringComparer.OrdinalIgnoreCase);

        internal DBase(string path, string name)
        {
            Path = path;
            Name = name;
            m_file = System.IO.Path.Combine(path, name + ".db");
        }

        public string Name { get; private set; }
        public string Path { get; private set; }

        /// <summary>The table of this name, made on first use with the standard columns of the schema.</summary>
        public DTable GetTable(string tableName)
        {
            lock (m_tables)
            {
                DTable table;
                if (!m_tables.TryGetValue(tableName, out table))
                {
                    table = new DTable(this, tableName);
                    m_tables[tableName] = table;
                }
                return table;
            }
        }

        internal SqliteConnection Connect()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + m_file + ";Default Timeout=30");
            connection.Open();
            return connection;
        }
    }

    public class DTable
    {
        readonly DBase m_dbase;

        internal DTable(DBase dbase, string name)
        {
            m_dbase = dbase;
            Name = name;
            Info = new DTableInfo();
            string key;
            List<DColInfo> standard = LoadStandardColumns(name, out key);
            using (SqliteConnection connection = dbase.Connect())
            {
                StringBuilder create = new StringBuilder("CREATE TABLE IF NOT EXISTS [" + name + "] (");
                if (standard.Count == 0)
                    create.Append("[id] INTEGER PRIMARY KEY");
                for (int i = 0; i < standard.Count; i++)
                {
                    create.Append(i == 0 ? "[" : ", [").Append(standard[i].Name).Append("] ");
                    create.Append(standard[i].Name == key ? "INTEGER PRIMARY KEY" : DColInfo.SqlType(standard[i].Type));
                }
                Execute(connection, create.Append(")").ToString());
                Info.Load(connection, name, standard);
                foreach (DColInfo column in standard)
                {
                    if (!Info.HasCol(column.Name))
                        AddColumn(connection, column.Name, column.Type);
                }
            }
        }

        public string Name { get; private set; }
        public DTableInfo Info { get; private set; }

        /// <summary>
        /// The rows that match <paramref name="where"/>, an SQL condition (it may end with ORDER BY) over the columns in
        /// brackets, such as "[date] >= @from AND [severity] = @sev ORDER BY [date]"; its values are given as named
        /// <paramref name="parameters"/> (with or without the @). An empty condition returns every row.
        /// </summary>
        public List<DRow> Select(string where, IDictionary<string, object> parameters)
        {
            List<DRow> rows = new List<DRow>();
            using (SqliteConnection connection = m_dbase.Connect())
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM [" + Name + "]" + (string.IsNullOrWhiteSpace(where) ? "" : " WHERE " + where);
                if (parameters != null)
                {
                    foreach (KeyValuePair<string, object> parameter in parameters)
                        command.Parameters.AddWithValue(parameter.Key.StartsWith("@") ? parameter.Key : "@" + parameter.Key, parameter.Value ?? DBNull.Value);
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DRow row = new DRow(this);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (!reader.IsDBNull(i))
                                row.SetValue(reader.GetName(i), reader.GetValue(i));
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        internal DRow NewRow()
        {
            return new DRow(this);
        }

        /// <summary>Stores the rows in one transaction, adding the columns they set that the table lacks.</summary>
        internal void Insert(IEnumerable<DRow> rows)
        {
            using (SqliteConnection connection = m_dbase.Connect())
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (DRow row in rows)
                {
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        StringBuilder names = new StringBuilder();
                        StringBuilder values = new StringBuilder();
                        foreach (KeyValuePair<string, object> value in row.Values)
                        {
                            if (value.Value == null)
                                continue;
                            if (!Info.HasCol(value.Key))
                            {
                                Info.Load(connection, Name, null);
                                if (!Info.HasCol(value.Key))
                                    AddColumn(connection, value.Key, Type.GetTypeCode(value.Value.GetType()));
                            }
                            string parameter = "@p" + command.Parameters.Count;
                            names.Append(names.Length == 0 ? "[" : ", [").Append(value.Key).Append("]");
                            values.Append(values.Length == 0 ? "" : ", ").Append(parameter);
                            command.Parameters.AddWithValue(parameter, value.Value);
                        }
                        if (names.Length == 0)
                            continue;
                        command.Transaction = transaction;
                        command.CommandText = "INSERT INTO [" + Name + "] (" + names + ") VALUES (" + values + ")";
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        void AddColumn(SqliteConnection connection, string name, TypeCode type)
        {
            Execute(connection, "ALTER TABLE [" + Name + "] ADD COLUMN [" + name + "] " + DColInfo.SqlType(type));
            Info.Add(new DColInfo { Name = name, Type = type });
        }

        static void Execute(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The columns that the schema file gives the table of this name (none when it names no such table).</summary>
        static List<DColInfo> LoadStandardColumns(string tableName, out string key)
        {
            List<DColInfo> columns = new List<DColInfo>();
            key = null;
            string file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "LogDatabase - Schema.xsd");
            try
            {
                if (!File.Exists(file))
                    return columns;
                DataSet schema = new DataSet();
                schema.ReadXmlSchema(file);
                if (!schema.Tables.Contains(tableName) && !schema.Tables.Contains(tableName.ToUpperInvariant()))
                    return columns;
                DataTable table = schema.Tables.Contains(tableName) ? schema.Tables[tableName] : schema.Tables[tableName.ToUpperInvariant()];
                foreach (DataColumn column in table.Columns)
                {
                    string name = XmlConvert.DecodeName(column.ColumnName);
                    if (column.AutoIncrement && key == null)
                        key = name;
                    columns.Add(new DColInfo { Name = name, Type = Type.GetTypeCode(column.DataType) });
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("DLib: can't read the schema {0}: {1}", file, ex.Message);
            }
            return columns;
        }
    }

    /// <summary>The columns of a table, in their order in the table.</summary>
    public class DTableInfo
    {
        readonly List<DColInfo> m_columns = new List<DColInfo>();
        readonly List<string> m_standard = new List<string>();

        /// <summary>A copy of the column list, with the schema's columns in <see cref="DColumns.StandardColumns"/>.</summary>
        public DColumns Columns
        {
            get
            {
                lock (m_columns)
                {
                    DColumns columns = new DColumns();
                    foreach (DColInfo column in m_columns)
                    {
                        columns.Add(column);
                        if (m_standard.Contains(column.Name))
                            columns.StandardColumns.Add(column);
                    }
                    return columns;
                }
            }
        }

        public bool HasCol(string name)
        {
            return GetColNoByName(name) >= 0;
        }

        /// <summary>The column's number, or -1 when the table has no such column.</summary>
        public int GetColNoByName(string name)
        {
            lock (m_columns)
                return m_columns.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public TypeCode GetColumnType(int colNo)
        {
            lock (m_columns)
                return m_columns[colNo].Type;
        }

        internal void Add(DColInfo column)
        {
            lock (m_columns)
                m_columns.Add(column);
        }

        /// <summary>Reads the table's columns from the file; the standard ones keep the schema's types.</summary>
        internal void Load(SqliteConnection connection, string table, List<DColInfo> standard)
        {
            List<DColInfo> columns = new List<DColInfo>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA table_info([" + table + "])";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        columns.Add(new DColInfo { Name = (string)reader["name"], Type = DColInfo.TypeOf((string)reader["type"]) });
                }
            }
            lock (m_columns)
            {
                if (standard != null)
                    m_standard.AddRange(standard.ConvertAll(c => c.Name));
                foreach (DColInfo column in columns)
                {
                    DColInfo known = m_columns.Find(c => string.Equals(c.Name, column.Name, StringComparison.OrdinalIgnoreCase));
                    if (standard != null)
                        known = standard.Find(c => string.Equals(c.Name, column.Name, StringComparison.OrdinalIgnoreCase)) ?? known;
                    if (known != null)
                        column.Type = known.Type;
                }
                m_columns.Clear();
                m_columns.AddRange(columns);
            }
        }
    }

    public class DColumns : List<DColInfo>
    {
        readonly List<DColInfo> m_standard = new List<DColInfo>();

        /// <summary>The columns that the schema gives the table, without those added for the rows' own fields.</summary>
        public List<DColInfo> StandardColumns
        {
            get { return m_standard; }
        }
    }

    public class DColInfo
    {
        public string Name { get; set; }
        public TypeCode Type { get; set; }

        internal static string SqlType(TypeCode type)
        {
            switch (type)
            {
                case TypeCode.Boolean: return "BIT";
                case TypeCode.SByte:
                case TypeCode.Byte: return "TINYINT";
                case TypeCode.Int16: return "SMALLINT";
                case TypeCode.UInt16:
                case TypeCode.Int32: return "INT";
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64: return "BIGINT";
                case TypeCode.Single:
                case TypeCode.Double: return "DOUBLE";
                case TypeCode.Decimal: return "DECIMAL";
                case TypeCode.DateTime: return "DATETIME";
                case TypeCode.Object: return "BLOB";
                default: return "TEXT";
            }
        }

        internal static TypeCode TypeOf(string sqlType)
        {
            switch (sqlType.ToUpperInvariant())
            {
                case "BIT": return TypeCode.Boolean;
                case "TINYINT": return TypeCode.Byte;
                case "SMALLINT": return TypeCode.Int16;
                case "INT": return TypeCode.Int32;
                case "BIGINT":
                case "INTEGER": return TypeCode.Int64;
                case "DOUBLE": return TypeCode.Double;
                case "DECIMAL": return TypeCode.Decimal;
                case "DATETIME": return TypeCode.DateTime;
                case "BLOB": return TypeCode.Object;
                default: return TypeCode.String;
            }
        }
    }
}
