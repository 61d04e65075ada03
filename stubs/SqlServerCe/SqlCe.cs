// Stand-in for SQL Server Compact (System.Data.SqlServerCe), which no package serves here: the classes that the dashboard
// cache uses, over Mono's SQLite provider. "Data Source=<file>" names the database file (made when missing). The program
// shipped its cache file with the table cache_nsm in it; here the table is made when a connection opens and lacks it.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum CommitMode
    {
        Deferred,
        Immediate
    }

    public class SqlCeConnection : IDisposable
    {
        const string CACHE_NSM = "CREATE TABLE IF NOT EXISTS cache_nsm (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
            "Event_Date DATETIME, Event_Time DATETIME, SucceedCount INT, FailedCount INT, ComputerName NVARCHAR(255), " +
            "CheckName NVARCHAR(255), IsLinux BIT, CheckType NVARCHAR(255), CheckId UNIQUEIDENTIFIER, GeneratedEvents INT)";

        internal readonly SqliteConnection Connection;

        public SqlCeConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string file = (string)builder["Data Source"];
            if (Path.DirectorySeparatorChar == '/')
                file = file.Replace('\\', '/');
            Connection = new SqliteConnection("Data Source=" + file + ";Default Timeout=30");
        }

        public void Open()
        {
            Connection.Open();
            using (SqliteCommand command = Connection.CreateCommand())
            {
                command.CommandText = CACHE_NSM;
                command.ExecuteNonQuery();
            }
        }

        public void Close()
        {
            Connection.Close();
        }

        public SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return new SqlCeTransaction(Connection.BeginTransaction(isolationLevel));
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    /// <summary>Undone when disposed before Commit.</summary>
    public class SqlCeTransaction : IDisposable
    {
        internal readonly SqliteTransaction Transaction;

        internal SqlCeTransaction(SqliteTransaction transaction)
        {
            Transaction = transaction;
        }

        /// <summary>SQLite writes a committed transaction to the file at once, whatever the mode.</summary>
        public void Commit(CommitMode mode)
        {
            Transaction.Commit();
        }

        public void Dispose()
        {
            Transaction.Dispose();
        }
    }

    public class SqlCeCommand
    {
        internal readonly SqliteCommand Command;

        internal SqlCeCommand(SqliteCommand command)
        {
            Command = command;
        }

        public SqlCeTransaction Transaction
        {
            set { Command.Transaction = value == null ? null : value.Transaction; }
        }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        internal readonly SqliteDataAdapter Adapter;
        SqlCeCommand m_insertCommand;
        SqlCeCommand m_updateCommand;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            Adapter = new SqliteDataAdapter(selectCommandText, connection.Connection);
        }

        public SqlCeCommand InsertCommand
        {
            get { return m_insertCommand; }
            set { m_insertCommand = value; Adapter.InsertCommand = value == null ? null : value.Command; }
        }

        public SqlCeCommand UpdateCommand
        {
            get { return m_updateCommand; }
            set { m_updateCommand = value; Adapter.UpdateCommand = value == null ? null : value.Command; }
        }

        public int Fill(DataTable dataTable)
        {
            return Adapter.Fill(dataTable);
        }

        /// <summary>Inserts the table's added rows and updates its changed ones.</summary>
        public int Update(DataTable dataTable)
        {
            return Adapter.Update(dataTable);
        }

        public void Dispose()
        {
            Adapter.Dispose();
        }
    }

    /// <summary>Makes the INSERT and UPDATE commands of an adapter from its SELECT (the table needs a primary key).</summary>
    public class SqlCeCommandBuilder
    {
        readonly SqliteCommandBuilder m_builder;

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            m_builder = new SqliteCommandBuilder(adapter.Adapter);
        }

        public SqlCeCommand GetInsertCommand()
        {
            return new SqlCeCommand(m_builder.GetInsertCommand());
        }

        public SqlCeCommand GetUpdateCommand()
        {
            return new SqlCeCommand(m_builder.GetUpdateCommand());
        }
    }
}
