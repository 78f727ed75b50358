using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using MySqlConnector;

namespace Shared
{
	/// <summary>
	/// The product's database and session helpers. The host program creates it with the
	/// connection string, the login name and the application name, and hands it on by ref.
	/// </summary>
	public class Tools
	{
		private MySqlConnection oNative;
		private string sLoginName;
		private string sApplicationName;
		private int iStatusLength = 0;

		public Tools(string vsConnectionString, string vsLoginName, string vsApplicationName)
		{
			oNative = new MySqlConnection(vsConnectionString);
			sLoginName = vsLoginName;
			sApplicationName = vsApplicationName;
		}

		public MySqlConnection Native	{ get { return oNative; } }
		public string LoginName			{ get { return sLoginName; } }
		public string ApplicationName	{ get { return sApplicationName; } }

		/// <summary>
		/// Runs each non-null "NAME,SQL" entry ("*" for the default table name) into a table of a
		/// new DataSet, in order. Returns 1, or -1 with rsErr set.
		/// </summary>
		public int GetData(MySqlConnection roNative, string[] rasQueries, ref DataSet rds, ref string rsErr)
		{
			DataSet oDs = new DataSet();
			try
			{
				roNative.Open();
				foreach (string sQuery in rasQueries)
				{
					if (sQuery == null)
						continue;
					int iComma = sQuery.IndexOf(',');
					string sName = sQuery.Substring(0, iComma).Trim();
					DataTable oDt = sName == "*" ? oDs.Tables.Add() : oDs.Tables.Add(sName);
					using (MySqlDataAdapter oDa = new MySqlDataAdapter(sQuery.Substring(iComma + 1), roNative))
						oDa.Fill(oDt);
				}
				rds = oDs;
				return (int)Constants.OperationStatus.SUCCESS;
			}
			catch (Exception ex)
			{
				rsErr = ex.Message;
				return (int)Constants.OperationStatus.ERROR;
			}
			finally
			{
				roNative.Close();
			}
		}

		/// <summary>
		/// Runs the non-null statements in one transaction; rsCommandText gets the statements run,
		/// the last one being the one that failed. Returns 1, or -1 with rsErr set and all rolled back.
		/// </summary>
		public int ExecuteSQL(MySqlConnection roNative, string[] rasStatements, ref string[] rsCommandText, ref string rsErr)
		{
			List<string> lsRun = new List<string>();
			try
			{
				roNative.Open();
				using (MySqlTransaction oTrans = roNative.BeginTransaction())
				{
					foreach (string sStatement in rasStatements)
					{
						if (sStatement == null)
							continue;
						lsRun.Add(sStatement);
						using (MySqlCommand oCmd = new MySqlCommand(sStatement, roNative, oTrans))
							oCmd.ExecuteNonQuery();
					}
					oTrans.Commit();
				}
				return (int)Constants.OperationStatus.SUCCESS;
			}
			catch (Exception ex)
			{
				rsErr = ex.Message;
				return (int)Constants.OperationStatus.ERROR;
			}
			finally
			{
				rsCommandText = lsRun.ToArray();
				roNative.Close();
			}
		}

		/// <summary>
		/// Shows a status text on the console's error stream; Msg() clears it.
		/// </summary>
		public void Msg(string vsText)
		{
			Console.Error.Write("\r" + vsText.PadRight(iStatusLength));
			iStatusLength = vsText.Length;
		}

		public void Msg()
		{
			Msg("");
			Console.Error.Write("\r");
		}

		/// <summary>
		/// Appends one dated record to the application's log file beside the program.
		/// </summary>
		public void ErrorLog(string vsDetail, string vsMessage, string vsExtra, string vsForm, string vsModule)
		{
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sApplicationName + ".log"),
				string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), sLoginName, vsModule, vsForm, vsMessage, vsExtra,
					vsDetail.Replace(Environment.NewLine, " | ")) + Environment.NewLine);
		}

		/// <summary>
		/// The integer the text holds, or 0.
		/// </summary>
		public int ConvertToInt(string vsValue)
		{
			int iValue;
			int.TryParse(vsValue, out iValue);
			return iValue;
		}

		/// <summary>
		/// Makes text safe inside a SQL string literal (quotes doubled, backslashes escaped).
		/// </summary>
		public string CompileSQL(string vsValue)
		{
			return vsValue.Replace("\\", "\\\\").Replace("'", "''");
		}
	}
}
