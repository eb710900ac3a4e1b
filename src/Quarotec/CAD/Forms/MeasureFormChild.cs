/*
 * Provides one shared popup panel of measurement buttons. A click stores the chosen annotation
 * operation in AnnOper, raises MeasureOperChanged with the form itself so handlers can read
 * AnnOper, and then hides the panel. Five buttons (multi-segment length, area, arc length, angle,
 * radius) depend on Account.IsActived. While it is false, they show one locked image for every
 * state, and a click hides the panel and calls TrialHelper.WarnTrial instead of choosing an
 * operation. Images are set when the panel is built and set again on every activation status
 * change, and titles are reloaded on every language change.
 */
using Zenvitor.CAD;
using Zenvitor.CAD.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenvitor.CAD.Enums;

namespace Quarotec.CAD.Forms
{
    public class MeasureFormChild : MeasureForm
    {
        /// <summary>
        /// Subscribers receive the panel itself and read AnnOper from it to learn which operation
        /// was picked.
        /// </summary>
        public delegate void MeasureFormHandler(MeasureFormChild sender);
        /// <summary>
        /// Starts with a no-op handler, so the click handlers can raise the event directly even
        /// when nobody has subscribed.
        /// </summary>
        public event MeasureFormHandler MeasureOperChanged = sender => { };

        public delegate void MeasureFormHideHandler();
        public event MeasureFormHideHandler MeasureOperHideChanged = () => { };
        
        public bool finishLoad;

        /// <summary>
        /// Lock object that guards the lazy creation of the single instance.
        /// </summary>
        private static object mutex = new object();
        private static MeasureFormChild instance = null;

