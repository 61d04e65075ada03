namespace renrorel.Common
{
	/// <summary>
	/// Describes the authentication type for server side access
	/// </summary>
	public enum AuthType
	{
		DefaultCredentials = 0,
		CustomCredentials = 1
	}
}
