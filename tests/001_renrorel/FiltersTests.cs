using System;
using System.Collections.Generic;
using System.Linq;
using renrorel.DbStructure;
using renrorel.FilteringConfig;
using renrorel.FiltersSettings;
using Xunit;
using BrowserFilter = renrorel.FilteringConfig.Filter;
using BrowserFilterLine = renrorel.FilteringConfig.FilterLine;
using Filter = renrorel.FiltersSettings.Filter;
using FilterLine = renrorel.FiltersSettings.FilterLine;

namespace Tests.Renrorel
{
    public class FiltersTests
    {
        private static Filter NewFilter(string name, string field, string value)
        {
            Filter filter = new Filter { Name = name, Color = 0xFF0000, IsColor = true, Index = 4 };
            filter.Lines.Add(new FilterLine { FieldName = field, FieldOperator = FieldOperator.Equal, Value = value });
            filter.Lines.Add(new FilterLine { FieldName = "source", FieldOperator = FieldOperator.Like, Value = "sshd%", NotOperator = true });
            return filter;
        }

        [Fact]
        public void ColorFiltersAndQueriesOfALogTypeKeepTheirLinesAndPlaceInTheTree()
        {
            string suffix = Guid.NewGuid().ToString("N");
            Filter color = NewFilter("Errors " + suffix, "severity", "3");
            FiltersSettings.AddColorFilter(color, LogType.Syslog);
            Guid group = Guid.NewGuid();
            Filter query = NewFilter("Logons " + suffix, "event id", "4624");
            FiltersSettings.AddQueryFilter(query, LogType.WindowsEvents, true, group);
            Filter subQuery = NewFilter("Failed " + suffix, "event id", "4625");
            FiltersSettings.AddQueryFilter(subQuery, LogType.WindowsEvents, false, query.Id);
            try
            {
                Filter colorBack = FiltersSettings.GetColorFilters(LogType.Syslog).Single(f => f.Id == color.Id);
                Assert.Equal(0xFF0000, colorBack.Color);
                Assert.Equal(new[] { "severity", "source" }, colorBack.Lines.Lines.Select(l => l.FieldName));
                Assert.True(colorBack.Lines.Lines[1].NotOperator);
                Assert.Equal(FieldOperator.Like, colorBack.Lines.Lines[1].FieldOperator);
                Assert.True(FiltersSettings.GetMaxIndexForColorFilter(LogType.Syslog) >= 4);

                Filter queryBack = Assert.Single(FiltersSettings.GetTLQueries(LogType.WindowsEvents, group));
                Assert.Equal(query.Id, queryBack.Id);
                Filter subBack = Assert.Single(FiltersSettings.GetQueriesByParent(query.Id));
                Assert.Equal("4625", subBack.Lines.Lines[0].Value);
                Assert.Equal(group, subBack.GroupId);
                Assert.True(FiltersSettings.CheckIfQueryExists(query.Id, subQuery.Name));

                subBack.Lines.Lines.RemoveAt(1);
                FiltersSettings.UpdateFilter(subBack);
                Assert.Single(FiltersSettings.GetFilterLines(subQuery.Id).Lines);
            }
            finally
            {
                FiltersSettings.DeleteFilter(color);
                FiltersSettings.DeleteFilter(query);
            }
            Assert.DoesNotContain(FiltersSettings.GetColorFilters(LogType.Syslog), f => f.Id == color.Id);
            Assert.Empty(FiltersSettings.GetTLQueries(LogType.WindowsEvents, group));
        }

        [Fact]
        public void BrowserQueryFiltersMapsAndDisplayValuesAreSavedAndLoadedBack()
        {
            string name = "Query " + Guid.NewGuid().ToString("N");
            BrowserFilter query = new BrowserFilter { Name = name, Priority = 2, SortColumn = "date" };
            BrowserFilterLine line = new BrowserFilterLine(LineLinkOperator.Or) { FieldName = "event id", FieldType = FieldType.Integer, FieldOperator = FieldOperator.ValueInList, ListValue = new List<string> { "4624", "4625" } };
            query.Lines.Add(line);
            BrowserFilter sub = query.CreateSubFilter();
            sub.Name = "Today";
            sub.Lines.Add(new BrowserFilterLine { FieldName = "date", FieldOperator = FieldOperator.Occured, IntervalValue = TimeInterval.Today });
            query.SubFilters.Add(sub);
            FilteringConfig.QueryFilters[query.Id.ToString()] = query;
            FilteringConfig.ColorMaps[name] = new ColorMap { FilterName = name, Color = 0x00FF00 };
            ColumnsMap columns = new ColumnsMap { FilterName = name };
            columns.Columns.Add(new ColumnInfo { Name = "event id", DisplayName = "Event", Type = TypeCode.Int32, Width = 60, Visible = true });
            FilteringConfig.ColumnsMaps[name] = columns;
            string column = "column " + Guid.NewGuid().ToString("N");
            DisplayValues types = new DisplayValues { ColumnName = column };
            types.ValuesMap.Add(new StringPair("1", "Error"));
            FilteringConfig.DisplayValues[column] = types;
            try
            {
                FilteringConfig.SaveFilters();
                FilteringConfig.SaveMaps();
                FilteringConfig.SaveDisplayValues();
                FilteringConfig.QueryFilters.Clear();
                FilteringConfig.ColumnsMaps.Clear();
                FilteringConfig.DisplayValues.Clear();
                FilteringConfig.LoadFilters();
                FilteringConfig.LoadMaps();

                BrowserFilter back = FilteringConfig.QueryFilters[query.Id.ToString()];
                Assert.Equal(name, back.Name);
                Assert.Equal("date", back.SortColumn);
                Assert.Equal("event id VALUE IN LIST \"4624\", \"4625\"", back.GetDisplayValue());
                Assert.Same(back, Assert.Single(back.SubFilters).Parent);
                Assert.Equal(TimeInterval.Today, back.SubFilters[0].Lines[0].IntervalValue);
                Assert.Equal(0x00FF00, FilteringConfig.ColorMaps[name].Color);
                Assert.Equal("Event", FilteringConfig.ColumnsMaps[name].GetMappedName("event id"));
                Assert.Equal(TypeCode.Int32, FilteringConfig.ColumnsMaps[name].Columns[0].Type);
                Assert.True(FilteringConfig.HasDisplayValue(column.ToUpperInvariant(), "1"));
                Assert.Equal("Error", FilteringConfig.GetDisplayValue(column, "1"));
            }
            finally
            {
                FilteringConfig.QueryFilters.Remove(query.Id.ToString());
                FilteringConfig.ColorMaps.Remove(name);
                FilteringConfig.ColumnsMaps.Remove(name);
                FilteringConfig.DisplayValues.Remove(column);
                FilteringConfig.SaveDisplayValues();
                FilteringConfig.SaveFilters();
                FilteringConfig.SaveMaps();
            }
        }
    }
}
