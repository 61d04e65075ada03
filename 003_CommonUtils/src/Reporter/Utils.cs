/*
 * Supplies the column catalogue for reports, read from the events table of the main database and
 * cached in static fields on first use. SourceColumns merges the standard database columns with
 * the names from the field mappings into one list without duplicate names, and GetItemImageIndex
 * picks an icon per column type. The caches are never refreshed on their own: DBColumnNames and
 * DBColumns reload only after being set to null, and SourceColumns has no setter at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renrorel.DataStructure;
using renrorel.Reporting;
using renrorel.FilteringConfig;
using renrorel.DbStructure;
using System.Windows.Forms;
using System.Data.SqlClient;
using renrorel;
using System.Resources;
using DLib.v2;
using System.Data;

namespace CommonUtils.Reporter
{
	/*
     * General class, containing various utility named functions.
     * */
	public class Utils
	{
        public static List<renrorel.Reporting.ReportColumn> CopiedColumns;
        public static List<renrorel.FilteringConfig.FilterLine> CopiedRestrictions;

        /// <summary>
        /// Asks DLibAPI for the main database on every access; nothing is cached here.
        /// </summary>
        public static DLib.v2.DBase ReportDB { get { return DLib.v2.DLibAPI.GetMainDBase(); } }

        private static List<string> dbColumnNames = null;
        /// <summary>
        /// holder for column names
        /// </summary>
        public static List<string> DBColumnNames
        {
            get
            {
                // Loaded on first read from every column of the events table; assigning null makes
                // the next read load again.
                if (dbColumnNames == null)
                {
                    DTable table = Utils.ReportDB.GetTable("events");
                    dbColumnNames = table.Info.Columns.Select(c => c.Name).ToList();
                }
                return dbColumnNames;
            }
            set
            {
                dbColumnNames = value;
            }
        }

        private static List<DColInfo> dbColumns = null;
        /// <summary>
        /// holder for column infos
        /// </summary>
        public static List<DColInfo> DBColumns
        {
            get
            {
                if (dbColumns == null)
                {
                    DTable table = Utils.ReportDB.GetTable("events");
                    // Unlike DBColumnNames, this keeps only the StandardColumns of the events
                    // table.
                    dbColumns = table.Info.Columns.StandardColumns;
                }
                return dbColumns;
            }
            set 
            {
                dbColumns = value;
            }
        }

        private static List<ExtendedColumns> sourceColumns = null;
        public static List<ExtendedColumns> SourceColumns
        {
            get
            {
                // Built once from DBColumns and never rebuilt, so replacing DBColumns afterwards
                // does not change this list. Database columns go in first, so when a mapped name
                // equals a column name the database column and its type are kept.
                if (sourceColumns == null)
                {
                    List<DColInfo> dbCols = DBColumns;
                    Dictionary<string, string> map = FieldMappings.HashToNameMapper();

                    sourceColumns = new List<ExtendedColumns>();
                    for (int i = 0; i < dbCols.Count; i++)
                    {
                        if (IsUniqueName(sourceColumns, dbCols[i].Name) && dbCols[i].Name.Trim() != string.Empty)                 
                        { 
                            sourceColumns.Add(
                                new ExtendedColumns
                                { 
                                    Name = dbCols[i].Name, 
                                    Type = dbCols[i].Type 
                                });
                        }
                    }
                    // Mapped names carry no type information here, so each is typed as String.
                    foreach (KeyValuePair<string, string> pair in map)
                    {
                        if (IsUniqueName(sourceColumns, pair.Value) && pair.Value != string.Empty)
                        {
                            sourceColumns.Add(new ExtendedColumns
                            {
                                Name = pair.Value,                                 
                                Type = TypeCode.String
                            });
                        }
                    }
                }
                return sourceColumns;
            }
        }

        /// <summary>
        /// Linear scan with case-sensitive equality, so "Account" and "account" both count as
        /// unique, and building the whole list is quadratic in the number of columns.
        /// </summary>
        private static bool IsUniqueName(List<ExtendedColumns> sourceColumns, string name)
        {
            bool isUnique = true;
            for (int i = 0; i < sourceColumns.Count(); i++)
            { 
                if (sourceColumns[i].Name == name)
                {
                    isUnique = false;
                    break;
                }
            }
            return isUnique;
        }


        /// <summary>
        /// Only Int32 and Int64 give 2 and DateTime gives 0; every other type, other integer sizes
        /// included, gives 3, so index 1 is never returned.
        /// </summary>
        public static int GetItemImageIndex(TypeCode fieldType)
        {
            switch (fieldType)
            { 
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return 2;
                    
                case TypeCode.DateTime:
                    return 0;

                default:
                    return 3;
            }
        }
	}
}
