using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSDatabases
{
	public static class O_Databases
	{
		private const string OBJECT_ID			= @"ESM Settings.Databases";

		// Retrieve the object reference from the configuration manager
		public static DObj _DObj
		{ 
			get 
			{ 
				return renrorel.ConfigMgr.LocObj(OBJECT_ID); 
			} 
		}
	}
}
