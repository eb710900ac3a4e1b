using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.CAD;

partial class LayerForm
{
    private System.ComponentModel.IContainer components = null;
    private Panel pnlBtn;
    private DataGridView dataGridView;
    private ViewButtonExtend btnLayerOpenAll;
    private ViewButtonExtend btnLayerCloseAll;
    private DataGridViewImageColumn colBtn;
    private DataGridViewTextBoxColumn colColor;
    private DataGridViewTextBoxColumn colName;
    private DataGridViewTextBoxColumn colCadLayer;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        LanguageHelper.LanguageChanged -= OnLanguageChanged;
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle colBtnStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle colColorStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle colNameStyle = new DataGridViewCellStyle();
        pnlBtn = new Panel();
        btnLayerCloseAll = new ViewButtonExtend();
        btnLayerOpenAll = new ViewButtonExtend();
        dataGridView = new DataGridView();
        colBtn = new DataGridViewImageColumn();
        colColor = new DataGridViewTextBoxColumn();
        colName = new DataGridViewTextBoxColumn();
        colCadLayer = new DataGridViewTextBoxColumn();
        pnlBtn.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
        SuspendLayout();
        // pnlBtn
        pnlBtn.BackColor = Color.Transparent;
        pnlBtn.Controls.Add(btnLayerCloseAll);
        pnlBtn.Controls.Add(btnLayerOpenAll);
        pnlBtn.Dock = DockStyle.Top;
        pnlBtn.Location = new Point(0, 36);
        pnlBtn.Name = "pnlBtn";
        pnlBtn.Size = new Size(599, 72);
        pnlBtn.TabIndex = 0;
        // btnLayerCloseAll
        btnLayerCloseAll.ImageDown = null;
        btnLayerCloseAll.ImageHover = null;
        btnLayerCloseAll.ImageNormal = null;
        btnLayerCloseAll.Location = new Point(153, 20);
        btnLayerCloseAll.Name = "btnLayerCloseAll";
        btnLayerCloseAll.Size = new Size(116, 32);
        btnLayerCloseAll.TabIndex = 1;
        btnLayerCloseAll.Title = "";
        btnLayerCloseAll.Click += btnLayerCloseAll_Click;
        // btnLayerOpenAll
        btnLayerOpenAll.ImageDown = null;
        btnLayerOpenAll.ImageHover = null;
        btnLayerOpenAll.ImageNormal = null;
        btnLayerOpenAll.Location = new Point(13, 20);
        btnLayerOpenAll.Name = "btnLayerOpenAll";
        btnLayerOpenAll.Size = new Size(116, 32);
        btnLayerOpenAll.TabIndex = 0;
        btnLayerOpenAll.Title = "";
        btnLayerOpenAll.Click += btnLayerOpenAll_Click;
        // dataGridView
        dataGridView.AllowUserToAddRows = false;
        dataGridView.AllowUserToDeleteRows = false;
        dataGridView.BackgroundColor = Color.FromArgb(31, 31, 31);
        dataGridView.BorderStyle = BorderStyle.None;
        dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        columnHeaderStyle.BackColor = Color.FromArgb(96, 96, 96);
        columnHeaderStyle.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
        columnHeaderStyle.ForeColor = Color.FromArgb(224, 224, 224);
        columnHeaderStyle.SelectionBackColor = Color.FromArgb(31, 31, 31);
        columnHeaderStyle.SelectionForeColor = Color.FromArgb(31, 31, 31);
        columnHeaderStyle.WrapMode = DataGridViewTriState.True;
        dataGridView.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
        dataGridView.ColumnHeadersHeight = 36;
        dataGridView.Columns.AddRange(new DataGridViewColumn[] { colBtn, colColor, colName, colCadLayer });
        defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        defaultCellStyle.BackColor = Color.FromArgb(31, 31, 31);
        defaultCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
        defaultCellStyle.ForeColor = Color.FromArgb(224, 224, 224);
        defaultCellStyle.SelectionBackColor = Color.FromArgb(31, 31, 31);
        defaultCellStyle.SelectionForeColor = Color.FromArgb(224, 224, 224);
        defaultCellStyle.WrapMode = DataGridViewTriState.False;
        dataGridView.DefaultCellStyle = defaultCellStyle;
        dataGridView.Dock = DockStyle.Top;
        dataGridView.EnableHeadersVisualStyles = false;
        dataGridView.GridColor = Color.FromArgb(31, 31, 31);
        dataGridView.Location = new Point(0, 108);
        dataGridView.Name = "dataGridView";
        rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        rowHeaderStyle.BackColor = Color.FromArgb(96, 96, 96);
        rowHeaderStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
        rowHeaderStyle.ForeColor = Color.FromArgb(224, 224, 224);
        rowHeaderStyle.SelectionBackColor = Color.FromArgb(31, 31, 31);
        rowHeaderStyle.SelectionForeColor = Color.FromArgb(31, 31, 31);
        rowHeaderStyle.WrapMode = DataGridViewTriState.True;
        dataGridView.RowHeadersDefaultCellStyle = rowHeaderStyle;
        dataGridView.RowHeadersVisible = false;
        dataGridView.RowHeadersWidth = 36;
        rowsCellStyle.BackColor = Color.FromArgb(43, 43, 43);
        rowsCellStyle.ForeColor = Color.White;
        rowsCellStyle.SelectionBackColor = Color.FromArgb(43, 43, 43);
        rowsCellStyle.SelectionForeColor = Color.FromArgb(43, 43, 43);
        dataGridView.RowsDefaultCellStyle = rowsCellStyle;
        dataGridView.RowTemplate.DefaultCellStyle.BackColor = Color.FromArgb(43, 43, 43);
        dataGridView.RowTemplate.DefaultCellStyle.ForeColor = Color.White;
        dataGridView.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(43, 43, 43);
        dataGridView.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.White;
        dataGridView.RowTemplate.Height = 23;
        dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
        dataGridView.Size = new Size(599, 177);
        dataGridView.TabIndex = 1;
        dataGridView.TabStop = false;
        dataGridView.CellClick += dataGridView_CellClick;
        dataGridView.CellPainting += dataGridView_CellPainting;
        // colBtn
        colBtn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        colBtn.DataPropertyName = "VisibleImg";
        colBtnStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        colBtnStyle.NullValue = null;
        colBtn.DefaultCellStyle = colBtnStyle;
        colBtn.HeaderText = "开关";
        colBtn.Name = "colBtn";
        colBtn.Resizable = DataGridViewTriState.True;
        colBtn.Width = 111;
        // colColor
        colColor.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        colColor.DataPropertyName = "LayerColor";
        colColorStyle.BackColor = Color.FromArgb(31, 31, 31);
        colColorStyle.ForeColor = Color.White;
        colColor.DefaultCellStyle = colColorStyle;
        colColor.HeaderText = "颜色";
        colColor.Name = "colColor";
        colColor.ReadOnly = true;
        colColor.Resizable = DataGridViewTriState.True;
        colColor.SortMode = DataGridViewColumnSortMode.NotSortable;
        colColor.Width = 128;
        // colName
        colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        colName.DataPropertyName = "LayerName";
        colNameStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        colName.DefaultCellStyle = colNameStyle;
        colName.HeaderText = "名称";
        colName.Name = "colName";
        colName.ReadOnly = true;
        colName.SortMode = DataGridViewColumnSortMode.NotSortable;
        // colCadLayer
        colCadLayer.DataPropertyName = "CadLayer";
        colCadLayer.HeaderText = "Column1";
        colCadLayer.Name = "colCadLayer";
        colCadLayer.Visible = false;
        // LayerForm
        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(599, 372);
        Controls.Add(dataGridView);
        Controls.Add(pnlBtn);
        Name = "LayerForm";
        Padding = new Padding(0, 36, 0, 0);
        Text = "LayerForm";
        pnlBtn.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
        ResumeLayout(false);
    }
}
