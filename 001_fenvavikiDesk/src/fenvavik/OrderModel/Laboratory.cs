namespace fenvavik.OrderModel
{
	/// <summary>
	/// The laboratory that makes the orders: where they are sent (FTP) and the word that encrypts
	/// the pictures.
	/// </summary>
	public class Laboratory
	{
		/// <summary>Laboratory id.</summary>
		public int IdLaboratory;
		/// <summary>Name.</summary>
		public string LaboratoryName;
		/// <summary>Word that encrypts the pictures (null: no encryption).</summary>
		public string LaboratoryCryptWord;
		/// <summary>FTP server of the orders.</summary>
		public string LaboratoryFtpAddress;
		/// <summary>FTP user.</summary>
		public string LaboratoryFtpUser;
		/// <summary>FTP password.</summary>
		public string LaboratoryFtpPassword;
		/// <summary>FTP port.</summary>
		public int LaboratoryPort;
	}
}
