namespace fenvavik.iDesk
{
	/// <summary>
	/// Kind of a message box; sets its icon.
	/// </summary>
	public enum MessageType
	{
		Info,
		Question,
		Warning,
		Error,
		ERROR = Error,
		DIALOG,
		ConnectionActivation_Window1
	}
}
