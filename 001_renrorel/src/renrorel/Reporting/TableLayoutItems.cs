/*
 * Two report table templates, read once from the project's resources when the class is first used.
 */
namespace renrorel.Reporting
{
    public class TableLayoutItems
    {
        public TableLayoutItems()
        {
        }

        public static string TableChartData = renrorel.Properties.Resources.TableChartData;

        public static string TableQueryData = renrorel.Properties.Resources.TableQueryData;
    }
}
