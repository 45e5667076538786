namespace fenvavik.iDesk
{
	/// <summary>
	/// Kind of a message box; sets its icon.
	/// </summary>
	public enum MessageType
	{
		/// <summary>Information.</summary>
		Info,
		/// <summary>A question.</summary>
		Question,
		/// <summary>A warning.</summary>
		Warning,
		/// <summary>An error.</summary>
		Error,
		/// <summary>Same as Error.</summary>
		ERROR = Error,
		/// <summary>A choice between the buttons.</summary>
		DIALOG,
		/// <summary>The first-start connection message of the activation.</summary>
		ConnectionActivation_Window1
	}
}
