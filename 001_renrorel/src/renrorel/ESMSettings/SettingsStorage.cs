/*
 * Keeps the top-level settings objects listed in settingsIni.xml inside one folder, and loads each
 * one the first time it is needed. The constructor reads the index file and records a DObjInfo or
 * DObjFolderInfo for each listed object, without loading any object yet. The lookup methods load
 * an object on first touch, then search it; dotted names such as "A.B.C" pick the top-level object
 * by their first segment. Load, save, change tracking and modification time all iterate over the
 * same dictionary of object infos.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using NSESMSettings;
using renrorel.ESMSettings.Data;

namespace renrorel.ESMSettings
{
	public class SettingsStorage
	{
        private const string File_SettingsIni               = "settingsIni.xml";

		/// <summary>
		/// Base folder; both the index file and every object path are built as this folder, a
		/// backslash, then a name.
		/// </summary>
		private string m_folder;
		/// <summary>
		/// Top-level object infos keyed by ObjectName, filled by InitObjectInfos.
		/// </summary>
		private Dictionary<string, DObjInfo> m_objectInfos;

		/// <summary>
		/// A failure while reading the index is logged, not thrown, so the storage can exist with
		/// few or no objects.
		/// </summary>
		public SettingsStorage(string folder)
		{
			try
			{
				m_folder = folder;

				m_objectInfos       = new Dictionary<string, DObjInfo>();

				InitObjectInfos();
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			
			}
		}

	


		#region implementation

		public void AdjustObjectsAfterMerge()
		{
			foreach (DObjInfo objectInfo in m_objectInfos.Values)
			{
				objectInfo.AdjustObjectsAfterMerge();
			}

		}

		/// <summary>
		/// Any child element named "object" gives a plain DObjInfo and every other element gives a
		/// DObjFolderInfo; each needs "name" and "full_access" children. An error part-way keeps
		/// the entries read before it.
		/// </summary>
		public void InitObjectInfos()
		{
			try
			{
				LANDETROLog.LogInfo("Initializing object infos.");

				string file = m_folder + "\\" + File_SettingsIni;

				XmlDocument doc = new XmlDocument();
				doc.Load(file);

				DObjInfo info;

				foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				{
					if (node.Name == "object")
					{
						info =  new DObjInfo(m_folder + "\\" + node.SelectSingleNode("name").InnerText);
					}
					else
					{
						info = new DObjFolderInfo(m_folder + "\\" + node.SelectSingleNode("name").InnerText);
					}

                    LANDETROLog.LogInfo("Details for object '{0}'.", info.ObjectName);
                    LANDETROLog.LogInfo("Full access modules list is: '{0}'", node.SelectSingleNode("full_access").InnerText);
                    info.FullAccessProcesses = Utils.StringToStringArray(node.SelectSingleNode("full_access").InnerText);
					// Entries are keyed by ObjectName, so two index entries with the same object
					// name leave only the last one.
					m_objectInfos[info.ObjectName] = info;
				}

			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);

			}

		}



		/// <summary>
		/// Loads objects that were never loaded and reloads loaded ones that are flagged as
		/// modified; the condition reduces to "not loaded or modified".
		/// </summary>
		public void LoadObjectInfos()
		{
			try
			{
				foreach (DObjInfo objectInfo in m_objectInfos.Values)
				{
					if (!objectInfo.IsLoaded || (objectInfo.IsLoaded && objectInfo.IsModified ) )
					{
						objectInfo.LoadObject();
					}
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}


		}

		/// <summary>
		/// Saves every object not marked read-only; an exception stops the loop, so later objects
		/// in the loop are not saved.
		/// </summary>
		public void SaveObjectInfos()
		{
			try
			{
				foreach (DObjInfo objectInfo in m_objectInfos.Values)
				{
					if (!objectInfo.IsReadOnly)
					{
						objectInfo.SaveObject();
					}
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}


		}


		#endregion implementation

		#region Properties

		

		/// <summary>
		/// Searches the top-level objects in dictionary order, loading any that are not yet loaded,
		/// and returns the first match or null.
		/// </summary>
		public DObj LookupObjectById(Guid objectId)
		{
			DObj retVal = null;

			try
			{


				//look in the top-level objects

				foreach (DObjInfo info in ObjectsInfo.Values)
				{
					if (!info.IsLoaded)
					{
						LANDETROLog.LogWarning("Object {0} not loaded, loading.", info.ObjectName);
						info.LoadObject();
					}

					LANDETROLog.LogInfo("Looking up object in {0}.", info.ObjectName);
					retVal = info.Object.LookupObjectById(objectId);
					if (retVal != null)
					{
						break;
					}



				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}

			return retVal;

		}

		/// <summary>
		/// The first dot-separated token picks the top-level object, and the full dotted name is
		/// then passed to that object's own lookup.
		/// </summary>
		public DObj LookupObjectByName(string objectName)
		{
			DObj retVal = null;

			try
			{
				//parse the object name
				string[] tokens = objectName.Split('.');
				retVal = LookupTLObjectByName(tokens[0]);

				if (retVal != null)
				{
					retVal = retVal.LookupObjectByName(objectName);
				}

			}
			catch (Exception ex)
			{
				LANDETROLog.LogException( ex);
			}
			return retVal;
		}

		/// <summary>
		/// Walks the dotted path from the second token on, finding or creating each level. If the
		/// top-level name is unknown, the first step dereferences null; that is logged with the
		/// name and null is returned.
		/// </summary>
		public DObj LookupOrCreateObjectByName(string objectName)
		{
			DObj retVal = null;

			try
			{
				//parse the object name
				string[] tokens = objectName.Split('.');
				retVal = LookupTLObjectByName(tokens[0]);

				for (int i = 1; i < tokens.Length; i++)
				{
					retVal = retVal.LookupOrCreateTLObjectByName(tokens[i]);
				}

			}
			catch (Exception ex)
			{
                LANDETROLog.LogException(ex);
                LANDETROLog.LogError("Object name was: {0}", objectName);
			}
			return retVal;
		}

		/// <summary>
		/// Returns a top-level object by its exact name, loading it on first access; an unknown
		/// name gives null.
		/// </summary>
		public DObj LookupTLObjectByName(string objectName)
		{
			DObj retVal = null;

			try
			{
				if (m_objectInfos.ContainsKey(objectName))
				{
					DObjInfo info = m_objectInfos[objectName];
					if (info.IsLoaded == false)
					{
						info.LoadObject();
					}

					retVal = m_objectInfos[objectName].Object;
				}
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}
			return retVal;
		}

		public Dictionary<string, DObjInfo> ObjectsInfo
		{
			get
			{
				return m_objectInfos;
			}
			set
			{
				m_objectInfos = value;
			}
		}

		/// <summary>
		/// True when any top-level object reports a change; AcceptChanges clears these same flags.
		/// </summary>
		[XmlIgnore]
		public bool IsModified
		{
			get
			{
				bool retVal = false;

				foreach (DObjInfo info in m_objectInfos.Values)
				{
					if (info.Object.IsModified)
					{
						retVal = true;
						break;
					}
				}

				return retVal;
			}

		}

		public void AcceptChanges()
		{
			foreach (DObjInfo info in m_objectInfos.Values)
			{
				info.Object.IsModified = false;
			}
		}

		public List<string> GetTopLevelObjectNames()
		{
			List<string> retVal = new List<string>();

			try
			{
				retVal.AddRange(m_objectInfos.Keys);
			}
			catch (Exception ex)
			{
				LANDETROLog.LogException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Latest modification time across all objects; DateTime.MinValue when there are none.
		/// </summary>
		public DateTime LastModTime
		{
			get
			{
				DateTime retVal = DateTime.MinValue;

				try
				{
					foreach (DObjInfo info in m_objectInfos.Values)
					{
						if (info.LastModTime > retVal)
						{
							retVal = info.LastModTime;
						}
					}
				}
				catch (Exception ex)
				{
					LANDETROLog.LogException(ex);
				}


				return retVal;
			}
		}
		#endregion Properties

	}
}
