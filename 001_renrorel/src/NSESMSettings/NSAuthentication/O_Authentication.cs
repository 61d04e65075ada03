using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSAuthentication
{
	public static class O_Authentication
	{
		private const string OBJECT_ID			= @"ESM Settings.Authentication";

		// Retrieve the object reference from the configuration manager
		public static DObj _DObj
		{ 
			get 
			{ 
				return renrorel.ConfigMgr.LocObj(OBJECT_ID); 
			} 
		}

		//
		// List all the properties.
		//
		// Retrieve values as required, and save them as such.
		//
		public static string EncryptedADUserName
		{
			get
			{
				string VAL							= "";
			
				if(!_DObj.Vals.ContainsKey("EncryptedUserName"))
				{
					_DObj["EncryptedUserName"]      = VAL;
				}

				return (_DObj["EncryptedUserName"]);
			}
			set
			{
				_DObj["EncryptedUserName"]      = value;
			}
		}

		public static string EncryptedADPassword
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("EncryptedPassword")))
				{
					_DObj["EncryptedPassword"]		    = VAL;
				}

				return (_DObj["EncryptedPassword"]);				
			}
			set
			{
				_DObj["EncryptedPassword"]		    = value;
			}
		}
	}
}
