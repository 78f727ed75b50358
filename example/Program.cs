/*
 * Takes an optional leading --pick flag, four order fields and the DOCGEN_DB connection string,
 * and puts the fields into a one-row order DataSet. With --pick it shows the template dialog and
 * prints the chosen template's id and description. Otherwise it calls Generator.Generate and
 * prints the return code, the number, the template id, every updated row and the error text. The
 * exit code is 2 for bad usage and 0 in every other case, even when generation fails.
 */
using System;
using System.Data;
using System.Linq;
using DocGen;
using Shared;

namespace DocGenExample
{
	/// <summary>
	/// Does the host program's part: creates Tools from the DOCGEN_DB setting, builds the order
	/// DataSet from the arguments and asks Generator.Generate for a document number; with --pick it
	/// opens frmDocGen as a document's template picker instead.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			// The flag counts only as the first argument and is dropped before the count check, so
			// "--pick 1 A P5/D7 0" still leaves exactly four fields.
			bool bPick = args.Length > 0 && args[0] == "--pick";
			if (bPick)
				args = args.Skip(1).ToArray();
			string sConnection = Environment.GetEnvironmentVariable("DOCGEN_DB");
			if (args.Length != 4 || string.IsNullOrEmpty(sConnection))
			{
				Console.Error.WriteLine("usage: Example.exe [--pick] ORDER_ID ORDER_NO GENEALOGY_STRING DOC_GENO_KEY (with DOCGEN_DB set)");
				return 2;
			}

			Tools oTools = new Tools(sConnection, Environment.UserName, "DocGen");
			DataSet oDsOrder = new DataSet();
			DataTable oDt = oDsOrder.Tables.Add();
			foreach (string sColumn in new[] { "ORDER_ID", "ORDER_NO", "GENEALOGY_STRING", "DOC_GENO_KEY" })
				oDt.Columns.Add(sColumn);
			// The columns are untyped, so they are strings, and the four arguments fill them by
			// position.
			oDt.Rows.Add(args);

			if (bPick)
			{
				DataSet oDsTemplate = new DataSet();
				frmDocGen oFrm = new frmDocGen(oDsOrder, ref oDsTemplate, true, ref oTools);
				oFrm.ShowDialog();
				// No table, or a table with no row, means the dialog closed without a choice; only
				// the first row is read.
				if (oFrm.oDsTemplateDetails.Tables.Count == 0 || oFrm.oDsTemplateDetails.Tables[0].Rows.Count == 0)
					Console.WriteLine("no template chosen");
				else
					Console.WriteLine("TMPL_ID: {0}  TMPL_DESC: {1}", oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_ID"], oFrm.oDsTemplateDetails.Tables[0].Rows[0]["TMPL_DESC"]);
				return 0;
			}

			string sNumber = "";
			string sErr = "";
			DataSet oDsUpdateFlag = new DataSet();
			int iTemplateId = 0;
			// Passes null map fields, so the number pattern gets no field values from this caller.
			int iRet = new Generator(ref oTools).Generate(oDsOrder, ref sNumber, ref sErr, null, ref oDsUpdateFlag, ref iTemplateId);
			Console.WriteLine("return: " + iRet);
			Console.WriteLine("document number: " + sNumber);
			Console.WriteLine("template id: " + iTemplateId);
			// Each updated row prints as "NAME=value" pairs, for example "TEMPLATE_ID=12,
			// LAST_NUMBER=1".
			foreach (DataTable oTable in oDsUpdateFlag.Tables)
				foreach (DataRow oRow in oTable.Rows)
					Console.WriteLine("updated " + oTable.TableName + ": " + string.Join(", ", oTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName + "=" + oRow[c])));
			Console.WriteLine("error: " + sErr);
			return 0;
		}
	}
}
