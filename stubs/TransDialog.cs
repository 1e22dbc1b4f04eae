// Stand-in for the TransDialog base form, which no registry serves: it fades the window in
// when it is shown and, when its flag is true, out before it closes.
using System;
using System.Windows.Forms;

namespace telleVik
{
    public class TransDialog : Form
    {
        private Timer fadeTimer = new Timer();
        private bool fadeOnClose;
        private bool fadedOut = false;
        private double fadeStep = 0.1;

        public TransDialog(bool fadeOnClose)
        {
            this.fadeOnClose = fadeOnClose;
            fadeTimer.Interval = 30;
            fadeTimer.Tick += new EventHandler(fadeTimer_Tick);
        }

        protected override void OnLoad(EventArgs e)
        {
            Opacity = 0;
            fadeStep = 0.1;
            fadeTimer.Start();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (fadeOnClose && !fadedOut)
            {
                e.Cancel = true;
                fadeStep = -0.1;
                fadeTimer.Start();
            }
            base.OnFormClosing(e);
        }

        private void fadeTimer_Tick(object sender, EventArgs e)
        {
            Opacity = Math.Max(0, Math.Min(1, Opacity + fadeStep));
            if (fadeStep > 0 && Opacity >= 1)
            {
                fadeTimer.Stop();
            }
            else if (fadeStep < 0 && Opacity <= 0)
            {
                fadeTimer.Stop();
                fadedOut = true;
                Close();
            }
        }
    }
}
