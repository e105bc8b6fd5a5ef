// Stand-in for the Infragistics grid (UltraGrid): a control hosting a DataGridView that shows the rows
// of its UltraDataSource in the columns of its band, plus unbound columns (checkbox, button) that
// keep their own per-row values. A click on a cell makes its row the ActiveRow before the cell
// events fire; when the active row's data is gone the first row becomes active (as the real grid
// follows its data source's current position).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { ActivateOnly, AllowEdit }
    public enum AutoFitStyle { ResizeAllColumns }
    public enum ButtonDisplayStyle { Always }
    public enum CellClickAction { EditAndSelectText }
    public enum ColumnStyle { Default, Button, CheckBox }
    public enum HeaderClickAction { Select, SortMulti }
    public enum PerformAutoSizeType { None }
    public enum ScrollBounds { ScrollToFill }
    public enum ScrollStyle { Immediate }
    public enum UpdateMode { OnCellChangeOrLostFocus }

    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; }
    }

    public class ClickCellEventArgs : CellEventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell) : base(cell) { }
    }

    public class DoubleClickCellEventArgs : CellEventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) : base(cell) { }
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        private readonly DataGridView view = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            ShowCellToolTips = false
        };
        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
        private List<UltraGridRow> rows = new List<UltraGridRow>();
        private List<UltraGridRow> shownRows = new List<UltraGridRow>();
        private List<Tuple<UltraGridColumn, ColumnStyle>> shownColumns = new List<Tuple<UltraGridColumn, ColumnStyle>>();
        private UltraGridRow activeRow;
        private bool pending, filling;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout(this);
            Controls.Add(view);
            view.CellClick += (s, e) =>
            {
                UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
                if (cell == null) return;
                activeRow = cell.Row;
                Touch();
                ClickCell?.Invoke(this, new ClickCellEventArgs(cell));
                if (cell.Column.Style == ColumnStyle.Button)
                    ClickCellButton?.Invoke(this, new CellEventArgs(cell));
            };
            // Mono's DataGridView raises no CellDoubleClick, so the cell is found from the mouse event.
            view.MouseDoubleClick += (s, e) =>
            {
                DataGridView.HitTestInfo hit = view.HitTest(e.X, e.Y);
                UltraGridCell cell = CellAt(hit.RowIndex, hit.ColumnIndex);
                if (cell == null) return;
                activeRow = cell.Row;
                Touch();
                DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs(cell));
            };
            // A ticked checkbox is committed at once (Mono raises no dirty event) and stored as bool in the cell.
            view.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (view.IsCurrentCellDirty) view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            view.CellContentClick += (s, e) =>
            {
                UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
                if (cell != null && cell.Column.Style == ColumnStyle.CheckBox) view.EndEdit();
            };
            view.CellValueChanged += (s, e) =>
            {
                UltraGridCell cell = filling ? null : CellAt(e.RowIndex, e.ColumnIndex);
                if (cell != null && cell.Column.Style == ColumnStyle.CheckBox)
                    cell.Value = true.Equals(view[e.ColumnIndex, e.RowIndex].Value);
            };
            // Cell and header tooltips are shown by the grid's own ToolTip (Mono's DataGridView shows none).
            view.CellMouseEnter += (s, e) =>
            {
                string text = e.ColumnIndex < 0 || e.ColumnIndex >= shownColumns.Count ? null
                    : e.RowIndex < 0 ? shownColumns[e.ColumnIndex].Item1.Header.ToolTipText : CellAt(e.RowIndex, e.ColumnIndex)?.ToolTipText;
                if (string.IsNullOrEmpty(text)) toolTip.Hide(view);
                else toolTip.Show(text, view, view.PointToClient(Cursor.Position + new System.Drawing.Size(0, 20)));
            };
            view.CellMouseLeave += (s, e) => toolTip.Hide(view);
            view.CellPainting += (s, e) =>
            {
                UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
                System.Drawing.Image image = cell == null ? null : ImageOf(cell);
                if (image == null) return;
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                int w = Math.Min(image.Width, e.CellBounds.Width - 2), h = Math.Min(image.Height, e.CellBounds.Height - 2);
                e.Graphics.DrawImage(image, e.CellBounds.X + (e.CellBounds.Width - w) / 2, e.CellBounds.Y + (e.CellBounds.Height - h) / 2, w, h);
                e.Handled = true;
            };
        }

        public event CellEventHandler ClickCellButton;
        public event ClickCellEventHandler ClickCell;
        public event DoubleClickCellEventHandler DoubleClickCell;

        public UltraGridLayout DisplayLayout { get; }
        /// <summary>
        /// StyleLibraryName, TextRenderingMode and UpdateMode are only stored in this stub and
        /// nothing reads them, whereas the real grid applies the style library and uses UpdateMode
        /// to decide when cell edits are written to the data source.
        /// </summary>
        public string StyleLibraryName { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public UpdateMode UpdateMode { get; set; }

        internal UltraDataSource Source { get; private set; }

        public object DataSource
        {
            get { return Source; }
            set
            {
                if (Source != null) Source.Changed -= Touch;
                Source = (UltraDataSource)value;
                if (Source != null) Source.Changed += Touch;
                Touch();
            }
        }

        public UltraGridRow ActiveRow
        {
            get { SyncRows(); return activeRow; }
        }

        /// <summary>
        /// This RowsCollection only supports enumeration, unlike the real grid's rows collection,
        /// which also has Count and an indexer; each read also builds a new wrapper over the synced
        /// list.
        /// </summary>
        public RowsCollection Rows => new RowsCollection(SyncRows());

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        // The band showing the data source: the one with its band key (created if the designer added
        // none), completed with the data source's columns.
        internal UltraGridBand Band()
        {
            List<UltraGridBand> bands = DisplayLayout.BandsSerializer.List;
            if (Source == null) return bands.FirstOrDefault();
            UltraGridBand band = bands.FirstOrDefault(b => b.Key == Source.Band.Key);
            if (band == null)
            {
                band = new UltraGridBand(Source.Band.Key, -1) { Grid = this };
                bands.Insert(0, band);
            }
            foreach (UltraDataColumn column in Source.Band.Columns.List.ToList())
                if (!band.Columns.List.Any(c => c.Key == column.Key))
                    band.Columns.Add(new UltraGridColumn(column.Key));
            return band;
        }

        internal bool IsBound(UltraGridColumn column)
        {
            return Source != null && Source.Band.Columns.Contains(column.Key);
        }

        // One grid row per data row; a data row keeps its grid row (unbound values, appearances).
        private List<UltraGridRow> SyncRows()
        {
            List<UltraDataRow> data = Source == null ? new List<UltraDataRow>() : Source.Rows.List;
            if (!rows.Select(r => r.DataRow).SequenceEqual(data))
            {
                Dictionary<UltraDataRow, UltraGridRow> old = rows.ToDictionary(r => r.DataRow);
                rows = data.Select(d => old.ContainsKey(d) ? old[d] : new UltraGridRow(this, d)).ToList();
                if (!rows.Contains(activeRow)) activeRow = rows.FirstOrDefault();
            }
            return rows;
        }

        // Changes are shown once the caller's work is done (also keeps the view out of its own events).
        internal void Touch()
        {
            if (pending || !IsHandleCreated) return;
            pending = true;
            BeginInvoke((Action)RefreshView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshView();
        }

        private void RefreshView()
        {
            pending = false;
            if (IsDisposed) return;
            filling = true;
            UltraGridBand band = Band();
            List<UltraGridColumn> columns = band == null ? new List<UltraGridColumn>() : band.Columns.List
                .Select((c, i) => new { c, i }).OrderBy(x => x.c.Header.VisiblePosition >= 0 ? x.c.Header.VisiblePosition : x.i).Select(x => x.c).ToList();
            List<Tuple<UltraGridColumn, ColumnStyle>> layout = columns.Select(c => Tuple.Create(c, c.Style)).ToList();
            if (!layout.SequenceEqual(shownColumns))
            {
                view.Rows.Clear();
                view.Columns.Clear();
                foreach (UltraGridColumn c in columns)
                {
                    DataGridViewColumn dc = c.Style == ColumnStyle.CheckBox ? new DataGridViewCheckBoxColumn()
                        : c.Style == ColumnStyle.Button ? new DataGridViewButtonColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    // Only checkbox columns accept edits in this stub; CellActivation,
                    // CellClickAction and the override's AllowUpdate are ignored, whereas the real
                    // grid uses them to decide which cells can be edited.
                    dc.ReadOnly = c.Style != ColumnStyle.CheckBox;
                    // Columns never sort here, while in the real grid a SortMulti header click
                    // action sorts by the clicked headers; the stub ignores HeaderClickAction.
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    view.Columns.Add(dc);
                }
                shownColumns = layout;
            }
            for (int j = 0; j < columns.Count; j++)
            {
                UltraGridColumn c = columns[j];
                DataGridViewColumn dc = view.Columns[j];
                // A column with no Width gets MaxWidth as its fixed width in this stub, whereas
                // the real grid treats MaxWidth only as an upper limit on the width.
                int width = c.Width > 0 ? c.Width : c.MaxWidth;
                dc.HeaderText = c.Header.Caption;
                dc.MinimumWidth = Math.Max(2, c.MinWidth);
                dc.AutoSizeMode = width > 0 ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
                if (width > 0) dc.Width = width;
            }
            shownRows = SyncRows();
            if (view.Rows.Count != shownRows.Count)
            {
                view.Rows.Clear();
                if (shownRows.Count > 0 && columns.Count > 0) view.Rows.Add(shownRows.Count);
            }
            for (int i = 0; i < view.Rows.Count; i++)
                for (int j = 0; j < columns.Count; j++)
                {
                    UltraGridCell cell = shownRows[i].Cell(columns[j]);
                    DataGridViewCell vc = view[j, i];
                    object value = cell.Value;
                    if (columns[j].Style == ColumnStyle.CheckBox) value = value != null && value.ToString() == "True";
                    if (!Equals(vc.Value, value)) vc.Value = value;
                    vc.Style.ForeColor = cell.Appearance.ForeColor;
                    // Only the fore colours of a cell's own appearances reach the view; the
                    // layout, override, row and band appearances are not merged in as the real
                    // grid does.
                    vc.Style.SelectionForeColor = cell.Row == activeRow && !cell.ActiveAppearance.ForeColor.IsEmpty
                        ? cell.ActiveAppearance.ForeColor : cell.SelectedAppearance.ForeColor;
                }
            int active = shownRows.IndexOf(activeRow);
            if (active < 0 || view.Rows.Count == 0)
            {
                view.CurrentCell = null;
                view.ClearSelection();
            }
            else if (view.CurrentCell == null || view.CurrentCell.RowIndex != active)
                view.CurrentCell = view[0, active];
            view.Invalidate();
            filling = false;
        }

        private UltraGridCell CellAt(int row, int column)
        {
            if (row < 0 || column < 0 || row >= shownRows.Count || column >= shownColumns.Count) return null;
            return shownRows[row].Cell(shownColumns[column].Item1);
        }

        // Button cells show their ButtonAppearance image; other cells their (active) appearance image.
        private System.Drawing.Image ImageOf(UltraGridCell cell)
        {
            Func<Appearance, object> image = a => a.Image ?? a.ImageBackground;
            if (cell.Column.Style == ColumnStyle.Button) return image(cell.ButtonAppearance) as System.Drawing.Image;
            return ((cell.Row == activeRow ? image(cell.ActiveAppearance) : null) ?? image(cell.Appearance)) as System.Drawing.Image;
        }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid grid;

        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            BandsSerializer = new BandsCollection(grid);
        }

        /// <summary>
        /// The layout's appearances, border style, scroll settings and group-by box are only stored
        /// in this stub and never drawn, whereas the real grid renders with them.
        /// </summary>
        public Appearance Appearance { get; set; } = new Appearance();
        public AutoFitStyle AutoFitStyle { get; set; }
        public BandsCollection BandsSerializer { get; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }

        public BandsCollection Bands
        {
            get { grid.Band(); return BandsSerializer; }
        }

        // Column sizing only changes looks.
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType, bool spanAllBands) { }
    }

    public class UltraGridOverride
    {
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance RowAppearance { get; set; } = new Appearance();
        public DefaultableBoolean RowSelectors { get; set; }
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance PromptAppearance { get; set; } = new Appearance();
    }

    public class BandsCollection
    {
        private readonly UltraGrid grid;
        internal readonly List<UltraGridBand> List = new List<UltraGridBand>();

        internal BandsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        public UltraGridBand this[int index] => List[index];

        public UltraGridBand this[string key] =>
            List.FirstOrDefault(b => b.Key == key) ?? throw new ArgumentException("Key not found: " + key, nameof(key));

        public void Add(UltraGridBand band)
        {
            band.Grid = grid;
            List.Add(band);
        }
    }

    public class UltraGridBand
    {
        /// <summary>
        /// The parent index is ignored, so every band here is a root band, while the real grid uses
        /// it to nest the band under the band at that index.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection(this);
        }

        internal string Key { get; }
        internal UltraGrid Grid { get; set; }
        public ColumnsCollection Columns { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();

        // Appends a row to the bound data source and returns its grid row.
        public UltraGridRow AddNew()
        {
            Grid.Source.Rows.Add();
            return Grid.Rows.Last();
        }

        // Column sizing only changes looks.
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType) { }
    }

    public class ColumnsCollection
    {
        private readonly UltraGridBand band;
        internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public UltraGridColumn this[string key] =>
            List.FirstOrDefault(c => c.Key == key) ?? throw new ArgumentException("Key not found: " + key, nameof(key));

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns)
                Add(column);
        }

        internal void Add(UltraGridColumn column)
        {
            column.Band = band;
            List.Add(column);
        }
    }

    public class UltraGridColumn
    {
        public UltraGridColumn(string key)
        {
            Key = key;
            Header.Caption = key;
        }

        // A column whose key is not in the data source is unbound; the index is its designer position.
        public UltraGridColumn(string key, int index) : this(key) { }

        public string Key { get; }
        public UltraGridBand Band { get; internal set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public UltraGridColumnHeader Header { get; } = new UltraGridColumnHeader();
        public int MaxWidth { get; set; }
        public int MinWidth { get; set; }
        public ColumnStyle Style { get; set; }
        public int Width { get; set; }
    }

    public class UltraGridColumnHeader
    {
        public string Caption { get; set; }
        public string ToolTipText { get; set; }
        public int VisiblePosition { get; set; } = -1;
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> rows;

        internal RowsCollection(List<UltraGridRow> rows)
        {
            this.rows = rows;
        }

        public IEnumerator<UltraGridRow> GetEnumerator() => rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => rows.GetEnumerator();
    }

    public class UltraGridRow
    {
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal UltraGridRow(UltraGrid grid, UltraDataRow dataRow)
        {
            Grid = grid;
            DataRow = dataRow;
            Cells = new CellsCollection(this);
        }

        internal UltraGrid Grid { get; }
        internal UltraDataRow DataRow { get; }
        public CellsCollection Cells { get; }

        internal UltraGridCell Cell(UltraGridColumn column)
        {
            UltraGridCell cell;
            if (!cells.TryGetValue(column, out cell))
                cells[column] = cell = new UltraGridCell(this, column);
            return cell;
        }
    }

    public class CellsCollection
    {
        private readonly UltraGridRow row;

        internal CellsCollection(UltraGridRow row)
        {
            this.row = row;
        }

        public UltraGridCell this[string key] => row.Cell(row.Grid.Band().Columns[key]);
    }

    public class UltraGridCell
    {
        private object value;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
            Appearance = new Appearance { Changed = row.Grid.Touch };
            ActiveAppearance = new Appearance { Changed = row.Grid.Touch };
            SelectedAppearance = new Appearance { Changed = row.Grid.Touch };
            ButtonAppearance = new Appearance { Changed = row.Grid.Touch };
        }

        internal UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public Appearance Appearance { get; }
        public Appearance ActiveAppearance { get; }
        public Appearance SelectedAppearance { get; }
        public Appearance ButtonAppearance { get; }

        public string ToolTipText { get; set; }

        // Bound cells read and write the data row; unbound cells keep their own value.
        public object Value
        {
            get { return Row.Grid.IsBound(Column) ? Row.DataRow[Column.Key] : value; }
            set
            {
                if (Row.Grid.IsBound(Column))
                    Row.DataRow[Column.Key] = value;
                else
                {
                    this.value = value;
                    Row.Grid.Touch();
                }
            }
        }
    }
}
