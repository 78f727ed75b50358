/*
 * Tests Generator.Generate across the ways a template is chosen: templates owned by the order
 * through the dialog (OK, double-click, Cancel), a project template, a document-level template and
 * the generic order-document template. It also covers bad order details and broken map fields. The
 * fields collect Generate's ref outputs; xUnit builds a new instance for each test, so they start
 * fresh every time.
 */
using System;
using System.Data;
using System.IO;
using Shared;
using Xunit;

namespace DocGen.Tests
{
	public class GeneratorTests : TestBase
	{
		private string sNumber = "";
		private string sErr = "";
		private DataSet oDsUpdateFlag = new DataSet();
		private int iTemplateId = 0;

		/// <summary>
		/// Map fields default to null, so LOGIN_NAME must still come out as the login name, as the
		/// number below shows.
		/// </summary>
		private int Generate(DataSet voDsOrder, DataSet voDsMapField = null)
		{
			return new Generator(ref oTools).Generate(voDsOrder, ref sNumber, ref sErr, voDsMapField, ref oDsUpdateFlag, ref iTemplateId);
		}

		private void OrderOwning(int viOrderId, params int[] vaiTemplateIds)
		{
			Exec("INSERT INTO ORDER_MASTER (ORDER_ID) VALUES (@p0)", viOrderId);
			foreach (int iId in vaiTemplateIds)
			{
				// "{NUMBER:000}" pads to three digits and "{LOGIN_NAME}" takes the mapped login.
				Template(iId, (int)Constants.Module.DOCUMENT, "O" + iId + "-{LOGIN_NAME}-{NUMBER:000}");
				Exec("INSERT INTO ORDER_DOC_NUM_TEMPLATE VALUES (@p0, @p1)", viOrderId, iId);
			}
		}

		[Fact]
		public void OrderOwningTemplates_OkGeneratesFromThePickedTemplate()
		{
			OrderOwning(1, 11, 12);
			string sShown = null;
			int iRet = WithDialog(() => Generate(Order(1, "", 0)), f => { sShown = Shown(f); Click(f, "xtlLI", 12); Find<System.Windows.Forms.Button>(f, "btnOk").PerformClick(); });

			// The first owned template is focused by default. Choosing 12 gives "O12-tester-001":
			// 12, then login "tester", then number 1 padded to "001".
			Assert.Equal("11,12 focused 11", sShown);
			Assert.Equal(1, iRet);
			Assert.Equal("O12-tester-001", sNumber);
			Assert.Equal(12, iTemplateId);
			Assert.Equal(12, oDsUpdateFlag.Tables[0].Rows[0]["TEMPLATE_ID"]);
			// LAST_NUMBER comes back as a long, so the expected value is written as 1L.
			Assert.Equal(1L, oDsUpdateFlag.Tables[0].Rows[0]["LAST_NUMBER"]);
			Assert.Equal(0, LastNumber(11));
		}

		[Fact]
		public void OrderOwningTemplates_DoubleClickGenerates()
		{
			OrderOwning(1, 11, 12);
			int iRet = WithDialog(() => Generate(Order(1, "", 0)), f => Click(f, "xtlLI", 11, true));

			Assert.Equal(1, iRet);
			Assert.Equal("O11-tester-001", sNumber);
			Assert.Equal(11, iTemplateId);
		}

