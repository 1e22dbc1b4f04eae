using System.Management;
using System.Windows.Forms;
namespace telleVik
{
    class PrintJobMonitor
    {
        public static void getPrintJobsForPrinter(string printerName)
        {
            ObjectQuery oq = new ObjectQuery("SELECT * FROM Win32_PrintJob");
            ManagementObjectSearcher mos = new ManagementObjectSearcher(oq);
            ManagementObjectCollection moc = mos.Get();

            foreach (ManagementObject mo in moc)
            {
                foreach (PropertyData pd in mo.Properties)
                {
                    MessageBox.Show(pd.Name + ": " + pd.Value);
                }
            }
        
        }
    }
}
