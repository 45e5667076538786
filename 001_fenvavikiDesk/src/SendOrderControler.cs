using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Diagnostics;

namespace fenvavik.iDesk
{
	public class SendOrderControler
	{
		public delegate void OnOrderSended( string dealerOrderNumber );
		public event OnOrderSended OrderSended;

		static ArrayList pedidos = new ArrayList();
		static object syncRoot = new object();
		string m_user;
		string m_password;
		string m_server;
		static string m_dirName;
		string m_projectPath;

		/// <summary>
		/// Handshake: the caller holds the lock and waits until the worker has copied these fields
		/// and started the transfer tool, or failed. Monitor.Wait releases the lock so the worker
		/// can pulse; the list's lock keeps the next caller out until then. A directory already in
		/// the list returns at once without a new upload.
		/// </summary>
		public void SendDir(string user, string password, string server, string dirName, string projectPath)
		{
			lock (pedidos)
			lock (syncRoot)
			{
				m_user = user;
				m_password = password;
				m_server = server;
				m_dirName = dirName;
				m_projectPath = projectPath;
				if (pedidos.Contains(m_dirName))
					return;
				pedidos.Add(dirName);
				Thread Thr = new Thread(new ThreadStart(SendDir));
				Thr.Start();
				Monitor.Wait(syncRoot);
			}
		}

		/// <summary>
		/// Uses Windows command-line quoting. Backslashes before a quote are doubled plus one, and
		/// trailing backslashes are doubled, e.g. C:\dir\ becomes "C:\dir\\".
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if (value == null)
				value = "";
			StringBuilder sb = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char ch in value)
			{
				if (ch == '\\')
				{
					backslashes++;
					continue;
				}
				if (ch == '"')
					sb.Append('\\', backslashes * 2 + 1);
				else
					sb.Append('\\', backslashes);
				sb.Append(ch);
				backslashes = 0;
			}
			sb.Append('\\', backslashes * 2);
			sb.Append('"');
			return sb.ToString();
		}

		private void SendDir()
		{
			// Copied before the pulse, because the next SendDir call may overwrite the fields.
			string user = m_user;
			string password = m_password;
			string server = m_server;
			string dirName = m_dirName;
			string projectPath = m_projectPath;

			Process procClick;
			procClick = new Process();
			try
			{
				procClick.StartInfo.Arguments = QuoteArgument(user) + " " + QuoteArgument(password) + " " + QuoteArgument(server) + " " + QuoteArgument(dirName);
				procClick.StartInfo.FileName = Path.Combine(projectPath, "SendFTP.exe");
				procClick.Start();
				lock (syncRoot)
				{
					Monitor.Pulse(syncRoot);
				}
				procClick.WaitForExit();
				if (procClick.ExitCode == 0)
				{
					if (OrderSended != null)
						OrderSended(Path.GetFileName(dirName).Substring(6));
					// After success the name stays in the list, so the same folder is not sent
					// again. A failure removes it so it can be retried.
					Directory.Delete(dirName, true);
				}
				else
					lock (syncRoot)
						pedidos.Remove(dirName);
			}
			catch(Exception)
			{
				lock (syncRoot)
				{
					pedidos.Remove(dirName);
					Monitor.Pulse(syncRoot);
				}
			}
			finally
			{
				procClick.Dispose();
			}
		}
	}
}
