using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Xml.Serialization;

using landetro.NSM.Properties;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;
using landetro.NSM.Checks;
using renrorel;
using System.Data.SqlServerCe;
using System.Data.Common;

namespace landetro.NSM
{
	/// <summary>
	/// One dashboard bucket for a check on a computer in one hour. Event_Date and Event_Time
	/// together form the bucket key, and WriteToSQL2 matches rows on those two values plus
	/// ComputerName within a CheckId.
	/// </summary>
	[Serializable()]
	public class DashboardItem
	{
		DateTime _Event_Date;
		DateTime _Event_Time;
		DateTime _HelperDateTime;
		int _SucceedCount;
		int _FailedCount;
		string _ComputerName;
		string _CheckName;
		bool _IsLinux;
		string _CheckType;
		Guid _CheckId;

		int _Id;
		int _GeneratedEvents;

		/// <summary>
		/// Splits the current moment into two bucket fields. For example, 14:37 on some day gives
		/// Event_Date as that day at 12:00 and Event_Time as 1980-01-01 14:00. Minutes and seconds
		/// are dropped, so every item made in the same hour gets the same key and merges into one
		/// row.
		/// </summary>
		public DashboardItem() : base()
		{
			DateTime dt = DateTime.Now;
			Event_Date = new DateTime(dt.Year, dt.Month, dt.Day);
			Event_Date = Event_Date.AddHours(12);

			Event_Time = new DateTime(1980, 1, 1);
			Event_Time = Event_Time.AddHours(dt.Hour);
		}


		public DateTime Event_Date
		{
			get { return _Event_Date; }
			set { _Event_Date = value; }
		}

		public DateTime Event_Time
		{
			get { return _Event_Time; }
			set { _Event_Time = value; }
		}

		public DateTime HelperDateTime
		{
			get { return _HelperDateTime; }
			set { _HelperDateTime = value; }
		}

		public int SucceedCount
		{
			get { return _SucceedCount; }
			set { _SucceedCount = value; }
		}

		public int FailedCount
		{
			get { return _FailedCount; }
			set { _FailedCount = value; }
		}

		public string ComputerName
		{
			get { return _ComputerName; }
			set { _ComputerName = value; }
		}

		public string CheckName
		{
			get { return _CheckName; }
			set { _CheckName = value; }
		}

		public bool IsLinux
		{
			get { return _IsLinux; }
			set { _IsLinux = value; }
		}

		public string CheckType
		{
			get { return _CheckType; }
			set { _CheckType = value; }
		}

		public Guid CheckId
		{
			get { return _CheckId; }
			set { _CheckId = value; }
		}

		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		public int GeneratedEvents
		{
			get { return _GeneratedEvents; }
			set { _GeneratedEvents = value; }
		}
	}

	/// <summary>
	/// Base for the singletons that own threads. Explicit Dispose runs CleanUp once, while the
	/// finalizer path skips it. Both paths raise Disposed.
	/// </summary>
	public abstract class Disposable : IDisposable {
		[NonSerialized()]
		private EventHandler _disposedHandler = null;

		/// <summary>
		/// Custom accessors store the handlers in a non-serialized field, so subscribers are not
		/// carried along when a derived object is serialized.
		/// </summary>
		public event EventHandler Disposed
		{
			add { this._disposedHandler = (EventHandler)System.Delegate.Combine(this._disposedHandler, value); }
			remove { this._disposedHandler = (EventHandler)System.Delegate.Remove(this._disposedHandler, value); }
		}

		/// <summary>
		/// Calls each subscriber separately and logs its exception, so one failing handler does not
		/// stop the others or escape from Dispose or the finalizer.
		/// </summary>
		private void OnDisposed()
		{
			if (this._disposedHandler != null) {
				foreach (Delegate d in this._disposedHandler.GetInvocationList()) {
					try {
						EventHandler handler = d as EventHandler;
						handler(this, EventArgs.Empty);
					} catch (Exception ex) {
						NSMLog.LogException(ex);
					}
				}
			}
		}

		[NonSerialized()]
		private bool _disposed = false;

