using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevExpress.StandIn;
using DocGen;
using MySqlConnector;
using Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DocGen.Tests
{
	/// <summary>
	/// Each test starts on empty tables of the DOCGEN_DB database and puts in its own data; the
	/// dialog is driven as a user would, through its controls.
	/// </summary>
	public abstract class TestBase
	{
		protected static readonly string Connection = Environment.GetEnvironmentVariable("DOCGEN_DB");
		protected Tools oTools = new Tools(Connection, "tester", "DocGenTests");

		protected TestBase()
		{
			foreach (string sTable in new[] { "NGEN_TEMPLATE_MASTER", "GENEALOGY", "ORDER_MASTER", "DP_LEVEL_PROJECT", "DP_LEVEL_DOC", "ORDER_DOC_NUM_TEMPLATE", "SCREEN_PERMISSION" })
				Exec("DELETE FROM " + sTable);
		}

		protected static object Scalar(string vsSql, params object[] voValues)
		{
			using (MySqlConnection oConn = new MySqlConnection(Connection))
			using (MySqlCommand oCmd = new MySqlCommand(vsSql, oConn))
			{
				oConn.Open();
				for (int i = 0; i < voValues.Length; i++)
					oCmd.Parameters.AddWithValue("@p" + i, voValues[i]);
				return oCmd.ExecuteScalar();
			}
		}

		protected static void Exec(string vsSql, params object[] voValues) { Scalar(vsSql, voValues); }

		/// <summary>A numbering template with code T{id} and description "Template {id}".</summary>
		protected static void Template(int viId, int viModuleId, string vsPattern)
		{
			Exec("INSERT INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, MODULE_ID, TEMPLATE_CODE, TEMPLATE_DESC, NUMBER_PATTERN) VALUES (@p0, @p1, @p2, @p3, @p4)",
				viId, viModuleId, "T" + viId, "Template " + viId, vsPattern);
		}

		protected static long LastNumber(int viTemplateId)
		{
			return Convert.ToInt64(Scalar("SELECT LAST_NUMBER FROM NGEN_TEMPLATE_MASTER WHERE TEMPLATE_ID = @p0", viTemplateId));
		}

		/// <summary>The order DataSet a host program hands to DocGen.</summary>
		protected static DataSet Order(object voOrderId, string vsGenealogy, int viDocGenoKey)
		{
			DataSet oDs = new DataSet();
			DataTable oDt = oDs.Tables.Add();
			foreach (string sColumn in new[] { "ORDER_ID", "ORDER_NO", "GENEALOGY_STRING", "DOC_GENO_KEY" })
				oDt.Columns.Add(sColumn);
			oDt.Rows.Add(voOrderId, "ORD" + voOrderId, vsGenealogy, viDocGenoKey);
			return oDs;
		}

		/// <summary>
		/// Runs the call; once a frmDocGen shows, the user acts on it. A form the user leaves open is
		/// hidden and any other window closed, so a fault fails the test instead of hanging it.
		/// </summary>
		protected static T WithDialog<T>(Func<T> voCall, Action<frmDocGen> voUser)
		{
			Exception oFailure = null;
			bool bActed = false;
			T oResult;
			using (Timer oTimer = new Timer { Interval = 100 })
			{
				oTimer.Tick += (s, e) =>
				{
					foreach (Form oOther in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is frmDocGen)).ToArray())
					{
						oFailure = oFailure ?? new InvalidOperationException("A window opened: " + oOther.Text);
						oOther.Close();
					}
					frmDocGen oForm = Application.OpenForms.OfType<frmDocGen>().FirstOrDefault(f => f.Visible);
					if (oForm == null)
						return;
					if (!bActed)
					{
						bActed = true;
						try { voUser(oForm); }
						catch (Exception ex) { oFailure = ex; }
					}
					if (oForm.Visible)
						oForm.Hide();
				};
				oTimer.Start();
				oResult = voCall();
			}
			if (oFailure != null)
				ExceptionDispatchInfo.Capture(oFailure).Throw();
			return oResult;
		}

		protected static T Find<T>(Form voForm, string vsName) where T : Control
		{
			return (T)voForm.Controls.Find(vsName, true).Single();
		}

		private static ListView List(Form voForm, string vsName)
		{
			return (ListView)Find<RowList>(voForm, vsName).Controls[0];
		}

		/// <summary>The TEMPLATE_IDs the tree list shows, in order, and the focused one.</summary>
		protected static string Shown(Form voForm)
		{
			ListView oList = List(voForm, "xtlLI");
			return string.Join(",", oList.Items.Cast<ListViewItem>().Select(i => ((DataRowView)i.Tag)["TEMPLATE_ID"]))
				+ " focused " + Find<DevExpress.XtraTreeList.TreeList>(voForm, "xtlLI").FocusedNode["TEMPLATE_ID"];
		}

		/// <summary>Clicks the row of the template in the list, or double-clicks it.</summary>
		protected static void Click(Form voForm, string vsName, int viTemplateId, bool vbDouble = false)
		{
			ListView oList = List(voForm, vsName);
			oList.Items.Cast<ListViewItem>().Single(i => ((DataRowView)i.Tag)["TEMPLATE_ID"].ToString() == viTemplateId.ToString()).Selected = true;
			if (vbDouble)
				typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(oList, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
		}
	}
}
