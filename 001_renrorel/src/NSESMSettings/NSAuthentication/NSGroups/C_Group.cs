/*
 * Wraps one node under the groups branch of the configuration tree. The constructors build a
 * dotted object path once, and each property looks that node up again through ConfigMgr.LocObj and
 * reads or writes one named value in it. A getter that finds its key absent first stores the
 * default there, so reading a property also creates the entry.
 */
using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSAuthentication.NSGroups
{
	public class C_Group
	{
		private string OBJECT_ID;
		private string PARENT_OBJECT_ID					= @"ESM Settings.Authentication.Groups.";

		public C_Group(string objId)
		{
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}
		
		/// <summary>
		/// parentName gets a dot appended and replaces the default prefix, so ("A.B", "g1") yields
		/// path "A.B.g1". The prefix must be set before OBJECT_ID is built from it.
		/// </summary>
		public C_Group(string parentName, string objId)
		{
			this.PARENT_OBJECT_ID						= parentName + '.';
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}

		// Retrieve the object reference from the configuration manager
		public DObj _DObj
		{ 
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

		public int Rights
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("Rights")))
				{
					_DObj["Rights"]		    = VAL;
				}

				return (_DObj["Rights"]);				
			}
			set
			{
				_DObj["Rights"]		    = value;
			}
		}
	}
}
