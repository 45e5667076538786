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
		/// <summary>Copy to a folder.</summary>
		folder,
		/// <summary>Upload by FTP.</summary>
		ftp,
		/// <summary>Upload by the second FTP client.</summary>
		ftp2,
		/// <summary>Upload by FTP, AES-encrypted.</summary>
		ftp_encriptado_aes,
		/// <summary>Upload over HTTPS.</summary>
		HTTPS,
		/// <summary>Upload by FTP over HTTPS.</summary>
		ftp_https,
		/// <summary>Burn on a CD.</summary>
		CDROM,
		/// <summary>Print.</summary>
		PRINT,
		/// <summary>Write a PDF.</summary>
		PDF,
		/// <summary>Same as ftp.</summary>
		[XmlIgnore]
		FTP = ftp,
		/// <summary>Same as folder.</summary>
		[XmlIgnore]
		FOLDER = folder,
		/// <summary>Same as CDROM: the output screen burns a CD or copies to a folder.</summary>
		[XmlIgnore]
		FolderBurnCD = CDROM
	}
}
