/*
 * Exposes one rule under the rule-set branch of the configuration tree as typed properties: name
 * and description, enabled state, action type and profile ids, importance and priority, threshold
 * settings, a tag, W3C folders and event-log ids. The constructors fix the node's dotted path.
 * Each property access resolves the node through ConfigMgr.LocObj and, if its key is missing,
 * stores a default before returning the stored value. Reading a rule therefore also fills in
 * defaults for every field read.
 */
using System;
using System.Collections.Generic;

using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSProcessing.NSRuleSets
{
	public class C_Rule
	{
		private string OBJECT_ID;
		private string PARENT_OBJECT_ID					= @"ESM Settings.Processing.Rule Sets.";

		public C_Rule(string objId)
		{
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}
		
		/// <summary>
		/// parentName plus '.' replaces the default prefix, so ("ESM Settings.Processing.Rule
		/// Sets.S1", "R3") gives "ESM Settings.Processing.Rule Sets.S1.R3".
		/// </summary>
		public C_Rule(string parentName, string objId)
		{
			this.PARENT_OBJECT_ID						= parentName + '.';
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}

		// Retrieve the object reference from the configuration manager
		public DObj _DObj
		{ 
			// A fresh LocObj call is made on every access, and each getter below makes two or
			// three of them.
			get 
			{ 
				return renrorel.ConfigMgr.LocObj(this.OBJECT_ID); 
			} 
		}

		//
		// List all the properties.
		//
		// Retrieve values as required, and save them as such.
		//
		public int ActionType
		{
			get
			{
				int VAL							    = 0;
			
				if(!_DObj.Vals.ContainsKey("ActionType"))
				{
					_DObj["ActionType"]             = VAL;
				}

				return (_DObj["ActionType"]);
			}
			set
			{
				_DObj["ActionType"]             = value;
			}
		}

		/// <summary>
		/// ActionProfileId is a Guid defaulting to Guid.Empty. ProfileId further down is a separate
		/// int key defaulting to 0, and the two are not kept in step.
		/// </summary>
		public System.Guid ActionProfileId
		{
			get
			{
				Guid VAL							= System.Guid.Empty;
			
				if(!_DObj.Vals.ContainsKey("ActionProfileId"))
				{
					_DObj["ActionProfileId"]        = VAL;
				}

				return (_DObj["ActionProfileId"]);
			}
			set
			{
				_DObj["ActionProfileId"]        = value;
			}
		}

		public string Description
		{
			get
			{
				string VAL							= "";
			
				if(!_DObj.Vals.ContainsKey("Description"))
				{
					_DObj["Description"]            = VAL;
				}

				return (_DObj["Description"]);
			}
			set
			{
				_DObj["Description"]            = value;
			}
		}

		public bool Enabled
		{
			get
			{
				// A rule with no Enabled key reads as disabled, and that false is written back on
				// first read.
				bool VAL							= false;
			
				if(!_DObj.Vals.ContainsKey("Enabled"))
				{
					_DObj["Enabled"]                = VAL;
				}

				return (_DObj["Enabled"]);
			}
			set
			{
				_DObj["Enabled"]                = value;
			}
		}

		public bool EnableThreshold
		{
			get					
			{
				bool VAL						= false;
			
				if (!(_DObj.Vals.ContainsKey("EnableThreshold")))
				{
					_DObj["EnableThreshold"]		= VAL;
				}

				return (_DObj["EnableThreshold"]);				
			}
			set
			{
				_DObj["EnableThreshold"]		= value;
			}
		}

		public int ThresholdMode
		{
			get					
			{
				// ThresholdMode is the only setting here whose default is not zero-like: a missing
				// key is stored and returned as 1.
				int VAL						        = 1;
			
				if (!(_DObj.Vals.ContainsKey("ThresholdMode")))
				{
					_DObj["ThresholdMode"]		    = VAL;
				}

				return (_DObj["ThresholdMode"]);				
			}
			set
			{
				_DObj["ThresholdMode"]		    = value;
			}
		}

		public int Importance
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("Importance")))
				{
					_DObj["Importance"]		    = VAL;
				}

				return (_DObj["Importance"]);				
			}
			set
			{
				_DObj["Importance"]		    = value;
			}
		}

		public string Name
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("Name")))
				{
					_DObj["Name"]		    = VAL;
				}

				return (_DObj["Name"]);				
			}
			set
			{
				_DObj["Name"]		    = value;
			}
		}

		public int Priority
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("Priority")))
				{
					_DObj["Priority"]		    = VAL;
				}

				return (_DObj["Priority"]);				
			}
			set
			{
				_DObj["Priority"]		    = value;
			}
		}

		public int ProfileId
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("ProfileId")))
				{
					_DObj["ProfileId"]		    = VAL;
				}

				return (_DObj["ProfileId"]);				
			}
			set
			{
				_DObj["ProfileId"]		    = value;
			}
		}

		/// <summary>
		/// ThresholdInterval and ThresholdOccurrences default to 0 and are stored independently of
		/// EnableThreshold, so they keep their values while the threshold is off.
		/// </summary>
		public int ThresholdInterval
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("ThresholdInterval")))
				{
					_DObj["ThresholdInterval"]	= VAL;
				}

				return (_DObj["ThresholdInterval"]);				
			}
			set
			{
				_DObj["ThresholdInterval"]	= value;
			}
		}

		public int ThresholdOccurrences
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("ThresholdOccurrences")))
				{
					_DObj["ThresholdOccurrences"]	= VAL;
				}

				return (_DObj["ThresholdOccurrences"]);				
			}
			set
			{
				_DObj["ThresholdOccurrences"]	= value;
			}
		}

		/// <summary>
		/// Type and ActionType are distinct int keys, both defaulting to 0.
		/// </summary>
		public int Type
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("Type")))
				{
					_DObj["Type"]		    = VAL;
				}

				return (_DObj["Type"]);				
			}
			set
			{
				_DObj["Type"]		    = value;
			}
		}

		public int NormalOperationalTime
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("NormalOperationalTime")))
				{
					_DObj["NormalOperationalTime"]	        = VAL;
				}

				return (_DObj["NormalOperationalTime"]);				
			}
			set
			{
				_DObj["NormalOperationalTime"]	        = value;
			}
		}

        public string Tag
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("Tag")))
				{
					_DObj["Tag"]		    = VAL;
				}

				return (_DObj["Tag"]);				
			}
			set
			{
				_DObj["Tag"]		    = value;
			}
		}
        public List<string> W3CFolders
		{
			get					
			{
				// An empty list is created on each get but stored only when W3CFolders is absent.
				// Otherwise the stored list is returned.
				List<string> VAL						    = new List<string>();
			
				if (!(_DObj.Vals.ContainsKey("W3CFolders")))
				{
					_DObj["W3CFolders"]		    = VAL;
				}

				return (_DObj["W3CFolders"]);				
			}
			set
			{
				_DObj["W3CFolders"]		    = value;
			}
		}

        /// <summary>
        /// The property name differs from its key: EventLogsIds reads and writes the key
        /// "EventLogs", so code using the raw node must use that key.
        /// </summary>
        public List<System.Guid> EventLogsIds
		{
			get					
			{
				List<System.Guid> VAL				= new List<System.Guid>();
			
				if (!(_DObj.Vals.ContainsKey("EventLogs")))
				{
					_DObj["EventLogs"]		= VAL;
				}

				return (_DObj["EventLogs"]);				
			}
			set
			{
				_DObj["EventLogs"]		= value;
			}
		}
	}
}
