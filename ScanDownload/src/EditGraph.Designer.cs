namespace ScanDownload
{
    partial class EditGraph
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
            this.lblHeading = new System.Windows.Forms.Label();
            this.txtHeading = new System.Windows.Forms.TextBox();
            this.lblComments = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.udMax = new System.Windows.Forms.NumericUpDown();
            this.lblMin = new System.Windows.Forms.Label();
            this.udMin = new System.Windows.Forms.NumericUpDown();
            this.dgvPoints = new System.Windows.Forms.DataGridView();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.udMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Location = new System.Drawing.Point(12, 15);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Text = "Heading";
            // 
            // txtHeading
            // 
            this.txtHeading.Location = new System.Drawing.Point(110, 12);
            this.txtHeading.Name = "txtHeading";
            this.txtHeading.Size = new System.Drawing.Size(232, 20);
            this.txtHeading.TabIndex = 0;
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.Location = new System.Drawing.Point(12, 41);
            this.lblComments.Name = "lblComments";
            this.lblComments.Text = "Comments";
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(110, 38);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(232, 50);
            this.txtComments.TabIndex = 1;
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new System.Drawing.Point(12, 99);
            this.lblMax.Name = "lblMax";
            this.lblMax.Text = "Max";
            // 
            // udMax
            // 
            this.udMax.DecimalPlaces = 2;
            this.udMax.Location = new System.Drawing.Point(110, 96);
            this.udMax.Maximum = new decimal(new int[] {1000000000, 0, 0, 0});
            this.udMax.Minimum = new decimal(new int[] {1000000000, 0, 0, -2147483648});
            this.udMax.Name = "udMax";
            this.udMax.Size = new System.Drawing.Size(120, 20);
            this.udMax.TabIndex = 2;
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Location = new System.Drawing.Point(12, 125);
            this.lblMin.Name = "lblMin";
            this.lblMin.Text = "Min";
            // 
            // udMin
            // 
            this.udMin.DecimalPlaces = 2;
            this.udMin.Location = new System.Drawing.Point(110, 122);
            this.udMin.Maximum = new decimal(new int[] {1000000000, 0, 0, 0});
            this.udMin.Minimum = new decimal(new int[] {1000000000, 0, 0, -2147483648});
            this.udMin.Name = "udMin";
            this.udMin.Size = new System.Drawing.Size(120, 20);
            this.udMin.TabIndex = 3;
            // 
            // dgvPoints
            // 
            this.dgvPoints.AllowUserToAddRows = false;
            this.dgvPoints.AllowUserToDeleteRows = false;
            this.dgvPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colValue});
            this.dgvPoints.Location = new System.Drawing.Point(12, 150);
            this.dgvPoints.Name = "dgvPoints";
            this.dgvPoints.Size = new System.Drawing.Size(330, 220);
            this.dgvPoints.TabIndex = 4;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.ValueType = typeof(float);
            this.colValue.Width = 200;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(186, 380);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(267, 380);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // EditGraph
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 415);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.txtHeading);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.udMax);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.udMin);
            this.Controls.Add(this.dgvPoints);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditGraph";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Scale";
            ((System.ComponentModel.ISupportInitialize)(this.udMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.TextBox txtHeading;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.NumericUpDown udMax;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.NumericUpDown udMin;
        private System.Windows.Forms.DataGridView dgvPoints;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
