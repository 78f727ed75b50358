// Stand-in for DevExpress XtraTreeList (commercial, not served): a flat list of nodes, one per row
// of the bound DataView (no parent field is set), with only the members frmDocGen uses.
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.StandIn;

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListColumn : Column { }
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode
	{
		internal readonly ListViewItem ListItem;

		internal TreeListNode(ListViewItem voItem) { ListItem = voItem; }

		/// <summary>The row's value of that field, whether or not a column shows it.</summary>
		public object this[object voFieldName] { get { return ((DataRowView)ListItem.Tag)[voFieldName.ToString()]; } }
	}
}

namespace DevExpress.XtraTreeList
{
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraTreeList.Nodes;

	public class TreeListNodes
	{
		private readonly TreeList oTree;

		internal TreeListNodes(TreeList voTree) { oTree = voTree; }

		public int Count { get { return oTree.AllNodes.Count(); } }
		public TreeListNode FirstNode { get { return oTree.AllNodes.FirstOrDefault(); } }
	}

	/// <summary>The selected nodes; with single selection, the focused node. Out of range gives null.</summary>
	public class TreeListMultiSelection
	{
		private readonly TreeList oTree;

		internal TreeListMultiSelection(TreeList voTree) { oTree = voTree; }

		public int Count { get { return oTree.FocusedNode == null ? 0 : 1; } }
		public TreeListNode this[int viIndex] { get { return viIndex == 0 ? oTree.FocusedNode : null; } }
	}

	public class TreeList : RowList
	{
		public TreeList()
		{
			Nodes = new TreeListNodes(this);
			Selection = new TreeListMultiSelection(this);
		}

		public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
		public ViewOptions OptionsBehavior { get; } = new ViewOptions();
		public ViewOptions OptionsMenu { get; } = new ViewOptions();
		public ViewOptions OptionsSelection { get; } = new ViewOptions();
		public ViewOptions OptionsView { get; } = new ViewOptions();
		public string KeyFieldName { get; set; }
		public TreeListNodes Nodes { get; private set; }
		public TreeListMultiSelection Selection { get; private set; }

		protected override IEnumerable<Column> BoundColumns { get { return Columns; } }

		internal IEnumerable<TreeListNode> AllNodes { get { return Items.Select(i => new TreeListNode(i)); } }

		public TreeListNode FocusedNode
		{
			get { return FocusedItem == null ? null : new TreeListNode(FocusedItem); }
			set { FocusItem(value == null ? null : value.ListItem); }
		}

		/// <summary>The first node whose field holds the value, compared as text so an int finds a long.</summary>
		public TreeListNode FindNodeByFieldValue(string vsFieldName, object voValue)
		{
			string sValue = System.Convert.ToString(voValue, CultureInfo.InvariantCulture);
			return AllNodes.FirstOrDefault(n => System.Convert.ToString(n[vsFieldName], CultureInfo.InvariantCulture) == sValue);
		}

		public void MakeNodeVisible(TreeListNode voNode) { voNode.ListItem.EnsureVisible(); }

		public void ClearNodes() { ClearRows(); }
	}
}
