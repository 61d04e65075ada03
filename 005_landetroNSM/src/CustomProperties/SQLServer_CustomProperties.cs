using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;

namespace landetro.NSM.CustomProperties
{
	/// <summary>
	/// Settings of MISC.SQLServer: the database to open on the computer and the statement whose
	/// result must (or must not) contain SQLResult.
	/// </summary>
	[Serializable]
	[CT("SQL Server")]
	[DataContract]
	public class SQLServer_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		public String SqlInstance
		{
			get { return GetProperty<String>(() => SqlInstance); }
			set { SetProperty<String>(() => SqlInstance, value); }
		}

		[DataMember]
		[NotNullOrWhiteSpace]
		public String DatabaseName
		{
			get { return GetProperty<String>(() => DatabaseName); }
			set { SetProperty<String>(() => DatabaseName, value); }
		}

		[DataMember]
		[DefaultValue(true)]
		public Boolean CheckOnlyOpenConnection
		{
			get { return GetProperty<Boolean>(() => CheckOnlyOpenConnection); }
			set { SetProperty<Boolean>(() => CheckOnlyOpenConnection, value); }
		}

		[DataMember]
		public String SQLStatement
		{
			get { return GetProperty<String>(() => SQLStatement); }
			set { SetProperty<String>(() => SQLStatement, value); }
		}

		[DataMember]
		public String SQLResult
		{
			get { return GetProperty<String>(() => SQLResult); }
			set { SetProperty<String>(() => SQLResult, value); }
		}

		[DataMember]
		public SQLCheckTypes SQLCheckType
		{
			get { return GetProperty<SQLCheckTypes>(() => SQLCheckType); }
			set { SetProperty<SQLCheckTypes>(() => SQLCheckType, value); }
		}
	}
}
