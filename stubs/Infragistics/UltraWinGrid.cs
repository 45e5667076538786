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
    /// <summary>Sort order shown on a column.</summary>
    public enum SortIndicator { None, Ascending }

    /// <summary>What a click on a cell does.</summary>
    public enum CellClickAction { RowSelect }

    /// <summary>Whether the user may add rows.</summary>
    public enum AllowAddNew { No, Yes }

    /// <summary>What a click on a header does.</summary>
    public enum HeaderClickAction { SortSingle }

    /// <summary>How many items may be selected.</summary>
    public enum SelectType { None, Extended }

    /// <summary>Handler of a change of the selection.</summary>
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    /// <summary>Arguments of a change of the selection.</summary>
    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    /// <summary>The header of a column.</summary>
    public class HeaderBase
    {
        private string m_sCaption;
        internal DataGridViewColumn m_oColumn;

        /// <summary>Position of the column from the left, from 0.</summary>
        public int VisiblePosition;

        /// <summary>Text of the header.</summary>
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

    /// <summary>The header of a grid column.</summary>
    public class ColumnHeader : HeaderBase
    {
    }

    /// <summary>A column of a band, shown for the data column of the same key.</summary>
    public class UltraGridColumn
    {
        /// <summary>Key of the data column shown.</summary>
        public string Key;
        /// <summary>The header.</summary>
        public ColumnHeader Header = new ColumnHeader();
        /// <summary>Width in pixels, 0 for the default.</summary>
        public int Width;
        /// <summary>Sort order of the rows by this column.</summary>
        public SortIndicator SortIndicator;

        /// <summary>Makes a column.</summary>
        public UltraGridColumn(string key)
        {
            Key = key;
        }

        /// <summary>Makes a column with its sort order.</summary>
        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool fixedHeader)
        {
            Key = key;
            SortIndicator = sortIndicator;
        }
    }

    /// <summary>The columns of a band.</summary>
    public class ColumnsCollection
    {
        private ArrayList m_aColumns = new ArrayList();

        /// <summary>Adds UltraGridColumn objects.</summary>
        public void AddRange(object[] columns)
        {
            m_aColumns.AddRange(columns);
        }

        /// <summary>Number of columns.</summary>
        public int Count
        {
            get { return m_aColumns.Count; }
        }

        /// <summary>The column at an index.</summary>
        public UltraGridColumn this[int index]
        {
            get { return (UltraGridColumn)m_aColumns[index]; }
        }
    }

    /// <summary>Settings of the rows, headers and selection.</summary>
    public class UltraGridOverride
    {
        /// <summary>Whether the user may add rows.</summary>
        public AllowAddNew AllowAddNew;
        /// <summary>Whether the user may delete rows.</summary>
        public DefaultableBoolean AllowDelete;
        /// <summary>Whether the user may change values.</summary>
        public DefaultableBoolean AllowUpdate;
        /// <summary>Look of the card area.</summary>
        public Appearance CardAreaAppearance;
        /// <summary>Look of the headers.</summary>
        public Appearance HeaderAppearance;
        /// <summary>What a click on a header does.</summary>
        public HeaderClickAction HeaderClickAction;
        /// <summary>Look of the row selectors.</summary>
        public Appearance RowSelectorAppearance;
        /// <summary>Look of the selected rows.</summary>
        public Appearance SelectedRowAppearance;
        /// <summary>How many columns may be selected.</summary>
        public SelectType SelectTypeCol;
        /// <summary>How many rows may be selected.</summary>
        public SelectType SelectTypeRow;
        /// <summary>What a click on a cell does.</summary>
        public CellClickAction CellClickAction;
    }

    /// <summary>A level of rows with its columns.</summary>
    public class UltraGridBand
    {
        /// <summary>Key of the band.</summary>
        public string Key;
        /// <summary>The columns.</summary>
        public ColumnsCollection Columns = new ColumnsCollection();
        /// <summary>Settings of this band's rows.</summary>
        public UltraGridOverride Override = new UltraGridOverride();

        /// <summary>Makes a band.</summary>
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
        }
    }

    /// <summary>The bands of a layout.</summary>
    public class BandsCollection
    {
        private ArrayList m_aBands = new ArrayList();

        /// <summary>Adds a band.</summary>
        public void Add(UltraGridBand band)
        {
            m_aBands.Add(band);
        }

        /// <summary>Number of bands.</summary>
        public int Count
        {
            get { return m_aBands.Count; }
        }

        /// <summary>The band at an index.</summary>
        public UltraGridBand this[int index]
        {
            get { return (UltraGridBand)m_aBands[index]; }
        }
    }

    /// <summary>The layout of a grid: bands, settings and look.</summary>
    public class UltraGridLayout
    {
        /// <summary>Look of the grid.</summary>
        public Appearance Appearance;
        /// <summary>Whether the columns fill the grid's width.</summary>
        public bool AutoFitColumns;
        /// <summary>The bands.</summary>
        public BandsCollection Bands = new BandsCollection();
        /// <summary>Settings of all rows.</summary>
        public UltraGridOverride Override = new UltraGridOverride();

        /// <summary>The bands, as the designer adds them.</summary>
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

        /// <summary>The layout.</summary>
        public UltraGridLayout DisplayLayout = new UltraGridLayout();

        /// <summary>The UltraDataSource shown.</summary>
        public new object DataSource
        {
            get { return m_oSource; }
            set { m_oSource = (UltraDataSource)value; }
        }

        /// <summary>Starts the designer's initialization.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Binds the data source and applies the layout.</summary>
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

    /// <summary>The selected items of a grid.</summary>
    public class Selected
    {
        private DataGridView m_oGrid;

        internal Selected(DataGridView grid)
        {
            m_oGrid = grid;
        }

        /// <summary>The selected rows.</summary>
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

        /// <summary>Raised when another row becomes the active one.</summary>
        public event EventHandler AfterRowActivate;
        /// <summary>Raised when the selection changes.</summary>
        public event AfterSelectChangeEventHandler AfterSelectChange;

        /// <summary>The row of the current cell, null if none.</summary>
        public DataGridViewRow ActiveRow
        {
            get { return CurrentRow; }
        }

        /// <summary>The selected items.</summary>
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
