/*
 * Runs the Order Monitor's jobs through AppFixture's one Main in Priority order, and each test
 * builds on what earlier ones left. A wrong login is refused, later logins as demo start the poll
 * timer, orders are added to the server's data file along the way, and exit disposes the window.
 * Most tests note the server's line count before acting and wait for a log line after it. Several
 * settings and statics a test changes are set back in finally. The last three tests start separate
 * program processes through ProgramCopies instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Xunit.Priority;

namespace telleVik.Tests
{
    /// <summary>
    /// The jobs of the Order Monitor, run in the order a user meets them, through one Main.
    /// </summary>
    [TestCaseOrderer(PriorityOrderer.Name, PriorityOrderer.Assembly)]
    public class JobTests : IClassFixture<AppFixture>
    {
        private AppFixture app;
        /// <summary>
        /// The process-wide default settings object, the same one Main reads, so a property set
        /// here is seen by Main without saving; Reload rereads what was last saved.
        /// </summary>
        private Properties.Settings settings = Properties.Settings.Default;

        public JobTests(AppFixture app)
        {
            this.app = app;
        }

        private T Control<T>(string name)
        {
            return app.Field<T>(app.Main, name);
        }

        /// <summary>Asks for the order list as the locations page's Cancel does, and returns the server's log position before it.</summary>
        private int ReloadOrderList()
        {
            // Counting lines first lets callers skip every line logged before cancelLocations runs
            // on the UI thread and asks for the order list.
            int before = app.ServerLines().Length;
            app.Run(() => app.Main.cancelLocations());
            return before;
        }

        [Fact, Priority(1)]
        public void Start_makes_a_guid_once_and_writes_the_log()
        {
            // The fixture reset the settings, so this start counts as the first and must have made
            // a GUID.
            Assert.NotEqual("", settings.GUID);
            // Some saved user.config must hold the GUID, which shows it was written to disk and
            // not only kept in memory.
            Assert.Contains(Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories),
                userConfig => File.ReadAllText(userConfig).Contains(settings.GUID));
            // The log is under the XDG_CONFIG_HOME the fixture set, in a fenreNo folder.
            string log = File.ReadAllText(Path.Combine(app.Folder, "config", "fenreNo", "order_monitor_log.txt"));
            Assert.Contains("Starting Order Monitor", log);
            Assert.Contains("New GUID = " + settings.GUID, log);
        }

        [Fact, Priority(2)]
        public void Remembered_login_fills_both_boxes_at_the_next_start()
        {
            Assert.Equal("demo", Control<TextBox>("usernameInput").Text);
            Assert.Equal("demo123", Control<TextBox>("passwordInput").Text);
            Assert.True(Control<CheckBox>("remember_login").Checked);
            // The saved password is not the plain text; the login test below shows it decrypts
            // back.
            Assert.NotEqual("demo123", settings.Password);
        }

        [Fact, Priority(3)]
        public void Login_with_a_wrong_password_is_refused()
        {
            int before = app.ServerLines().Length;
            app.Run(() =>
            {
                Control<TextBox>("usernameInput").Text = "demo";
                Control<TextBox>("passwordInput").Text = "wrong";
                Control<Button>("loginButton").PerformClick();
            });
            app.WaitForServer("login demo LOGIN_FAILED", before);
            Assert.Equal("We were not able to log you in.  Please try again.", Control<System.Windows.Forms.Label>("label1").Text);
            Assert.True(Control<Panel>("panel1").Visible);
            // The test expects no poll timer yet after a refused login.
            Assert.Null(Main.mTimer);
        }

        [Fact, Priority(4)]
        public void Login_starts_the_poll_and_remembers_the_login()
        {
            int before = app.ServerLines().Length;
            // Adds an account whose name and password hold &, + and =, written with &amp; as an
            // XML attribute needs; the log line below shows the name reached the server whole.
            File.WriteAllText(app.DataFile, File.ReadAllText(app.DataFile).Replace("</orderserver>", "<account username=\"ann&amp;co\" password=\"p+q=r&amp;s\" /></orderserver>"));
            app.Run(() =>
            {
                Control<TextBox>("usernameInput").Text = "ann&co";
                Control<TextBox>("passwordInput").Text = "p+q=r&s";
                Control<Button>("loginButton").PerformClick();
            });
            app.WaitForServer("login ann&co LOGIN_SUCCESS", before);
            // A successful login goes on to request the order list at once.
            app.WaitForServer("orderlist ann&co select locations", before);

            // The poll from the first login is stopped and the login panel restored by hand, so a
            // second login can run in the same window.
            before = app.ServerLines().Length;
            app.Run(() =>
            {
                Main.mTimer.Stop();
                Control<Panel>("panel1").Visible = true;
                Control<Button>("loginButton").Enabled = true;
                Control<TextBox>("usernameInput").Text = "demo";
                Control<TextBox>("passwordInput").Text = "demo123";
                // With remember_login checked, this login saves the encrypted password checked at
                // the end.
                Control<CheckBox>("remember_login").Checked = true;
                Control<Button>("loginButton").PerformClick();
            });
            app.WaitForServer("login demo LOGIN_SUCCESS", before);
            app.WaitForServer("updatestatus demo CLIENT_LOGIN", before);
            app.WaitForServer("orderlist demo select locations", before);
            Assert.False(Control<Panel>("panel1").Visible);
            Assert.True(Main.mTimer.Enabled);
            // A poll every 35 seconds; the order-list test waits 45 seconds to catch one.
            Assert.Equal(35000, Main.mTimer.Interval);
            // The saved password decrypts with Main's pass phrase and init vector, so it was
            // encrypted with that pair.
            Assert.Equal("demo123", new RijndaelEnhanced(Main.passPhrase, Main.initVector).Decrypt(settings.Password));
        }

        [Fact, Priority(5)]
        public void Configure_locations_posts_the_chosen_ids_and_returns_to_the_order_list()
        {
            int before = app.ServerLines().Length;
            app.Click("configureLocationsToolStripMenuItem");
            app.WaitForServer("select_locations demo select locations", before);

            // Starts at 1, so a 0 proves the call ran and returned.
            int result = 1;
            // The window takes the chosen ids in the shape a page script passes them, here 1 and
            // 2, and the server logs them as 1,2.
            app.Run(() => result = app.Main.updateSelectedLocations(ScriptArray(1, 2)));
            Assert.Equal(0, result);
            app.WaitForServer("select_locations demo locations 1,2", before);

            before = ReloadOrderList();
            app.WaitForServer("orderlist demo orders 7,8,9", before);
        }

        /// <summary>An object that answers length and 0, 1, .. as members, as a script array does through IDispatch.</summary>
        private static object ScriptArray(params int[] values)
        {
            // Each call builds a new type in its own dynamic assembly, named with a Guid so that
            // names never clash.
            ModuleBuilder module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ScriptArrays" + Guid.NewGuid().ToString("N")), AssemblyBuilderAccess.Run).DefineDynamicModule("m");
            TypeBuilder type = module.DefineType("ScriptArray", TypeAttributes.Public);
            // Index -1 makes the length property, returning the count, and each other index i
            // makes a property named by its digits returning values[i]. ScriptArray(1, 2) thus
            // answers length 2, "0" 1 and "1" 2.
            for (int i = -1; i < values.Length; i++)
            {
                MethodBuilder getter = type.DefineMethod("get_" + i, MethodAttributes.Public | MethodAttributes.SpecialName, typeof(int), Type.EmptyTypes);
                ILGenerator il = getter.GetILGenerator();
                il.Emit(OpCodes.Ldc_I4, i < 0 ? values.Length : values[i]);
                il.Emit(OpCodes.Ret);
                type.DefineProperty(i < 0 ? "length" : i.ToString(), PropertyAttributes.None, typeof(int), null).SetGetMethod(getter);
            }
            return Activator.CreateInstance(type.CreateType());
        }

        [Fact, Priority(6)]
        public void Order_list_arrives_at_the_next_poll()
        {
            // Order 20 goes to location 1, one of those chosen above.
            app.AddOrder(20, "1", "Dee Evans");
            int before = app.ServerLines().Length;
            // No reload is asked for: 45 seconds covers one 35-second poll of the timer started at
            // login.
            string orderList = app.WaitForServer("orderlist demo orders", before, 45);
            // The last space-separated field is the comma list of order ids.
            Assert.Contains("20", orderList.Split(' ').Last().Split(','));
        }

        [Fact, Priority(7)]
        public void Order_list_errors_are_shown()
        {
            string url = Main.default_url;
            // Points at a path the server does not serve; it is put back in finally so later tests
            // use the right one.
            Main.default_url = url.Replace("ordermonitor/", "missing/");
            try
            {
                int before = ReloadOrderList();
                app.WaitForServer("error: not found: /missing/", before);
                Assert.Null(Main.lastHttpError);
            }
            finally
            {
                Main.default_url = url;
            }

            app.Boxes.Clear();
            // With a wrong session password the server's reply is not an order list, and the
            // window reports that in exactly one message box.
            Main.sessionPassword = "wrong";
            try
            {
                ReloadOrderList();
            }
            finally
            {
                Main.sessionPassword = "demo123";
            }
            Assert.StartsWith("Invalid Order Format Received from Server: ", app.Boxes.Single());
        }

        [Fact, Priority(8)]
        public void New_text_orders_are_printed_and_their_status_posted()
        {
            // PrintHtml false takes the plain-text print path, whose status is OL_TXT_P_ERR.
            settings.PrintHtml = false;
            app.AddOrder(21, "2", "Eve Fox");
            int before = ReloadOrderList();
            /* no printer is chosen in the preferences, so nothing is printed */
            app.WaitForServer("ORDER_SENT_TO_PRINTER oid=21 status=0", before);
            app.WaitForServer("updatestatus demo OL_TXT_P_ERR", before);
        }

        [Fact, Priority(9)]
        public void New_formatted_orders_are_printed_and_their_status_posted()
        {
            // The formatted path reports OL_XML_P_ERR instead, and PrintHtml is put back in
            // finally.
            settings.PrintHtml = true;
            try
            {
                app.AddOrder(22, "2", "Flo Gray");
                int before = ReloadOrderList();
                app.WaitForServer("ORDER_SENT_TO_PRINTER oid=22 status=0", before);
                app.WaitForServer("updatestatus demo OL_XML_P_ERR", before);
            }
            finally
            {
                settings.PrintHtml = false;
            }
        }

        [Fact, Priority(10)]
        public void New_orders_raise_the_balloon_and_the_notice_window_once()
        {
            // Keeps the notice window open so the test can find it; reset in finally.
            settings.LeaveNotificationsOpen = true;
            try
            {
                app.AddOrder(23, "1", "Gus Hale");
                string orderList = app.WaitForServer("orderlist demo orders", ReloadOrderList());
                // Splitting on both space and comma makes the last token the last order id, and
                // the notified id is its soid, e.g. order 23 gives 1023.
                Assert.Equal(1000 + int.Parse(orderList.Split(' ', ',').Last()), Main.lastNotifyOrderId);
                ObnoxiousNotificationForm notice = null;
                // Application.OpenForms is read on the UI thread.
                app.Run(() => notice = Application.OpenForms.OfType<ObnoxiousNotificationForm>().Single());
                Assert.True(notice.Visible);
                Assert.Same(app.Main, notice.Owner);

                app.AddOrder(24, "1", "Ida Jones");
                ReloadOrderList();
                // A second new order reuses the open notice rather than opening another.
                app.Run(() => Assert.Same(notice, Application.OpenForms.OfType<ObnoxiousNotificationForm>().Single()));
                app.Run(() => notice.Close());
            }
            finally
            {
                settings.LeaveNotificationsOpen = false;
            }
        }

        [Fact, Priority(11)]
        public void Order_details_are_fetched_for_the_notified_order()
        {
            int before = app.ServerLines().Length;
            app.Boxes.Clear();
            // 1007 is an order the server knows, so its details arrive with no message box.
            app.Run(() => app.Main.displayOrderDetailsInWindow(1007));
            app.WaitForServer("getorderxml demo order 1007", before);
            Assert.Empty(app.Boxes);

            // An unknown id gets ORDER_NOT_FOUND from the server, which the window reports as an
            // invalid response.
            app.Run(() => app.Main.displayOrderDetailsInWindow(1999));
            app.WaitForServer("getorderxml demo ORDER_NOT_FOUND", before);
            Assert.StartsWith("Invalid response from server: ", app.Boxes.Single());
        }

        [Fact, Priority(12)]
        public void Acknowledging_an_order_shows_the_answer_and_reloads_the_list()
        {
            app.Boxes.Clear();
            int before = app.ServerLines().Length;
            app.Run(() => app.Main.acknowledgeOrder(1008));
            Assert.Equal("Order #1008 acknowledged.", app.Boxes.Single());
            // Waits for an order list logged after the acknowledgement line itself, so only the
            // reload it caused counts. If that line were absent, FindIndex gives -1 and nothing is
            // skipped.
            app.WaitForServer("orderlist demo orders", app.ServerLines().ToList().FindIndex(before, l => l.Contains("acknowledged 1008")));
        }

        [Fact, Priority(13)]
        public void Printing_preferences_are_saved_and_read_by_the_receipt_printer()
        {
            // The action must be left before the click, because Click returns only after the modal
            // dialog closes; the fixture's timer runs it while the dialog is open.
            app.OnDialog<Preferences>(dialog =>
            {
                app.Field<NumericUpDown>(dialog, "fontSize").Value = 14;
                app.Field<CheckBox>(dialog, "autoPrint").Checked = false;
                app.Field<Button>(dialog, "save").PerformClick();
            });
            app.Click("preToolStripMenuItem");
            // Reload drops in-memory values and rereads the saved file, so these checks show what
            // Save wrote.
            settings.Reload();
            Assert.Equal(14, settings.SelectedFontSize);
            Assert.False(settings.AutoPrint);
            // A new PrintHelper reads the saved font size.
            Assert.Equal(14, new PrintHelper().printFont.Size);

            app.OnDialog<Preferences>(dialog =>
            {
                Assert.Equal(14, app.Field<NumericUpDown>(dialog, "fontSize").Value);
                app.Field<CheckBox>(dialog, "autoPrint").Checked = true;
                // Cancel does not save, so AutoPrint stays false despite the tick.
                app.Field<Button>(dialog, "cancel").PerformClick();
            });
            app.Click("preferencesToolStripMenuItem");
            settings.Reload();
            Assert.False(settings.AutoPrint);
            // Put back to true and saved for the tests that follow.
            settings.AutoPrint = true;
            settings.Save();
        }

        [Fact, Priority(14)]
        public void Additional_options_are_saved_and_start_with_windows_is_registered()
        {
            app.OnDialog<AdditionalOptions>(dialog =>
            {
                app.Field<ComboBox>(dialog, "soundList").SelectedItem = "Electronic Alarm";
                app.Field<CheckBox>(dialog, "displayNotifications").Checked = false;
                app.Field<CheckBox>(dialog, "startWithWindows").Checked = true;
                app.Field<Button>(dialog, "save").PerformClick();
            });
            app.Click("additionalOptionsToolStripMenuItem");
            settings.Reload();
            // Choosing "Electronic Alarm" stores the file name electron.wav.
            Assert.Equal("electron.wav", settings.SelectedNotificationSound);
            Assert.False(settings.DisplayNotifications);
            Assert.True(settings.StartWithWindows);
            string product = Application.ProductName;
            RegistryKey run = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
            // Start with Windows adds a value named after the product under the user's Run key,
            // holding the executable path; unchecking it removes the value.
            Assert.Equal(Application.ExecutablePath, run.GetValue(product));

            app.OnDialog<AdditionalOptions>(dialog =>
            {
                app.Field<CheckBox>(dialog, "displayNotifications").Checked = true;
                app.Field<CheckBox>(dialog, "startWithWindows").Checked = false;
                app.Field<Button>(dialog, "save").PerformClick();
            });
            app.Click("additionalOptionsToolStripMenuItem");
            Assert.Null(Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").GetValue(product));
        }

        [Fact, Priority(15)]
        public void About_shows_the_name_and_version()
        {
            string shown = null;
            app.OnDialog<AboutForm>(dialog =>
            {
                // The label is read inside the action, while the dialog is still open.
                shown = app.Field<System.Windows.Forms.Label>(dialog, "version").Text;
                app.Field<Button>(dialog, "ok").PerformClick();
            });
            app.Click("aboutToolStripMenuItem");
            Assert.Equal("Version " + Application.ProductVersion, shown);
        }

        [Fact, Priority(16)]
        public void Tray_Open_shows_the_hidden_window_again()
        {
            /* minimising needs a window manager, which Xvfb has not: the window is hidden as Main_Resize hides it */
            app.Run(() => app.Main.Hide());
            app.Click("openToolStripMenuItem1");
            // Open from the tray shows the window again in the normal state.
            Assert.True(app.Main.Visible);
            Assert.Equal(FormWindowState.Normal, app.Main.WindowState);
        }

        [Fact, Priority(17)]
        public void FreePOS_orders_are_written_as_olo_files()
        {
            string oloFolder = Path.Combine(app.Folder, "OLO");
            Directory.CreateDirectory(oloFolder);
            // OLOPath and the static isFreePOSClient send new orders to .olo files; the flag is
            // cleared in finally.
            settings.OLOPath = oloFolder;
            Main.isFreePOSClient = true;
            try
            {
                app.AddOrder(25, "1", "Jo King");
                int before = ReloadOrderList();
                app.WaitForServer("freepos demo orders", before);
                // The file name is the customer with spaces as underscores plus the soid, here
                // 1025 for order 25, and the body lists the item line.
                Assert.Equal("1 Soup $4.00\r\n", File.ReadAllText(Path.Combine(oloFolder, "Jo_King_1025.olo")));
            }
            finally
            {
                Main.isFreePOSClient = false;
            }
        }

        [Fact, Priority(18)]
        public void FreePOS_config_saves_the_folders_for_the_next_start()
        {
            string freePOSFolder = FreePOSFolder.Make(app.Folder);
            bool saved = false;
            app.OnDialog<FreePOSForm>(dialog =>
            {
                app.Field<TextBox>(dialog, "file_path").Text = freePOSFolder;
                app.Field<Button>(dialog, "save_changes").PerformClick();
                saved = true;
            });
            // A disabled menu item ignores PerformClick, so it is enabled first.
            app.Run(() => Control<ToolStripMenuItem>("freePOSConfigToolStripMenuItem").Enabled = true);
            app.Click("freePOSConfigToolStripMenuItem");
            // Waits up to 10 seconds for the dialog action to have run before reading the
            // settings.
            SpinWait.SpinUntil(() => saved, 10000);
            settings.Reload();
            Assert.Equal(freePOSFolder, settings.FreePOSPath);
        }

        [Fact, Priority(19)]
        public void FreePOS_menu_is_uploaded_and_its_import_page_opened()
        {
            Utilities.FreePosDBDirectory = FreePOSFolder.Make(app.Folder);
            // Yes accepts the confirmation box before the upload, and Answer goes back to No in
            // finally.
            app.Answer = "Yes";
            app.Boxes.Clear();
            int before = app.ServerLines().Length;
            app.Run(() => Control<ToolStripMenuItem>("importFreePOSMenuToolStripMenuItem").Enabled = true);
            ImportFreePOSMenu();
            app.WaitForServer("postfreeposmenu demo REQUEST_RECEIVED", before);
            Assert.StartsWith("Your menu has been uploaded", app.Boxes.Last());
            // The import page is asked for with lt set to the Base64 of {demo}{demo123}, and it
            // must show the uploaded category and item.
            string page = new System.Net.WebClient().DownloadString(Main.menuImportURL + "&lt=" + Utilities.base64Encode("{demo}{demo123}"));
            Assert.Contains("Pizza", page);
            Assert.Contains("Margherita", page);

            string url = Main.default_url;
            // With a path the server does not serve, the window's not-found message is the last
            // box.
            Main.default_url = url.Replace("ordermonitor/", "missing/");
            try
            {
                ImportFreePOSMenu();
            }
            finally
            {
                Main.default_url = url;
                app.Answer = "No";
            }
            Assert.Equal("The server could not locate the content you have requested.", app.Boxes.Last());
        }

        private void ImportFreePOSMenu()
        {
            try
            {
                app.Click("importFreePOSMenuToolStripMenuItem");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                /* Mono here cannot hand a web address to a browser */
            }
        }

        [Fact, Priority(20)]
        public void FreePOS_file_names_stay_unique_and_inside_the_OLO_folder()
        {
            string oloFolder = Path.Combine(app.Folder, "OLO2");
            Directory.CreateDirectory(oloFolder);
            settings.OLOPath = oloFolder;
            // Called on the test thread directly, not through Run.
            app.Main.printToFreePOS("first", "Kay Lam 1030");
            app.Main.printToFreePOS("second", "Kay Lam 1030");
            app.Main.printToFreePOS("outside", "../escaped");
            Assert.Equal("first", File.ReadAllText(Path.Combine(oloFolder, "Kay_Lam_1030.olo")));
            // The same name again gets (1) before the extension instead of overwriting the first
            // file.
            Assert.Equal("second", File.ReadAllText(Path.Combine(oloFolder, "Kay_Lam_1030(1).olo")));
            // A name with ../ must not put a file above the OLO folder.
            Assert.False(File.Exists(Path.Combine(app.Folder, "escaped.olo")));
        }

        [Fact, Priority(30)]
        public void Exit_asks_first_and_then_logs_out()
        {
            // No keeps the window open and sends no logout.
            app.Answer = "No";
            app.Boxes.Clear();
            app.Click("exitToolStripMenuItem");
            Assert.Equal("Are you sure you want to exit?", app.Boxes.Single());
            Assert.True(app.Main.Visible);
            Assert.DoesNotContain(app.ServerLines(), l => l.Contains("CLIENT_LOGOUT"));

            app.Answer = "Yes";
            // A second exit item, answered Yes, posts CLIENT_LOGOUT and disposes the window.
            app.Click("exitToolStripMenuItem1");
            app.WaitForServer("CLIENT_LOGOUT");
            Assert.True(app.Main.IsDisposed);
            // The static timer still exists after the window is disposed; stopping it ends its
            // polls.
            Main.mTimer.Stop();
        }

        [Fact, Priority(31)]
        public void A_second_copy_says_so_and_ends_quietly()
        {
            using (ProgramCopies copies = new ProgramCopies())
            {
                /* Mono names every process mono-sgen: run under the program's name, the copies find each other */
                string runtime = Path.Combine(copies.home, "telleVik");
                File.Copy("/proc/self/exe", runtime);
                Process.Start("chmod", "+x " + runtime).WaitForExit();
                Process first = copies.StartCopy(runtime);
                // Waits until the first copy has logged a new GUID, so it is fully started before
                // the second copy runs.
                Assert.True(SpinWait.SpinUntil(() => copies.LogCount("New GUID") == 1, 30000));
                Process second = copies.StartCopy(runtime);
                // The second copy shows a message box, and pressing its OK lets that copy end.
                ProgramCopies.ClickWindow("OK", 5, 5);
                Assert.True(second.WaitForExit(20000));
                Assert.Equal(0, second.ExitCode);
                // Only one start is logged, so the second copy stopped before logging and exited
                // with code 0 while the first kept running.
                Assert.Equal(1, copies.LogCount("Starting Order Monitor"));
                Assert.False(first.HasExited);
            }
        }

        [Fact, Priority(32)]
        public void Restart_starts_a_new_copy_once_the_exit_is_confirmed()
        {
            using (ProgramCopies copies = new ProgramCopies())
            {
                Process first = copies.StartCopy("mono");
                Assert.True(SpinWait.SpinUntil(() => copies.LogCount("Starting Order Monitor") == 1, 30000));
                /* File, then Restart Application; again while the window is not yet taking clicks */
                for (int tries = 0; tries < 5 && !ProgramCopies.HasWindow("Yes"); tries++)
                {
                    ProgramCopies.ClickWindow("fenreNo Order Monitor", 30, 14);
                    Thread.Sleep(1000);
                    ProgramCopies.ClickWindow("fenreNo Order Monitor", 116, 40);
                    SpinWait.SpinUntil(() => ProgramCopies.HasWindow("Yes"), 3000);
                }
                ProgramCopies.ClickWindow("Yes", 5, 5);
                // Yes ends the first copy, and a second start plus one restart line must then
                // appear in the log.
                Assert.True(first.WaitForExit(20000));
                Assert.True(SpinWait.SpinUntil(() => copies.LogCount("Starting Order Monitor") == 2, 30000));
                Assert.Equal(1, copies.LogCount("Restarting Order Monitor"));
            }
        }

        [Fact, Priority(33)]
        public void Settings_left_at_their_defaults_are_saved_with_their_values_at_the_first_start()
        {
            using (ProgramCopies copies = new ProgramCopies())
            {
                copies.StartCopy("mono");
                Assert.True(SpinWait.SpinUntil(() => copies.LogCount("New GUID") == 1, 30000));
                // Only after the first copy has made its GUID is its user.config looked for.
                string userConfig = Directory.GetFiles(copies.home, "user.config", SearchOption.AllDirectories).Single();
                // belln.wav is a default value never changed here, yet it is written into the
                // saved file.
                Assert.Contains("<value>belln.wav</value>", File.ReadAllText(userConfig));
            }
        }
    }
}
