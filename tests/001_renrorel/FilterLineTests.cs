using System.Collections.Generic;
using renrorel.FilteringConfig;
using Xunit;

namespace Tests.Renrorel
{
    public class FilterLineTests
    {
        [Fact]
        public void BracketedAndOrListReadsAsOneExpression()
        {
            Filter filter = new Filter();
            FilterLine line = new FilterLine(LineLinkOperator.Or);
            line.OpenedBracketsCount = 1;
            line.FieldName = "event id";
            line.FieldOperator = FieldOperator.Equal;
            line.StringValue = "4625";
            filter.Lines.Add(line);

            line = new FilterLine(LineLinkOperator.And);
            line.NegateResult = true;
            line.FieldName = "source";
            line.DisplayName = "Source";
            line.FieldOperator = FieldOperator.ValueInList;
            line.ListValue = new List<string> { "a", "b" };
            line.ClosedBracketsCount = 1;
            filter.Lines.Add(line);

            line = new FilterLine(LineLinkOperator.Or);
            line.FieldName = "date";
            line.FieldOperator = FieldOperator.Occured;
            line.IntervalValue = TimeInterval.TODAY;
            filter.Lines.Add(line);

            Assert.Equal("(event id EQUAL \"4625\" OR NOT Source VALUE IN LIST \"a\", \"b\") AND date occured Today", filter.GetDisplayValue());
        }
    }
}
