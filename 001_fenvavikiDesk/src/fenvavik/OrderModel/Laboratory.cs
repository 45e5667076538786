namespace fenvavik.OrderModel
{
	/// <summary>
	/// The laboratory that makes the orders: where they are sent (FTP) and the word that encrypts
	/// the pictures.
	/// </summary>
	public class Laboratory
	{
		public int IdLaboratory;
		public string LaboratoryName;
		public string LaboratoryCryptWord;
		public string LaboratoryFtpAddress;
		public string LaboratoryFtpUser;
		public string LaboratoryFtpPassword;
		public int LaboratoryPort;
	}
}
