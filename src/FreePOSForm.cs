/*
 * Lets the user pick two folders, saved as the FreePOSPath and OLOPath application settings. The
 * constructor fills each text box from its saved setting or, when that setting is empty, from a
 * default folder on the current directory's drive. Clicking or tabbing into a box opens a folder
 * browser that starts at the same saved-or-default path, and OK replaces the box's text. Save
 * Changes trims both boxes, writes them to the settings, persists them and closes the form; Cancel
 * closes without writing anything.
 */
using System;





using System.Windows.Forms;


namespace telleVik {
    public partial class FreePOSForm : Form {
        public FreePOSForm() {
            InitializeComponent();
            // Reused by both blocks below; each block assigns it before use, so the first block's
            // value never reaches the OLO box.
            String initial_path = "";
            if (Properties.Settings.Default.FreePOSPath != "") {
                file_path.Text = Properties.Settings.Default.FreePOSPath;
            }else {
                // For a current directory such as C:\Work\App the root is C:\, so the
                // concatenation gives C:\FreePOS; when that folder is missing the box shows C:\
                // itself.
                String root_drive = System.IO.Directory.GetDirectoryRoot(System.IO.Directory.GetCurrentDirectory());
                if (!System.IO.Directory.Exists(root_drive + "FreePOS")) {
                    initial_path = root_drive;
                }else {
                    initial_path = root_drive + "FreePOS";
                }
                file_path.Text = initial_path;
            }

            if (Properties.Settings.Default.OLOPath != "") {
                olo_path.Text = Properties.Settings.Default.OLOPath;
            }else {
                String root_drive = System.IO.Directory.GetDirectoryRoot(System.IO.Directory.GetCurrentDirectory());
                if (!System.IO.Directory.Exists(root_drive + "OLO")) {
                    initial_path = root_drive;
                }else {
                    initial_path = root_drive + "OLO";
                }
                olo_path.Text = initial_path;
            }
            
        }

        private void cancel_Click(object sender, EventArgs e) {

            this.Close();
        }

        private void save_changes_Click(object sender, EventArgs e) {
            // An empty box stores an empty setting, and a box of only spaces also ends up empty
            // after Trim, e.g. "  " becomes ""; either way the next opening of the form shows the
            // drive default.
            if (file_path.Text != null && file_path.Text != "") {
                Properties.Settings.Default.FreePOSPath = file_path.Text.Trim();
            }else{
                Properties.Settings.Default.FreePOSPath = "";
            }

            if (olo_path.Text != null && olo_path.Text != "") {
                Properties.Settings.Default.OLOPath = olo_path.Text.Trim();
            }else {
                Properties.Settings.Default.OLOPath = "";
            }
            // Without Save the new values live only in memory for this run.
            Properties.Settings.Default.Save();

            this.Close();
        }

        private void file_path_Click(object sender, EventArgs e) {
            String initial_path = "";
            if (Properties.Settings.Default.FreePOSPath != "") {
                initial_path = Properties.Settings.Default.FreePOSPath;
            }else {
                String root_drive = System.IO.Directory.GetDirectoryRoot(System.IO.Directory.GetCurrentDirectory());
                if (!System.IO.Directory.Exists(root_drive + "FreePOS")) {
                    initial_path = root_drive;
                }else {
                    initial_path = root_drive + "FreePOS";
                }
            }
            FolderBrowserDialog getFreeposPath = new FolderBrowserDialog();
            getFreeposPath.SelectedPath = initial_path;
            // The start folder comes from the saved setting, not from the box, so an unsaved path
            // typed here is not where the browser opens; Cancel in the browser leaves the box
            // unchanged.
            file_path.Text = getFreeposPath.ShowDialog() == DialogResult.OK ? getFreeposPath.SelectedPath : file_path.Text;
            getFreeposPath.Dispose();
        }

        /// <summary>
        /// Behaves like file_path_Click, but for the OLO setting.
        /// </summary>
        private void olo_path_Click(object sender, EventArgs e) {
            String initial_path = "";
            if (Properties.Settings.Default.OLOPath != "") {
                initial_path = Properties.Settings.Default.OLOPath;
            }else {
                String root_drive = System.IO.Directory.GetDirectoryRoot(System.IO.Directory.GetCurrentDirectory());
                if (!System.IO.Directory.Exists(root_drive + "OLO")) {
                    initial_path = root_drive;
                }else {
                    initial_path = root_drive + "OLO";
                }
            }
            FolderBrowserDialog getOLOPath = new FolderBrowserDialog();
            getOLOPath.SelectedPath = initial_path;
            olo_path.Text = getOLOPath.ShowDialog() == DialogResult.OK ? getOLOPath.SelectedPath : olo_path.Text;
            getOLOPath.Dispose();
        }
    }
}
