namespace renrorel.Authentication
{
    /// <summary>
    /// DO NOT CHANGE THIS ENUM
    /// IT HAS TO MATCH WITH THE ONE IN ESMAuthentication.cs
    /// </summary>
    public enum Rights
    {
        Read = 1,
        Write = 3,
        Delete = 7,
        Admin = 7
    }
}