		~Disposable()
		{
			try {
				Dispose(false);
			} catch (Exception ex) {
				NSMLog.LogException(ex);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// CleanUp runs only on the first explicit Dispose. A finalizer call passes false and never
		/// touches other managed objects. Each call still marks the object disposed and raises
		/// Disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_disposed) {
				if (disposing) {
					try {
						CleanUp();
					} catch (Exception ex) {
						NSMLog.LogException(ex);
					}
				}
			}

			_disposed = true;
			OnDisposed();
		}

		protected abstract void CleanUp();
	}

	public class DashboardCollector : Disposable
	{
		/// <summary>
		/// Created on first use of the class. Because the constructor starts the flush thread, the
		/// first reference to Instance begins the fifteen-second cycle.
		/// </summary>
		public static readonly DashboardCollector Instance = new DashboardCollector();

		/// <summary>
		/// Shared between producers and the flush thread. Every access locks the list itself.
		/// </summary>
		readonly List<DashboardItem> buffer = new List<DashboardItem>();
		Thread thread;

		DashboardCollector()
		{
			NSMLog.LogInfo("DashboardCollector:.ctor");

			ThreadStart ts = ThreadMethod;
			thread = new Thread(ts) { IsBackground = true };
			thread.Start();
		}

		/// <summary>
		/// Every fifteen seconds, copies and clears the buffer under the lock, then writes outside
		/// it. AddToBuffer callers are therefore never blocked by the database write. Items that
		/// arrive during a write wait for the next cycle. An abort from CleanUp ends the loop,
		/// because ThreadAbortException is raised again at the end of its catch block.
		/// </summary>
		void ThreadMethod()
		{
			NSMLog.LogInfo("DashboardCollector:.thread started");

			while (true) {
				Thread.Sleep(15 * 1000);

				try {
					DashboardItem[] array;
					lock (buffer) {
						//store a copy of all buffered items
						array = buffer.ToArray();
						//remove buffer content
						buffer.Clear();
					}
					WriteToSQL2(array);
				} catch (ThreadInterruptedException) {
					//just quit
				} catch (ThreadAbortException) {
					//just quit
				} catch (Exception ex) {
					NSMLog.LogException(ex);
				}
			}
		}

		public void AddToBuffer(DashboardItem item)
		{
			lock (buffer) {
				buffer.Add(item);
			}
		}

