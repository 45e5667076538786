namespace fenvavik.OrderModel
{
	/// <summary>
	/// Use of a frame by a job.
	/// </summary>
	public class FramesJob
	{
		public int FrameInternalID;
		public int Copies;
	}
}
