/*
 * Plain data holder pairing a string Id with an integer Value.
 */
namespace Report
{
    public class ChartObject
    {
        public string Id;
        public int Value;
    }
}
