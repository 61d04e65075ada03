using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSAuthentication.NSUsers
{
	public static class O_Users
	{
		private const string OBJECT_ID			= @"ESM Settings.Authentication.Users";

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
