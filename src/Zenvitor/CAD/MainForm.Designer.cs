namespace Zenvitor.CAD
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tlbPrint = new System.Windows.Forms.ToolBarButton();
            this.tlbRocate = new System.Windows.Forms.ToolBarButton();
            this.tlbCutCAD = new System.Windows.Forms.ToolBarButton();
            this.tlbShowAnnotation = new System.Windows.Forms.ToolBarButton();
            this.tlbAnnotation = new System.Windows.Forms.ToolBarButton();
            this.tlbDrawCircle = new System.Windows.Forms.ToolBarButton();
            this.tlbDrawPolygon = new System.Windows.Forms.ToolBarButton();
            this.tlbDrawLine = new System.Windows.Forms.ToolBarButton();
            this.tlbDelete = new System.Windows.Forms.ToolBarButton();
            this.tlbFindText = new System.Windows.Forms.ToolBarButton();
            this.tlbText = new System.Windows.Forms.ToolBarButton();
            this.tlbMeasure = new System.Windows.Forms.ToolBarButton();
            this.tlbUndo = new System.Windows.Forms.ToolBarButton();
            this.tlbRedo = new System.Windows.Forms.ToolBarButton();
            this.tlbOpenLayer = new System.Windows.Forms.ToolBarButton();
            this.tlbSaveFile = new System.Windows.Forms.ToolBarButton();
            this.tlbOpenFile = new System.Windows.Forms.ToolBarButton();
            this.pnlTools = new System.Windows.Forms.Panel();
            this.viewBtnBuy = new ViewButton();
            this.viewBtnPDF = new ViewButton();
            this.ctsLotConvertPDF = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tblConvertPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.tblPartConvertPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.tblLotConvertPDF = new System.Windows.Forms.ToolStripMenuItem();
            this.viewBtnAccount = new ViewButton();
            this.viewBtnInstall = new ViewButton();
            this.ctsInstall = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTeach = new System.Windows.Forms.ToolStripMenuItem();
            this.tscheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.viewBtnSetAnn = new ViewButton();
            this.viewBtnShowAnn = new ViewButton();
            this.viewBtnPrint = new ViewButton();
            this.viewBtnRotate = new ViewButton();
            this.viewBtnCutCAD = new ViewButton();
            this.viewBtnDrawCircle = new ViewButton();
            this.viewBtnDrawPoloy = new ViewButton();
            this.viewBtnDrawLine = new ViewButtonVip();
            this.viewBtnDelete = new ViewButton();
            this.viewBtnFindText = new ViewButton();
            this.viewBtnText = new ViewButton();
            this.viewBtnMeasure = new ViewButton();
            this.viewBtnRedo = new ViewButton();
            this.viewBtnUndo = new ViewButton();
            this.viewBtnOpenLayer = new ViewButton();
            this.viewBtnSaveFile = new ViewButton();
            this.viewBtnOpenFile = new ViewButton();
            this.ctsOpenFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tblItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tblItemOpenCAD = new System.Windows.Forms.ToolStripMenuItem();
            this.tblItemOpenHisCAD = new System.Windows.Forms.ToolStripMenuItem();
            this.guideView1 = new GuideView();
            this.tabControl = new TabControlExtend(this.components);
            this.ctsSave = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlsSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tlsSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabelX = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelY = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelSpace = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelScale = new System.Windows.Forms.ToolStripStatusLabel();
            this.hintContrl1 = new HintContrl();
            this.pnlTools.SuspendLayout();
            this.ctsLotConvertPDF.SuspendLayout();
            this.ctsInstall.SuspendLayout();
            this.ctsOpenFile.SuspendLayout();
            this.ctsSave.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlbPrint
            // 
            this.tlbPrint.Name = "tlbPrint";
            this.tlbPrint.Text = "print";
            // 
            // tlbRocate
            // 
            this.tlbRocate.Name = "tlbRocate";
            this.tlbRocate.Text = "rocate";
            // 
            // tlbCutCAD
            // 
            this.tlbCutCAD.Name = "tlbCutCAD";
            this.tlbCutCAD.Text = "cutCAD";
            // 
            // tlbShowAnnotation
            // 
            this.tlbShowAnnotation.Name = "tlbShowAnnotation";
            this.tlbShowAnnotation.Text = "showAnnotation";
            // 
            // tlbAnnotation
            // 
            this.tlbAnnotation.Name = "tlbAnnotation";
            this.tlbAnnotation.Text = "annotation";
            // 
            // tlbDrawCircle
            // 
            this.tlbDrawCircle.Name = "tlbDrawCircle";
            this.tlbDrawCircle.Text = "circle";
            // 
            // tlbDrawPolygon
            // 
            this.tlbDrawPolygon.Name = "tlbDrawPolygon";
            this.tlbDrawPolygon.Text = "polygon";
            // 
            // tlbDrawLine
            // 
            this.tlbDrawLine.Name = "tlbDrawLine";
            this.tlbDrawLine.Text = "line";
            // 
            // tlbDelete
            // 
            this.tlbDelete.Name = "tlbDelete";
            this.tlbDelete.Text = "delete";
            // 
            // tlbFindText
            // 
            this.tlbFindText.Name = "tlbFindText";
            this.tlbFindText.Text = "findText";
            // 
            // tlbText
            // 
            this.tlbText.Name = "tlbText";
            this.tlbText.Text = "text";
            // 
            // tlbMeasure
            // 
            this.tlbMeasure.Name = "tlbMeasure";
            // 
            // tlbUndo
            // 
            this.tlbUndo.Name = "tlbUndo";
            this.tlbUndo.Text = "undo";
            // 
            // tlbRedo
            // 
            this.tlbRedo.Name = "tlbRedo";
            this.tlbRedo.Text = "redo";
            // 
            // tlbOpenLayer
            // 
            this.tlbOpenLayer.Name = "tlbOpenLayer";
            this.tlbOpenLayer.Text = "OpenLayer";
            // 
            // tlbSaveFile
            // 
            this.tlbSaveFile.Name = "tlbSaveFile";
            this.tlbSaveFile.Text = "SaveFile";
            // 
            // tlbOpenFile
            // 
            this.tlbOpenFile.Name = "tlbOpenFile";
            this.tlbOpenFile.Text = "OpenFile";
            // 
            // pnlTools
            // 
            this.pnlTools.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.pnlTools.Controls.Add(this.viewBtnBuy);
            this.pnlTools.Controls.Add(this.viewBtnPDF);
            this.pnlTools.Controls.Add(this.viewBtnAccount);
            this.pnlTools.Controls.Add(this.viewBtnInstall);
            this.pnlTools.Controls.Add(this.viewBtnSetAnn);
            this.pnlTools.Controls.Add(this.viewBtnShowAnn);
            this.pnlTools.Controls.Add(this.viewBtnPrint);
            this.pnlTools.Controls.Add(this.viewBtnRotate);
            this.pnlTools.Controls.Add(this.viewBtnCutCAD);
            this.pnlTools.Controls.Add(this.viewBtnDrawCircle);
            this.pnlTools.Controls.Add(this.viewBtnDrawPoloy);
            this.pnlTools.Controls.Add(this.viewBtnDrawLine);
            this.pnlTools.Controls.Add(this.viewBtnDelete);
            this.pnlTools.Controls.Add(this.viewBtnFindText);
            this.pnlTools.Controls.Add(this.viewBtnText);
            this.pnlTools.Controls.Add(this.viewBtnMeasure);
            this.pnlTools.Controls.Add(this.viewBtnRedo);
            this.pnlTools.Controls.Add(this.viewBtnUndo);
            this.pnlTools.Controls.Add(this.viewBtnOpenLayer);
            this.pnlTools.Controls.Add(this.viewBtnSaveFile);
            this.pnlTools.Controls.Add(this.viewBtnOpenFile);
            this.pnlTools.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTools.Location = new System.Drawing.Point(0, 41);
            this.pnlTools.Name = "pnlTools";
            this.pnlTools.Size = new System.Drawing.Size(1386, 64);
            this.pnlTools.TabIndex = 5;
            this.pnlTools.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTools_Paint);
            this.pnlTools.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTools_MouseMove);
            // 
            // viewBtnBuy
            // 
            this.viewBtnBuy.ImageDown = null;
            this.viewBtnBuy.ImageHover = null;
            this.viewBtnBuy.ImageNormal = null;
            this.viewBtnBuy.ImageSize = new System.Drawing.Size(21, 20);
            this.viewBtnBuy.IsVip = false;
            this.viewBtnBuy.Location = new System.Drawing.Point(1258, 12);
            this.viewBtnBuy.Name = "viewBtnBuy";
            this.viewBtnBuy.Size = new System.Drawing.Size(30, 40);
            this.viewBtnBuy.TabIndex = 23;
            this.viewBtnBuy.Title = "";
            this.viewBtnBuy.Click += new System.EventHandler(this.viewBtnBuy_Click);
            // 
            // viewBtnPDF
            // 
            this.viewBtnPDF.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.viewBtnPDF.ContextMenuStrip = this.ctsLotConvertPDF;
            this.viewBtnPDF.ImageDown = null;
            this.viewBtnPDF.ImageHover = null;
            this.viewBtnPDF.ImageNormal = null;
            this.viewBtnPDF.ImageSize = new System.Drawing.Size(21, 21);
            this.viewBtnPDF.IsVip = false;
            this.viewBtnPDF.Location = new System.Drawing.Point(1177, 12);
            this.viewBtnPDF.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnPDF.Name = "viewBtnPDF";
            this.viewBtnPDF.Size = new System.Drawing.Size(33, 40);
            this.viewBtnPDF.TabIndex = 24;
            this.viewBtnPDF.Title = "";
            this.viewBtnPDF.Click += new System.EventHandler(this.viewBtnPDF_Click);
            // 
            // ctsLotConvertPDF
            // 
            this.ctsLotConvertPDF.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctsLotConvertPDF.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tblConvertPDF,
            this.tblPartConvertPDF,
            this.tblLotConvertPDF});
            this.ctsLotConvertPDF.Name = "ctsLotConvertPDF";
            this.ctsLotConvertPDF.ShowImageMargin = false;
            this.ctsLotConvertPDF.Size = new System.Drawing.Size(143, 70);
            // 
            // tblConvertPDF
            // 
            this.tblConvertPDF.Name = "tblConvertPDF";
            this.tblConvertPDF.Size = new System.Drawing.Size(142, 22);
            this.tblConvertPDF.Text = "convertPDF";
            this.tblConvertPDF.Click += new System.EventHandler(this.tblConvertPDF_Click);
            // 
            // tblPartConvertPDF
            // 
            this.tblPartConvertPDF.Name = "tblPartConvertPDF";
            this.tblPartConvertPDF.Size = new System.Drawing.Size(142, 22);
            this.tblPartConvertPDF.Text = "partConvertPDF";
            this.tblPartConvertPDF.Click += new System.EventHandler(this.tblPartConvertPDF_Click);
            // 
            // tblLotConvertPDF
            // 
            this.tblLotConvertPDF.CheckOnClick = true;
            this.tblLotConvertPDF.Name = "tblLotConvertPDF";
            this.tblLotConvertPDF.Size = new System.Drawing.Size(142, 22);
            this.tblLotConvertPDF.Text = "LotConvertPDF";
            this.tblLotConvertPDF.Click += new System.EventHandler(this.tblLotConvertPDF_Click);
            // 
            // viewBtnAccount
            // 
            this.viewBtnAccount.ImageDown = null;
            this.viewBtnAccount.ImageHover = null;
            this.viewBtnAccount.ImageNormal = null;
            this.viewBtnAccount.ImageSize = new System.Drawing.Size(19, 18);
            this.viewBtnAccount.IsVip = false;
            this.viewBtnAccount.Location = new System.Drawing.Point(1330, 12);
            this.viewBtnAccount.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnAccount.Name = "viewBtnAccount";
            this.viewBtnAccount.Size = new System.Drawing.Size(30, 40);
            this.viewBtnAccount.TabIndex = 22;
            this.viewBtnAccount.Title = "";
            this.viewBtnAccount.Click += new System.EventHandler(this.viewBtnAccount_Click);
            // 
            // viewBtnInstall
            // 
            this.viewBtnInstall.ContextMenuStrip = this.ctsInstall;
            this.viewBtnInstall.ImageDown = null;
            this.viewBtnInstall.ImageHover = null;
            this.viewBtnInstall.ImageNormal = null;
            this.viewBtnInstall.ImageSize = new System.Drawing.Size(19, 18);
            this.viewBtnInstall.IsVip = false;
            this.viewBtnInstall.Location = new System.Drawing.Point(1294, 12);
            this.viewBtnInstall.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnInstall.Name = "viewBtnInstall";
            this.viewBtnInstall.Size = new System.Drawing.Size(30, 40);
            this.viewBtnInstall.TabIndex = 21;
            this.viewBtnInstall.Title = "";
            this.viewBtnInstall.Click += new System.EventHandler(this.viewBtnInstall_Click);
            // 
            // ctsInstall
            // 
            this.ctsInstall.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctsInstall.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsHelp,
            this.tsLanguage,
            this.tsTeach,
            this.tscheckUpdate,
            this.tsAbout});
            this.ctsInstall.Name = "ctsOpenFile";
            this.ctsInstall.ShowImageMargin = false;
            this.ctsInstall.Size = new System.Drawing.Size(138, 114);
            this.ctsInstall.Text = "检查更新";
            // 
            // tsHelp
            // 
            this.tsHelp.Name = "tsHelp";
            this.tsHelp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsHelp.ShowShortcutKeys = false;
            this.tsHelp.Size = new System.Drawing.Size(137, 22);
            this.tsHelp.Text = "tsHelp";
            this.tsHelp.Click += new System.EventHandler(this.tsHelp_Click);
            // 
            // tsLanguage
            // 
            this.tsLanguage.Name = "tsLanguage";
            this.tsLanguage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsLanguage.ShowShortcutKeys = false;
            this.tsLanguage.Size = new System.Drawing.Size(137, 22);
            this.tsLanguage.Text = "tsLanguage";
            // 
            // tsTeach
            // 
            this.tsTeach.Name = "tsTeach";
            this.tsTeach.Size = new System.Drawing.Size(137, 22);
            this.tsTeach.Text = "tsTeach";
            this.tsTeach.Visible = false;
            // 
            // tscheckUpdate
            // 
            this.tscheckUpdate.Name = "tscheckUpdate";
            this.tscheckUpdate.Size = new System.Drawing.Size(137, 22);
            this.tscheckUpdate.Text = "tscheckUpdate";
            this.tscheckUpdate.Click += new System.EventHandler(this.checkUpdate_Click);
            // 
            // tsAbout
            // 
            this.tsAbout.Name = "tsAbout";
            this.tsAbout.Size = new System.Drawing.Size(137, 22);
            this.tsAbout.Text = "tsAbout";
            this.tsAbout.Click += new System.EventHandler(this.tsAbout_Click);
            // 
            // viewBtnSetAnn
            // 
            this.viewBtnSetAnn.ImageDown = null;
            this.viewBtnSetAnn.ImageHover = null;
            this.viewBtnSetAnn.ImageNormal = null;
            this.viewBtnSetAnn.ImageSize = new System.Drawing.Size(20, 17);
            this.viewBtnSetAnn.IsVip = false;
            this.viewBtnSetAnn.Location = new System.Drawing.Point(848, 12);
            this.viewBtnSetAnn.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnSetAnn.Name = "viewBtnSetAnn";
            this.viewBtnSetAnn.Size = new System.Drawing.Size(60, 40);
            this.viewBtnSetAnn.TabIndex = 20;
            this.viewBtnSetAnn.Title = "";
            this.viewBtnSetAnn.Click += new System.EventHandler(this.viewBtnSetAnn_Click);
            // 
            // viewBtnShowAnn
            // 
            this.viewBtnShowAnn.ImageDown = null;
            this.viewBtnShowAnn.ImageHover = null;
            this.viewBtnShowAnn.ImageNormal = null;
            this.viewBtnShowAnn.ImageSize = new System.Drawing.Size(21, 18);
            this.viewBtnShowAnn.IsVip = false;
            this.viewBtnShowAnn.Location = new System.Drawing.Point(751, 12);
            this.viewBtnShowAnn.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnShowAnn.Name = "viewBtnShowAnn";
            this.viewBtnShowAnn.Size = new System.Drawing.Size(60, 40);
            this.viewBtnShowAnn.TabIndex = 19;
            this.viewBtnShowAnn.Title = "";
            this.viewBtnShowAnn.Click += new System.EventHandler(this.viewBtnShowAnn_Click);
            // 
            // viewBtnPrint
            // 
            this.viewBtnPrint.ImageDown = null;
            this.viewBtnPrint.ImageHover = null;
            this.viewBtnPrint.ImageNormal = null;
            this.viewBtnPrint.ImageSize = new System.Drawing.Size(22, 18);
            this.viewBtnPrint.IsVip = false;
            this.viewBtnPrint.Location = new System.Drawing.Point(1130, 12);
            this.viewBtnPrint.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnPrint.Name = "viewBtnPrint";
            this.viewBtnPrint.Size = new System.Drawing.Size(30, 40);
            this.viewBtnPrint.TabIndex = 18;
            this.viewBtnPrint.Title = "";
            this.viewBtnPrint.Click += new System.EventHandler(this.viewBtnPrint_Click);
            // 
            // viewBtnRotate
            // 
            this.viewBtnRotate.ImageDown = null;
            this.viewBtnRotate.ImageHover = null;
            this.viewBtnRotate.ImageNormal = null;
            this.viewBtnRotate.ImageSize = new System.Drawing.Size(21, 20);
            this.viewBtnRotate.IsVip = false;
            this.viewBtnRotate.Location = new System.Drawing.Point(1052, 12);
            this.viewBtnRotate.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnRotate.Name = "viewBtnRotate";
            this.viewBtnRotate.Size = new System.Drawing.Size(60, 40);
            this.viewBtnRotate.TabIndex = 17;
            this.viewBtnRotate.Title = "";
            this.viewBtnRotate.Click += new System.EventHandler(this.viewBtnRotate_Click);
            // 
            // viewBtnCutCAD
            // 
            this.viewBtnCutCAD.ImageDown = null;
            this.viewBtnCutCAD.ImageHover = null;
            this.viewBtnCutCAD.ImageNormal = null;
            this.viewBtnCutCAD.ImageSize = new System.Drawing.Size(22, 20);
            this.viewBtnCutCAD.IsVip = false;
            this.viewBtnCutCAD.Location = new System.Drawing.Point(973, 12);
            this.viewBtnCutCAD.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnCutCAD.Name = "viewBtnCutCAD";
            this.viewBtnCutCAD.Size = new System.Drawing.Size(60, 40);
            this.viewBtnCutCAD.TabIndex = 16;
            this.viewBtnCutCAD.Title = "";
            this.viewBtnCutCAD.Click += new System.EventHandler(this.viewBtnCutCAD_Click);
            // 
            // viewBtnDrawCircle
            // 
            this.viewBtnDrawCircle.AutoScroll = true;
            this.viewBtnDrawCircle.ImageDown = null;
            this.viewBtnDrawCircle.ImageHover = null;
            this.viewBtnDrawCircle.ImageNormal = null;
            this.viewBtnDrawCircle.ImageSize = new System.Drawing.Size(20, 20);
            this.viewBtnDrawCircle.IsVip = false;
            this.viewBtnDrawCircle.Location = new System.Drawing.Point(706, 12);
            this.viewBtnDrawCircle.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnDrawCircle.Name = "viewBtnDrawCircle";
            this.viewBtnDrawCircle.Size = new System.Drawing.Size(30, 40);
            this.viewBtnDrawCircle.TabIndex = 15;
            this.viewBtnDrawCircle.Title = "";
            this.viewBtnDrawCircle.Click += new System.EventHandler(this.viewBtnDrawCircle_Click);
            // 
            // viewBtnDrawPoloy
            // 
            this.viewBtnDrawPoloy.AutoScroll = true;
            this.viewBtnDrawPoloy.ImageDown = null;
            this.viewBtnDrawPoloy.ImageHover = null;
            this.viewBtnDrawPoloy.ImageNormal = null;
            this.viewBtnDrawPoloy.ImageSize = new System.Drawing.Size(22, 17);
            this.viewBtnDrawPoloy.IsVip = false;
            this.viewBtnDrawPoloy.Location = new System.Drawing.Point(634, 12);
            this.viewBtnDrawPoloy.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnDrawPoloy.Name = "viewBtnDrawPoloy";
            this.viewBtnDrawPoloy.Size = new System.Drawing.Size(50, 40);
            this.viewBtnDrawPoloy.TabIndex = 14;
            this.viewBtnDrawPoloy.Title = "";
            this.viewBtnDrawPoloy.Click += new System.EventHandler(this.viewBtnDrawPoloy_Click);
            // 
            // viewBtnDrawLine
            // 
            this.viewBtnDrawLine.AutoScroll = true;
            this.viewBtnDrawLine.ImageDown = null;
            this.viewBtnDrawLine.ImageHover = null;
            this.viewBtnDrawLine.ImageNormal = null;
            this.viewBtnDrawLine.ImageSize = new System.Drawing.Size(22, 17);
            this.viewBtnDrawLine.Location = new System.Drawing.Point(561, 12);
            this.viewBtnDrawLine.Name = "viewBtnDrawLine";
            this.viewBtnDrawLine.Size = new System.Drawing.Size(50, 40);
            this.viewBtnDrawLine.TabIndex = 13;
            this.viewBtnDrawLine.Title = "";
            this.viewBtnDrawLine.Click += new System.EventHandler(this.viewBtnDrawLine_Click);
            // 
            // viewBtnDelete
            // 
            this.viewBtnDelete.ImageDown = null;
            this.viewBtnDelete.ImageHover = null;
            this.viewBtnDelete.ImageNormal = null;
            this.viewBtnDelete.ImageSize = new System.Drawing.Size(20, 18);
            this.viewBtnDelete.IsVip = false;
            this.viewBtnDelete.Location = new System.Drawing.Point(497, 12);
            this.viewBtnDelete.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnDelete.Name = "viewBtnDelete";
            this.viewBtnDelete.Size = new System.Drawing.Size(30, 40);
            this.viewBtnDelete.TabIndex = 12;
            this.viewBtnDelete.Title = "";
            this.viewBtnDelete.Click += new System.EventHandler(this.viewBtnDelete_Click);
            // 
            // viewBtnFindText
            // 
            this.viewBtnFindText.AutoSize = true;
            this.viewBtnFindText.ImageDown = null;
            this.viewBtnFindText.ImageHover = null;
            this.viewBtnFindText.ImageNormal = null;
            this.viewBtnFindText.ImageSize = new System.Drawing.Size(21, 20);
            this.viewBtnFindText.IsVip = false;
            this.viewBtnFindText.Location = new System.Drawing.Point(372, 12);
            this.viewBtnFindText.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnFindText.Name = "viewBtnFindText";
            this.viewBtnFindText.Size = new System.Drawing.Size(60, 40);
            this.viewBtnFindText.TabIndex = 11;
            this.viewBtnFindText.Title = "";
            this.viewBtnFindText.Click += new System.EventHandler(this.viewBtnFindText_Click);
            // 
            // viewBtnText
            // 
            this.viewBtnText.AutoSize = true;
            this.viewBtnText.ImageDown = null;
            this.viewBtnText.ImageHover = null;
            this.viewBtnText.ImageNormal = null;
            this.viewBtnText.ImageSize = new System.Drawing.Size(21, 20);
            this.viewBtnText.IsVip = false;
            this.viewBtnText.Location = new System.Drawing.Point(336, 12);
            this.viewBtnText.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnText.Name = "viewBtnText";
            this.viewBtnText.Size = new System.Drawing.Size(30, 40);
            this.viewBtnText.TabIndex = 10;
            this.viewBtnText.Title = "";
            this.viewBtnText.Click += new System.EventHandler(this.viewBtnText_Click);
            // 
            // viewBtnMeasure
            // 
            this.viewBtnMeasure.AutoSize = true;
            this.viewBtnMeasure.ImageDown = null;
            this.viewBtnMeasure.ImageHover = null;
            this.viewBtnMeasure.ImageNormal = null;
            this.viewBtnMeasure.ImageSize = new System.Drawing.Size(19, 20);
            this.viewBtnMeasure.IsVip = false;
            this.viewBtnMeasure.Location = new System.Drawing.Point(255, 12);
            this.viewBtnMeasure.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnMeasure.Name = "viewBtnMeasure";
            this.viewBtnMeasure.Size = new System.Drawing.Size(30, 40);
            this.viewBtnMeasure.TabIndex = 9;
            this.viewBtnMeasure.Title = "";
            this.viewBtnMeasure.Click += new System.EventHandler(this.viewBtnMeasure_Click);
            // 
            // viewBtnRedo
            // 
            this.viewBtnRedo.AutoSize = true;
            this.viewBtnRedo.ImageDown = null;
            this.viewBtnRedo.ImageHover = null;
            this.viewBtnRedo.ImageNormal = null;
            this.viewBtnRedo.ImageSize = new System.Drawing.Size(21, 17);
            this.viewBtnRedo.IsVip = false;
            this.viewBtnRedo.Location = new System.Drawing.Point(209, 12);
            this.viewBtnRedo.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnRedo.Name = "viewBtnRedo";
            this.viewBtnRedo.Size = new System.Drawing.Size(40, 40);
            this.viewBtnRedo.TabIndex = 8;
            this.viewBtnRedo.Title = "";
            this.viewBtnRedo.Click += new System.EventHandler(this.viewBtnRedo_Click);
            // 
            // viewBtnUndo
            // 
            this.viewBtnUndo.AutoSize = true;
            this.viewBtnUndo.ImageDown = null;
            this.viewBtnUndo.ImageHover = null;
            this.viewBtnUndo.ImageNormal = null;
            this.viewBtnUndo.ImageSize = new System.Drawing.Size(21, 17);
            this.viewBtnUndo.IsVip = false;
            this.viewBtnUndo.Location = new System.Drawing.Point(171, 12);
            this.viewBtnUndo.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnUndo.Name = "viewBtnUndo";
            this.viewBtnUndo.Size = new System.Drawing.Size(40, 40);
            this.viewBtnUndo.TabIndex = 7;
            this.viewBtnUndo.Title = "";
            this.viewBtnUndo.Click += new System.EventHandler(this.viewBtnUndo_Click);
            // 
            // viewBtnOpenLayer
            // 
            this.viewBtnOpenLayer.AutoSize = true;
            this.viewBtnOpenLayer.BackColor = System.Drawing.Color.Transparent;
            this.viewBtnOpenLayer.ImageDown = null;
            this.viewBtnOpenLayer.ImageHover = null;
            this.viewBtnOpenLayer.ImageNormal = null;
            this.viewBtnOpenLayer.ImageSize = new System.Drawing.Size(22, 19);
            this.viewBtnOpenLayer.IsVip = false;
            this.viewBtnOpenLayer.Location = new System.Drawing.Point(93, 12);
            this.viewBtnOpenLayer.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnOpenLayer.Name = "viewBtnOpenLayer";
            this.viewBtnOpenLayer.Size = new System.Drawing.Size(30, 40);
            this.viewBtnOpenLayer.TabIndex = 5;
            this.viewBtnOpenLayer.Title = "";
            this.viewBtnOpenLayer.Click += new System.EventHandler(this.viewBtnOpenLayer_Click);
            // 
            // viewBtnSaveFile
            // 
            this.viewBtnSaveFile.AutoSize = true;
            this.viewBtnSaveFile.BackColor = System.Drawing.Color.Transparent;
            this.viewBtnSaveFile.ImageDown = null;
            this.viewBtnSaveFile.ImageHover = null;
            this.viewBtnSaveFile.ImageNormal = null;
            this.viewBtnSaveFile.ImageSize = new System.Drawing.Size(22, 20);
            this.viewBtnSaveFile.IsVip = false;
            this.viewBtnSaveFile.Location = new System.Drawing.Point(48, 12);
            this.viewBtnSaveFile.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnSaveFile.Name = "viewBtnSaveFile";
            this.viewBtnSaveFile.Size = new System.Drawing.Size(30, 40);
            this.viewBtnSaveFile.TabIndex = 4;
            this.viewBtnSaveFile.Title = "";
            this.viewBtnSaveFile.Click += new System.EventHandler(this.viewBtnSaveFile_Click);
            // 
            // viewBtnOpenFile
            // 
            this.viewBtnOpenFile.AutoSize = true;
            this.viewBtnOpenFile.BackColor = System.Drawing.Color.Transparent;
            this.viewBtnOpenFile.ContextMenuStrip = this.ctsOpenFile;
            this.viewBtnOpenFile.ImageDown = null;
            this.viewBtnOpenFile.ImageHover = null;
            this.viewBtnOpenFile.ImageNormal = null;
            this.viewBtnOpenFile.ImageSize = new System.Drawing.Size(22, 20);
            this.viewBtnOpenFile.IsVip = false;
            this.viewBtnOpenFile.Location = new System.Drawing.Point(3, 12);
            this.viewBtnOpenFile.Margin = new System.Windows.Forms.Padding(4);
            this.viewBtnOpenFile.Name = "viewBtnOpenFile";
            this.viewBtnOpenFile.Size = new System.Drawing.Size(40, 40);
            this.viewBtnOpenFile.TabIndex = 3;
            this.viewBtnOpenFile.Title = "";
            this.viewBtnOpenFile.Click += new System.EventHandler(this.viewBtnOpenFile_Click);
            // 
            // ctsOpenFile
            // 
            this.ctsOpenFile.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctsOpenFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tblItemAdd,
            this.tblItemOpenCAD,
            this.tblItemOpenHisCAD});
            this.ctsOpenFile.Name = "ctsOpenFile";
            this.ctsOpenFile.ShowImageMargin = false;
            this.ctsOpenFile.Size = new System.Drawing.Size(197, 70);
            // 
            // tblItemAdd
            // 
            this.tblItemAdd.Name = "tblItemAdd";
            this.tblItemAdd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tblItemAdd.Size = new System.Drawing.Size(196, 22);
            this.tblItemAdd.Text = "tblItemAdd";
            this.tblItemAdd.Click += new System.EventHandler(this.tblItemAdd_Click);
            // 
            // tblItemOpenCAD
            // 
            this.tblItemOpenCAD.Name = "tblItemOpenCAD";
            this.tblItemOpenCAD.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tblItemOpenCAD.Size = new System.Drawing.Size(196, 22);
            this.tblItemOpenCAD.Text = "tblItemOpenCAD";
            this.tblItemOpenCAD.Click += new System.EventHandler(this.tblItemOpenCAD_Click);
            // 
            // tblItemOpenHisCAD
            // 
            this.tblItemOpenHisCAD.Name = "tblItemOpenHisCAD";
            this.tblItemOpenHisCAD.Size = new System.Drawing.Size(196, 22);
            this.tblItemOpenHisCAD.Text = "tblItemOpenHisCAD";
            // 
            // guideView1
            // 
            this.guideView1.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.guideView1.CadHisList = ((System.Collections.Specialized.StringCollection)(resources.GetObject("guideView1.CadHisList")));
            this.guideView1.Location = new System.Drawing.Point(0, 110);
            this.guideView1.Margin = new System.Windows.Forms.Padding(4);
            this.guideView1.Name = "guideView1";
            this.guideView1.Size = new System.Drawing.Size(633, 591);
            this.guideView1.TabIndex = 4;
            // 
            // tabControl
            // 
            this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabControl.ItemSize = new System.Drawing.Size(200, 36);
            this.tabControl.Location = new System.Drawing.Point(685, 134);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(398, 327);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 6;
            this.tabControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseMove);
            // 
            // ctsSave
            // 
            this.ctsSave.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctsSave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsSave,
            this.tlsSaveAs});
            this.ctsSave.Name = "ctsSave";
            this.ctsSave.Size = new System.Drawing.Size(209, 48);
            // 
            // tlsSave
            // 
            this.tlsSave.Name = "tlsSave";
            this.tlsSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tlsSave.Size = new System.Drawing.Size(208, 22);
            this.tlsSave.Text = "tlsSave";
            this.tlsSave.Click += new System.EventHandler(this.tlsSave_Click);
            // 
            // tlsSaveAs
            // 
            this.tlsSaveAs.Name = "tlsSaveAs";
            this.tlsSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
            | System.Windows.Forms.Keys.S)));
            this.tlsSaveAs.Size = new System.Drawing.Size(208, 22);
            this.tlsSaveAs.Text = "tlsSaveAs";
            this.tlsSaveAs.Click += new System.EventHandler(this.tlsSaveAs_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelX,
            this.statusLabelY,
            this.statusLabelSpace,
            this.statusLabelScale});
            this.statusStrip.Location = new System.Drawing.Point(0, 726);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1386, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 7;
            this.statusStrip.Text = "statusStrip1";
            // 
            // statusLabelX
            // 
            this.statusLabelX.AutoSize = false;
            this.statusLabelX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelX.ForeColor = System.Drawing.Color.White;
            this.statusLabelX.Name = "statusLabelX";
            this.statusLabelX.Size = new System.Drawing.Size(100, 17);
            this.statusLabelX.Text = "X:";
            // 
            // statusLabelY
            // 
            this.statusLabelY.AutoSize = false;
            this.statusLabelY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelY.ForeColor = System.Drawing.Color.White;
            this.statusLabelY.Name = "statusLabelY";
            this.statusLabelY.Size = new System.Drawing.Size(100, 17);
            this.statusLabelY.Text = "Y: ";
            // 
            // statusLabelSpace
            // 
            this.statusLabelSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.statusLabelSpace.Name = "statusLabelSpace";
            this.statusLabelSpace.Size = new System.Drawing.Size(1071, 17);
            this.statusLabelSpace.Spring = true;
            // 
            // statusLabelScale
            // 
            this.statusLabelScale.AutoSize = false;
            this.statusLabelScale.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
            this.statusLabelScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabelScale.ForeColor = System.Drawing.Color.White;
            this.statusLabelScale.Margin = new System.Windows.Forms.Padding(0);
            this.statusLabelScale.Name = "statusLabelScale";
            this.statusLabelScale.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.statusLabelScale.Size = new System.Drawing.Size(100, 22);
            this.statusLabelScale.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // hintContrl1
            // 
            this.hintContrl1.HintText = null;
            this.hintContrl1.Location = new System.Drawing.Point(515, 279);
            this.hintContrl1.Name = "hintContrl1";
            this.hintContrl1.Size = new System.Drawing.Size(250, 121);
            this.hintContrl1.TabIndex = 8;
            this.hintContrl1.Visible = false;
            this.hintContrl1.VisibleChanged += new System.EventHandler(this.hintContrl1_VisibleChanged);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(1386, 748);
            this.Controls.Add(this.hintContrl1);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.guideView1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.pnlTools);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(312, 106);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(0, 41, 0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZenviTorCAD";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.pnlTools.ResumeLayout(false);
            this.pnlTools.PerformLayout();
            this.ctsLotConvertPDF.ResumeLayout(false);
            this.ctsInstall.ResumeLayout(false);
            this.ctsOpenFile.ResumeLayout(false);
            this.ctsSave.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ViewButton viewBtnOpenFile;
        private System.Windows.Forms.ToolBarButton tlbPrint;
        private System.Windows.Forms.ToolBarButton tlbRocate;
        private System.Windows.Forms.ToolBarButton tlbCutCAD;
        private System.Windows.Forms.ToolBarButton tlbShowAnnotation;
        private System.Windows.Forms.ToolBarButton tlbAnnotation;
        private System.Windows.Forms.ToolBarButton tlbDrawCircle;
        private System.Windows.Forms.ToolBarButton tlbDrawPolygon;
        private System.Windows.Forms.ToolBarButton tlbDrawLine;
        private System.Windows.Forms.ToolBarButton tlbDelete;
        private System.Windows.Forms.ToolBarButton tlbFindText;
        private System.Windows.Forms.ToolBarButton tlbText;
        private System.Windows.Forms.ToolBarButton tlbMeasure;
        private System.Windows.Forms.ToolBarButton tlbUndo;
        private System.Windows.Forms.ToolBarButton tlbRedo;
        private System.Windows.Forms.ToolBarButton tlbOpenLayer;
        private System.Windows.Forms.ToolBarButton tlbSaveFile;
        private System.Windows.Forms.ToolBarButton tlbOpenFile;
        private GuideView guideView1;
        private System.Windows.Forms.Panel pnlTools;
        private System.Windows.Forms.ContextMenuStrip ctsOpenFile;
        private System.Windows.Forms.ToolStripMenuItem tblItemOpenCAD;
        private System.Windows.Forms.ToolStripMenuItem tblItemOpenHisCAD;
        private ViewButton viewBtnSaveFile;
        private ViewButton viewBtnOpenLayer;
        private ViewButton viewBtnUndo;
        private ViewButton viewBtnRedo;
        private ViewButton viewBtnMeasure;
        private ViewButton viewBtnText;
        private ViewButton viewBtnFindText;
        private ViewButton viewBtnDelete;
        private ViewButtonVip viewBtnDrawLine;
        private ViewButton viewBtnDrawPoloy;
        private ViewButton viewBtnDrawCircle;
        private ViewButton viewBtnCutCAD;
        private ViewButton viewBtnRotate;
        private ViewButton viewBtnPrint;
        private ViewButton viewBtnShowAnn;
        private ViewButton viewBtnSetAnn;
        private TabControlExtend tabControl;
        private ViewButton viewBtnAccount;
        private ViewButton viewBtnInstall;
        private System.Windows.Forms.ContextMenuStrip ctsInstall;
        private System.Windows.Forms.ToolStripMenuItem tsHelp;
        private System.Windows.Forms.ToolStripMenuItem tsLanguage;
        private System.Windows.Forms.ToolStripMenuItem tsTeach;
        private System.Windows.Forms.ToolStripMenuItem tscheckUpdate;
        private System.Windows.Forms.ToolStripMenuItem tsAbout;
        private System.Windows.Forms.ContextMenuStrip ctsSave;
        private System.Windows.Forms.ToolStripMenuItem tlsSave;
        private System.Windows.Forms.ToolStripMenuItem tlsSaveAs;
        private System.Windows.Forms.ToolStripMenuItem tblItemAdd;
        private ViewButton viewBtnBuy;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelX;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelY;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelSpace;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelScale;
        private ViewButton viewBtnPDF;
        private System.Windows.Forms.ContextMenuStrip ctsLotConvertPDF;
        private System.Windows.Forms.ToolStripMenuItem tblLotConvertPDF;
        private System.Windows.Forms.ToolStripMenuItem tblConvertPDF;
        private System.Windows.Forms.ToolStripMenuItem tblPartConvertPDF;
        private HintContrl hintContrl1;
    }
}
