/*
 * Reads and writes per-module change timestamps in a LastChanges table through a single ODBC
 * connection opened in the static constructor and shared by every query here. Each method holds
 * Config.Mutex for its whole run. Each logs exceptions instead of throwing. The two readers fall
 * back to the current time when no usable value comes back. UpdateLastChangeDateForModule keys its
 * row by the running process's main module name, so each executable keeps its own timestamp.
 */
using System;

using Microsoft.Win32;

namespace renrorel
{
	using System.Data.Odbc;
	using System.Diagnostics;

	public static class ConfigurationChanges
	{
		/// <summary>
		/// The one connection all three database methods use; it is obtained when the class is
		/// first touched.
		/// </summary>
		private static OdbcConnection m_connection;

		static ConfigurationChanges()
		{
			m_connection = Config.OdbcConnection();
		}

		/// <summary>
		/// Returns the newest timestamp over all modules by taking max() across the whole table.
		/// </summary>
		public static DateTime GetLastChangeDate()
		{
			renrorel.Config.Mutex.WaitOne();
			// Stays as the current time if the query fails or yields neither a DateTime nor a
			// double, e.g. an empty table whose max() comes back as DBNull.
			DateTime timeStamp = DateTime.Now;
			try
			{
				string sql = string.Format("select max([timeStamp]) from LastChanges");
				using (OdbcCommand command = new OdbcCommand(sql, m_connection))
				{
					object o = command.ExecuteScalar();
					if ((o != null) && (o is DateTime))
					{
						timeStamp = (DateTime) o;
					}
					else if (o is double)
					{
						// A double is read as an OLE Automation date: the whole part counts days
						// and the fraction is the time of day, so a value ending in .5 is noon.
						timeStamp = DateTime.FromOADate((double) o);
					}
				}
			}
			catch (System.Exception e)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error, "Unhandled exception: {0}", e.Message);
			}
			// The catch above swallows exceptions, so this release also runs after a failed query.
			renrorel.Config.Mutex.ReleaseMutex();
			return timeStamp;
		}

		/// <summary>
		/// Same lookup as GetLastChangeDate but for one module's row; with no such row the result
		/// is the current time.
		/// </summary>
		public static DateTime GetLastChangeDateForModule(string moduleName)
		{
			renrorel.Config.Mutex.WaitOne();
			DateTime timeStamp = DateTime.Now;
			try
			{
				string sql = "select [timeStamp] from LastChanges where module = ?";
				using (OdbcCommand command = new OdbcCommand(sql, m_connection))
				{
					// ODBC binds parameters by position to the ?, so the name here is only a
					// label.
					command.Parameters.AddWithValue("@module", moduleName);
					object o = command.ExecuteScalar();
					if ((o != null) && (o is DateTime))
					{
						timeStamp = (DateTime)o;
					}
					else if (o is double)
					{
						timeStamp = DateTime.FromOADate((double)o);
					}
				}
			}
			catch (System.Exception e)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error, "Unhandled exception: {0}", e.Message);
			}
			renrorel.Config.Mutex.ReleaseMutex();
			return timeStamp;
		}

		public static void UpdateLastChangeDateForModule()
		{
			renrorel.Config.Mutex.WaitOne();
			DateTime timeStamp = DateTime.Now;
			try
			{
				// Counting the module's rows decides between inserting a first row and updating
				// the existing one.
				string sql = "select count(*) from LastChanges where module = ?";
				int no;
				using (OdbcCommand command = new OdbcCommand(sql, m_connection))
				{
					command.Parameters.AddWithValue("@module", GetExecutableName());
					no = (int) command.ExecuteScalar();
				}
				if (no == 0)
				{
					// The timestamp is written into the SQL text as an OA date number, and a
					// decimal comma is turned into a point so the literal parses, e.g. 45000,25
					// becomes 45000.25.
					sql = string.Format("insert into LastChanges ( [timeStamp], module ) values ( {0}, ? )",
																	timeStamp.ToOADate().ToString().Replace(',', '.'));
				}
				else
				{
					sql = string.Format("update LastChanges set [timeStamp] = {0} where module = ?",
																	timeStamp.ToOADate().ToString().Replace(',', '.'));
				}
				using (OdbcCommand command = new OdbcCommand(sql, m_connection))
				{
					// A new command needs the module parameter bound again for its ?.
					command.Parameters.AddWithValue("@module", GetExecutableName());
					command.ExecuteNonQuery();
				}
			}
			catch (System.Exception e)
			{
				LANDETROLog.LogEntry(LANDETROLogType.Error, "Unhandled exception: {0}", e.Message);
			}
			renrorel.Config.Mutex.ReleaseMutex();
		}

		/// <summary>
		/// The file name of the process's main module, e.g. "app.exe", used as the LastChanges key.
		/// </summary>
		public static string GetExecutableName()
		{
			return Process.GetCurrentProcess().MainModule.ModuleName;
		}
	}
}
