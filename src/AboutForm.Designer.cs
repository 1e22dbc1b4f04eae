namespace telleVik
{
    partial class AboutForm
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
            this.logo = new System.Windows.Forms.PictureBox();
            this.productName = new System.Windows.Forms.Label();
            this.version = new System.Windows.Forms.Label();
            this.ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // logo
            // 
            this.logo.Image = global::telleVik.Properties.Resources.logonew;
            this.logo.Location = new System.Drawing.Point(41, 12);
            this.logo.Size = new System.Drawing.Size(217, 108);
            this.logo.Name = "logo";
            this.logo.TabIndex = 0;
            // 
            // productName
            // 
            this.productName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.productName.Location = new System.Drawing.Point(12, 128);
            this.productName.Size = new System.Drawing.Size(276, 20);
            this.productName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.productName.Name = "productName";
            this.productName.TabIndex = 1;
            // 
            // version
            // 
            this.version.Location = new System.Drawing.Point(12, 150);
            this.version.Size = new System.Drawing.Size(276, 20);
            this.version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.version.Name = "version";
            this.version.TabIndex = 2;
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(112, 180);
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.Text = "OK";
            this.ok.UseVisualStyleBackColor = true;
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Name = "ok";
            this.ok.TabIndex = 3;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ok;
            this.ClientSize = new System.Drawing.Size(300, 215);
            this.Controls.Add(this.logo);
            this.Controls.Add(this.productName);
            this.Controls.Add(this.version);
            this.Controls.Add(this.ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox logo;
        private System.Windows.Forms.Label productName;
        private System.Windows.Forms.Label version;
        private System.Windows.Forms.Button ok;
    }
}
