/*
 * Stores per-service runtime state in the shared settings tree under the "ESM Service
 * State.ServiceStateVars" path. It creates path objects on first use and seeds missing values with
 * DateTime.MinValue. Last audit times are kept per Guid on a "LastAuditTime" child, and the last
 * digest date sits on the ServiceStateVars object itself.
 */
using System;


using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;

namespace renrorel.ServiceState
{
	public static class ServiceStateVars
	{

		/// <summary>
		/// Returns DateTime.MinValue for an id seen for the first time and stores that value, so
		/// reading also creates the entry.
		/// </summary>
		public static DateTime GetLastAuditTime(Guid id)
		{
			DateTime retVal = DateTime.MinValue;

			try
			{
                DObj sv = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State" + "." +
                                                                         "ServiceStateVars" + "." +
                                                                         "LastAuditTime");
                
                if (false == sv.Vals.ContainsKey(id.ToString()))
				{
					sv.Vals[id.ToString()] = retVal;
				}
				else
				{
					retVal = (DateTime)sv.Vals[id.ToString()];
				}

			}
			catch (Exception ex)
			{
				LANDETROLog.LogException( ex);
			}

			return retVal;

		}

		/// <summary>
		/// Overwrites the time stored for this id, or adds it when absent.
		/// </summary>
		public static void SetLastAuditTime(Guid id, DateTime time)
		{
			try
			{
                DObj sv = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State" + "." +
                                                                         "ServiceStateVars" + "." +
                                                                         "LastAuditTime");
                
				sv.Vals[id.ToString()] = time;

			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}

		}

		public static DateTime LastDigestDate
		{
			get
			{
				try
				{
                    DObj sv = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State" + "." +
                                                                             "ServiceStateVars");

					// The first read seeds DateTime.MinValue, so the cast that follows has a
					// DateTime to unbox.
					if (false == sv.Vals.ContainsKey("LastDigestDate"))
					{
						sv["LastDigestDate"] = DateTime.MinValue;
					}
					return (DateTime)sv["LastDigestDate"];

				}
				catch (Exception ex)
				{
					LANDETROLog.LogException(ex);
				}
				return DateTime.MinValue;
			}

			set
			{
				try
				{
                    DObj sv = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State" + "." +
                                                                             "ServiceStateVars");
					sv["LastDigestDate"] = value;

				}
				catch (Exception ex)
				{
					LANDETROLog.LogException(ex);
				}


			}

		}

	}
}
