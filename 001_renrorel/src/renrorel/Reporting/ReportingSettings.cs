/*
 * Reporting enums for how a name maps to a value and for the report export file format.
 */
using renrorel.FiltersSettings;
using renrorel.ImportExportSettings;

namespace renrorel.Reporting
{
    public enum NameMappingType
    {
        FieldName = 0,
        FixedValue = 1,
        SpecialColumn = 2,
        None = 3
    }

    public enum ReportExportFormat
    {
        HTML = 0, 
        PDF = 1,
        CSV = 2
    }
}
