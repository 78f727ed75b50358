namespace DocGen
{
    partial class frmDocGen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocGen));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtGenealogy = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.xtlLI = new DevExpress.XtraTreeList.TreeList();
            this.tlcOrderId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcItemID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcItemName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSerialNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSerialNumberIdentifier = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrdertype = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRangeStart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRangeEnd = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOrderTypeDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTemplateDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TEMPLATE_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grdNumberingTemplate = new DevExpress.XtraGrid.GridControl();
            this.gvNumberingTemplate = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTemplateId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTemplateName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTemplateDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvOldLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLI)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdNumberingTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNumberingTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOldLog)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtGenealogy);
            this.groupBox1.Controls.Add(this.txtOrderNo);
            this.groupBox1.Controls.Add(this.xtlLI);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtGenealogy
            // 
            resources.ApplyResources(this.txtGenealogy, "txtGenealogy");
            this.txtGenealogy.Name = "txtGenealogy";
            this.txtGenealogy.ReadOnly = true;
            this.txtGenealogy.TabStop = false;
            // 
            // txtOrderNo
            // 
            resources.ApplyResources(this.txtOrderNo, "txtOrderNo");
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.ReadOnly = true;
            this.txtOrderNo.TabStop = false;
            // 
            // xtlLI
            // 
            this.xtlLI.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcOrderId,
            this.tlcItemID,
            this.tlcItemName,
            this.tlcSerialNumber,
            this.tlcSerialNumberIdentifier,
            this.tlcOrdertype,
            this.tlcLocation,
            this.tlcRangeStart,
            this.tlcRangeEnd,
            this.tlcOrderTypeDesc,
            this.tlcTemplateDesc,
            this.TEMPLATE_ID});
            resources.ApplyResources(this.xtlLI, "xtlLI");
            this.xtlLI.Name = "xtlLI";
            this.xtlLI.OptionsBehavior.Editable = false;
            this.xtlLI.OptionsMenu.EnableColumnMenu = false;
            this.xtlLI.OptionsMenu.EnableFooterMenu = false;
            this.xtlLI.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLI.OptionsView.ShowFocusedFrame = false;
            this.xtlLI.OptionsView.ShowRoot = false;
            this.xtlLI.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlLI_MouseDoubleClick);
            // 
            // tlcOrderId
            // 
            resources.ApplyResources(this.tlcOrderId, "tlcOrderId");
            this.tlcOrderId.FieldName = "ORDER_ID";
            this.tlcOrderId.Name = "tlcOrderId";
            this.tlcOrderId.OptionsColumn.AllowEdit = false;
            this.tlcOrderId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrderId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcItemID
            // 
            resources.ApplyResources(this.tlcItemID, "tlcItemID");
            this.tlcItemID.FieldName = "LINE_ITEM_ID";
            this.tlcItemID.Name = "tlcItemID";
            this.tlcItemID.OptionsColumn.AllowEdit = false;
            this.tlcItemID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcItemID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcItemName
            // 
            resources.ApplyResources(this.tlcItemName, "tlcItemName");
            this.tlcItemName.FieldName = "ITEM_NAME";
            this.tlcItemName.Name = "tlcItemName";
            this.tlcItemName.OptionsColumn.AllowEdit = false;
            this.tlcItemName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcItemName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSerialNumber
            // 
            resources.ApplyResources(this.tlcSerialNumber, "tlcSerialNumber");
            this.tlcSerialNumber.FieldName = "SERIAL_NO";
            this.tlcSerialNumber.Name = "tlcSerialNumber";
            this.tlcSerialNumber.OptionsColumn.AllowEdit = false;
            this.tlcSerialNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSerialNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSerialNumberIdentifier
            // 
            resources.ApplyResources(this.tlcSerialNumberIdentifier, "tlcSerialNumberIdentifier");
            this.tlcSerialNumberIdentifier.FieldName = "SERIAL_NO_IDENTIFIER";
            this.tlcSerialNumberIdentifier.Name = "tlcSerialNumberIdentifier";
            this.tlcSerialNumberIdentifier.OptionsColumn.AllowEdit = false;
            this.tlcSerialNumberIdentifier.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSerialNumberIdentifier.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOrdertype
            // 
            resources.ApplyResources(this.tlcOrdertype, "tlcOrdertype");
            this.tlcOrdertype.FieldName = "ORDER_TYPE_ID";
            this.tlcOrdertype.Name = "tlcOrdertype";
            this.tlcOrdertype.OptionsColumn.AllowEdit = false;
            this.tlcOrdertype.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrdertype.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLocation
            // 
            resources.ApplyResources(this.tlcLocation, "tlcLocation");
            this.tlcLocation.FieldName = "SITE_NAME";
            this.tlcLocation.Name = "tlcLocation";
            this.tlcLocation.OptionsColumn.AllowEdit = false;
            this.tlcLocation.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLocation.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRangeStart
            // 
            resources.ApplyResources(this.tlcRangeStart, "tlcRangeStart");
            this.tlcRangeStart.FieldName = "RANGE_START";
            this.tlcRangeStart.Name = "tlcRangeStart";
            this.tlcRangeStart.OptionsColumn.AllowEdit = false;
            this.tlcRangeStart.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRangeStart.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRangeEnd
            // 
            resources.ApplyResources(this.tlcRangeEnd, "tlcRangeEnd");
            this.tlcRangeEnd.FieldName = "RANGE_END";
            this.tlcRangeEnd.Name = "tlcRangeEnd";
            this.tlcRangeEnd.OptionsColumn.AllowEdit = false;
            this.tlcRangeEnd.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRangeEnd.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOrderTypeDesc
            // 
            resources.ApplyResources(this.tlcOrderTypeDesc, "tlcOrderTypeDesc");
            this.tlcOrderTypeDesc.FieldName = "ORDER_TYPE_DESC";
            this.tlcOrderTypeDesc.Name = "tlcOrderTypeDesc";
            this.tlcOrderTypeDesc.OptionsColumn.AllowEdit = false;
            this.tlcOrderTypeDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOrderTypeDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTemplateDesc
            // 
            resources.ApplyResources(this.tlcTemplateDesc, "tlcTemplateDesc");
            this.tlcTemplateDesc.FieldName = "TMPL_DESC";
            this.tlcTemplateDesc.Name = "tlcTemplateDesc";
            // 
            // TEMPLATE_ID
            // 
            resources.ApplyResources(this.TEMPLATE_ID, "TEMPLATE_ID");
            this.TEMPLATE_ID.FieldName = "TEMPLATE_ID";
            this.TEMPLATE_ID.Name = "TEMPLATE_ID";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.label6);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.grdNumberingTemplate);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // grdNumberingTemplate
            // 
            resources.ApplyResources(this.grdNumberingTemplate, "grdNumberingTemplate");
            this.grdNumberingTemplate.MainView = this.gvNumberingTemplate;
            this.grdNumberingTemplate.Name = "grdNumberingTemplate";
            this.grdNumberingTemplate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvNumberingTemplate,
            this.gvOldLog});
            // 
            // gvNumberingTemplate
            // 
            this.gvNumberingTemplate.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTemplateId,
            this.gcTemplateName,
            this.gcTemplateDesc});
            this.gvNumberingTemplate.CustomizationFormBounds = new System.Drawing.Rectangle(365, 242, 208, 170);
            this.gvNumberingTemplate.GridControl = this.grdNumberingTemplate;
            this.gvNumberingTemplate.Name = "gvNumberingTemplate";
            this.gvNumberingTemplate.OptionsCustomization.AllowFilter = false;
            this.gvNumberingTemplate.OptionsMenu.EnableFooterMenu = false;
            this.gvNumberingTemplate.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvNumberingTemplate.OptionsView.ColumnAutoWidth = false;
            this.gvNumberingTemplate.OptionsView.ShowAutoFilterRow = true;
            this.gvNumberingTemplate.OptionsView.ShowGroupPanel = false;
            // 
            // gcTemplateId
            // 
            resources.ApplyResources(this.gcTemplateId, "gcTemplateId");
            this.gcTemplateId.FieldName = "TEMPLATE_ID";
            this.gcTemplateId.Name = "gcTemplateId";
            this.gcTemplateId.OptionsColumn.AllowEdit = false;
            this.gcTemplateId.OptionsColumn.ReadOnly = true;
            // 
            // gcTemplateName
            // 
            resources.ApplyResources(this.gcTemplateName, "gcTemplateName");
            this.gcTemplateName.FieldName = "TEMPLATE_CODE";
            this.gcTemplateName.Name = "gcTemplateName";
            this.gcTemplateName.OptionsColumn.AllowEdit = false;
            this.gcTemplateName.OptionsColumn.ReadOnly = true;
            // 
            // gcTemplateDesc
            // 
            resources.ApplyResources(this.gcTemplateDesc, "gcTemplateDesc");
            this.gcTemplateDesc.FieldName = "TMPL_DESC";
            this.gcTemplateDesc.Name = "gcTemplateDesc";
            this.gcTemplateDesc.OptionsColumn.AllowEdit = false;
            this.gcTemplateDesc.OptionsColumn.ReadOnly = true;
            // 
            // gvOldLog
            // 
            this.gvOldLog.GridControl = this.grdNumberingTemplate;
            this.gvOldLog.Name = "gvOldLog";
            this.gvOldLog.OptionsCustomization.AllowFilter = false;
            this.gvOldLog.OptionsMenu.EnableFooterMenu = false;
            this.gvOldLog.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvOldLog.OptionsSelection.MultiSelect = true;
            this.gvOldLog.OptionsView.ColumnAutoWidth = false;
            this.gvOldLog.OptionsView.ShowAutoFilterRow = true;
            // 
            // frmDocGen
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDocGen";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDocGen_FormClosing);
            this.Load += new System.EventHandler(this.frmDocGen_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLI)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdNumberingTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNumberingTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOldLog)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
