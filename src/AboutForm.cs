using System.Windows.Forms;

namespace telleVik
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            productName.Text = Application.ProductName + " Order Monitor";
            version.Text = "Version " + Application.ProductVersion;
        }
    }
}
