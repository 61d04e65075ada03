/*
 * Maps filter and query definitions between the hierarchical settings store (C_Filter /
 * C_FilterLine wrappers over DObj nodes) and the plain Filter / FilterLine objects, and provides
 * read, add, update, delete and lookup helpers on top of that mapping. Each filter is a child
 * object of a container node chosen by log type, by rule or by parent Id. Its condition lines are
 * stored as sibling children keyed "__Line_<n>", which is why every container scan skips keys with
 * that prefix. Reads go FilterFromClass → GetFilterLines → FilterLineFromClass. Writes go
 * FillClassFromFilter → UpdateLines → FillClassFromFilterLine. Public methods catch and log every
 * exception and return null, an empty list, 0 or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using NSESMSettings.NSProcessing.NSRuleSets;
using renrorel.FiltersSettings;
using renrorel.FilteringConfig;
using renrorel.DbStructure;
using NSESMSettings;
using renrorel.ESMSettings;

namespace renrorel.FiltersSettings
{
    public static class FiltersSettings
    {
        /// <summary>
        /// Builds a Filter from a stored filter node and loads its lines by the node's Id. Returns
        /// null if any step throws, for example when the node has no parent.
        /// </summary>
        internal static Filter FilterFromClass(C_Filter filterClass)
        {
            Filter filter = null;
            
            try
            {
                filter = new Filter();
                filter.Color = filterClass.Color;
                filter.Description = filterClass.Description;
                filter.ParentId = filterClass._DObj.Parent.Id;
                filter.Id = filterClass._DObj.Id;
                filter.Index = filterClass.Index;
                filter.IsColor = filterClass.IsColor;
                filter.IsRule = filterClass.IsRule;
                filter.IsViewer = filterClass.IsViewer;
                filter.Name = filterClass.Name;
                // GroupId is copied only when the node holds a value under that key and the value
                // is a Guid; otherwise the Filter keeps its own default GroupId.
                if (filterClass._DObj.Vals.ContainsKey("GroupId") && filterClass._DObj["GroupId"].Value is Guid)
                {
                    filter.GroupId = filterClass.GroupId;
                }
                filter.Lines = GetFilterLines(filter.Id);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                filter = null;
            }

            return filter;
        }

        /// <summary>
        /// Writes the editable fields back to the stored node and replaces its lines. Id, ParentId
        /// and GroupId are not written here; callers that create a node set GroupId on the class
        /// themselves.
        /// </summary>
        internal static void FillClassFromFilter(C_Filter filterClass, Filter filter)
        {
            try
            {
                filterClass.Color = filter.Color;
                filterClass.Description = filter.Description;
                filterClass.Index = filter.Index;
                filterClass.IsColor = filter.IsColor;
                filterClass.IsRule = filter.IsRule;
                filterClass.IsViewer = filter.IsViewer;
                filterClass.Name = filter.Name;
                // The lines are addressed by the node's own Id, not filter.Id, so this works even
                // before the caller has copied the new Id into the Filter.
                UpdateLines(filter.Lines, filterClass._DObj.Id);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// The integer codes stored on the node are cast straight to the enums, so a stored number
        /// outside an enum's range becomes an unnamed enum value rather than an error.
        /// </summary>
        private static FilterLine FilterLineFromClass(C_FilterLine filterLineClass)
        {
            FilterLine filterLine = null;

            try
            {
                filterLine = new FilterLine();
                filterLine.ClosedBracketsCount = filterLineClass.ClosedBracketsCount;
                filterLine.DisplayValue = filterLineClass.DisplayValue;
                filterLine.ExtendedFieldName = filterLineClass.ExtendedFieldName;
                filterLine.FieldName = filterLineClass.FieldName;
                // The line's owning filter is taken from the stored node's parent, not from any
                // field on the line.
                filterLine.FieldOperator = (FieldOperator)filterLineClass.FieldOperator;
                filterLine.FieldType = (FieldType)filterLineClass.FieldType;
                filterLine.Id = filterLineClass._DObj.Id;
                filterLine.IdFilter = filterLineClass._DObj.Parent.Id;
                filterLine.Index = filterLineClass.Index;
                filterLine.IsExtended = filterLineClass.IsExtended;
                filterLine.LineLinkOperator = (LineLinkOperator)filterLineClass.LineLinkOperator;
                filterLine.NotOperator = filterLineClass.NotOperator;
                filterLine.OpenBracketsCount = filterLineClass.OpenBracketsCount;
                filterLine.SqlFieldName = filterLineClass.SQLFieldName;
                filterLine.Value = filterLineClass.Value;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                filterLine = null;
            }

            return filterLine;
        }

        /// <summary>
        /// Mirror of FilterLineFromClass that casts the enums back to integers; Id and IdFilter are
        /// not written because the node's position already defines them.
        /// </summary>
        private static void FillClassFromFilterLine(C_FilterLine filterLineClass, FilterLine filterLine)
        {
            try
            {
                filterLineClass.ClosedBracketsCount = filterLine.ClosedBracketsCount;
                filterLineClass.DisplayValue = filterLine.DisplayValue;
                filterLineClass.ExtendedFieldName = filterLine.ExtendedFieldName;
                filterLineClass.FieldName = filterLine.FieldName;
                filterLineClass.FieldOperator = (int)filterLine.FieldOperator;
                filterLineClass.FieldType = (int)filterLine.FieldType;
                filterLineClass.Index = filterLine.Index;
                filterLineClass.IsExtended = filterLine.IsExtended;
                filterLineClass.LineLinkOperator = (int)filterLine.LineLinkOperator;
                filterLineClass.NotOperator = filterLine.NotOperator;
                filterLineClass.OpenBracketsCount = filterLine.OpenBracketsCount;
                filterLineClass.SQLFieldName = filterLine.SqlFieldName;
                filterLineClass.Value = filterLine.Value;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Collects every "__Line_" child of the filter node and returns them sorted by Index.
        /// Returns null if the lookup fails before the collection is created; if a later step
        /// throws, the lines gathered so far are returned.
        /// </summary>
        public static FilterLineCollection GetFilterLines(Guid filterId)
        {
            FilterLineCollection filterLines = null;

            try
            {
                LANDETROLog.LogInfo("Getting filter lines");

                renrorel.ESMSettings.Data.DObj filterObject = ConfigMgr.Settings.LookupObjectById(filterId);

                filterLines = new FilterLineCollection();

                foreach (string key in filterObject.Objs.Keys)
                {
                    if (key.StartsWith("__Line_"))
                    {
                        FilterLine filterLine = FilterLineFromClass(new C_FilterLine(filterObject.GetFullName(), key));
                        // Lines that fail to convert come back as null and are left out, so one
                        // bad line doesn't drop the whole filter.
                        if (filterLine != null)
                        {
                            filterLines.Lines.Add(filterLine);
                        }
                    }
                }

                filterLines.Lines.Sort(CompareLines);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return filterLines;
        }

        /// <summary>
        /// Orders lines by ascending Index: for Index 2 against Index 5 it returns -3, so the line
        /// with Index 2 sorts first.
        /// </summary>
        private static int CompareLines(FilterLine line1, FilterLine line2)
        {
            int result = 0;

            try
            {
                result = line1.Index - line2.Index;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Rewrites all lines of a filter. Every existing "__Line_" child is removed first, then
        /// each line in the collection is written back. If the filter Id is not found, nothing
        /// changes.
        /// </summary>
        public static void UpdateLines(FilterLineCollection lines, Guid filterId)
        {
            try
            {
                LANDETROLog.LogInfo("Updating filter lines");

                LANDETROLog.LogInfo("Looking up filter");
                renrorel.ESMSettings.Data.DObj filterObject = ConfigMgr.Settings.LookupObjectById(filterId);
                if (filterObject != null)
                {
                    LANDETROLog.LogInfo("Filter {0} found.", filterObject.Name);
                    // Keys are gathered first and removed in a second loop so the Objs collection
                    // is not changed while it is being enumerated.
                    List<string> linesToDelete = new List<string>();
                    foreach (string key in filterObject.Objs.Keys)
                    {
                        if (key.StartsWith("__Line_"))
                        {
                            linesToDelete.Add(key);
                        }
                    }

                    foreach (string key in linesToDelete)
                    {
                        filterObject.Objs.Remove(key);
                    }

                    for (int index = 0; index < lines.Lines.Count; index++)
                    {
                        FilterLine filterLine = lines.Lines[index];
                        // Indexes are renumbered by list position, so the stored keys are always
                        // "__Line_0" through "__Line_<count-1>" with no gaps. For three lines
                        // stored as 4, 9 and 12, they are written as __Line_0, __Line_1 and
                        // __Line_2, and the caller's FilterLine objects get the new Index values.
                        filterLine.Index = index;
                        C_FilterLine filterLineClass = new C_FilterLine(filterObject.GetFullName(), "__Line_" + filterLine.Index.ToString());
                        FillClassFromFilterLine(filterLineClass, filterLine);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Maps a log type to the node holding its color filters. Six types are mapped; any other
        /// type, including OtherLogs, yields null.
        /// </summary>
        private static renrorel.ESMSettings.Data.DObj ColorFilterContainerFromLogType(LogType type)
        {
            renrorel.ESMSettings.Data.DObj colorFilterContainer;

            switch (type)
            {
                case LogType.SNMPTraps:
                    colorFilterContainer = NSESMSettings.NSEventsBrowsers.NSSNMPTraps.NSSNMPTrapsColorFilters.O_SNMPTrapsColorFilters._DObj;
                    break;
                case LogType.OracleAudit:
                    colorFilterContainer = NSESMSettings.NSEventsBrowsers.NSOracleAudit.NSOracleColorFilters.O_OracleColorFilters._DObj;
                    break;
                case LogType.SqlServerAudit:
                    colorFilterContainer = NSESMSettings.NSEventsBrowsers.NSSQLServer.NSSQLServerColorFilters.O_SQLServerColorFilters._DObj;
                    break;
                case LogType.Syslog:
                    colorFilterContainer = NSESMSettings.NSEventsBrowsers.NSSyslog.NSSyslogColorFilters.O_SyslogColorFilters._DObj;
                    break;
                case LogType.W3CELFF:
                    colorFilterContainer = NSESMSettings.NSEventsBrowsers.NSW3C.NSW3CColorFilters.O_W3CColorFilters._DObj;
                    break;
                case LogType.WindowsEvents:
                    colorFilterContainer = NSESMSettings.NSEventsBrowsers.NSWindows.NSWindowsColorFilters.O_WindowsColorFilters._DObj;
                    break;
                default:
                    colorFilterContainer = null;
                    break;
            }

            return colorFilterContainer;
        }

        /// <summary>
        /// Returns every color filter under the container for the given log type. When the type has
        /// no container, the null container throws on access and an empty list is returned.
        /// </summary>
        public static List<Filter> GetColorFilters(LogType type)
        {
            List<Filter> colorFilters = new List<Filter>();
            try
            {
                LANDETROLog.LogInfo("Getting color filters");
                
                renrorel.ESMSettings.Data.DObj colorFilterContainer = ColorFilterContainerFromLogType(type);

                foreach (string key in colorFilterContainer.Objs.Keys)
                {
                    if (!key.StartsWith("__Line_"))
                    {
                        Filter filter = FilterFromClass(new C_Filter(colorFilterContainer.GetFullName(), key));
                        if (filter != null)
                        {
                            colorFilters.Add(filter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                // Any failure discards partial results, so callers get either the full set or
                // nothing.
                colorFilters.Clear();
            }

            return colorFilters;
        }

        /// <summary>
        /// A rule keeps its filter as a single child named "Filter" under the rule node, found
        /// within the rule-sets tree.
        /// </summary>
        public static Filter GetFilterForRule(Guid ruleId)
        {
            Filter filter = null;

            try
            {
                LANDETROLog.LogInfo("Getting filter for rule");

                renrorel.ESMSettings.Data.DObj rule = O_RuleSets._DObj.LookupObjectById(ruleId);

                filter = FilterFromClass(new C_Filter(rule.GetFullName(), "Filter"));
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                filter = null;
            }

            return filter;
        }

        /// <summary>
        /// Maps a log type to the node holding its queries. OtherLogs shares the Windows events
        /// query container, and unmapped types yield null.
        /// </summary>
        private static renrorel.ESMSettings.Data.DObj QueryContainerFromLogType(LogType type)
        {
            renrorel.ESMSettings.Data.DObj queryContainer;

            switch (type)
            {
                case LogType.SNMPTraps:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSSNMPTraps.NSSNMPTrapsQueries.O_SNMPTrapsQueries._DObj;
                    break;
                case LogType.SqlServerAudit:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSSQLServer.NSSQLServerQueries.O_SQLServerQueries._DObj;
                    break;
                case LogType.OracleAudit:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSOracleAudit.NSOracleQueries.O_OracleQueries._DObj;
                    break;
                case LogType.Syslog:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSSyslog.NSSyslogQueries.O_SyslogQueries._DObj;
                    break;
                case LogType.W3CELFF:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSW3C.NSW3CQueries.O_W3CQueries._DObj;
                    break;
                case LogType.WindowsEvents:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSWindows.NSWindowsQueries.O_WindowsQueries._DObj;
                    break;
                case LogType.OtherLogs:
                    queryContainer = NSESMSettings.NSEventsBrowsers.NSWindows.NSWindowsQueries.O_WindowsQueries._DObj;
                    break;
                default:
                    queryContainer = null;
                    break;
            }

            return queryContainer;
        }

        /// <summary>
        /// Returns the filters directly under the log type's query container whose GroupId equals
        /// the given one, so only that group's top-level queries are listed.
        /// </summary>
        public static List<Filter> GetTLQueries(LogType type, Guid groupId)
        {
            List<Filter> queries = new List<Filter>();
            try
            {
                LANDETROLog.LogInfo("Getting top level queries.");

                renrorel.ESMSettings.Data.DObj queryContainer = QueryContainerFromLogType(type);

                foreach (string key in queryContainer.Objs.Keys)
                {
                    if (!key.StartsWith("__Line_"))
                    {
                        Filter filter = FilterFromClass(new C_Filter(queryContainer.GetFullName(), key));
                        if (filter != null && filter.GroupId == groupId)
                        {
                            queries.Add(filter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                queries.Clear();
            }

            return queries;
        }

        /// <summary>
        /// Lists the direct filter children of any node found by Id anywhere in the settings, with
        /// no GroupId check.
        /// </summary>
        public static List<Filter> GetQueriesByParent(Guid parentId)
        {
            List<Filter> queries = new List<Filter>();
            try
            {
                LANDETROLog.LogInfo("Getting queries by parent.");
                LANDETROLog.LogInfo("Getting queries by parent.");

                renrorel.ESMSettings.Data.DObj queryContainer = ConfigMgr.Settings.LookupObjectById(parentId);

                LANDETROLog.LogInfo("Query container object retreived.");

                foreach (string key in queryContainer.Objs.Keys)
                {
                    if (!key.StartsWith("__Line_"))
                    {
                        Filter filter = FilterFromClass(new C_Filter(queryContainer.GetFullName(), key));
                        if (filter != null)
                        {
                            LANDETROLog.LogInfo("Adding query {0} to list.", filter.Name);
                            queries.Add(filter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                queries.Clear();
            }

            return queries;
        }

        /// <summary>
        /// Locates the stored node by the filter's Id and rewrites it in place through a C_Filter
        /// bound to the same parent path and node name.
        /// </summary>
        public static void UpdateFilter(Filter filter)
        {
            try
            {
                LANDETROLog.LogInfo("Updating filter");

                renrorel.ESMSettings.Data.DObj filterObject = ConfigMgr.Settings.LookupObjectById(filter.Id);
                renrorel.ESMSettings.Data.DObj filterContainer = filterObject.Parent;

                C_Filter filterClass = new C_Filter(filterContainer.GetFullName(), filterObject.Name);

                FillClassFromFilter(filterClass, filter);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return;
        }

        /// <summary>
        /// Creates the color filter under the log type's container, using the unchanged filter name
        /// as the child key. Afterwards the node's Id is copied into filter.Id so later updates and
        /// deletes can find it.
        /// </summary>
        public static void AddColorFilter(Filter filter, LogType type)
        {
            try
            {
                LANDETROLog.LogInfo("Adding color filter.");
                renrorel.ESMSettings.Data.DObj colorFilterContainer = ColorFilterContainerFromLogType(type);

                C_Filter filterClass = new C_Filter(colorFilterContainer.GetFullName(), filter.Name);

                FillClassFromFilter(filterClass, filter);
                filter.Id = filterClass._DObj.Id;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return;
        }

        /// <summary>
        /// Adds a query either directly under the log type's query container (topLevel) or under
        /// the query node found by parentId inside that container. topLevel decides both the
        /// location and where GroupId comes from.
        /// </summary>
        public static void AddQueryFilter(Filter filter, LogType type, bool topLevel, Guid parentId)
        {
            try
            {
                LANDETROLog.LogInfo("Adding query filter.");
                renrorel.ESMSettings.Data.DObj queryContainer = QueryContainerFromLogType(type);

                if (queryContainer == null)
                {
                    LANDETROLog.LogWarning("Null filter container, returning.");
                    return;
                }
                if (!topLevel)
                {
                    LANDETROLog.LogInfo("Not a top level filter, looking for parent");
                    renrorel.ESMSettings.Data.DObj colorFilterContainer = queryContainer.LookupObjectById(parentId);
                    // If the parent query is not found, the new query goes under the top-level
                    // container instead of being dropped.
                    if (colorFilterContainer == null)
                    {
                        LANDETROLog.LogWarning("Color filter container is null, adding to toplevel.");
                    }
                    else
                    {
                        queryContainer = colorFilterContainer;
                    }
                }
                else
                {
                    LANDETROLog.LogInfo("This is a top level filter, adding.");
                }
                LANDETROLog.LogInfo("Filter container full name is {0}", queryContainer.GetFullName());
                // The child key is the sanitized name, which matches the key CheckIfQueryExists
                // tests for.
                C_Filter filterClass = new C_Filter(queryContainer.GetFullName(), Utils.SanitizeString(filter.Name));
                LANDETROLog.LogInfo("Setting filter id.");
                filter.Id = filterClass._DObj.Id;

                // For a top-level query, parentId holds the group Id itself. For a nested query,
                // the group is copied from whichever container was chosen above, the parent or the
                // fallback.
                if (topLevel)
                {
                    filterClass.GroupId = parentId;
                }
                else
                {
                    filterClass.GroupId = (Guid)queryContainer["GroupId"];
                }
                LANDETROLog.LogInfo("Populating filter.");
                FillClassFromFilter(filterClass, filter);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return;
        }

        /// <summary>
        /// Deletes the node through its parent container; the lookup by Id is needed only to reach
        /// that parent.
        /// </summary>
        public static void DeleteFilter(Filter filter)
        {
            try
            {
                LANDETROLog.LogInfo("Deleting filter");

                ESMSettings.Data.DObj filterObject = ConfigMgr.Settings.LookupObjectById(filter.Id);
                ESMSettings.Data.DObj filterContainer = filterObject.Parent;

                filterContainer.DeleteObjectById(filter.Id);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return;
        }

        /// <summary>
        /// Returns the highest Index among the log type's color filters, starting from 0. For
        /// indexes 3, 7 and 5 it returns 7; for no filters, only negative indexes or a failure it
        /// returns 0.
        /// </summary>
        public static int GetMaxIndexForColorFilter(LogType type)
        {
            int index = 0;
            try
            {
                LANDETROLog.LogInfo("Getting max index for color filter.");
                List<Filter> colorFilters = GetColorFilters(type);
                foreach (Filter filter in colorFilters)
                {
                    if (filter.Index > index)
                    {
                        index = filter.Index;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// Same scan as GetMaxIndexForColorFilter over the direct children of parentId.
        /// </summary>
        public static int GetMaxIndexForQuery(Guid parentId)
        {
            int index = 0;
            try
            {
                LANDETROLog.LogInfo("Getting max index for query");
                List<Filter> queries = GetQueriesByParent(parentId);
                foreach (Filter filter in queries)
                {
                    if (filter.Index > index)
                    {
                        index = filter.Index;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// Same scan over the top-level queries of one group for a log type.
        /// </summary>
        public static int GetMaxIndexForTLQuery(LogType logType, Guid groupId)
        {
            int index = 0;
            try
            {
                LANDETROLog.LogInfo("Getting max index for query");
                List<Filter> queries = GetTLQueries(logType, groupId);
                foreach (Filter filter in queries)
                {
                    if (filter.Index > index)
                    {
                        index = filter.Index;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// Reports whether a query with this name exists under parentId. The parent is looked up
        /// first in the events-browsers tree; if it is not found there, parentId is treated as an
        /// event log.
        /// </summary>
        public static bool CheckIfQueryExists(Guid parentId, string queryName)
        {
            bool exists = false;
            try
            {
                LANDETROLog.LogInfo("Checking if query exists.");

                renrorel.ESMSettings.Data.DObj parent = NSESMSettings.NSEventsBrowsers.O_EventsBrowsers._DObj.LookupObjectById(parentId);
                LANDETROLog.LogInfo("Parent retreived.");

                if (parent == null)
                {
                    //must be log

                    renrorel.ESMSettings.Data.DObj log = NSESMSettings.NSEventLogs.O_EventLogs._DObj.LookupObjectById(parentId);
                    // The log's stored "Type" value is unboxed as int and cast to LogType to
                    // choose its query container.
                    parent = QueryContainerFromLogType((LogType)(int)log["Type"]);

                    // When the container has both "Queries" and "Color filters" children, the name
                    // is checked inside "Queries".
                    if (parent.Objs.ContainsKey("Queries") && parent.Objs.ContainsKey("Color filters"))
                    { 
                        LANDETROLog.LogInfo("Parent is log type, retreiving queries object.");
                        parent = parent.Objs["Queries"];
                    }
                }
                if (parent != null)
                {
                    LANDETROLog.LogInfo("Checking if parrent contains query name.");
                    // The name is sanitized the same way AddQueryFilter sanitizes keys, so an
                    // unsanitized name still matches. Any exception leaves the result false.
                    if (parent.Objs.ContainsKey(Utils.SanitizeString(queryName)))
                        {
                            exists = true;
                        }
                }
                else
                {
                    LANDETROLog.LogWarning("Parrent is null, failing.");
                }

                LANDETROLog.LogInfo("Returning result.");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return exists;
        }
    }
}
