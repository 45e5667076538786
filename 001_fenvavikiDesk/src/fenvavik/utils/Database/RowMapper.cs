using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace fenvavik.utils.Database
{
	/// <summary>
	/// Moves model objects to and from table rows: a public field goes to the column of the same
	/// name (case is not minded); fields without a column are left alone.
	/// </summary>
	public class RowMapper
	{
		/// <summary>
		/// An object of type t for each row, in an array of t; null when there is no row.
		/// </summary>
		public static Array FillAll(DataTable table, Type t)
		{
			if (table.Rows.Count == 0)
			{
				return null;
			}
			Array list = Array.CreateInstance(t, table.Rows.Count);
			for (int i = 0; i < table.Rows.Count; i++)
			{
				list.SetValue(Fill(table.Rows[i], Activator.CreateInstance(t)), i);
			}
			return list;
		}

		/// <summary>
		/// Sets the fields of o from the row.
		/// </summary>
		/// <returns>o</returns>
		public static object Fill(DataRow row, object o)
		{
			foreach (FieldInfo field in o.GetType().GetFields())
			{
				if (!row.Table.Columns.Contains(field.Name) || row[field.Name] == DBNull.Value)
				{
					continue;
				}
				object value = row[field.Name];
				if (field.FieldType.IsEnum)
				{
					value = Enum.ToObject(field.FieldType, Convert.ToInt32(value));
				}
				else
				{
					value = Convert.ChangeType(value, field.FieldType);
				}
				field.SetValue(o, value);
			}
			return o;
		}

		/// <summary>
		/// Writes o as a row of the table, replacing the row with the same key.
		/// </summary>
		public static void Save(AccessDatabase bd, string table, object o)
		{
			DataTable schema = bd.DoQuery(String.Format("SELECT * FROM {0} LIMIT 0", table));
			string sColumns = "";
			string sMarks = "";
			ArrayList values = new ArrayList();
			foreach (FieldInfo field in o.GetType().GetFields())
			{
				if (schema.Columns.Contains(field.Name))
				{
					sColumns += (values.Count > 0 ? ", " : "") + field.Name;
					sMarks += (values.Count > 0 ? ", " : "") + "?";
					values.Add(field.GetValue(o));
				}
			}
			bd.DoNonQuery(String.Format("INSERT OR REPLACE INTO {0} ({1}) VALUES ({2})", table, sColumns, sMarks), values.ToArray());
		}
	}
}
