namespace fenvavik.iDeskSummary
{
	/// <summary>
	/// Look of the summary screen, read from Data\Config\Summary\SummaryConfig.xml. The screen is drawn with plain
	/// controls and reads nothing from it.
	/// </summary>
	public class iDeskSummaryAppearance
	{
	}
}