		/// <summary>
		/// Loads the whole cache_nsm table and indexes its rows by CheckId. Each item is then added
		/// onto the row with the same Event_Date, Event_Time and ComputerName, or becomes a new
		/// row. New rows are also added to the index, so two items in one batch with the same key
		/// end up as one row. Say a row holds 3 succeeded and an item brings 2: the row becomes 5.
		/// On any exception the batch is logged and dropped, since the buffer was already cleared.
		/// </summary>
		void WriteToSQL2(DashboardItem[] items)
		{
			if (items == null)
				return;
			if (items.Length == 0)
				return;

			try {
				using (SqlCeConnection conn = new SqlCeConnection(Config.DashboardCacheNSMConnectionString)) {
					conn.Open();
					// The fill, the merge and the update all happen on one connection under a
					// serializable transaction, so a batch is committed whole or not at all.
					using (SqlCeTransaction trans = conn.BeginTransaction(IsolationLevel.Serializable)) {
						using (SqlCeDataAdapter adapter = new SqlCeDataAdapter("select * from cache_nsm", conn)) {
							DataTable dt = new DataTable();
							// The command builder derives the INSERT and UPDATE statements from
							// the select. Both get the transaction just before Update, because
							// SqlCe commands must be enlisted in the open transaction.
							SqlCeCommandBuilder builder = new SqlCeCommandBuilder(adapter);
							adapter.InsertCommand = builder.GetInsertCommand();
							adapter.UpdateCommand = builder.GetUpdateCommand();
							adapter.Fill(dt);

							Dictionary<Guid, List<DataRow>> checkDictionary = new Dictionary<Guid, List<DataRow>>();
							foreach (DataRow row in dt.Rows) {
								Guid checkGuid = (Guid)row["CheckId"];
								List<DataRow> checksList;
								if (!checkDictionary.TryGetValue(checkGuid, out checksList)) {
									checksList = new List<DataRow>();
									checkDictionary[checkGuid] = checksList;
								}
								checksList.Add(row);
							}

							foreach (DashboardItem item in items) {
								DataRow row = null;
								List<DataRow> checksList;
								if (!checkDictionary.TryGetValue(item.CheckId, out checksList)) {
									checksList = new List<DataRow>();
									checkDictionary[item.CheckId] = checksList;
								} else {
									foreach (DataRow checkRow in checksList) {
										if ((DateTime)checkRow["Event_Date"] == item.Event_Date &&
											(DateTime)checkRow["Event_Time"] == item.Event_Time &&
											(string)checkRow["ComputerName"] == item.ComputerName) {
											row = checkRow;
											break;
										}
									}
								}

								// A matched row keeps its key, IsLinux and CheckType. Only the
								// name is refreshed, and the three counters are summed.
								if (null != row) {
									row["CheckName"] = item.CheckName;
									row["SucceedCount"] = (int)row["SucceedCount"] + item.SucceedCount;
									row["FailedCount"] = (int)row["FailedCount"] + item.FailedCount;
									row["GeneratedEvents"] = (int)row["GeneratedEvents"] + item.GeneratedEvents;
								} else {
									row = dt.NewRow();
									row["Event_Date"] = item.Event_Date;
									row["Event_Time"] = item.Event_Time;
									row["SucceedCount"] = item.SucceedCount;
									row["FailedCount"] = item.FailedCount;
									row["ComputerName"] = item.ComputerName;
									row["CheckName"] = item.CheckName;
									row["IsLinux"] = item.IsLinux;
									row["CheckType"] = item.CheckType;
									row["CheckId"] = item.CheckId;
									row["GeneratedEvents"] = item.GeneratedEvents;

									dt.Rows.Add(row);
									checksList.Add(row);
								}
							}

							adapter.InsertCommand.Transaction = trans;
							adapter.UpdateCommand.Transaction = trans;
							// Sends one INSERT per added row and one UPDATE per modified row.
							// Untouched rows produce no statement.
							adapter.Update(dt);
						}
						trans.Commit(CommitMode.Immediate);
					}
					conn.Close();
				}
			} catch (Exception ex) {
				LANDETROLog.LogError("Exception when writing to ESM cache - Type: {0}, Message: {1}, Inner exception: {2}",
					ex.GetType(),
					ex.Message,
					ex.InnerException != null ? ex.InnerException.Message : "");
			}
		}

		/// <summary>
		/// Load test. It builds one template item per check in the properties tree, makes 10001
		/// random copies spread over dates, hours and ten computer names, then times one
		/// WriteToSQL2 call and traces the seconds taken.
		/// </summary>
		public void Test()
		{
			List<DashboardItem> checks = new List<DashboardItem>();
			//all checks
			Action<landetro.NSM.Properties.AllProperties> recursiveCallback = null;
			recursiveCallback = item =>
			{
				// Only check nodes become templates. Any other node is recursed into, so checks
				// nested under folders at any depth are included.
				if (item is landetro.NSM.Interfaces.ICheckAllProperties) {
					DashboardItem dbi = new DashboardItem() {
						CheckId = item.Id,
						CheckName = item.GeneralPropeties.Name
					};

					Type itemType = item.CustomPropertiesObject.GetType();
					CTAttribute ctAttr = itemType.FindFirstAttribute<CTAttribute>(true);
					dbi.CheckType = ctAttr.Description;
					dbi.IsLinux = itemType.FindFirstAttribute<LinuxAttribute>(true) != null;
					dbi.GeneratedEvents = 1;
					checks.Add(dbi);
				} else {
					foreach (landetro.NSM.Properties.AllProperties prop in item.Children)
						recursiveCallback(prop);
				}
			};

			foreach (AllProperties root in PropertiesRoot.ServiceInstance.Children)
				recursiveCallback(root);
			//insert random elements

			var list = new List<DashboardItem>();
			for (int i = 0; i <= 10000; ++i) {
				int checkId = Utils.RandomNumber(0, checks.Count - 1);
				DashboardItem el = checks[checkId].Clone();
				DateTime cdt = DateTime.UtcNow;
				// The day is capped at 28, so the date is valid in every month.
				el.Event_Date = new DateTime(cdt.Year, Utils.RandomNumber(1, 12), Utils.RandomNumber(1, 28));
				el.Event_Date = el.Event_Date.AddHours(12);

				el.Event_Time = new DateTime(1980, 1, 1);
				el.Event_Time = el.Event_Time.AddHours(Utils.RandomNumber(0, 11));

				el.ComputerName = "Computer" + Utils.RandomNumber(1, 10);
				if (Utils.RandomNumber(1, 100) < 50)
					el.FailedCount = Utils.RandomNumber(1, 10);
				else
					el.SucceedCount = Utils.RandomNumber(1, 10);

				list.Add(el);
			}

			DateTime dt3 = DateTime.UtcNow;
			WriteToSQL2(list.ToArray());

			DateTime dt4 = DateTime.UtcNow;
			TimeSpan span = (dt4 - dt3);
			Trace.WriteLine(span.TotalSeconds);
		}

