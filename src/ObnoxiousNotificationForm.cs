/*
 * Shows a large centred notice of a new order and drives the shared sound player held in
 * Main.player. When the PlaySound setting is on and a player exists, the constructor restarts it
 * looping; clicking the form or its label stops it, clears the shared reference and hides the
 * form, and closing the form stops it as well.
 */
using System;





using System.Windows.Forms;



namespace telleVik{
    public partial class ObnoxiousNotificationForm : Form{

        

        public ObnoxiousNotificationForm(){

            InitializeComponent();

            if (Properties.Settings.Default.PlaySound && Main.player != null) {

                Main.player.Stop();

                Main.player.PlayLooping();

            }

            

        }

        private void ObnoxiousNotificationForm_MouseClick(object sender, MouseEventArgs e){

            

            if (Main.player != null) {

                Main.player.Stop();

                Main.player = null;

            }

            // Hide keeps the form object alive and does not raise FormClosed.
            this.Hide();

            

        }



        private void ObnoxiousNotificationForm_FormClosed(object sender, FormClosedEventArgs e) {

            if (Main.player != null) {

                Main.player.Stop();

                Main.player = null;

            } 

        }

        private void ObnoxiousNotificationForm_Click(object sender, EventArgs e){

            

            if (Main.player != null) {

                Main.player.Stop();

                Main.player = null;

            }

            this.Hide();

        }



        private void label1_Click(object sender, EventArgs e) {

            

            if (Main.player != null) {

                Main.player.Stop();

                Main.player = null;

            }

            this.Hide();

        }

    }

}
