using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSAuthentication.NSGroups
{
	public static class O_Groups
	{
		private const string OBJECT_ID			= @"ESM Settings.Authentication.Groups";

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