		/// <summary>
		/// Aborts the flush thread. Items still in the buffer are not written.
		/// </summary>
		protected override void CleanUp()
		{
			try {
				NSMLog.LogInfo("DashboardCollector:CleanUp");

				if (thread != null)
					thread.Abort();
				thread = null;
			} catch (Exception ex) {
				NSMLog.LogException(ex);
			}
		}
	}

	public class CheckScheduler : Disposable
	{
		/// <summary>
		/// Built without starting any threads. Nothing runs until Start is called.
		/// </summary>
		public static readonly CheckScheduler Instance = new CheckScheduler();

		/// <summary>
		/// Worker thread count. Start uses at least one worker even if this is set to 0.
		/// </summary>
		public const uint CHECK_THREADS = 1;

		readonly object SyncRoot = new object();
		/// <summary>
		/// One check scheduled on one computer. Check holds a detached clone of the check's
		/// properties, so later edits to the tree do not change an item that is already queued.
		/// </summary>
		class ListItem
		{
			public Guid CheckId { get; set; }
			public ICheckAllProperties Check { get; set; }
			public Guid ComputerId { get; set; }

			public long WaitInSeconds { get; private set; }

			ScheduleScanning _currentSchedule;
			public ScheduleScanning currentSchedule
			{
				private get { return _currentSchedule; }
				// Turns the schedule into seconds each time it is assigned. For example, an
				// interval of 5 with Minutes gives 5 × 60 = 300. Any unit not listed in the switch
				// uses a multiplier of 1. A null schedule gives long.MaxValue, so the item runs
				// only once, when it has no recorded last run.
				set
				{
					_currentSchedule = value;

					WaitInSeconds = long.MaxValue;
					if (_currentSchedule != null) {
						long multiplier = 1;
						switch (currentSchedule.ScheduleEvery) {
							case ScheduleEvery.Minutes:
								multiplier = 60;
								break;
							case ScheduleEvery.Hours:
								multiplier = 3600;
								break;
							case ScheduleEvery.Days:
								multiplier = 86400;
								break;
						}

						long secs = (currentSchedule.SheduleInterval) * multiplier;
						WaitInSeconds = secs;
					}
				}
			}

			/// <summary>
			/// Key shared by runningList and lastRunList. It stays the same across new ListItem
			/// instances for the same check and computer.
			/// </summary>
			public string GetIdKey()
			{
				return CheckId.ToString() + ":" + ComputerId.ToString();
			}
		}

		readonly List<ListItem> todoList = new List<ListItem>();
		readonly List<Thread> threadList = new List<Thread>();
		readonly Dictionary<string, DateTime> lastRunList = new Dictionary<string, DateTime>();
		readonly Dictionary<string, DateTime> runningList = new Dictionary<string, DateTime>();

		Thread mainThread;

		CheckScheduler()
		{
		}

		/// <summary>
		/// Calls Stop first, so a second Start replaces the earlier threads instead of adding more.
		/// The workers start before the main thread that fills their list.
		/// </summary>
		public void Start()
		{
			Stop();

			ThreadStart ts = mainMethod;
			mainThread = new Thread(ts) { Name = "CheckScheduler - Main Thread" };
			mainThread.IsBackground = true;

			uint threadCnt = Math.Max(CHECK_THREADS, 1);
			for (int i = 0; i < threadCnt; i++) {
				Thread th =
					new Thread(new ThreadStart(RunCheckMethod))
					{
						IsBackground = true,
						Name = "CheckScheduler - " + (i + 1).ToString(CultureInfo.InvariantCulture)
					};
				threadList.Add(th);

				th.Start();
			}

			mainThread.Start();
		}


