/*
 * Maps one filter line in the rule-set tree onto typed properties: IdFilter and Index, bracket
 * counts, NotOperator, the field name with its operator and type, the extended field, display, SQL
 * and raw values, and LineLinkOperator. Like the other configuration wrappers, it fixes a dotted
 * path in the constructor. On each property access it resolves the node through ConfigMgr.LocObj,
 * writing a default into any missing key before returning the stored value.
 */
using System;

using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSProcessing.NSRuleSets
{
	public class C_FilterLine
	{
		private string OBJECT_ID;
		/// <summary>
		/// The default prefix is the rule-set branch itself. A line placed under a particular rule
		/// set or filter must be built with the two-argument constructor.
		/// </summary>
		private string PARENT_OBJECT_ID					= @"ESM Settings.Processing.Rule Sets.";

		public C_FilterLine(string objId)
		{
			this.OBJECT_ID								= PARENT_OBJECT_ID + objId;
			return;
		}
		
		/// <summary>
		/// With parentName "P" and objId "L1" the path is "P.L1". The dot is appended here, so a
		/// parentName that already ends with one produces a double dot.
		/// </summary>
		public C_FilterLine(string parentName, string objId)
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
		public int IdFilter
		{
			// IdFilter is an int, unlike the Guid GroupId on filters, and defaults to 0 when
			// absent.
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("IdFilter")))
				{
					_DObj["IdFilter"]		    = VAL;
				}

				return (_DObj["IdFilter"]);				
			}
			set
			{
				_DObj["IdFilter"]		    = value;
			}
		}

		public int Index
		{
			get
			{
				int VAL							= 0;
			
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

		/// <summary>
		/// The open and closed bracket counts are stored independently, and nothing here checks
		/// that they balance across lines.
		/// </summary>
		public int OpenBracketsCount
		{
			get
			{
				int VAL							= 0;
			
				if(!_DObj.Vals.ContainsKey("OpenBracketsCount"))
				{
					_DObj["OpenBracketsCount"]      = VAL;
				}

				return (_DObj["OpenBracketsCount"]);
			}
			set
			{
				_DObj["OpenBracketsCount"]      = value;
			}
		}

		public int ClosedBracketsCount
		{
			get
			{
				int VAL							= 0;
			
				if(!_DObj.Vals.ContainsKey("ClosedBracketsCount"))
				{
					_DObj["ClosedBracketsCount"]    = VAL;
				}

				return (_DObj["ClosedBracketsCount"]);
			}
			set
			{
				_DObj["ClosedBracketsCount"]    = value;
			}
		}

		public bool NotOperator
		{
			get					
			{
				bool VAL						    = false;
			
				if (!(_DObj.Vals.ContainsKey("NotOperator")))
				{
					_DObj["NotOperator"]		    = VAL;
				}

				return (_DObj["NotOperator"]);				
			}
			set
			{
				_DObj["NotOperator"]		    = value;
			}
		}

		public string FieldName
		{
			get
			{
				string VAL							= "";
			
				if(!_DObj.Vals.ContainsKey("FieldName"))
				{
					_DObj["FieldName"]              = VAL;
				}

				return (_DObj["FieldName"]);
			}
			set
			{
				_DObj["FieldName"]              = value;
			}
		}

		/// <summary>
		/// FieldOperator, FieldType and LineLinkOperator are stored as raw ints with default 0. No
		/// mapping to names is made here.
		/// </summary>
		public int FieldOperator
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("FieldOperator")))
				{
					_DObj["FieldOperator"]		    = VAL;
				}

				return (_DObj["FieldOperator"]);				
			}
			set
			{
				_DObj["FieldOperator"]		    = value;
			}
		}

		public int FieldType
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("FieldType")))
				{
					_DObj["FieldType"]		    = VAL;
				}

				return (_DObj["FieldType"]);				
			}
			set
			{
				_DObj["FieldType"]		    = value;
			}
		}

		/// <summary>
		/// IsExtended defaults to false. ExtendedFieldName is a separate key and is neither cleared
		/// nor checked against this flag.
		/// </summary>
		public bool IsExtended
		{
			get
			{
				bool VAL							= false;
			
				if(!_DObj.Vals.ContainsKey("IsExtended"))
				{
					_DObj["IsExtended"]             = VAL;
				}

				return (_DObj["IsExtended"]);
			}
			set
			{
				_DObj["IsExtended"]             = value;
			}
		}

		public string DisplayValue
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("DisplayValue")))
				{
					_DObj["DisplayValue"]		    = VAL;
				}

				return (_DObj["DisplayValue"]);				
			}
			set
			{
				_DObj["DisplayValue"]		    = value;
			}
		}

		public string ExtendedFieldName
		{
			get
			{
				string VAL							= "";
			
				if(!_DObj.Vals.ContainsKey("ExtendedFieldName"))
				{
					_DObj["ExtendedFieldName"]      = VAL;
				}

				return (_DObj["ExtendedFieldName"]);
			}
			set
			{
				_DObj["ExtendedFieldName"]      = value;
			}
		}

		public int LineLinkOperator
		{
			get					
			{
				int VAL						    = 0;
			
				if (!(_DObj.Vals.ContainsKey("LineLinkOperator")))
				{
					_DObj["LineLinkOperator"]		    = VAL;
				}

				return (_DObj["LineLinkOperator"]);				
			}
			set
			{
				_DObj["LineLinkOperator"]		    = value;
			}
		}

		/// <summary>
		/// SQLFieldName, FieldName and ExtendedFieldName are three independent keys, and setting
		/// one leaves the others as stored.
		/// </summary>
		public string SQLFieldName
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("SQLFieldName")))
				{
					_DObj["SQLFieldName"]		    = VAL;
				}

				return (_DObj["SQLFieldName"]);				
			}
			set
			{
				_DObj["SQLFieldName"]		    = value;
			}
		}

		public string Value
		{
			get					
			{
				string VAL						    = "";
			
				if (!(_DObj.Vals.ContainsKey("Value")))
				{
					_DObj["Value"]		    = VAL;
				}

				return (_DObj["Value"]);				
			}
			set
			{
				_DObj["Value"]		    = value;
			}
		}
	}
}
