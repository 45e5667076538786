using System.Xml.Serialization;

namespace fenvavik.iDesk
{
	/// <summary>
	/// How orders leave the kiosk (Config.SendMethod). FTP and FOLDER are the names
	/// sendOrder uses for ftp and folder, FolderBurnCD the summary's name for CDROM: one value
	/// each, written as ftp, folder and CDROM.
	/// </summary>
	public enum enumSendMethods
	{
		folder,
		ftp,
		ftp2,
		ftp_encriptado_aes,
		HTTPS,
		ftp_https,
		CDROM,
		PRINT,
		PDF,
		[XmlIgnore]
		FTP = ftp,
		[XmlIgnore]
		FOLDER = folder,
		[XmlIgnore]
		FolderBurnCD = CDROM
	}
}
