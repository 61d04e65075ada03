/*
 * Presents one filter entry under the rule-set branch of the configuration tree as typed
 * properties: Index, GroupId, Name, Description, Color and the flags IsColor, IsRule and IsViewer.
 * The path is built once at construction. Each property resolves it afresh through
 * ConfigMgr.LocObj, seeding an absent key with its default before returning the stored value.
 */
using System;

using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSProcessing.NSRuleSets
{
	public class C_Filter
	{
		private string OBJECT_ID;
		private string PARENT_OBJECT_ID					= @"ESM Settings.Processing.Rule Sets.";

		public C_Filter(string objId)
		{
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}
		
		/// <summary>
		/// Lets a filter sit under a specific rule set: ("ESM Settings.Processing.Rule Sets.S1",
		/// "F2") gives "ESM Settings.Processing.Rule Sets.S1.F2".
		/// </summary>
		public C_Filter(string parentName, string objId)
		{
			this.PARENT_OBJECT_ID						= parentName + '.';
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}

		// Retrieve the object reference from the configuration manager
		public DObj _DObj
		{ 
			// The node is looked up on every access and never cached in a field.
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
		public int Index
		{
			get
			{
				int VAL								= 0;
			
				if(!_DObj.Vals.ContainsKey("Index"))
				{
					_DObj["Index"]                  = VAL;
				}

				return (_DObj["Index"]);
			}
			set
			{
				_DObj["Index"]                  = value;
			}
		}

		public System.Guid GroupId
		{
			get
			{
				// Guid.Empty is the stored default when GroupId is absent, so a reader cannot tell
				// an unset group from one explicitly set to Guid.Empty.
				Guid VAL							= System.Guid.Empty;
			
				if(!_DObj.Vals.ContainsKey("GroupId"))
				{
					_DObj["GroupId"]                = VAL;
				}

				return (_DObj["GroupId"]);
			}
			set
			{
				_DObj["GroupId"]                = value;
			}
		}

		public bool IsColor
		{
			get					
			{
				bool VAL						    = false;
			
				if (!(_DObj.Vals.ContainsKey("IsColor")))
				{
					_DObj["IsColor"]		    = VAL;
				}

				return (_DObj["IsColor"]);				
			}
			set
			{
				_DObj["IsColor"]		    = value;
			}
		}

		public bool IsRule
		{
			get
			{
				bool VAL							= false;
			
				if(!_DObj.Vals.ContainsKey("IsRule"))
				{
					_DObj["IsRule"]                 = VAL;
				}

				return (_DObj["IsRule"]);
			}
			set
			{
				_DObj["IsRule"]                 = value;
			}
		}

		public bool IsViewer
		{
			get
			{
				bool VAL							= false;
			
				if(!_DObj.Vals.ContainsKey("IsViewer"))
				{
					_DObj["IsViewer"]               = VAL;
				}

				return (_DObj["IsViewer"]);
			}
			set
			{
				_DObj["IsViewer"]               = value;
			}
		}

		public string Name
		{
			get
			{
				string VAL							= "";
			
				if(!_DObj.Vals.ContainsKey("Name"))
				{
					_DObj["Name"]                   = VAL;
				}

				return (_DObj["Name"]);
			}
			set
			{
				_DObj["Name"]                   = value;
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

		/// <summary>
		/// Color is kept as an int with default 0. It is a separate key from IsColor, and setting
		/// one does not change the other.
		/// </summary>
		public int Color
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("Color")))
				{
					_DObj["Color"]		    = VAL;
				}

				return (_DObj["Color"]);				
			}
			set
			{
				_DObj["Color"]		    = value;
			}
		}
	}
}
