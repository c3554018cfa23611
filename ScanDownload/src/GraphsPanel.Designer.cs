namespace ScanDownload
{
    partial class GraphsPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphsPanel));
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.appendFromCacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SystemVScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.PnlScroll = new System.Windows.Forms.Panel();
            this.GraphPanel = new System.Windows.Forms.Panel();
            this.lgScanList = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.lgcScan1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lgImage1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.lgcDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PnlGraphSetup = new System.Windows.Forms.Panel();
            this.GbChartStyle = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkAutoScale = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.RbArea = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblShiftScale = new System.Windows.Forms.Label();
            this.RbLine = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.RbColumn = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.tbShiftScale = new System.Windows.Forms.TrackBar();
            this.txtShiftLow = new System.Windows.Forms.MaskedTextBox();
            this.tbScaleSpan = new System.Windows.Forms.TrackBar();
            this.txtShiftHigh = new System.Windows.Forms.MaskedTextBox();
            this.btnLock = new System.Windows.Forms.Button();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ChkSameLengthScans = new System.Windows.Forms.CheckBox();
            this.MTxtSameLength = new System.Windows.Forms.MaskedTextBox();
            this.SplitButtonImages = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxX1 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBoxX2 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblTitle = new DevComponents.DotNetBar.LabelX();
            this.containerPanelButtons = new System.Windows.Forms.Panel();
            this.LblPoints = new System.Windows.Forms.Label();
            this.pbReading = new System.Windows.Forms.PictureBox();
            this.LblMessage = new DevComponents.DotNetBar.LabelX();
            this.LblTimer = new System.Windows.Forms.Label();
            this.cpRawData = new System.Windows.Forms.Panel();
            this.ebRawData = new System.Windows.Forms.RichTextBox();
            this.BtnDownList = new DevComponents.DotNetBar.ButtonX();
            this.BtnUpList = new DevComponents.DotNetBar.ButtonX();
            this.ChkShowTerminal = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.ChkShowRawData = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.BtnGetData = new SplitButton();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel = new System.Windows.Forms.Panel();
            this.lblScansList = new DevComponents.DotNetBar.LabelX();
            this.SplitButtonDropDown.SuspendLayout();
            this.PnlScroll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lgScanList)).BeginInit();
            this.PnlGraphSetup.SuspendLayout();
            this.GbChartStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbShiftScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScaleSpan)).BeginInit();
            this.containerPanelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbReading)).BeginInit();
            this.cpRawData.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitButtonDropDown
            // 
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripSeparator1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.appendFromCacheToolStripMenuItem,
            this.clearDataToolStripMenuItem});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            this.SplitButtonDropDown.Size = new System.Drawing.Size(187, 120);
            this.SplitButtonDropDown.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.SplitButtonDropDownClosed);
            this.SplitButtonDropDown.Opening += new System.ComponentModel.CancelEventHandler(this.SplitButtonDropDownOpening);
            this.SplitButtonDropDown.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.SplitButtonDropDownItemClicked);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::ScanDownload.Properties.Resources.GetData;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem1.Text = "Get Data";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = global::ScanDownload.Properties.Resources.AppendData;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem2.Text = "Append Data";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = global::ScanDownload.Properties.Resources.GetDataFromCache;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(186, 22);
            this.toolStripMenuItem3.Text = "Get Data From Cache";
            // 
            // appendFromCacheToolStripMenuItem
            // 
            this.appendFromCacheToolStripMenuItem.Image = global::ScanDownload.Properties.Resources.AppendFromCache;
            this.appendFromCacheToolStripMenuItem.Name = "appendFromCacheToolStripMenuItem";
            this.appendFromCacheToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.appendFromCacheToolStripMenuItem.Text = "Append From Cache";
            // 
            // clearDataToolStripMenuItem
            // 
            this.clearDataToolStripMenuItem.Image = global::ScanDownload.Properties.Resources.ClearData;
            this.clearDataToolStripMenuItem.Name = "clearDataToolStripMenuItem";
            this.clearDataToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.clearDataToolStripMenuItem.Text = "Clear Data";
            // 
            // SystemVScrollBar1
            // 
            this.SystemVScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SystemVScrollBar1.LargeChange = 15;
            this.SystemVScrollBar1.Location = new System.Drawing.Point(447, 42);
            this.SystemVScrollBar1.Name = "SystemVScrollBar1";
            this.SystemVScrollBar1.Size = new System.Drawing.Size(20, 371);
            this.SystemVScrollBar1.SmallChange = 15;
            this.SystemVScrollBar1.TabIndex = 14;
            this.SystemVScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SystemVScrollBar1Scroll);
            // 
            // PnlScroll
            // 
            this.PnlScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlScroll.Controls.Add(this.GraphPanel);
            this.PnlScroll.Location = new System.Drawing.Point(3, 39);
            this.PnlScroll.Name = "PnlScroll";
            this.PnlScroll.Size = new System.Drawing.Size(441, 383);
            this.PnlScroll.TabIndex = 6;
            this.PnlScroll.SizeChanged += new System.EventHandler(this.PnlScrollSizeChanged);
            // 
            // GraphPanel
            // 
            this.GraphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GraphPanel.Location = new System.Drawing.Point(4, 3);
            this.GraphPanel.Name = "GraphPanel";
            this.GraphPanel.Size = new System.Drawing.Size(429, 377);
            this.GraphPanel.TabIndex = 5;
            this.GraphPanel.SizeChanged += new System.EventHandler(this.GraphPanelSizeChanged);
            this.GraphPanel.Click += new System.EventHandler(this.Graph1Enter);
            // 
            // lgScanList
            // 
            this.lgScanList.AllowUserToAddRows = false;
            this.lgScanList.AllowUserToDeleteRows = false;
            this.lgScanList.AllowUserToResizeRows = false;
            this.lgScanList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lgScanList.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.lgScanList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.lgScanList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.lgScanList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.lgcScan1,
            this.lgImage1,
            this.lgcDescription});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.lgScanList.DefaultCellStyle = dataGridViewCellStyle2;
            this.lgScanList.EnableHeadersVisualStyles = false;
            this.lgScanList.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.lgScanList.Location = new System.Drawing.Point(472, 40);
            this.lgScanList.Name = "lgScanList";
            this.lgScanList.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.lgScanList.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.lgScanList.RowHeadersWidth = 20;
            this.lgScanList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.lgScanList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lgScanList.Size = new System.Drawing.Size(283, 218);
            this.lgScanList.TabIndex = 0;
            this.lgScanList.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.LgScanListRowSelected);
            this.lgScanList.LocationChanged += new System.EventHandler(this.MlScansListLocationChanged);
            // 
            // lgcScan1
            // 
            this.lgcScan1.Frozen = true;
            this.lgcScan1.HeaderText = "Scan";
            this.lgcScan1.MinimumWidth = 20;
            this.lgcScan1.Name = "lgcScan1";
            this.lgcScan1.ReadOnly = true;
            this.lgcScan1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.lgcScan1.Width = 51;
            // 
            // lgImage1
            // 
            this.lgImage1.Frozen = true;
            this.lgImage1.HeaderText = "";
            this.lgImage1.MinimumWidth = 20;
            this.lgImage1.Name = "lgImage1";
            this.lgImage1.ReadOnly = true;
            this.lgImage1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.lgImage1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.lgImage1.Width = 20;
            // 
            // lgcDescription
            // 
            this.lgcDescription.DividerWidth = 2;
            this.lgcDescription.Frozen = true;
            this.lgcDescription.HeaderText = "Description";
            this.lgcDescription.MinimumWidth = 50;
            this.lgcDescription.Name = "lgcDescription";
            this.lgcDescription.ReadOnly = true;
            this.lgcDescription.Width = 190;
            // 
            // PnlGraphSetup
            // 
            this.PnlGraphSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlGraphSetup.Controls.Add(this.GbChartStyle);
            this.PnlGraphSetup.Location = new System.Drawing.Point(468, 264);
            this.PnlGraphSetup.Name = "PnlGraphSetup";
            this.PnlGraphSetup.Size = new System.Drawing.Size(293, 152);
            this.PnlGraphSetup.TabIndex = 2;
            // 
            // GbChartStyle
            // 
            this.GbChartStyle.BackColor = System.Drawing.Color.White;
            this.GbChartStyle.CanvasColor = System.Drawing.SystemColors.Control;
            this.GbChartStyle.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.GbChartStyle.Controls.Add(this.chkAutoScale);
            this.GbChartStyle.Controls.Add(this.RbArea);
            this.GbChartStyle.Controls.Add(this.lblShiftScale);
            this.GbChartStyle.Controls.Add(this.RbLine);
            this.GbChartStyle.Controls.Add(this.label2);
            this.GbChartStyle.Controls.Add(this.RbColumn);
            this.GbChartStyle.Controls.Add(this.tbShiftScale);
            this.GbChartStyle.Controls.Add(this.txtShiftLow);
            this.GbChartStyle.Controls.Add(this.tbScaleSpan);
            this.GbChartStyle.Controls.Add(this.txtShiftHigh);
            this.GbChartStyle.Controls.Add(this.btnLock);
            this.GbChartStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbChartStyle.Location = new System.Drawing.Point(0, 0);
            this.GbChartStyle.Name = "GbChartStyle";
            this.GbChartStyle.Size = new System.Drawing.Size(293, 152);
            this.GbChartStyle.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.GbChartStyle.Style.BackColorGradientAngle = 90;
            this.GbChartStyle.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.GbChartStyle.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GbChartStyle.Style.BorderBottomWidth = 1;
            this.GbChartStyle.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.GbChartStyle.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GbChartStyle.Style.BorderLeftWidth = 1;
            this.GbChartStyle.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GbChartStyle.Style.BorderRightWidth = 1;
            this.GbChartStyle.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.GbChartStyle.Style.BorderTopWidth = 1;
            this.GbChartStyle.Style.CornerDiameter = 4;
            this.GbChartStyle.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.GbChartStyle.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.GbChartStyle.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.GbChartStyle.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GbChartStyle.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.GbChartStyle.TabIndex = 1;
            this.GbChartStyle.Text = "Chart Style";
            // 
            // chkAutoScale
            // 
            this.chkAutoScale.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoScale.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkAutoScale.BackgroundStyle.PaddingBottom = 5;
            this.chkAutoScale.CheckBoxImageChecked = global::ScanDownload.Properties.Resources.CheckMark;
            this.chkAutoScale.Location = new System.Drawing.Point(81, -1);
            this.chkAutoScale.Name = "chkAutoScale";
            this.chkAutoScale.Size = new System.Drawing.Size(87, 24);
            this.chkAutoScale.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkAutoScale.TabIndex = 0;
            this.chkAutoScale.Text = "Auto Scale";
            this.chkAutoScale.Visible = false;
            this.chkAutoScale.CheckedChanged += new System.EventHandler(this.ChkAutoScaleCheckedChanged);
            // 
            // RbArea
            // 
            this.RbArea.BackColor = System.Drawing.Color.Transparent;
            this.RbArea.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RbArea.CheckBoxImageChecked = global::ScanDownload.Properties.Resources.GreenLight;
            this.RbArea.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RbArea.Location = new System.Drawing.Point(187, 23);
            this.RbArea.Name = "RbArea";
            this.RbArea.Size = new System.Drawing.Size(72, 21);
            this.RbArea.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RbArea.TabIndex = 3;
            this.RbArea.Text = "Area";
            this.RbArea.CheckedChanged += new System.EventHandler(this.RbAreaCheckedChanged);
            // 
            // lblShiftScale
            // 
            this.lblShiftScale.AutoSize = true;
            this.lblShiftScale.BackColor = System.Drawing.Color.Transparent;
            this.lblShiftScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShiftScale.Location = new System.Drawing.Point(13, 47);
            this.lblShiftScale.Name = "lblShiftScale";
            this.lblShiftScale.Size = new System.Drawing.Size(69, 13);
            this.lblShiftScale.TabIndex = 6;
            this.lblShiftScale.Text = "Shift Scale";
            // 
            // RbLine
            // 
            this.RbLine.BackColor = System.Drawing.Color.Transparent;
            this.RbLine.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RbLine.CheckBoxImageChecked = global::ScanDownload.Properties.Resources.GreenLight;
            this.RbLine.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RbLine.Checked = true;
            this.RbLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RbLine.CheckValue = "Y";
            this.RbLine.Location = new System.Drawing.Point(101, 23);
            this.RbLine.Name = "RbLine";
            this.RbLine.Size = new System.Drawing.Size(58, 21);
            this.RbLine.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RbLine.TabIndex = 2;
            this.RbLine.Text = "Line";
            this.RbLine.CheckedChanged += new System.EventHandler(this.RbLineCheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(154, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Scale Span";
            // 
            // RbColumn
            // 
            this.RbColumn.BackColor = System.Drawing.Color.Transparent;
            this.RbColumn.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RbColumn.BackgroundStyle.PaddingBottom = 5;
            this.RbColumn.CheckBoxImageChecked = global::ScanDownload.Properties.Resources.GreenLight;
            this.RbColumn.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RbColumn.Location = new System.Drawing.Point(10, 23);
            this.RbColumn.Name = "RbColumn";
            this.RbColumn.Size = new System.Drawing.Size(72, 21);
            this.RbColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RbColumn.TabIndex = 1;
            this.RbColumn.Text = "Column";
            this.RbColumn.CheckedChanged += new System.EventHandler(this.RbColumnCheckedChanged);
            // 
            // tbShiftScale
            // 
            this.tbShiftScale.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.tbShiftScale.Enabled = false;
            this.tbShiftScale.LargeChange = 100;
            this.tbShiftScale.Location = new System.Drawing.Point(30, 63);
            this.tbShiftScale.Maximum = 2000;
            this.tbShiftScale.Minimum = -2000;
            this.tbShiftScale.Name = "tbShiftScale";
            this.tbShiftScale.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbShiftScale.Size = new System.Drawing.Size(45, 60);
            this.tbShiftScale.SmallChange = 10;
            this.tbShiftScale.TabIndex = 10;
            this.tbShiftScale.Scroll += new System.EventHandler(this.TbShiftScaleScroll);
            // 
            // txtShiftLow
            // 
            this.txtShiftLow.Location = new System.Drawing.Point(101, 103);
            this.txtShiftLow.Mask = "####";
            this.txtShiftLow.Name = "txtShiftLow";
            this.txtShiftLow.Size = new System.Drawing.Size(36, 20);
            this.txtShiftLow.TabIndex = 19;
            this.txtShiftLow.Leave += new System.EventHandler(this.TxtShiftLeave);
            // 
            // tbScaleSpan
            // 
            this.tbScaleSpan.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.tbScaleSpan.Enabled = false;
            this.tbScaleSpan.LargeChange = 100;
            this.tbScaleSpan.Location = new System.Drawing.Point(168, 63);
            this.tbScaleSpan.Maximum = 2000;
            this.tbScaleSpan.Minimum = -2000;
            this.tbScaleSpan.Name = "tbScaleSpan";
            this.tbScaleSpan.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbScaleSpan.Size = new System.Drawing.Size(45, 60);
            this.tbScaleSpan.SmallChange = 10;
            this.tbScaleSpan.TabIndex = 11;
            this.tbScaleSpan.TickFrequency = 50;
            this.tbScaleSpan.Scroll += new System.EventHandler(this.TbScaleSpanScroll);
            // 
            // txtShiftHigh
            // 
            this.txtShiftHigh.Location = new System.Drawing.Point(101, 63);
            this.txtShiftHigh.Mask = "####";
            this.txtShiftHigh.Name = "txtShiftHigh";
            this.txtShiftHigh.Size = new System.Drawing.Size(36, 20);
            this.txtShiftHigh.TabIndex = 18;
            this.txtShiftHigh.Leave += new System.EventHandler(this.TxtShiftLeave);
            // 
            // btnLock
            // 
            this.btnLock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLock.Image = global::ScanDownload.Properties.Resources.Link;
            this.btnLock.Location = new System.Drawing.Point(254, 0);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(30, 19);
            this.btnLock.TabIndex = 13;
            this.btnLock.UseVisualStyleBackColor = true;
            this.btnLock.Click += new System.EventHandler(this.BtnLockClick);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorkerDoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgWorkerProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgWorkerRunWorkerCompleted);
            // 
            // ChkSameLengthScans
            // 
            this.ChkSameLengthScans.AutoSize = true;
            this.ChkSameLengthScans.Location = new System.Drawing.Point(7, 43);
            this.ChkSameLengthScans.Name = "ChkSameLengthScans";
            this.ChkSameLengthScans.Size = new System.Drawing.Size(122, 17);
            this.ChkSameLengthScans.TabIndex = 49;
            this.ChkSameLengthScans.Text = "Same Length Scans";
            this.toolTip1.SetToolTip(this.ChkSameLengthScans, "Make All Scans The Same Length");
            this.ChkSameLengthScans.UseVisualStyleBackColor = true;
            this.ChkSameLengthScans.CheckedChanged += new System.EventHandler(this.ChkSameLengthScansCheckedChanged);
            // 
            // MTxtSameLength
            // 
            this.MTxtSameLength.Location = new System.Drawing.Point(135, 40);
            this.MTxtSameLength.Mask = "####";
            this.MTxtSameLength.Name = "MTxtSameLength";
            this.MTxtSameLength.ReadOnly = true;
            this.MTxtSameLength.Size = new System.Drawing.Size(33, 20);
            this.MTxtSameLength.TabIndex = 50;
            this.toolTip1.SetToolTip(this.MTxtSameLength, "Maximum Number Of Points");
            this.MTxtSameLength.Visible = false;
            this.MTxtSameLength.Leave += new System.EventHandler(this.MTxtSameLengthLeave);
            // 
            // SplitButtonImages
            // 
            this.SplitButtonImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SplitButtonImages.ImageStream")));
            this.SplitButtonImages.TransparentColor = System.Drawing.Color.Transparent;
            this.SplitButtonImages.Images.SetKeyName(0, "SplitButtonImage.gif");
            this.SplitButtonImages.Images.SetKeyName(1, "SplitButtonHoverImage.gif");
            this.SplitButtonImages.Images.SetKeyName(2, "SplitButtonClickedImage.gif");
            this.SplitButtonImages.Images.SetKeyName(3, "SplitButtonDisabledImage.gif");
            // 
            // checkBoxX1
            // 
            this.checkBoxX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxX1.Location = new System.Drawing.Point(0, 0);
            this.checkBoxX1.Name = "checkBoxX1";
            this.checkBoxX1.Size = new System.Drawing.Size(100, 0);
            this.checkBoxX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.checkBoxX1.TabIndex = 0;
            this.checkBoxX1.Text = "checkBoxX1";
            // 
            // checkBoxX2
            // 
            this.checkBoxX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxX2.BackgroundStyle.PaddingBottom = 5;
            this.checkBoxX2.Location = new System.Drawing.Point(0, 0);
            this.checkBoxX2.Name = "checkBoxX2";
            this.checkBoxX2.Size = new System.Drawing.Size(100, 0);
            this.checkBoxX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.checkBoxX2.TabIndex = 0;
            this.checkBoxX2.Text = "checkBoxX2";
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(732, 22);
            this.lblTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblTitle.TabIndex = 15;
            this.lblTitle.Text = "Scan Data";
            // 
            // containerPanelButtons
            // 
            this.containerPanelButtons.Controls.Add(this.LblPoints);
            this.containerPanelButtons.Controls.Add(this.MTxtSameLength);
            this.containerPanelButtons.Controls.Add(this.ChkSameLengthScans);
            this.containerPanelButtons.Controls.Add(this.pbReading);
            this.containerPanelButtons.Controls.Add(this.LblMessage);
            this.containerPanelButtons.Controls.Add(this.LblTimer);
            this.containerPanelButtons.Controls.Add(this.cpRawData);
            this.containerPanelButtons.Controls.Add(this.BtnDownList);
            this.containerPanelButtons.Controls.Add(this.BtnUpList);
            this.containerPanelButtons.Controls.Add(this.ChkShowTerminal);
            this.containerPanelButtons.Controls.Add(this.ChkShowRawData);
            this.containerPanelButtons.Controls.Add(this.BtnGetData);
            this.containerPanelButtons.Controls.Add(this.btnSettings);
            this.containerPanelButtons.Controls.Add(this.btnAccept);
            this.containerPanelButtons.Controls.Add(this.btnCancel);
            this.containerPanelButtons.Location = new System.Drawing.Point(0, 422);
            this.containerPanelButtons.Name = "containerPanelButtons";
            this.containerPanelButtons.Size = new System.Drawing.Size(773, 68);
            this.containerPanelButtons.TabIndex = 0;
            // 
            // LblPoints
            // 
            this.LblPoints.AutoSize = true;
            this.LblPoints.Location = new System.Drawing.Point(175, 43);
            this.LblPoints.Name = "LblPoints";
            this.LblPoints.Size = new System.Drawing.Size(36, 13);
            this.LblPoints.TabIndex = 51;
            this.LblPoints.Text = "Points";
            this.LblPoints.Visible = false;
            // 
            // pbReading
            // 
            this.pbReading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbReading.Image = global::ScanDownload.Properties.Resources.Transmitting;
            this.pbReading.Location = new System.Drawing.Point(368, 13);
            this.pbReading.Name = "pbReading";
            this.pbReading.Size = new System.Drawing.Size(34, 52);
            this.pbReading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbReading.TabIndex = 44;
            this.pbReading.TabStop = false;
            this.pbReading.Visible = false;
            // 
            // LblMessage
            // 
            this.LblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LblMessage.BackColor = System.Drawing.Color.RoyalBlue;
            this.LblMessage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.LblMessage.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.LblMessage.Location = new System.Drawing.Point(408, 35);
            this.LblMessage.Name = "LblMessage";
            this.LblMessage.Size = new System.Drawing.Size(359, 27);
            this.LblMessage.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.LblMessage.TabIndex = 48;
            this.LblMessage.Text = "Select TRANSMITT ALL and press ENTER on the Perm Tester";
            this.LblMessage.TextAlignment = System.Drawing.StringAlignment.Center;
            this.LblMessage.Visible = false;
            // 
            // LblTimer
            // 
            this.LblTimer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LblTimer.AutoSize = true;
            this.LblTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.LblTimer.Location = new System.Drawing.Point(425, 6);
            this.LblTimer.Name = "LblTimer";
            this.LblTimer.Size = new System.Drawing.Size(43, 24);
            this.LblTimer.TabIndex = 47;
            this.LblTimer.Text = "120";
            // 
            // cpRawData
            // 
            this.cpRawData.Controls.Add(this.ebRawData);
            this.cpRawData.Location = new System.Drawing.Point(668, 10);
            this.cpRawData.Name = "cpRawData";
            this.cpRawData.Size = new System.Drawing.Size(62, 20);
            this.cpRawData.TabIndex = 46;
            // 
            // ebRawData
            // 
            this.ebRawData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ebRawData.Location = new System.Drawing.Point(3, 3);
            this.ebRawData.Name = "ebRawData";
            this.ebRawData.Size = new System.Drawing.Size(55, 17);
            this.ebRawData.TabIndex = 0;
            this.ebRawData.Text = "";
            // 
            // BtnDownList
            // 
            this.BtnDownList.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDownList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDownList.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnDownList.Image = global::ScanDownload.Properties.Resources.ArrowDown;
            this.BtnDownList.Location = new System.Drawing.Point(510, 5);
            this.BtnDownList.Name = "BtnDownList";
            this.BtnDownList.Size = new System.Drawing.Size(23, 23);
            this.BtnDownList.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDownList.TabIndex = 43;
            this.BtnDownList.Click += new System.EventHandler(this.BtnMoveDownClick);
            // 
            // BtnUpList
            // 
            this.BtnUpList.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnUpList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnUpList.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnUpList.Image = global::ScanDownload.Properties.Resources.ArrowUp;
            this.BtnUpList.Location = new System.Drawing.Point(481, 4);
            this.BtnUpList.Name = "BtnUpList";
            this.BtnUpList.Size = new System.Drawing.Size(23, 23);
            this.BtnUpList.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnUpList.TabIndex = 42;
            this.BtnUpList.Click += new System.EventHandler(this.BtnUpListClick);
            // 
            // ChkShowTerminal
            // 
            this.ChkShowTerminal.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ChkShowTerminal.Location = new System.Drawing.Point(259, 43);
            this.ChkShowTerminal.Name = "ChkShowTerminal";
            this.ChkShowTerminal.Size = new System.Drawing.Size(100, 19);
            this.ChkShowTerminal.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ChkShowTerminal.TabIndex = 41;
            this.ChkShowTerminal.Text = "Show Terminal";
            this.ChkShowTerminal.Visible = false;
            this.ChkShowTerminal.Click += new System.EventHandler(this.ChkShowTerminalCheckedChanged);
            // 
            // ChkShowRawData
            // 
            this.ChkShowRawData.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ChkShowRawData.BackgroundStyle.PaddingBottom = 5;
            this.ChkShowRawData.Location = new System.Drawing.Point(552, 10);
            this.ChkShowRawData.Name = "ChkShowRawData";
            this.ChkShowRawData.Size = new System.Drawing.Size(100, 19);
            this.ChkShowRawData.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ChkShowRawData.TabIndex = 45;
            this.ChkShowRawData.Text = "Show Raw Data";
            this.ChkShowRawData.Visible = false;
            this.ChkShowRawData.CheckedChanged += new System.EventHandler(this.ChkShowRawDataCheckedChanged);
            // 
            // BtnGetData
            // 
            this.BtnGetData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnGetData.BackColor = System.Drawing.Color.LightSkyBlue;
            this.BtnGetData.ClickedImage = "SplitButtonClickedImage.gif";
            this.BtnGetData.ContextMenuStrip = this.SplitButtonDropDown;
            this.BtnGetData.DisabledImage = "SplitButtonDisabledImage.gif";
            this.BtnGetData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnGetData.FocusedImage = "Focused";
            this.BtnGetData.HoverImage = "SplitButtonHoverImage.gif";
            this.BtnGetData.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnGetData.ImageKey = "SplitButtonImage.gif";
            this.BtnGetData.Location = new System.Drawing.Point(6, 10);
            this.BtnGetData.Name = "BtnGetData";
            this.BtnGetData.NormalImage = "SplitButtonImage.gif";
            this.BtnGetData.Size = new System.Drawing.Size(151, 23);
            this.BtnGetData.TabIndex = 37;
            this.BtnGetData.Text = "Get Data";
            this.BtnGetData.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.BtnGetData.UseVisualStyleBackColor = false;
            this.BtnGetData.Click += new System.EventHandler(this.SplitButton1Click);
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.Location = new System.Drawing.Point(163, 10);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(26, 23);
            this.btnSettings.TabIndex = 38;
            this.btnSettings.Text = "...";
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Click += new System.EventHandler(this.BtnSettingsClick);
            // 
            // btnAccept
            // 
            this.btnAccept.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAccept.Location = new System.Drawing.Point(203, 10);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 39;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.BtnAcceptClick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(284, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 40;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.containerPanelButtons);
            this.panel.Controls.Add(this.lblScansList);
            this.panel.Controls.Add(this.PnlGraphSetup);
            this.panel.Controls.Add(this.lgScanList);
            this.panel.Controls.Add(this.lblTitle);
            this.panel.Controls.Add(this.SystemVScrollBar1);
            this.panel.Controls.Add(this.PnlScroll);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(773, 490);
            this.panel.TabIndex = 3;
            // 
            // lblScansList
            // 
            this.lblScansList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScansList.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblScansList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblScansList.Location = new System.Drawing.Point(483, 11);
            this.lblScansList.Name = "lblScansList";
            this.lblScansList.Size = new System.Drawing.Size(283, 20);
            this.lblScansList.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lblScansList.TabIndex = 17;
            this.lblScansList.Text = "Scans:";
            // 
            // GraphsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 490);
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(789, 524);
            this.Name = "GraphsPanel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Graphs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GraphsPanelFormClosing);
            this.Load += new System.EventHandler(this.GraphsPanel_Load);
            this.ResizeEnd += new System.EventHandler(this.GraphsResizeEnd);
            this.Leave += new System.EventHandler(this.GraphsPanelLeave);
            this.SplitButtonDropDown.ResumeLayout(false);
            this.PnlScroll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lgScanList)).EndInit();
            this.PnlGraphSetup.ResumeLayout(false);
            this.GbChartStyle.ResumeLayout(false);
            this.GbChartStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbShiftScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbScaleSpan)).EndInit();
            this.containerPanelButtons.ResumeLayout(false);
            this.containerPanelButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbReading)).EndInit();
            this.cpRawData.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.TrackBar tbScaleSpan;
        private System.Windows.Forms.TrackBar tbShiftScale;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblShiftScale;
        private System.Windows.Forms.Button btnLock;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip SplitButtonDropDown;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ImageList SplitButtonImages;
        private System.Windows.Forms.ToolStripMenuItem appendFromCacheToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDataToolStripMenuItem;
        private System.Windows.Forms.MaskedTextBox txtShiftLow;
        private System.Windows.Forms.MaskedTextBox txtShiftHigh;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX1;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbArea;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbLine;
        private DevComponents.DotNetBar.Controls.CheckBoxX RbColumn;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAutoScale;
        private System.Windows.Forms.Panel PnlGraphSetup;
        private DevComponents.DotNetBar.Controls.GroupPanel GbChartStyle;
        private System.Windows.Forms.Panel PnlScroll;
        private System.Windows.Forms.Panel GraphPanel;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX2;
        private System.Windows.Forms.VScrollBar SystemVScrollBar1;
        private DevComponents.DotNetBar.LabelX lblTitle;
        private System.Windows.Forms.Panel containerPanelButtons;
        private System.Windows.Forms.PictureBox pbReading;
        private DevComponents.DotNetBar.LabelX LblMessage;
        private System.Windows.Forms.Label LblTimer;
        private System.Windows.Forms.Panel cpRawData;
        private System.Windows.Forms.RichTextBox ebRawData;
        private DevComponents.DotNetBar.ButtonX BtnDownList;
        private DevComponents.DotNetBar.ButtonX BtnUpList;
        private DevComponents.DotNetBar.Controls.CheckBoxX ChkShowTerminal;
        private DevComponents.DotNetBar.Controls.CheckBoxX ChkShowRawData;
        private SplitButton BtnGetData;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel;
        private DevComponents.DotNetBar.LabelX lblScansList;
        internal DevComponents.DotNetBar.Controls.DataGridViewX lgScanList;
        private System.Windows.Forms.DataGridViewTextBoxColumn lgcScan1;
        private System.Windows.Forms.DataGridViewImageColumn lgImage1;
        private System.Windows.Forms.DataGridViewTextBoxColumn lgcDescription;
        private System.Windows.Forms.CheckBox ChkSameLengthScans;
        private System.Windows.Forms.MaskedTextBox MTxtSameLength;
        private System.Windows.Forms.Label LblPoints;
    }
}
