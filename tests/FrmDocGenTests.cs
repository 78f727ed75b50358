/*
 * Tests the template dialog. Each test seeds tables through Exec and Template, opens the form
 * inside WithDialog, and acts on it in the callback with Click, Find and Shown. It then checks the
 * form's outputs or the LAST_NUMBER stored for a template. The tests cover the picker, generation
 * with the form reused after it closes, the order of template lists and screen permissions.
 */
using System.Data;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace DocGen.Tests
{
	public class FrmDocGenTests : TestBase
	{
		private const int DOCUMENT = (int)Constants.Module.DOCUMENT;

		/// <summary>Document templates 51 "Template 51", 52 and 53.</summary>
		private static void DocumentTemplates()
		{
			// Each template's pattern is "N" plus its id plus the number, so the first number from
			// template 53 is "N53-1".
			foreach (int iId in new[] { 51, 52, 53 })
				Template(iId, DOCUMENT, "N" + iId + "-{NUMBER}");
		}

		[Fact]
		public void PickerForADocument_ReturnsTheChosenTemplate_AndIssuesNoNumber()
		{
			DocumentTemplates();
			DataSet oDsFilled = new DataSet();
			// The true flag asks for picker mode; the order is id 1 with no genealogy and document
			// genealogy key 0.
			frmDocGen oForm = new frmDocGen(Order(1, "", 0), ref oDsFilled, true, ref oTools);

			// OK must hide the form rather than dispose it, because the same instance is shown
			// again below.
			WithDialog(() => oForm.ShowDialog(), f => { Click(f, "grdNumberingTemplate", 52); Find<Button>(f, "btnOk").PerformClick(); Assert.False(f.Visible); });
			Assert.Equal("52", oForm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"]);
			Assert.Equal("Template 52", oForm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"]);

			// The second showing chooses with a double-click on row 53 instead of OK, and the
			// choice replaces 52.
			WithDialog(() => oForm.ShowDialog(), f => Click(f, "xtlLI", 53, true));
			Assert.Equal("53", oForm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"]);
			Assert.Equal(0, oForm.OperationStatus);
			// A picker only returns the choice: the status stays 0 and neither template's
			// LAST_NUMBER moves.
			Assert.Equal(0, LastNumber(52) + LastNumber(53));
		}

		[Fact]
		public void Generation_WithoutUpdateFlags_StaysReadableAfterClose()
		{
			DocumentTemplates();
			frmDocGen oForm = new frmDocGen(Order(1, "", 0), ref oTools, false);

			WithDialog(() => oForm.ShowDialog(), f => { Click(f, "xtlLI", 53); Find<Button>(f, "btnOk").PerformClick(); });
			// Reopening and closing the form afterwards must neither dispose it nor clear the
			// number issued by the first showing.
			WithDialog(() => oForm.ShowDialog(), f => f.Close());

			Assert.False(oForm.IsDisposed);
			Assert.Equal((int)Constants.OperationStatus.SUCCESS, oForm.OperationStatus);
			Assert.Equal("N53-1", oForm.DocumentNumber);
			Assert.Equal(53, oForm.TemplateId);
			// This constructor gets no update-flag DataSet, so the form's own stays without
			// tables.
			Assert.Empty(oForm.oDsUpdateFlag.Tables);
		}

		/// <summary>
		/// Own templates; a fixed or a changeable project template; a fixed or a changeable
		/// document-level template of the genealogy.
		/// </summary>
		[Theory]
		[InlineData("own", "52,53 focused 52")]
		[InlineData("project fixed", "52 focused 52")]
		[InlineData("project changeable", "51,52,53 focused 52")]
		[InlineData("document fixed", "53 focused 53")]
		[InlineData("document changeable", "51,52,53 focused 53")]
		public void TemplateList_OnLoad(string vsCase, string vsShown)
		{
			DocumentTemplates();
			// Order 1 belongs to project 5, and genealogy 7 is the document under it.
			Exec("INSERT INTO ORDER_MASTER VALUES (1, 5)");
			Exec("INSERT INTO GENEALOGY VALUES (7, 'P5/D7')");
			if (vsCase == "own")
				Exec("INSERT INTO ORDER_DOC_NUM_TEMPLATE VALUES (1, 52), (1, 53)");
			if (vsCase.StartsWith("project"))
				Exec("INSERT INTO DP_LEVEL_PROJECT VALUES (5, 52, @p0)", vsCase.EndsWith("fixed") ? 0 : 1);
			// The document-level row with 53 exists in every case. The "own" and "project"
			// expectations still show 52, so own templates and project templates outrank it.
			// "project changeable" shows all three templates with 52 focused.
			Exec("INSERT INTO DP_LEVEL_DOC VALUES (7, 53, @p0)", vsCase == "document fixed" ? 0 : 1);
			DataSet oDsFilled = new DataSet();
			frmDocGen oForm = new frmDocGen(Order(1, "P5/D7", 0), ref oDsFilled, true, ref oTools);

			string sShown = null;
			WithDialog(() => oForm.ShowDialog(), f => sShown = Shown(f));
			Assert.Equal(vsShown, sShown);
		}

		[Fact]
		public void ScreenPermissions_DisableWhatTheLoginMayNotUse()
		{
			Tools oRestricted = new Tools(Connection, "restricted", "DocGenTests");
			// Only btnOk is denied to "restricted". The btnCancel row has CAN_USE 1, and the xtlLI
			// denial belongs to another login, so both of those stay enabled.
			Exec("INSERT INTO SCREEN_PERMISSION VALUES ('restricted', 'DocGen.dll', 'frmDocGen', 'btnOk', 0), ('restricted', 'DocGen.dll', 'frmDocGen', 'btnCancel', 1), ('tester', 'DocGen.dll', 'frmDocGen', 'xtlLI', 0)");
			frmDocGen oForm = new frmDocGen(Order(1, "", 0), ref oRestricted, true);

			bool bOk = true, bCancel = false, bList = false;
			WithDialog(() => oForm.ShowDialog(), f => { bOk = Find<Button>(f, "btnOk").Enabled; bCancel = Find<Button>(f, "btnCancel").Enabled; bList = Find<Control>(f, "xtlLI").Enabled; });
			Assert.False(bOk);
			Assert.True(bCancel);
			Assert.True(bList);
		}
	}
}
