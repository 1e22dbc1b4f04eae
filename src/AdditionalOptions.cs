using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace telleVik
{
    public partial class AdditionalOptions : Form
    {
        public AdditionalOptions()
        {
            InitializeComponent();
            foreach (DictionaryEntry sound in Main.availableSounds)
            {
                soundList.Items.Add(sound.Key);
                if ((string)sound.Value == Properties.Settings.Default.SelectedNotificationSound)
                {
                    soundList.SelectedItem = sound.Key;
                }
            }
            playSound.Checked = Properties.Settings.Default.PlaySound;
            displayNotifications.Checked = Properties.Settings.Default.DisplayNotifications;
            leaveNotificationsOpen.Checked = Properties.Settings.Default.LeaveNotificationsOpen;
            startWithWindows.Checked = Properties.Settings.Default.StartWithWindows;
        }

        private void save_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.PlaySound = playSound.Checked;
            if (soundList.SelectedItem != null)
            {
                Properties.Settings.Default.SelectedNotificationSound = (string)Main.availableSounds[soundList.SelectedItem];
            }
            Properties.Settings.Default.DisplayNotifications = displayNotifications.Checked;
            Properties.Settings.Default.LeaveNotificationsOpen = leaveNotificationsOpen.Checked;
            Properties.Settings.Default.StartWithWindows = startWithWindows.Checked;
            Properties.Settings.Default.Save();

            RegistryKey runKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
            if (startWithWindows.Checked)
            {
                runKey.SetValue(Application.ProductName, Application.ExecutablePath);
            }
            else
            {
                runKey.DeleteValue(Application.ProductName, false);
            }
            runKey.Close();
            this.Close();
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
