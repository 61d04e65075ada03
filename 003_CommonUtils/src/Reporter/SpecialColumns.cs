/*
 * Gives report columns a simple name-and-type shape and exposes the display names of the special
 * report columns as static strings. Each string is read from the localized resources once, when
 * SpecialColumnItems is first touched, so it reflects the UI culture in force at that moment, and
 * later culture changes are not picked up.
 */
using System;
using System.Windows.Forms;
using renrorel.DataStructure;
using renrorel.Reporting;
using renrorel.FilteringConfig;
using renrorel.DbStructure;

namespace CommonUtils.Reporter
{
    /*
     * Is responsible for holding all the relevant information 
     * regarding special columns.
     * */
	public class ExtendedColumns
	{
        /// <summary>
        /// Column title as shown to the user; Utils.SourceColumns compares these by exact,
        /// case-sensitive equality to drop duplicates.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// TypeCode of the underlying value, which Utils.GetItemImageIndex and
        /// FiltersUtils.GetFieldType turn into an icon index and a filter field type.
        /// </summary>
        public TypeCode Type { get; set; }		
	}

    /*
     * Holds all the special items that are presented as special columns in 
     * report definition dialog. 
     * */
    public class SpecialColumnItems
    {
        /// <summary>
        /// These are public static fields rather than constants, so the type initializer fills them
        /// from the resource lookups and any code can later reassign them.
        /// </summary>
        public static string Occured = Reporter.SpecialColumnResources.Occured;
        public static string UserManagingAccounts = Reporter.SpecialColumnResources.UserManagingAccounts;
        public static string UserManagingGroups = Reporter.SpecialColumnResources.UserManagingGroups;
        public static string FullyQualifiedUserName = Reporter.SpecialColumnResources.FullyQualifiedUserName;
        public static string KeyCount = Reporter.SpecialColumnResources.KeyCount;
        public static string KeyCountPercentage = Reporter.SpecialColumnResources.KeyCountPercentage;
        public static string Operation = Reporter.SpecialColumnResources.Operation;
        public static string Description = Reporter.SpecialColumnResources.Description;
        public static string DescriptionAndEventID = Reporter.SpecialColumnResources.DescriptionAndEventID;
        public static string Account = Reporter.SpecialColumnResources.Account;
        public static string ByUser = Reporter.SpecialColumnResources.ByUser;
        public static string EventDescription = Reporter.SpecialColumnResources.EventDescription;
        public static string Uptime = Reporter.SpecialColumnResources.Uptime;
        public static string CallerUserName = Reporter.SpecialColumnResources.CallerUserName;
        public static string UserIdentification = Reporter.SpecialColumnResources.UserIdentification;
        public static string SystemTime = Reporter.SpecialColumnResources.SystemTime;
        public static string SharePointOperation = Reporter.SpecialColumnResources.SharePointOperation;
        public static string SharePointObject = Reporter.SpecialColumnResources.SharePointObject;
        public static string DistinctHour = Reporter.SpecialColumnResources.DistinctHour;
        public static string DistinctWeek = Reporter.SpecialColumnResources.DistinctWeek;
        public static string DistinctMonth = Reporter.SpecialColumnResources.DistinctMonth;
        public static string TrapData = Reporter.SpecialColumnResources.TrapData;
    }
}
