using System;
using System.Data;
using Shared;
using WMsg;
using NumberGenerator;

namespace DocGen
{
	/// <summary>
	/// Invoke function Generate to generate a new document number 
	/// When the order owns document number templates the frmDocGen screen is shown to let the user choose one, otherwise the number is generated through NumberGen
	/// </summary>
	public class Generator
	{
		private Shared.Tools oTools;

		public Generator(ref Tools roTools)
		{
			this.oTools = roTools;
		}

		/// <summary>
		/// Returns 1 on success, 0 when the user cancels the template dialog and -1 on any failure;
		/// rsErr carries the message on failure.
		/// </summary>
		public int Generate(DataSet oDsDocGen, ref string rsDocumentNo, ref string rsErr ,System.Data.DataSet oDsMapField, ref DataSet roDsUpdateFlag, ref int iTemplateId )
		{
			int iRetVal = -1;
			int returnFunction = -1;
			int iICount = 0;		
			int iOpResult=0;												//0:Cancel 1:Ok
			string strModuleName="MODULE";
			string strNextDocumentNo=string.Empty;
			string[] astrSqlSelect = new string[1];
			DataSet oDS1 = new DataSet();		
			int iTempTemplateId=0;

			try
			{
				// Get relevant information from chain to populate other tables coloumns in the mapping schema table
				#region Add relevant info into MapFields
				DataRow dr1 = null;

				// The login name is merged into the map fields before the input checks, so the
				// caller's DataSet is updated even when generation later fails.
				if (oDsMapField == null || oDsMapField.Tables.Count == 0)
				{
					if (oDsMapField == null)
						oDsMapField = new DataSet();
					oDsMapField.Tables.Add();
					oDsMapField.Tables[0].Columns.Add("FIELD_NAME",typeof(string));
					oDsMapField.Tables[0].Columns.Add("VALUE",typeof(string));
					oDsMapField.AcceptChanges();
					oDsMapField.Tables[0].PrimaryKey = new DataColumn[1] {oDsMapField.Tables[0].Columns["FIELD_NAME"]};
					oDsMapField.AcceptChanges();
				}

				//Check for duplicate record for the same field name as it is not allowed to have it
				DataRow oDrMap = null;
				// Find on LOGIN_NAME needs the primary key on FIELD_NAME; a caller-supplied table
				// without that key makes Find throw, which ends in the catch and returns -1.
				oDrMap = oDsMapField.Tables[0].Rows.Find("LOGIN_NAME");
				if(oDrMap != null)
				{
					oDrMap["VALUE"] = oTools.LoginName.ToString();
					// AcceptChanges commits every pending row change in the caller's map DataSet,
					// not only the LOGIN_NAME row.
					oDsMapField.AcceptChanges();
				}
				else
				{
					dr1 = oDsMapField.Tables[0].NewRow();
					dr1["FIELD_NAME"] = "LOGIN_NAME";
					dr1["VALUE"] = oTools.LoginName.ToString();
					oDsMapField.Tables[0].Rows.Add(dr1);
					oDsMapField.AcceptChanges();
				}
				#endregion

				if(oDsDocGen == null)
				{
					rsErr = MsgManager.GetMessage("M_6268");					
					return returnFunction;
				}
				if(oDsDocGen.Tables.Count == 0)
				{
					rsErr = MsgManager.GetMessage("M_6268");					
					return returnFunction;
				}
				if(oDsDocGen.Tables[0].Rows.Count == 0)
				{
					rsErr = MsgManager.GetMessage("M_6268");					
					return returnFunction;
				}

				long lOrderId;
				if(!long.TryParse(oDsDocGen.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim(), out lOrderId))
				{
					rsErr = MsgManager.GetMessage("M_6268");
					return returnFunction;
				}

				// Count the document number templates owned by the order
				astrSqlSelect[0] = "*, SELECT Count(*) as ICOUNT FROM ORDER_DOC_NUM_TEMPLATE WHERE ORDER_ID = " +  lOrderId;
				// GetData must return exactly 1 to count as success; any other value returns -1
				// and leaves whatever GetData wrote into rsErr.
				iRetVal = oTools.GetData(oTools.Native,astrSqlSelect,ref oDS1,ref rsErr);
				if(iRetVal != (int)Constants.OperationStatus.SUCCESS)
				{
					return returnFunction;
				}
				
				if((oDS1 == null) || (oDS1.Tables.Count == 0) || (oDS1.Tables[0].Rows.Count == 0) || (oDS1.Tables[0].Rows[0]["ICOUNT"].ToString().Trim().Equals("")))
				{
					iICount = 0;
				}
				// When the count query returns no rows or an empty ICOUNT, this line still reads
				// row 0, so it throws and the catch returns -1 with the exception message in
				// rsErr.
				iICount = Convert.ToInt32(oDS1.Tables[0].Rows[0]["ICOUNT"].ToString());

				if(iICount > 0)
				{
					frmDocGen oGenFrm = new frmDocGen(oDsDocGen,ref oTools,true);
					oGenFrm.MapFields = oDsMapField;
					oGenFrm.ShowDialog();
					iOpResult = oGenFrm.OperationStatus;
					rsDocumentNo = oGenFrm.DocumentNumber;
					roDsUpdateFlag = oGenFrm.oDsUpdateFlag;
					iTemplateId = oGenFrm.TemplateId;
					oGenFrm.Dispose();
					// OperationStatus 0 means the dialog was cancelled; the document number,
					// update flags and template id have already been copied out by then.
					if(iOpResult == 0)
					{
						returnFunction = 0;
						return returnFunction;
					}
				}
				else if(iICount <= 0)
				{					
					NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);
					
					int iCanChangeNumLogic = -1;
					int iProjectNumberTemplate = 0;
					
					// The second slot stays null when there is no positive genealogy key; the
					// project query result is always read from Tables[0] and the document-level
					// result from Tables[1].
					astrSqlSelect = new string[2];
					astrSqlSelect[0]="*,SELECT  PROJECT_NUM_TMPL_ID, CAN_CHANGE_NUM_LOGIC FROM ORDER_MASTER OM LEFT JOIN DP_LEVEL_PROJECT DLP ON OM.GENO_KEY=DLP.GENO_KEY WHERE OM.ORDER_ID = "+lOrderId;
					int iGenKey = -1;
					// A DOC_GENO_KEY that is missing or not a number parses to 0, so the
					// document-level query is not added and only the project and generic templates
					// are tried.
					Int32.TryParse(oDsDocGen.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString(),out iGenKey);
					if(iGenKey > 0)
						astrSqlSelect[1]="*,SELECT DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY WHERE GN.GENO_KEY = "+iGenKey;

					// The return value of this GetData is not checked here; a failed query leaves
					// the template ids at their defaults and falls through to the later branches.
					iRetVal = oTools.GetData(oTools.Native,astrSqlSelect,ref oDS1,ref rsErr);
					if(oDS1 != null && oDS1.Tables.Count > 0 && oDS1.Tables[0].Rows.Count > 0)
					{
						Int32.TryParse(oDS1.Tables[0].Rows[0]["PROJECT_NUM_TMPL_ID"].ToString(),out iProjectNumberTemplate);
						Int32.TryParse(oDS1.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(),out iCanChangeNumLogic);
					}
					if(iProjectNumberTemplate > 0)
					{
						// At this state we are certain that we have valid project template id so we will call it to do the number genaration 
						// based  on the project template we determine whether or not the use have the rights to change the number logic
						if(iCanChangeNumLogic == 0)
							iRetVal = oNumGen.Generate(iProjectNumberTemplate, "TEMPLATE", System.Type.Missing, ref strNextDocumentNo, ref rsErr, oDsMapField, ref roDsUpdateFlag, ref iTempTemplateId, false);
						else
							iRetVal = oNumGen.Generate(iProjectNumberTemplate, "CAN_CHANGE_TEMPLATE", System.Type.Missing, ref strNextDocumentNo, ref rsErr, oDsMapField, ref roDsUpdateFlag, ref iTempTemplateId,false);
						if(iRetVal < 1 )
						{
							if(rsErr.Length > 0)
							{
								System.Windows.Forms.MessageBox.Show(rsErr,oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							}
							return returnFunction;
						}
						iTemplateId = iTempTemplateId;
					}
					else if(iGenKey > 0) // Project does not contain a number template Id, search for document level if exists
					{						
						// If template in project level is not found search for document template id in document level if existis
						int iDocLevelNumberTemplate=-1;
						int iDocLevelChangeNumLogic=-1;
						if(oDS1 != null && oDS1.Tables.Count > 1)
						{
							if(oDS1.Tables[1].Rows.Count > 0)
								Int32.TryParse(oDS1.Tables[1].Rows[0]["DOC_NUM_TMPL_ID"].ToString(),out iDocLevelNumberTemplate);
							if(iDocLevelNumberTemplate > 0)
							{
								// template is found in the document level, Now we should determine whether or not document template can be changed
								Int32.TryParse(oDS1.Tables[1].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(),out iDocLevelChangeNumLogic);
								if(iDocLevelChangeNumLogic == 0)
									iRetVal = oNumGen.Generate(iDocLevelNumberTemplate, "TEMPLATE", System.Type.Missing, ref strNextDocumentNo, ref rsErr, oDsMapField, ref roDsUpdateFlag, ref iTempTemplateId, false);
								else
									iRetVal = oNumGen.Generate(iDocLevelNumberTemplate, "CAN_CHANGE_TEMPLATE", System.Type.Missing, ref strNextDocumentNo, ref rsErr, oDsMapField, ref roDsUpdateFlag, ref iTempTemplateId,false);
								if(iRetVal < 1)
								{
									if(rsErr.Trim().Length > 0)
										System.Windows.Forms.MessageBox.Show(rsErr,oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
									return returnFunction;
								}
							}
							else // Template is not found in the project or document level, show this generic template
							{
								// The generic template is used when the document level has no row
								// or no positive template id.
								iRetVal = oNumGen.Generate(Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.Nucleus_ORDER_DOC),strModuleName, Type.Missing,ref strNextDocumentNo, ref rsErr, oDsMapField,ref roDsUpdateFlag, ref iTempTemplateId, false);
								if(iRetVal < 1 )				
								{										
									if(rsErr.Length > 0)
									{
										System.Windows.Forms.MessageBox.Show(rsErr,oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
									}
									return returnFunction;
								}
							}
						}
						iTemplateId = iTempTemplateId;
					}
					else // Template is not found in the project, show generic template
					{
						iRetVal = oNumGen.Generate(Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.Nucleus_ORDER_DOC),strModuleName, Type.Missing,ref strNextDocumentNo, ref rsErr, oDsMapField,ref roDsUpdateFlag, ref iTempTemplateId, false);
						if(iRetVal < 1 )				
						{										
							if(rsErr.Length > 0)
							{
								System.Windows.Forms.MessageBox.Show(rsErr,oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
							}
							return returnFunction;
						}
						iTemplateId = iTempTemplateId;
					}	
					//auto Generated number 
					if(iRetVal >= 1)
					{
						if(strNextDocumentNo != "")
						{
							rsDocumentNo=strNextDocumentNo.Trim();
						}
					}
					
				}
			}
			catch(System.Exception ex)
			{									
				rsErr = ex.Message;				
				// Logging is wrapped on its own so a failure while writing the log cannot hide the
				// original error.
				try{oTools.ErrorLog(ex.ToString(),ex.Message,"","DocGen","DocGen");}catch{}
				return returnFunction;
			}	
			returnFunction = 1;
			return returnFunction;
		}
	}
}
