using System;

namespace renrorel.ProfilesSettings
{
    /// <summary>
    /// A rule set: the rules a computer or group applies to one kind of log, kept in a profile folder.
    /// </summary>
    public class Profile
    {
        public Guid Id { get; set; }
        public Guid FolderId { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public ProfileType Type { get; set; }
    }
}
