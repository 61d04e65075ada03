/*
 * Keeps computer groups in step with plain-text list files: for each group that has a sync type, a
 * file and a domain, computers listed in the file are added to the group, and in removal modes
 * group members missing from the list are deleted. StartWatch installs one FileSystemWatcher per
 * distinct file and syncs at once. OnChanged resyncs the matching entry when the file changes,
 * SyncAll runs a one-off pass over every eligible group, and StopWatch tears the watchers down.
 * All four take a lock on the type, and Sync also holds ConfigMgr.CfgMutex while it works.
 * WriteLogEntry records each action to a dated CSV file and to a per-pass buffer that is later
 * appended to LAST_SYNC_LOG_NAME.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace renrorel.ComputersSettings
{
	public static class ComputerSync
	{
		/// <summary>
		/// Receives only passes that logged at least one entry; its header is written when the file
		/// is first created.
		/// </summary>
		public static string		LAST_SYNC_LOG_NAME = Config.DebugFolder + "\\last_synccomputers_log.csv";
		public static string		LOG_NAME_FORMAT = Config.DebugFolder + "\\synccomputers_log_{0}.csv";
		/// <summary>
		/// Set once from the UTC date at type initialization and recomputed by WriteLogEntry on
		/// every entry, so logging moves to a new file when the UTC day changes.
		/// </summary>
		public static string		LOG_NAME = string.Format(LOG_NAME_FORMAT, DateTime.UtcNow.ToString("yyyyMMdd"));

        /// <summary>
        /// Compared against the integer SyncType stored on each group; AddOnly runs the add phase
        /// of Sync, RemoveOnly the removal phase, and Full runs both, adds first.
        /// </summary>
        public enum SyncType
        {
            None = 0,
            AddOnly = 1,
            RemoveOnly = 2,
            Full = 3
        };

		/// <summary>
		/// Each value is a distinct bit so they can be combined; AllComputers sets all sixteen low
		/// bits.
		/// </summary>
		public enum SyncFlags
		{
			Workstations            = 0x0001,
			GenericServers          = 0x0002,
			ExchangeServers         = 0x0004,
			ISAServers              = 0x0008,
			DomainControlers        = 0x0010,
			AllComputers            = 0xFFFF
		}
		/// <summary>
		/// Both tables map lowercased (invariant culture) names to themselves and are rebuilt by
		/// InitData at the start of every Sync; m_computers holds every computer ComputersManager
		/// returns, not just one group's members.
		/// </summary>
		private static Dictionary<string, string> m_exclusions = null;
		private static Dictionary<string, string> m_computers = null;

		/// <summary>
		/// One entry per synced file; SyncAll builds entries whose Watcher is left unset.
		/// </summary>
		struct WatchInfo
		{
            public SyncType				SyncType;
			public string				FileName;
			public string				GroupName;
			public FileSystemWatcher	Watcher;
		};
	
		private static List<WatchInfo> m_watchers = new List<WatchInfo>();
		private static string m_syncLog = "";

		/// <summary>
		/// Can be called again after groups change: a file already in m_watchers is skipped, so
		/// only newly configured files gain a watcher and an initial sync. OnChanged takes the same
		/// lock, so change events wait until setup finishes.
		/// </summary>
		public static void StartWatch()
		{
			lock( typeof( ComputerSync ) )
			{
			
				try
				{
                    List<ComputerGroupInfo> groups = ComputersManager.GetGroups();
					foreach( ComputerGroupInfo group in groups )
					{
                        // The directory must exist because the watcher is pointed at it; a group
                        // that fails any of these tests is skipped without a log entry.
                        if (group.SyncType != (int)SyncType.None &&
							!String.IsNullOrEmpty( group.SyncFileName ) &&
							!String.IsNullOrEmpty( group.DomainName ) &&
							Directory.Exists( Path.GetDirectoryName( group.SyncFileName ) ) )
						{
							bool	exist = false;
							foreach( WatchInfo wi in m_watchers )
							{
								// Exact, case-sensitive comparison here, whereas OnChanged matches
								// paths ignoring case.
								if( wi.FileName == group.SyncFileName )
								{
									exist = true;
									break;
								}
							}
							if( !exist )
							{
								WatchInfo wi = new WatchInfo();
                                wi.SyncType = (SyncType)group.SyncType;
								wi.FileName = group.SyncFileName;
								wi.GroupName = group.Name;
								wi.Watcher = new FileSystemWatcher();
								// The struct is copied into the list, but the copy holds the same
								// FileSystemWatcher reference, so the setup below and StopWatch
								// act on the same watcher.
								m_watchers.Add( wi );
								// The whole directory is watched, so events arrive for every file
								// in it; OnChanged picks out the configured file by full path.
								wi.Watcher.Path = Path.GetDirectoryName( wi.FileName );
								wi.Watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime;
								wi.Watcher.Changed += new FileSystemEventHandler(OnChanged);
								wi.Watcher.EnableRaisingEvents = true;
								// The first sync runs at once, still under the lock, instead of
								// waiting for the file to change.
								Sync( wi );
							}
						}
					}
				}
				catch( Exception ex )
				{
					// The catch sits outside the loop, so an exception for one group stops
					// processing of the groups after it.
					LANDETROLog.LogException( ex );
				}
			}
		}


		/// <summary>
		/// Uses the same eligibility tests as StartWatch but neither creates nor consults watchers,
		/// so every eligible file is synced whether or not it is watched.
		/// </summary>
		public static void SyncAll()
		{
			lock( typeof( ComputerSync ) )
			{
				try
				{
                    List<ComputerGroupInfo> groups = ComputersManager.GetGroups();
					foreach( ComputerGroupInfo group in groups )
					{
                        if (group.SyncType != (int)SyncType.None &&
							!String.IsNullOrEmpty( group.SyncFileName ) &&
							!String.IsNullOrEmpty( group.DomainName ) &&
							Directory.Exists( Path.GetDirectoryName( group.SyncFileName ) ) )
						{
							WatchInfo wi = new WatchInfo();
                            wi.SyncType = (SyncType)group.SyncType;
							wi.FileName = group.SyncFileName;
							wi.GroupName = group.Name;
							Sync( wi );
						}
					}
				}
				catch( Exception ex )
				{
					LANDETROLog.LogException( ex );
				}
			}
		}

		private static void OnChanged(object source, FileSystemEventArgs e )
		{
			try
			{
				lock( typeof( ComputerSync ) )
				{
					foreach( WatchInfo wi in m_watchers )
					{
						// Case-insensitive path match; only the first matching entry is synced
						// before the handler returns.
						if( 0 == String.Compare( wi.FileName, e.FullPath, true ) )
						{
							Sync( wi );
                            return;
						}
					}
				}
			}
			catch( Exception ex )
			{
				LANDETROLog.LogException( ex );
			}
		}

		/// <summary>
		/// Depends on InitData having filled m_exclusions; lowercasing the argument makes the match
		/// ignore case.
		/// </summary>
		private static bool CheckForExclusion( string name )
		{
			return m_exclusions.ContainsKey( name.ToLower( CultureInfo.InvariantCulture ) );
		}

		private static bool CheckIfExists( string name )
		{
			return m_computers.ContainsKey( name.ToLower( CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// If ComputersManager throws partway through, the exception is logged and Sync continues
		/// with the tables as far as they were built.
		/// </summary>
		private static void InitData()
		{
			try
			{
				m_exclusions = new Dictionary<string, string>();
				foreach( string computerName in ComputersManager.ExcludedComputers )
				{
					m_exclusions[computerName.ToLower( CultureInfo.InvariantCulture )] = computerName.ToLower( CultureInfo.InvariantCulture );
				}
				m_computers = new Dictionary<string, string>();
				ComputersManager mgr = new ComputersManager();
				foreach( ComputerInfo ci in mgr.GetAllComputers() )
				{
					m_computers[ci.Name.ToLower( CultureInfo.InvariantCulture )] = ci.Name.ToLower( CultureInfo.InvariantCulture );
				}
			}
			catch( Exception ex )
			{
				LANDETROLog.LogException( ex );
			}
		}

		/// <summary>
		/// CfgMutex is held for the whole pass; each early return releases it itself because it
		/// skips the Release at the end, and the catch falls through to that Release.
		/// </summary>
		private static void Sync( WatchInfo wi )
		{
			ConfigMgr.CfgMutex.WaitOne();
			InitData();

            // Counters are read once per pass and then advanced locally as computers are added, so
            // the license limits apply cumulatively across the lines of one file.
            int workstations = ComputerTypes.WorkstationsCount;
			int computers = ComputerTypes.ComputersCount;
            int servers = ComputerTypes.ServersCount;

			try
			{
				m_syncLog = "";
				if( !File.Exists( wi.FileName ) )
				{
					ConfigMgr.CfgMutex.Release();
					return;
				}

				// Up to four read attempts back to back with no delay; only the failure on the
				// fourth try is logged, and if all four fail the pass ends with no changes.
				int fileTries = 0;
				string[] lines = null;

				bool canOpen = false;
				Licensing license = new Licensing();
				renrorel.LicenseValidator.LicenseValidator validator = new renrorel.LicenseValidator.LicenseValidator(license.LicenseKey);
				do
				{
					fileTries++;
					try
					{
						lines = File.ReadAllLines( wi.FileName );
						canOpen = true;
					}
					catch( Exception ex )
					{
						if( fileTries >= 4 )
						{
							LANDETROLog.LogException( ex );
						}
					}
				}
				while( !canOpen && fileTries < 4 );
				if( !canOpen )
				{
					ConfigMgr.CfgMutex.Release();
					return;
				}

				ComputersManager mgr = new ComputersManager();

                // groupComputers is taken before any additions, so computers added in this pass
                // are never candidates for removal below.
                ComputerGroupInfo groupInfo = mgr.GetGroupByName(wi.GroupName);
				List<ComputerInfo> groupComputers = mgr.GetComputers( groupInfo.Id );

				// Trimming turns whitespace-only lines into empty ones, which both phases skip.
				for( int i = 0; i < lines.Length; i++ )
				{
					lines[i] = lines[i].Trim();
				}

				if( wi.SyncType == SyncType.AddOnly || wi.SyncType == SyncType.Full )
				{
					foreach( string line in lines )
					{
						if( line.Length > 0 )
						{
							bool exist = false;
							// Lines have the form name;flag. With no ';' the entry counts as a
							// server; otherwise only a flag of exactly "1" marks a server, so
							// "pc01;0" is a workstation and "pc01" is a server.
							string[] parts = line.Split( new string[] { ";" }, StringSplitOptions.None );
							string name = parts[0];
							bool isserver = false;
							if( parts.Length == 1)
							{
								isserver = true;
							}
							else
							{
								isserver = parts[1] == "1" ? true : false;
							}


							// A name that already exists in any group, or is on the exclusion
							// list, is not added; both lookups ignore case.
							exist = CheckIfExists( name );
							if( !exist )
							{
								exist = CheckForExclusion( name );
							}
							if( !exist )
							{
								ComputerInfo newComputer = new ComputerInfo();
								newComputer.Enabled = true;
								newComputer.GroupId = groupInfo.Id;
								newComputer.InheritCredentials = true;
								newComputer.InheritIsServer = true;
								newComputer.Name = name;
								newComputer.Password = "";
								newComputer.UserName = "";
								newComputer.W3CInheritSettings = true;
								newComputer.WindowsEventsInheritSettings = true;
								newComputer.SyslogInheritSettings = true;
								newComputer.SNMPTrapsInheritSettings = true;
								newComputer.InheritChecks = true;
							

								// With an expired license nothing is added, but the removal phase
								// below still runs.
								if( !validator.IsExpired )
								{
									if( isserver )
									{
										// A server entry in a group that is not a server group
										// stops inheriting and is marked as a server.
										if( !groupInfo.IsServer )
										{
											newComputer.InheritIsServer = false;
											newComputer.IsServer = true;
										}
										// The server path is gated only by ServersAllowed.
										if( servers < validator.ServersAllowed )
										{
											mgr.AddComputer( newComputer );
											servers++;
											computers++;
											WriteLogEntry( newComputer.Name, groupInfo.Name, groupInfo.SyncFileName, "computer added" );
										}
										else
										{
											WriteLogEntry( newComputer.Name, groupInfo.Name, groupInfo.SyncFileName, "ignored - not enough server licenses" );
										}
									}
									else
									{				
										//so we think the computer isn't server
										if( groupInfo.IsServer )
										{
											//check if the WS license limit is reached (assuming that the computer will be in server group)
											if( workstations < validator.WorkstationsAllowed )
											{
												//if there is room for one more ws license
												//put that computer in a WS group
												newComputer.InheritIsServer = false;
												newComputer.IsServer = false;
											}
											//if there is no room for more licenses (in that case we add it to the server group)
										}
										else if( workstations >= validator.WorkstationsAllowed )
										{
											//group is for workstations; ws license limit reached
											//we put that computer in a server group
											newComputer.InheritIsServer = false;
											newComputer.IsServer = true;
										}					
										
										// Only ComputersAllowed gates this path. Example:
										// WorkstationsAllowed 10, workstations 10, a group that is
										// not a server group: the entry is marked IsServer, and if
										// computers is below ComputersAllowed it is added and
										// counted in servers, not workstations.
										if( computers < validator.ComputersAllowed )
										{
											mgr.AddComputer( newComputer );
											computers++;
											if( newComputer.IsServer )
											{
												servers++;
											}
											else
											{
												workstations++;
											}
											WriteLogEntry( newComputer.Name, groupInfo.Name, groupInfo.SyncFileName, "computer added" );
										}
										else
										{
											WriteLogEntry( newComputer.Name, groupInfo.Name, groupInfo.SyncFileName, "ignored - not enough licenses" );
										}
									}
								}
							}
						}
					}
				}

				if( wi.SyncType == SyncType.RemoveOnly || wi.SyncType == SyncType.Full )
				{
					// Collects the lowercased names of group members that appear in the file; the
					// loop below deletes every other member, so an empty or all-blank file in
					// RemoveOnly or Full mode deletes every computer in the group.
					List<string> lst = new List<string>();
					foreach( string line in lines )
					{
						if( line.Length > 0 )
						{
							string name;
							// The name is the text before the first ';', or the whole line;
							// exclusions play no part in this phase.
							if( -1 != line.IndexOf( ';' ) )
							{
								name = line.Substring( 0, line.IndexOf( ';' ) );
							}
							else
							{
								name = line;
							}
							foreach( ComputerInfo ci in groupComputers )
							{
								if( 0 == String.Compare( ci.Name, name, true ) )
								{
									lst.Add( ci.Name.ToLower( CultureInfo.InvariantCulture ) );
									break;
								}
							}
						}
					}

					foreach( ComputerInfo ci in groupComputers )
					{
						if( !lst.Contains( ci.Name.ToLower( CultureInfo.InvariantCulture ) ) )
						{
							mgr.DeleteComputer( ci.Id );
							WriteLogEntry( ci.Name, groupInfo.Name, groupInfo.SyncFileName, "computer deleted" );
						}
					}
				}

				// Written only if this pass logged something, since m_syncLog is cleared at the
				// start of Sync.
				if( m_syncLog.Length > 0 )
				{
					if( !File.Exists( LAST_SYNC_LOG_NAME ) )
					{
						File.AppendAllText( LAST_SYNC_LOG_NAME, "DateTime,GroupName,ComputerName,Reason\n" );
					}
					File.AppendAllText( LAST_SYNC_LOG_NAME, m_syncLog );
				}
			}
			catch( Exception ex )
			{
				LANDETROLog.LogException( ex );
			}

			ConfigMgr.CfgMutex.Release();
		}

		/// <summary>
		/// Each call opens, writes and closes the dated file, adding a five-column header when the
		/// file is new; a four-column line without the sync file goes into m_syncLog for
		/// LAST_SYNC_LOG_NAME.
		/// </summary>
		public static void WriteLogEntry( string computer, string groupname, string syncfile, string info )
		{
			LOG_NAME = string.Format(LOG_NAME_FORMAT, DateTime.UtcNow.ToString("yyyyMMdd"));
			TextWriter	writer = null;
			if( !File.Exists( LOG_NAME ) )
			{
				writer = new StreamWriter( LOG_NAME );
				writer.WriteLine( "DateTime,Syncronization File,GroupName,ComputerName,Reason" );
			}
			else
			{
				writer = new StreamWriter( LOG_NAME, true );
			}
			writer.WriteLine( string.Format( "{0},{1},{2},{3},{4}", DateTime.UtcNow.ToShortDateString() + " " + DateTime.UtcNow.ToShortTimeString(), syncfile, groupname, computer, info ) );
			writer.Close();

			try
			{
				m_syncLog += string.Format( "{0},{1},{2},{3}\n",
					DateTime.UtcNow.ToShortDateString() + " " + DateTime.UtcNow.ToShortTimeString(), groupname, computer, info );
			}
			catch( Exception ex )
			{
				LANDETROLog.LogException( ex );
			}
		}

		/// <summary>
		/// Disables events before unhooking and disposing each watcher, then empties the list so a
		/// later StartWatch creates watchers again for every eligible file.
		/// </summary>
		public static void StopWatch()
		{
			lock( typeof( ComputerSync ) )
			{
				foreach( WatchInfo wi in m_watchers )
				{
					wi.Watcher.EnableRaisingEvents = false;
					wi.Watcher.Changed -= new FileSystemEventHandler(OnChanged);
					wi.Watcher.Dispose();
				}
				m_watchers.Clear();
			}
		}
	}
}
