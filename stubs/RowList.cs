// Stand-in for DevExpress (commercial, not served): the part shared by the TreeList and GridControl
// stand-ins. A list of rows bound to a DataView, one item per row, showing the visible columns;
// a click focuses and selects a row, and the focused row is the selection.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.StandIn
{
	public class ColumnOptions
	{
		public bool AllowEdit { get; set; }
		public bool ReadOnly { get; set; }
		public bool AllowMoveToCustomizationForm { get; set; }
		public bool ShowInCustomizationForm { get; set; }
	}

	/// <summary>
	/// A column of either stand-in; the resx sets Caption, Visible, VisibleIndex and Width.
	/// </summary>
	public class Column
	{
		public string FieldName { get; set; }
		public string Name { get; set; }
		public string Caption { get; set; }
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; }
		public int Width { get; set; } = 100;
		public ColumnOptions OptionsColumn { get; } = new ColumnOptions();
	}

	/// <summary>
	/// The option groups set in the designer; the stand-in keeps them and needs none of them.
	/// </summary>
	public class ViewOptions
	{
		public bool Editable { get; set; }
		public bool EnableColumnMenu { get; set; }
		public bool EnableFooterMenu { get; set; }
		public bool EnableGroupPanelMenu { get; set; }
		public bool EnableAppearanceFocusedCell { get; set; }
		public bool ShowFocusedFrame { get; set; }
		public bool ShowRoot { get; set; }
		public bool AllowFilter { get; set; }
		public bool ColumnAutoWidth { get; set; }
		public bool ShowAutoFilterRow { get; set; }
		public bool ShowGroupPanel { get; set; }
		public bool MultiSelect { get; set; }
	}

	public abstract class RowList : Control, ISupportInitialize
	{
		private readonly ListView oList = new ListView();
		private ListViewItem oFocused;
		private object oDataSource;

		public RowList()
		{
			oList.View = View.Details;
			oList.FullRowSelect = true;
			oList.MultiSelect = false;
			oList.HideSelection = false;
			oList.Dock = DockStyle.Fill;
			oList.ItemSelectionChanged += (s, e) => { if (e.IsSelected) oFocused = e.Item; };
			oList.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			Controls.Add(oList);
		}

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>The columns that may show.</summary>
		protected abstract IEnumerable<Column> BoundColumns { get; }

		/// <summary>
		/// A DataView: shows one item per row, with the visible columns in their VisibleIndex
		/// order, and focuses the first row.
		/// </summary>
		public object DataSource
		{
			get { return oDataSource; }
			set { oDataSource = value; Bind(value); }
		}

		private void Bind(object voDataSource)
		{
			Column[] aoShown = BoundColumns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToArray();
			ClearRows();
			oList.Columns.Clear();
			foreach (Column oCol in aoShown)
				oList.Columns.Add(oCol.Caption, oCol.Width);
			foreach (DataRowView oRow in (DataView)voDataSource)
			{
				ListViewItem oItem = new ListViewItem(aoShown.Select(c => oRow[c.FieldName].ToString()).ToArray());
				oItem.Tag = oRow;
				oList.Items.Add(oItem);
			}
			if (oList.Items.Count > 0)
				FocusItem(oList.Items[0]);
		}

		protected void ClearRows()
		{
			oList.Items.Clear();
			oFocused = null;
		}

		protected IEnumerable<ListViewItem> Items { get { return oList.Items.Cast<ListViewItem>(); } }

		protected ListViewItem FocusedItem { get { return oFocused; } }

		protected void FocusItem(ListViewItem voItem)
		{
			oList.SelectedItems.Clear();
			oFocused = voItem;
			if (voItem != null)
			{
				voItem.Selected = true;
				voItem.Focused = true;
			}
		}
	}
}
