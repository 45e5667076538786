using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The laboratory's FTP server in tests: Debian's python3-pyftpdlib on 127.0.0.1, on a free
/// port, sharing a temp root folder with write access for one user and password.
/// Dispose stops it and deletes the folder.
/// </summary>
public class FtpTestServer : IDisposable
{
	public const string User = "lab";
	public const string Password = "secret";
	public readonly int Port;
	public readonly string Root;
	private Process m_oProcess;

	public FtpTestServer()
	{
		Root = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Root);
		TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
		oFree.Start();
		Port = ((IPEndPoint)oFree.LocalEndpoint).Port;
		oFree.Stop();
		ProcessStartInfo oInfo = new ProcessStartInfo("/usr/bin/python3", String.Format(
			"-m pyftpdlib -i 127.0.0.1 -p {0} -d \"{1}\" -u {2} -P {3} -w", Port, Root, User, Password));
		oInfo.UseShellExecute = false;
		oInfo.RedirectStandardError = true;
		m_oProcess = Process.Start(oInfo);
		m_oProcess.ErrorDataReceived += new DataReceivedEventHandler(ignore);
		m_oProcess.BeginErrorReadLine();
		for (int i = 0; ; i++)
		{
			try
			{
				new TcpClient("127.0.0.1", Port).Close();
				return;
			}
			catch (SocketException)
			{
				if (i == 100)
				{
					Dispose();
					throw;
				}
				Thread.Sleep(100);
			}
		}
	}

	private static void ignore(object sender, DataReceivedEventArgs e)
	{
	}

	public void Dispose()
	{
		try
		{
			if (!m_oProcess.HasExited)
				m_oProcess.Kill();
			m_oProcess.WaitForExit(5000);
		}
		catch (InvalidOperationException)
		{
		}
		Directory.Delete(Root, true);
	}
}
