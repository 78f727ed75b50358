/*
 * Checks the parts under the document jobs against the tables TestBase empties before each test.
 * GetData turns query strings into tables, NumberGen fills number patterns and advances a stored
 * counter, and each part's failure is checked. Tests insert templates with Template and read the
 * counter back with LastNumber. These calls return 1 on success and -1 on failure.
 */
using System.Data;
using System.Linq;
using NumberGenerator;
using Shared;
using Xunit;

namespace DocGen.Tests
{
	/// <summary>The rules of the parts the jobs rest on: GetData's tables, NumberGen's patterns and errors.</summary>
	public class PartsTests : TestBase
	{
		[Fact]
		public void GetData_MakesOneTablePerQueryInOrder_SkippingNulls()
		{
			DataSet oDs = null;
			string sErr = "";
			// Each entry is a table name, a comma, then SQL; "*" gives an unnamed table. The null
			// entry is skipped, so three entries give two tables. "x,y" stays whole because only
			// the first comma splits.
			Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*, SELECT 1 AS A", null, "NAMED,SELECT 'x,y' AS B" }, ref oDs, ref sErr));

			Assert.Equal(2, oDs.Tables.Count);
			Assert.Equal(1L, System.Convert.ToInt64(oDs.Tables[0].Rows[0]["A"]));
			Assert.Equal("x,y", oDs.Tables["NAMED"].Rows[0]["B"]);
		}

		[Fact]
		public void NumberGen_FillsThePatternAndCounts_ByTemplateOrModule()
		{
			// Placeholders with no row in the map, like {UNKNOWN}, stay as written. {NUMBER:0000}
			// pads the count to four digits: 1 becomes 0001.
			Template(61, 900, "{LOGIN_NAME}/{CUSTOMER}/{UNKNOWN}/{NUMBER:0000}");
			Template(62, 900, "second");
			DataSet oDsMap = new DataSet();
			DataTable oDt = oDsMap.Tables.Add();
			oDt.Columns.Add("FIELD_NAME");
			oDt.Columns.Add("VALUE");
			oDt.Rows.Add("LOGIN_NAME", "ann");
			oDt.Rows.Add("CUSTOMER", "ACME");
			NumberGen oNumGen = new NumberGen(ref oTools);
			string sNumber = "", sErr = "";
			int iTemplateId = 0;

			Assert.Equal(1, oNumGen.Generate(61, "TEMPLATE", System.Type.Missing, ref sNumber, ref sErr, oDsMap, ref iTemplateId));
			Assert.Equal("ann/ACME/{UNKNOWN}/0001", sNumber);
			// Asking by module 900 uses template 61, not 62, reports 61 through iTemplateId and
			// continues its count to 0002.
			Assert.Equal(1, oNumGen.Generate(900, "MODULE", System.Type.Missing, ref sNumber, ref sErr, oDsMap, ref iTemplateId));
			Assert.Equal("ann/ACME/{UNKNOWN}/0002", sNumber);
			Assert.Equal(61, iTemplateId);
			Assert.Equal(2, LastNumber(61));
		}

		[Fact]
		public void NumberGen_NeverIssuesANumberTwice()
		{
			Template(63, 900, "{NUMBER}");
			string[] asNumbers = Enumerable.Range(0, 20).AsParallel().WithDegreeOfParallelism(4).Select(i =>
			{
				// Each worker gets its own Tools. Twenty distinct non-empty numbers and a stored
				// count of 20 show that no number was repeated or lost across four threads.
				Tools oOwn = new Tools(Connection, "tester", "DocGenTests");
				string sNumber = "", sErr = "";
				int iTemplateId = 0;
				new NumberGen(ref oOwn).Generate(63, "TEMPLATE", System.Type.Missing, ref sNumber, ref sErr, null, ref iTemplateId);
				return sNumber;
			}).ToArray();

			Assert.Equal(20, asNumbers.Distinct().Count(n => n != ""));
			Assert.Equal(20, LastNumber(63));
		}

		[Fact]
		public void Failures_SetTheErrorAndIssueNothing()
		{
			string sNumber = "", sErr = "";
			int iTemplateId = 0;
			// Template 99 was never inserted.
			Assert.Equal(-1, new NumberGen(ref oTools).Generate(99, "TEMPLATE", System.Type.Missing, ref sNumber, ref sErr, null, ref iTemplateId));
			Assert.Equal("", sNumber);
			Assert.NotEqual("", sErr);

			// Naming a database that does not exist makes every query on this Tools fail.
			Tools oBroken = new Tools(Connection + ";Database=no_such_db", "tester", "DocGenTests");
			DataSet oDs = null;
			sErr = "";
			Assert.Equal(-1, oBroken.GetData(oBroken.Native, new[] { "*,SELECT 1" }, ref oDs, ref sErr));
			Assert.NotEqual("", sErr);
			object oForm = new System.Windows.Forms.Form();
			sErr = "";
			Assert.Equal((int)Constants.FunctionReturn.FAILURE, new CWEIManager(ref oBroken).Initialise("m", "f", ref oForm, ref sErr));
			Assert.NotEqual("", sErr);
		}
	}
}