		/// <summary>
		/// Every 250 ms, rescans the whole tree from each root. The root's cloned schedule and
		/// targets serve as the parent settings for its children. The sleep is in finally, so the
		/// rescan keeps its pace after an exception too.
		/// </summary>
		void mainMethod()
		{
			while (true) {
				try {
					foreach (AllProperties prop1 in PropertiesRoot.ServiceInstance.Children) {
						//copy in different thread in case the object is writing to the db
						ScheduleScanning schedule = prop1.ScheduleScaning.Clone();
						TargetComputers target = prop1.TargetComputers.Clone();
						ReadChildAndAddToList(schedule, target, prop1);
					}
				} catch (ThreadAbortException) {
					//just close
				} catch (ThreadInterruptedException) {
					//just close
				} catch (Exception ex) {
					NSMLog.LogException(ex);
				} finally {
					Thread.Sleep(250);
				}
			}
		}

		/// <summary>
		/// look at all children and see what needs to be run
		/// </summary>
		/// <param name="parentSchedule"></param>
		/// <param name="partentComputers"></param>
		/// <param name="parent"></param>
		void ReadChildAndAddToList(
			ScheduleScanning parentSchedule,
			TargetComputers partentComputers,
			AllProperties parent)
		{
			// Disabled folders are skipped together with everything under them.
			foreach (var child in parent.Children) {
				if (!child.GeneralPropeties.Enable) {
					//the check/folder is not enabled
					continue;
				}

				//is inherit from parent
				ScheduleScanning tempScheduleScanning = child.ScheduleScaning.Clone();
				TargetComputers tempTargetComputer = child.TargetComputers.Clone();
				// The effective settings pass down the recursion. A child that inherits takes
				// whatever its parent resolved, which may itself come from further up.
				if (tempScheduleScanning.InheritFromParent) {
					tempScheduleScanning = parentSchedule;
				}

				if (tempTargetComputer.InheritFromParent) {
					tempTargetComputer = partentComputers;
				}

				var folderChild = child as FolderAllProperties;
				if (folderChild != null) {
					ReadChildAndAddToList(tempScheduleScanning, tempTargetComputer, child);
				} else {

					Ex.TraceWnd("-> RCAATL: Check {0}", child.GeneralPropeties.Name);
					var idList = ComputersManagerWrapper.GetVerifiedList(tempTargetComputer.SelectedList.ToArray());
					// A check type with this attribute ignores its target list and runs only on
					// the default computer. If there is no default computer, the list stays empty
					// and the check is skipped.
					if (folderChild == null && (child.GetType().FindFirstAttribute<NoComputersPropertiesAttribute>(true) != null)) {
						idList.Clear();
						Guid defaultComputerId = ComputersManagerWrapper.GetDefaultComputerId();
						if (defaultComputerId != ComputersManagerWrapper.DEFAULT_COMPUTER_ID_NOT_FOUND) {
							LANDETROLog.LogInfo("Add localhost id: {0}", defaultComputerId.ToString());
							idList.Add(defaultComputerId);
						}
					}

					if (idList.Count == 0) {
						NSMLog.LogWarning("Computer list is empty! check {0} {1}", child.GeneralPropeties.Name, child.Id);
						Ex.TraceWnd("-> RCAATL: Check {0} am iesit computer list == 0", child.GeneralPropeties.Name);
						continue;
					}

					ICheckAllProperties check = child.GetDetachedClone() as ICheckAllProperties;
					foreach (Guid computerId in idList) {
						renrorel.ComputersSettings.ComputerInfo compInfo = ComputersManagerWrapper.GetComputerById(computerId);
						if (compInfo == null) {
							NSMLog.LogError("Computer not found: {0}", computerId.ToString());
							continue;
						}
						if (!compInfo.Enabled) {
							NSMLog.LogWarning("Computer is not enabled: {0}, {1}", compInfo.Name, computerId.ToString());
							continue;
						}
						// A computer with monitoring turned off is skipped only when its group
						// also has monitoring off. If there is no group, the computer is kept.
						if (!compInfo.EnableMonitoring) {
							renrorel.ComputersSettings.ComputerGroupInfo groupInfo = ComputersManagerWrapper.GetGroup(compInfo);
							if (groupInfo != null && !groupInfo.EnableMonitoring) {
								NSMLog.LogWarning("Computer is not enabled monitoring: {0}, {1}", compInfo.Name, computerId.ToString());
								continue;
							}
						}


						lock (SyncRoot) {
							ListItem li = todoList.FirstOrDefault(item => item.CheckId == child.Id && item.ComputerId == computerId);
							if (li == null) {
								li = new ListItem
								{
									CheckId = child.Id,
									Check = check,
									ComputerId = computerId
								};
								LANDETROLog.LogInfo("Adding list item: {0}, {1}", li.CheckId, li.ComputerId);

								//if the li is added to the list, then it will run soon
								todoList.Add(li);
								LANDETROLog.LogInfo("{0} List items", todoList.Count);
							}

							li.currentSchedule = tempScheduleScanning;
						}
					}
				}
			}
		}

