namespace renrorel.ProfilesSettings
{
    /// <summary>
    /// What a ProfilesSettings.ConfirmationCallback asks about; nothing raises one yet.
    /// </summary>
    public enum ConfirmType
    {
    }
}
