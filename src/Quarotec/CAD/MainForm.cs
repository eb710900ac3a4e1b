/*
 * Runs the main window of a multi-document CAD viewer and editor: a toolbar panel across the top,
 * a start view shown while no drawing is open, and a tab control with one drawing control per open
 * file. Each drawing is keyed by its path string, held in a list and a dictionary, and each tab's
 * ToolTipText carries that same key, so toolbar buttons, menu items and shortcuts find the active
 * drawing by reading the selected tab's tooltip and looking it up. Files come from an open dialog,
 * the recent-files menu, start-view thumbnails or "New"; all of them end in the same add routine
 * on the UI thread. The TabPageShow flag switches between the start view and the tabs, and
 * UpdateLayout repositions every toolbar button whenever that flag, the language or the window
 * size changes.
 */
using Quarotec.CAD.Controls;
using Zenvitor.CAD.Enums;
using Zenvitor.CAD;
using Zenvitor.CAD.Properties;
using Zenvitor.CommUtilities;
using Zenvitor.WinAPI;
using CADImport.Professional;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Quarotec.CAD
{
    public class MainForm : FrameForm
    {

        /// <summary>
        /// log4net logger for this form; used for warnings from WM_COPYDATA parsing and errors
        /// while collecting feedback log files.
        /// </summary>
        ILog log = LogManager.GetLogger(typeof(MainForm));


        /// <summary>
        /// Holds the one-time help balloon created in AddTabTage, so it stays referenced after that
        /// method returns.
        /// </summary>
        private ToolTip toolTip = null;

        /// <summary>
        /// Open drawing keys, kept in step with cadImageShowCtrls: CadImageShowCtrlAdd and NewCad
        /// add to both, and Clear removes from both.
        /// </summary>
        List<string> cadFiles = new List<string>();
        /// <summary>
        /// Maps each open drawing key (a full path or a generated "TempN" name) to its control;
        /// lookups use the default case-sensitive string comparison, so "C:\a.dxf" and "c:\A.dxf"
        /// count as two different drawings.
        /// </summary>
        Dictionary<string, CadImageShowCtrl> cadImageShowCtrls = new Dictionary<string, CadImageShowCtrl>();

        /// <summary>
        /// Static counter for new blank drawings; it only grows, so names are never reused in a
        /// process run, even after their tabs close.
        /// </summary>
        private static int newTempCount = 0;
        FileHandler fileHander = new FileHandler();

        /// <summary>
        /// Lock object used only by the double-checked creation in Instance.
        /// </summary>
        private static object mutex = new object();
        private static Brush tabBackBrush = new SolidBrush(Color.FromArgb(255, 66, 66, 66));
        private static Brush tabSelectBrush = new SolidBrush(Color.FromArgb(255, 83, 83, 83));

        /// <summary>
        /// Pen and height for the vertical dividers drawn by pnlTools_Paint between toolbar groups.
        /// </summary>
        private static Pen gapPen = new Pen(Color.FromArgb(255, 112, 112, 112));
        private static readonly Size gapSize = DpiHelper.GetScaledSize(1, 16);

        /// <summary>
        /// Last annotation visibility reported by any drawing control through AnnVisiableChanged;
        /// viewBtnShowAnn_Click reads it to choose its icon set.
        /// </summary>
        private bool showAnn = false;


        #region 属性

        /// <summary>
        /// Selects which content fills the form: false shows the start view, true shows the tab
        /// control.
        /// </summary>
        private bool tabPageShow = false;
        public bool TabPageShow
        {
            set
            {
                // Relayout happens only on a real change, so the repeated TabPageShow = true on
                // every file add costs nothing after the first.
                if (tabPageShow != value)
                {
                    tabPageShow = value;
                    UpdateLayout();
                }

            }
            get
            {
                return tabPageShow;
            }
        }



        #endregion

        #region 单例
        /// <summary>
        /// Lazily created shared form; Instance checks for null, takes the lock and checks again,
        /// so two threads racing on first access still build only one form.
        /// </summary>
        private static MainForm instance = null;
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

        /// <summary>
        /// Runs once when the form is first shown: stores the window handle (as a 32-bit int) in
        /// the app config, then shows the trial warning and runs a silent update check.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            AppConfig.SaveMainWindowHandle(this.Handle.ToInt32());

            TrialHelper.WarnTrial(true);
            Updater.CheckSilent();
        }
        #endregion


        #region MainForm构造函数
        /// <summary>
        /// Builds the controls, applies translated texts once, then subscribes to language changes,
        /// tab-close requests and account activation changes. OnLanguageChanged already calls
        /// UpdateLayout here, before OnLoad has loaded any toolbar images.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.IsMdiContainer = true;
            OnLanguageChanged();
            LanguageHelper.LanguageChanged += OnLanguageChanged;
            tabControl.TabPageClose += OnTabPageClose;
            // On an activation change only the draw-line icon is refreshed; the line tool is the
            // only drawing tool here that checks activation.
            Account.PassportActivatedStatusChanged += () =>
            {
                UpdateOrderShow();
            };

        }

        /// <summary>
        /// 更新试用提示的显示隐藏
        /// </summary>
        private void UpdateOrderShow()
        {
            // When not activated, all three button states get the same "unlog" image, so the
            // button shows no visual press or hover feedback.
            if (Account.IsActived==false)
            {
                this.viewBtnDrawLine.SetImages(SvgImageHelper.GetImage(Resources.drawLineUnlog,DpiHelper.GetScaledSize(19,18)),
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



        /// <summary>
        ///当tabpage显示时会有关闭的点击事件，可以及时将cad进行关闭，将对应cad文件的所有对象清除掉
        /// </summary>
        /// <param name="path"></param>
        private void OnTabPageClose(string path)
        {
            Clear(path);
        }

        /// <summary>
        /// Drops the key from both collections and returns to the start view when the dictionary
        /// becomes empty; a key that is missing from either collection is skipped without error.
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
                TabPageShow = false;
            }
        }


        #endregion


        #region 事件


        #region FomeLoad
        /// <summary>
        /// Connects the recent-files manager to the "recently opened" menu and gives the start view
        /// the same file list. Images are loaded before the first layout so buttons are placed with
        /// their final content, and every later resize lays the toolbar out again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            fileHander.RecentFileMenu = tblItemOpenHisCAD;
            fileHander.UpdateMenu();
            guideView1.CadHisList = fileHander.FileList;

            fileHander.UpdateMenu();
            fileHander.MenuItemClick += OnMenuItemClick;
            guideView1.AddFileClick += OnAddFileClick;
            guideView1.ThumbBtnClick += OnThumbBtnClick;
            LoadVisualStyles();
            UpdateLayout();
            this.SizeChanged += (s, args) =>
            {
                UpdateLayout();
            };
        }



        #endregion

        #region 状态栏绘图
        /// <summary>
        /// Draws three vertical separators, each 20 px right of the last button in a group, inside
        /// the 42 px gap UpdateLayout leaves before the next group. With pnlTools 64 px high and a
        /// 16 px gap height, each line runs from y = 24 to y = 40.
        /// </summary>
        private void pnlTools_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(gapPen, viewBtnOpenLayer.Right + 20, (pnlTools.Height - gapSize.Height) / 2, viewBtnOpenLayer.Right + 20, (pnlTools.Height - gapSize.Height) / 2 + gapSize.Height);
            e.Graphics.DrawLine(gapPen, viewBtnRedo.Right + 20, (pnlTools.Height - gapSize.Height) / 2, viewBtnRedo.Right + 20, (pnlTools.Height - gapSize.Height) / 2 + gapSize.Height);
            e.Graphics.DrawLine(gapPen, viewBtnSetAnn.Right + 20, (pnlTools.Height - gapSize.Height) / 2, viewBtnSetAnn.Right + 20, (pnlTools.Height - gapSize.Height) / 2 + gapSize.Height);
        }
        #endregion

        /// <summary>
        /// Reads every menu text and button title from the current language table; ends with
        /// UpdateLayout because positions chain off each button's Right edge, so a title that
        /// changes a width moves all buttons after it.
        /// </summary>
        private void OnLanguageChanged()
        {

            this.tblItemAdd.Text = LangEx.Get("NewCAD");
            this.tblItemOpenCAD.Text = LangEx.Get("Open");
            this.tblItemOpenHisCAD.Text = LangEx.Get("RecentlyOpened");
            this.tsAbout.Text = LangEx.Get("About");
            this.tscheckUpdate.Text = LangEx.Get("CheckUpdate");
            this.tsHelp.Text = LangEx.Get("Help");
            this.tsTeach.Text = LangEx.Get("Teach");
            this.tsLanguage.Text = LangEx.Get("Language");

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


            this.tlsSave.Text = LangEx.Get("Save");
            this.tlsSaveAs.Text = LangEx.Get("SaveAs");
            this.viewBtnBuy.Title = LangEx.Get("Buy");

            this.UpdateLayout();

        }

        /// <summary>
        /// Gives each toolbar button its images in normal, pressed and hover order, rendered from
        /// SVG resources at a scaled size.
        /// </summary>
        private void LoadVisualStyles()
        {

            this.pnlTools.BackColor = Color.FromArgb(255, 83, 83, 83);
            this.viewBtnOpenFile.ImageSize = DpiHelper.GetScaledSize(20, 18);
            this.viewBtnOpenFile.SetImages(SvgImageHelper.GetImage(Resources.openNormal, DpiHelper.GetScaledSize(20, 18)),
                                           SvgImageHelper.GetImage(Resources.openDown, DpiHelper.GetScaledSize(20, 18)),
                                           SvgImageHelper.GetImage(Resources.openHover, DpiHelper.GetScaledSize(20, 18))
                                          );


            this.viewBtnSaveFile.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnSaveFile.SetImages(SvgImageHelper.GetImage(Resources.saveNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.saveDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.saveHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnOpenLayer.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnOpenLayer.SetImages(SvgImageHelper.GetImage(Resources.layerNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.layerDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.layerHover, DpiHelper.GetScaledSize(19, 18))
                                           );

            this.viewBtnUndo.imageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnUndo.SetImages(SvgImageHelper.GetImage(Resources.redoNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.redoDown, DpiHelper.GetScaledSize(19, 18)),
                                            SvgImageHelper.GetImage(Resources.redoHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnRedo.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnRedo.SetImages(SvgImageHelper.GetImage(Resources.undoNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.undoDown, DpiHelper.GetScaledSize(19, 18)),
                                               SvgImageHelper.GetImage(Resources.undoHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnMeasure.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnMeasure.SetImages(SvgImageHelper.GetImage(Resources.measureNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.measureDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.measureHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnText.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnText.SetImages(SvgImageHelper.GetImage(Resources.textNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.textDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.textHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnFindText.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnFindText.SetImages(SvgImageHelper.GetImage(Resources.textFindNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.textFindDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.textFindHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnDelete.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnDelete.SetImages(SvgImageHelper.GetImage(Resources.deleteNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.deleteDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.deleteHover, DpiHelper.GetScaledSize(19, 18)));


            // The draw-line icon depends on activation at load time; UpdateOrderShow repeats this
            // choice when activation changes later.
            this.viewBtnDrawLine.ImageSize = DpiHelper.GetScaledSize(19, 18);
            if (Account.IsActived==false)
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

            this.viewBtnDrawPoloy.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnDrawPoloy.SetImages(SvgImageHelper.GetImage(Resources.drawPolyNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.drawPolyDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.drawPolyHover, DpiHelper.GetScaledSize(19, 18)));


            this.viewBtnDrawCircle.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnDrawCircle.SetImages(SvgImageHelper.GetImage(Resources.drawCircleNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.drawCircleDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.drawCircleHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnShowAnn.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnShowAnn.SetImages(SvgImageHelper.GetImage(Resources.showAnnNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.showAnnNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.showAnnHover, DpiHelper.GetScaledSize(19, 18)));


            this.viewBtnSetAnn.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnSetAnn.SetImages(SvgImageHelper.GetImage(Resources.annInstallNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.annInstallDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.annInstallHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnCutCAD.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnCutCAD.SetImages(SvgImageHelper.GetImage(Resources.cutCADNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.cutCADDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.cutCADHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnRotate.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnRotate.SetImages(SvgImageHelper.GetImage(Resources.rotateNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.rotateDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.rotateHover, DpiHelper.GetScaledSize(19, 18)));

            this.viewBtnPrint.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnPrint.SetImages(SvgImageHelper.GetImage(Resources.printNormal, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.printDown, DpiHelper.GetScaledSize(19, 18)),
                                           SvgImageHelper.GetImage(Resources.printHover, DpiHelper.GetScaledSize(19, 18)));

            // These two buttons take ready-made bitmaps from ResMgr and an unscaled 19x18 size
            // rather than SVG images rendered at a scaled size.
            this.viewBtnInstall.ImageSize = new Size(19, 18);
            this.viewBtnInstall.SetImages(ResMgr.Table.MessageNormal,
                                     ResMgr.Table.MessageDown,
                                     ResMgr.Table.MessageHover);

            this.viewBtnAccount.ImageSize = new Size(19, 18);
            this.viewBtnAccount.SetImages(ResMgr.Table.AccountNormal,
                                         ResMgr.Table.AccountDown,
                                          ResMgr.Table.AccountHover);



            // The buy button is given a single image rather than the three-state set the others
            // get.
            this.viewBtnBuy.ImageSize = DpiHelper.GetScaledSize(19, 18);
            this.viewBtnBuy.SetImages(SvgImageHelper.GetImage(Resources.buy, DpiHelper.GetScaledSize(19, 18)));
        }
        #region 窗口自适应
        /// <summary>
        /// Places the toolbar buttons left to right, each centred vertically and 20 px after the
        /// previous one's Right, with 42 px before each new group. With a 64 px panel and 40 px
        /// buttons, imageCenter is 32 and every top is 12; the first button sits at x = 17, and a
        /// 30 px button puts the next at 47 + 20 = 67.
        /// </summary>
        private void UpdateLayout()
        {
            // Layout is suspended so the many Location changes are applied as one pass.
            this.SuspendLayout();
            int imageCenter = pnlTools.Height / 2;

            this.viewBtnOpenFile.Location = new Point(pnlTools.Left + 17, imageCenter - viewBtnOpenFile.Height / 2);
            this.viewBtnSaveFile.Location = new Point(viewBtnOpenFile.Right + 20, imageCenter - viewBtnSaveFile.Height / 2);
            this.viewBtnOpenLayer.Location = new Point(viewBtnSaveFile.Right + 20, imageCenter - viewBtnOpenLayer.Height / 2);

            this.viewBtnUndo.Location = new Point(viewBtnOpenLayer.Right + 42, imageCenter - viewBtnUndo.Height / 2);
            this.viewBtnRedo.Location = new Point(viewBtnUndo.Right + 20, imageCenter - viewBtnRedo.Height / 2);
            this.viewBtnMeasure.Location = new Point(viewBtnRedo.Right + 42, imageCenter - viewBtnMeasure.Height / 2);
            this.viewBtnText.Location = new Point(viewBtnMeasure.Right + 20, imageCenter - viewBtnText.Height / 2);
            this.viewBtnFindText.Location = new Point(viewBtnText.Right + 20, imageCenter - viewBtnFindText.Height / 2);
            this.viewBtnDelete.Location = new Point(viewBtnFindText.Right + 20, imageCenter - viewBtnDelete.Height / 2);

            this.viewBtnDrawLine.Location = new Point(viewBtnDelete.Right + 20, imageCenter - viewBtnDrawLine.Height / 2);
            this.viewBtnDrawPoloy.Location = new Point(viewBtnDrawLine.Right + 20, imageCenter - viewBtnDrawPoloy.Height / 2);
            this.viewBtnDrawCircle.Location = new Point(viewBtnDrawPoloy.Right + 20, imageCenter - viewBtnDrawPoloy.Height / 2);
            this.viewBtnShowAnn.Location = new Point(viewBtnDrawCircle.Right + 20, imageCenter - viewBtnShowAnn.Height / 2);
            this.viewBtnSetAnn.Location = new Point(viewBtnShowAnn.Right + 20, imageCenter - viewBtnSetAnn.Height / 2);
            this.viewBtnCutCAD.Location = new Point(viewBtnSetAnn.Right + 42, imageCenter - viewBtnCutCAD.Height / 2);

            this.viewBtnRotate.Location = new Point(viewBtnCutCAD.Right + 20, imageCenter - viewBtnRotate.Height / 2);
            this.viewBtnPrint.Location = new Point(viewBtnRotate.Right + 20, imageCenter - viewBtnPrint.Height / 2);


            // Right-hand buttons are anchored to the panel's right edge. At the designer size
            // (right edge 1386, width 30) settings lands at 1282, buy at 1282 - 20 - 30 = 1232,
            // and account at 1312 + 20 = 1332.
            this.viewBtnInstall.Location = new Point(pnlTools.Right - 74 - viewBtnInstall.Width, imageCenter - viewBtnInstall.Height / 2);

            this.viewBtnBuy.Location = new Point(viewBtnInstall.Left - 20 - viewBtnBuy.Width, imageCenter - viewBtnBuy.Height / 2);


            this.viewBtnAccount.Location = new Point(viewBtnInstall.Right + 20, imageCenter - viewBtnInstall.Height / 2);


            // Exactly one of the tab control and the start view is visible and docked to fill;
            // Refresh repaints the separators at the new positions.
            if (tabPageShow)
            {
                tabControl.Visible = true;
                tabControl.Dock = DockStyle.Fill;
                guideView1.Visible = false;
            }

            else
            {
                tabControl.Visible = false;
                guideView1.Visible = true;
                guideView1.Dock = DockStyle.Fill;
            }
            this.ResumeLayout();
            this.Refresh();
        }
        #endregion


        #region 打开文件
        /// <summary>
        /// Drops the open menu (new, open, recent) just below the button.
        /// </summary>
        private void viewBtnOpenFile_Click(object sender, EventArgs e)
        {

            ctsOpenFile.Show(viewBtnOpenFile, 0, viewBtnOpenFile.Height);
        }

        #endregion

        #region 保存文件
        private void viewBtnSaveFile_Click(object sender, EventArgs e)
        {
            ctsSave.Show(viewBtnSaveFile, 0, viewBtnSaveFile.Height);
        }
        #endregion


        #region 添加文字按钮点击事件
        private void viewBtnText_Click(object sender, EventArgs e)
        {
            AddText();

        }

        /// <summary>
        /// Every per-drawing command follows the same path: stop when there is no tab control, no
        /// tab or no selection, then use the selected tab's ToolTipText as the dictionary key. A
        /// key with no control does nothing.
        /// </summary>
        private void AddText()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                cadImageShow.AddText();
            }
        }
        #endregion

        #region 打开图层点击事件
        private void viewBtnOpenLayer_Click(object sender, EventArgs e)
        {
            OpenLayer();
        }

        /// <summary>
        /// Also requires a loaded CadImage before opening the layer dialog; AddText, Undo and Redo
        /// make no such check.
        /// </summary>
        private void OpenLayer()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.OpenLayer();
            }
        }
        #endregion

        #region 反操作点击事件

        private void viewBtnUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void Undo()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                cadImageShow.Undo();
            }

        }

        #endregion

        #region 重新操作点击事件

        private void viewBtnRedo_Click(object sender, EventArgs e)
        {
            Redo();
        }

        private void Redo()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                cadImageShow.Redo();
            }


        }

        #endregion


        #region 绘制线段按钮点击事件
        /// <summary>
        /// The tab check is made here and again in AddLineEntity, which keyboard shortcuts call
        /// directly.
        /// </summary>
        private void viewBtnDrawLine_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            AddLineEntity();
        }

        /// <summary>
        /// Inactive accounts get the trial warning and no tool. Otherwise the control enters
        /// add-entity mode with the line creator, with the work run through SafeInvokeCallback and
        /// the tab state checked again inside it.
        /// </summary>
        private void AddLineEntity()
        {
            if (!Account.IsActived)
            {
                TrialHelper.WarnTrial(true);
                return;
            }
            this.SafeInvokeCallback(() =>
            {
                if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                    return;
                CreatorType creatorType = CreatorType.Line;
                string file = tabControl.SelectedTab.ToolTipText;
                CadImageShowCtrl cadImageShow;
                if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
                {
                    cadImageShow.CadOper = CadOperEnum.AddEntityOper;
                    cadImageShow.CadShowAddEntity = creatorType;
                }
            });
        }
        #endregion

        #region 绘制多边形按钮点击事件
        private void viewBtnDrawPoloy_Click(object sender, EventArgs e)
        {


            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            AddPolygonEntity();


        }

        /// <summary>
        /// Same mode switch as the line tool but with the polyline creator and no activation check.
        /// </summary>
        private void AddPolygonEntity()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            CreatorType creatorType = CreatorType.Polyline;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                cadImageShow.CadOper = CadOperEnum.AddEntityOper;
                cadImageShow.CadShowAddEntity = creatorType;
            }
        }
        #endregion

        #region 绘制圆按钮点击事件
        private void viewBtnDrawCircle_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            AddCircleEntity();
        }

        /// <summary>
        /// Same mode switch with the circle creator; reached from the button and from the bare C
        /// key.
        /// </summary>
        private void AddCircleEntity()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            CreatorType creatorType = CreatorType.Circle;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                cadImageShow.CadOper = CadOperEnum.AddEntityOper;
                cadImageShow.CadShowAddEntity = creatorType;
            }
        }
        #endregion

        #region 注释安装按钮点击事件
        /// <summary>
        /// Opens annotation settings for the selected drawing, only when its image is loaded.
        /// </summary>
        private void viewBtnSetAnn_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.AnnInstall();
            }
        }
        #endregion

        #region 文字库按钮点击事件
        /// <summary>
        /// Opens text search for the selected drawing, only when its image is loaded.
        /// </summary>
        private void viewBtnFindText_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.FindText();
            }
        }
        #endregion

        #region 旋转按钮点击事件
        /// <summary>
        /// Each click rotates the selected drawing by 90, so four clicks bring it back to its
        /// starting angle.
        /// </summary>
        private void viewBtnRotate_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.Rotate2D(90);
            }
        }
        #endregion

        #region 注释显示与隐藏按钮点击事件
        /// <summary>
        /// Checks only SelectedTab, which is null whenever there are no tabs. After toggling the
        /// drawing's annotations, it picks the shown or hidden icon set from showAnn.
        /// </summary>
        private void viewBtnShowAnn_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                {
                    cadImageShow.AnnotionVisiableChanged();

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


        }

        /// <summary>
        /// 注释显示和隐藏互转避免重复点击的触发
        /// </summary>
        /// <param name="visible"></param>
        private void OnAnnVisiableChanged(bool visible)
        {
            showAnn = visible;
        }

        #endregion

        #region 删除按钮点击事件

        private void viewBtnDelete_Click(object sender, EventArgs e)
        {
            DeleteEntity();

        }

        /// <summary>
        /// Removes entities from the selected drawing through its control, only when an image is
        /// loaded.
        /// </summary>
        private void DeleteEntity()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.RemoveEntity();
            }
        }

        #endregion

        #region 裁剪按钮点击事件
        private void viewBtnCutCAD_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            CutCAD();

        }
        #endregion

        #region 测量按钮点击事件
        /// <summary>
        /// Sets the control to annotation mode before MeasureCAD, so the measurement starts in that
        /// mode.
        /// </summary>
        private void viewBtnMeasure_Click(object sender, EventArgs e)
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                {
                    cadImageShow.CadOper = CadOperEnum.AddAnnotationOper;
                    cadImageShow.MeasureCAD();
                }

            }
        }

        #endregion

        #region 安装按钮点击事件
        private void viewBtnInstall_Click(object sender, EventArgs e)
        {
            ctsInstall.Show(viewBtnInstall, 0, viewBtnInstall.Height);
        }
        #endregion

        #region 账户按钮点击事件
        /// <summary>
        /// Shows the account UI; activation changes made there come back through
        /// PassportActivatedStatusChanged.
        /// </summary>
        private void viewBtnAccount_Click(object sender, EventArgs e)
        {
            Account.Display();
        }
        #endregion

        #region 打印按钮点击事件
        private void viewBtnPrint_Click(object sender, EventArgs e)
        {
            PrintPage();
        }

        /// <summary>
        /// Prints the selected drawing, only when its image is loaded.
        /// </summary>
        private void PrintPage()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.PrintPage();
            }
        }

        #endregion

        #region 打开cad文件
        private void tblItemOpenCAD_Click(object sender, EventArgs e)
        {
            InterAddCADFiles();

        }







        /// <summary>
        /// Raised by the start view's add-file action; uses the same dialog path as the menu item
        /// and Ctrl+O.
        /// </summary>
        private void OnAddFileClick(GuideView sender)
        {
            InterAddCADFiles();
        }

        /// <summary>
        /// Shows a multi-select open dialog, drops null or empty names, and hands the rest to a
        /// thread-pool task. A cancelled dialog or an empty result returns before any task starts.
        /// </summary>
        private void InterAddCADFiles()
        {
            string[] fileNames = null;
            using (OpenFileDialog fileDlg = new OpenFileDialog() { ShowHelp = false, Multiselect = true })
            {
                fileDlg.Filter = ImageHelper.GetImageFileFilter();
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    fileNames = fileDlg.FileNames;
                }
            }

            if (fileNames == null || fileNames.Length == 0)
            {
                return;
            }
            string[] tempFiles = fileNames.Where((f) => { return !string.IsNullOrEmpty(f); }).ToArray();
            if (tempFiles.Length == 0)
            {
                return;
            }
            // The array is passed as the task's state object and cast back inside, so the task
            // works on this exact list.
            Task.Factory.StartNew((o) =>
            {
                ReadCADFiles(o as string[]);
            }, tempFiles);
        }


        /// <summary>
        /// Runs on the thread-pool task, but all control creation is sent back to the UI thread
        /// through SafeInvokeCallback, where files are added one by one in selection order.
        /// </summary>
        void ReadCADFiles(string[] files)
        {
            if (files != null && files.Length > 0)
                this.SafeInvokeCallback(() =>
                {
                    foreach (var file in files)
                    {

                        CadImageShowCtrlAdd(file);
                    }
                });
        }

        /// <summary>
        /// Raised by the recent-files menu with a stored path; a null path is ignored and an
        /// already open path is skipped by CadImageShowCtrlAdd.
        /// </summary>
        private void OnMenuItemClick(string filePah)
        {
            if (filePah != null)
            {
                this.SafeInvokeCallback(() =>
                {
                    CadImageShowCtrlAdd(filePah);
                });
            }
        }

        /// <summary>
        /// Raised by a start-view thumbnail; an already open path is not added again.
        /// </summary>
        private void OnThumbBtnClick(string filePath)
        {
            if (filePath != null)
            {
                this.SafeInvokeCallback(() =>
                {
                    if (!cadFiles.Contains(filePath) && !cadImageShowCtrls.ContainsKey(filePath))
                    {
                        CadImageShowCtrlAdd(filePath);
                    }
                });
            }
        }

        /// <summary>
        /// Single entry point for opening an existing file: if the key is in neither collection, it
        /// shows the tab area, records the path, creates a fill-docked control, subscribes to
        /// annotation changes, adds the tab and updates the recent list. Opening the same path
        /// twice does nothing the second time.
        /// </summary>
        private void CadImageShowCtrlAdd(string filePath)
        {
            if (!cadFiles.Contains(filePath) && !cadImageShowCtrls.ContainsKey(filePath))
            {
                TabPageShow = true;
                cadFiles.Add(filePath);
                CadImageShowCtrl cadImageShow = new CadImageShowCtrl()
                {
                    FilePath = filePath,
                    Dock = DockStyle.Fill
                };
                cadImageShow.AnnVisiableChanged += OnAnnVisiableChanged;

                cadImageShowCtrls.Add(filePath, cadImageShow);
                AddTabTage(filePath, cadImageShow);
                fileHander.AddRecentFile(filePath);

            }
        }
        /// <summary>
        /// The tab shows only the file name, while ToolTipText holds the full key the command
        /// handlers look up, so both must stay equal to the dictionary key. The control is put on
        /// the page after the page joins the tab control, and only then is IsLoadFile set.
        /// </summary>
        private void AddTabTage(string file, CadImageShowCtrl ctrl)
        {
            TabPage tabPage = new TabPage();
            tabPage.Text = System.IO.Path.GetFileName(file);
            tabPage.ToolTipText = file;
            tabControl.TabPages.Add(tabPage);
            tabPage.Controls.Add(ctrl);

            ctrl.IsLoadFile = true;
            // The setting is cleared before the balloon is shown, so the help tip appears once, on
            // the first tab opened while the setting is on, and stays for 10000 ms.
            if(AppConfig.AppShowImageTip)
            {
                AppConfig.AppShowImageTip = false;

                toolTip = new ToolTip() {ShowAlways=true,IsBalloon=true,ToolTipIcon=ToolTipIcon.Info, ToolTipTitle =LangEx.Get("Help") };
                toolTip.Show(LangEx.Get("ImageTip"), tabPage,tabPage.Width / 2,tabPage.Height / 2, 10000);
            }
        }
        #endregion


        /// <summary>
        /// WM_COPYDATA is handled here and not passed on to the base; every other message goes to
        /// the default processing.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            const int WM_COPYDATA = 0x4A;

            switch (m.Msg)
            {
                case WM_COPYDATA:
                    OnWmCopyData(m);
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Reads the COPYDATASTRUCT from LParam, copies cbData bytes and decodes them as UTF-16. A
        /// message starting with SHOW_MAIN_WINDOW shows the window through BeginInvoke, so this
        /// handler returns without waiting; parse errors are logged as warnings and swallowed.
        /// </summary>
        private void OnWmCopyData(Message m)
        {
            try
            {
                var data = (Win32.CopyDataStruct)m.GetLParam(typeof(Win32.CopyDataStruct));
                Byte[] lpData = new Byte[data.cbData];
                Marshal.Copy(data.lpData, lpData, 0, lpData.Length);

                UnicodeEncoding enc = new UnicodeEncoding();
                var str = enc.GetString(lpData);
                if (str.StartsWith("SHOW_MAIN_WINDOW"))
                {
                    this.SafeBeginInvokeCallback(() => ShowMainWindow());
                }

            }
            catch (Exception ex)
            {
                log.WarnFormat("Error in Parsing copydata, {0}.", ex.Message);
            }

        }

        /// <summary>
        ///  设置程序窗口页面  
        /// </summary>
        private void ShowMainWindow()
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            Activate();
        }

        #region 检测更新

        /// <summary>
        /// Menu-driven update check, as opposed to the silent check in OnShown.
        /// </summary>
        private void checkUpdate_Click(object sender, EventArgs e)
        {
            Updater.Check();
        }

        #endregion

        /// <summary>
        /// Shows the about dialog modally; the using block disposes it when it closes.
        /// </summary>
        private void tsAbout_Click(object sender, EventArgs e)
        {
            using (var form = new AboutForm())
            {
                form.ShowDialog(this);
            }
        }

        #region 反馈
        private void tsHelp_Click(object sender, EventArgs e)
        {
            HelpShow();
        }

        /// <summary>
        /// Queues the rotated log files, the utilities log and any crash dumps in the log folder,
        /// then submits feedback. An exception while collecting, such as a missing log folder, is
        /// logged, and the files queued before it stay; feedback is submitted in every case.
        /// </summary>
        private void HelpShow()
        {
            try
            {
                var logDir = System.IO.Path.Combine(AppConfig.UserAppDataPath, @"log\");

                Feedback.AddLogFile(System.IO.Path.Combine(logDir, "WatermarkRemover.log"), false);
                Feedback.AddLogFile(System.IO.Path.Combine(logDir, "WatermarkRemover.log.1"), false);
                Feedback.AddLogFile(System.IO.Path.Combine(logDir, "WatermarkRemover.log.2"), false);
                Feedback.AddLogFile(System.IO.Path.Combine(logDir, "Delogo.log"), false);
                Feedback.AddLogFile(Config.CommUtilitiesLogFile, false);

                var dir = new System.IO.DirectoryInfo(logDir);
                foreach (var file in dir.GetFiles(@"*.dmp"))
                {
                    Feedback.AddLogFile(file.FullName, false);
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat(@"Error in feedback adding log, {0}.", ex.Message);
            }

            Feedback.SubmitFeedback();
        }

        #endregion

        private void tlsSave_Click(object sender, EventArgs e)
        {
            SaveFile();
        }

        /// <summary>
        ///  保存文件
        /// </summary>
        private void SaveFile()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            if (!Account.IsActived && GetFileSize(file) > 1)
            {
                TrialHelper.WarnTrial(true);
                return;
            }

            CadImageShowCtrl cadImageShow = null;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                using (var fileDlg = new SaveFileDialog() { Title = LangEx.Get("Save") })
                {


                    fileDlg.Filter = "AutoCAD 2000 DXF(*.dxf)|*.dxf";
                    fileDlg.AddExtension = true;
                    fileDlg.FilterIndex = 1;
                    fileDlg.InitialDirectory = AppConfig.SaveDir;
                    fileDlg.RestoreDirectory = true;

                    if (fileDlg.ShowDialog() == DialogResult.OK)
                    {
                        string name = fileDlg.FileName;

                        if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
                        {
                            if (cadImageShow.CadImage != null)
                                cadImageShow.SaveAsDxf(name);
                        }
                    }
                }
            }




        }

        private void tlsSaveAs_Click(object sender, EventArgs e)
        {
            SaveAsFile();
        }

        /// <summary>
        ///  另存为
        /// </summary>
        private void SaveAsFile()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            if (!Account.IsActived && GetFileSize(file) > 1)
            {
                TrialHelper.WarnTrial(true);
                return;
            }

            using (var fileDlg = new SaveFileDialog())
            {
                fileDlg.Title = LangEx.Get("SaveAs");
                fileDlg.Filter = "AutoCAD 2000 DXF(*.dxf)| *.dxf|HPGL / 2(*.plt, *.hgl, *.hg, *.hpg, *.plo, *.hp, *.hp1, *.hp2, *.hpgl, *.hpgl2, *.hpp, *.gl, *.gl2, *.prn, *.spl, *.rtl, *.pcl)| *.plt; *.hgl; *.hg; *.hpg; *.plo; *.hp; *.hp1; *.hp2; *.hpgl; *.hpgl2; *.hpp; *.gl; *.gl2; *.prn; *.spl; *.rtl; *.pcl|Adobe Acrobat Document(*.pdf) | *.pdf |Computer Graphics Metafile(*.cgm) | *.cgm | Bitmap(*.bmp) | *.bmp | JPEG(*.jpg) | *.jpg | TIFF(*.tiff) | *.tiff | GIF(*.gif) | *.gif | PNG(*.png) | *.png | Enhanced Metafile Format(*.emf) | *.emf | Windows Metafile(*.wmf) | *.wmf";
                fileDlg.AddExtension = true;
                fileDlg.FilterIndex = 1;
                fileDlg.InitialDirectory = AppConfig.SaveDir;
                fileDlg.RestoreDirectory = true;

                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    string name = fileDlg.FileName;
                    CadImageShowCtrl cadImageShow = null;
                    if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
                    {
                        if (cadImageShow.CadImage != null)
                            cadImageShow.SaveFile(name);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a file's size in MiB as a float, or 0 when the path does not exist. Example:
        /// 3,145,728 bytes / 1024 / 1024 = 3.0, and 1,572,864 bytes gives 1.5, which is over the
        /// save limit of 1.
        /// </summary>
        public static float GetFileSize(string sFullName)
        {
            float lSize = 0;
            if (System.IO.File.Exists(sFullName))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(sFullName);

                lSize = fileInfo.Length;

            }
            lSize = lSize / 1024 / 1024;
            return lSize;
        }



        /// <summary>
        /// Receives keys before child controls because KeyPreview is true. With Control held: O
        /// open, S save, Shift+S save as, N new, V paste, X cut, C copy, Z undo, P print, Y redo.
        /// The bare keys (F1, C, L, Delete, T, Escape) fire whenever Control is not held, even with
        /// Shift or Alt.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.O)
                {
                    InterAddCADFiles();
                }
                else if (e.Shift == false && e.KeyCode == Keys.S)
                {
                    SaveFile();
                }
                else if (e.Shift == true && e.KeyCode == Keys.S)
                {
                    SaveAsFile();
                }
                else if (e.KeyCode == Keys.N)
                {
                    NewCad();
                }
                else if (e.KeyCode == Keys.V)
                {
                    PasteCAD();
                }
                else if (e.KeyCode == Keys.X)
                {
                    CutCAD();
                }
                else if (e.KeyCode == Keys.C)
                {
                    CopyCAD();
                }else if (e.KeyCode == Keys.Z)
                {
                    Undo();
                }else if (e.KeyCode == Keys.P)
                {
                    PrintPage();
                }
                else if (e.KeyCode == Keys.Y)
                {
                    Redo();
                }


            }
            else 
            {
                if (e.KeyCode == Keys.F1)
                {
                    HelpShow();
                }else if (e.KeyCode == Keys.C)
                {
                    AddCircleEntity();
                }else if (e.KeyCode == Keys.L)
                {
                    AddLineEntity();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    DeleteEntity();
                }else if (e.KeyCode == Keys.T)
                {
                    AddText();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    // Escape is mapped to the same Undo as Ctrl+Z.
                    Undo();
                }
            }

        }
        /// <summary>
        /// Shared by the cut button and Ctrl+X; works only when the selected drawing has a loaded
        /// image.
        /// </summary>
        private void CutCAD()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.CutCADOper();
            }
        }

        /// <summary>
        /// Reached only from Ctrl+C; copies from the selected drawing when its image is loaded.
        /// </summary>
        private void CopyCAD()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow))
            {
                if (cadImageShow.CadImage != null)
                    cadImageShow.CopyCAD();
            }
        }

        /// <summary>
        /// Clears markers and selection on the target image before pasting, so leftover selections
        /// do not mix with the pasted entities.
        /// </summary>
        private void PasteCAD()
        {
            if (tabControl == null || tabControl.TabCount == 0 || tabControl.SelectedTab == null)
                return;
            string file = tabControl.SelectedTab.ToolTipText;
            CadImageShowCtrl cadImageShow = null;
            if (cadImageShowCtrls.TryGetValue(file, out cadImageShow) && cadImageShow.CadImage != null)
            {
                cadImageShow.CadImage.ClearMarkers();
                cadImageShow.CadImage.ClearSelection();
                cadImageShow.PasteCADOper();
            }
        }


        #region 新建CAD

        private void tblItemAdd_Click(object sender, EventArgs e)
        {
            NewCad();
        }


        /// <summary>
        /// Creates a blank drawing keyed "Temp" plus the counter: the first call gives "Temp1", the
        /// next "Temp2". It follows the same registration order as CadImageShowCtrlAdd, then calls
        /// NewCADImage once the control is on its tab. The generated name is not added to the
        /// recent-files list.
        /// </summary>
        private void NewCad()
        {
            newTempCount += 1;
            string fileName = "Temp" + newTempCount;
            TabPageShow = true;
            cadFiles.Add(fileName);
            CadImageShowCtrl cadImageShow = new CadImageShowCtrl()
            {
                FilePath = fileName,
                Dock = DockStyle.Fill
            };
            cadImageShow.AnnVisiableChanged += OnAnnVisiableChanged;

            cadImageShowCtrls.Add(fileName, cadImageShow);
            AddTabTage(fileName, cadImageShow);

            cadImageShow.NewCADImage();

        }

        #endregion

        #region 跳转至购买页面
        /// <summary>
        /// Opens the purchase page through FileManager.OpenWebUrl.
        /// </summary>
        private void viewBtnBuy_Click(object sender, EventArgs e)
        {
            FileManager.OpenWebUrl(Urls.Purchase);
        }

        #endregion

        #endregion

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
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
        private ViewButtonBuy viewBtnBuy;

        /// <summary>
        /// Disposing the components container also disposes the context menus and tab control
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the toolbar panel docks to the top under a 41 px form padding,
        /// KeyPreview is on for MainForm_KeyDown, and scaling follows DPI. Locations given to the
        /// buttons, start view and tab control are starting values only; UpdateLayout replaces them
        /// and sets the docking for the start view and tabs at runtime.
        /// </summary>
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
            this.viewBtnBuy = new ViewButtonBuy();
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
            this.pnlTools.SuspendLayout();
            this.ctsInstall.SuspendLayout();
            this.ctsOpenFile.SuspendLayout();
            this.ctsSave.SuspendLayout();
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
            this.pnlTools.Controls.Add(this.viewBtnBuy);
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
            // 
            // viewBtnBuy
            // 
            this.viewBtnBuy.ImageNormal = null;
            this.viewBtnBuy.Location = new System.Drawing.Point(1258, 12);
            this.viewBtnBuy.Name = "viewBtnBuy";
            this.viewBtnBuy.Size = new System.Drawing.Size(30, 40);
            this.viewBtnBuy.TabIndex = 23;
            this.viewBtnBuy.Title = "";
            this.viewBtnBuy.Click += new System.EventHandler(this.viewBtnBuy_Click);
            // 
            // viewBtnAccount
            // 
            this.viewBtnAccount.ImageDown = null;
            this.viewBtnAccount.ImageHover = null;
            this.viewBtnAccount.ImageNormal = null;
            this.viewBtnAccount.Location = new System.Drawing.Point(1330, 12);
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
            this.viewBtnInstall.Location = new System.Drawing.Point(1294, 12);
            this.viewBtnInstall.Name = "viewBtnInstall";
            this.viewBtnInstall.Size = new System.Drawing.Size(30, 40);
            this.viewBtnInstall.TabIndex = 21;
            this.viewBtnInstall.Title = "";
            this.viewBtnInstall.Click += new System.EventHandler(this.viewBtnInstall_Click);
            // 
            // ctsInstall
            // 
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
            this.tsHelp.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.tsHelp.ShowShortcutKeys = false;
            this.tsHelp.Size = new System.Drawing.Size(137, 22);
            this.tsHelp.Text = "tsHelp";
            this.tsHelp.Click += new System.EventHandler(this.tsHelp_Click);
            // 
            // tsLanguage
            // 
            this.tsLanguage.Name = "tsLanguage";
            this.tsLanguage.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.tsLanguage.ShowShortcutKeys = false;
            this.tsLanguage.Size = new System.Drawing.Size(137, 22);
            this.tsLanguage.Text = "tsLanguage";
            // 
            // tsTeach
            // 
            this.tsTeach.Name = "tsTeach";
            this.tsTeach.Size = new System.Drawing.Size(137, 22);
            this.tsTeach.Text = "tsTeach";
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
            this.viewBtnSetAnn.Location = new System.Drawing.Point(848, 12);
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
            this.viewBtnShowAnn.Location = new System.Drawing.Point(751, 12);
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
            this.viewBtnPrint.Location = new System.Drawing.Point(1130, 12);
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
            this.viewBtnRotate.Location = new System.Drawing.Point(1052, 12);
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
            this.viewBtnCutCAD.Location = new System.Drawing.Point(973, 12);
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
            this.viewBtnDrawCircle.Location = new System.Drawing.Point(706, 12);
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
            this.viewBtnDrawPoloy.Location = new System.Drawing.Point(634, 12);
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
            this.viewBtnDelete.Location = new System.Drawing.Point(497, 12);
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
            this.viewBtnFindText.Location = new System.Drawing.Point(372, 12);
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
            this.viewBtnText.Location = new System.Drawing.Point(336, 12);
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
            this.viewBtnMeasure.Location = new System.Drawing.Point(255, 12);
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
            this.viewBtnRedo.Location = new System.Drawing.Point(209, 12);
            this.viewBtnRedo.Name = "viewBtnRedo";
            this.viewBtnRedo.Size = new System.Drawing.Size(30, 40);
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
            this.viewBtnUndo.Location = new System.Drawing.Point(171, 12);
            this.viewBtnUndo.Name = "viewBtnUndo";
            this.viewBtnUndo.Size = new System.Drawing.Size(30, 40);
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
            this.viewBtnOpenLayer.Location = new System.Drawing.Point(93, 12);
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
            this.viewBtnSaveFile.Location = new System.Drawing.Point(48, 12);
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
            this.viewBtnOpenFile.Location = new System.Drawing.Point(3, 12);
            this.viewBtnOpenFile.Name = "viewBtnOpenFile";
            this.viewBtnOpenFile.Size = new System.Drawing.Size(30, 40);
            this.viewBtnOpenFile.TabIndex = 3;
            this.viewBtnOpenFile.Title = "";
            this.viewBtnOpenFile.Click += new System.EventHandler(this.viewBtnOpenFile_Click);
            // 
            // ctsOpenFile
            // 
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
            this.tblItemAdd.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.tblItemAdd.Size = new System.Drawing.Size(196, 22);
            this.tblItemAdd.Text = "tblItemAdd";
            this.tblItemAdd.Click += new System.EventHandler(this.tblItemAdd_Click);
            // 
            // tblItemOpenCAD
            // 
            this.tblItemOpenCAD.Name = "tblItemOpenCAD";
            this.tblItemOpenCAD.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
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
            this.guideView1.CadHisList = (System.Collections.Specialized.StringCollection)resources.GetObject("guideView1.CadHisList");
            this.guideView1.Location = new System.Drawing.Point(0, 110);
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
            // 
            // ctsSave
            // 
            this.ctsSave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlsSave,
            this.tlsSaveAs});
            this.ctsSave.Name = "ctsSave";
            this.ctsSave.Size = new System.Drawing.Size(209, 70);
            // 
            // tlsSave
            // 
            this.tlsSave.Name = "tlsSave";
            this.tlsSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.tlsSave.Size = new System.Drawing.Size(208, 22);
            this.tlsSave.Text = "tlsSave";
            this.tlsSave.Click += new System.EventHandler(this.tlsSave_Click);
            // 
            // tlsSaveAs
            // 
            this.tlsSaveAs.Name = "tlsSaveAs";
            this.tlsSaveAs.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            this.tlsSaveAs.Size = new System.Drawing.Size(208, 22);
            this.tlsSaveAs.Text = "tlsSaveAs";
            this.tlsSaveAs.Click += new System.EventHandler(this.tlsSaveAs_Click);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(1386, 748);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pnlTools);
            this.Controls.Add(this.guideView1);
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(0, 41, 0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZenviTorCAD";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.pnlTools.ResumeLayout(false);
            this.pnlTools.PerformLayout();
            this.ctsInstall.ResumeLayout(false);
            this.ctsOpenFile.ResumeLayout(false);
            this.ctsSave.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
