/*
 * Holds database rotation options as plain auto-properties: an Enabled switch, paired trigger
 * flags and limits for record count, space, weeks and months, a Databases count and a
 * DeleteDatabases flag. There is no logic here, so nothing ties a limit to its flag or checks its
 * range.
 */
namespace renrorel.DatabaseMaintenance
{
    public class RotationSettings
    {
        #region Properties

        public bool Enabled
        {
            get;
            set;
        }

        public bool RotateOnRecordLimit
        {
            get;
            set;
        }

        public long RecordLimit
        {
            get;
            set;
        }

        public bool RotateOnSpaceLimit
        {
            get;
            set;
        }

        public long SpaceLimit
        {
            get;
            set;
        }

        public bool RotateAfterXWeeks
        {
            get;
            set;
        }

        public long AfterXWeeks
        {
            get;
            set;
        }

        public bool RotateEachXMonths
        {
            get;
            set;
        }

        public long EachXMonths
        {
            get;
            set;
        }

        public long Databases
        {
            get;
            set;
        }

        public bool DeleteDatabases
        {
            get;
            set;
        }

        #endregion
    }
}
