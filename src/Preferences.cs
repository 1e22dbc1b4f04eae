using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace telleVik
{
    public partial class Preferences : Form
    {
        public Preferences()
        {
            InitializeComponent();
            printer1.Items.Add("");
            printer2.Items.Add("");
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                printer1.Items.Add(printerName);
                printer2.Items.Add(printerName);
            }
            foreach (FontFamily family in FontFamily.Families)
            {
                fontList.Items.Add(family.Name);
            }
            printer1.SelectedItem = Properties.Settings.Default.DefaultPrinter;
            printer2.SelectedItem = Properties.Settings.Default.DefaultPrinter2;
            autoPrint.Checked = Properties.Settings.Default.AutoPrint;
            printHtml.Checked = Properties.Settings.Default.PrintHtml;
            fontList.SelectedItem = Properties.Settings.Default.SelectedFont;
            fontSize.Value = Math.Max(fontSize.Minimum, Math.Min(fontSize.Maximum, Properties.Settings.Default.SelectedFontSize));
            paperWidth.Value = Math.Max(paperWidth.Minimum, Math.Min(paperWidth.Maximum, Properties.Settings.Default.PaperWidth));
        }

        private void save_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.DefaultPrinter = Convert.ToString(printer1.SelectedItem);
            Properties.Settings.Default.DefaultPrinter2 = Convert.ToString(printer2.SelectedItem);
            Properties.Settings.Default.AutoPrint = autoPrint.Checked;
            Properties.Settings.Default.PrintHtml = printHtml.Checked;
            Properties.Settings.Default.SelectedFont = Convert.ToString(fontList.SelectedItem);
            Properties.Settings.Default.SelectedFontSize = (int)fontSize.Value;
            Properties.Settings.Default.PaperWidth = (int)paperWidth.Value;
            Properties.Settings.Default.Save();
            this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
