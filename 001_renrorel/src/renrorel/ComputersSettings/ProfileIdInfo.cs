using System;

namespace renrorel.ComputersSettings
{
    /// <summary>
    /// A rule set of a computer or group with the priorities it is ordered by: folder first, then rule set.
    /// </summary>
    public class ProfileIdInfo : IComparable<ProfileIdInfo>
    {
        public Guid ProfileId { get; set; }
        public Guid FolderId { get; set; }
        public int ProfilePriority { get; set; }
        public int FolderPriority { get; set; }

        public int CompareTo(ProfileIdInfo other)
        {
            int result = FolderPriority.CompareTo(other.FolderPriority);
            if (result == 0)
            {
                result = ProfilePriority.CompareTo(other.ProfilePriority);
            }
            return result;
        }
    }
}