		void RunCheckMethod()
		{
			while (true) {
				try {
					ListItem curListItem = null;
					lock (SyncRoot) {
						foreach (ListItem item in todoList) {
							//check if it is already running
							string idKey = item.GetIdKey();
							if (runningList.ContainsKey(idKey))
								continue;

							Guid computerId = item.ComputerId;
							var cInfo = ComputersManagerWrapper.GetComputerById(computerId);
							if (cInfo == null)
								continue;

							var gInfo = ComputersManagerWrapper.GetGroupById(cInfo.GroupId);
							if (gInfo == null)
								continue;

							if (!gInfo.Enabled)
								continue;

							if (!cInfo.Enabled)
								continue;

							// With InheritMonitoring set, only the group's flag counts. Otherwise,
							// only the computer's own flag counts.
							if (cInfo.InheritMonitoring) {
								if (!gInfo.EnableMonitoring)
									continue;
							} else {
								if (!cInfo.EnableMonitoring)
									continue;
							}

							DateTime lastRun = DateTime.MinValue;
							if (lastRunList.ContainsKey(idKey))
								lastRun = lastRunList[idKey];

							// Math.Abs keeps the elapsed time positive if the clock moves back.
							// The conversion truncates, so with a 300-second interval the item is
							// due once secs reaches 301.
							TimeSpan span = DateTime.Now - lastRun;
							long secs = (long)Math.Abs(span.TotalSeconds);

							if (lastRun == DateTime.MinValue || secs > item.WaitInSeconds) {
								//should run now
								curListItem = item;
								break;
							}
						}

						// No item is due. The loop sleeps 250 ms in the outer finally and scans
						// again.
						if (curListItem == null)
							continue;

						todoList.Remove(curListItem);
					}


					// Marks the key as running, so no other worker takes a re-added copy of the
					// same pair while this run is still going.
					try {
						lock (SyncRoot) {
							//add it to the processing list
							runningList[curListItem.GetIdKey()] = DateTime.Now;
						}

						Check ch = curListItem.Check.CreateCheck(curListItem.ComputerId);
						ch.Run();
					} catch (Exception ex) {
						NSMLog.LogException(ex);
					} finally {
						// Always clears the running mark and records the completion time, even
						// when the check throws. The next interval is therefore measured from when
						// the run ended.
						lock (SyncRoot) {
							string idKey = curListItem.GetIdKey();
							if (runningList.ContainsKey(idKey))
								runningList.Remove(idKey);
							lastRunList[idKey] = DateTime.Now;
						}
					}
				} catch (ThreadAbortException) {
					//just close
					break;
				} catch (ThreadInterruptedException) {
					//just close
					break;
				} catch (Exception ex) {
					NSMLog.LogException(ex);
				} finally {
					Thread.Sleep(250);
				}
			}
		}

		/// <summary>
		/// Aborts the main thread and every worker. The list is copied and cleared first, so a
		/// later Start begins with an empty worker list. The shared lists are left as they are.
		/// </summary>
		public void Stop()
		{
			if (mainThread != null) {
				try {
					mainThread.Abort();
					mainThread = null;
				} catch (Exception ex) {
					NSMLog.LogException(ex);
				}
			}

			Thread[] thList = threadList.ToArray();
			threadList.Clear();
			foreach (Thread th in thList) {
				try {
					th.Abort();
				} catch (Exception ex) {
					NSMLog.LogException(ex);
				}
			}
		}

		protected override void CleanUp()
		{
			Stop();
		}
	}
}
