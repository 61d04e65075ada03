/*
 * Exposes one node under the users branch of the configuration tree as typed properties: contact
 * details, digest settings, per-channel switches for working and non-working hours, rights, group
 * ids and a password. The constructors fix a dotted path once. Every property access then resolves
 * the node again through ConfigMgr.LocObj and reads or writes one key of it. Getters seed a
 * missing key with a default before reading, so merely reading a user fills in every field that is
 * touched.
 */
using System;
using System.Collections.Generic;

using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSAuthentication.NSUsers
{
	public class C_User
	{
		private string OBJECT_ID;
		/// <summary>
		/// The field initializer runs before either constructor body, so the one-argument
		/// constructor sees this default prefix.
		/// </summary>
		private string PARENT_OBJECT_ID					= @"ESM Settings.Authentication.Users.";

		/// <summary>
		/// The path is the prefix plus objId with no separator added, so objId "u7" gives "ESM
		/// Settings.Authentication.Users.u7". A null objId concatenates as empty and leaves the
		/// path ending in a dot.
		/// </summary>
		public C_User(string objId)
		{
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}
		
		/// <summary>
		/// parentName gets a dot appended and replaces the default prefix, so ("ESM
		/// Settings.Authentication.Users", "u7") yields the same path as the one-argument form.
		/// </summary>
		public C_User(string parentName, string objId)
		{
			this.PARENT_OBJECT_ID						= parentName + '.';
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}

		// Retrieve the object reference from the configuration manager
		public DObj _DObj
		{ 
			// No reference is kept in a field: each get calls LocObj again, so every property
			// getter below performs two or three lookups rather than one.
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
				// The default is stored only when the key is missing. An existing value, even an
				// empty one, is returned unchanged.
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

		public string EmailAddress
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("EmailAddress")))
				{
					_DObj["EmailAddress"]		    = VAL;
				}

				return (_DObj["EmailAddress"]);				
			}
			set
			{
				_DObj["EmailAddress"]		    = value;
			}
		}

		public string MobileNumber
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("MobileNumber")))
				{
					_DObj["MobileNumber"]		    = VAL;
				}

				return (_DObj["MobileNumber"]);				
			}
			set
			{
				_DObj["MobileNumber"]		    = value;
			}
		}

		public bool ReceivesDailyDigests
		{
			get					
			{
				bool VAL						    = false;
			
				if (!(_DObj.Vals.ContainsKey("ReceivesDailyDigests")))
				{
					_DObj["ReceivesDailyDigests"]		= VAL;
				}

				return (_DObj["ReceivesDailyDigests"]);				
			}
			set
			{
				_DObj["ReceivesDailyDigests"]		= value;
			}
		}

		public DateTime DailyDigestSendTime
		{
			get
			{
				// DateTime.MinValue marks an unset send time and is written into the node like any
				// other default.
				DateTime VAL							= System.DateTime.MinValue;
			
				if(!_DObj.Vals.ContainsKey("DailyDigestSendTime"))
				{
					_DObj["DailyDigestSendTime"]    = VAL;
				}

				return (_DObj["DailyDigestSendTime"]);
			}
			set
			{
				_DObj["DailyDigestSendTime"]    = value;
			}
		}

		public string NetworkMessage
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("NetworkMessage")))
				{
					_DObj["NetworkMessage"]		    = VAL;
				}

				return (_DObj["NetworkMessage"]);				
			}
			set
			{
				_DObj["NetworkMessage"]		        = value;
			}
		}

		public string WorkingHours
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("WorkingHours")))
				{
					_DObj["WorkingHours"]		    = VAL;
				}

				return (_DObj["WorkingHours"]);				
			}
			set
			{
				_DObj["WorkingHours"]		    = value;
			}
		}

		/// <summary>
		/// The working-hours switches for email, net send and SMS default to true and their
		/// not-working-hours counterparts default to false. A fresh user therefore reads as enabled
		/// inside working hours and disabled outside them.
		/// </summary>
		public bool SendEmailWorkingHours
		{
			get					
			{
				bool VAL						= true;
			
				if (!(_DObj.Vals.ContainsKey("SendEmailWorkingHours")))
				{
					_DObj["SendEmailWorkingHours"]	= VAL;
				}

				return (_DObj["SendEmailWorkingHours"]);				
			}
			set
			{
				_DObj["SendEmailWorkingHours"]	= value;
			}
		}

		public bool SendEmailNotWorkingHours
		{
			get					
			{
				bool VAL						= false;
			
				if (!(_DObj.Vals.ContainsKey("SendEmailNotWorkingHours")))
				{
					_DObj["SendEmailNotWorkingHours"]	= VAL;
				}

				return (_DObj["SendEmailNotWorkingHours"]);				
			}
			set
			{
				_DObj["SendEmailNotWorkingHours"]	= value;
			}
		}

		public bool NetSendWorkingHours
		{
			get					
			{
				bool VAL						= true;
			
				if (!(_DObj.Vals.ContainsKey("NetSendWorkingHours")))
				{
					_DObj["NetSendWorkingHours"]	= VAL;
				}

				return (_DObj["NetSendWorkingHours"]);				
			}
			set
			{
				_DObj["NetSendWorkingHours"]	= value;
			}
		}

		public bool NetSendNotWorkingHours
		{
			get					
			{
				bool VAL						= false;
			
				if (!(_DObj.Vals.ContainsKey("NetSendNotWorkingHours")))
				{
					_DObj["NetSendNotWorkingHours"]	= VAL;
				}

				return (_DObj["NetSendNotWorkingHours"]);				
			}
			set
			{
				_DObj["NetSendNotWorkingHours"]	= value;
			}
		}

		public bool SendSMSWorkingHours
		{
			get					
			{
				bool VAL						= true;
			
				if (!(_DObj.Vals.ContainsKey("SendSMSWorkingHours")))
				{
					_DObj["SendSMSWorkingHours"]	= VAL;
				}

				return (_DObj["SendSMSWorkingHours"]);				
			}
			set
			{
				_DObj["SendSMSWorkingHours"]	= value;
			}
		}

		public bool SendSMSNotWorkingHours
		{
			get					
			{
				bool VAL						= false;
			
				if (!(_DObj.Vals.ContainsKey("SendSMSNotWorkingHours")))
				{
					_DObj["SendSMSNotWorkingHours"]	= VAL;
				}

				return (_DObj["SendSMSNotWorkingHours"]);				
			}
			set
			{
				_DObj["SendSMSNotWorkingHours"]	= value;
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

		public List<Guid> GroupIds
		{
			get					
			{
				// A new empty list is built on each get, but it is stored only when GroupIds is
				// absent. Otherwise the stored value is returned.
				List<Guid> VAL						= new List<Guid>();
			
				if (!(_DObj.Vals.ContainsKey("GroupIds")))
				{
					_DObj["GroupIds"]		    = VAL;
				}

				return (_DObj["GroupIds"]);				
			}
			set
			{
				_DObj["GroupIds"]		    = value;
			}
		}

		public string Password
		{
			get					
			{
				// Read and written as a plain string under the key Password, with an empty default
				// like the other text fields.
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("Password")))
				{
					_DObj["Password"]		    = VAL;
				}

				return (_DObj["Password"]);				
			}
			set
			{
				_DObj["Password"]		    = value;
			}
		}
	}
}
