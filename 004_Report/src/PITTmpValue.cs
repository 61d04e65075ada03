/*
 * Holds a running double Sum alongside an integer Count.
 */
namespace Report
{
    public class PITTmpValue
    {
        public double Sum { get; set; }

        public int Count { get; set; }
    }
}
