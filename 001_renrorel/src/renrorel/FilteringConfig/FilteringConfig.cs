/*
 * Keeps the filtering settings in static dictionaries: browser and query filters, colour maps and
 * column maps read from the dot-pathed settings tree, and display values read from an XML file in
 * the data folder. The static constructor loads everything once. The accessors other than
 * DisplayValues call RefreshFiltersAndMaps, which reloads everything under ConfigMgr.CfgMutex when
 * the last UI activity is newer than the last reload. The tree-writing Save methods create
 * children by name, remove children whose names are no longer present and mark the tree modified.
 * Load and save errors are logged and not rethrown, so a bad entry is skipped instead of stopping
 * the whole load.
 */
using renrorel;
using renrorel.ESMSettings.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace renrorel.FilteringConfig
{
    public static class FilteringConfig
    {

        #region Private vars

        /// <summary>
        /// Display values are kept in their own XML file instead of the settings tree;
        /// LoadDisplayValues and SaveDisplayValues handle that file.
        /// </summary>
        static private string FILE_DISPLAY_VALUES = Config.DataFolder + "\\displayValues.xml";

        /// <summary>
        /// Settings paths are built by joining names with dots; for example, SETTINGS_MAPS_COLOR
        /// becomes "ESM Settings.Filtering.Maps.Color".
        /// </summary>
        static private string SETTINGS_FILTERING = "ESM Settings.Filtering";
        static private string SETTINGS_BROWSER_FILTERS = SETTINGS_FILTERING + ".Browser Filters";
        static private string SETTINGS_QUERY_FILTERS = SETTINGS_FILTERING + ".Query Filters";
        static private string SETTINGS_MAPS = SETTINGS_FILTERING + ".Maps";
        static private string SETTINGS_MAPS_COLOR = SETTINGS_MAPS + ".Color";
        static private string SETTINGS_MAPS_COLUMNS = SETTINGS_MAPS + ".Columns";

        /// <summary>
        /// Holds the time of the last reload and is compared with ConfigMgr.LastUIActivity.
        /// Starting at MinValue makes the first refresh reload everything unless LastUIActivity is
        /// also MinValue.
        /// </summary>
        static private DateTime m_lastChangeDateRulesAndFolders = DateTime.MinValue;

        /// <summary>
        /// Keyed by DisplayValues.ColumnName. HasDisplayValue and GetDisplayValue lower-case the
        /// field name before looking it up, so only column names stored in lower case are found.
        /// </summary>
        static private Dictionary<string, DisplayValues> m_displayValues = new Dictionary<string, DisplayValues>();
        /// <summary>
        /// Colour and column maps are keyed by FilterName, and filters are keyed by Id.ToString().
        /// </summary>
        static private Dictionary<string, ColorMap> m_colorsMaps = new Dictionary<string, ColorMap>();
        static private Dictionary<string, ColumnsMap> m_columnsMaps = new Dictionary<string, ColumnsMap>();
        static private Dictionary<string, Filter> m_browserFilters = new Dictionary<string, Filter>();
        static private Dictionary<string, Filter> m_queryFilters = new Dictionary<string, Filter>();

        #endregion

        #region Init

        /// <summary>
        /// Runs on the first use of the class and loads maps before filters. It does not set
        /// m_lastChangeDateRulesAndFolders, so the first accessor call may reload everything again.
        /// </summary>
        static FilteringConfig()
        {
            LoadMaps();
            LoadFilters();
        }

        #endregion

        #region Public accessors

        /// <summary>
        /// Unlike the other accessors this one does not refresh, so it returns whatever the last
        /// LoadMaps left in place.
        /// </summary>
        public static Dictionary<string, DisplayValues> DisplayValues
        {
            get
            {
                return m_displayValues;
            }
        }

        /// <summary>
        /// Each accessor returns the live static dictionary, not a copy. Changes made by callers
        /// are therefore what the Save methods later write.
        /// </summary>
        public static Dictionary<string, ColorMap> ColorMaps
        {
            get
            {
                RefreshFiltersAndMaps();
                return m_colorsMaps;
            }
        }


        public static Dictionary<string, ColumnsMap> ColumnsMaps
        {
            get
            {
                RefreshFiltersAndMaps();
                return m_columnsMaps;
            }
        }
        public static Dictionary<string, Filter> BrowserFilters
        {
            get
            {
                RefreshFiltersAndMaps();
                return m_browserFilters;
            }
        }
        public static Dictionary<string, Filter> QueryFilters
        {
            get
            {
                RefreshFiltersAndMaps();
                return m_queryFilters;
            }
        }

        #endregion

        #region Private and public methods

        /// <summary>
        /// Reloads maps and filters as one unit, under the shared config mutex, only when the UI
        /// has been active since the last reload.
        /// </summary>
        public static void RefreshFiltersAndMaps()
        {
            ConfigMgr.CfgMutex.WaitOne();
            try
            {
                // The comparison is strict, so equal timestamps mean nothing has changed since the
                // last reload.
                if (m_lastChangeDateRulesAndFolders < ConfigMgr.LastUIActivity)
                {
                    LANDETROLog.LogInfo("Filters and maps modified, reloading: {0} -> {1}",ConfigMgr.LastUIActivity, m_lastChangeDateRulesAndFolders);
                    // Set before loading, so a load that fails is not retried until LastUIActivity
                    // moves on again.
                    m_lastChangeDateRulesAndFolders = ConfigMgr.LastUIActivity;
                    LoadMaps();
                    LoadFilters(); 
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }
            // Reached on both paths because the catch above handles any exception from the reload;
            // without it, other waiters on CfgMutex would block.
            ConfigMgr.CfgMutex.Release();
        }

        #region Filters

        /// <summary>
        /// Parses every child of baseObj as a filter. A child whose parse throws is logged and left
        /// out. Children that resolve to the same Id overwrite earlier ones, so the result can hold
        /// fewer entries than baseObj has children.
        /// </summary>
        internal static Dictionary<string, Filter> LoadFiltersFromObj(DObj baseObj)
        {
            Dictionary<string, Filter> list = new Dictionary<string, Filter>();

            try
            { 
                Filter filter;
                bool objectIsValid;

                foreach (DObj obj in baseObj.Objs.Values)
                {
                    filter = null;
                    objectIsValid = true;
                    try
                    {
                        filter = FilteringConfig.LoadFilterFromObj(obj); 
                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogException(e);
                        objectIsValid = false;
                    }
                    if (objectIsValid)
                    {
                        list[filter.Id.ToString()] = (filter);
                    }

                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return list;
        }

        /// <summary>
        /// Builds one filter in this order: header fields from the indexer, Id from the object's
        /// own name (SaveFiltersToObj names it that way), then the lines, then nested filters
        /// loaded recursively. If the name is not a Guid, Id keeps the value Filter gives it by
        /// default.
        /// </summary>
        internal static Filter LoadFilterFromObj(DObj obj)
        {
            // This part has no try block. A failing header field throws to LoadFiltersFromObj,
            // which drops the whole filter, whereas a failing line below drops only that line.
            Filter filter = new Filter
            {
                Name = obj["Name"],
                Description = obj["Description"],
                Priority = obj["Priority"],
                SortColumn = obj["SortColumn"]
            };

            Guid id = Guid.Empty;

            if (Guid.TryParse(obj.Name, out id))
            {
                filter.Id = id;
            }

            if (obj.Objs.ContainsKey("Lines"))
            {
                DObj linesObj = obj.Objs["Lines"];

                foreach (DObj lineObj in linesObj.Objs.Values)
                {
                    FilterLine line = new FilterLine();
                    bool lineIsValid = true;
                    try
                    {
                        line.ClosedBracketsCount = lineObj["ClosedBracketsCount"];
                        line.OpenedBracketsCount = lineObj["OpenedBracketsCount"];
                        // Enums are stored as ints by SaveFilterToObj and cast back here. An int
                        // outside the enum's defined values is accepted without error.
                        line.LineLinkOperator = (LineLinkOperator)(int)lineObj["LineLinkOperator"];
                        line.NegateResult = lineObj["NegateResult"];
                        line.DisplayValue = lineObj["DisplayValue"];
                        line.FieldName = lineObj["FieldName"];
                        line.DisplayName = lineObj["DisplayName"];
                        line.FieldOperator = (FieldOperator)(int)lineObj["FieldOperator"];
                        line.FieldType = (FieldType)(int)lineObj["FieldType"];
                        line.IntervalValue = (TimeInterval)(int)lineObj["IntervalValue"];
                        line.StringValue = (string)lineObj["StringValue"];
                        line.ListValue = (List<string>)lineObj["ListValue"];
                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogException(e);
                        lineIsValid = false;
                    }

                    if (lineIsValid)
                    {
                        filter.Lines.Add(line);
                    }
                }
            }

            if (obj.Objs.ContainsKey("Filters"))
            {
                DObj filtersObj = obj.Objs["Filters"];
                // The recursion has no depth limit; nesting follows whatever the settings tree
                // holds.
                Dictionary<string, Filter> subfilters = LoadFiltersFromObj(filtersObj);
                filter.SubFilters.AddRange(subfilters.Values);
            }

            // Runs only after the lines and subfilters are attached.
            filter.AdjustParents();
            return filter;
        }

        /// <summary>
        /// Loads browser filters, then query filters. If either settings object is absent,
        /// SaveFilters writes the current in-memory dictionaries to create it, and loading stops
        /// there. For example, with browser filters present but query filters absent, browser
        /// filters are reloaded and query filters keep their previous contents.
        /// </summary>
        public static void LoadFilters()
        {
            try
            {
                DObj rulesObj = ConfigMgr.LObj(SETTINGS_BROWSER_FILTERS);
                if (rulesObj == null)
                {
                    SaveFilters();
                    return;
                }

                m_browserFilters = LoadFiltersFromObj(rulesObj);

                DObj queryRulesObj = ConfigMgr.LObj(SETTINGS_QUERY_FILTERS);
                if (queryRulesObj == null)
                {
                    SaveFilters();
                    return;
                }
                m_queryFilters = LoadFiltersFromObj(queryRulesObj);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Writes each filter into a child named by its Id, then removes every child whose name is
        /// not one of those Ids, so deleted filters disappear from the tree. An empty list removes
        /// all children.
        /// </summary>
        internal static void SaveFiltersToObj(List<Filter> filters, DObj baseObj)
        {
            try
            {
                List<string> filtersInBaseObj = new List<string>();

                DObj obj;

                foreach (Filter filter in filters)
                {
                    obj = baseObj.LookupOrCreateTLObjectByName(filter.Id.ToString());
                    filtersInBaseObj.Add(filter.Id.ToString());
                    SaveFilterToObj(filter, obj);
                }

                CleanupObjects(baseObj, filtersInBaseObj);
                baseObj.IsModified = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Line children are cleared and rewritten under the index names "0", "1" and so on, so
        /// removed or reordered lines leave no stale entries. Subfilters recurse through
        /// SaveFiltersToObj, which prunes stale nested filters the same way. The Id field is
        /// written, though LoadFilterFromObj takes the Id from the object name.
        /// </summary>
        internal static void SaveFilterToObj(Filter filter, DObj obj)
        {
            obj["Id"] = filter.Id;
            obj["Name"] = filter.Name;
            obj["Description"] = filter.Description;
            obj["Priority"] = filter.Priority;
            obj["SortColumn"] = filter.SortColumn;

            DObj linesObj = obj.LookupOrCreateTLObjectByName("Lines");
            linesObj.Objs.Clear();
            for(int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine line = filter.Lines[i];
                DObj lineObj = linesObj.LookupOrCreateTLObjectByName(i.ToString());

                lineObj["ClosedBracketsCount"] = line.ClosedBracketsCount;
                lineObj["OpenedBracketsCount"] = line.OpenedBracketsCount;
                lineObj["LineLinkOperator"] = (int)line.LineLinkOperator;
                lineObj["NegateResult"] = line.NegateResult;
                lineObj["DisplayValue"] = line.DisplayValue;
                lineObj["FieldName"] = line.FieldName;
                lineObj["DisplayName"] = line.DisplayName;
                lineObj["FieldOperator"] = (int)line.FieldOperator;
                lineObj["FieldType"] = (int) line.FieldType;
                lineObj["IntervalValue"] = (int)line.IntervalValue;
                lineObj["StringValue"] = line.StringValue;
                lineObj["ListValue"] = line.ListValue;
            }

            DObj filtersObj = obj.LookupOrCreateTLObjectByName("Filters");
            SaveFiltersToObj(filter.SubFilters, filtersObj);
        }

        /// <summary>
        /// Writes both dictionaries to their settings paths and also marks the parent filtering
        /// object as modified.
        /// </summary>
        public static void SaveFilters()
        {
            try
            { 
                List<Filter> filters;
                DObj baseObj = ConfigMgr.LocObj(SETTINGS_BROWSER_FILTERS);
                filters = new List<Filter>();
                filters.AddRange(m_browserFilters.Values);
                SaveFiltersToObj(filters, baseObj);

                baseObj = ConfigMgr.LocObj(SETTINGS_QUERY_FILTERS);
                filters = new List<Filter>();
                filters.AddRange(m_queryFilters.Values);
                SaveFiltersToObj(filters, baseObj);

                DObj filteringObj = ConfigMgr.LocObj(SETTINGS_FILTERING);
                filteringObj.IsModified = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        #endregion

        #region ==== Display Values ====

        /// <summary>
        /// If the file is missing, SaveDisplayValues first writes the current dictionary (empty at
        /// startup) so that the read below finds a file. If parsing fails, ObjectFromXMLStr returns
        /// null and the loop throws after Clear, leaving the dictionary empty; the exception is
        /// logged here.
        /// </summary>
        public static void LoadDisplayValues()
        {
            try
            {
                if(!File.Exists(FILE_DISPLAY_VALUES))
                {
                    SaveDisplayValues();
                }

                List<DisplayValues> values = Utils.ObjectFromXMLStr<List<DisplayValues>>(File.ReadAllText(FILE_DISPLAY_VALUES));
                m_displayValues.Clear();
                foreach (DisplayValues val in values)
                {
                    val.InitDictionary();
                    // When two entries share a ColumnName, the later one wins.
                    m_displayValues[val.ColumnName] = val;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        #endregion

        #region ==== Maps ====

        #region Color maps

        /// <summary>
        /// Rebuilds the colour maps from each child's Color and FilterName, keyed by FilterName. If
        /// the settings object is absent, it is created from the in-memory maps and nothing is
        /// cleared. A child whose fields fail to read is skipped, and children with the same
        /// FilterName overwrite each other.
        /// </summary>
        public static void LoadColorMaps()
        {
            try
            {
                DObj baseObj = ConfigMgr.LObj(SETTINGS_MAPS_COLOR);
                if (baseObj == null)
                {
                    // rebuild the object tl-table
                    SaveColorMaps();
                    return;
                }
                m_colorsMaps.Clear();

                ColorMap colorMap;
                bool objIsValid;

                foreach (DObj obj in baseObj.Objs.Values)
                {
                    colorMap = new ColorMap();
                    objIsValid = true;

                    try
                    {
                        colorMap.Color = obj["Color"];
                        colorMap.FilterName = obj["FilterName"];
                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogException(e);
                        objIsValid = false;
                    }

                    if (objIsValid)
                    {
                        m_colorsMaps[colorMap.FilterName] = colorMap;
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        #endregion

        #region Columns maps

        /// <summary>
        /// Each map is stored under its key with dots replaced by dashes, so "a.b" becomes the
        /// child "a-b". The child name is never read back, because LoadColumnsMaps takes keys from
        /// the stored FilterName. Old column children are cleared before rewriting, and
        /// CleanupObjects removes maps no longer in the dictionary.
        /// </summary>
        public static void SaveColumnMaps()
        {
            try
            {
                DObj mapsObj = ConfigMgr.LocObj(SETTINGS_MAPS_COLUMNS);
                List<string> mapsInObj = new List<string>();

                foreach(String key in m_columnsMaps.Keys)
                {
                    DObj mapObj = mapsObj.LookupOrCreateTLObjectByName(Utils.SanitizeString(key));
                    mapsInObj.Add(Utils.SanitizeString(key));

                    mapObj.Objs.Clear();
                    mapObj["FilterName"] = m_columnsMaps[key].FilterName;

                    foreach (ColumnInfo info in m_columnsMaps[key].Columns)
                    {
                        // Columns whose names sanitise to the same string share one child, so the
                        // later column's values overwrite the earlier ones.
                        DObj infoObj = mapObj.LookupOrCreateTLObjectByName(Utils.SanitizeString(info.Name));
                        infoObj["Index"] = info.Index;
                        infoObj["Name"] = info.Name;
                        infoObj["Type"] = (int)info.Type;
                        infoObj["Width"] = info.Width;
                        infoObj["DisplayName"] = info.DisplayName;
                        infoObj["Visible"] = info.Visible;
                    }
                }
                CleanupObjects(mapsObj, mapsInObj);

                mapsObj.IsModified = true;
            }
            catch(Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Every child of a map object is read as a column. If any column fails to read, the whole
        /// map is discarded. If the settings object is absent, it is created from the in-memory
        /// maps instead.
        /// </summary>
        public static void LoadColumnsMaps()
        {
            try
            {
                DObj baseObj = ConfigMgr.LObj(SETTINGS_MAPS_COLUMNS);
                if (baseObj == null)
                {
                    // rebuild the object tl-table
                    SaveColumnMaps();
                    return;
                }
                m_columnsMaps.Clear();
                ColumnsMap map;
                bool objIsValid;
                ColumnInfo info;


                foreach (DObj obj in baseObj.Objs.Values)
                {
                    map = new ColumnsMap();
                    objIsValid = true;

                    try
                    {
                        map.FilterName = obj["FilterName"];

                        foreach (DObj columnObj in obj.Objs.Values)
                        {
                            info = new ColumnInfo();

                            info.Index = columnObj["Index"];
                            info.Name = columnObj["Name"];
                            // Type is stored as an int and cast back to TypeCode.
                            info.Type = (TypeCode)(int)columnObj["Type"];
                            info.Width = columnObj["Width"];
                            info.DisplayName = columnObj["DisplayName"];
                            info.Visible = columnObj["Visible"];

                            map.Columns.Add(info);
                        }
                    }
                    catch (Exception e)
                    {
                        LANDETROLog.LogException(e);
                        objIsValid = false;
                    }

                    if (objIsValid)
                    {
                        m_columnsMaps[map.FilterName] = map;
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        #endregion

        /// <summary>
        /// Loads display values, then colour maps, then column maps. Each step catches its own
        /// errors, so a failure in one does not stop the next.
        /// </summary>
        public static void LoadMaps()
        {
            LoadDisplayValues();
            LoadColorMaps();
            LoadColumnsMaps();
        }

        /// <summary>
        /// Replaces the file with every current display value as one XML list. If serialisation
        /// fails, ObjectToXMLStr returns an empty string, and that empty string is still written.
        /// </summary>
        public static void SaveDisplayValues()
        {
            try
            {
                List<DisplayValues> values = new List<DisplayValues>();
                foreach (DisplayValues val in m_displayValues.Values)
                {
                    values.Add(val);
                }

                File.WriteAllText(FILE_DISPLAY_VALUES, Utils.ObjectToXMLStr<List<DisplayValues>>(values));
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        #endregion

        /// <summary>
        /// Removes each child whose name is not in objectsToKeep. The keys are gathered first so
        /// the collection is not changed while its keys are being enumerated. baseObject is marked
        /// modified even when nothing is removed.
        /// </summary>
        private static void CleanupObjects(DObj baseObject, List<string> objectsToKeep)
        {
            List<string> keysToBeRemoved = new List<string>();

            foreach (string key in baseObject.Objs.Keys)
            {
                if (!objectsToKeep.Contains(key))
                    keysToBeRemoved.Add(key);
            }

            foreach (string key in keysToBeRemoved)
            {
                baseObject.Objs.Remove(key);
            }
            baseObject.IsModified = true;
        }

        /// <summary>
        /// Follows the same save-and-prune pattern as SaveColumnMaps, but without clearing each
        /// map's children; a colour map child holds only the Color and FilterName fields.
        /// </summary>
        public static void SaveColorMaps()
        {
            try
            {
                DObj mapsObj = ConfigMgr.LocObj(SETTINGS_MAPS_COLOR);
                List<string> mapsInObj = new List<string>();

                foreach (String key in m_colorsMaps.Keys)
                {
                    DObj mapObj = mapsObj.LookupOrCreateTLObjectByName(Utils.SanitizeString(key));
                    mapsInObj.Add(Utils.SanitizeString(key));

                    mapObj["Color"] = m_colorsMaps[key].Color;
                    mapObj["FilterName"] = m_colorsMaps[key].FilterName;
                }
                CleanupObjects(mapsObj, mapsInObj);

                mapsObj.IsModified = true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Display values are not included here; SaveDisplayValues saves them separately.
        /// </summary>
        public static void SaveMaps()
        {
            SaveColorMaps();
            SaveColumnMaps();
        }

        /// <summary>
        /// Throws if fieldName is null, whereas GetDisplayValue catches that case.
        /// </summary>
        public static bool HasDisplayValue(string fieldName, string value)
        {
            fieldName = fieldName.ToLowerInvariant();
            return (DisplayValues.ContainsKey(fieldName) && DisplayValues[fieldName].Values.ContainsKey(value));
        }

        /// <summary>
        /// Returns an empty string on any failure, such as an unknown field or value, instead of
        /// throwing. Callers cannot tell a missing entry from an empty display value.
        /// </summary>
        public static string GetDisplayValue(string fieldName, string value)
        {
            try
            {
                fieldName = fieldName.ToLowerInvariant();
                return DisplayValues[fieldName].Values[value];
            }
            catch(Exception e)
            {
                LANDETROLog.LogError("Unable to retreive display value for {0}:{1}", fieldName, value);
                LANDETROLog.LogException(e);
                return "";
            }
        }
        #endregion
    }
}
