namespace telleVik {
    partial class FreePOSForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FreePOSForm));
            this.label1 = new System.Windows.Forms.Label();
            this.file_path = new System.Windows.Forms.TextBox();
            this.save_changes = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.olo_path = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Path to FreePOS Installation:";
            // 
            // file_path
            // 
            this.file_path.Location = new System.Drawing.Point(162, 34);
            this.file_path.Name = "file_path";
            this.file_path.Size = new System.Drawing.Size(180, 20);
            this.file_path.TabIndex = 1;
            this.file_path.Click += new System.EventHandler(this.file_path_Click);
            this.file_path.Enter += new System.EventHandler(this.file_path_Click);
            // 
            // save_changes
            // 
            this.save_changes.Location = new System.Drawing.Point(162, 131);
            this.save_changes.Name = "save_changes";
            this.save_changes.Size = new System.Drawing.Size(75, 26);
            this.save_changes.TabIndex = 2;
            this.save_changes.Text = "Save Changes";
            this.save_changes.UseVisualStyleBackColor = true;
            this.save_changes.Click += new System.EventHandler(this.save_changes_Click);
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(244, 131);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 26);
            this.cancel.TabIndex = 3;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // olo_path
            // 
            this.olo_path.Location = new System.Drawing.Point(162, 86);
            this.olo_path.Name = "olo_path";
            this.olo_path.Size = new System.Drawing.Size(180, 20);
            this.olo_path.TabIndex = 5;
            this.olo_path.Click += new System.EventHandler(this.olo_path_Click);
            this.olo_path.Enter += new System.EventHandler(this.olo_path_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Path to OLO Directory:";
            // 
            // FreePOSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 361);
            this.Controls.Add(this.olo_path);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.save_changes);
            this.Controls.Add(this.file_path);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(378, 397);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(378, 397);
            this.Name = "FreePOSForm";
            this.ShowInTaskbar = false;
            this.Text = "FreePOS Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox file_path;
        private System.Windows.Forms.Button save_changes;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.TextBox olo_path;
        private System.Windows.Forms.Label label2;
    }
}
