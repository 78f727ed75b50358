using System;
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;
using Shared;

namespace NumberGenerator
{
	/// <summary>
	/// Issues the next number of a numbering template (NGEN_TEMPLATE_MASTER): takes LAST_NUMBER + 1,
	/// stores it, and fills the template's NUMBER_PATTERN, where {NUMBER} (or {NUMBER:format}) takes
	/// the number and {FIELD} the VALUE of that FIELD_NAME in the map fields.
	/// Type TEMPLATE or CAN_CHANGE_TEMPLATE: the id is the TEMPLATE_ID; MODULE: the id is the
	/// MODULE_ID the template is kept for.
	/// </summary>
	public class NumberGen
	{
		private Tools oTools;

		public NumberGen(ref Tools roTools)
		{
			oTools = roTools;
		}

		/// <summary>
		/// As the other overload; roDsUpdateFlag also gets what was updated: the template id and
		/// the number now stored. The option and the flag have no effect.
		/// </summary>
		public int Generate(int viId, string vsType, object voOption, ref string rsNumber, ref string rsErr, DataSet voDsMapField, ref DataSet roDsUpdateFlag, ref int riTemplateId, bool vbFlag)
		{
			long lNumber = 0;
			if (Issue(viId, vsType, voDsMapField, ref rsNumber, ref rsErr, ref riTemplateId, ref lNumber) != (int)Constants.OperationStatus.SUCCESS)
				return (int)Constants.OperationStatus.ERROR;

			roDsUpdateFlag = new DataSet();
			DataTable oDt = roDsUpdateFlag.Tables.Add("NGEN_TEMPLATE_MASTER");
			oDt.Columns.Add("TEMPLATE_ID", typeof(int));
			oDt.Columns.Add("LAST_NUMBER", typeof(long));
			oDt.Rows.Add(riTemplateId, lNumber);
			return (int)Constants.OperationStatus.SUCCESS;
		}

		/// <summary>
		/// Sets rsNumber and riTemplateId and returns 1; an unknown template or a database error
		/// sets rsErr, issues no number and returns -1. The option has no effect.
		/// </summary>
		public int Generate(int viId, string vsType, object voOption, ref string rsNumber, ref string rsErr, DataSet voDsMapField, ref int riTemplateId)
		{
			long lNumber = 0;
			return Issue(viId, vsType, voDsMapField, ref rsNumber, ref rsErr, ref riTemplateId, ref lNumber);
		}

		private int Issue(int viId, string vsType, DataSet voDsMapField, ref string rsNumber, ref string rsErr, ref int riTemplateId, ref long rlNumber)
		{
			MySqlConnection oConn = oTools.Native;
			int iTemplateId;
			string sPattern;
			try
			{
				oConn.Open();
				using (MySqlTransaction oTrans = oConn.BeginTransaction())
				{
					// The row stays locked until the commit, so two callers never get the same number.
					MySqlCommand oCmd = new MySqlCommand("SELECT TEMPLATE_ID, NUMBER_PATTERN, LAST_NUMBER FROM NGEN_TEMPLATE_MASTER WHERE "
						+ (vsType == "MODULE" ? "MODULE_ID = @id ORDER BY TEMPLATE_ID LIMIT 1" : "TEMPLATE_ID = @id") + " FOR UPDATE", oConn, oTrans);
					oCmd.Parameters.AddWithValue("@id", viId);
					using (MySqlDataReader oRdr = oCmd.ExecuteReader())
					{
						if (!oRdr.Read())
						{
							rsErr = "No numbering template for " + vsType + " " + viId + ".";
							return (int)Constants.OperationStatus.ERROR;
						}
						iTemplateId = oRdr.GetInt32(0);
						sPattern = oRdr.GetString(1);
						rlNumber = oRdr.GetInt64(2) + 1;
					}
					oCmd = new MySqlCommand("UPDATE NGEN_TEMPLATE_MASTER SET LAST_NUMBER = @number WHERE TEMPLATE_ID = @id", oConn, oTrans);
					oCmd.Parameters.AddWithValue("@number", rlNumber);
					oCmd.Parameters.AddWithValue("@id", iTemplateId);
					oCmd.ExecuteNonQuery();
					oTrans.Commit();
				}
			}
			catch (Exception ex)
			{
				rsErr = ex.Message;
				return (int)Constants.OperationStatus.ERROR;
			}
			finally
			{
				oConn.Close();
			}

			long lNumber = rlNumber;
			rsNumber = Regex.Replace(sPattern, @"\{(\w+)(?::([^}]*))?\}",
				m => m.Groups[1].Value == "NUMBER" ? lNumber.ToString(m.Groups[2].Value) : MapValue(voDsMapField, m));
			riTemplateId = iTemplateId;
			return (int)Constants.OperationStatus.SUCCESS;
		}

		/// <summary>
		/// The VALUE of the placeholder's FIELD_NAME in the map fields; the placeholder stays when
		/// the field is not there.
		/// </summary>
		private static string MapValue(DataSet voDsMapField, Match voMatch)
		{
			if (voDsMapField != null && voDsMapField.Tables.Count > 0)
				foreach (DataRow oRow in voDsMapField.Tables[0].Rows)
					if (oRow["FIELD_NAME"].ToString() == voMatch.Groups[1].Value)
						return oRow["VALUE"].ToString();
			return voMatch.Value;
		}
	}
}
