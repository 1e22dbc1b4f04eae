/*
 * Starts the order server as a mono child process on a loopback port the system picks, serving a
 * copy of sample-data.xml, points Main's static addresses at it and saves a login, then runs one
 * Main on its own STA thread. Tests reach that window only through Run, which queues work on the
 * UI thread and waits for it. A timer on the same thread answers message boxes and runs actions
 * left with OnDialog. The server's output lines are gathered under a lock and polled by
 * WaitForServer. Parallel tests are off because environment variables, settings and Main's statics
 * belong to the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using telleVik;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace telleVik.Tests
{
    /// <summary>
    /// One Main for the test process, on its own UI thread, talking to the stand-in order server
    /// on a free loopback port. Message boxes are answered and recorded; a dialog gets the action
    /// a test left for it.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public Main Main;
        public string Folder = Path.Combine(Path.GetTempPath(), "telleVik-tests-" + Guid.NewGuid().ToString("N"));
        public string DataFile;
        public List<string> Boxes = new List<string>();
        /// <summary>
        /// Names the button pressed on any message box with more than OK; it becomes a method name
        /// such as NoClick, so only values that match such a method work.
        /// </summary>
        public string Answer = "No";
        /// <summary>
        /// Holds one action per form type, and a later OnDialog for the same type replaces the
        /// earlier one. It is locked because tests add actions from their own thread while the
        /// timer takes them on the UI thread.
        /// </summary>
        private Dictionary<Type, Action<Form>> dialogActions = new Dictionary<Type, Action<Form>>();
        private List<string> serverLines = new List<string>();
        private Process server;

        public AppFixture()
        {
            string output = Path.GetDirectoryName(typeof(AppFixture).Assembly.Location);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", output);
            Directory.CreateDirectory(Folder);
            /* settings left by an earlier run would make this start not the first */
            Properties.Settings.Default.Reset();
            DataFile = Path.Combine(Folder, "data.xml");
            File.Copy(Path.Combine(output, "sample-data.xml"), DataFile);

            // Port 0 lets the system choose a free port; the listener stops at once so the server
            // can bind that number.
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();
            server = Process.Start(new ProcessStartInfo("mono", "OrderServer.exe \"" + DataFile + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = output
            });
            server.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (serverLines) serverLines.Add(e.Data); };
            server.BeginOutputReadLine();
            WaitForServer("listening");

            string serverUrl = "http://127.0.0.1:" + port + "/";
            // These statics are set before Main is built, so its first requests already go to the
            // local server.
            Main.default_url = serverUrl + "ordermonitor/";
            Main.check_status_url = serverUrl + "desktop/?form=getlastlogin";
            Main.menuImportURL = serverUrl + "admin/?form=importfreepos";
            Utilities.rememberLogin("demo", "demo123");

            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Main = new Main();
                // A Windows Forms timer ticks on the UI thread, so answerDialogs touches forms on
                // their own thread every 100 ms. The nested loop of a modal ShowDialog still
                // dispatches these ticks.
                System.Windows.Forms.Timer dialogTimer = new System.Windows.Forms.Timer();
                dialogTimer.Interval = 100;
                dialogTimer.Tick += answerDialogs;
                dialogTimer.Start();
                Main.Load += (sender, e) => ready.Set();
                Application.Run(Main);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne(30000);
        }

        public void Run(Action action)
        {
            // If the action blocks in a modal dialog, that dialog's message loop keeps ticking
            // dialogTimer, which runs the waiting OnDialog action and lets the call finish.
            IAsyncResult call = Main.BeginInvoke(action);
            if (!call.AsyncWaitHandle.WaitOne(60000))
            {
                throw new TimeoutException("The window did not finish within a minute; open: "
                    + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " \"" + f.Text + "\"")));
            }
            try
            {
                // An exception from the action comes back here, and its inner exception is
                // rethrown with its own stack, so an assertion inside Run fails with its own
                // message.
                Main.EndInvoke(call);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public T Field<T>(object target, string name)
        {
            // Finds only non-public instance fields visible on the runtime type, not private
            // fields of base classes. For an unknown name GetField returns null, and the call
            // throws NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public void Click(string menuItem)
        {
            Run(() => Field<ToolStripMenuItem>(Main, menuItem).PerformClick());
        }

        /// <summary>Leaves an action for the next shown dialog of type T.</summary>
        public void OnDialog<T>(Action<T> action) where T : Form
        {
            lock (dialogActions) dialogActions[typeof(T)] = form => action((T)form);
        }

        private void answerDialogs(object sender, EventArgs e)
        {
            List<Form> forms = Application.OpenForms.Cast<Form>().ToList();
            /* a folder or file dialog is cancelled first */
            foreach (Form form in forms.Where(f => f.GetType().Name == "DialogForm" && f.Visible))
            {
                // Matched by type name only; the return leaves every other form for the next tick.
                form.DialogResult = DialogResult.Cancel;
                return;
            }
            foreach (Form form in forms)
            {
                Action<Form> action = null;
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    lock (Boxes) Boxes.Add(Field<string>(form, "msgbox_text"));
                    // The text is recorded before answering. An OK-only box is always answered Ok,
                    // and any other gets Answer, so with Answer "Yes" the form's private YesClick
                    // runs with a null sender.
                    string answer = Field<MessageBoxButtons>(form, "msgbox_buttons") == MessageBoxButtons.OK ? "Ok" : Answer;
                    form.GetType().GetMethod(answer + "Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    continue;
                }
                lock (dialogActions)
                {
                    // Only a visible form takes its action, and the action is removed inside the
                    // lock so it runs once. It runs after the lock is released, so a test calling
                    // OnDialog is not held up meanwhile.
                    if (form.Visible && dialogActions.TryGetValue(form.GetType(), out action))
                    {
                        dialogActions.Remove(form.GetType());
                    }
                }
                if (action != null)
                {
                    action(form);
                }
            }
        }

        public string[] ServerLines()
        {
            lock (serverLines) return serverLines.ToArray();
        }

        /// <summary>Waits for a server line that contains text, after the first skip lines.</summary>
        public string WaitForServer(string text, int skip = 0, int seconds = 10)
        {
            // Polls every 50 ms. When skip is a line count taken before an action, e.g. 12, only
            // lines from the 13th on can match, so an older identical line never counts.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                string line = ServerLines().Skip(skip).FirstOrDefault(l => l.Contains(text));
                if (line != null)
                {
                    return line;
                }
                Thread.Sleep(50);
            }
            throw new Exception("The order server never logged \"" + text + "\":\n" + string.Join("\n", ServerLines().Skip(skip)));
        }

        /// <summary>Appends an order to the server's data file, as the ordering site would.</summary>
        public void AddOrder(int id, string location, string customer)
        {
            string data = File.ReadAllText(DataFile);
            string order = "<order id=\"" + id + "\" soid=\"" + (1000 + id) + "\" customer=\"" + customer + "\"><item quantity=\"1\" name=\"Soup\" price=\"4.00\" /></order>";
            string place = "<location id=\"" + location + "\"";
            // Inserts just after the '>' that ends the location's start tag, so the order becomes
            // its first child; with soid 1000 plus id, id 20 gives 1020. The closing quote in
            // place keeps id "1" from matching "12". A missing location makes IndexOf(place) -1,
            // and the outer IndexOf then throws.
            int at = data.IndexOf('>', data.IndexOf(place)) + 1;
            File.WriteAllText(DataFile, data.Insert(at, order));
        }

        public void Dispose()
        {
            if (!server.HasExited)
            {
                server.Kill();
            }
        }
    }
}
