using System;
using System.IO;
using System.Net;

namespace fenvavik.utils
{
	/// <summary>
	/// Progress of a transfer, in percent.
	/// </summary>
	public delegate void FtpProgress(int percent);

	/// <summary>
	/// Plain FTP client (passive mode) of the catalogue download and the order upload.
	/// </summary>
	public class FtpClient
	{
		private string m_sHost;
		private int m_iPort;
		private NetworkCredential m_oCredential;
		private int m_iTimeout;

		/// <summary>
		/// A client of the server host:port with the user and password; timeout in milliseconds.
		/// </summary>
		public FtpClient(string host, int port, string user, string password, int timeout)
		{
			m_sHost = host;
			m_iPort = port;
			m_oCredential = new NetworkCredential(user, password);
			m_iTimeout = timeout;
		}

		private FtpWebRequest request(string remotePath, string method)
		{
			// A host given as host:port (a catalogue address setting) keeps its own port.
			FtpWebRequest oRequest = (FtpWebRequest)WebRequest.Create(String.Format(m_sHost.IndexOf(':') < 0 ? "ftp://{0}:{1}/{2}" : "ftp://{0}/{2}", m_sHost, m_iPort, remotePath.Replace('\\', '/').TrimStart('/')));
			oRequest.Method = method;
			oRequest.Credentials = m_oCredential;
			oRequest.UsePassive = true;
			oRequest.UseBinary = true;
			oRequest.KeepAlive = false;
			oRequest.Timeout = m_iTimeout;
			return oRequest;
		}

		/// <summary>
		/// Lists the remote folder; throws WebException when the server refuses the login.
		/// </summary>
		public string ListDirectory(string remotePath)
		{
			using (WebResponse oResponse = request(remotePath, WebRequestMethods.Ftp.ListDirectory).GetResponse())
			using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream()))
				return oReader.ReadToEnd();
		}

		/// <summary>
		/// Makes the remote folder; a folder that is already there is no error.
		/// </summary>
		public void MakeDirectory(string remotePath)
		{
			try
			{
				request(remotePath, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
			}
			catch (WebException e)
			{
				FtpWebResponse oResponse = e.Response as FtpWebResponse;
				if (oResponse == null || oResponse.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
					throw;
			}
		}

		/// <summary>
		/// Downloads a remote file to a local file, telling the progress.
		/// </summary>
		public void Download(string remotePath, string localFile, FtpProgress progress)
		{
			long lSize = -1;
			try
			{
				using (FtpWebResponse oSize = (FtpWebResponse)request(remotePath, WebRequestMethods.Ftp.GetFileSize).GetResponse())
					lSize = oSize.ContentLength;
			}
			catch (WebException)
			{
			}
			Directory.CreateDirectory(Path.GetDirectoryName(localFile));
			using (WebResponse oResponse = request(remotePath, WebRequestMethods.Ftp.DownloadFile).GetResponse())
			using (Stream oIn = oResponse.GetResponseStream())
			using (FileStream oOut = File.Create(localFile))
				copy(oIn, oOut, lSize, progress);
		}

		/// <summary>
		/// Uploads a local file to a remote file, telling the progress.
		/// </summary>
		public void Upload(string localFile, string remotePath, FtpProgress progress)
		{
			FtpWebRequest oRequest = request(remotePath, WebRequestMethods.Ftp.UploadFile);
			using (FileStream oIn = File.OpenRead(localFile))
			{
				using (Stream oOut = oRequest.GetRequestStream())
					copy(oIn, oOut, oIn.Length, progress);
			}
			oRequest.GetResponse().Close();
		}

		private static void copy(Stream from, Stream to, long size, FtpProgress progress)
		{
			byte[] aBuffer = new byte[32768];
			long lDone = 0;
			int iRead;
			while ((iRead = from.Read(aBuffer, 0, aBuffer.Length)) > 0)
			{
				to.Write(aBuffer, 0, iRead);
				lDone += iRead;
				if (progress != null && size > 0)
					progress((int)(lDone * 100 / size));
			}
		}
	}
}
