namespace MPT3Configurator
{
    partial class TableDataPair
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

        private void InitializeComponent()
        {
            this.indexLabel = new System.Windows.Forms.Label();
            this.xTextBox = new System.Windows.Forms.TextBox();
            this.yTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // indexLabel
            // 
            this.indexLabel.Location = new System.Drawing.Point(0, 3);
            this.indexLabel.Name = "indexLabel";
            this.indexLabel.Size = new System.Drawing.Size(27, 13);
            this.indexLabel.TabIndex = 0;
            this.indexLabel.Text = "0";
            this.indexLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // xTextBox
            // 
            this.xTextBox.Location = new System.Drawing.Point(30, 0);
            this.xTextBox.Name = "xTextBox";
            this.xTextBox.Size = new System.Drawing.Size(58, 20);
            this.xTextBox.TabIndex = 1;
            this.xTextBox.Text = "0";
            this.xTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.xTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // yTextBox
            // 
            this.yTextBox.Location = new System.Drawing.Point(94, 0);
            this.yTextBox.Name = "yTextBox";
            this.yTextBox.Size = new System.Drawing.Size(64, 20);
            this.yTextBox.TabIndex = 2;
            this.yTextBox.Text = "0";
            this.yTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.yTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // TableDataPair
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.yTextBox);
            this.Controls.Add(this.xTextBox);
            this.Controls.Add(this.indexLabel);
            this.Name = "TableDataPair";
            this.Size = new System.Drawing.Size(158, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label indexLabel;
        private System.Windows.Forms.TextBox xTextBox;
        private System.Windows.Forms.TextBox yTextBox;
    }
}
