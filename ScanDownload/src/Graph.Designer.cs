namespace ScanDownload
{
    partial class Graph
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.DataVisualization.Charting.Chart chrtData;
        private NetSpell.SpellChecker.Dictionary.WordDictionary wordDictionary;
        private NetSpell.SpellChecker.Spelling spelling;
        protected internal System.Windows.Forms.RichTextBox edComments;
        private System.Windows.Forms.Label lblGSMPart1;
        private System.Windows.Forms.Label lblVarPart1;
        private System.Windows.Forms.Label lblVarPart2;
        private System.Windows.Forms.Label lblGSMPart2;
        private System.Windows.Forms.Label lblVarPart3;
        private System.Windows.Forms.Label lblGSMPart3;
        private System.Windows.Forms.Label lblFooterF;
        private System.Windows.Forms.Label lblFooterC;
        private System.Windows.Forms.Label lblFooterB;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editPointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletePointToolStripMenuItem;
        internal System.Windows.Forms.TextBox txtHeading;
        private System.Windows.Forms.NumericUpDown udHigh;
        private System.Windows.Forms.NumericUpDown udLow;
        protected internal System.Windows.Forms.Button btnRemove;
        protected internal System.Windows.Forms.Button btnEditPoints;
        protected internal System.Windows.Forms.Button btnSpell;
        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.Label lblHeading;
        protected internal DevComponents.DotNetBar.LabelX LblNumber;
        protected internal DevComponents.DotNetBar.LabelX lblScanType1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chrtData = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.wordDictionary = new NetSpell.SpellChecker.Dictionary.WordDictionary(this.components);
            this.spelling = new NetSpell.SpellChecker.Spelling(this.components);
            this.edComments = new System.Windows.Forms.RichTextBox();
            this.lblGSMPart1 = new System.Windows.Forms.Label();
            this.lblVarPart1 = new System.Windows.Forms.Label();
            this.lblVarPart2 = new System.Windows.Forms.Label();
            this.lblGSMPart2 = new System.Windows.Forms.Label();
            this.lblVarPart3 = new System.Windows.Forms.Label();
            this.lblGSMPart3 = new System.Windows.Forms.Label();
            this.lblFooterF = new System.Windows.Forms.Label();
            this.lblFooterC = new System.Windows.Forms.Label();
            this.lblFooterB = new System.Windows.Forms.Label();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtHeading = new System.Windows.Forms.TextBox();
            this.udHigh = new System.Windows.Forms.NumericUpDown();
            this.udLow = new System.Windows.Forms.NumericUpDown();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEditPoints = new System.Windows.Forms.Button();
            this.btnSpell = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblHeading = new System.Windows.Forms.Label();
            this.LblNumber = new DevComponents.DotNetBar.LabelX();
            this.lblScanType1 = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)(this.chrtData)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLow)).BeginInit();
            this.SuspendLayout();
            // 
            // chrtData
            // 
            this.chrtData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chrtData.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.chrtData.BorderSkin.BackColor = System.Drawing.Color.White;
            this.chrtData.BorderSkin.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            this.chrtData.BorderSkin.BackSecondaryColor = System.Drawing.SystemColors.ActiveCaption;
            this.chrtData.BorderSkin.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.chrtData.BorderSkin.PageColor = System.Drawing.SystemColors.ActiveCaption;
            chartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelAutoFitMaxFontSize = 8;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.LabelStyle.Interval = 0D;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorGrid.Interval = 0D;
            chartArea1.AxisX.MajorTickMark.Interval = 40D;
            chartArea1.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.LabelStyle.Interval = 0D;
            chartArea1.AxisY.MajorGrid.Interval = 0D;
            chartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartArea1.AxisY.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisY.MajorTickMark.Interval = 0D;
            chartArea1.AxisY.MaximumAutoSize = 50F;
            chartArea1.Name = "ChartArea1";
            this.chrtData.ChartAreas.Add(chartArea1);
            this.chrtData.Location = new System.Drawing.Point(6, 24);
            this.chrtData.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.chrtData.Name = "chrtData";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Color = System.Drawing.Color.Transparent;
            series1.EmptyPointStyle.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            series1.Name = "Series1";
            this.chrtData.Series.Add(series1);
            this.chrtData.Size = new System.Drawing.Size(352, 249);
            this.chrtData.TabIndex = 1;
            this.chrtData.Text = "chart1";
            this.chrtData.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(this.ChrtDataGetToolTipText);
            this.chrtData.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.ChrtDataAxisViewChanged);
            this.chrtData.Click += new System.EventHandler(this.ChrtDataClick);
            this.chrtData.DoubleClick += new System.EventHandler(this.ChrtDataDoubleClick);
            this.chrtData.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ChrtDataMouseDoubleClick);
            this.chrtData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChrtDataMouseDown);
            this.chrtData.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChrtDataMouseMove);
            this.chrtData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ChrtDataMouseUp);
            // 
            // wordDictionary
            // 
            this.wordDictionary.DictionaryFolder = "tsrdt\\dic";
            // 
            // spelling
            // 
            this.spelling.Dictionary = this.wordDictionary;
            this.spelling.DeletedWord += new NetSpell.SpellChecker.Spelling.DeletedWordEventHandler(this.SpellingDeletedWord);
            this.spelling.ReplacedWord += new NetSpell.SpellChecker.Spelling.ReplacedWordEventHandler(this.SpellingReplacedWord);
            // 
            // edComments
            // 
            this.edComments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edComments.AutoWordSelection = true;
            this.edComments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edComments.Enabled = false;
            this.edComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edComments.Location = new System.Drawing.Point(6, 324);
            this.edComments.Name = "edComments";
            this.edComments.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.edComments.Size = new System.Drawing.Size(268, 48);
            this.edComments.TabIndex = 15;
            this.edComments.Text = "";
            this.edComments.Enter += new System.EventHandler(this.EdCommentsEnter);
            this.edComments.Leave += new System.EventHandler(this.EdCommentsLeave);
            // 
            // lblGSMPart1
            // 
            this.lblGSMPart1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblGSMPart1.AutoSize = true;
            this.lblGSMPart1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGSMPart1.Location = new System.Drawing.Point(48, 289);
            this.lblGSMPart1.Name = "lblGSMPart1";
            this.lblGSMPart1.Size = new System.Drawing.Size(80, 13);
            this.lblGSMPart1.TabIndex = 16;
            this.lblGSMPart1.Text = "Ave:  000 GSM";
            // 
            // lblVarPart1
            // 
            this.lblVarPart1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblVarPart1.AutoSize = true;
            this.lblVarPart1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVarPart1.Location = new System.Drawing.Point(48, 304);
            this.lblVarPart1.Name = "lblVarPart1";
            this.lblVarPart1.Size = new System.Drawing.Size(83, 13);
            this.lblVarPart1.TabIndex = 17;
            this.lblVarPart1.Text = "%Var:  000.00%";
            // 
            // lblVarPart2
            // 
            this.lblVarPart2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblVarPart2.AutoSize = true;
            this.lblVarPart2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVarPart2.Location = new System.Drawing.Point(153, 304);
            this.lblVarPart2.Name = "lblVarPart2";
            this.lblVarPart2.Size = new System.Drawing.Size(83, 13);
            this.lblVarPart2.TabIndex = 19;
            this.lblVarPart2.Text = "%Var:  000.00%";
            // 
            // lblGSMPart2
            // 
            this.lblGSMPart2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblGSMPart2.AutoSize = true;
            this.lblGSMPart2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGSMPart2.Location = new System.Drawing.Point(153, 289);
            this.lblGSMPart2.Name = "lblGSMPart2";
            this.lblGSMPart2.Size = new System.Drawing.Size(80, 13);
            this.lblGSMPart2.TabIndex = 18;
            this.lblGSMPart2.Text = "Ave:  000 GSM";
            // 
            // lblVarPart3
            // 
            this.lblVarPart3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblVarPart3.AutoSize = true;
            this.lblVarPart3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVarPart3.Location = new System.Drawing.Point(263, 304);
            this.lblVarPart3.Name = "lblVarPart3";
            this.lblVarPart3.Size = new System.Drawing.Size(83, 13);
            this.lblVarPart3.TabIndex = 21;
            this.lblVarPart3.Text = "%Var:  000.00%";
            // 
            // lblGSMPart3
            // 
            this.lblGSMPart3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblGSMPart3.AutoSize = true;
            this.lblGSMPart3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGSMPart3.Location = new System.Drawing.Point(263, 289);
            this.lblGSMPart3.Name = "lblGSMPart3";
            this.lblGSMPart3.Size = new System.Drawing.Size(80, 13);
            this.lblGSMPart3.TabIndex = 20;
            this.lblGSMPart3.Text = "Ave:  000 GSM";
            // 
            // lblFooterF
            // 
            this.lblFooterF.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblFooterF.AutoSize = true;
            this.lblFooterF.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFooterF.Location = new System.Drawing.Point(80, 275);
            this.lblFooterF.Name = "lblFooterF";
            this.lblFooterF.Size = new System.Drawing.Size(11, 9);
            this.lblFooterF.TabIndex = 22;
            this.lblFooterF.Text = "F";
            // 
            // lblFooterC
            // 
            this.lblFooterC.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblFooterC.AutoSize = true;
            this.lblFooterC.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFooterC.Location = new System.Drawing.Point(188, 277);
            this.lblFooterC.Name = "lblFooterC";
            this.lblFooterC.Size = new System.Drawing.Size(12, 9);
            this.lblFooterC.TabIndex = 23;
            this.lblFooterC.Text = "C";
            // 
            // lblFooterB
            // 
            this.lblFooterB.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblFooterB.AutoSize = true;
            this.lblFooterB.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFooterB.Location = new System.Drawing.Point(298, 277);
            this.lblFooterB.Name = "lblFooterB";
            this.lblFooterB.Size = new System.Drawing.Size(11, 9);
            this.lblFooterB.TabIndex = 24;
            this.lblFooterB.Text = "B";
            // 
            // fontDialog1
            // 
            this.fontDialog1.Color = System.Drawing.SystemColors.ControlText;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.SkyBlue;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editPointToolStripMenuItem,
            this.deletePointToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(139, 48);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuStrip1ItemClicked);
            // 
            // editPointToolStripMenuItem
            // 
            this.editPointToolStripMenuItem.Name = "editPointToolStripMenuItem";
            this.editPointToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.editPointToolStripMenuItem.Text = "Edit Point";
            // 
            // deletePointToolStripMenuItem
            // 
            this.deletePointToolStripMenuItem.Name = "deletePointToolStripMenuItem";
            this.deletePointToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.deletePointToolStripMenuItem.Text = "Delete Point";
            // 
            // txtHeading
            // 
            this.txtHeading.Location = new System.Drawing.Point(118, 23);
            this.txtHeading.Name = "txtHeading";
            this.txtHeading.Size = new System.Drawing.Size(204, 18);
            this.txtHeading.TabIndex = 26;
            this.txtHeading.Visible = false;
            this.txtHeading.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TxtHeadingKeyUp);
            this.txtHeading.Leave += new System.EventHandler(this.TxtHeadingLeave);
            // 
            // udHigh
            // 
            this.udHigh.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udHigh.Location = new System.Drawing.Point(6, 24);
            this.udHigh.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.udHigh.Name = "udHigh";
            this.udHigh.Size = new System.Drawing.Size(18, 18);
            this.udHigh.TabIndex = 27;
            this.udHigh.Tag = "Max";
            this.udHigh.Visible = false;
            this.udHigh.ValueChanged += new System.EventHandler(this.UdHighValueChanged);
            this.udHigh.Click += new System.EventHandler(this.UdHighClick);
            // 
            // udLow
            // 
            this.udLow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.udLow.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udLow.Location = new System.Drawing.Point(6, 255);
            this.udLow.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.udLow.Name = "udLow";
            this.udLow.Size = new System.Drawing.Size(18, 18);
            this.udLow.TabIndex = 28;
            this.udLow.Tag = "Min";
            this.udLow.Visible = false;
            this.udLow.ValueChanged += new System.EventHandler(this.UdLowValueChanged);
            this.udLow.Click += new System.EventHandler(this.UdLowClick);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.Location = new System.Drawing.Point(6, 0);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(78, 21);
            this.btnRemove.TabIndex = 29;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.BtnRemoveClick);
            // 
            // btnEditPoints
            // 
            this.btnEditPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditPoints.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnEditPoints.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEditPoints.Location = new System.Drawing.Point(280, 323);
            this.btnEditPoints.Name = "btnEditPoints";
            this.btnEditPoints.Size = new System.Drawing.Size(75, 21);
            this.btnEditPoints.TabIndex = 25;
            this.btnEditPoints.Text = "Edit Scale";
            this.btnEditPoints.UseVisualStyleBackColor = false;
            this.btnEditPoints.Click += new System.EventHandler(this.BtnEditPointsClick);
            // 
            // btnSpell
            // 
            this.btnSpell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSpell.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnSpell.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSpell.Location = new System.Drawing.Point(280, 347);
            this.btnSpell.Name = "btnSpell";
            this.btnSpell.Size = new System.Drawing.Size(75, 21);
            this.btnSpell.TabIndex = 12;
            this.btnSpell.Text = "Spell Check";
            this.btnSpell.UseVisualStyleBackColor = false;
            this.btnSpell.Click += new System.EventHandler(this.BtnSpellClick);
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblHeading.Location = new System.Drawing.Point(115, 3);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(48, 13);
            this.lblHeading.TabIndex = 30;
            this.lblHeading.Text = "Sample";
            this.lblHeading.Click += new System.EventHandler(this.LblHeadingClick);
            this.lblHeading.DoubleClick += new System.EventHandler(this.LblHeadingDoubleClick);
            // 
            // LblNumber
            // 
            this.LblNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LblNumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LblNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LblNumber.Location = new System.Drawing.Point(334, 0);
            this.LblNumber.Name = "LblNumber";
            this.LblNumber.Size = new System.Drawing.Size(30, 24);
            this.LblNumber.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LblNumber.TabIndex = 31;
            this.LblNumber.Text = "00";
            this.LblNumber.TextAlignment = System.Drawing.StringAlignment.Center;
            this.LblNumber.Click += new System.EventHandler(this.LblNumberClick);
            // 
            // lblScanType1
            // 
            this.lblScanType1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScanType1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblScanType1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblScanType1.Location = new System.Drawing.Point(84, 0);
            this.lblScanType1.Name = "lblScanType1";
            this.lblScanType1.Size = new System.Drawing.Size(30, 24);
            this.lblScanType1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.lblScanType1.TabIndex = 32;
            this.lblScanType1.Text = "FFT";
            this.lblScanType1.TextAlignment = System.Drawing.StringAlignment.Center;
            this.lblScanType1.Visible = false;
            // 
            // Graph
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblScanType1);
            this.Controls.Add(this.LblNumber);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.btnSpell);
            this.Controls.Add(this.btnEditPoints);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.udLow);
            this.Controls.Add(this.udHigh);
            this.Controls.Add(this.txtHeading);
            this.Controls.Add(this.lblFooterB);
            this.Controls.Add(this.lblFooterC);
            this.Controls.Add(this.lblFooterF);
            this.Controls.Add(this.lblVarPart3);
            this.Controls.Add(this.lblGSMPart3);
            this.Controls.Add(this.lblVarPart2);
            this.Controls.Add(this.lblGSMPart2);
            this.Controls.Add(this.lblVarPart1);
            this.Controls.Add(this.lblGSMPart1);
            this.Controls.Add(this.edComments);
            this.Controls.Add(this.chrtData);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.Name = "Graph";
            this.Size = new System.Drawing.Size(364, 377);
            this.Load += new System.EventHandler(this.GraphLoad);
            this.Click += new System.EventHandler(this.GraphClick);
            this.Resize += new System.EventHandler(this.GraphResize);
            ((System.ComponentModel.ISupportInitialize)(this.chrtData)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
