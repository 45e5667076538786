using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace fenvavik.utils.Database
{
	/// <summary>
	/// The program's database. The connection string is the Access (Jet OLEDB) one; the file its
	/// Data Source names is a SQLite file, opened with Mono.Data.Sqlite. The SQL is run as given;
	/// values go as parameters written "?" in the SQL.
	/// </summary>
	public class AccessDatabase
	{
		private SqliteConnection m_conn;
		private SqliteTransaction m_trans;

		/// <summary>
		/// Opens the file named by the connection string's Data Source.
		/// </summary>
		/// <param name="oleDbConnectionString">Data Source=file;Provider=...;...</param>
		public AccessDatabase(string oleDbConnectionString)
		{
			string sFile = null;
			foreach (string sPart in oleDbConnectionString.Split(';'))
			{
				int i = sPart.IndexOf('=');
				if (i > 0 && sPart.Substring(0, i).Trim().ToLower() == "data source")
				{
					sFile = sPart.Substring(i + 1).Trim().Trim('"').Replace('\\', Path.DirectorySeparatorChar);
				}
			}
			m_conn = new SqliteConnection(String.Format("Data Source={0}", sFile));
			m_conn.Open();
		}

		/// <summary>
		/// True while the database is open.
		/// </summary>
		public bool isConnect()
		{
			return m_conn != null && m_conn.State == ConnectionState.Open;
		}

		/// <summary>
		/// Closes the database.
		/// </summary>
		public void Disconnect()
		{
			m_conn.Close();
		}

		/// <summary>
		/// Starts a transaction; the next statements run in it until CommitTransaction.
		/// </summary>
		public void BeginTransaction()
		{
			m_trans = m_conn.BeginTransaction();
		}

		/// <summary>
		/// Commits the transaction started.
		/// </summary>
		public void CommitTransaction()
		{
			m_trans.Commit();
			m_trans = null;
		}

		/// <summary>
		/// Runs a statement.
		/// </summary>
		/// <param name="sql">the SQL, with a "?" for each value</param>
		/// <param name="values">the values</param>
		/// <returns>rows changed</returns>
		public int DoNonQuery(string sql, params object[] values)
		{
			return command(sql, values).ExecuteNonQuery();
		}

		/// <summary>
		/// Runs a query and returns the first column of the first row.
		/// </summary>
		public object DoScalar(string sql, params object[] values)
		{
			return command(sql, values).ExecuteScalar();
		}

		/// <summary>
		/// Runs a query and returns its rows.
		/// </summary>
		public DataTable DoQuery(string sql, params object[] values)
		{
			DataTable table = new DataTable();
			new SqliteDataAdapter(command(sql, values)).Fill(table);
			return table;
		}

		private SqliteCommand command(string sql, object[] values)
		{
			SqliteCommand cmd = new SqliteCommand(sql, m_conn, m_trans);
			foreach (object value in values)
			{
				SqliteParameter param = cmd.CreateParameter();
				param.Value = value is Enum ? Convert.ToInt32(value) : value;
				cmd.Parameters.Add(param);
			}
			return cmd;
		}
	}
}
