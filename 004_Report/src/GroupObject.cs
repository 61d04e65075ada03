/*
 * Plain data holder pairing a string Id with an integer Value.
 */
namespace Report
{
    public class GroupObject
    {
        public string Id;
        public int Value;
    }
}
