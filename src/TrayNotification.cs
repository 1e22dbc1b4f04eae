/*
 * Shows a small always-on-top window at the bottom right of the primary screen announcing a new
 * online order. Clicking its link asks the parent Main window to show that order's details. The
 * order string given to the constructor is stored as the click target and parsed as the order
 * number when the link is clicked. A three-second timer closes the window unless auto-closing has
 * been turned off through setIsAutoClosing.
 */
using System;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;

namespace telleVik
{
    /// <summary>
    /// Pop-up window shown when a new online order arrives.
    /// </summary>
    public class TrayNotification :TransDialog
    {
        protected string clickAction = "http://www.fenreno.com/";
        private Main m_parent;
        private Label label1;
        private Timer timer1;
        private LinkLabel linkLabel1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;

        private bool is_auto_closing = true;


        public TrayNotification(string orderStr,Main mP) : base(true)
        {
            m_parent = mP;
            // The order string replaces the default click target, so it must be a decimal order
            // number for a click to open anything.
            clickAction = orderStr;
            InitializeComponent();
        }

        public void setIsAutoClosing(bool b)
        {
            is_auto_closing = b;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void Notification_Load(object sender, EventArgs e)
        {
            // Place the window at the bottom right of the primary screen
            Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;

           int leftOfMonitor = workingRectangle.Right;
           int topOfMonitor = workingRectangle.Bottom;

           this.Left = leftOfMonitor - this.Width;
           this.Top = topOfMonitor - this.Height;



           if (Main.isGenericClient)
           {
               pictureBox1.Image = Properties.Resources.generic_large;
               pictureBox1.Left = 10;
           }

            timer1.Enabled = true;

            linkLabel1.Links.Add(0, clickAction.Length, clickAction);
        
        
        
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // With auto-closing off the timer keeps firing every three seconds, but the window
            // stays open.
            if (is_auto_closing)
            {
                this.Close();
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A non-numeric order string makes Convert.ToInt32 throw, and the empty catch then
                // ignores the click.
                m_parent.displayOrderDetailsInWindow(Convert.ToInt32(clickAction));
            }
            catch
            {
            }
            
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(236, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "You have received a \r\nnew online order.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // linkLabel1
            // 
            this.linkLabel1.LinkColor = System.Drawing.Color.Maroon;
            this.linkLabel1.Location = new System.Drawing.Point(220, 12);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(201, 27);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Click to open/view details";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::telleVik.Properties.Resources.logonew;
            this.pictureBox1.Location = new System.Drawing.Point(12, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(217, 108);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // TrayNotification
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(414, 108);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TrayNotification";
            this.Text = "You have received a new order.";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Notification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

    }
}
