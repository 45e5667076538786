namespace fenvavik.OrderModel
{
	/// <summary>
	/// Use of a frame by a job.
	/// </summary>
	public class FramesJob
	{
		/// <summary>Frame used (Frame.FrameID).</summary>
		public int FrameInternalID;
		/// <summary>Copies of the frame in the job.</summary>
		public int Copies;
	}
}
