namespace Torvoza.Eip
{
    partial class AdjustGoodsFlatForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustGoodsFlatForm));
            this.chkPost = new DevExpress.XtraEditors.CheckEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.barCannel = new DevExpress.XtraBars.BarButtonItem();
            this.bandGridControl1 = new BandGridControl();
            this.btnSerchDetail = new DevExpress.XtraEditors.SimpleButton();
            this.btnTempSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveSorting = new DevExpress.XtraEditors.SimpleButton();
            this.dgBillList = new Torvoza.Controls.DevGridControl();
            this.gvBillList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.dgOtherInfo = new Torvoza.Controls.DevGridControl();
            this.gvOtherInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.popupEditE1 = new Regent.Report.Component.PopupEditE();
            this.label10 = new System.Windows.Forms.Label();
            this.bteTemp = new DevExpress.XtraEditors.ButtonEdit();
            this.label9 = new System.Windows.Forms.Label();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.customerTreeButtonEdit1 = new Torvoza.Eip.Controls.ButtonEditSelect();
            this.bmsGoods = new Torvoza.Eip.Controls.ButtonEditSelect();
            this.bmsWarehouse = new Torvoza.Eip.Controls.ButtonEditSelect();
            this.deOrderFrom = new DevExpress.XtraEditors.DateEdit();
            this.deOrderTo = new DevExpress.XtraEditors.DateEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.chkFilterZeroSotckSaleGoods = new DevExpress.XtraEditors.CheckEdit();
            this.chkFilterZeroSotckSaleCustomer = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.deSorting_Date = new DevExpress.XtraEditors.DateEdit();
            this.txtManual_ID = new DevExpress.XtraEditors.TextEdit();
            this.cboType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtRemark = new DevExpress.XtraEditors.MemoEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chkFixLeftColumn = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.exportDetail = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.popupMenu2 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chkPost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgBillList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBillList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgOtherInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOtherInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bteTemp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerTreeButtonEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmsGoods.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmsWarehouse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFilterZeroSotckSaleGoods.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFilterZeroSotckSaleCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deSorting_Date.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deSorting_Date.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManual_ID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixLeftColumn.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).BeginInit();
            this.SuspendLayout();
            // 
            // chkPost
            // 
            this.chkPost.AutoSizeInLayoutControl = true;
            this.chkPost.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkPost.Location = new System.Drawing.Point(72, 2);
            this.chkPost.MenuManager = this.barManager1;
            this.chkPost.Name = "chkPost";
            this.chkPost.Properties.AutoWidth = true;
            this.chkPost.Properties.Caption = "生成审核单据";
            this.chkPost.Size = new System.Drawing.Size(94, 19);
            this.chkPost.TabIndex = 41;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnExport,
            this.barCannel});
            this.barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(773, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 505);
            this.barDockControlBottom.Size = new System.Drawing.Size(773, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 505);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(773, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 505);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "导出";
            this.btnExport.Id = 0;
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_ItemClick);
            // 
            // barCannel
            // 
            this.barCannel.Caption = "撤销";
            this.barCannel.Id = 1;
            this.barCannel.Name = "barCannel";
            this.barCannel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCannel_ItemClick);
            // 
            // bandGridControl1
            // 
            this.bandGridControl1.AddTopEmptyBand = false;
            this.bandGridControl1.AllowDrop = true;
            this.bandGridControl1.AloneWhenEmptyBand = true;
            this.bandGridControl1.AutoScroll = true;
            this.bandGridControl1.BandedSeparator = '$';
            this.bandGridControl1.DataSource = null;
            this.bandGridControl1.DefaultFixFieldList = null;
            this.bandGridControl1.DefaultFixToLeft = true;
            this.bandGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bandGridControl1.GridView = null;
            this.bandGridControl1.Location = new System.Drawing.Point(0, 0);
            this.bandGridControl1.Name = "bandGridControl1";
            this.bandGridControl1.NoVisibleFieldList = null;
            this.bandGridControl1.ShowBands = null;
            this.bandGridControl1.ShowExportMenu = true;
            this.bandGridControl1.Size = new System.Drawing.Size(767, 261);
            this.bandGridControl1.TabIndex = 38;
            this.bandGridControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControl1_DragDrop);
            this.bandGridControl1.DragEnter += new System.Windows.Forms.DragEventHandler(this.gridControl1_DragEnter);
            this.bandGridControl1.DragOver += new System.Windows.Forms.DragEventHandler(this.bandGridControl1_DragOver);
            this.bandGridControl1.DragLeave += new System.EventHandler(this.bandGridControl1_DragLeave);
            // 
            // btnSerchDetail
            // 
            this.btnSerchDetail.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSerchDetail.Location = new System.Drawing.Point(615, 2);
            this.btnSerchDetail.Name = "btnSerchDetail";
            this.btnSerchDetail.Size = new System.Drawing.Size(75, 26);
            this.btnSerchDetail.TabIndex = 28;
            this.btnSerchDetail.Text = "   统计   ";
            this.btnSerchDetail.Click += new System.EventHandler(this.btnSerchDetail_Click);
            // 
            // btnTempSave
            // 
            this.btnTempSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnTempSave.Location = new System.Drawing.Point(690, 2);
            this.btnTempSave.Name = "btnTempSave";
            this.btnTempSave.Size = new System.Drawing.Size(75, 26);
            this.btnTempSave.TabIndex = 25;
            this.btnTempSave.Text = "临时保存";
            this.btnTempSave.Click += new System.EventHandler(this.btnTempSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(471, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = " 取消(&C) ";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSaveSorting
            // 
            this.btnSaveSorting.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSaveSorting.Location = new System.Drawing.Point(696, 2);
            this.btnSaveSorting.Name = "btnSaveSorting";
            this.btnSaveSorting.Size = new System.Drawing.Size(75, 26);
            this.btnSaveSorting.TabIndex = 3;
            this.btnSaveSorting.Text = "保存(&S)";
            this.btnSaveSorting.Click += new System.EventHandler(this.btnSaveSorting_Click);
            // 
            // dgBillList
            // 
            this.dgBillList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgBillList.Location = new System.Drawing.Point(0, 0);
            this.dgBillList.MainView = this.gvBillList;
            this.dgBillList.Name = "dgBillList";
            this.dgBillList.Size = new System.Drawing.Size(767, 446);
            this.dgBillList.TabIndex = 20;
            this.dgBillList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBillList});
            this.dgBillList.DataSourceChanged += new System.EventHandler(this.dgBillList_DataSourceChanged);
            // 
            // gvBillList
            // 
            this.gvBillList.GridControl = this.dgBillList;
            this.gvBillList.Name = "gvBillList";
            this.gvBillList.OptionsBehavior.Editable = false;
            this.gvBillList.OptionsView.ColumnAutoWidth = false;
            this.gvBillList.OptionsView.ShowFooter = true;
            this.gvBillList.OptionsView.ShowGroupPanel = false;
            this.gvBillList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvBillList_FocusedRowChanged);
            // 
            // dgOtherInfo
            // 
            this.dgOtherInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgOtherInfo.Location = new System.Drawing.Point(0, 0);
            this.dgOtherInfo.MainView = this.gvOtherInfo;
            this.dgOtherInfo.Name = "dgOtherInfo";
            this.dgOtherInfo.Size = new System.Drawing.Size(622, 150);
            this.dgOtherInfo.TabIndex = 19;
            this.dgOtherInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOtherInfo});
            this.dgOtherInfo.DataSourceChanged += new System.EventHandler(this.dgOtherInfoHorz_DataSourceChanged);
            // 
            // gvOtherInfo
            // 
            this.gvOtherInfo.GridControl = this.dgOtherInfo;
            this.gvOtherInfo.Name = "gvOtherInfo";
            this.gvOtherInfo.OptionsBehavior.Editable = false;
            this.gvOtherInfo.OptionsView.ColumnAutoWidth = false;
            this.gvOtherInfo.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvOtherInfo.OptionsView.ShowGroupPanel = false;
            this.gvOtherInfo.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gvOtherInfo_CustomColumnDisplayText);
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureEdit1.Location = new System.Drawing.Point(0, 0);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.NullText = " ";
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit1.Size = new System.Drawing.Size(140, 150);
            this.pictureEdit1.TabIndex = 18;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPrevious.Enabled = false;
            this.btnPrevious.Location = new System.Drawing.Point(546, 2);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 26);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "上一步(&P)";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnNext.Location = new System.Drawing.Point(621, 2);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 26);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "下一步(&N)";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(773, 475);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            this.xtraTabControl1.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.xtraTabControl1_SelectedPageChanging);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.pictureBox1);
            this.xtraTabPage1.Controls.Add(this.groupControl3);
            this.xtraTabPage1.Controls.Add(this.groupControl2);
            this.xtraTabPage1.Controls.Add(this.groupControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(767, 446);
            this.xtraTabPage1.Text = "配货信息";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(251, 308);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.tableLayoutPanel3);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl3.Location = new System.Drawing.Point(0, 174);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(767, 52);
            this.groupControl3.TabIndex = 2;
            this.groupControl3.Text = "其它";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel3.Controls.Add(this.popupEditE1, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.label10, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.bteTemp, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(2, 22);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(763, 28);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // popupEditE1
            // 
            this.popupEditE1.Caption = "";
            this.popupEditE1.DataTable1 = null;
            this.popupEditE1.DataTable2 = null;
            this.popupEditE1.DataValueType = default(Regent.Report.Define.ReportHelper.DataValueType);
            this.popupEditE1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupEditE1.KeyName = "";
            this.popupEditE1.Location = new System.Drawing.Point(294, 3);
            this.popupEditE1.Module = null;
            this.popupEditE1.Name = "popupEditE1";
            this.popupEditE1.ReadOnly = true;
            this.popupEditE1.Size = new System.Drawing.Size(214, 20);
            this.popupEditE1.TabIndex = 39;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Right;
            this.label10.Location = new System.Drawing.Point(221, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 26);
            this.label10.TabIndex = 38;
            this.label10.Text = "   输出项目";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bteTemp
            // 
            this.bteTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bteTemp.EnterMoveNextControl = true;
            this.bteTemp.Location = new System.Drawing.Point(64, 3);
            this.bteTemp.MenuManager = this.barManager1;
            this.bteTemp.Name = "bteTemp";
            this.bteTemp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bteTemp.Properties.ReadOnly = true;
            this.bteTemp.Size = new System.Drawing.Size(151, 20);
            this.bteTemp.TabIndex = 0;
            this.bteTemp.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bteTemp_ButtonClick);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Right;
            this.label9.Location = new System.Drawing.Point(3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 26);
            this.label9.TabIndex = 37;
            this.label9.Text = "   临时单";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.tableLayoutPanel2);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl2.Location = new System.Drawing.Point(0, 100);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(767, 74);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "订单过滤条件";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 10;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.customerTreeButtonEdit1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.bmsGoods, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.bmsWarehouse, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.deOrderFrom, 7, 0);
            this.tableLayoutPanel2.Controls.Add(this.deOrderTo, 8, 0);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label7, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.label8, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkFilterZeroSotckSaleGoods, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkFilterZeroSotckSaleCustomer, 3, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 22);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(763, 50);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // customerTreeButtonEdit1
            // 
            this.customerTreeButtonEdit1.AllowShutOut = false;
            this.customerTreeButtonEdit1.Caption = null;
            this.customerTreeButtonEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customerTreeButtonEdit1.EditValue = "";
            this.customerTreeButtonEdit1.FormSelect = null;
            this.customerTreeButtonEdit1.IsSingleSelect = true;
            this.customerTreeButtonEdit1.Location = new System.Drawing.Point(64, 3);
            this.customerTreeButtonEdit1.Name = "customerTreeButtonEdit1";
            this.customerTreeButtonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.customerTreeButtonEdit1.Size = new System.Drawing.Size(73, 20);
            this.customerTreeButtonEdit1.TabIndex = 0;
            this.customerTreeButtonEdit1.ToolTipTitle = "条件";
            // 
            // bmsGoods
            // 
            this.bmsGoods.AllowShutOut = false;
            this.bmsGoods.Caption = "多选控件";
            this.bmsGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bmsGoods.EnterMoveNextControl = true;
            this.bmsGoods.FormSelect = null;
            this.bmsGoods.IsSingleSelect = false;
            this.bmsGoods.Location = new System.Drawing.Point(204, 3);
            this.bmsGoods.Name = "bmsGoods";
            this.bmsGoods.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bmsGoods.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.bmsGoods.Size = new System.Drawing.Size(73, 20);
            this.bmsGoods.TabIndex = 1;
            this.bmsGoods.ToolTipTitle = "条件";
            // 
            // bmsWarehouse
            // 
            this.bmsWarehouse.AllowShutOut = false;
            this.bmsWarehouse.Caption = "多选控件";
            this.bmsWarehouse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bmsWarehouse.EnterMoveNextControl = true;
            this.bmsWarehouse.FormSelect = null;
            this.bmsWarehouse.IsSingleSelect = false;
            this.bmsWarehouse.Location = new System.Drawing.Point(344, 3);
            this.bmsWarehouse.MenuManager = this.barManager1;
            this.bmsWarehouse.Name = "bmsWarehouse";
            this.bmsWarehouse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bmsWarehouse.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.bmsWarehouse.Size = new System.Drawing.Size(73, 20);
            this.bmsWarehouse.TabIndex = 2;
            this.bmsWarehouse.ToolTipTitle = "条件";
            // 
            // deOrderFrom
            // 
            this.deOrderFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deOrderFrom.EditValue = null;
            this.deOrderFrom.EnterMoveNextControl = true;
            this.deOrderFrom.Location = new System.Drawing.Point(484, 3);
            this.deOrderFrom.Name = "deOrderFrom";
            this.deOrderFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deOrderFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deOrderFrom.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.deOrderFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deOrderFrom.Properties.Mask.EditMask = "g";
            this.deOrderFrom.Size = new System.Drawing.Size(134, 20);
            this.deOrderFrom.TabIndex = 3;
            // 
            // deOrderTo
            // 
            this.deOrderTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deOrderTo.EditValue = null;
            this.deOrderTo.EnterMoveNextControl = true;
            this.deOrderTo.Location = new System.Drawing.Point(624, 3);
            this.deOrderTo.Name = "deOrderTo";
            this.deOrderTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deOrderTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deOrderTo.Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.deOrderTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.deOrderTo.Properties.Mask.EditMask = "g";
            this.deOrderTo.Size = new System.Drawing.Size(134, 20);
            this.deOrderTo.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Right;
            this.label5.Location = new System.Drawing.Point(3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 25);
            this.label5.TabIndex = 38;
            this.label5.Text = "渠道条件";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Right;
            this.label6.Location = new System.Drawing.Point(143, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 25);
            this.label6.TabIndex = 38;
            this.label6.Text = "货号条件";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Right;
            this.label7.Location = new System.Drawing.Point(283, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 25);
            this.label7.TabIndex = 38;
            this.label7.Text = "仓库条件";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Right;
            this.label8.Location = new System.Drawing.Point(423, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 25);
            this.label8.TabIndex = 38;
            this.label8.Text = "订单日期";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkFilterZeroSotckSaleGoods
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.chkFilterZeroSotckSaleGoods, 3);
            this.chkFilterZeroSotckSaleGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkFilterZeroSotckSaleGoods.Location = new System.Drawing.Point(3, 28);
            this.chkFilterZeroSotckSaleGoods.MenuManager = this.barManager1;
            this.chkFilterZeroSotckSaleGoods.Name = "chkFilterZeroSotckSaleGoods";
            this.chkFilterZeroSotckSaleGoods.Properties.Caption = "过滤无库存无销售的货品记录";
            this.chkFilterZeroSotckSaleGoods.Size = new System.Drawing.Size(195, 19);
            this.chkFilterZeroSotckSaleGoods.TabIndex = 39;
            // 
            // chkFilterZeroSotckSaleCustomer
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.chkFilterZeroSotckSaleCustomer, 3);
            this.chkFilterZeroSotckSaleCustomer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkFilterZeroSotckSaleCustomer.Location = new System.Drawing.Point(204, 28);
            this.chkFilterZeroSotckSaleCustomer.MenuManager = this.barManager1;
            this.chkFilterZeroSotckSaleCustomer.Name = "chkFilterZeroSotckSaleCustomer";
            this.chkFilterZeroSotckSaleCustomer.Properties.Caption = "过滤无库存无销售的渠道记录";
            this.chkFilterZeroSotckSaleCustomer.Size = new System.Drawing.Size(213, 19);
            this.chkFilterZeroSotckSaleCustomer.TabIndex = 40;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.tableLayoutPanel1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(767, 100);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "配货资料";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.deSorting_Date, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtManual_ID, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboType, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtRemark, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 22);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(763, 76);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // deSorting_Date
            // 
            this.deSorting_Date.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deSorting_Date.EditValue = null;
            this.deSorting_Date.EnterMoveNextControl = true;
            this.deSorting_Date.Location = new System.Drawing.Point(64, 3);
            this.deSorting_Date.Name = "deSorting_Date";
            this.deSorting_Date.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deSorting_Date.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deSorting_Date.Size = new System.Drawing.Size(139, 20);
            this.deSorting_Date.TabIndex = 0;
            // 
            // txtManual_ID
            // 
            this.txtManual_ID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtManual_ID.EnterMoveNextControl = true;
            this.txtManual_ID.Location = new System.Drawing.Point(270, 3);
            this.txtManual_ID.Name = "txtManual_ID";
            this.txtManual_ID.Size = new System.Drawing.Size(139, 20);
            this.txtManual_ID.TabIndex = 1;
            // 
            // cboType
            // 
            this.cboType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboType.EditValue = "期货";
            this.cboType.EnterMoveNextControl = true;
            this.cboType.Location = new System.Drawing.Point(476, 3);
            this.cboType.Name = "cboType";
            this.cboType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboType.Properties.Items.AddRange(new object[] {
            "期货",
            "补货",
            "铺货",
            "买断"});
            this.cboType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cboType.Size = new System.Drawing.Size(139, 20);
            this.cboType.TabIndex = 2;
            // 
            // txtRemark
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtRemark, 6);
            this.txtRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRemark.EditValue = "";
            this.txtRemark.Location = new System.Drawing.Point(64, 28);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(696, 44);
            this.txtRemark.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 25);
            this.label1.TabIndex = 16;
            this.label1.Text = "配货日期";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Right;
            this.label2.Location = new System.Drawing.Point(209, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 25);
            this.label2.TabIndex = 16;
            this.label2.Text = "手工单号";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Right;
            this.label3.Location = new System.Drawing.Point(415, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 25);
            this.label3.TabIndex = 16;
            this.label3.Text = "订货类型";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Right;
            this.label4.Location = new System.Drawing.Point(27, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 50);
            this.label4.TabIndex = 16;
            this.label4.Text = "备注";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.splitContainerControl1);
            this.xtraTabPage2.Controls.Add(this.panelControl2);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(767, 446);
            this.xtraTabPage2.Text = "配货明细";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.bandGridControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(767, 416);
            this.splitContainerControl1.SplitterPosition = 150;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.pictureEdit1);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.dgOtherInfo);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(767, 150);
            this.splitContainerControl2.SplitterPosition = 140;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.chkPost);
            this.panelControl2.Controls.Add(this.chkFixLeftColumn);
            this.panelControl2.Controls.Add(this.btnSerchDetail);
            this.panelControl2.Controls.Add(this.btnTempSave);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 416);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(767, 30);
            this.panelControl2.TabIndex = 1;
            // 
            // chkFixLeftColumn
            // 
            this.chkFixLeftColumn.AutoSizeInLayoutControl = true;
            this.chkFixLeftColumn.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkFixLeftColumn.Location = new System.Drawing.Point(2, 2);
            this.chkFixLeftColumn.MenuManager = this.barManager1;
            this.chkFixLeftColumn.Name = "chkFixLeftColumn";
            this.chkFixLeftColumn.Properties.AutoWidth = true;
            this.chkFixLeftColumn.Properties.Caption = "默认冻结";
            this.chkFixLeftColumn.Size = new System.Drawing.Size(70, 19);
            this.chkFixLeftColumn.TabIndex = 40;
            this.chkFixLeftColumn.CheckedChanged += new System.EventHandler(this.chkFixLeftColumn_CheckedChanged);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.dgBillList);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(767, 446);
            this.xtraTabPage3.Text = "调货单明细列表";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.exportDetail);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Controls.Add(this.btnPrevious);
            this.panelControl1.Controls.Add(this.btnNext);
            this.panelControl1.Controls.Add(this.btnSaveSorting);
            this.panelControl1.Controls.Add(this.pictureEdit2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 475);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(773, 30);
            this.panelControl1.TabIndex = 1;
            // 
            // exportDetail
            // 
            this.exportDetail.Dock = System.Windows.Forms.DockStyle.Right;
            this.exportDetail.Enabled = false;
            this.exportDetail.Location = new System.Drawing.Point(396, 2);
            this.exportDetail.Name = "exportDetail";
            this.exportDetail.Size = new System.Drawing.Size(75, 26);
            this.exportDetail.TabIndex = 8;
            this.exportDetail.Text = "导出(&E) ";
            this.exportDetail.Click += new System.EventHandler(this.exportDetail_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.labelControl1.Location = new System.Drawing.Point(33, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(413, 14);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "选中调出方的可用库存再按住ctrl键不放，然后选中调入方的可用库存则可调货";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.EditValue = resources.GetObject("pictureEdit2.EditValue");
            this.pictureEdit2.Location = new System.Drawing.Point(5, 6);
            this.pictureEdit2.MenuManager = this.barManager1;
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Size = new System.Drawing.Size(22, 20);
            this.pictureEdit2.TabIndex = 7;
            // 
            // popupMenu2
            // 
            this.popupMenu2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCannel)});
            this.popupMenu2.Manager = this.barManager1;
            this.popupMenu2.Name = "popupMenu2";
            // 
            // AdjustGoodsFlatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 505);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AdjustGoodsFlatForm";
            this.Text = ModuleName;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdjustGoodsFlatForm_FormClosing);
            this.Load += new System.EventHandler(this.AdjustGoodsFlatForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkPost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgBillList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBillList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgOtherInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOtherInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bteTemp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customerTreeButtonEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmsGoods.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmsWarehouse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deOrderTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFilterZeroSotckSaleGoods.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFilterZeroSotckSaleCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deSorting_Date.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deSorting_Date.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtManual_ID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkFixLeftColumn.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnPrevious;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private Torvoza.Controls.DevGridControl dgOtherInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOtherInfo;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private Torvoza.Controls.DevGridControl dgBillList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBillList;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSaveSorting;
        private DevExpress.XtraEditors.SimpleButton btnTempSave;
        private DevExpress.XtraEditors.SimpleButton btnSerchDetail;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private BandGridControl bandGridControl1;
        private DevExpress.XtraEditors.CheckEdit chkPost;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.ButtonEdit bteTemp;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torvoza.Eip.Controls.ButtonEditSelect customerTreeButtonEdit1;
        private Torvoza.Eip.Controls.ButtonEditSelect bmsGoods;
        private Torvoza.Eip.Controls.ButtonEditSelect bmsWarehouse;
        private DevExpress.XtraEditors.DateEdit deOrderFrom;
        private DevExpress.XtraEditors.DateEdit deOrderTo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.DateEdit deSorting_Date;
        private DevExpress.XtraEditors.TextEdit txtManual_ID;
        private DevExpress.XtraEditors.ComboBoxEdit cboType;
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit chkFixLeftColumn;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.BarButtonItem barCannel;
        private DevExpress.XtraBars.PopupMenu popupMenu2;
        private DevExpress.XtraEditors.CheckEdit chkFilterZeroSotckSaleGoods;
        private System.Windows.Forms.Label label10;
        private Regent.Report.Component.PopupEditE popupEditE1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.SimpleButton exportDetail;
        private DevExpress.XtraEditors.CheckEdit chkFilterZeroSotckSaleCustomer;
    }
}