        /// <summary>
        /// Uses double-checked locking. The outer test skips the lock once the instance exists. The
        /// inner test makes sure that two threads which both passed the outer test create only one
        /// panel. The constructor is private, so this is the only way to get a panel.
        /// </summary>
        public static MeasureFormChild Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (mutex)
                    {
                        if (instance == null)
                            instance = new MeasureFormChild();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because LoadVisualStyles and OnLanguageChanged write
        /// to buttons that it creates. OnLanguageChanged is called once here to set the initial
        /// titles, and after that only through the subscription.
        /// </summary>
        private MeasureFormChild()
        {
            InitializeComponent();
            LoadVisualStyles();
            OnLanguageChanged();
            LanguageHelper.LanguageChanged += OnLanguageChanged;

            // Swaps the gated buttons between locked and normal images whenever activation
            // changes.
            Account.PassportActivatedStatusChanged += () =>
            {
                UpdateOrderShow();
            };
        }

        /// <summary>
        /// Applies the same choice as the gated half of LoadVisualStyles. When not activated, one
        /// locked resource is passed as the normal, down and hover image, so pressing or hovering
        /// shows no change. When activated, the three distinct images are used. Each image is
        /// scaled through DpiHelper from the same logical size the button gets there.
        /// </summary>
        private void UpdateOrderShow()
        {
            if (!Account.IsActived)
            {
                polyBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)),
                    SvgImageHelper.GetImage(Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)),
                    SvgImageHelper.GetImage(Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)));
            }
            else
            {
                polyBtn.SetImages(
                SvgImageHelper.GetImage(Resources.polygonNormal, DpiHelper.GetScaledSize(20, 14)),
                SvgImageHelper.GetImage(Resources.polygonDown, DpiHelper.GetScaledSize(20, 14)),
                SvgImageHelper.GetImage(Resources.polygonHover, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.areaNormal, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaDown, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaHover, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.arcLengthNormal, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthDown, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthHover, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.angleNormal, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleDown, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleHover, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.radiusNormal, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusDown, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusHover, DpiHelper.GetScaledSize(20, 20)));
            }
        }

        /// <summary>
        /// Looks up every title again by key, so switching language relabels the open panel.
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
        /// Align and linear are never gated and always get their full three-state images. The other
        /// five get their ImageSize here, and their images follow Account.IsActived as in
        /// UpdateOrderShow.
        /// </summary>
        private void LoadVisualStyles()
        {
            alignBtn.ImageSize = DpiHelper.GetScaledSize(21, 25);
            alignBtn.SetImages(
                SvgImageHelper.GetImage(Resources.alignNormal, DpiHelper.GetScaledSize(21, 25)),
                SvgImageHelper.GetImage(Resources.alignDown, DpiHelper.GetScaledSize(21, 25)),
                SvgImageHelper.GetImage(Resources.alignHover, DpiHelper.GetScaledSize(21, 25)));

            linearBtn.ImageSize = DpiHelper.GetScaledSize(22, 17);
            linearBtn.SetImages(
                SvgImageHelper.GetImage(Resources.linearNormal, DpiHelper.GetScaledSize(22, 17)),
                SvgImageHelper.GetImage(Resources.linearDown, DpiHelper.GetScaledSize(22, 17)),
                SvgImageHelper.GetImage(Resources.linearHover, DpiHelper.GetScaledSize(22, 17)));

            polyBtn.ImageSize = DpiHelper.GetScaledSize(20, 14);

            areaBtn.ImageSize = DpiHelper.GetScaledSize(13, 15);

            arcLengthBtn.ImageSize = DpiHelper.GetScaledSize(12, 10);

            angleBtn.ImageSize = DpiHelper.GetScaledSize(20, 16);

            rediusBtn.ImageSize = DpiHelper.GetScaledSize(20, 20);

            if (!Account.IsActived)
            {
                polyBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)),
                    SvgImageHelper.GetImage(Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)),
                    SvgImageHelper.GetImage(Resources.polygonNormalUnLogo, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaUnLogo, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthUnLogo, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleAngleUnLogo, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusUnLogo, DpiHelper.GetScaledSize(20, 20)));
            }
            else
            {
                polyBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.polygonNormal, DpiHelper.GetScaledSize(20, 14)),
                    SvgImageHelper.GetImage(Resources.polygonDown, DpiHelper.GetScaledSize(20, 14)),
                    SvgImageHelper.GetImage(Resources.polygonHover, DpiHelper.GetScaledSize(20, 14)));
                areaBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.areaNormal, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaDown, DpiHelper.GetScaledSize(13, 15)),
                    SvgImageHelper.GetImage(Resources.areaHover, DpiHelper.GetScaledSize(13, 15)));
                arcLengthBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.arcLengthNormal, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthDown, DpiHelper.GetScaledSize(12, 10)),
                    SvgImageHelper.GetImage(Resources.arcLengthHover, DpiHelper.GetScaledSize(12, 10)));
                angleBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.angleNormal, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleDown, DpiHelper.GetScaledSize(21, 25)),
                    SvgImageHelper.GetImage(Resources.angleHover, DpiHelper.GetScaledSize(21, 25)));
                rediusBtn.SetImages(
                    SvgImageHelper.GetImage(Resources.radiusNormal, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusDown, DpiHelper.GetScaledSize(20, 20)),
                    SvgImageHelper.GetImage(Resources.radiusHover, DpiHelper.GetScaledSize(20, 20)));
            }
        }

        /// <summary>
        /// Holds the last chosen operation and starts as None. A gated click made while not
        /// activated leaves the previous value in place.
        /// </summary>
        public AnnotationOperEnum AnnOper
        {
            get => annOper;
            set
            {
                if (annOper != value)
                {
                    annOper = value;
                }
            }
        }

        private AnnotationOperEnum annOper = AnnotationOperEnum.None;

        /// <summary>
        /// AnnOper is set before the event is raised, so a handler that reads sender.AnnOper sees
        /// the new choice.
        /// </summary>
        private void alignBtn_Click(object sender, EventArgs e)
        {
            AnnOper = AnnotationOperEnum.AddAlignAnnotation;
            MeasureOperChanged(this);
            this.Hide();
        }

        private void linearBtn_Click(object sender, EventArgs e)
        {
            AnnOper = AnnotationOperEnum.AddLinearAnnotation;
            MeasureOperChanged(this);
            this.Hide();
        }

        /// <summary>
        /// This gating pattern repeats for area, radius, arc length and angle. When not activated,
        /// no event is raised and AnnOper is unchanged. The panel is hidden before the trial
        /// warning appears.
        /// </summary>
        private void polyBtn_Click(object sender, EventArgs e)
        {
            if (Account.IsActived)
            {
                AnnOper = AnnotationOperEnum.AddPolyAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                Hide();
                TrialHelper.WarnTrial(true);
            }
        }

        private void areaBtn_Click(object sender, EventArgs e)
        {
            if (Account.IsActived)
            {
                AnnOper = AnnotationOperEnum.AddAreaAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                Hide();
                TrialHelper.WarnTrial(true);
            }
        }

        private void rediusBtn_Click(object sender, EventArgs e)
        {
            if (Account.IsActived)
            {
                AnnOper = AnnotationOperEnum.AddRadiusAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                Hide();
                TrialHelper.WarnTrial(true);
            }
        }

        private void arcLengthBtn_Click(object sender, EventArgs e)
        {
            if (Account.IsActived)
            {
                AnnOper = AnnotationOperEnum.AddArcAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                Hide();
                TrialHelper.WarnTrial(true);
            }
        }

        private void angleBtn_Click(object sender, EventArgs e)
        {
            if (Account.IsActived)
            {
                AnnOper = AnnotationOperEnum.AddAngleAnnotation;
                MeasureOperChanged(this);
                this.Hide();
            }
            else
            {
                Hide();
                TrialHelper.WarnTrial(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added in reverse visual order, and the control added last docks first. So
        /// alignBtn sits directly under the 41-pixel top padding, followed by linear, poly, area
        /// and radius. angleBtn docks to the bottom, and arcLengthBtn fills what is left. Heights:
        /// 41 + 5×41 = 246, then the arc length button's 44 ends at 290, and angle's 40 gives the
        /// 330 client height.
        /// </summary>
        private void InitializeComponent()
        {
            alignBtn = new Controls.MeasureButton();
            linearBtn = new Controls.MeasureButton();
            polyBtn = new MeasureButtonVip();
            areaBtn = new MeasureButtonVip();
            rediusBtn = new MeasureButtonVip();
            arcLengthBtn = new MeasureButtonVip();
            angleBtn = new MeasureButtonVip();
            SuspendLayout();

            alignBtn.BackColor = Color.FromArgb(83, 83, 83);
            alignBtn.Dock = DockStyle.Top;
            alignBtn.ImageDown = null;
            alignBtn.ImageHover = null;
            alignBtn.ImageNormal = null;
            alignBtn.Location = new Point(0, 41);
            alignBtn.Name = "alignBtn";
            alignBtn.Size = new Size(121, 41);
            alignBtn.TabIndex = 0;
            alignBtn.Title = "";
            alignBtn.Click += alignBtn_Click;

            linearBtn.BackColor = Color.FromArgb(83, 83, 83);
            linearBtn.Dock = DockStyle.Top;
            linearBtn.ImageDown = null;
            linearBtn.ImageHover = null;
            linearBtn.ImageNormal = null;
            linearBtn.Location = new Point(0, 82);
            linearBtn.Name = "linearBtn";
            linearBtn.Size = new Size(121, 41);
            linearBtn.TabIndex = 1;
            linearBtn.Title = "";
            linearBtn.Click += linearBtn_Click;

            polyBtn.BackColor = Color.FromArgb(83, 83, 83);
            polyBtn.Dock = DockStyle.Top;
            polyBtn.ImageDown = null;
            polyBtn.ImageHover = null;
            polyBtn.ImageNormal = null;
            polyBtn.Location = new Point(0, 123);
            polyBtn.Name = "polyBtn";
            polyBtn.Size = new Size(121, 41);
            polyBtn.TabIndex = 2;
            polyBtn.Title = "";
            polyBtn.Click += polyBtn_Click;

            areaBtn.BackColor = Color.FromArgb(83, 83, 83);
            areaBtn.Dock = DockStyle.Top;
            areaBtn.ImageDown = null;
            areaBtn.ImageHover = null;
            areaBtn.ImageNormal = null;
            areaBtn.Location = new Point(0, 164);
            areaBtn.Name = "areaBtn";
            areaBtn.Size = new Size(121, 41);
            areaBtn.TabIndex = 3;
            areaBtn.Title = "";
            areaBtn.Click += areaBtn_Click;

            rediusBtn.BackColor = Color.FromArgb(83, 83, 83);
            rediusBtn.Dock = DockStyle.Top;
            rediusBtn.ImageDown = null;
            rediusBtn.ImageHover = null;
            rediusBtn.ImageNormal = null;
            rediusBtn.Location = new Point(0, 205);
            rediusBtn.Name = "rediusBtn";
            rediusBtn.Size = new Size(121, 41);
            rediusBtn.TabIndex = 4;
            rediusBtn.Title = "";
            rediusBtn.Click += rediusBtn_Click;

            arcLengthBtn.BackColor = Color.FromArgb(83, 83, 83);
            arcLengthBtn.Dock = DockStyle.Fill;
            arcLengthBtn.ImageDown = null;
            arcLengthBtn.ImageHover = null;
            arcLengthBtn.ImageNormal = null;
            arcLengthBtn.Location = new Point(0, 246);
            arcLengthBtn.Name = "arcLengthBtn";
            arcLengthBtn.Size = new Size(121, 44);
            arcLengthBtn.TabIndex = 5;
            arcLengthBtn.Title = "";
            arcLengthBtn.Click += arcLengthBtn_Click;

            angleBtn.BackColor = Color.FromArgb(83, 83, 83);
            angleBtn.Dock = DockStyle.Bottom;
            angleBtn.ImageDown = null;
            angleBtn.ImageHover = null;
            angleBtn.ImageNormal = null;
            angleBtn.Location = new Point(0, 290);
            angleBtn.Name = "angleBtn";
            angleBtn.Size = new Size(121, 40);
            angleBtn.TabIndex = 6;
            angleBtn.Title = "";
            angleBtn.Click += angleBtn_Click;

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(121, 330);
            Controls.Add(arcLengthBtn);
            Controls.Add(angleBtn);
            Controls.Add(rediusBtn);
            Controls.Add(areaBtn);
            Controls.Add(polyBtn);
            Controls.Add(linearBtn);
            Controls.Add(alignBtn);
            Name = "MeasureFormChild";
            Padding = new Padding(0, 41, 0, 0);
            Text = "MeasureFormChild";
            ResumeLayout(false);
        }

        private IContainer components;
        private Controls.MeasureButton alignBtn;
        private Controls.MeasureButton linearBtn;
        /// <summary>
        /// The five MeasureButtonVip fields are exactly the buttons gated on activation.
        /// </summary>
        private MeasureButtonVip polyBtn;
        private MeasureButtonVip areaBtn;
        private MeasureButtonVip rediusBtn;
        private MeasureButtonVip arcLengthBtn;
        private MeasureButtonVip angleBtn;
    }
}
