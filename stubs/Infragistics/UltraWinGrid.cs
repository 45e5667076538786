// Replacement for Infragistics.Win.UltraWinGrid (a grid over a data source) over a plain WinForms
// DataGridView bound to an UltraDataSource's table, with only what the project's files use: the
// band's columns give the headers, widths and order, the overrides the row selection and editing.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Sort order shown on a column.
    /// </summary>
    public enum SortIndicator { None, Ascending }

    /// <summary>
    /// What a click on a cell does.
    /// </summary>
    public enum CellClickAction { RowSelect }

    /// <summary>
    /// Whether the user may add rows.
    /// </summary>
    public enum AllowAddNew { No, Yes }

    /// <summary>
    /// What a click on a header does.
    /// </summary>
    public enum HeaderClickAction { SortSingle }

    /// <summary>
    /// How many items may be selected.
    /// </summary>
    public enum SelectType { None, Extended }

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    /// <summary>
    /// Arguments of a change of the selection.
    /// </summary>
    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The header of a column.
    /// </summary>
    public class HeaderBase
    {
        private string m_sCaption;
        internal DataGridViewColumn m_oColumn;

        public int VisiblePosition;

        public string Caption
        {
            get { return m_sCaption; }
            set
            {
                m_sCaption = value;
                if (m_oColumn != null)
                    m_oColumn.HeaderText = value;
            }
        }
    }

    /// <summary>
    /// The header of a grid column.
    /// </summary>
    public class ColumnHeader : HeaderBase
    {
    }

    /// <summary>
    /// A column of a band, shown for the data column of the same key.
    /// </summary>
    public class UltraGridColumn
    {
        public string Key;
        public ColumnHeader Header = new ColumnHeader();
        public int Width;
        public SortIndicator SortIndicator;

        /// <summary>
        /// Makes a column.
        /// </summary>
        public UltraGridColumn(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Makes a column with its sort order.
        /// </summary>
        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool fixedHeader)
        {
            Key = key;
            SortIndicator = sortIndicator;
        }
    }

    /// <summary>
    /// The columns of a band.
    /// </summary>
    public class ColumnsCollection
    {
        private ArrayList m_aColumns = new ArrayList();

        /// <summary>
        /// Adds UltraGridColumn objects.
        /// </summary>
        public void AddRange(object[] columns)
        {
            m_aColumns.AddRange(columns);
        }

        public int Count
        {
            get { return m_aColumns.Count; }
        }

        public UltraGridColumn this[int index]
        {
            get { return (UltraGridColumn)m_aColumns[index]; }
        }
    }

    /// <summary>
    /// Settings of the rows, headers and selection.
    /// </summary>
    public class UltraGridOverride
    {
        public AllowAddNew AllowAddNew;
        public DefaultableBoolean AllowDelete;
        public DefaultableBoolean AllowUpdate;
        public Appearance CardAreaAppearance;
        public Appearance HeaderAppearance;
        public HeaderClickAction HeaderClickAction;
        public Appearance RowSelectorAppearance;
        public Appearance SelectedRowAppearance;
        public SelectType SelectTypeCol;
        public SelectType SelectTypeRow;
        public CellClickAction CellClickAction;
    }

    /// <summary>
    /// A level of rows with its columns.
    /// </summary>
    public class UltraGridBand
    {
        public string Key;
        public ColumnsCollection Columns = new ColumnsCollection();
        public UltraGridOverride Override = new UltraGridOverride();

        /// <summary>
        /// Makes a band.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
        }
    }

    /// <summary>
    /// The bands of a layout.
    /// </summary>
    public class BandsCollection
    {
        private ArrayList m_aBands = new ArrayList();

        /// <summary>
        /// Adds a band.
        /// </summary>
        public void Add(UltraGridBand band)
        {
            m_aBands.Add(band);
        }

        public int Count
        {
            get { return m_aBands.Count; }
        }

        public UltraGridBand this[int index]
        {
            get { return (UltraGridBand)m_aBands[index]; }
        }
    }

    /// <summary>
    /// The layout of a grid: bands, settings and look.
    /// </summary>
    public class UltraGridLayout
    {
        public Appearance Appearance;
        public bool AutoFitColumns;
        public BandsCollection Bands = new BandsCollection();
        public UltraGridOverride Override = new UltraGridOverride();

        public BandsCollection BandsSerializer
        {
            get { return Bands; }
        }
    }

    /// <summary>
    /// A grid over an UltraDataSource. The data source is bound at EndInit, when its columns and
    /// the layout are set; the layout is put on the columns each time the grid makes them anew.
    /// </summary>
    public class UltraGridBase : DataGridView, ISupportInitialize
    {
        private UltraDataSource m_oSource;

        public UltraGridLayout DisplayLayout = new UltraGridLayout();

        public new object DataSource
        {
            get { return m_oSource; }
            set { m_oSource = (UltraDataSource)value; }
        }

        /// <summary>
        /// Starts the designer's initialization.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Binds the data source and applies the layout.
        /// </summary>
        public void EndInit()
        {
            UltraGridOverride oOverride = DisplayLayout.Override;
            AllowUserToAddRows = oOverride.AllowAddNew == AllowAddNew.Yes;
            AllowUserToDeleteRows = oOverride.AllowDelete == DefaultableBoolean.True;
            ReadOnly = oOverride.AllowUpdate == DefaultableBoolean.False;
            MultiSelect = oOverride.SelectTypeRow == SelectType.Extended;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            if (DisplayLayout.AutoFitColumns)
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (m_oSource == null)
                return;
            base.DataSource = m_oSource.Table;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (DisplayLayout.Bands.Count == 0)
                return;
            ColumnsCollection aColumns = DisplayLayout.Bands[0].Columns;
            for (int i = 0; i < aColumns.Count; i++)
            {
                DataGridViewColumn oColumn = Columns[aColumns[i].Key];
                if (oColumn == null)
                    continue;
                aColumns[i].Header.m_oColumn = oColumn;
                oColumn.DisplayIndex = aColumns[i].Header.VisiblePosition;
                if (aColumns[i].Width > 0)
                    oColumn.Width = aColumns[i].Width;
                if (aColumns[i].Header.Caption != null)
                    oColumn.HeaderText = aColumns[i].Header.Caption;
                if (aColumns[i].SortIndicator == SortIndicator.Ascending)
                    m_oSource.Rows.m_sSortKey = aColumns[i].Key;
            }
        }
    }

    /// <summary>
    /// The selected items of a grid.
    /// </summary>
    public class Selected
    {
        private DataGridView m_oGrid;

        internal Selected(DataGridView grid)
        {
            m_oGrid = grid;
        }

        public DataGridViewSelectedRowCollection Rows
        {
            get { return m_oGrid.SelectedRows; }
        }
    }

    /// <summary>
    /// A grid that reports the activation of a row and changes of the selection.
    /// </summary>
    public class UltraGrid : UltraGridBase
    {
        private DataGridViewRow m_oActiveRow;

        public event EventHandler AfterRowActivate;
        public event AfterSelectChangeEventHandler AfterSelectChange;

        public DataGridViewRow ActiveRow
        {
            get { return CurrentRow; }
        }

        public Selected Selected
        {
            get { return new Selected(this); }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (CurrentRow != m_oActiveRow)
            {
                m_oActiveRow = CurrentRow;
                if (m_oActiveRow != null && AfterRowActivate != null)
                    AfterRowActivate(this, EventArgs.Empty);
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (AfterSelectChange != null)
                AfterSelectChange(this, new AfterSelectChangeEventArgs());
        }
    }
}
