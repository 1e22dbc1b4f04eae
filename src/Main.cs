/*
 * Runs the desktop order monitor window: a login panel that, once the server accepts the
 * credentials, gives way to an embedded browser showing server-supplied pages. After a successful
 * login, a 35-second timer calls getOrderList, as does the login itself. getOrderList posts the
 * session credentials and client GUID to default_url and parses the reply with OrderXmlHelper. It
 * then plays an alert, shows a tray balloon, and prints each new order or writes it to an .olo
 * file, reporting print results back to the server. Static fields hold the session credentials,
 * the last HTTP error and the last balloon order id that these calls share. Page script in the
 * browser calls the public methods directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection; 
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Printing;
using daReport;
using System.Security.Cryptography;

namespace telleVik
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]   // required so the browser control's scripts can call this form.

    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class Main : Form
    {
        /// <summary>
        /// Passed with initVector to RijndaelEnhanced in the constructor to decrypt the saved
        /// password. If decryption throws, the catch there leaves both login fields empty.
        /// </summary>
        public const string passPhrase = "PLACEHOLDER_PASS_PHRASE";        // can be any string
        public const string initVector = "PLACEHOLDER_IV16";        // must be 16 bytes

        /// <summary>
        /// Set after a successful login, or by RememberLoginCredentials, and URL-encoded into every
        /// later post. Until then they are empty strings, so earlier posts carry blank credentials.
        /// </summary>
        public static string sessionUsername = "";
        public static string sessionPassword = "";
        /// <summary>
        /// When true, the constructor swaps the icon, window title, tray tooltip, wait text and
        /// splash background.
        /// </summary>
        public static bool isGenericClient = false;
        /// <summary>
        /// Gates every Utilities.LogMessageToFile call in this class except the two in the
        /// exception handlers of cancelLocations and mTimer_Elapsed.
        /// </summary>
        public static bool isDebug = true;
        /// <summary>
        /// Switches the poll request to form=freepos, routes orders to .olo files instead of
        /// printers, and controls which POS menu items are enabled.
        /// </summary>
        public static bool isFreePOSClient = false;
        public static bool isTestVersion = false;
        /// <summary>
        /// When false, polls still print and notify but do not replace browser.DocumentText. This
        /// keeps a location-selection page on screen; configure locations clears it and
        /// cancelLocations sets it again.
        /// </summary>
        private static Boolean updateBrowserPeriodically = true;

        /// <summary>
        /// Created on each successful login, with Elapsed marshalled to this form through
        /// SynchronizingObject.
        /// </summary>
        public static System.Timers.Timer mTimer = null;

        /// <summary>
        /// Soid of the most recent order shown in a balloon, read when the balloon is clicked. Each
        /// new order overwrites it, and 0 means no balloon has carried an order yet.
        /// </summary>
        public static int lastNotifyOrderId = 0;

        /*********************************/
        /*  MAIN APPLICATION ENDPOINTS   */
        /*********************************/
        public static string check_status_url = Properties.Settings.Default.ServerUrl + "desktop/?form=getlastlogin";
        /// <summary>
        /// Every request in this class is posted here and told apart only by its form= field.
        /// </summary>
        public static string default_url = Properties.Settings.Default.ServerUrl + "ordermonitor/";
        /// <summary>
        /// Opened in the default browser after a menu upload, with an lt query parameter appended.
        /// </summary>
        public static string menuImportURL = Properties.Settings.Default.ServerUrl + "admin/?form=importfreepos";

        /// <summary>
        /// Plays the alert sound off the UI thread. playAudioAlert checks IsBusy so that a second
        /// alert is skipped while one is still running.
        /// </summary>
        private static BackgroundWorker notificationWorker = new BackgroundWorker();

        /// <summary>
        /// Maps a display name to a .wav file name, which playAudioAlert looks up under the common
        /// program files folders. Filled in the constructor.
        /// </summary>
        public static Hashtable availableSounds = new Hashtable();

        /// <summary>
        /// Set only in the generic-client branch of the constructor, and only when the embedded
        /// icon loads.
        /// </summary>
        public static System.Drawing.Icon ico = null;

        /// <summary>
        /// Every .olo file name handed out in this process, used by printToFreePOS to make names
        /// unique. The code only adds to it, so it lasts for the whole process.
        /// </summary>
        public static System.Collections.ArrayList pos_file_names = new System.Collections.ArrayList();

        /// <summary>
        /// Read after Utilities.doHttpPost; callers treat a non-null value as a failed request,
        /// show it, then reset it to null so the next check starts clean.
        /// </summary>
        public static string lastHttpError = null;

        private System.ComponentModel.IContainer components;
        private WebBrowser browser;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem1;
        private ToolStripMenuItem exitToolStripMenuItem1;
        private ContextMenuStrip contextMenuStrip1;
        private NotifyIcon notifyIcon1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem preToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem configureLocationsToolStripMenuItem;
        private Panel panel1;
        private Label label1;
        private PictureBox pictureBox1;
        private ToolStripMenuItem additionalOptionsToolStripMenuItem;
        private ToolStripMenuItem restartApplicationToolStripMenuItem;

        private Panel panel2;
        private Label password;
        private Label username;
        private TextBox passwordInput;
        private TextBox usernameInput;
        private Label label2;
        private Button loginButton;
        private CheckBox remember_login;
        private ToolStripMenuItem importFreePOSMenuToolStripMenuItem;
        private ToolStripMenuItem freePOSConfigToolStripMenuItem;

        /// <summary>
        /// Replaced by playAudioAlert when the chosen sound file is found. If the file is not
        /// found, it keeps the previous alert's player, or null.
        /// </summary>
        public static System.Media.SoundPlayer player;

        /// <summary>
        /// First folder searched for the sound file; the second is the x86 Program Files folder
        /// plus Common Files.
        /// </summary>
        private string soundPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
        private string x86SoundPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");

        /// <summary>
        /// The tray context menu and the tray icon were created on components, so disposing it
        /// releases them and removes the tray icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form. panel1 (the splash and login panel) is added before browser and covers
        /// it until getOrderList hides it. The tray Preferences item and Edit &gt; Printing
        /// Preferences both use preferencesToolStripMenuItem_Click, and both exit items use
        /// exitToolStripMenuItem1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.additionalOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureLocationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importFreePOSMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.freePOSConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browser = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.remember_login = new System.Windows.Forms.CheckBox();
            this.loginButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.Label();
            this.username = new System.Windows.Forms.Label();
            this.passwordInput = new System.Windows.Forms.TextBox();
            this.usernameInput = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem1
            // 
            this.openToolStripMenuItem1.Name = "openToolStripMenuItem1";
            this.openToolStripMenuItem1.Size = new System.Drawing.Size(110, 22);
            this.openToolStripMenuItem1.Text = "Open";
            this.openToolStripMenuItem1.Click += new System.EventHandler(this.openToolStripMenuItem1_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(110, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.openToolStripMenuItem1,
            this.exitToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(111, 70);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "fenreNo.com Order Monitor";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.NotifyIcon1_BalloonTipClicked);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(451, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restartApplicationToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // restartApplicationToolStripMenuItem
            // 
            this.restartApplicationToolStripMenuItem.Name = "restartApplicationToolStripMenuItem";
            this.restartApplicationToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.restartApplicationToolStripMenuItem.Text = "Restart Application";
            this.restartApplicationToolStripMenuItem.Click += new System.EventHandler(this.restartApplicationToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::telleVik.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preToolStripMenuItem,
            this.additionalOptionsToolStripMenuItem,
            this.configureLocationsToolStripMenuItem,
            this.importFreePOSMenuToolStripMenuItem,
            this.freePOSConfigToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // preToolStripMenuItem
            // 
            this.preToolStripMenuItem.Image = global::telleVik.Properties.Resources.fileprint;
            this.preToolStripMenuItem.Name = "preToolStripMenuItem";
            this.preToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.preToolStripMenuItem.Text = "&Printing Preferences";
            this.preToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // additionalOptionsToolStripMenuItem
            // 
            this.additionalOptionsToolStripMenuItem.Image = global::telleVik.Properties.Resources.lin_agt_wrench;
            this.additionalOptionsToolStripMenuItem.Name = "additionalOptionsToolStripMenuItem";
            this.additionalOptionsToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.additionalOptionsToolStripMenuItem.Text = "Additional Options";
            this.additionalOptionsToolStripMenuItem.Click += new System.EventHandler(this.additionalOptionsToolStripMenuItem_Click);
            // 
            // configureLocationsToolStripMenuItem
            // 
            this.configureLocationsToolStripMenuItem.Image = global::telleVik.Properties.Resources.agt_home;
            this.configureLocationsToolStripMenuItem.Name = "configureLocationsToolStripMenuItem";
            this.configureLocationsToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.configureLocationsToolStripMenuItem.Text = "Configure Locations";
            this.configureLocationsToolStripMenuItem.Click += new System.EventHandler(this.configureLocationsToolStripMenuItem_Click);
            // 
            // importFreePOSMenuToolStripMenuItem
            // 
            this.importFreePOSMenuToolStripMenuItem.Name = "importFreePOSMenuToolStripMenuItem";
            this.importFreePOSMenuToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.importFreePOSMenuToolStripMenuItem.Text = "Import FreePOS Menu";
            this.importFreePOSMenuToolStripMenuItem.Click += new System.EventHandler(this.importFreePOSMenuToolStripMenuItem_Click);
            // 
            // freePOSConfigToolStripMenuItem
            // 
            this.freePOSConfigToolStripMenuItem.Name = "freePOSConfigToolStripMenuItem";
            this.freePOSConfigToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.freePOSConfigToolStripMenuItem.Text = "FreePOS Config";
            this.freePOSConfigToolStripMenuItem.Click += new System.EventHandler(this.freePOSConfigToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.aboutToolStripMenuItem.Image = global::telleVik.Properties.Resources.documentinfo;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.IsWebBrowserContextMenuEnabled = false;
            this.browser.Location = new System.Drawing.Point(0, 24);
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.Size = new System.Drawing.Size(451, 337);
            this.browser.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.BackColor = System.Drawing.Color.Maroon;
            this.panel1.BackgroundImage = global::telleVik.Properties.Resources.logonew;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.ForeColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(451, 337);
            this.panel1.TabIndex = 7;
            this.panel1.Tag = "";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Maroon;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.remember_login);
            this.panel2.Controls.Add(this.loginButton);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.password);
            this.panel2.Controls.Add(this.username);
            this.panel2.Controls.Add(this.passwordInput);
            this.panel2.Controls.Add(this.usernameInput);
            this.panel2.Location = new System.Drawing.Point(10, 11);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(430, 95);
            this.panel2.TabIndex = 2;
            // 
            // remember_login
            // 
            this.remember_login.AutoSize = true;
            this.remember_login.Location = new System.Drawing.Point(138, 68);
            this.remember_login.Name = "remember_login";
            this.remember_login.Size = new System.Drawing.Size(161, 17);
            this.remember_login.TabIndex = 5;
            this.remember_login.Text = "Remember Login Credentials";
            this.remember_login.UseVisualStyleBackColor = true;
            // 
            // loginButton
            // 
            this.loginButton.Location = new System.Drawing.Point(343, 37);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(75, 23);
            this.loginButton.TabIndex = 3;
            this.loginButton.Text = "Login";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(145, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 24);
            this.label2.TabIndex = 4;
            this.label2.Text = "Please Log In";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // password
            // 
            this.password.AutoSize = true;
            this.password.Location = new System.Drawing.Point(173, 42);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(56, 13);
            this.password.TabIndex = 3;
            this.password.Text = "Password:";
            // 
            // username
            // 
            this.username.AutoSize = true;
            this.username.Location = new System.Drawing.Point(5, 42);
            this.username.Name = "username";
            this.username.Size = new System.Drawing.Size(58, 13);
            this.username.TabIndex = 2;
            this.username.Text = "Username:";
            // 
            // passwordInput
            // 
            this.passwordInput.Location = new System.Drawing.Point(232, 38);
            this.passwordInput.Name = "passwordInput";
            this.passwordInput.Size = new System.Drawing.Size(100, 20);
            this.passwordInput.TabIndex = 1;
            this.passwordInput.UseSystemPasswordChar = true;
            // 
            // usernameInput
            // 
            this.usernameInput.Location = new System.Drawing.Point(66, 38);
            this.usernameInput.Name = "usernameInput";
            this.usernameInput.Size = new System.Drawing.Size(100, 20);
            this.usernameInput.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::telleVik.Properties.Resources._1_1;
            this.pictureBox1.Location = new System.Drawing.Point(218, 287);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(101, 240);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(251, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while the fenreNo.com \r\nservers are contacted.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 361);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.browser);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(650, 800);
            this.MinimumSize = new System.Drawing.Size(459, 388);
            this.Name = "Main";
            this.Text = "fenreNo Order Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Resize += new System.EventHandler(this.Main_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /* Constructors */
        public Main()
        {
            // Must run first because every later step sets properties on the menu items, tray
            // icon, labels or browser.
            InitializeComponent();
            /* is another instance running? Don't allow duplicate apps */
            if (this.checkForMultipleInstances())
            {
                // A duplicate process closes and exits here, and return skips settings upgrades,
                // GUID creation and auto-login.
                Close();
                Application.Exit();
                return;
            }

            /** upgrade settings if we are required to **/
            if (Properties.Settings.Default.UpgradeRequired == true)
            { 
                /** upgrade properties **/
                Properties.Settings.Default.Upgrade();
                // Clearing the flag and saving makes later starts skip the Upgrade call until the
                // flag is set again.
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            if (isDebug)
            {
                Utilities.LogMessageToFile("Starting Order Monitor");
            }

            /** startup check-up on stuff */
            try
            {

                /** Set default icon **/
                if (isGenericClient)
                {
                    // Cleared first so the form falls back to the default icon if the embedded
                    // generic icon is missing or fails to load. In that case the tray icon and
                    // Main.ico keep their earlier values.
                    this.Icon = null;
                    try
                    {
                        // Uses the manifest resource name, which is namespace-qualified; the
                        // stream is null when no such resource is embedded.
                        System.IO.Stream icoStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("telleVik.Resources.generic_icon.ico");
                        if (icoStream != null)
                        {
                            this.Icon = new System.Drawing.Icon(icoStream);
                            this.notifyIcon1.Icon = this.Icon;
                            Main.ico = this.Icon;
                        }
                    }
                    catch {
                    }

                    this.Text = "Order Monitor";
                    notifyIcon1.Text = this.Text;
                    label1.Text = "Please wait while the remote\r\nservers are contacted.";
                    label1.AutoSize = false;
                    // The label spans the full form width at y=40 so the centred two-line text
                    // sits in the middle. Main_Resize later recentres it by its width.
                    label1.Size = new Size(this.Width, 36);
                    label1.TextAlign = ContentAlignment.MiddleCenter;
                    label1.Location = new Point(0, 40);
                    this.panel1.BackgroundImage = Properties.Resources.generic_large;
                    this.panel1.BackColor = Color.DarkBlue;
                }

                // Hashtable.Add throws on a duplicate key. Because the table is static, building a
                // second Main in the same process would hit the outer catch and restart the
                // application.
                availableSounds.Add("Aaron", "8086481f7d4dd020a5e197fae1087f13.wav");
                availableSounds.Add("Bell", "belln.wav");
                availableSounds.Add("Electronic Alarm", "electron.wav");

                /* FreePOS Initialization */
                if (Main.isFreePOSClient)
                {
                    // POS clients get the import item disabled until login; loginButton_Click
                    // re-enables it.
                    importFreePOSMenuToolStripMenuItem.Enabled = false;
                }

                /* setup a GUID for this computer */
                if (isDebug)
                {
                    Utilities.LogMessageToFile("Checking for GUID");
                }

                // A GUID is created once and saved, then sent as clientguid with every request so
                // the server can tell this machine apart.
                if (Properties.Settings.Default.GUID == null || Properties.Settings.Default.GUID.Trim() == "")
                {
                    if (isDebug)
                    {
                        Utilities.LogMessageToFile("No GUID found, generating new GUID.");
                    }
                    Properties.Settings.Default.GUID = Guid.NewGuid().ToString();                   
					Properties.Settings.Default.Save();
                    if (isDebug)
                    {
                        Utilities.LogMessageToFile("New GUID = " + Properties.Settings.Default.GUID);
                    }
                } else if (isDebug)
                {
                    Utilities.LogMessageToFile("GUID exists. Current value: " + Properties.Settings.Default.GUID);
                }

                // Attached once here; playAudioAlert starts the worker.
                notificationWorker.DoWork += SendNotificationToQueue;

                // Non-POS clients keep both POS menu items disabled. POS clients use the
                // configured database path, or else a folder guessed on the current drive.
                if (!Main.isFreePOSClient)
                {
                    importFreePOSMenuToolStripMenuItem.Enabled = false;
                    freePOSConfigToolStripMenuItem.Enabled = false;
                } else if (Properties.Settings.Default.FreePOSPath != "")
                {
                    Utilities.FreePosDBDirectory = Properties.Settings.Default.FreePOSPath;
                } else
                {
                    // With a current directory of C:\App, the root is C:\. C:\FreePOS is used if
                    // it exists, otherwise C:\ itself.
                    string root_dir = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory());
                    if (!Directory.Exists(root_dir+"FreePOS")) Utilities.FreePosDBDirectory = root_dir; else Utilities.FreePosDBDirectory = root_dir+"FreePOS";
                }
                
                // Drag-drop navigation, the context menu and shortcuts are turned off so the user
                // cannot leave the server pages.
                browser.AllowWebBrowserDrop = false;
                browser.IsWebBrowserContextMenuEnabled = false;
                browser.WebBrowserShortcutsEnabled = false;
                // Together with ComVisible on the class, this lets page script reach the public
                // methods through window.external: updateSelectedLocations, cancelLocations,
                // acknowledgeOrder, RememberLoginCredentials and displayOrderDetailsInWindow.
                browser.ObjectForScripting = this;

                // The saved username is filled in only when decryption succeeds, because Decrypt
                // runs before the field assignments.
                if (Properties.Settings.Default.Password != "")
                {
                    string unencryptedPassword = "";
                    try
                    {
                        RijndaelEnhanced rijndael = new RijndaelEnhanced(passPhrase, initVector);
                        unencryptedPassword = rijndael.Decrypt(Properties.Settings.Default.Password);
                        usernameInput.Text = Properties.Settings.Default.Username;
                        passwordInput.Text = unencryptedPassword;
                        // Ticked when a password was remembered, so logging in again keeps the
                        // credentials saved unless the user unticks it.
                        remember_login.Checked = unencryptedPassword.Length > 0;
                        if (unencryptedPassword.Length > 0 && Properties.Settings.Default.StartWithWindows == true)
                        {
                            // Runs the login synchronously inside the constructor, so a successful
                            // auto-login also starts the timer and performs the first poll before
                            // the form is shown. The handler ignores its null sender and
                            // arguments.
                            loginButton_Click(null, null);
                        }

                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception)
            {
                // The initial values are empty strings, not null, so this branch always runs. The
                // values are non-empty only if the auto-login above succeeded before the failure.
                if (sessionUsername != null && sessionPassword != null)
                {
                    try
                    {
                        Properties.Settings.Default.inMemU = sessionUsername;
                        Properties.Settings.Default.inMemP = sessionPassword;

                        /** save **/
                        Properties.Settings.Default.Save();
                    }
                    catch { }
                }

                /* restart the application as a last effort. */
                Application.Restart();
            }
        }

        /// <summary>
        /// Callable from page script. It overwrites the session only when both values are non-blank
        /// after trimming, so ("user1 ", " ") leaves the session unchanged. Nothing is saved to
        /// settings.
        /// </summary>
        public void RememberLoginCredentials(string u, string p)
        {
            if (u != null && p != null && u.Trim().Length > 0 && p.Trim().Length > 0)
            {
                Main.sessionUsername = u.Trim();
                Main.sessionPassword = p.Trim();
            }
        }

        /* Event Handlers */
        private static void SendNotificationToQueue(object sender, DoWorkEventArgs e)
        {
            // playAudioAlert starts this worker only after checking player for null.
            try
            {
                // SoundPlayer.Play returns once playback starts, so the worker finishes almost at
                // once. Errors such as an unreadable wave file are swallowed.
                player.Play();
            } catch { }
        }

        private void NotifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            // Opens a preview of the order from the last balloon; a value of 0 means no order has
            // been shown yet.
            if (Main.lastNotifyOrderId > 0)
            {
                displayOrderDetailsInWindow(Main.lastNotifyOrderId);
            }
        }

        private void showNotification(string oStr, Main frm)
        {
            try
            {                            
                // When notifications are off, lastNotifyOrderId is not updated either.
                if (Properties.Settings.Default.DisplayNotifications == true)
                {
                    // A non-numeric id makes Convert.ToInt32 throw; the catch below then skips the
                    // balloon and keeps the previous id.
                    Main.lastNotifyOrderId = Convert.ToInt32(oStr);
                    notifyIcon1.ShowBalloonTip(30, "You have received a new online order", "Order #" + oStr + " has been received.", ToolTipIcon.Info);
                }
            } catch { }
        }

        public WebBrowser getBrowser()
        {
            return this.browser;
        }

        /// <summary>
        /// Fetches a single order with form=getorderxml and opens a preview of it, in HTML or plain
        /// text according to PrintHtml, instead of printing. Ids of 0 or below do nothing.
        /// </summary>
        public void displayOrderDetailsInWindow(int oid)
        {
            if (oid > 0)
            {
                string postData = "form=getorderxml&version=" + this.GetMonitorVersion() + "&oid=" + oid + "&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
                string response = Utilities.doHttpPost(Main.default_url, postData);

                OrderXmlHelper myOrderXmlHelper = new OrderXmlHelper();
                myOrderXmlHelper.setXMLFromString(response);

                if (myOrderXmlHelper.IsXmlOK)
                {
                    if (Properties.Settings.Default.PrintHtml)
                    {
                        // Uses the first parsed order; withPreview=true opens a non-modal preview
                        // window.
                        printHTMLOrder(((CustomerOrder)myOrderXmlHelper.xmlOrders[0]).OrderText, true);
                    }
                    else
                    {
                        printPlainTextOrder(((CustomerOrder)myOrderXmlHelper.asciiOrders[0]).OrderText, true);
                    }
                }
                else
                {
                    /* Something went wrong */
                    MessageBox.Show("Invalid response from server: " + myOrderXmlHelper.theErrorMessage);
                }
            }
        }

        private bool checkForMultipleInstances()
        {

            // The array includes this process, so a count above 1 means another copy with the same
            // process name is running.
            Process[] processes = Process.GetProcessesByName(Application.ProductName);
            if (processes.Length > 1)
            {
                MessageBox.Show("There is already another instance of the application running.");
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sent as version= with order requests.
        /// </summary>
        public string GetMonitorVersion()
        {
            return Application.ProductVersion;
        }

        /// <summary>
        /// Writes one order's text into an .olo file in OLOPath. It returns 1 on every path,
        /// including failure, and errors either get logged or shown in a message box.
        /// </summary>
        public int printToFreePOS(string orderStr, string fileName)
        {
            try
            {
                if (isDebug)
                {
                    Utilities.LogMessageToFile("Printing OLO file to Free POS");
                }
                // With no path configured and a current directory of D:\Tools, D:\OLO is created
                // if missing and used. The setting is changed in memory but not saved here.
                if (Properties.Settings.Default.OLOPath == "")
                {
                    string root_dir = Directory.GetDirectoryRoot(Directory.GetCurrentDirectory());
                    if (!Directory.Exists(root_dir+"OLO")) Directory.CreateDirectory(root_dir+"OLO");
                    Properties.Settings.Default.OLOPath = root_dir+"OLO";
                }

                if (Directory.Exists(Properties.Settings.Default.OLOPath))
                {
                    if (isDebug)
                    {
                        Utilities.LogMessageToFile("OLO directory exists: " + Properties.Settings.Default.OLOPath);
                    }

                    if (fileName != null)
                    {
                        // Spaces become underscores, so "Table 5" becomes "Table_5".
                        fileName = fileName.Replace(" ", "_");
                    }

                    /* Determine unique filename */
                    string newFilename = fileName;
                    if (isDebug)
                    {
                        Utilities.LogMessageToFile("OLO original filename = " + fileName);
                    }
                    string fileContents = orderStr;
                    // A null or empty file name writes nothing.
                    if (fileName != null && fileName.Length > 0)
                    {
                        int i = 1;
                        // If "Table_5" was already issued this run, the next name is "Table_5(1)",
                        // then "Table_5(2)". Only names from this run are checked, so a file
                        // already on disk with the same name is overwritten by StreamWriter.
                        while (pos_file_names.Contains(newFilename))
                        {
                            newFilename = fileName + "(" + (i++) + ")";
                        }
                        pos_file_names.Add(newFilename);
                        fileName = newFilename;
                        if (isDebug)
                        {
                            Utilities.LogMessageToFile("OLO modified filename = " + fileName);
                        }
                        try
                        {
                            string oloFile = Properties.Settings.Default.OLOPath + "\\" + fileName + ".olo";
                            // A name such as "..\x" resolves to the parent of OLOPath, fails the
                            // check, and is only logged in debug mode.
                            if (isPathInsideFolder(oloFile, Properties.Settings.Default.OLOPath))
                            {
                                using (TextWriter tw = new StreamWriter(oloFile))
                                {
                                    tw.Write(fileContents);
                                }
                            }
                            else if (isDebug)
                            {
                                Utilities.LogMessageToFile("OLO filename does not resolve inside the OLO directory: " + fileName);
                            }
                        }
                        catch
                        {
                            if (isDebug)
                            {
                                Utilities.LogMessageToFile("Error occurred writing OLO file to disk");
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the file write itself, such as CreateDirectory or the
                // settings access, and shows the message and stack trace.
                MessageBox.Show(e.Message + "\r\n" + e.StackTrace);
            }
            return 1;
        }

        private static bool isPathInsideFolder(string path, string folder)
        {
            // Both paths are normalised first, so "." and ".." segments are resolved before
            // comparing.
            string fullPath = Path.GetFullPath(path);
            // The trailing separator stops C:\OLO2\a.olo from matching folder C:\OLO, because the
            // prefix compared is "C:\OLO\".
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case, as Windows paths do.
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /* fenreNo.com AJAX Functionality */
        public void cancelLocations()
        {

            try
            {
                // Called from page script to leave the location page. It re-enables browser
                // refresh and polls at once so the order list replaces the page straight away.
                updateBrowserPeriodically = true;
                getOrderList();
            }
            catch (Exception e)
            {
                Utilities.LogMessageToFile(e.Message);
            }
        }

        public int updateSelectedLocations(object argArray)
        {
            Object[] oArray;
            try
            {
                // Turns the script array passed through window.external into a .NET object array.
                oArray = DispatchHelpers.GetObjectArrayFrom__COMObjectArray(argArray);

                if (oArray != null)
                {
                    string oStr = "";
                    foreach (Object o in oArray)
                    {
                        // The ids [3, 7] produce "3,7,", with the trailing comma kept.
                        oStr += o.ToString()+",";
                    }
                    if (oStr.Length > 0)
                    {
                        // The joined ids are appended without URL encoding.
                        String postData = "form=select_locations&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(sessionPassword) + "&submitform=true&&locations=" + oStr;
                        String httppost = Utilities.doHttpPost(Main.default_url, postData);

                        // Shows the server's reply in the browser; updateBrowserPeriodically is
                        // left unchanged.
                        browser.DocumentText = httppost;
                    }
                }
            }
            catch
            {
                // Returns 1 on any exception and 0 otherwise, including when the array is empty or
                // null.
                return 1;
            }
            return 0;
        }

        /* Printing Functionality */
        private int printHTMLOrder(string orderStr)
        {
            // Used by auto-print: prints directly with no preview.
            return printHTMLOrder(orderStr, false);
        }

        private int printHTMLOrder(string orderStr, bool withPreview)
        {
            // Returns 2 when Windows reports no installed printers at all.
            if (!hasInstalledPrinters())
            {
                return 2;
            }

            DaPrintDocument rep = new DaPrintDocument();

            // The order XML is parsed into a report document that is printed once per configured
            // printer.
            rep.setXMLFromString(orderStr);

            Hashtable parameterTable = new Hashtable();
            parameterTable.Add("author", "fenreNo.com");
            rep.SetParameters(parameterTable);

            if (withPreview)
            {
                PrintPreviewDialog pdlg = new PrintPreviewDialog();
                pdlg.Document = rep;
                pdlg.PrintPreviewControl.Zoom = 0.75;
                pdlg.SetBounds(0, 0, 600, 800);
                pdlg.WindowState = FormWindowState.Normal;
                // Non-modal and owned by this form, so the timer keeps polling while the preview
                // is open.
                pdlg.Show(this);
            }
            else
            {
                // When both printers are set, the job prints on the primary, then PrinterName is
                // switched and the same document prints again on the second.
                if (Properties.Settings.Default.DefaultPrinter != null && Properties.Settings.Default.DefaultPrinter != "")
                {
                    rep.PrinterSettings.PrinterName = Properties.Settings.Default.DefaultPrinter;
                }
                if (Properties.Settings.Default.DefaultPrinter != null && Properties.Settings.Default.DefaultPrinter != "")
                {
                    rep.Print();
                }
                if (Properties.Settings.Default.DefaultPrinter2 != null && Properties.Settings.Default.DefaultPrinter2 != "")
                {
                    rep.PrinterSettings.PrinterName = Properties.Settings.Default.DefaultPrinter2;
                    rep.Print();
                }
                else if (Properties.Settings.Default.DefaultPrinter == null || Properties.Settings.Default.DefaultPrinter == "")
                {
                    return 2;
                }
            }
            return 0;
        }
        private int printPlainTextOrder(string orderStr)
        {
            return printPlainTextOrder(orderStr, false);
        }

        private int printPlainTextOrder(string orderStr, bool withPreview)
        {
            if (!hasInstalledPrinters())
            {
                return 2;
            }

            // A new helper for each call, so printer and margin settings do not carry over between
            // orders.
            PrintHelper myPrintHelper = new PrintHelper();

            if (withPreview)
            {
                myPrintHelper.PrintString(orderStr, false);
                PrintPreviewDialog pdlg = new PrintPreviewDialog();
                pdlg.Document = myPrintHelper.printDocument;
                pdlg.PrintPreviewControl.Zoom = 0.75;
                pdlg.SetBounds(0, 0, 600, 800);
                pdlg.WindowState = FormWindowState.Normal;
                pdlg.Show(this);
            }
            else
            {
                // Starts at 2 so that having no configured printer reports failure. With both
                // printers set, result holds the second PrintString call's value.
                int result = 2;
                if (Properties.Settings.Default.DefaultPrinter != null && Properties.Settings.Default.DefaultPrinter != "")
                {
                    myPrintHelper.printDocument.PrinterSettings.PrinterName = Properties.Settings.Default.DefaultPrinter;
                    // Zero margins are set only in the primary branch but stay on the shared
                    // printDocument, so the second printer also uses them.
                    Margins newMargins = new Margins(0, 0, 0, 0);
                    myPrintHelper.printDocument.DefaultPageSettings.Margins = newMargins;
                    result = myPrintHelper.PrintString(orderStr, true);
                }
                if (Properties.Settings.Default.DefaultPrinter2 != null && Properties.Settings.Default.DefaultPrinter2 != "")
                {
                    myPrintHelper.printDocument.PrinterSettings.PrinterName = Properties.Settings.Default.DefaultPrinter2;
                    result = myPrintHelper.PrintString(orderStr, true);
                }

                return result;
            }
            return 0;
        }

        private void playAudioAlert()
        {
            if (Properties.Settings.Default.PlaySound)
            {
                // Looks up the "Default" entry, or null if it is absent; a non-empty
                // SelectedNotificationSound setting replaces it.
                string selectedSound = (string)availableSounds["Default"];
                if (Properties.Settings.Default.SelectedNotificationSound != null && Properties.Settings.Default.SelectedNotificationSound != "")
                {
                    selectedSound = Properties.Settings.Default.SelectedNotificationSound;
                }

                // The file is looked for under common program files first, then under the x86
                // Program Files Common Files folder. If neither exists, player keeps its previous
                // instance.
                if (System.IO.File.Exists(soundPath+"\\"+selectedSound))
                {
                    try
                    {
                        player = new System.Media.SoundPlayer(soundPath + "\\" + selectedSound);
                    }
                    catch { }
                }
                else if (System.IO.File.Exists(x86SoundPath+"\\Common Files\\"+selectedSound))
                {
                    try
                    {
                        player = new System.Media.SoundPlayer(x86SoundPath + "\\Common Files\\" + selectedSound);
                    }
                    catch { }
                }

                // With LeaveNotificationsOpen set, a single notification form owned by this window
                // is shown instead of starting the worker. The worker ignores its "AUDIO_ALERT"
                // argument.
                if (player != null && !notificationWorker.IsBusy)
                {
                    /** if the user wants it to stay open, let it be open **/
                    if (Properties.Settings.Default.LeaveNotificationsOpen == true)
                    {
                        ObnoxiousNotificationForm ontf = SingletonFormProvider.GetInstance<ObnoxiousNotificationForm>(this);
                        ontf.Show();

                    }
                    else
                    {
                        notificationWorker.RunWorkerAsync("AUDIO_ALERT");
                    }
                }
            }
        }

        private bool hasInstalledPrinters()
        {
            // Checked before each print or preview; the print methods turn false into a return
            // value of 2.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                if (isDebug)
                {
                    Utilities.LogMessageToFile("No installed printers were detected");
                }
                return false;
            }
            return true;
        }

        /* Main Application GUI Control */

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Show is needed as well as restoring the state, because Main_Resize hides the form
            // when it is minimised.
            base.Show();
            WindowState = FormWindowState.Normal;
        }

        private void openToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same restore as double-clicking the tray icon.
            base.Show();
            WindowState = FormWindowState.Normal;
        }

        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void preToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Preferences p = new Preferences();
            p.Show();
        }

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Preferences p = new Preferences();
            // Modal; the tray Preferences item and Edit > Printing Preferences both open it.
            p.ShowDialog();
        }

        private void Main_Resize(object sender, EventArgs e)
        {
            // While the splash is visible it is stretched over the whole form, and the wait label
            // (y=40) and spinner (y=78) are centred horizontally.
            if (this.panel1 != null && this.panel1.Visible)
            {
                this.panel1.Width = this.Width;
                this.panel1.Height = this.Height;
                Point newLabelPoint = new Point(panel1.Width / 2 - label1.Width / 2, 40);
                label1.Location = newLabelPoint;
                newLabelPoint = new Point(panel1.Width / 2 - pictureBox1.Width / 2, 78);
                pictureBox1.Location = newLabelPoint;
            }

            if (this.panel2 != null && this.panel2.Visible)
            {
                // Centres the login panel. A 459-pixel-wide form and a 430-pixel panel give x =
                // 229 - 215 = 14.
                Point newLabelPoint = new Point(this.Width/2-(this.panel2.Width/2), this.panel2.Top);
                panel2.Location = newLabelPoint;
            }

            if (FormWindowState.Minimized == this.WindowState)
            {
                // Minimising hides the window, leaving only the tray icon; the Open and
                // double-click handlers bring it back.
                this.Hide();
            }
        }

        /* API Serverside Manipulations */
        private void updatePrintJobStatus(int oid, bool isSuccess)
        {
            // Reports ORDER_SENT_TO_PRINTER with status 1 or 0 for one order; the reply is
            // ignored.
            string postData = "form=updatestatus&status="+(isSuccess ? "1" : "0")+"&oid=" + oid + "&event=ORDER_SENT_TO_PRINTER&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
            Utilities.doHttpPost(Main.default_url, postData);
        }

        public void acknowledgeOrder(int soid)
        {
            // Called from page script. A non-null reply is shown in a message box as raw text, and
            // the page is then refreshed through cancelLocations.
            String postData = "form=acknowledgeorder&soid=" + soid + "&event=ACKNOWLEDGE_ORDER&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
            String httppost = Utilities.doHttpPost(Main.default_url, postData);
            
            if (httppost != null)
            {
                MessageBox.Show(httppost);
                // success
                cancelLocations();
            }
        }

        private void getOrderList()
        {
            // Cleared first so an error left over from an earlier request is not mistaken for this
            // one.
            lastHttpError = null;
            string postData = null;
            if (isFreePOSClient)
            {
                postData = "form=freepos&version=" + this.GetMonitorVersion() + "&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
            } else
            {
                postData = "form=orderlist&version=" + this.GetMonitorVersion() + "&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
            }

            String httppost = Utilities.doHttpPost(Main.default_url, postData);

            // The splash is hidden whether or not the request succeeded, so the browser shows
            // either content or an error page.
            panel1.Visible = false;
            if (lastHttpError != null)
            {
                browser.DocumentText = Utilities.getHttpErrorBrowserContent(Utilities.getPrettyHttpErrorMessage(Main.lastHttpError));
                Main.lastHttpError = null;
            }
            else
            {
                // This marker means the server wants locations chosen first, so its page is shown
                // unchanged and no orders are processed.
                if (httppost.Contains("<!--SELECT_LOCATIONS-->"))
                {
                    browser.DocumentText = httppost;
                }
                else
                {

                    // A reply missing the root element is reported as ORDERLIST_ERROR but is still
                    // parsed below.
                    if (!httppost.Contains("<ordermonitor>"))
                    {
                        updateClientStatus("ORDERLIST_ERROR");
                    }

                    OrderXmlHelper myOrderXmlHelper = new OrderXmlHelper();
                    myOrderXmlHelper.setXMLFromString(httppost);
                    if (myOrderXmlHelper.IsXmlOK)
                    {
                        updateClientStatus("ORDERLIST_GOOD");
                        if (Main.updateBrowserPeriodically == true)
                        {
                            // Skipped while a location page is open, so polling does not overwrite
                            // it.
                            browser.DocumentText = myOrderXmlHelper.interfaceContent;
                        }
                        if (Properties.Settings.Default.AutoPrint)
                        {
                            if (Properties.Settings.Default.PrintHtml)
                            {
                                if (myOrderXmlHelper.xmlOrders.Count > 0)
                                {
                                    // One alert per poll, however many new orders arrived.
                                    playAudioAlert();
                                    foreach (CustomerOrder cOrder in myOrderXmlHelper.xmlOrders)
                                    {
                                        this.showNotification(cOrder.Soid.ToString(), this);
                                        // POS clients get an .olo file per order and no
                                        // print-status report.
                                        if (isFreePOSClient)
                                        {
                                            printToFreePOS(cOrder.OrderText, cOrder.FileName);
                                        }
                                        else if (printHTMLOrder(cOrder.OrderText) == 0)
                                        {
                                            /* ACK printed orders */
                                            updatePrintJobStatus(cOrder.OrderId, true);
                                        }
                                        else
                                        {
                                            updatePrintJobStatus(cOrder.OrderId, false);
                                            // Each failed print sends both a failure status for
                                            // the order and an OL_XML_P_ERR client event.
                                            updateClientStatus("OL_XML_P_ERR");
                                        }
                                    }
                                }
                            }
                            else
                            {

                                if (myOrderXmlHelper.asciiOrders.Count > 0)
                                {
                                    playAudioAlert();
                                    foreach (CustomerOrder cOrder in myOrderXmlHelper.asciiOrders)
                                    {
                                        /* Generic Printing */
                                        this.showNotification(cOrder.Soid.ToString(), this);
                                        if (isFreePOSClient)
                                        {
                                            printToFreePOS(cOrder.OrderText, cOrder.FileName);
                                        }
                                        else if (printPlainTextOrder(cOrder.OrderText) == 0)
                                        {
                                            /* ACK printed orders */
                                            updatePrintJobStatus(cOrder.OrderId, true);
                                        }
                                        else
                                        {
                                            updatePrintJobStatus(cOrder.OrderId, false);
                                            // Same failure handling as the HTML branch, with event
                                            // OL_TXT_P_ERR.
                                            updateClientStatus("OL_TXT_P_ERR");
                                        }
                                    }
                                }

                            }
                        }
                        else if (myOrderXmlHelper.xmlOrders.Count > 0)
                        {
                            /* Auto print is disabled, play sound to let them know data is updated, view whatever the window is open to. */
                            playAudioAlert();
                            // With auto-print off, each order still gets a balloon, a status of 1
                            // and an OL_NP_GOOD event. Only xmlOrders is checked here, whatever
                            // PrintHtml is set to.
                            foreach (CustomerOrder cOrder in myOrderXmlHelper.xmlOrders)
                            {
                                this.showNotification(cOrder.Soid.ToString(), this);
                                updatePrintJobStatus(cOrder.OrderId, true);
                                updateClientStatus("OL_NP_GOOD");
                            }
                        }
                    }
                    else
                    {
                        // An unparseable reply is reported to the server and also shown to the
                        // user.
                        updateClientStatus("ORDERLIST_BAD");
                        MessageBox.Show("Invalid Order Format Received from Server: " + myOrderXmlHelper.theErrorMessage);
                    }
                }
            }
        }
        private void mTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // SynchronizingObject makes this run on the UI thread. Exceptions are logged so
                // that one failed poll does not stop the timer.
                getOrderList();
            }
            catch (Exception es)
            {
                Utilities.LogMessageToFile(es.Message);
            }
        }

        private void updateClientStatus(string ev)
        {
            // ev is appended without URL encoding, so "CLIENT_LOGOUT: UserClosing" goes out with
            // its space and colon as they are.
            string postData = "form=updatestatus&event=" + ev + "&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
            Utilities.doHttpPost(Main.default_url, postData);
        }

        private void configureLocationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String postData = "form=select_locations&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
            String httppost = Utilities.doHttpPost(Main.default_url, postData);
            if (lastHttpError != null)
            {
                browser.DocumentText = Utilities.getHttpErrorBrowserContent(Utilities.getPrettyHttpErrorMessage(Main.lastHttpError));
                Main.lastHttpError = null;
            }
            else
            {
                // Stops polls from replacing the page until cancelLocations sets the flag again.
                // On an error, the flag is left unchanged and the error page is shown.
                updateBrowserPeriodically = false;
                browser.DocumentText = httppost;
            }
            
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm myAboutForm = new AboutForm();
            // Modal.
            myAboutForm.ShowDialog();
        }

        private void additionalOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AdditionalOptions myAdditionalOptions = new AdditionalOptions();
            myAdditionalOptions.ShowDialog();
        }

        private void restartApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isDebug)
            {
                Utilities.LogMessageToFile("Restarting Order Monitor");
            }
            // Restarts the process, so session fields and the timer start over; a remembered login
            // with StartWithWindows set logs in again on start.
            Application.Restart();
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks for every close reason. Answering No cancels the close and the window stays
            // open.
            if (MessageBox.Show("Are you sure you want to exit?", "Confirm exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            } else
            {
                // The close reason is appended, e.g. "CLIENT_LOGOUT: UserClosing".
                this.updateClientStatus("CLIENT_LOGOUT: "+e.CloseReason.ToString());
            }
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            lastHttpError = null;
            // Shows the spinner and wait text and disables the button. Refresh forces a repaint
            // because the synchronous post below blocks the UI thread.
            pictureBox1.Visible = true;
            label1.Visible = true;
            loginButton.Enabled = false;
            panel1.Refresh();

            // Sends the raw field text, while the session stores trimmed copies after success.
            String postData = "submitclientlogin=true&form=login&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(usernameInput.Text) + "&password=" + System.Web.HttpUtility.UrlEncode(passwordInput.Text);

            String httppost = Utilities.doHttpPost(Main.default_url, postData);
            // Success is decided only by this marker appearing anywhere in the reply.
            if (httppost != null && httppost.Contains("LOGIN_SUCCESS"))
            {
                Main.sessionUsername = usernameInput.Text.Trim();
                Main.sessionPassword = passwordInput.Text.Trim();

                if (remember_login.Checked == true)
                {
                    // Saving or clearing the remembered login happens only after the server
                    // accepts it.
                    Utilities.rememberLogin(Main.sessionUsername, Main.sessionPassword);
                } else
                {
                    Utilities.forgetLogin();
                }

                this.updateClientStatus("CLIENT_LOGIN");
                
                mTimer = new System.Timers.Timer();
                mTimer.SynchronizingObject = this;
                mTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.mTimer_Elapsed);
                // Polls every 35,000 ms, repeating, with Elapsed marshalled to the UI thread.
                mTimer.Interval = 35000;
                mTimer.AutoReset = true;
                mTimer.Start();
                                                
                // Polls immediately so the order list appears without waiting for the first tick.
                this.getOrderList();

                if (Main.isFreePOSClient)
                {
                    importFreePOSMenuToolStripMenuItem.Enabled = true;
                }
            }
            else
            {
                // On failure the button is enabled again and the wait label stays visible with the
                // retry text.
                if (lastHttpError != null)
                {
                    MessageBox.Show(Utilities.getPrettyHttpErrorMessage(Main.lastHttpError));
                    Main.lastHttpError = null;
                }
                pictureBox1.Visible = false;
                loginButton.Enabled = true;
                panel1.Refresh();
                label1.Text = "We were not able to log you in.  Please try again.";
            }
        }

        private void importFreePOSMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("This will import your current FreePOS menu into your Online Ordering System. Do you want to continue?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // A null result means the menu files could not be read, and no upload is
                // attempted.
                string fileStr = Utilities.readFreePOSMenu();
                if (fileStr != null)
                {
                    string postData = "&form=postfreeposmenu&menu=" + System.Web.HttpUtility.UrlEncode(fileStr) + "&clientguid=" + Properties.Settings.Default.GUID + "&username=" + System.Web.HttpUtility.UrlEncode(Main.sessionUsername) + "&password=" + System.Web.HttpUtility.UrlEncode(Main.sessionPassword);
                    // A null reply is replaced by the formatted error text, so the Contains checks
                    // below always have a string.
                    String httppost = Utilities.doHttpPost(Main.default_url, postData) ?? Utilities.getPrettyHttpErrorMessage(Main.lastHttpError);
                    // Whichever message is shown, menuImportURL then opens in the default browser.
                    // Its lt value is the URL-encoded base64 of "{username}{password}", e.g.
                    // "{u}{p}" for user u and password p.
                    if (httppost.Contains("NO_AUTH_PROVIDED"))
                    {
                        MessageBox.Show("You must login to your order monitor account before using this tool.");
                    } else if (httppost.Contains("REQUEST_RECEIVED"))
                    {
                        MessageBox.Show("Your menu has been uploaded to our servers. You will now be directed to the website to complete the import process.");
                    } else
                    {
                        MessageBox.Show(httppost);
                    }
                    
                    /** redirect to page **/
                    System.Diagnostics.Process.Start(Main.menuImportURL + "&lt=" + System.Web.HttpUtility.UrlEncode(Utilities.base64Encode("{" + Main.sessionUsername + "}{" + Main.sessionPassword + "}")));
                    return;
                } else
                {
                    // Nothing is posted and no page is opened when the menu could not be read.
                    MessageBox.Show("We were unable to read your menu files. Please contact your online ordering provider for technical assistance.");
                }
            }
        }

        private void freePOSConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FreePOSForm newFreePOSForm = new FreePOSForm();
            // Non-modal, so the monitor keeps polling while it is open.
            newFreePOSForm.Show();
        }
    }
}
