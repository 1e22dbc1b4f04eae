/*
 * Queries WMI for every print job and shows each property of every job on the named printer, one
 * message box per property.
 */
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
                // a job's Name is "printer name, job id"
                if (!mo["Name"].ToString().StartsWith(printerName + ","))
                {
                    continue;
                }
                foreach (PropertyData pd in mo.Properties)
                {
                    MessageBox.Show(pd.Name + ": " + pd.Value);
                }
            }
            moc.Dispose();
            mos.Dispose();
        
        }
    }
}
