/*
 * Searches the text of a CAD drawing for the string typed into the find box and outlines each hit
 * with a red rectangle. The caller must set CadImage and CadPictBox before a search, because
 * findText and btnFinish_Click use them directly. Both the find box's button and the find-next
 * button run findText. findText removes the last markers, walks every entity through
 * ReadCADEntities and collects matches in the image's selection. MarkSelectedEntities then adds
 * one marker per selected entity, and the picture box is refreshed. IsFind reports the outcome
 * through the IsFindText event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CADImport;
using CADImport.FaceModule;

namespace Zenvitor.CAD
{
    public partial class TextFindForm : HintForm
    {
        /// <summary>
        /// 状态标志位。用于提示用户文字信息未找到，查找是否已完成
        /// </summary>
        /// <param name="sender">发出事件通知的对象。</param>
        /// <param name="isFind">是否找到文字。</param>
        public delegate void IsFindTextEventHandler(TextFindForm sender, bool isFind);

        /// <summary>
        /// Separator line drawn in OnPaint between the find box and the buttons.
        /// </summary>
        private static readonly Pen linePen = new Pen(Color.FromArgb(83, 83, 83));

        /// <summary>
        /// Made fresh for each search; ReadCADEntities reads its insert and matrix to tell whether
        /// a text belongs to a multiline text or another block.
        /// </summary>
        private CADIterate cadParams;
        private ulong handle;
        /// <summary>
        /// Handle of the CADMText whose lines are being joined into mstr; a different handle starts
        /// a new string. Each search starts it again from 0.
        /// </summary>
        private ulong prevHandle;
        /// <summary>
        /// Text of the current multiline entity joined so far, its lines separated by single
        /// spaces.
        /// </summary>
        private string mstr;
        private bool findAll;
        private CADImage cadImage;
        private CADPictureBox cadPictBox;
        private bool isFind;
        private string filePath;
        /// <summary>
        /// Marker polylines added by the last search; the next search takes them out of the drawing.
        /// </summary>
        private List<CADEntity> Markers = new List<CADEntity>();

        /// <summary>
        /// Starts with an empty handler, so Invoke needs no null check even when nothing has
        /// subscribed.
        /// </summary>
        public event IsFindTextEventHandler IsFindText = (sender, isFind) => { };

        public CADImage CadImage
        {
            get { return cadImage; }
            set
            {
                if (cadImage != value)
                {
                    cadImage = value;
                }
            }
        }

        public CADPictureBox CadPictBox
        {
            get { return cadPictBox; }
            set
            {
                if (cadPictBox != value)
                {
                    cadPictBox = value;
                }
            }
        }

        /// <summary>
        /// Assigning the value it already holds raises nothing; the event fires only on a change.
        /// </summary>
        public bool IsFind
        {
            get { return isFind; }
            set
            {
                if (isFind != value)
                {
                    isFind = value;
                    IsFindText.Invoke(this, isFind);
                }
            }
        }

        public string FilePath
        {
            get { return filePath; }
            set
            {
                if (filePath != value)
                {
                    filePath = value;
                }
            }
        }

        /// <summary>
        /// OnLanguageChanged runs once for the initial texts before subscribing; the designer's
        /// Dispose unsubscribes, so a disposed form no longer receives language changes.
        /// </summary>
        public TextFindForm() //构造函数
        {
            InitializeComponent();
            this.Icon = ResMgr.Table.AppIcon;

            LoadVisualStyles();

            this.findTxtBox.FindButtonClick += new FindTextBox.FindButtonClickEventHandler(OnFindButtonClick);

            OnLanguageChanged();
            LanguageHelper.LanguageChanged += OnLanguageChanged;
        }

        private void LoadVisualStyles() //加载窗体控件
        {
            UpdateLayout();
            //窗体尺寸变化时重新布局
            this.SizeChanged += (c, e) => 
            {
                this.UpdateLayout();
            };
        }
        private void UpdateLayout() //强制更新窗体
        {
            // Centers the find box 56 scaled pixels from the top and centers each button in one
            // half of the form, 70 scaled pixels below the box. With width 480 and 82-pixel
            // buttons, the left edges are 79 and 319.
            this.findTxtBox.Location = new Point(
                    (this.Width - this.findTxtBox.Width) / 2,
                    DpiHelper.GetScaledValue(56, ScaleXY.Y));

            this.btnFindNext.Location = new Point(
                (this.Width / 2 - this.btnFindNext.Width) / 2,
                this.findTxtBox.Bottom + DpiHelper.GetScaledValue(70, ScaleXY.Y));
            this.btnFinish.Location = new Point(
                this.Width / 2 + (this.Width / 2 - this.btnFinish.Width) / 2,
                this.findTxtBox.Bottom + DpiHelper.GetScaledValue(70, ScaleXY.Y));
            this.Refresh(); //重绘控件
        }
        
        protected override void OnPaint(PaintEventArgs e) //重载 绘制形状
        {
            base.OnPaint(e);
            // Drawn 49 scaled pixels below the find box, above the buttons at 70; the position is
            // recomputed on every paint, so the line follows UpdateLayout.
            e.Graphics.DrawLine(linePen, new Point(this.ClientRectangle.X, this.findTxtBox.Bottom + DpiHelper.GetScaledValue(49, ScaleXY.Y)),
                new Point(this.Width, this.findTxtBox.Bottom + DpiHelper.GetScaledValue(49, ScaleXY.Y)));
        }
        private void OnFindButtonClick(object sender, EventArgs e) //搜索按钮。点击响应事件
        {
            findAll = false;
            this.findText(); //查找文字
        }
        private void findText()
        {
            // A new search drops the last search's markers and matches.
            if (this.Markers != null && this.Markers.Count > 0)
            {//查找文字块替代标记清空
                // Markers leave the converter's entity list and the selection is cleared, so
                // matches do not pile up across searches.
                this.Markers.ForEach(m => this.cadImage.Converter.Entities.Remove(m));
                this.Markers.Clear();
                this.cadImage.ClearSelection();
            }
            this.prevHandle = 0;
            cadParams = new CADIterate();
            cadParams.matrix = CADMatrix.Identity; //条目矩阵赋值
            this.cadImage.Converter.AutoInsert = true; //图纸对象开启图块设计
            this.cadImage.Converter.Iterate(ReadCADEntities, null, cadParams); //遍历图纸项。ReadCADEntities读取图纸项
            // Markers and the repaint happen only when something matched; with no match, only
            // ReadCADEntities changes IsFind.
            if (cadImage.SelectEntitiesCount > 0)
            {
                MarkSelectedEntities();
                cadPictBox.Refresh(); //重绘预览图区域
            }
        }
        /// <summary>
        /// Callback for each entity of the walk; it adds matching entities to the selection and
        /// returns the current IsFind, which nothing in this method sets to true.
        /// </summary>
        private bool ReadCADEntities(CADEntity entity)
        {
            if (entity is CADText) //CAD文字块存在
            {
                // An empty search string matches every text, since string.Contains returns true
                // for it; a null Content makes Contains throw.
                string content = this.findTxtBox.Content;
                string text2Find = null;
                if (this.cadParams.insert != null) //图块参数
                {
                    if (this.cadParams.insert is CADMText) //多行文本
                    {
                        handle = this.cadParams.insert.Handle;
                        // Lines sharing a handle are joined, so the lines "Hello" and "World" give
                        // "Hello World" and a phrase split across lines still matches.
                        if (this.prevHandle == handle) //ulong 数据值。多行文字
                        {
                            mstr += " " + (entity as CADText).Text;
                        }
                        else
                        {
                            mstr = (entity as CADText).Text;
                            this.prevHandle = handle;
                        }
                        text2Find = mstr;
                    }
                    else 
                    {
                        // Text inside another block: its point is moved by the iteration matrix
                        // and passed to Attrib. When no attribute comes back, text2Find stays null
                        // and the text is not matched.
                        DPoint pt = this.cadParams.matrix.PtXMat(((CADCustomVertex)(entity as CADText)).Point); //矩阵转换
                        CADAttrib att = this.cadParams.insert.Attrib(text2Find, ref pt);
                        if (att != null)
                        {
                            text2Find = (att as CADText).Text;
                        }
                    }
                }
                else
                {
                    text2Find = (entity as CADText).Text;
                }
                if (text2Find != null && text2Find.Contains(content))
                {
                    // A hit inside a multiline text selects the whole multiline entity rather than
                    // the single line.
                    if (this.cadParams.insert is CADMText)
                    {
                        entity = this.cadParams.insert;
                    }
                    this.cadImage.SelectedEntities.Add(entity);
                }
            }
            else 
            {
                // Any entity that is not text sets IsFind to false, which raises IsFindText if it
                // was true.
                this.IsFind = false;
            }
            return this.IsFind;
        }
        private void MarkSelectedEntities()
        {
            // The marker is registered with the converter and added to the current layout so it
            // draws with the drawing; it is kept in Markers so the next search can remove it.
            CADEntity marker;
            foreach (CADEntity entity in this.cadImage.SelectedEntities)
            {
                marker = CreateMarker(entity.Box);
                if (marker != null)
                {
                    marker.Loaded(this.cadImage.Converter);
                    this.cadImage.Converter.OnCreate(marker);
                    this.cadImage.CurrentLayout.AddEntity(marker);
                    this.Markers.Add(marker);
                }
                // Raises IsFindText only if IsFind was false before.
                this.IsFind = true;
            }
        }
        /// <summary>
        /// Closed red polyline through the four corners of box: TopLeft (0, 10) and BottomRight
        /// (20, 0) give (0, 10), (20, 10), (20, 0), (0, 0). It always returns a polyline.
        /// </summary>
        private CADEntity CreateMarker(DRect box)
        {//box 绘制模型线范围
            CADPolyLine polyLine = new CADPolyLine();
            polyLine.Color = Color.Red;
            polyLine.LineWeight = 0.2;
            polyLine.Closed = true;
            CADVertex adv_1 = new CADVertex();
            CADVertex adv_2 = new CADVertex();
            CADVertex adv_3 = new CADVertex();
            CADVertex adv_4 = new CADVertex();
            adv_1.Point = new DPoint(box.TopLeft);
            polyLine.Entities.Add(adv_1); //输出图纸顶点
            adv_2.Point = new DPoint(box.BottomRight.X, box.TopLeft.Y, box.TopLeft.Z);
            polyLine.Entities.Add(adv_2);
            adv_3.Point = new DPoint(box.BottomRight);
            polyLine.Entities.Add(adv_3);
            adv_4.Point = new DPoint(box.TopLeft.X, box.BottomRight.Y, box.BottomRight.Z);
            polyLine.Entities.Add(adv_4);
            return polyLine;
        }
        private void btnFinish_Click(object sender, EventArgs e) //完成按钮响应事件。关闭文字寻找框
        {
            // Markers and the selection stay in the drawing after the form closes; only the next
            // search removes them.
            this.Close();
            this.cadPictBox.Refresh();
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            findAll = true;
            findText();
        }

        void OnLanguageChanged()
        {
            TitleText = LangEx.Get("FindCharacter");
            btnFindNext.Text = LangEx.Get("FindNext");
            btnFinish.Text = LangEx.Get("Finish");
            UpdateLayout();
        }
    }
}
