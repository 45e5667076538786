// Replacement for Infragistics.Win.UltraWinDataSource (an in-memory table of rows that a grid
// shows), over a System.Data.DataTable, with only what the project's files use.
using System;
using System.ComponentModel;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
    public delegate void CellDataUpdatedEventHandler(object sender, CellDataUpdatedEventArgs e);

    /// <summary>
    /// The row whose values changed.
    /// </summary>
    public class CellDataUpdatedEventArgs : EventArgs
    {
        public UltraDataRow Row;
    }

    /// <summary>
    /// Rows of values under named columns; a change of a row's values raises CellDataUpdated.
    /// </summary>
    public class UltraDataSource : Component, ISupportInitialize
    {
        private DataTable m_oTable = new DataTable();

        public UltraDataBand Band;
        public UltraDataRowsCollection Rows;

        public event CellDataUpdatedEventHandler CellDataUpdated;

        /// <summary>
        /// Makes an empty source.
        /// </summary>
        public UltraDataSource()
        {
            Band = new UltraDataBand(m_oTable);
            Rows = new UltraDataRowsCollection(m_oTable);
            m_oTable.ColumnChanged += new DataColumnChangeEventHandler(Table_ColumnChanged);
        }

        public DataTable Table
        {
            get { return m_oTable; }
        }

        /// <summary>
        /// Starts the designer's initialization.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Ends the designer's initialization.
        /// </summary>
        public void EndInit()
        {
        }

        private void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.RowState != DataRowState.Detached && CellDataUpdated != null)
            {
                CellDataUpdatedEventArgs oArgs = new CellDataUpdatedEventArgs();
                oArgs.Row = new UltraDataRow(e.Row);
                CellDataUpdated(this, oArgs);
            }
        }
    }

    /// <summary>
    /// The columns of a data source.
    /// </summary>
    public class UltraDataBand
    {
        public UltraDataColumnsCollection Columns;

        internal UltraDataBand(DataTable table)
        {
            Columns = new UltraDataColumnsCollection(table);
        }
    }

    /// <summary>
    /// A named column.
    /// </summary>
    public class UltraDataColumn
    {
        public string Key;
        public DefaultableBoolean ReadOnly = DefaultableBoolean.Default;

        /// <summary>
        /// Makes a column.
        /// </summary>
        public UltraDataColumn(string key)
        {
            Key = key;
        }
    }

    /// <summary>
    /// The columns of a band.
    /// </summary>
    public class UltraDataColumnsCollection
    {
        private DataTable m_oTable;

        internal UltraDataColumnsCollection(DataTable table)
        {
            m_oTable = table;
        }

        /// <summary>
        /// Adds UltraDataColumn objects.
        /// </summary>
        public void AddRange(object[] columns)
        {
            foreach (UltraDataColumn oColumn in columns)
            {
                DataColumn oDataColumn = m_oTable.Columns.Add(oColumn.Key, typeof(object));
                oDataColumn.ReadOnly = oColumn.ReadOnly == DefaultableBoolean.True;
            }
        }
    }

    /// <summary>
    /// A row; its values are read and set by column index.
    /// </summary>
    public class UltraDataRow
    {
        internal DataRow m_oRow;

        internal UltraDataRow(DataRow row)
        {
            m_oRow = row;
        }

        public object this[int column]
        {
            get { return m_oRow[column]; }
            set { m_oRow[column] = value; }
        }
    }

    /// <summary>
    /// The rows of a data source.
    /// </summary>
    public class UltraDataRowsCollection
    {
        private DataTable m_oTable;
        internal string m_sSortKey;

        internal UltraDataRowsCollection(DataTable table)
        {
            m_oTable = table;
        }

        public int Count
        {
            get { return m_oTable.Rows.Count; }
        }

        public UltraDataRow this[int index]
        {
            get { return new UltraDataRow(m_oTable.Rows[index]); }
        }

        /// <summary>
        /// Adds a row of values, in column order, before the first row that the grid's sort puts after it.
        /// </summary>
        public UltraDataRow Add(object[] values)
        {
            DataRow oRow = m_oTable.NewRow();
            oRow.ItemArray = values;
            int i = 0;
            while (m_sSortKey != null && i < m_oTable.Rows.Count
                && String.Compare(m_oTable.Rows[i][m_sSortKey].ToString(), oRow[m_sSortKey].ToString()) <= 0)
                i++;
            m_oTable.Rows.InsertAt(oRow, i);
            return new UltraDataRow(oRow);
        }

        /// <summary>
        /// Removes a row.
        /// </summary>
        public void Remove(UltraDataRow row, bool suppressNotification)
        {
            m_oTable.Rows.Remove(row.m_oRow);
        }
    }
}
