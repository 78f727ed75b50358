// Stand-in for DevExpress XtraGrid (commercial, not served): a grid control showing its main view's
// columns over the bound DataView, with only the members frmDocGen uses.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DevExpress.StandIn;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn : Column { }
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }
		public ViewOptions OptionsCustomization { get; } = new ViewOptions();
		public ViewOptions OptionsMenu { get; } = new ViewOptions();
		public ViewOptions OptionsSelection { get; } = new ViewOptions();
		public ViewOptions OptionsView { get; } = new ViewOptions();

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridView : BaseView
	{
		public List<GridColumn> Columns { get; } = new List<GridColumn>();
		public Rectangle CustomizationFormBounds { get; set; }

		/// <summary>The row of the grid's focused row, or null when the grid has none.</summary>
		public DataRow GetFocusedDataRow() { return GridControl.FocusedRow; }
	}
}

namespace DevExpress.XtraGrid
{
	public class GridControl : RowList
	{
		public BaseView MainView { get; set; }
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();
		public BaseView FocusedView { get { return MainView; } }

		protected override IEnumerable<Column> BoundColumns { get { return ((GridView)MainView).Columns; } }

		internal DataRow FocusedRow { get { return FocusedItem == null ? null : ((DataRowView)FocusedItem.Tag).Row; } }
	}
}
