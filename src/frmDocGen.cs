/*
 * Shows the numbering templates available for one order and either produces a document number from
 * the chosen template or hands the chosen template back to the caller. The constructors take an
 * order DataSet whose first row supplies ORDER_ID, ORDER_NO and GENEALOGY_STRING, plus the shared
 * Tools object. On load, ShowDocumentDetails reads that row and the genealogy's numbering
 * settings, then FillLineDetails decides which template list to bind to both the tree list and the
 * grid. OK and double-click first put LOGIN_NAME into MapFields, then either fill
 * oDsTemplateDetails (called-from-doc mode) or call NumberGen.Generate and record DocumentNumber
 * and OperationStatus. Closing only hides the form, so the caller can still read these results
 * afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared ;
using System.Reflection;
using NumberGenerator;
using WMsg;

namespace DocGen
{
	public partial class frmDocGen : System.Windows.Forms.Form
	{
        #region Controls Declarations				
        /// <summary>
        /// Shared helper passed in by reference; every query, status message, error log, login name
        /// and application title goes through it.
        /// </summary>
        private Tools oTools ;
        /// <summary>
        /// In called-from-doc mode this is replaced on each OK or double-click by a new one-table
        /// DataSet with TMPL_ID and TMPL_DESC. The caller must read this public field: the
        /// replacement is not written back through the constructor's ref argument.
        /// </summary>
        public System.Data.DataSet oDsTemplateDetails;
        /// <summary>
        /// Order data from the caller; only the first row of the first table is read.
        /// </summary>
        private System.Data.DataSet oDsDocGen ;
        private System.Data.DataSet oDsLine = new System.Data.DataSet() ;
        /// <summary>
        /// Field/value pairs handed to NumberGen.Generate. The OK and double-click handlers ensure
        /// it holds exactly one LOGIN_NAME row before generating.
        /// </summary>
        private System.Data.DataSet oDsMapFields = new System.Data.DataSet() ;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtGenealogy;
        private System.Windows.Forms.TextBox txtOrderNo;
        private DevExpress.XtraTreeList.TreeList xtlLI;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcItemID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcItemName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSerialNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSerialNumberIdentifier;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrdertype;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLocation;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRangeStart;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRangeEnd;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderTypeDesc;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTemplateDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TEMPLATE_ID;


        /// <summary>
        /// Set from the GENEALOGY/DP_LEVEL_DOC lookup in ShowDocumentDetails; they stay 0 when
        /// there is no genealogy string, no matching row or a non-numeric value.
        /// </summary>
        int iGeno_Key = 0 ;
        /// <summary>
        /// 0 means the genealogy's document template may not be changed; FillLineDetails then
        /// offers only that template when nothing more specific exists.
        /// </summary>
        int iCanChangeDocTemp = 0 ;
        int iDocTempID = 0 ;
        private int iOrderID = 0 ;
        /// <summary>
        /// Stays 0 until a number is generated; only then is it set to SUCCESS.
        /// </summary>
        private int iOperationStatus = 0 ;
        private string sDocumentNo = "" ;
        private bool bIS_USED = false ;
        /// <summary>
        /// True only through the second constructor; selects template-return mode instead of number
        /// generation.
        /// </summary>
        private bool IsCalledFromDoc = false ;
        /// <summary>
        /// Starts at -1, but every completed OK or double-click overwrites it with the template id
        /// reported by Generate, or 0 when Generate was not called.
        /// </summary>
        private int iTemplateId = -1;
        /// <summary>
        /// Passed by reference only to the Generate overload used when bIS_USED is true.
        /// </summary>
        public DataSet oDsUpdateFlag = new DataSet() ; 
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraGrid.GridControl grdNumberingTemplate;
        private DevExpress.XtraGrid.Views.Grid.GridView gvNumberingTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn gcTemplateId;
        private DevExpress.XtraGrid.Columns.GridColumn gcTemplateName;
        private DevExpress.XtraGrid.Columns.GridColumn gcTemplateDesc;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOldLog;


        #endregion 

        #region Public Properties

        public int OperationStatus		        { get { return iOperationStatus ; } }
        public string DocumentNumber		    { get { return sDocumentNo ; } }
        public int TemplateId                   { get { return iTemplateId ; } set { iTemplateId = value ; } }
        /// <summary>
        /// A caller-supplied set must have a first table with FIELD_NAME and VALUE columns keyed on
        /// FIELD_NAME; a null or table-less set is rebuilt on first use.
        /// </summary>
        public DataSet MapFields                { get { return oDsMapFields ; } set { oDsMapFields = value ; } }


        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Number-generation mode; bIsUsed chooses which Generate overload OK and double-click
        /// call. IsCalledFromDoc stays false.
        /// </summary>
        public frmDocGen(System.Data.DataSet voDsDocGen, ref Tools roTools, bool bIsUsed)
		{
			InitializeComponent();
            oTools = roTools ;   
            oDsDocGen = voDsDocGen ;
            bIS_USED = bIsUsed ;
		}

        /// <summary>
        /// Template-selection mode; bIS_USED stays false and no number is generated.
        /// </summary>
        public frmDocGen(System.Data.DataSet voDsDocGen, ref DataSet vOdsDocGenFilled, bool bCAlledFromDoc, ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDocGen = voDsDocGen;
            IsCalledFromDoc = bCAlledFromDoc;
            oDsTemplateDetails = vOdsDocGenFilled ;
        }

		#endregion 		

		#region Keywods and Events

        private void frmDocGen_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The status text and wait cursor cover the database queries run by
                // ShowDocumentDetails and FillLineDetails.
                oTools.Msg("Initialising...");	
                Cursor.Current = Cursors.WaitCursor;
                            
                ShowDocumentDetails();

                // ShowDocumentDetails already set iOrderID when this row exists; this reads the
                // same cell again.
                if (oDsDocGen != null && oDsDocGen.Tables.Count > 0 && oDsDocGen.Tables[0].Rows.Count > 0)
                {
                    iOrderID = Convert.ToInt32(oDsDocGen.Tables[0].Rows[0]["ORDER_ID"].ToString());
                }

                oTools.Msg();
                Cursor.Current = Cursors.Default;

                //Setting the Permission
                CWEIManager oCWEIM = null;
                object oDockform = null;
                string sErrMsg = string.Empty;

                // The form passes itself as an object by reference with its module file name and
                // form name. A non-SUCCESS result is ignored and the outer catch swallows
                // exceptions, so the form opens either way.
                oCWEIM = new CWEIManager(ref oTools);
                oDockform = this;
                if (oCWEIM.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oDockform, ref sErrMsg) != (int)Constants.FunctionReturn.SUCCESS)
                {
                     
                }
            }
            catch 
            {
            }
        }

		/// <summary>
		/// Reads its selection from the grid in called-from-doc mode and from the tree list
		/// otherwise; on success the form hides with results in its fields, and on failure it stays
		/// open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
        {

            string sNextDocumentNo = string.Empty ;
            string sErrMsg = string.Empty;
            int iRetVal = -1;
            int iTemp_Id = 0 ;

            try
            {
                // A fresh generator is built on every click and shares the form's Tools instance.
                NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

                DataRow oRow = null;
                // Builds an empty FIELD_NAME/VALUE table keyed on FIELD_NAME so the lookup below
                // can use Rows.Find.
                if (oDsMapFields == null || oDsMapFields.Tables.Count == 0)
                {
                    if (oDsMapFields == null)
                        oDsMapFields = new DataSet();
                    oDsMapFields.Tables.Add();
                    oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapFields.AcceptChanges();
                    oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                    oDsMapFields.AcceptChanges();
                }
                DataRow odr = null;
                // Rows.Find needs a primary key. A MapFields set supplied by the caller must
                // already have one on FIELD_NAME, or Find throws and the click only shows the
                // error.
                odr = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");
                // Updating an existing LOGIN_NAME row instead of adding one keeps the key unique;
                // adding a second row with the same FIELD_NAME would throw a constraint error.
                if (odr != null)
                {
                    odr["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    oRow = oDsMapFields.Tables[0].NewRow();
                    oRow["FIELD_NAME"] = "LOGIN_NAME";
                    oRow["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.Tables[0].Rows.Add(oRow);
                    oDsMapFields.AcceptChanges();
                }

                if (IsCalledFromDoc)
                {
                    try
                    {
                        // A new set is built on every click, so a template returned by an earlier
                        // click is discarded.
                        oDsTemplateDetails = new DataSet();

                        using (DataTable odt = new DataTable())
                        {
                            odt.Columns.Add(new DataColumn("TMPL_ID"));
                            odt.Columns.Add(new DataColumn("TMPL_DESC"));
                            oDsTemplateDetails.Tables.Add(odt);
                            oDsTemplateDetails.AcceptChanges();
                            
                            // The grid holds two views, gvNumberingTemplate and gvOldLog, so the
                            // focused one is cast to GridView and its focused row is used, not the
                            // tree list selection.
                            DataRow odrFocusedRow = ((DevExpress.XtraGrid.Views.Grid.GridView)grdNumberingTemplate.FocusedView).GetFocusedDataRow();

                            // With no focused row the table stays empty and the form stays
                            // visible.
                            if (odrFocusedRow != null)
                            {
                                DataRow odrNew = oDsTemplateDetails.Tables[0].NewRow();
                                odrNew["TMPL_ID"] = odrFocusedRow["TEMPLATE_ID"].ToString();
                                odrNew["TMPL_DESC"] = odrFocusedRow["TMPL_DESC"].ToString();
                                oDsTemplateDetails.Tables[0].Rows.Add(odrNew);
                                oDsTemplateDetails.AcceptChanges();
                                this.Hide();
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // Errors here are only logged; the nested catch keeps a logging failure
                        // from reaching the outer message box.
                        try
                        {
                            oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "DocGen");
                        }
                        catch { }
                    }

                }
                else
                {
                    // Scrolls the tree list so the node being numbered is in view.
                    if (xtlLI.Selection[0] != null)
                        xtlLI.MakeNodeVisible(xtlLI.Selection[0]);
                    // Only a template id above 0 can be generated; a non-numeric TEMPLATE_ID makes
                    // Convert.ToInt32 throw, which ends in the message box below.
                    if (xtlLI.Selection[0] != null && Convert.ToInt32(xtlLI.Selection[0]["TEMPLATE_ID"].ToString()) > 0)
                    {
                        if (bIS_USED)
                        {
                            // This overload also takes oDsUpdateFlag by reference and a trailing
                            // false.
                            iRetVal = oNumGen.Generate(Convert.ToInt32(xtlLI.Selection[0]["TEMPLATE_ID"].ToString()), "TEMPLATE", Type.Missing, ref sNextDocumentNo, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iTemp_Id, false);
                            // Any return other than ERROR counts as success; on ERROR the form
                            // stays open and sErrMsg is not shown.
                            if (iRetVal != (int)Constants.OperationStatus.ERROR)
                            {
                                sDocumentNo = sNextDocumentNo;
                                iOperationStatus = (int)Constants.OperationStatus.SUCCESS;
                                this.Hide();
                            }
                        }
                        else
                        {
                            iRetVal = oNumGen.Generate(Convert.ToInt32(xtlLI.Selection[0]["TEMPLATE_ID"].ToString()), "TEMPLATE", Type.Missing, ref sNextDocumentNo, ref sErrMsg, oDsMapFields, ref iTemp_Id);
                            if (iRetVal != (int)Constants.OperationStatus.ERROR)
                            {
                                sDocumentNo = sNextDocumentNo;
                                iOperationStatus = (int)Constants.OperationStatus.SUCCESS;
                                this.Hide();
                            }
                        }

                    }
                }
                
                // Runs after either branch, so in called-from-doc mode, or when no generation
                // happened, TemplateId becomes 0.
                TemplateId = iTemp_Id;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Hiding leaves OperationStatus and DocumentNumber unchanged, so a caller sees 0 unless an
        /// earlier click already succeeded.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Hide();
            }
            catch 
            {
            }
        }

        private void frmDocGen_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // Cancelling the close keeps the instance undisposed so its properties stay
                // readable and it can be shown again.
                e.Cancel = true;
                this.Hide();
            }
            catch 
            {
            }
        }
        #endregion				

        #region Function Definitions
        
		/// <summary>
		/// Fills the order number and genealogy boxes from the first order row, then loads the
		/// genealogy's document-template settings that FillLineDetails uses to choose the list.
		/// </summary>
		private void ShowDocumentDetails()
        {
            string[] sFormat = new string[1];
            DataSet odsTemp = new DataSet();
            string sErrorMsg = string.Empty;
            int iScalarReturn = 0;

			try
			{

                if (oDsDocGen != null && oDsDocGen.Tables.Count > 0 && oDsDocGen.Tables[0].Rows.Count > 0)
                {
                    iOrderID = Convert.ToInt32(oDsDocGen.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    txtOrderNo.Text = oDsDocGen.Tables[0].Rows[0]["ORDER_NO"].ToString();

                    txtGenealogy.Text = oDsDocGen.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();

                    // The genealogy lookup runs only when the order has a genealogy string;
                    // otherwise the three genealogy fields keep their defaults of 0.
                    if (txtGenealogy.Text.Trim() != string.Empty)
                    {
                        // Single quotes in the genealogy string are doubled so the value stays
                        // inside the SQL literal.
                        sFormat[0] = "*,SELECT G.GENO_KEY,D.DOC_NUM_TMPL_ID,D.CAN_CHANGE_NUM_LOGIC " +
                                     "FROM GENEALOGY  G  INNER JOIN DP_LEVEL_DOC D on G.GENO_KEY =D.GENO_KEY  " +
                                     "WHERE GENEALOGY_STRING='" + txtGenealogy.Text.Replace("'", "''") + "'";
                        iScalarReturn = oTools.GetData(oTools.Native, sFormat, ref odsTemp, ref sErrorMsg);
                        if (iScalarReturn == (int)Constants.OperationStatus.SUCCESS)
                        {
                            if (odsTemp != null && odsTemp.Tables.Count > 0 && odsTemp.Tables[0].Rows.Count > 0)
                            {
                                // Only the first matching row is used; a DBNull cell gives an
                                // empty string, TryParse fails and the field becomes 0.
                                int.TryParse(odsTemp.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGeno_Key);
                                int.TryParse(odsTemp.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChangeDocTemp);
                                int.TryParse(odsTemp.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iDocTempID);
                            }
                        }
                    }
                }
				if(this.FillLineDetails() != (int)Constants.OperationStatus.SUCCESS)
                {
                    return ;
                }
			}
            catch 
            {
            }
        }

        /// <summary>
        /// Returns SUCCESS or ERROR. It queries four candidate template lists, picks one as oDsLine
        /// and focuses a preferred template in the tree list.
        /// </summary>
        private int FillLineDetails()
        {
            int iStatus = (int)Constants.OperationStatus.ERROR;
            int iScalarReturn = (int)Constants.OperationStatus.ERROR;
            int iTempIdToSelect = -1;
            int iCanChangeDoc = -1;

            string sErrMsg = "";

            string[] sFormat = new string[4];

            DataSet odsTemp = new DataSet();
            DataSet oDsMaster = new DataSet();


            try
            {

                #region Query formation and Execution 

                // Query 0: every template of the DOCUMENT module, the fallback list.
                sFormat[0] = "*,SELECT TEMPLATE_ID , 'NIL' as LINE_ITEM_NAME,TEMPLATE_DESC AS TMPL_DESC,TEMPLATE_CODE AS TEMPLATE_CODE, "
                             + "ROW_NUMBER() OVER(ORDER BY TEMPLATE_ID)AS LINE_ITEM_ID FROM  NGEN_TEMPLATE_MASTER WHERE MODULE_ID = " + (int)Constants.Module.DOCUMENT + " ORDER BY TEMPLATE_DESC";

                // Query 1: templates already assigned to this order; these take priority over all
                // others.
                sFormat[1] = "*,SELECT  ORDER_DOC_NUM_TEMPLATE.DOC_NUM_TEMPLATE_ID AS TEMPLATE_ID,NGEN_TEMPLATE_MASTER.TEMPLATE_CODE AS TEMPLATE_CODE,NGEN_TEMPLATE_MASTER.TEMPLATE_DESC AS TMPL_DESC "
                             + " FROM ORDER_DOC_NUM_TEMPLATE LEFT OUTER JOIN NGEN_TEMPLATE_MASTER ON ORDER_DOC_NUM_TEMPLATE.DOC_NUM_TEMPLATE_ID = NGEN_TEMPLATE_MASTER.TEMPLATE_ID "
                             + " WHERE ORDER_DOC_NUM_TEMPLATE.ORDER_ID  = " + iOrderID;

                // Query 2: the project-level template reached through the order's genealogy key,
                // with its CAN_CHANGE_NUM_LOGIC flag.
                sFormat[2] = "*,SELECT  PROJECT_NUM_TMPL_ID as TEMPLATE_ID,'NIL' as LINE_ITEM_NAME, CAN_CHANGE_NUM_LOGIC ,NM.TEMPLATE_CODE AS TEMPLATE_CODE,NM.TEMPLATE_DESC AS TMPL_DESC,OM.ORDER_ID,"
                              +"ROW_NUMBER() OVER(ORDER BY DLP.PROJECT_NUM_TMPL_ID)AS LINE_ITEM_ID FROM DP_LEVEL_PROJECT DLP "
                              +" left JOIN ORDER_MASTER OM "
                              +" ON DLP.GENO_KEY=OM.GENO_KEY " 
                              +" RIGHT JOIN NGEN_TEMPLATE_MASTER NM ON NM.TEMPLATE_ID= DLP.PROJECT_NUM_TMPL_ID "
                              +" WHERE OM.ORDER_ID = " + iOrderID + " AND PROJECT_NUM_TMPL_ID IS NOT NULL" ;


                // Query 3 is added only when the genealogy is found and its document template is
                // locked (flag 0); otherwise that slot stays null, which is why table 3 is checked
                // by count before use.
                if (iGeno_Key > 0 && iCanChangeDocTemp == 0)
                {

                    sFormat[3] = "*,SELECT TEMPLATE_ID, 'NIL' as LINE_ITEM_NAME,TEMPLATE_DESC AS TMPL_DESC,TEMPLATE_CODE AS TEMPLATE_CODE, "
                           + "ROW_NUMBER() OVER(ORDER BY TEMPLATE_ID)AS LINE_ITEM_ID FROM  NGEN_TEMPLATE_MASTER "
                           + " WHERE MODULE_ID = " + (int)Constants.Module.DOCUMENT + " and TEMPLATE_ID=" + iDocTempID +
                           " ORDER BY TEMPLATE_DESC";
                }



                iScalarReturn = oTools.GetData(oTools.Native,sFormat, ref odsTemp, ref sErrMsg);

                if (iScalarReturn != (int)Constants.OperationStatus.SUCCESS)
                {
                    return iStatus;
                }


                // With fewer than three result tables oDsMaster stays empty: the tree list is
                // cleared, nothing is bound and SUCCESS is still returned.
                if (odsTemp != null && odsTemp.Tables.Count >= 3)
                {
                    DataTable dtCopy = new DataTable();
                    if (odsTemp.Tables[2].Rows.Count > 0)
                    {
                        // Example: a project row with CAN_CHANGE_NUM_LOGIC 1 and TEMPLATE_ID 7
                        // gives iCanChangeDoc 1 and iTempIdToSelect 7; if the order has no own
                        // templates, all DOCUMENT templates are shown with template 7 focused.
                        int.TryParse(odsTemp.Tables[2].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChangeDoc);
                        int.TryParse(odsTemp.Tables[2].Rows[0]["TEMPLATE_ID"].ToString(), out iTempIdToSelect);
                    }
                    if (odsTemp.Tables[1].Rows.Count > 0)
                    {
                        dtCopy = odsTemp.Tables[1].Copy();
                        oDsMaster.Tables.Add(dtCopy);
                    }
                    else
                    {
                        if (odsTemp.Tables[2].Rows.Count > 0)
                        {
                            // A locked project template (flag 0) is shown alone; an unlocked one
                            // leaves the full list with it focused.
                            if (iCanChangeDoc == 0)
                            {
                                dtCopy = odsTemp.Tables[2].Copy();
                                oDsMaster.Tables.Add(dtCopy);
                            }
                            else
                            {
                                dtCopy = odsTemp.Tables[0].Copy();
                                oDsMaster.Tables.Add(dtCopy);
                            }
                        }
                        else if (odsTemp.Tables[2].Rows.Count == 0
                            && odsTemp.Tables.Count > 3
                            && odsTemp.Tables[3].Rows.Count > 0 && iCanChangeDocTemp == 0)
                        {
                            dtCopy = odsTemp.Tables[3].Copy();
                            oDsMaster.Tables.Add(dtCopy);
                        }
                        else
                        {
                            // Last fallback: the full list, focusing the genealogy's document
                            // template when no project template id was found.
                            if (iTempIdToSelect == -1)
                                iTempIdToSelect = iDocTempID;
                            dtCopy = odsTemp.Tables[0].Copy();
                            oDsMaster.Tables.Add(dtCopy);
                        }
                    }
 
                }


                // A copy is bound, so the copied tables in oDsMaster are not touched by the
                // controls.
                oDsLine = oDsMaster.Copy();

                xtlLI.ClearNodes();

                if (oDsLine.Tables.Count > 0)
                {

                    // The grid and the tree list share one DataView, so both always list the same
                    // rows.
                    grdNumberingTemplate.DataSource = oDsLine.Tables[0].DefaultView;
                    xtlLI.DataSource = oDsLine.Tables[0].DefaultView;


                    xtlLI.KeyFieldName = "LINE_ITEM_Id";
                    oDsLine.Tables[0].PrimaryKey = new DataColumn[] { oDsLine.Tables[0].Columns["ORDER_ID"], oDsLine.Tables[0].Columns["LINE_ITEM_ID"] };

                   

                    if (xtlLI.Nodes.Count > 0)
                    {
                        // The first node is focused by default; a preferred template found below
                        // replaces it.
                        xtlLI.FocusedNode = xtlLI.Nodes.FirstNode;
                        if (iTempIdToSelect > 0)
                        {
                            // The id is an int, so the filter string needs no quoting; the first
                            // matching row's LINE_ITEM_ID locates the node to focus.
                            DataRow[] odr = oDsLine.Tables[0].Select("TEMPLATE_ID =" + iTempIdToSelect);
                            int iLineID = 0;
                            if (odr.Length > 0)
                            {
                                int.TryParse(odr[0]["LINE_ITEM_ID"].ToString(),out iLineID);
                                xtlLI.FocusedNode = xtlLI.FindNodeByFieldValue("LINE_ITEM_ID", iLineID);
                            }
                        }
                    }
                }


                #endregion Query formation and Execution 


                
            }
            catch
            {
                // Any exception during binding or selection is reported to ShowDocumentDetails as
                // ERROR.
                return iStatus;
            }

            iStatus = (int)Constants.OperationStatus.SUCCESS;

            return iStatus ;

        }

		/// <summary>
		/// Builds a number from an order line's own serial counter instead of from a numbering
		/// template: it checks the selection, reads SERIAL_NO, RANGE_END and the separator,
		/// increments the stored serial, then composes the number.
		/// </summary>
		private void GenerateDocumentNumber()
		{
			int iScalarReturn = (int) Constants.OperationStatus.ERROR;
            int iSerialNo = 0;
            int iRangeEnd = 0;
			
			string sConfigCharacter = "" ;
			string sNativeErrorMsg = "" ;
			
			string [] sFormat = null ;
			string [] sCommandText	= null;

			DataSet odsTemp = new DataSet() ;
			
			try
			{

				// The message texts come from WMsg by code; each check stops before any database
				// change.
				if(xtlLI.Nodes.Count == 0)
				{
                    MessageBox.Show( WMsg.MsgManager.GetMessage("M_2129"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}

				if(xtlLI.Selection.Count == 0)
				{
                    MessageBox.Show( WMsg.MsgManager.GetMessage("M_2765"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				sFormat = new string[2] ;
				
				// The serial row is read by order and selected LINE_ITEM_ID.
				sFormat[0] = "*, Select SERIAL_NO, RANGE_END From ORDER_LINE_DET Where ORDER_ID = " + iOrderID 
                    + " And LINE_ITEM_ID = " +(xtlLI.Selection[0]["LINE_ITEM_ID"]).ToString().Trim() ;

				sFormat[1] ="*, Select DOC_SEP_CHAR From SYS_CONFIG" ;

				iScalarReturn = oTools.GetData(oTools.Native,sFormat,ref odsTemp,ref sNativeErrorMsg);
				if(iScalarReturn != (int) Constants.OperationStatus.SUCCESS)
				{		
                    MessageBox.Show(sNativeErrorMsg, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}

				if(odsTemp == null)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1387"), oTools.ApplicationName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}

				if(odsTemp.Tables.Count == 0)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1387"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}


				if(odsTemp.Tables[0].Rows.Count == 0)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1387"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}
				if(odsTemp.Tables[1].Rows.Count == 0)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1386"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}

				// The separator is the first SYS_CONFIG row's DOC_SEP_CHAR; generation stops when
				// CompileSQL turns it into an empty string.
				sConfigCharacter = odsTemp.Tables[1].Rows[0]["DOC_SEP_CHAR"].ToString() ;

				if(oTools.CompileSQL(sConfigCharacter).Equals(""))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1386"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}

				
				iSerialNo = Convert.ToInt32(odsTemp.Tables[0].Rows[0]["SERIAL_NO"].ToString());
				iRangeEnd = Convert.ToInt32(odsTemp.Tables[0].Rows[0]["RANGE_END"].ToString());
						
				// The serial must stay below the range end. Example: SERIAL_NO 99 and RANGE_END
				// 100 pass, the stored value becomes 100 and the number uses 99; a second attempt
				// reads 100 and is refused.
				if(iSerialNo >= iRangeEnd)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2235"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}
				
				sFormat = new string[1] ;
				sCommandText = new string[1] ;
				
				// The increment is keyed by order and the selected line's SERIAL_NO_IDENTIFIER,
				// and the identifier's quotes are doubled for the SQL literal.
				sFormat[0] = "Update ORDER_LINE_DET Set SERIAL_NO = SERIAL_NO + 1 Where ORDER_ID = " + iOrderID 
					+ " And SERIAL_NO_IDENTIFIER = '" + (xtlLI.Selection[0]["SERIAL_NO_IDENTIFIER"]).ToString().Trim().Replace("'", "''") + "'" ;

				iScalarReturn = oTools.ExecuteSQL(oTools.Native,sFormat,ref sCommandText, ref sNativeErrorMsg);

				if ( iScalarReturn != (int) Constants.OperationStatus.SUCCESS )
				{		
                    MessageBox.Show(sNativeErrorMsg, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}
				
				// The serial read before the increment is padded to eight digits. Example:
				// separator "-", order "A1", genealogy "G", serial 42 gives WR-A1-G-00000042
				// before CompileSQL.
				sDocumentNo = "WR" + sConfigCharacter + txtOrderNo.Text.Trim() + sConfigCharacter 
					+ txtGenealogy.Text.Trim() + sConfigCharacter + string.Format("{0:00000000}", iSerialNo) ;

				sDocumentNo = oTools.CompileSQL(sDocumentNo)  ;

				// Success is recorded only after the update succeeded and the number was built.
				iOperationStatus = (int) Constants.OperationStatus.SUCCESS ;

				this.Hide();
			}
			catch (Exception exp)
			{
                MessageBox.Show(exp.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(),exp.Message,"",this.Name,"DocGen") ;
				}
				catch { }
			}
        }


        /// <summary>
        /// Works like btnOk_Click, but in called-from-doc mode it takes the template from the tree
        /// list selection instead of the grid's focused row. MapFields needs the same FIELD_NAME
        /// key for Rows.Find.
        /// </summary>
        private void xtlLI_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            string sNextDocumentNo = string.Empty;
            string sErrMsg = string.Empty;
            int iRetVal = -1;
            int iTemp_Id = 0 ;
            // Built outside the try, so a failure here is not caught by this handler's message
            // box.
            NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);

            try
            {


                DataRow oRow = null;
                if (oDsMapFields == null || oDsMapFields.Tables.Count == 0)
                {
                    if (oDsMapFields == null)
                        oDsMapFields = new DataSet();
                    oDsMapFields.Tables.Add();
                    oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapFields.AcceptChanges();
                    oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                    oDsMapFields.AcceptChanges();
                }
                DataRow odr = null;
                odr = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");
                if (odr != null)
                {
                    odr["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    oRow = oDsMapFields.Tables[0].NewRow();
                    oRow["FIELD_NAME"] = "LOGIN_NAME";
                    oRow["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.Tables[0].Rows.Add(oRow);
                    oDsMapFields.AcceptChanges();
                }

                if (IsCalledFromDoc)
                {
                    try
                    {
                        oDsTemplateDetails = new DataSet();

                        using (DataTable odt = new DataTable())
                        {
                            odt.Columns.Add(new DataColumn("TMPL_ID"));
                            odt.Columns.Add(new DataColumn("TMPL_DESC"));
                            oDsTemplateDetails.Tables.Add(odt);
                            oDsTemplateDetails.AcceptChanges();

                            // The form hides only when the tree has nodes and a selection;
                            // otherwise the template table stays empty and the form stays open.
                            if (xtlLI.Nodes.Count > 0)
                            {
                                if (xtlLI.Selection.Count > 0)
                                {
                                    DataRow odrNew = oDsTemplateDetails.Tables[0].NewRow();
                                    odrNew["TMPL_ID"] = (xtlLI.Selection[0]["TEMPLATE_ID"]).ToString();
                                    odrNew["TMPL_DESC"] = (xtlLI.Selection[0]["TMPL_DESC"]).ToString();
                                    oDsTemplateDetails.Tables[0].Rows.Add(odrNew);
                                    oDsTemplateDetails.AcceptChanges();
                                    this.Hide();
                                }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        try
                        {
                            oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "DocGen");
                        }
                        catch { }
                    }

                }
                else
                {
                    if (xtlLI.Selection[0] != null)
                        xtlLI.MakeNodeVisible(xtlLI.Selection[0]);
                    // The positive-id check uses oTools.ConvertToInt, while the Generate calls
                    // below still use Convert.ToInt32, which throws on a non-numeric id.
                    if (xtlLI.Selection[0] != null && oTools.ConvertToInt((xtlLI.Selection[0]["TEMPLATE_ID"]).ToString()) > 0)
                    {
                        if (bIS_USED)
                        {
                            iRetVal = oNumGen.Generate(Convert.ToInt32(xtlLI.Selection[0]["TEMPLATE_ID"].ToString()), "TEMPLATE", Type.Missing, ref sNextDocumentNo, ref sErrMsg, oDsMapFields, ref oDsUpdateFlag, ref iTemp_Id, false);
                            // As on OK, only a non-ERROR result stores the number and hides the
                            // form; an ERROR result leaves it open without showing sErrMsg.
                            if (iRetVal != (int)Constants.OperationStatus.ERROR)
                            {
                                sDocumentNo = sNextDocumentNo;
                                iOperationStatus = (int)Constants.OperationStatus.SUCCESS;
                                this.Hide();
                            }
                        }
                        else
                        {
                            iRetVal = oNumGen.Generate(Convert.ToInt32(xtlLI.Selection[0]["TEMPLATE_ID"].ToString()), "TEMPLATE", Type.Missing, ref sNextDocumentNo, ref sErrMsg, oDsMapFields, ref iTemp_Id);
                            if (iRetVal != (int)Constants.OperationStatus.ERROR)
                            {
                                sDocumentNo = sNextDocumentNo;
                                iOperationStatus = (int)Constants.OperationStatus.SUCCESS;
                                this.Hide();
                            }
                        }

                    }
                }
                // Set whichever branch ran, so TemplateId is 0 when no number was generated.
                TemplateId = iTemp_Id;
            }
            catch (Exception exp)
            {
                 MessageBox.Show(exp.Message,oTools.ApplicationName ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }
        }
		#endregion
	}
}
