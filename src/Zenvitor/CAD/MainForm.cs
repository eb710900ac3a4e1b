/*
 * Runs the main CAD window: a toolbar row of image buttons, a guide view shown while no drawing is
 * open, and a tab control holding one CadImageShowCtrl per open drawing. Each open drawing is
 * keyed by its full path, or by a generated Temp name. That key is kept in both cadFiles and
 * cadImageShowCtrls and stored as the tab's ToolTipText, so toolbar, menu and keyboard commands
 * find the selected tab's control by that text and forward the call. Files arrive through the open
 * dialog, the recent-file menu or guide thumbnails and all end in CadImageShowCtrlAdd; closing a
 * tab goes through Clear, and TabPageShow switches the main area between guide view and tabs via
 * UpdateLayout. Saving and PDF export run on background tasks, with hintContrl1 shown during
 * conversion and hidden when IsOpenFile is set to true.
 */
using Zenvitor.CAD.Enums;
using Zenvitor.CAD.Properties;
using Zenvitor.CommUtilities;
using Zenvitor.WinAPI;
using CADImport;
using CADImport.Professional;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Zenvitor.CAD
{
    public partial class MainForm : FrameForm
    {
        #region 需要用到的brush命名

        private static Brush tabBackBrush = new SolidBrush(Color.FromArgb(255, 66, 66, 66));
        private static Brush tabSelectBrush = new SolidBrush(Color.FromArgb(255, 83, 83, 83));
        /// <summary>
        /// Pen for the three vertical separators that pnlTools_Paint draws between toolbar groups.
        /// </summary>
        private static Pen gapPen = new Pen(Color.FromArgb(255, 112, 112, 112));

        /// <summary>
        /// Separator size from DpiHelper for 1 by 16 pixels at the base scale; pnlTools_Paint uses
        /// only the height, to set the line length.
        /// </summary>
        private static readonly Size gapSize = DpiHelper.GetScaledSize(1, 16);

        #endregion

        /// <summary>
        /// Windows message number for WM_COPYDATA; DefWndProc sends it to OnWmCopyData instead of
        /// the default handling.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        #region singleton
        /// <summary>
        /// Lock object used only by the lazy creation inside Instance.
        /// </summary>
        private static object mutex = new object();
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static MainForm instance = null;
        /// <summary>
        /// Logger for the errors that OnWmCopyData and HelpShow catch and swallow.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// Created only when a tab is added while AppConfig.AppShowImageTip is true; otherwise it
        /// stays null.
        /// </summary>
        private ToolTip toolTip;
        /// <summary>
        /// Last annotation visibility reported by any CadImageShowCtrl through AnnVisiableChanged.
        /// There is one field for all tabs, and viewBtnShowAnn_Click reads it to choose between the
        /// show and hide pictures.
        /// </summary>
        private bool showAnn = false;

        /// <summary>
        /// Counter for the keys NewCad builds. It is static and never decremented, so every
        /// generated name stays distinct for the life of the process, even after tabs close.
        /// </summary>
        private static int newTempCount;

        /// <summary>
        /// Double-checked lazy creation: the outer null test skips the lock once the form exists,
        /// and the repeat test under the lock stops two threads that both passed the first test
        /// from each building a form.
        /// </summary>
        public static MainForm Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (mutex)
                    {
                        if (instance == null)
                        {
                            instance = new MainForm();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion

        #region 拆分文件到TabCtrl

        /// <summary>
        /// Paths of open drawings, kept in step with the keys of cadImageShowCtrls: both gain an
        /// entry in CadImageShowCtrlAdd or NewCad and lose it in Clear.
        /// </summary>
        private List<string> cadFiles = new List<string>();
        /// <summary>
        /// Maps a drawing key to its control. The same key is the owning tab's ToolTipText, which
        /// is how every command finds the control of the selected tab. Keys compare as exact
        /// strings, so two spellings of one path count as two drawings.
        /// </summary>
        private Dictionary<string, CadImageShowCtrl> cadImageShowCtrls = new Dictionary<string, CadImageShowCtrl>();
        /// <summary>
        /// Backing field for TabPageShow; it is true while at least one drawing control is
        /// registered.
        /// </summary>
        private bool tabPageShow;
        /// <summary>
        /// Backing field for IsOpenFile; only the property setter should change it, because that
        /// setter also hides the conversion hint.
        /// </summary>
        private bool isOpenFile;

        #endregion

        /// <summary>
        /// Keeps the recent-file list. It fills tblItemOpenHisCAD and raises MenuItemClick with the
        /// chosen path.
        /// </summary>
        private FileHandler fileHander = new FileHandler();

        #region Contructor

        public MainForm()
        {
            InitializeComponent();
            IsMdiContainer = true;

            // A closing tab reports its key, and OnTabPageClose passes that key to Clear, which
            // drops the drawing from both collections.
            tabControl.TabPageClose += OnTabPageClose;
            LanguageHelper.LoadUILangItems(tsLanguage);
            // A maximized window takes the primary screen's working area rather than the whole
            // screen.
            MaximizedBounds = Screen.PrimaryScreen.WorkingArea;

            fileHander.MenuItemClick += OnMenuItemClick;
            fileHander.RecentFileMenu = tblItemOpenHisCAD;
            // RecentFileMenu is assigned before UpdateMenu so the update has its menu. The guide
            // view then gets the same FileList for its history thumbnails.
            fileHander.UpdateMenu();
            guideView1.CadHisList = fileHander.FileList;

            guideView1.AddFileClick += OnAddFileClick;
            guideView1.ThumbBtnClick += OnThumbBtnClick;

            // Activation can change while the form is open; UpdateOrderShow then swaps the
            // draw-line pictures to match the new state.
            Account.PassportActivatedStatusChanged += () => { UpdateOrderShow(); };
        }
        #endregion

        #region 界面初始化及显示

        /// <summary>
        /// Runs once, when the window is first shown. Passport gets the window handle and the
        /// account limits load before the form maximizes. The handle is then stored as an int
        /// through AppConfig.SaveMainWindowHandle; it is the same handle whose WM_COPYDATA messages
        /// reach OnWmCopyData. A silent update check and a trial warning follow.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            Zenvitor.CommUtilities.Native.Passport.Passport.UIInit(Handle, false);
            Account.InitLimites();
            base.OnShown(e);
            WindowState = FormWindowState.Maximized;
            AppConfig.SaveMainWindowHandle((int)Handle);

            Updater.CheckSilent();
            TrialHelper.WarnTrial(true);
        }

        /// <summary>
        /// Captions are set once before subscribing to LanguageChanged, so the first pass does not
        /// wait for an event. LoadVisualStyles then gives the buttons their pictures, and every
        /// later resize runs UpdateLayout again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnLanguageChanged();
            LanguageHelper.LanguageChanged += OnLanguageChanged;
            LoadVisualStyles();
            SizeChanged += ((c, f) => { UpdateLayout(); });
        }

        /// <summary>
        /// Only WM_COPYDATA is taken out of the default path, and it never reaches base.DefWndProc;
        /// every other message goes to the base unchanged.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                OnWmCopyData(m);
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        private void pnlTools_Paint(object sender, PaintEventArgs e)
        {
            //绘制分割下方的对接线
            e.Graphics.DrawLine(gapPen, viewBtnOpenLayer.Right + 8, (pnlTools.Height - gapSize.Height) / 2
                , viewBtnOpenLayer.Right + 8, ((pnlTools.Height - gapSize.Height) / 2) + gapSize.Height);

            e.Graphics.DrawLine(gapPen, viewBtnRedo.Right + 8, (pnlTools.Height - gapSize.Height) / 2
               , viewBtnRedo.Right + 8, ((pnlTools.Height - gapSize.Height) / 2) + gapSize.Height);

            e.Graphics.DrawLine(gapPen, viewBtnSetAnn.Right + 8, (pnlTools.Height - gapSize.Height) / 2
               , viewBtnSetAnn.Right + 8, ((pnlTools.Height - gapSize.Height) / 2) + gapSize.Height);
        }

        /// <summary>
        /// Same route as Ctrl+O and the guide view's add button.
        /// </summary>
        private void tblItemOpenCAD_Click(object sender, EventArgs e)
        {
            InterAddCADFiles();
        }

        /// <summary>
        /// Sets the form cursor back to the default arrow whenever the mouse moves over the tab
        /// control; pnlTools_MouseMove does the same for the toolbar.
        /// </summary>
        private void tabControl_MouseMove(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void pnlTools_MouseMove(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handles shortcuts for the whole form. KeyPreview is set in the designer, so the form
        /// receives keys before the focused child control does. With Ctrl held, keys map to file,
        /// clipboard, print and history commands; without Ctrl, F1 opens feedback, single letters
        /// start drawing tools, Delete removes entities and Escape undoes.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.O://  ctrl+O
                        InterAddCADFiles();
                        break;
                    case Keys.S://  ctrl+s
                        // Shift picks between SaveFile and SaveAsFile; both return at once when no
                        // tab is selected.
                        if (!e.Shift)
                        {
                            SaveFile();
                        }
                        else if (e.Shift)
                        {
                            SaveAsFile();
                        }
                        break;
                    case Keys.N://  ctrl+n
                        NewCad();
                        break;
                    case Keys.V://  ctrl+v
                        PasteCAD();
                        break;
                    case Keys.X://  ctrl+x
                        CutCAD();
                        break;
                    case Keys.C://  ctrl+c
                        CopyCAD();
                        break;
                    case Keys.Z://  ctrl+z
                        Undo();
                        break;
                    case Keys.P://ctrl+p
                        PrintPage();
                        break;
                    case Keys.Y://ctrl+Y
                        Redo();
                        break;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.F1:
                        HelpShow();
                        break;
                    case Keys.C:
                        AddCircleEntity();
                        break;
                    case Keys.L:
                        AddLineEntity();
                        break;
                    case Keys.Delete:
                        DeleteEntity();
                        break;
                    case Keys.T:
                        AddText();
                        break;
                    // Escape runs the same Undo as Ctrl+Z.
                    case Keys.Escape:
                        Undo();
                        break;
                }
            }

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            hintContrl1.Visible = false;
        }

        #endregion

        #region 界面事件

        /// <summary>
        /// Pops the open menu just under the button, at x 0 and y equal to the button height.
        /// </summary>
        private void viewBtnOpenFile_Click(object sender, EventArgs e)
        {
            ctsOpenFile.Show(viewBtnOpenFile, 0, viewBtnOpenFile.Height);
        }

        private void viewBtnSaveFile_Click(object sender, EventArgs e)
        {
            // The same guard opens most commands here: with no tab control, no tabs or no selected
            // tab, the OpenHint message shows and nothing else happens. Only after it passes does
            // the save menu open.
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            ctsSave.Show(viewBtnSaveFile, 0, viewBtnSaveFile.Height);
        }

        /// <summary>
        /// The toolbar buttons below forward to the same methods as the keyboard shortcuts, and
        /// those methods run their own guard checks.
        /// </summary>
        private void viewBtnText_Click(object sender, EventArgs e)
        {
            AddText();
        }

        private void viewBtnOpenLayer_Click(object sender, EventArgs e)
        {
            OpenLayer();
        }

        /// <summary>
        /// viewBtnUndo shows the pictures named redo in LoadVisualStyles, and viewBtnRedo those
        /// named undo; each runs the command of its own name.
        /// </summary>
        private void viewBtnUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void viewBtnRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void viewBtnDrawLine_Click(object sender, EventArgs e)
        {
            AddLineEntity();
        }

        private void viewBtnDrawPoloy_Click(object sender, EventArgs e)
        {
            AddPolygonEntity();
        }

        private void viewBtnDrawCircle_Click(object sender, EventArgs e)
        {
            AddCircleEntity();
        }

        private void viewBtnSetAnn_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            // The selected tab's ToolTipText path finds its control. AnnInstall runs only when
            // that control has a loaded CadImage; a tab whose image is still null is skipped
            // without any message.
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.AnnInstall();
            }
        }

        private void viewBtnFindText_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.FindText();
            }
        }

        private void viewBtnRotate_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                // Passes 90 to Rotate2D on each click, so four clicks add up to 360.
                showCtrl.Rotate2D(90);
            }

        }

        private void viewBtnShowAnn_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.AnnotionVisiableChanged();
                // The picture set depends on showAnn, which OnAnnVisiableChanged updates when a
                // control raises AnnVisiableChanged. If AnnotionVisiableChanged raises that event
                // before it returns, the new state decides: true gives the show pictures, and
                // false the hide pictures, whose hover state reuses the pressed picture.
                if (showAnn)
                {
                    this.viewBtnShowAnn.SetImages(SvgImageHelper.GetImage(Resources.showAnnNormal, DpiHelper.GetScaledSize(19, 18)),
                      SvgImageHelper.GetImage(Resources.showAnnDown, DpiHelper.GetScaledSize(19, 18)),
                      SvgImageHelper.GetImage(Resources.showAnnHover, DpiHelper.GetScaledSize(19, 18)));
                }
                else
                {
                    this.viewBtnShowAnn.SetImages(SvgImageHelper.GetImage(Resources.hideAnnNormal, DpiHelper.GetScaledSize(19, 18)),
                  SvgImageHelper.GetImage(Resources.hideAnnDown, DpiHelper.GetScaledSize(19, 18)),
                  SvgImageHelper.GetImage(Resources.hideAnnDown, DpiHelper.GetScaledSize(19, 18)));
                }
            }
        }

        private void viewBtnDelete_Click(object sender, EventArgs e)
        {
            DeleteEntity();
        }

        private void viewBtnCutCAD_Click(object sender, EventArgs e)
        {
            CutCAD();
        }

        private void viewBtnMeasure_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                // The operation mode is switched to annotation before MeasureCAD runs, and the
                // form itself is passed to it.
                showCtrl.CadOper = CadOperEnum.AddAnnotationOper;
                showCtrl.MeasureCAD(this);
            }
        }

        private void viewBtnInstall_Click(object sender, EventArgs e)
        {
            ctsInstall.Show(viewBtnInstall, 0, viewBtnInstall.Height);
        }

        private void viewBtnPrint_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // PrintPage checks SelectedTab again; this guard adds the OpenHint message when
            // nothing is open.
            PrintPage();
        }

        private void viewBtnAccount_Click(object sender, EventArgs e)
        {
            Account.Display();
        }

        private void tsHelp_Click(object sender, EventArgs e)
        {
            HelpShow();
        }

        private void checkUpdate_Click(object sender, EventArgs e)
        {
            // A check the user starts from the settings menu, as opposed to the CheckSilent call
            // in OnShown.
            Updater.Check();
        }

        private void tsAbout_Click(object sender, EventArgs e)
        {
            // The about box is modal to this form and is disposed when it closes.
            using (AboutForm dlgAbout = new AboutForm())
            {
                dlgAbout.ShowDialog(this);
            }
        }

        private void tlsSave_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            SaveFile();
        }

        private void tlsSaveAs_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            SaveAsFile();
        }

        private void tblItemAdd_Click(object sender, EventArgs e)
        {
            // Ctrl+N on the keyboard reaches the same NewCad.
            NewCad();
        }

        private void viewBtnBuy_Click(object sender, EventArgs e)
        {
            Account.Purchase();
        }

        private void tblPartConvertPDF_Click(object sender, EventArgs e)
        {
            // Converts drawings picked from disk without opening them as tabs, so this menu entry
            // needs no open tab.
            string[] files = null;
            using (OpenFileDialog dlgOpenFile = new OpenFileDialog())
            {
                dlgOpenFile.ShowHelp = false;
                dlgOpenFile.Multiselect = true;
                dlgOpenFile.Filter = FileHelper.GetCADFileFilter();
                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    files = dlgOpenFile.FileNames;
                }
            }

            // Cancelling or picking nothing ends here. Empty names are filtered out next, and an
            // empty result makes BatchCADConvertToPDF return before the hint shows.
            if (files == null || files.Length == 0)
            {
                return;
            }

            var vaildFiles = files.Where(f => !string.IsNullOrEmpty(f)).ToArray();
            BatchCADConvertToPDF(vaildFiles);
        }

        private void tblConvertPDF_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Only the drawing of the selected tab is converted, found by its ToolTipText path.
            string currentPath = this.tabControl.SelectedTab.ToolTipText;
            CADConvertToPDF(currentPath);
        }

        private void tblLotConvertPDF_Click(object sender, EventArgs e)
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Converts every open drawing whose image has loaded; LotCADConvertToPDF collects
            // them.
            LotCADConvertToPDF();
        }

        private void viewBtnPDF_Click(object sender, EventArgs e)
        {
            this.ctsLotConvertPDF.Show(this.viewBtnPDF, 0, viewBtnPDF.Height);
        }

        private void hintContrl1_VisibleChanged(object sender, EventArgs e)
        {
            // While the conversion hint shows, the guide view and the whole toolbar are disabled,
            // and they come back when it hides; the tab control stays enabled.
            this.guideView1.Enabled = this.pnlTools.Enabled = !this.hintContrl1.Visible;
        }
        #endregion

        /// <summary>
        /// Runs on each Passport activation change. Without activation, all three states of the
        /// draw-line button get the same locked picture; with it, they get distinct normal, pressed
        /// and hover pictures, built from Resources at a DPI-scaled 19 by 18.
        /// </summary>
        private void UpdateOrderShow()
        {
            if (!Account.IsActived)
            {
                this.viewBtnDrawLine.SetImages(SvgImageHelper.GetImage(Resources.drawLineUnlog, DpiHelper.GetScaledSize(19, 18)),
                    SvgImageHelper.GetImage(Resources.drawLineUnlog, DpiHelper.GetScaledSize(19, 18)),
                    SvgImageHelper.GetImage(Resources.drawLineUnlog, DpiHelper.GetScaledSize(19, 18)));
            }
            else
            {
                this.viewBtnDrawLine.SetImages(SvgImageHelper.GetImage(Resources.drawLineNormal, DpiHelper.GetScaledSize(19, 18)),
                    SvgImageHelper.GetImage(Resources.drawLineDown, DpiHelper.GetScaledSize(19, 18)),
                    SvgImageHelper.GetImage(Resources.drawLineHover, DpiHelper.GetScaledSize(19, 18)));
            }
        }

        #region internal methods

        /// <summary>
        /// Reads every caption again from LangEx, including the hint text shown during PDF
        /// conversion. It then runs UpdateLayout so the button row is placed after the new titles
        /// are set. It runs once from OnLoad and again on each LanguageChanged event.
        /// </summary>
        private void OnLanguageChanged()
        {
            tblItemAdd.Text = LangEx.Get("NewCAD");
            tblItemOpenCAD.Text = LangEx.Get("Open");
            tblItemOpenHisCAD.Text = LangEx.Get("RecentlyOpened");

            tsAbout.Text = LangEx.Get("About");
            tscheckUpdate.Text = LangEx.Get("CheckUpdate");
            tsHelp.Text = LangEx.Get("Help");
            tsTeach.Text = LangEx.Get("Teach");
            tsLanguage.Text = LangEx.Get("Language");

            this.viewBtnOpenFile.Title = LangEx.Get("Open");
            this.viewBtnSaveFile.Title = LangEx.Get("Save");
            this.viewBtnOpenLayer.Title = LangEx.Get("Layer");
            this.viewBtnUndo.Title = LangEx.Get("Undo");
            this.viewBtnRedo.Title = LangEx.Get("Redo");
            this.viewBtnMeasure.Title = LangEx.Get("Measure");
            this.viewBtnText.Title = LangEx.Get("Character");
            this.viewBtnFindText.Title = LangEx.Get("FindCharacter");
            this.viewBtnDelete.Title = LangEx.Get("Delete");
            this.viewBtnDrawLine.Title = LangEx.Get("DrawLine");
            this.viewBtnDrawPoloy.Title = LangEx.Get("DrawPolygon");
            this.viewBtnDrawCircle.Title = LangEx.Get("DrawCircle");
            this.viewBtnShowAnn.Title = LangEx.Get("ShowAnnotation");
            this.viewBtnSetAnn.Title = LangEx.Get("AnnotationInstall");
            this.viewBtnCutCAD.Title = LangEx.Get("CutCAD");
            this.viewBtnRotate.Title = LangEx.Get("RotateScreen");
            this.viewBtnPrint.Title = LangEx.Get("Print");
            this.viewBtnInstall.Title = LangEx.Get("Settings");
            this.viewBtnAccount.Title = LangEx.Get("Account");
            this.viewBtnPDF.Title = LangEx.Get("ConvertPDF");

            tblConvertPDF.Text = LangEx.Get("ConvertPDFNow");
            tblLotConvertPDF.Text = LangEx.Get("ConvertPDFAll");
            tblPartConvertPDF.Text = LangEx.Get("ConvertPDFPart");

            tlsSave.Text = LangEx.Get("Save");
            tlsSaveAs.Text = LangEx.Get("SaveAs");

            this.viewBtnBuy.Title = LangEx.Get("Buy");

            this.hintContrl1.HintText = LangEx.Get("PDFConverting");

            UpdateLayout();
        }

        /// <summary>
        /// Gives each toolbar button its pictures in the order normal, pressed, hover, the order
        /// SetImages takes. Most come by name from SvgImageHelper at the button's designer
        /// ImageSize; Install and Account use ready images from ResMgr.Table.
        /// </summary>
        private void LoadVisualStyles()
        {
            this.viewBtnOpenFile.SetImages(SvgImageHelper.GetImage("openNormal", 22, 20),
                SvgImageHelper.GetImage("openDown", 22, 20),
                SvgImageHelper.GetImage("openHover", 22, 20));
            this.viewBtnSaveFile.SetImages(SvgImageHelper.GetImage("saveNormal", 22, 20),
                SvgImageHelper.GetImage("saveDown", 22, 20),
                SvgImageHelper.GetImage("saveHover", 22, 20));
            this.viewBtnOpenLayer.SetImages(SvgImageHelper.GetImage("layerNormal", 22, 19),
                SvgImageHelper.GetImage("layerDown", 22, 19),
                SvgImageHelper.GetImage("layerHover", 22, 19));
            this.viewBtnUndo.SetImages(
                SvgImageHelper.GetImage("redoNormal", 21, 17),
                SvgImageHelper.GetImage("redoDown", 21, 17),
                SvgImageHelper.GetImage("redoHover", 21, 17));
            this.viewBtnRedo.SetImages(
                SvgImageHelper.GetImage("undoNormal", 21, 17),
                SvgImageHelper.GetImage("undoDown", 21, 17),
                SvgImageHelper.GetImage("undoHover", 21, 17));
            this.viewBtnMeasure.SetImages(
                SvgImageHelper.GetImage("measureNormal", 19, 20),
                SvgImageHelper.GetImage("measureDown", 19, 20),
                SvgImageHelper.GetImage("measureHover", 19, 20));
            this.viewBtnText.SetImages(
                SvgImageHelper.GetImage("textNormal", 21, 20),
                SvgImageHelper.GetImage("textDown", 21, 20),
                SvgImageHelper.GetImage("textHover", 21, 20));
            this.viewBtnFindText.SetImages(
                SvgImageHelper.GetImage("textFindNormal", 21, 20),
                SvgImageHelper.GetImage("textFindDown", 21, 20),
                SvgImageHelper.GetImage("textFindHover", 21, 20));
            this.viewBtnDelete.SetImages(
                SvgImageHelper.GetImage("deleteNormal", 20, 18),
                SvgImageHelper.GetImage("deleteDown", 20, 18),
                SvgImageHelper.GetImage("deleteHover", 20, 18));
            this.viewBtnDrawPoloy.SetImages(
                SvgImageHelper.GetImage("drawPolyNormal", 22, 17),
                 SvgImageHelper.GetImage("drawPolyDown", 22, 17),
                SvgImageHelper.GetImage("drawPolyHover", 22, 17));
            this.viewBtnDrawCircle.SetImages(
                SvgImageHelper.GetImage("drawCircleNormal", 20, 20),
                   SvgImageHelper.GetImage("drawCircleDown", 20, 20),
                SvgImageHelper.GetImage("drawCircleHover", 20, 20));
            // The show-annotation button reuses its normal picture for the pressed state.
            this.viewBtnShowAnn.SetImages(
                SvgImageHelper.GetImage("showAnnNormal", 21, 18),
                SvgImageHelper.GetImage("showAnnNormal", 21, 18),
                SvgImageHelper.GetImage("showAnnHover", 21, 18));
            this.viewBtnSetAnn.SetImages(
                SvgImageHelper.GetImage("annInstallNormal", 20, 17),
                SvgImageHelper.GetImage("annInstallDown", 20, 17),
                SvgImageHelper.GetImage("annInstallHover", 20, 17));
            this.viewBtnCutCAD.SetImages(
                SvgImageHelper.GetImage("cutCADNormal", 22, 20),
                SvgImageHelper.GetImage("cutCADDown", 22, 20),
                SvgImageHelper.GetImage("cutCADHover", 22, 20));
            this.viewBtnRotate.SetImages(
                SvgImageHelper.GetImage("rotateNormal", 21, 20),
                SvgImageHelper.GetImage("rotateDown", 21, 20),
                SvgImageHelper.GetImage("rotateHover", 21, 20));
            this.viewBtnPrint.SetImages(
                SvgImageHelper.GetImage("printNormal", 22, 18),
                SvgImageHelper.GetImage("printDown", 22, 18),
                SvgImageHelper.GetImage("printHover", 22, 18));
            this.viewBtnPDF.SetImages(
                SvgImageHelper.GetImage("pdfNormal", 21, 21),
                SvgImageHelper.GetImage("pdfDown", 21, 21),
                SvgImageHelper.GetImage("pdfHover", 21, 21));

            this.viewBtnInstall.SetImages(
                ResMgr.Table.MessageNormal,
                ResMgr.Table.MessageDown,
                ResMgr.Table.MessageHover);
            this.viewBtnAccount.SetImages(
                ResMgr.Table.AccountNormal,
                ResMgr.Table.AccountDown,
                ResMgr.Table.AccountHover);
            // The draw-line pictures follow activation at load time; UpdateOrderShow replaces them
            // whenever the status changes later.
            if (!Account.IsActived)
            {
                this.viewBtnDrawLine.SetImages(
                    SvgImageHelper.GetImage("drawLineUnlog", 22, 17),
                  SvgImageHelper.GetImage("drawLineUnlog", 22, 17),
                    SvgImageHelper.GetImage("drawLineUnlog", 22, 17));
            }
            else
            {
                this.viewBtnDrawLine.SetImages(
                    SvgImageHelper.GetImage("drawLineNormal", 22, 17),
                  SvgImageHelper.GetImage("drawLineDown", 22, 17),
                    SvgImageHelper.GetImage("drawLineHover", 22, 17));
            }

            // Buy is marked IsVip here and shows one picture for all three states.
            this.viewBtnBuy.IsVip = true;
            this.viewBtnBuy.SetImages(
                 SvgImageHelper.GetImage("buy", 21, 20),
                 SvgImageHelper.GetImage("buy", 21, 20),
                 SvgImageHelper.GetImage("buy", 21, 20)
                );
        }

        /// <summary>
        /// Lays the toolbar buttons out left to right in the order of vbts. It then makes either
        /// the tab control or the guide view fill the main area. The status strip shows only while
        /// the guide view is hidden, and the hint box is centred in the client area.
        /// </summary>
        private void UpdateLayout()
        {
            // Array order is the on-screen order; a button left out of the array keeps its
            // designer position.
            Control[] vbts = new Control[] { viewBtnOpenFile,viewBtnSaveFile, viewBtnOpenLayer,
                viewBtnUndo,viewBtnRedo,viewBtnMeasure,viewBtnText,viewBtnFindText,viewBtnDelete,viewBtnDrawLine,
                viewBtnDrawPoloy,viewBtnDrawCircle,viewBtnShowAnn,viewBtnSetAnn,viewBtnCutCAD,viewBtnRotate,viewBtnPrint
                ,viewBtnPDF,viewBtnInstall,viewBtnBuy, viewBtnAccount};
            this.SuspendLayout();
            int middleTop = pnlTools.Height / 2;
            // Every button is centred using the first button's height: with a 64-pixel panel and
            // 40-pixel buttons, each top is 32 minus 20, which is 12.
            vbts[0].Location = new Point(pnlTools.Left + 8, middleTop - vbts[0].Height / 2);
            for (int i = 1; i < vbts.Length; i++)
            {
                int offset = 8;
                string name = vbts[i].Name;

                // Gaps are 8 pixels, doubled to 16 before Undo, Measure and CutCAD, where
                // pnlTools_Paint draws its separators. For example, an open button at x 8 that is
                // 40 wide ends at 48, so the save button starts at 56.
                if (name.CompareTo("viewBtnUndo") == 0
                    || name.CompareTo("viewBtnMeasure") == 0
                    || name.CompareTo("viewBtnCutCAD") == 0)
                {
                    offset = offset * 2;
                }
                vbts[i].Location = new Point(vbts[i - 1].Right + offset, middleTop - vbts[0].Height / 2);
            }
            // Whichever of tab control and guide view is shown is docked to fill the area, so the
            // designer locations of both stop mattering.
            if (this.tabPageShow)
            {
                tabControl.Visible = true;
                this.tabControl.Dock = DockStyle.Fill;
                this.guideView1.Visible = false;
            }
            else
            {
                this.tabControl.Visible = false;
                guideView1.Visible = true;
                this.guideView1.Dock = DockStyle.Fill;
            }

            // With the designer size of 250 by 121 in a 1386 by 748 client area, the hint lands at
            // (568, 313), after integer division.
            this.hintContrl1.Location = new Point((ClientSize.Width - hintContrl1.Width) / 2, (ClientSize.Height - hintContrl1.Height) / 2);
            this.statusStrip.Visible = !this.guideView1.Visible;
            this.ResumeLayout();
            // Refresh repaints at once, including the separators from pnlTools_Paint at their new
            // positions.
            this.Refresh();

        }

        /// <summary>
        /// Handler for each control's UpdateCadStatusBar. It writes the mouse position as received
        /// and the scale text after the localized Scale label. Controls made by NewCad are not
        /// subscribed, so they never change these labels.
        /// </summary>
        private void UpdateCadStatusValues(PointF mousePos, string realScale)
        {
            this.statusLabelScale.Text = LangEx.Get("Scale") + realScale;

            this.statusLabelX.Text = "X:" + mousePos.X.ToString();
            this.statusLabelY.Text = "Y:" + mousePos.Y.ToString();
        }

        /// <summary>
        /// Reads the COPYDATASTRUCT that lParam points to, copies cbData bytes and decodes them as
        /// UTF-16. Only text starting with SHOW_MAIN_WINDOW has an effect: ShowMainWindow is handed
        /// to SafeBeginInvokeCallback rather than called inside the message handler. Any failure
        /// while reading is logged as a warning and swallowed.
        /// </summary>
        private void OnWmCopyData(Message m)
        {
            try
            {
                // The bytes are copied out inside the handler, because the sender's data pointer
                // is valid only while WM_COPYDATA is being processed.
                Win32.CopyDataStruct cds = (Win32.CopyDataStruct)m.GetLParam(typeof(Win32.CopyDataStruct));
                byte[] bytes = new byte[cds.cbData];
                Marshal.Copy(cds.lpData, bytes, 0, bytes.Length);
                string data = new UnicodeEncoding().GetString(bytes);
                // Text not starting with the marker is ignored; characters after the marker are
                // allowed.
                if (!data.StartsWith("SHOW_MAIN_WINDOW"))
                {
                    return;
                }

                this.SafeBeginInvokeCallback(() => ShowMainWindow());

            }
            catch (Exception e)
            {
                log.WarnFormat("Error in Parsing copydata, {0}.", e.Message);
            }
        }

        /// <summary>
        /// Attaches named log files from the user's log folder, the CommUtilities log and every
        /// .dmp file in that folder to the feedback, then submits it. The attaching sits in its own
        /// try block. If the folder is missing, GetFiles throws after the named logs were already
        /// added; the error is logged and feedback is still submitted.
        /// </summary>
        private void HelpShow()
        {
            try
            {
                var logDir = Path.Combine(AppConfig.UserAppDataPath, @"log\");
                Feedback.AddLogFile(Path.Combine(logDir, "WatermarkRemover.log"), false);
                Feedback.AddLogFile(Path.Combine(logDir, "WatermarkRemover.log.1"), false);
                Feedback.AddLogFile(Path.Combine(logDir, "WatermarkRemover.log.2"), false);
                Feedback.AddLogFile(Path.Combine(logDir, "Delogo.log"), false);
                Feedback.AddLogFile(CommUtilities.Config.CommUtilitiesLogFile, false);

                DirectoryInfo dir = new DirectoryInfo(logDir);
                var fileInfos = dir.GetFiles("*.dmp");
                foreach (var info in fileInfos)
                {
                    Feedback.AddLogFile(info.FullName, false);
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error in feedback adding log, {0}.", ex.Message);
            }

            Feedback.SubmitFeedback();
        }

        /// <summary>
        /// Restores a hidden or minimized window to the normal state, not maximized, and brings it
        /// to the front.
        /// </summary>
        private void ShowMainWindow()
        {
            Visible = true;
            WindowState = FormWindowState.Normal;
            Activate();
        }

        #endregion

        #region  引导界面

        private void OnAddFileClick(GuideView sender)
        {
            // The guide view's add button opens the same file dialog as Ctrl+O.
            InterAddCADFiles();
        }

        #endregion

        #region 拆分打开文件

        /// <summary>
        /// Lets the user pick one or more CAD files, drops empty names and passes the rest to
        /// ReadCADFiles on a thread-pool task. Cancelling, picking nothing, or picking only empty
        /// names returns without starting the task.
        /// </summary>
        private void InterAddCADFiles()
        {
            string[] files = null;
            using (OpenFileDialog dlgOpenFile = new OpenFileDialog())
            {
                dlgOpenFile.ShowHelp = false;
                dlgOpenFile.Multiselect = true;
                dlgOpenFile.Filter = FileHelper.GetCADFileFilter();
                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    files = dlgOpenFile.FileNames;
                }
            }

            if (files == null || files.Length == 0)
            {
                return;
            }

            var vaildFiles = files.Where(f => !string.IsNullOrEmpty(f)).ToArray();
            if (vaildFiles.Length == 0)
            {
                return;
            }

            // The array travels as the task state and is cast back with as. ReadCADFiles at once
            // hands the work to SafeInvokeCallback, so the controls are built through that call
            // rather than on the pool thread.
            Task.Factory.StartNew(o => ReadCADFiles(o as string[]), vaildFiles);

        }

        /// <summary>
        /// Adds each file in the order given; a file that is already open is skipped inside
        /// CadImageShowCtrlAdd.
        /// </summary>
        private void ReadCADFiles(string[] files)
        {
            if (files == null || files.Length == 0)
            {
                return;
            }

            this.SafeInvokeCallback(() =>
            {
                foreach (var file in files)
                {
                    CadImageShowCtrlAdd(file);
                }
            });
        }

        /// <summary>
        /// Runs when a recent-file entry is chosen through FileHandler. A null path is ignored, and
        /// a file already open is skipped by CadImageShowCtrlAdd.
        /// </summary>
        private void OnMenuItemClick(string filePah)
        {
            if (filePah == null)
            {
                return;
            }
            this.SafeInvokeCallback(() =>
            {
                CadImageShowCtrlAdd(filePah);
            });
        }

        #endregion

        private void OnThumbBtnClick(string filePath)
        {
            if (filePath == null)
            {
                return;
            }
            this.SafeInvokeCallback(() =>
            {
                // Repeats the duplicate test of CadImageShowCtrlAdd, so an already open path
                // returns before the call.
                if (cadFiles.Contains(filePath) || cadImageShowCtrls.ContainsKey(filePath))
                {
                    return;
                }
                CadImageShowCtrlAdd(filePath);
            });
        }

        #region 拆分文件,并使用tab管理

        /// <summary>
        /// Opens one drawing as a new tab unless its exact path string is already open. For
        /// example, opening D:\a.dxf twice returns on the second call, but d:\A.dxf would open a
        /// second tab. TabPageShow is set first so the tab control is shown and docked before the
        /// page arrives. The control then gets its handlers, is registered under the path in both
        /// collections, and goes into a new tab. Last, the path joins the recent list.
        /// </summary>
        private void CadImageShowCtrlAdd(string filePath)
        {
            if (cadFiles.Contains(filePath) || cadImageShowCtrls.ContainsKey(filePath))
            {
                return;
            }
            this.TabPageShow = true;
            cadFiles.Add(filePath);

            CadImageShowCtrl showCtrl = new CadImageShowCtrl();
            showCtrl.FilePath = filePath;
            showCtrl.Dock = DockStyle.Fill;
            showCtrl.UpdateCadStatusBar += this.UpdateCadStatusValues;
            showCtrl.AnnVisiableChanged += OnAnnVisiableChanged;
            cadImageShowCtrls.Add(filePath, showCtrl);
            AddTabTage(filePath, showCtrl);
            //更新最近播放列表
            fileHander.AddRecentFile(filePath);
        }

        /// <summary>
        /// Builds the tab. Its caption is the file name only, while its ToolTipText holds the full
        /// key that every lookup uses. The control goes onto the page after the page joins the tab
        /// control, and IsLoadFile is set last, once the control has a parent.
        /// </summary>
        private void AddTabTage(string file, CadImageShowCtrl ctrl)
        {
            TabPage page = new TabPage();
            page.BackColor = Color.Black;
            page.Text = Path.GetFileName(file);
            page.ToolTipText = file;
            this.tabControl.TabPages.Add(page);
            page.Controls.Add(ctrl);
            ctrl.IsLoadFile = true; //打开文件
            // The help balloon shows only while AppConfig.AppShowImageTip is true. The flag is
            // cleared before showing, so later tabs skip this block unless something sets the flag
            // again. The balloon sits at the page centre for 10000 ms.
            if (AppConfig.AppShowImageTip)
            {
                AppConfig.AppShowImageTip = false;
                toolTip = new ToolTip();
                //提示不自动消失  
                toolTip.ShowAlways = true;
                //提示形式的定义：这种形式是带“i”的图形；  
                toolTip.IsBalloon = true;
                //提示框标题  
                toolTip.ToolTipIcon = ToolTipIcon.Info;
                toolTip.ToolTipTitle = LangEx.Get("Help");

                toolTip.Show(LangEx.Get("ImageTip"), page, page.Width / 2, page.Height / 2, 10000);
            }
        }

        private void OnTabPageClose(string path)
        {
            Clear(path);
        }

        /// <summary>
        /// Removes a closed drawing from both collections; a key that is in neither is ignored.
        /// When no control is left, TabPageShow turns false and UpdateLayout shows the guide view
        /// again.
        /// </summary>
        private void Clear(string path)
        {
            if (cadImageShowCtrls.ContainsKey(path))
            {
                cadImageShowCtrls.Remove(path);
            }
            if (cadFiles.Contains(path))
            {
                cadFiles.Remove(path);
            }
            if (cadImageShowCtrls.Count == 0)
            {
                this.TabPageShow = false;
            }
        }

        /// <summary>
        /// Lays the form out again only on a real change, so setting it to true for every opened
        /// file costs one UpdateLayout, on the first file.
        /// </summary>
        public bool TabPageShow
        {
            get { return tabPageShow; }
            set
            {
                if (this.tabPageShow != value)
                {
                    this.tabPageShow = value;
                    this.UpdateLayout();
                }
            }
        }
        #endregion

        #region 图元操作

        /// <summary>
        /// 打开、关闭图层时
        /// </summary>
        private void OpenLayer()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Layers toggle only for a drawing whose CadImage has loaded; otherwise the call is
            // skipped without any message.
            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.OpenLayer();
            }
        }

        /// <summary>
        /// 添加直线
        /// </summary>
        private void AddLineEntity()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Line drawing needs an activated account: without one, the trial warning shows and no
            // mode is set. Polygon and circle drawing have no such check.
            if (!Account.IsActived)
            {
                TrialHelper.WarnTrial(true);
                return;
            }

            // The mode change goes through SafeInvokeCallback. Like polygon, circle, text, undo
            // and redo, it does not require a loaded CadImage.
            this.SafeInvokeCallback(() =>
            {
                string key = this.tabControl.SelectedTab.ToolTipText;
                CadImageShowCtrl showCtrl;
                if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl))
                {
                    // CadOper selects entity-adding mode, and CadShowAddEntity says which kind of
                    // entity is added.
                    showCtrl.CadOper = CadOperEnum.AddEntityOper;
                    showCtrl.CadShowAddEntity = CreatorType.LINE;
                }
            });
        }

        private void AddPolygonEntity()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Same steps as AddLineEntity for polygons, without the activation check and without
            // SafeInvokeCallback.
            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl))
            {
                showCtrl.CadOper = CadOperEnum.AddEntityOper;
                showCtrl.CadShowAddEntity = CreatorType.POLYGON;
            }
        }

        private void AddCircleEntity()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Reached by the plain C key and by the circle button.
            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl))
            {
                showCtrl.CadOper = CadOperEnum.AddEntityOper;
                showCtrl.CadShowAddEntity = CreatorType.CIRCLE;
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        private void Undo()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Forwards to the control even before its CadImage is set, leaving that case to the
            // control; Redo below works the same way.
            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl))
            {
                showCtrl.Undo();
            }
        }

        /// <summary>
        /// 重复上一步操作
        /// </summary>
        private void Redo()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl))
            {
                showCtrl.Redo();
            }
        }

        private void OnAnnVisiableChanged(bool visible)
        {
            // Every control created here reports to this one handler, so showAnn holds the last
            // value from whichever tab raised the event.
            showAnn = visible;
        }

        private void DeleteEntity()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Reached from the Delete key and the delete button; RemoveEntity runs only when the
            // drawing has loaded.
            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                //删除图元
                showCtrl.RemoveEntity();
            }
        }

        #region 添加文字
        private void AddText()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Reached by the plain T key and the text button; unlike delete, it does not wait for
            // CadImage.
            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl))
            {
                showCtrl.AddText();
            }
        }
        #endregion

        #region 剪切
        /// <summary>
        /// 剪切
        /// </summary>
        private void CutCAD()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            // Reached by Ctrl+X and the cut button; cut and copy act only on a loaded drawing.
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.CutCADOper();
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        private void CopyCAD()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string key = this.tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.CopyCAD();
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void PasteCAD()
        {
            if (this.tabControl == null || this.tabControl.TabCount == 0 || this.tabControl.SelectedTab == null)
            {
                MessageForm.Show(LangEx.Get("OpenHint"), App.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.SafeInvokeCallback(() =>
            {
                string key = this.tabControl.SelectedTab.ToolTipText;
                CadImageShowCtrl showCtrl;
                if (this.cadImageShowCtrls.TryGetValue(key, out showCtrl) && showCtrl.CadImage != null)
                {
                    // Markers and selection are cleared first, so the paste does not start with
                    // the target drawing's old selection.
                    showCtrl.CadImage.ClearMarkers();
                    showCtrl.CadImage.ClearSelection();

                    showCtrl.PasteCADOper();
                }
            });
        }
        #endregion

        //新建文件
        private void NewCad()
        {
            // Builds a key with no folder or extension: the first call gives Temp1 and the next
            // Temp2. The tab caption shows the same text.
            newTempCount++;
            string newTemgPath = "Temp" + newTempCount.ToString();
            this.TabPageShow = true;
            // A new drawing skips the duplicate test and the recent list, and only
            // AnnVisiableChanged is hooked. NewCADImage is called last, after the control sits on
            // its tab.
            cadFiles.Add(newTemgPath);
            CadImageShowCtrl showCtrl = new CadImageShowCtrl();
            showCtrl.FilePath = newTemgPath;
            showCtrl.Dock = DockStyle.Fill;
            showCtrl.AnnVisiableChanged += OnAnnVisiableChanged;
            cadImageShowCtrls.Add(newTemgPath, showCtrl);
            AddTabTage(newTemgPath, showCtrl);

            showCtrl.NewCADImage();
        }

        private void SaveAsFile()
        {
            if (this.tabControl.SelectedTab == null)
            {
                return;
            }
            string fileToSave = this.tabControl.SelectedTab.ToolTipText;
            // Without activation, saving is refused when GetFileSize reports more than 1 for the
            // current key; the trial warning shows instead.
            if (!Account.IsActived && FileHelper.GetFileSize(fileToSave) > 1f)
            {
                TrialHelper.WarnTrial(true);
                return;
            }

            using (SaveFileDialog saveAsOpenFileDialog = new SaveFileDialog())
            {
                saveAsOpenFileDialog.Title = LangEx.Get("SaveAs");
                saveAsOpenFileDialog.Filter = FileHelper.SaveCADFileFilter();
                saveAsOpenFileDialog.AddExtension = true;
                saveAsOpenFileDialog.FilterIndex = 1;
                saveAsOpenFileDialog.InitialDirectory = AppConfig.SaveDir;
                saveAsOpenFileDialog.RestoreDirectory = true;
                if (saveAsOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string filename = saveAsOpenFileDialog.FileName;
                    CadImageShowCtrl showCtrl;
                    // The control is looked up only after the dialog closes with OK; a missing
                    // control or an unloaded image ends here without saving.
                    if (!this.cadImageShowCtrls.TryGetValue(fileToSave, out showCtrl) || showCtrl.CadImage == null)
                    {
                        return;
                    }
                    /*转储*/
                    Task.Factory.StartNew(() =>
                        {
                            // SaveFile runs on a thread-pool task, so this method returns as soon
                            // as the task starts; nothing here waits for the task or reads its
                            // outcome.
                            showCtrl.SaveFile(filename);
                        });
                }
            }
        }

        private void SaveFile()
        {
            if (this.tabControl.SelectedTab == null)
            {
                return;
            }
            string fileToSave = this.tabControl.SelectedTab.ToolTipText;
            // Same activation limit as SaveAsFile. Here, though, the control and its image are
            // checked before the dialog opens, the dialog offers only DXF, and SaveAsDxf writes on
            // a background task.
            if (!Account.IsActived && FileHelper.GetFileSize(fileToSave) > 1f)
            {
                TrialHelper.WarnTrial(true);
                return;
            }

            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(fileToSave, out showCtrl) && null != showCtrl.CadImage)
            {
                using (SaveFileDialog saveAsOpenFileDialog = new SaveFileDialog())
                {
                    saveAsOpenFileDialog.Title = LangEx.Get("Save");
                    saveAsOpenFileDialog.Filter = "AutoCAD 2000 DXF(*.dxf)|*.dxf";
                    saveAsOpenFileDialog.AddExtension = true;
                    saveAsOpenFileDialog.FilterIndex = 1;
                    saveAsOpenFileDialog.InitialDirectory = AppConfig.SaveDir;
                    saveAsOpenFileDialog.RestoreDirectory = true;
                    if (saveAsOpenFileDialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    string filename = saveAsOpenFileDialog.FileName;
                    /*转储*/
                    Task.Factory.StartNew(() =>
                    {
                        showCtrl.SaveAsDxf(filename);
                    });
                }
            }
        }

        private void PrintPage()
        {
            // Reached from Ctrl+P and the print button; prints only a drawing whose CadImage has
            // loaded.
            if (this.tabControl.SelectedTab == null)
            {
                return;
            }
            string activeFile = this.tabControl.SelectedTab.ToolTipText;

            CadImageShowCtrl showCtrl;
            if (this.cadImageShowCtrls.TryGetValue(activeFile, out showCtrl) && null != showCtrl.CadImage)
            {
                showCtrl.PrintPage();
            }
        }

        /// <summary>
        /// Asks for a PDF target, suggesting the name tempPDF in AppConfig.SaveDir, and converts
        /// the in-memory image of the given open drawing. If the key has no control, no dialog
        /// appears at all.
        /// </summary>
        private void CADConvertToPDF(string file)
        {
            CadImageShowCtrl showCtrl;
            if (cadImageShowCtrls.TryGetValue(file, out showCtrl))
            {
                using (var saveFile = new SaveFileDialog() { FileName = "tempPDF" })
                {
                    saveFile.Title = LangEx.Get("SaveAs");
                    saveFile.Filter = "Adobe Acrobat Document(*.pdf) | *.pdf";
                    saveFile.AddExtension = true;
                    saveFile.FilterIndex = 1;
                    saveFile.InitialDirectory = AppConfig.SaveDir;
                    saveFile.RestoreDirectory = true;
                    if (saveFile.ShowDialog() == DialogResult.OK)
                    {
                        string pdfFile = saveFile.FileName;
                        // The control is looked up again after the modal dialog closes, and its
                        // image must be loaded before the hint shows; a cancel or a null image
                        // leaves the hint hidden.
                        if (cadImageShowCtrls.TryGetValue(file, out showCtrl))
                        {
                            if (showCtrl.CadImage != null)
                            {
                                this.hintContrl1.Visible = true;
                                // The conversion runs off the UI thread, so the hint paints. Its
                                // continuation goes back to the UI thread: setting IsOpenFile to
                                // true hides the hint, then the PDF opens, or a failure is shown.
                                Task.Factory.StartNew(() =>
                                {
                                    ImageHelper.CADConvertToPDF(showCtrl.CadImage, pdfFile);
                                }).ContinueWith(t => this.SafeInvokeCallback(() =>
                                {
                                    //打开文件
                                    this.IsOpenFile = true;
                                    if (t.IsFaulted)
                                    {
                                        MessageForm.Show(LangEx.Get("ConvertPDFFAILED"));
                                    }
                                    else if (this.IsOpenFile == true)
                                    {
                                        System.Diagnostics.Process.Start(pdfFile);
                                    }
                                }));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the keys of all open drawings whose image has loaded. The batch loads each key
        /// from disk again, so it converts the file as stored, not unsaved edits made in the tab.
        /// </summary>
        private void LotCADConvertToPDF()
        {

            List<string> filesToAdd = new List<string>();
            foreach (var p in cadImageShowCtrls)
            {
                if (p.Value.CadImage != null)
                {
                    filesToAdd.Add(p.Key);
                }
            }
            BatchCADConvertToPDF(filesToAdd.ToArray());
        }

        /// <summary>
        /// Converts several files into AppConfig.SaveDir under one outer thread-pool task. That
        /// task starts a task for each file and waits for all of them. An empty array returns
        /// before the hint shows.
        /// </summary>
        private void BatchCADConvertToPDF(string[] filesToAdd)
        {
            if (filesToAdd.Length == 0)
            {
                return;
            }
            //显示转换栏

            this.hintContrl1.Visible = true;
            Task.Factory.StartNew(() =>
            {
                List<Task> tasks = new List<Task>();
                foreach (var f in filesToAdd)
                {
                    // Only the file name is kept: D:\plans\a.dwg becomes a.pdf in SaveDir, so two
                    // inputs named a in different folders write to the same output path.
                    string fileConvert = Path.GetFileNameWithoutExtension(f) + ".pdf";
                    Task tempTask = Task.Factory.StartNew(() =>
                    {
                        // Each file loads and converts on its own task, so a file that cannot be
                        // read fails like a failed conversion.
                        var image = CADImage.CreateImageByExtension(f);
                        image.LoadFromFile(f);
                        ImageHelper.CADConvertToPDF(image, Path.Combine(AppConfig.SaveDir, fileConvert));
                    }).ContinueWith(t =>
                    {
                        // Each failed file shows its own message and hides the hint, on the UI
                        // thread.
                        if (t.IsFaulted)
                        {
                            this.SafeInvokeCallback(() =>
                            {
                                this.hintContrl1.Visible = false;//隐藏
                                MessageForm.Show(LangEx.Get("ConvertPDFFAILED"));
                            });
                        }
                    });
                    // The list holds the tasks returned by ContinueWith, so WaitAll ends only
                    // after every per-file continuation has run.
                    tasks.Add(tempTask);
                }

                // After all tasks end, IsOpenFile is set through SafeInvokeCallback, which hides
                // the hint, and SaveDir is then opened through the shell. This happens even when
                // some files failed.
                Task.WaitAll(tasks.ToArray());
                //文件夹
                this.SafeInvokeCallback(() => this.IsOpenFile = true);
                if (this.IsOpenFile == true)
                {
                    System.Diagnostics.Process.Start(AppConfig.SaveDir);
                }
            });
        }

        /// <summary>
        /// Hides the conversion hint only when passed true; false leaves it as it is, so this
        /// method never shows the hint.
        /// </summary>
        private void UpdateHintCtrlVisiable(bool isOpen)
        {
            if (isOpen)
            {
                this.hintContrl1.Visible = false;
            }
        }

        /// <summary>
        /// Setting true hides the conversion hint through UpdateHintCtrlVisiable, even when the
        /// value is already true; both PDF paths set it to true when their work finishes.
        /// </summary>
        public bool IsOpenFile
        {
            get { return isOpenFile; }
            set
            {
                isOpenFile = value;
                UpdateHintCtrlVisiable(isOpenFile);
            }
        }
        #endregion




    }
}
