/*
 * Shows the layers of a CAD drawing in a bound grid and lets the user switch their visibility one
 * at a time or all at once. SetLayList fills a DataTable whose column names match the grid
 * columns' DataPropertyName values. Each row holds a visibility icon, the layer color, the layer
 * name and the CADLayer itself in a hidden column. The click handlers read that CADLayer back from
 * the row, change its Visible flag, swap the icon and raise LayerChanged once per action. The
 * color column is painted by hand as a centered swatch, and the texts follow
 * LanguageHelper.LanguageChanged.
 */
using Zenvitor.CAD.Properties;
using CADImport;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD;

/// <summary>
/// 图层窗体
/// </summary>
public partial class LayerForm : HintForm
{
    /// <summary>
    /// Shared by all instances and reused on every paint of the color column; colorSize is the
    /// swatch drawn inside each cell.
    /// </summary>
    private static readonly Size colorSize = new(34, 16);
    private static readonly Pen borderPen = new(Color.FromArgb(31, 31, 31));
    private static readonly Brush cellBrush = new SolidBrush(Color.FromArgb(43, 43, 43));
    /// <summary>
    /// 图层变更事件
    /// </summary>
    public event LayerFormEventHandler LayerChanged = () => { };
    /// <summary>
    /// 数据表
    /// </summary>
    private readonly DataTable dtEntityInfo = new();
    /// <summary>
    /// 数据资源
    /// </summary>
    private readonly BindingSource bindingSource = new();
    /// <summary>
    /// 构造
    /// </summary>
    public LayerForm()
    {
        InitializeComponent();
        Icon = ResMgr.Table.AppIcon;
        SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        LoadVisualStyles();
        // Applies the current language once before subscribing, so the texts are set even if no
        // change is ever raised. Dispose removes the subscription again, because the static event
        // would otherwise keep the form reachable.
        OnLanguageChanged();
        LanguageHelper.LanguageChanged += OnLanguageChanged;
    }
    /// <summary>
    /// 加载方法
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        UpdateLayout();
        // Lays out once at load, then again on every size change.
        SizeChanged += (c, f) => UpdateLayout();
    }
    /// <summary>
    /// 数据显示表，重绘
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        // Column 1 is colColor. A negative row index is the header row, which keeps the grid's
        // default painting.
        if (e.ColumnIndex == 1)
        {
            if (e.RowIndex < 0) return;
            // The cell value is the Color that SetLayList stored in the LayerColor column. The
            // cell is first filled with the row background and outlined in the grid color, shifted
            // one pixel up and left.
            var color = (Color)e.Value;
            var rect = new Rectangle(e.CellBounds.X, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
            e.Graphics.FillRectangle(cellBrush, rect);
            e.Graphics.DrawRectangle(borderPen, new Rectangle(e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height));
            // A color whose Name equals this numeric string is drawn as white instead of with its
            // own value.
            Brush brush = new SolidBrush(color.Name == "536870911" ? Color.White : color);
            // Centers the swatch: for a 128 by 23 cell at (0,0), it starts at ((128 - 34) / 2, (23
            // - 16) / 2) = (47, 3). Setting Handled afterwards stops the grid from painting the
            // cell over it.
            var cr = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - colorSize.Width) / 2, e.CellBounds.Y + (e.CellBounds.Height - colorSize.Height) / 2, colorSize.Width, colorSize.Height);
            e.Graphics.FillRectangle(brush, cr);
            brush.Dispose();
            e.Handled = true;
        }
    }
    /// <summary>
    /// 加载布局
    /// </summary>
    private void LoadVisualStyles()
    {
        // Gives both buttons the same DPI-scaled image size before their normal, hover and down
        // images are set.
        var imgSize = DpiHelper.GetScaledSize(18, 20);
        btnLayerOpenAll.ImageSize =
            btnLayerCloseAll.ImageSize =
            imgSize;
        btnLayerOpenAll.SetImages(SvgImageHelper.GetImage(Resources.layerOpenAll, imgSize),
            SvgImageHelper.GetImage(Resources.layerOpenAll, imgSize),
            SvgImageHelper.GetImage(Resources.layerOpenAll, imgSize));
        btnLayerCloseAll.SetImages(SvgImageHelper.GetImage(Resources.layerOpenAll, imgSize),
            SvgImageHelper.GetImage(Resources.layerOpenAll, imgSize),
            SvgImageHelper.GetImage(Resources.layerOpenAll, imgSize));
    }
    /// <summary>
    /// 重新加载布局
    /// </summary>
    private void UpdateLayout()
    {
        // Places the buttons side by side, each centered vertically in pnlBtn. With a gap of 20, a
        // 72-high panel and 116 by 32 buttons, OpenAll lands at (20, 20) and CloseAll at (156,
        // 20).
        int gap = DpiHelper.GetScaledValue(20, ScaleXY.X);
        btnLayerOpenAll.Location = new Point(pnlBtn.Left + gap, (pnlBtn.Height - btnLayerOpenAll.Height) / 2);
        btnLayerCloseAll.Location = new Point(btnLayerOpenAll.Right + gap, (pnlBtn.Height - btnLayerCloseAll.Height) / 2);
    }
    /// <summary>
    /// 设置图层列表
    /// </summary>
    /// <param name="layers">所有图层数据</param>
    public void SetLayList(CADEntityCollection layers)
    {
        // These column names must match the grid columns' DataPropertyName values (VisibleImg,
        // LayerColor, LayerName, CadLayer) for the binding to fill those columns.
        var showColoumn = new DataColumn("VisibleImg", typeof(Image));
        var uiColoumn = new DataColumn("LayerColor", typeof(Color));
        var nameColoumn = new DataColumn("LayerName", typeof(string));
        var cadColoumn = new DataColumn("CadLayer", typeof(CADLayer));
        dtEntityInfo.Columns.Add(showColoumn);
        dtEntityInfo.Columns.Add(uiColoumn);
        dtEntityInfo.Columns.Add(nameColoumn);
        dtEntityInfo.Columns.Add(cadColoumn);
        // Each entity is treated as a CADLayer, and its current Visible flag picks the open or
        // closed icon.
        foreach (CADEntity entity in layers)
        {
            DataRow dataRow = dtEntityInfo.NewRow();
            CADLayer cadLayer = entity as CADLayer;
            if (cadLayer.Visible)
            {
                dataRow["VisibleImg"] = SvgImageHelper.GetImage(Resources.layerOpen, new Size(18, 20));
            }
            else
            {
                dataRow["VisibleImg"] = SvgImageHelper.GetImage(Resources.layerClose, new Size(18, 20));
            }
            dataRow["LayerColor"] = entity.Color;
            dataRow["LayerName"] = entity.EntName;
            // Keeps the layer object in the hidden colCadLayer column so the click handlers can
            // reach it from the row.
            dataRow["CadLayer"] = cadLayer;
            dtEntityInfo.Rows.Add(dataRow);
        }
        // The grid reads its rows through bindingSource, which the click handlers also iterate.
        bindingSource.DataSource = dtEntityInfo;
        dataGridView.DataSource = bindingSource;
    }
    /// <summary>
    /// 单元格单击代理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Only the icon column (index 0) toggles visibility; header clicks have RowIndex -1.
        if (e.ColumnIndex == 0 && e.RowIndex >= 0)
        {
            // The layer comes from the binding source's current row, not from e.RowIndex.
            DataRowView DataRow = bindingSource.Current as DataRowView;
            CADLayer cadLayer = DataRow.Row["CadLayer"] as CADLayer;
            // Flips visibility on the layer object itself, then swaps the icon so the grid shows
            // the new state.
            cadLayer.Visible = !cadLayer.Visible;
            if (cadLayer.Visible)
            {
                DataRow.Row["VisibleImg"] = SvgImageHelper.GetImage(Resources.layerOpen, new Size(18, 20));
            }
            else
            {
                DataRow.Row["VisibleImg"] = SvgImageHelper.GetImage(Resources.layerClose, new Size(18, 20));
            }
            // Raised after the change, so subscribers see the updated Visible flag.
            LayerChanged?.Invoke();
        }
    }
    /// <summary>
    /// 打开全部图层
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnLayerOpenAll_Click(object sender, EventArgs e)
    {
        // Sets every bound layer visible and updates its icon. LayerChanged fires once after the
        // loop rather than once per row, and it fires even when the list is empty.
        foreach (object obj in bindingSource)
        {
            DataRowView DataRow = obj as DataRowView;
            CADLayer cadLayer = DataRow.Row["CadLayer"] as CADLayer;
            cadLayer.Visible = true;
            DataRow.Row["VisibleImg"] = SvgImageHelper.GetImage(Resources.layerOpen, new Size(18, 20));
        }
        LayerChanged?.Invoke();
    }
    /// <summary>
    /// 关闭全部图层
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnLayerCloseAll_Click(object sender, EventArgs e)
    {
        // Same pass as btnLayerOpenAll_Click, but with Visible set to false and the closed icon.
        foreach (object obj in bindingSource)
        {
            DataRowView DataRow = obj as DataRowView;
            CADLayer cadLayer = DataRow.Row["CadLayer"] as CADLayer;
            cadLayer.Visible = false;
            DataRow.Row["VisibleImg"] = SvgImageHelper.GetImage(Resources.layerClose, new Size(18, 20));
        }
        LayerChanged?.Invoke();
    }
    /// <summary>
    /// 语言切换代理
    /// </summary>
    private void OnLanguageChanged()
    {
        // Header texts are looked up by key on each language change; the hidden colCadLayer gets
        // no text.
        colBtn.HeaderText = LangEx.Get("OnOff");
        colColor.HeaderText = LangEx.Get("LayerColor");
        colName.HeaderText = LangEx.Get("LayerName");
        TitleText = LangEx.Get("LayerManagement");
        btnLayerOpenAll.Title = LangEx.Get("OpenAllLayer");
        btnLayerCloseAll.Title = LangEx.Get("CloseAllLayer");
        // Re-runs the layout after the button titles change.
        UpdateLayout();
    }
    public delegate void LayerFormEventHandler();
    /// <summary>
    /// 删除事件代理
    /// </summary>
    public delegate void LayerFormDeleteEventHandler();
}
