/*
 * Builds a single shared measurement-tool menu form with seven buttons, each of which picks an
 * annotation type. A click stores the choice in AnnOper, raises MeasureOperChanged with the form
 * as sender, and hides the form, so subscribers read AnnOper from the sender. Five of the buttons
 * only act when Account.IsActived is true; otherwise they hide the form and call
 * TrialHelper.WarnTrial instead. Button titles follow LanguageHelper.LanguageChanged, and button
 * images follow Account.PassportActivatedStatusChanged. Both handlers are wired once in the
 * private constructor, so the first Instance access must happen after those static helpers are
 * usable.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Zenvitor.CAD
{
	public class MeasureFormChild : MeasureForm
	{
        #region 获取单例
        /// <summary>
        /// Lazily created shared instance; the constructor is private, so Instance is the only way
        /// to obtain the form.
        /// </summary>
        private static MeasureFormChild instance = null;
		/// <summary>
		/// Lock object that serialises the first creation of instance across threads.
		/// </summary>
		private static System.Object mutex = new System.Object();
		public static MeasureFormChild Instance
		{
			get {
				// Double-checked creation: the outer test skips locking once the form exists, and
				// the inner test stops a second thread that waited on the lock from building
				// another form.
				if (null == instance) {
					lock (mutex) {
						if (null == instance) {
							instance = new MeasureFormChild();
						}
					}
				}
				return instance;
			}
		}
        /// <summary>
        /// Last annotation type chosen from this menu; it starts as None and is only changed by the
        /// button handlers below.
        /// </summary>
        private Enums.AnnotationOperEnum annOper = Enums.AnnotationOperEnum.None;//记录标注操作类型
		public Enums.AnnotationOperEnum AnnOper
		{
			get { return annOper; }
			set
			{
				// Assigning the same value is a no-op; the setter raises nothing, so the click
				// handlers raise MeasureOperChanged themselves.
				if (annOper != value)
				{
					annOper = value;
				}
			}
		}
        #endregion

        public delegate void MeasureFormHandler(MeasureFormChild sender);
        /// <summary>
        /// Starts with an empty delegate so the click handlers can invoke it without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event MeasureFormHandler MeasureOperChanged = delegate { };
        public delegate void MeasureFormHideHandler();
        /// <summary>
        /// Also starts with an empty delegate, so invoking it with no subscribers does not throw.
        /// </summary>
        public event MeasureFormHideHandler MeasureOperHideChanged = delegate { };

        /// <summary>
        /// InitializeComponent must run first because LoadVisualStyles and OnLanguageChanged write
        /// to the buttons it creates.
        /// </summary>
        private MeasureFormChild()
		{
			InitializeComponent();
			Icon = ResMgr.Table.AppIcon;
			LoadVisualStyles();

            // Called once directly so titles are filled before any language change happens; the
            // designer leaves every Title empty.
            OnLanguageChanged();
            // Subscribes to a static event; since the form is a singleton, this handler is added
            // once and keeps the form reachable.
            LanguageHelper.LanguageChanged += OnLanguageChanged;

            // When activation status changes, the five gated buttons get the image set that
            // matches the new status.
            Account.PassportActivatedStatusChanged += delegate
            {
                UpdateOrderShow();
            };
        }

        /// <summary>
        /// 更新显示
        /// </summary>
        void UpdateOrderShow()
        {

            // When not activated, the normal, down and hover slots all receive the same image, so
            // those buttons show no press or hover change; when activated, each slot gets its own
            // image.
            if (!Account.IsActived)
            {
                polyBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)),
                                    SvgImageHelper.GetImage(Properties.Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)), 
                                    SvgImageHelper.GetImage(Properties.Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)),
                                    SvgImageHelper.GetImage(Properties.Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)), 
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)),
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)), 
                                    SvgImageHelper.GetImage(Properties.Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)),
                                    SvgImageHelper.GetImage(Properties.Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)),
                                    SvgImageHelper.GetImage(Properties.Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)),
                                    SvgImageHelper.GetImage(Properties.Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)));
            }
            else
            {
                polyBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.polygonNormal, DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonDown, DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonHover, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.areaNormal, DpiHelper.GetScaledSize(13, 15)), 
                                    SvgImageHelper.GetImage(Properties.Resources.areaDown, DpiHelper.GetScaledSize(13, 15)), 
                                    SvgImageHelper.GetImage(Properties.Resources.areaHover, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.arcLengthNormal, DpiHelper.GetScaledSize(12, 10)), 
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthDown, DpiHelper.GetScaledSize(12, 10)), 
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthHover, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.angleNormal, DpiHelper.GetScaledSize(21, 25)), 
                                    SvgImageHelper.GetImage(Properties.Resources.angleDown, DpiHelper.GetScaledSize(21, 25)), 
                                    SvgImageHelper.GetImage(Properties.Resources.angleHover, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.radiusNormal, DpiHelper.GetScaledSize(20, 20)), 
                                    SvgImageHelper.GetImage(Properties.Resources.radiusDown, DpiHelper.GetScaledSize(20, 20)), 
                                    SvgImageHelper.GetImage(Properties.Resources.radiusHover, DpiHelper.GetScaledSize(20, 20)));
            }
        }

        public bool finishLoad = false;
		/// <summary>
		/// Reads every visible caption from LangEx by key, so rerunning it after a language switch
		/// relabels the whole menu.
		/// </summary>
		private void OnLanguageChanged()
		{
			TitleText = LangEx.Get("Measure");
			alignBtn.Title = LangEx.Get("Align");
			linearBtn.Title = LangEx.Get("Linear");
			polyBtn.Title = LangEx.Get("MultiSegmentLength");
			areaBtn.Title = LangEx.Get("Area");
			arcLengthBtn.Title = LangEx.Get("ArcLength");
			angleBtn.Title = LangEx.Get("Angle");
			rediusBtn.Title = LangEx.Get("Radius");
		}
		/// <summary>
		/// Sets each button's ImageSize from DPI-scaled sizes before images are loaded. The two
		/// ungated buttons always get separate normal, down and hover images. The five gated
		/// buttons get the same status-dependent images as UpdateOrderShow.
		/// </summary>
		private void LoadVisualStyles()
		{
            //对齐标注
            alignBtn.ImageSize = DpiHelper.GetScaledSize(21, 25);                     
            alignBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.alignNormal, DpiHelper.GetScaledSize(21, 25)), 
                                SvgImageHelper.GetImage(Properties.Resources.alignDown, DpiHelper.GetScaledSize(21, 25)), 
                                SvgImageHelper.GetImage(Properties.Resources.alignHover, DpiHelper.GetScaledSize(21, 25)));


            //线性标注
            linearBtn.ImageSize = DpiHelper.GetScaledSize(22, 17);
            linearBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.linearNormal, DpiHelper.GetScaledSize(22, 17)),
                                 SvgImageHelper.GetImage(Properties.Resources.linearDown, DpiHelper.GetScaledSize(22, 17)),
                                 SvgImageHelper.GetImage(Properties.Resources.linearHover, DpiHelper.GetScaledSize(22, 17)));


            //多段线标注
            polyBtn.ImageSize = DpiHelper.GetScaledSize(20, 14);

            //面积标注
            areaBtn.ImageSize = DpiHelper.GetScaledSize(13, 15);

            //弧长
            arcLengthBtn.ImageSize = DpiHelper.GetScaledSize(12, 10);

            //角度
            angleBtn.ImageSize = DpiHelper.GetScaledSize(20, 16);

            //半径
            rediusBtn.ImageSize = DpiHelper.GetScaledSize(20, 20);

            // Chooses images from activation status at construction time; later status changes are
            // handled by UpdateOrderShow.
            if (!Account.IsActived)
            {
                polyBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonNormalUnLogo,DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)), 
                                    SvgImageHelper.GetImage(Properties.Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)), 
                                    SvgImageHelper.GetImage(Properties.Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)),
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)), 
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)),
                                    SvgImageHelper.GetImage(Properties.Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)), 
                                    SvgImageHelper.GetImage(Properties.Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)), 
                                    SvgImageHelper.GetImage(Properties.Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)), 
                                    SvgImageHelper.GetImage(Properties.Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)));
            }
            else
            {
                polyBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.polygonNormal, DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonDown, DpiHelper.GetScaledSize(20, 14)), 
                                    SvgImageHelper.GetImage(Properties.Resources.polygonHover, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.areaNormal, DpiHelper.GetScaledSize(13, 15)),
                                    SvgImageHelper.GetImage(Properties.Resources.areaDown, DpiHelper.GetScaledSize(13, 15)),
                                    SvgImageHelper.GetImage(Properties.Resources.areaHover, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.arcLengthNormal, DpiHelper.GetScaledSize(12, 10)),
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthDown, DpiHelper.GetScaledSize(12, 10)), 
                                        SvgImageHelper.GetImage(Properties.Resources.arcLengthHover, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.angleNormal, DpiHelper.GetScaledSize(21, 25)), 
                                    SvgImageHelper.GetImage(Properties.Resources.angleDown, DpiHelper.GetScaledSize(21, 25)), 
                                    SvgImageHelper.GetImage(Properties.Resources.angleHover, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(SvgImageHelper.GetImage(Properties.Resources.radiusNormal, DpiHelper.GetScaledSize(20, 20)), 
                                    SvgImageHelper.GetImage(Properties.Resources.radiusDown, DpiHelper.GetScaledSize(20, 20)), 
                                    SvgImageHelper.GetImage(Properties.Resources.radiusHover, DpiHelper.GetScaledSize(20, 20)));
            }
        }
		/// <summary>
		/// Align and linear are not gated by activation: they always store the choice, notify and
		/// hide.
		/// </summary>
		private void alignBtn_Click(object sender, EventArgs e)
		{
			// AnnOper is set before the event is raised because subscribers receive this form and
			// read the choice from it.
			AnnOper = Enums.AnnotationOperEnum.AddAlignAnnotation;
			MeasureOperChanged(this);
			// Hiding after the event means subscribers run while the form is still visible.
			this.Hide();
		}
		private void linearBtn_Click(object sender, EventArgs e)
		{
			AnnOper = Enums.AnnotationOperEnum.AddLinearAnnotation;
			MeasureOperChanged(this);
			this.Hide();
		}
		/// <summary>
		/// Gated handler: when activated, it follows the same store, notify and hide order as the
		/// ungated buttons.
		/// </summary>
		private void polyBtn_Click(object sender, EventArgs e)
		{
            if (Account.IsActived)
            {
                AnnOper = Enums.AnnotationOperEnum.AddPolyAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                // When not activated, the form hides before the warning is shown, AnnOper keeps
                // its previous value, and MeasureOperChanged is not raised.
                this.Hide();
                TrialHelper.WarnTrial(true);
            }
		}
		/// <summary>
		/// Same gating as polyBtn_Click; only the stored annotation type differs.
		/// </summary>
		private void areaBtn_Click(object sender, EventArgs e)
		{
            if (Account.IsActived)
            {
                AnnOper = Enums.AnnotationOperEnum.AddAreaAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                this.Hide();
                TrialHelper.WarnTrial(true);
            }
		}
		/// <summary>
		/// Same gating as polyBtn_Click; stores the radius annotation type.
		/// </summary>
		private void rediusBtn_Click(object sender, EventArgs e)
		{
            if (Account.IsActived)
            {
                AnnOper = Enums.AnnotationOperEnum.AddRadiusAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                this.Hide();
                TrialHelper.WarnTrial(true);
            }
		}
		/// <summary>
		/// Same gating as polyBtn_Click; stores the arc annotation type.
		/// </summary>
		private void arcLengthBtn_Click(object sender, EventArgs e)
		{
            if (Account.IsActived)
            {
                AnnOper = Enums.AnnotationOperEnum.AddArcAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                this.Hide();
                TrialHelper.WarnTrial(true);
            }
		}
		/// <summary>
		/// Same gating as polyBtn_Click; stores the angle annotation type.
		/// </summary>
		private void angleBtn_Click(object sender, EventArgs e)
		{
            if (Account.IsActived)
            {
                AnnOper = Enums.AnnotationOperEnum.AddAngleAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                this.Hide();
                TrialHelper.WarnTrial(true);
            }
		}



        #region Windows 窗体设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it is non-null; base.Dispose runs in every case so
            // the form itself is released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体布局
        private System.ComponentModel.IContainer components;
		private MeasureButton alignBtn;
		private MeasureButton linearBtn;
		/// <summary>
		/// The five MeasureButtonVip fields are the buttons whose clicks and images depend on
		/// Account.IsActived.
		/// </summary>
		private MeasureButtonVip polyBtn;
		private MeasureButtonVip areaBtn;
		private MeasureButtonVip rediusBtn;
		private MeasureButtonVip arcLengthBtn;
		private MeasureButtonVip angleBtn;

		/// <summary>
		/// Creates the buttons, docks them and adds them to the form inside a
		/// SuspendLayout/ResumeLayout pair so layout is computed once.
		/// </summary>
		private void InitializeComponent()
		{
			this.alignBtn = new MeasureButton();
			this.linearBtn = new MeasureButton();
			this.polyBtn = new MeasureButtonVip();
			this.areaBtn = new MeasureButtonVip();
			this.rediusBtn = new MeasureButtonVip();
			this.arcLengthBtn = new MeasureButtonVip();
			this.angleBtn = new MeasureButtonVip();
			this.SuspendLayout();

			this.alignBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.alignBtn.Dock = System.Windows.Forms.DockStyle.Top;
			this.alignBtn.ImageDown = null;
			this.alignBtn.ImageHover = null;
			this.alignBtn.ImageNormal = null;
			this.alignBtn.Location = new System.Drawing.Point(0, 41);
			this.alignBtn.Name = "alignBtn";
			this.alignBtn.Size = new System.Drawing.Size(121, 41);
			this.alignBtn.TabIndex = 0;
			this.alignBtn.Title = "";
			this.alignBtn.Click += new System.EventHandler(this.alignBtn_Click);

			this.linearBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.linearBtn.Dock = System.Windows.Forms.DockStyle.Top;
			this.linearBtn.ImageDown = null;
			this.linearBtn.ImageHover = null;
			this.linearBtn.ImageNormal = null;
			this.linearBtn.Location = new System.Drawing.Point(0, 82);
			this.linearBtn.Name = "linearBtn";
			this.linearBtn.Size = new System.Drawing.Size(121, 41);
			this.linearBtn.TabIndex = 1;
			this.linearBtn.Title = "";
			this.linearBtn.Click += new System.EventHandler(this.linearBtn_Click);

			this.polyBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.polyBtn.Dock = System.Windows.Forms.DockStyle.Top;
			this.polyBtn.ImageDown = null;
			this.polyBtn.ImageHover = null;
			this.polyBtn.ImageNormal = null;
			this.polyBtn.Location = new System.Drawing.Point(0, 123);
			this.polyBtn.Name = "polyBtn";
			this.polyBtn.Size = new System.Drawing.Size(121, 41);
			this.polyBtn.TabIndex = 2;
			this.polyBtn.Title = "";
			this.polyBtn.Click += new System.EventHandler(this.polyBtn_Click);


			this.areaBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.areaBtn.Dock = System.Windows.Forms.DockStyle.Top;
			this.areaBtn.ImageDown = null;
			this.areaBtn.ImageHover = null;
			this.areaBtn.ImageNormal = null;
			this.areaBtn.Location = new System.Drawing.Point(0, 164);
			this.areaBtn.Name = "areaBtn";
			this.areaBtn.Size = new System.Drawing.Size(121, 41);
			this.areaBtn.TabIndex = 3;
			this.areaBtn.Title = "";
			this.areaBtn.Click += new System.EventHandler(this.areaBtn_Click);

			this.rediusBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.rediusBtn.Dock = System.Windows.Forms.DockStyle.Top;
			this.rediusBtn.ImageDown = null;
			this.rediusBtn.ImageHover = null;
			this.rediusBtn.ImageNormal = null;
			this.rediusBtn.Location = new System.Drawing.Point(0, 205);
			this.rediusBtn.Name = "rediusBtn";
			this.rediusBtn.Size = new System.Drawing.Size(121, 41);
			this.rediusBtn.TabIndex = 4;
			this.rediusBtn.Title = "";
			this.rediusBtn.Click += new System.EventHandler(this.rediusBtn_Click);

			this.arcLengthBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.arcLengthBtn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.arcLengthBtn.ImageDown = null;
			this.arcLengthBtn.ImageHover = null;
			this.arcLengthBtn.ImageNormal = null;
			this.arcLengthBtn.Location = new System.Drawing.Point(0, 246);
			this.arcLengthBtn.Name = "arcLengthBtn";
			this.arcLengthBtn.Size = new System.Drawing.Size(121, 44);
			this.arcLengthBtn.TabIndex = 5;
			this.arcLengthBtn.Title = "";
			this.arcLengthBtn.Click += new System.EventHandler(this.arcLengthBtn_Click);

			this.angleBtn.BackColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.angleBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.angleBtn.ImageDown = null;
			this.angleBtn.ImageHover = null;
			this.angleBtn.ImageNormal = null;
			this.angleBtn.Location = new System.Drawing.Point(0, 290);
			this.angleBtn.Name = "angleBtn";
			this.angleBtn.Size = new System.Drawing.Size(121, 40);
			this.angleBtn.TabIndex = 6;
			this.angleBtn.Title = "";
			this.angleBtn.Click += new System.EventHandler(this.angleBtn_Click);

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(121, 330);
			this.Controls.Add(this.arcLengthBtn);		
			this.Controls.Add(this.angleBtn);
			this.Controls.Add(this.rediusBtn);
			this.Controls.Add(this.areaBtn);
			this.Controls.Add(this.polyBtn);
			this.Controls.Add(this.linearBtn);
			this.Controls.Add(this.alignBtn);			
			this.Name = "MeasureFormChild";
            this.Padding = new System.Windows.Forms.Padding(0, 41, 0, 0);
			this.Text = "MeasureFormChild";
			this.ResumeLayout(false);
		}
        #endregion
        #endregion
    }
}
