// Stand-in for DevExpress.XtraGrid.Views.BandedGrid (DevExpress WinForms, not served): bands order the columns; rows of a band are shown one after another.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridOptionsView : GridOptionsView
    {
        public bool ShowBands { get; set; } = true;
    }

    public class GridBandOptions
    {
        public bool ShowCaption { get; set; } = true;
    }

    public class GridBand
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public int RowCount { get; set; } = 1;
        public GridBandOptions OptionsBand { get; } = new GridBandOptions();
        public List<BandedGridColumn> Columns { get; } = new List<BandedGridColumn>();
    }

    public class GridBandCollection : List<GridBand> { }

    public class BandedGridColumn : GridColumn
    {
        private GridBand ownerBand;

        public GridBand OwnerBand
        {
            get => ownerBand;
            set
            {
                ownerBand?.Columns.Remove(this);
                ownerBand = value;
                ownerBand?.Columns.Add(this);
            }
        }

        public int RowIndex { get; set; }
        public int ColVIndex { get; set; }
        public int RowCount { get; set; } = 1;
    }

    public class BandedGridView : GridView
    {
        public BandedGridView()
        {
            base.OptionsView = new BandedGridOptionsView();
        }

        public new BandedGridOptionsView OptionsView => (BandedGridOptionsView)base.OptionsView;

        public GridBandCollection Bands { get; } = new GridBandCollection();

        public void SetColumnPosition(GridColumn column, int rowIndex, int colIndex)
        {
            if (column is BandedGridColumn banded)
            {
                banded.RowIndex = rowIndex;
                banded.ColVIndex = colIndex;
            }
        }

        /// <summary>
        /// Columns form one flat sequence ordered by band VisibleIndex, then RowIndex, then
        /// ColVIndex, and a hidden band does not hide its columns, while DevExpress stacks a band's
        /// rows above one another and hides the columns of a hidden band.
        /// </summary>
        protected override IEnumerable<GridColumn> OrderedColumns() =>
            Columns.Where(c => c.Visible)
                .OrderBy(c => (c as BandedGridColumn)?.OwnerBand?.VisibleIndex ?? 0)
                .ThenBy(c => (c as BandedGridColumn)?.RowIndex ?? 0)
                .ThenBy(c => (c as BandedGridColumn)?.ColVIndex ?? c.VisibleIndex)
                .ThenBy(c => c.VisibleIndex);
    }

    public class AdvBandedGridView : BandedGridView { }
}