		[Fact]
		public void OrderOwningTemplates_CancelReturnsZeroAndIssuesNothing()
		{
			OrderOwning(1, 11);
			int iRet = WithDialog(() => Generate(Order(1, "", 0)), f => Find<System.Windows.Forms.Button>(f, "btnCancel").PerformClick());

			// Cancel returns 0 and leaves the number empty and the counter untouched.
			Assert.Equal(0, iRet);
			Assert.Equal("", sNumber);
			Assert.Equal(0, LastNumber(11));
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void ProjectTemplate_IsUsedWhateverItsChangeFlag(int viCanChange)
		{
			Template(21, (int)Constants.Module.DOCUMENT, "P-{NUMBER}");
			Exec("INSERT INTO ORDER_MASTER VALUES (1, 5)");
			Exec("INSERT INTO DP_LEVEL_PROJECT VALUES (5, 21, @p0)", viCanChange);

			// Generate runs outside WithDialog, so a project template is expected to be used
			// without showing the list, whatever its change flag.
			Assert.Equal(1, Generate(Order(1, "", 0)));
			Assert.Equal("P-1", sNumber);
			Assert.Equal(21, iTemplateId);
			Assert.Equal(21, oDsUpdateFlag.Tables[0].Rows[0]["TEMPLATE_ID"]);
		}

		/// <summary>A project template that issues no number: the error is shown and -1 returned.</summary>
		[Fact]
		public void ProjectTemplate_ThatFails_ReturnsMinusOne()
		{
			Exec("INSERT INTO ORDER_MASTER VALUES (1, 5)");
			Exec("INSERT INTO DP_LEVEL_PROJECT VALUES (5, 21, 0)");

			int iRet = 0;
			// Template 21 has no numbering row, so the error window opens. WithDialog's empty
			// callback makes that an exception, and Record.Exception catches it so the return code
			// and sErr can still be checked.
			Exception oShown = Record.Exception(() => WithDialog(() => iRet = Generate(Order(1, "", 0)), f => { }));
			Assert.Equal(-1, iRet);
			Assert.Equal("No numbering template for TEMPLATE 21.", sErr);
			Assert.Equal("A window opened: DocGenTests", oShown?.Message);
		}

		[Theory]
		[InlineData(0)]
		[InlineData(2)]
		public void DocumentLevelTemplate_IsUsedWithoutAProjectTemplate(int viCanChange)
		{
			Template(31, (int)Constants.Module.DOCUMENT, "D-{NUMBER:00}");
			Exec("INSERT INTO ORDER_MASTER VALUES (1, 5)");
			Exec("INSERT INTO GENEALOGY VALUES (7, 'P5/D7')");
			Exec("INSERT INTO DP_LEVEL_DOC VALUES (7, 31, @p0)", viCanChange);

			// "{NUMBER:00}" turns the first number into "D-01"; change flags 0 and 2 both count as
			// no project template.
			Assert.Equal(1, Generate(Order(1, "", 7)));
			Assert.Equal("D-01", sNumber);
			Assert.Equal(31, iTemplateId);
		}

		/// <summary>No document genealogy; one without a document-level row; one whose row has no template.</summary>
		[Theory]
		[InlineData(0)]
		[InlineData(7)]
		[InlineData(8)]
		public void GenericOrderDocumentTemplate_IsUsedWhenNoneOtherIs(int viDocGenoKey)
		{
			// The generic template is kept under object id 201, not under the document module id
			// 2.
			Template(41, (int)NucleusEnumerators.Nucleus_Objects.Nucleus_ORDER_DOC, "G-{NUMBER}");
			Exec("INSERT INTO ORDER_MASTER VALUES (1, 5)");
			Exec("INSERT INTO GENEALOGY VALUES (7, 'P5/D7'), (8, 'P5/D8')");
			// Genealogy 8 has a document-level row whose template id is 0, which counts as no
			// template.
			Exec("INSERT INTO DP_LEVEL_DOC VALUES (8, 0, 0)");

			Assert.Equal(1, Generate(Order(1, "", viDocGenoKey)));
			Assert.Equal("G-1", sNumber);
			Assert.Equal(41, iTemplateId);
		}

		[Fact]
		public void BadOrderDetails_ReturnMinusOneWithTheMessage_AndTheLoginIsMapped()
		{
			DataSet oDsMap = new DataSet();
			DataTable oDt = oDsMap.Tables.Add();
			oDt.Columns.Add("FIELD_NAME");
			oDt.Columns.Add("VALUE");
			// FIELD_NAME is the key so that Rows.Find can read back the LOGIN_NAME row below.
			oDt.PrimaryKey = new[] { oDt.Columns["FIELD_NAME"] };
			oDt.Rows.Add("LOGIN_NAME", "someone else");

			// A null DataSet, a DataSet with no table, and a non-numeric order id "x1" each must
			// give message M_6268; sErr is cleared each time so a stale message cannot pass.
			foreach (DataSet oDsOrder in new[] { null, new DataSet(), Order("x1", "", 0) })
			{
				sErr = "";
				Assert.Equal(-1, Generate(oDsOrder, oDsMap));
				Assert.Equal(WMsg.MsgManager.GetMessage("M_6268"), sErr);
			}
			// Even when generation fails, the caller's LOGIN_NAME value is replaced by the current
			// login.
			Assert.Equal("tester", oDt.Rows.Find("LOGIN_NAME")["VALUE"]);

			DataSet oDsEmpty = new DataSet();
			Generate(null, oDsEmpty);
			// An empty map DataSet gets a table with a LOGIN_NAME row that can be found by key.
			Assert.Equal("tester", oDsEmpty.Tables[0].Rows.Find("LOGIN_NAME")["VALUE"]);
		}

		[Fact]
		public void MapFieldsWithoutKey_FailWithTheErrorLogged()
		{
			DataSet oDsMap = new DataSet();
			// The table has FIELD_NAME but neither VALUE nor a key. The log is deleted first, so
			// the check reads only this run's record.
			oDsMap.Tables.Add().Columns.Add("FIELD_NAME");
			string sLog = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DocGenTests.log");
			File.Delete(sLog);

			Assert.Equal(-1, Generate(Order(1, "", 0), oDsMap));
			Assert.NotEqual("", sErr);
			Assert.Contains(sErr, File.ReadAllText(sLog));
		}
	}
}
