using System;

namespace renrorel.ProfilesSettings
{
    /// <summary>
    /// A folder of rule sets.
    /// </summary>
    public class ProfileFolder
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
    }
}
