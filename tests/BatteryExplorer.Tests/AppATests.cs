using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer;
using SystemController;
using Xunit;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// Runs the program as BatteryExplorer.exe does, in an application domain of its own: the main
    /// window on its own UI thread, with its controller, its UI state machine and the simulated
    /// monitor. A test body (a static method) runs on the domain's test thread and drives the
    /// window through its handlers; when it ends, the window is closed, which stops the
    /// controller, and the domain is unloaded.
    /// </summary>
    public sealed class ProgramHost : MarshalByRefObject
    {
        Thread m_ui;

        public static void Run(Type testClass, string bodyName)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = Path.Combine(setup.ApplicationBase, "BatteryExplorer.exe.config");
            AppDomain domain = AppDomain.CreateDomain("BatteryExplorer", null, setup);
            try
            {
                ProgramHost host = (ProgramHost)domain.CreateInstanceAndUnwrap(typeof(ProgramHost).Assembly.FullName, typeof(ProgramHost).FullName);
                string failure = host.RunInDomain(testClass.AssemblyQualifiedName, bodyName);
                Assert.True(failure == null, failure);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        string RunInDomain(string typeName, string bodyName)
        {
            try
            {
                Start();
                Type.GetType(typeName).GetMethod(bodyName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
                Close();
                return null;
            }
            catch (Exception ex)
            {
                return (ex is TargetInvocationException ? ex.InnerException : ex).ToString();
            }
        }

        void Start()
        {
            m_ui = new Thread(() => Application.Run(new MainApplicationForm()));
            m_ui.SetApartmentState(ApartmentState.STA);
            m_ui.Start();
            Wait(60, () => Window != null && Window.IsHandleCreated && Ui(() => MenuItem("About_Mini_Battery_Explorer")) != null);
        }

        void Close()
        {
            Window.BeginInvoke(new Action(Window.Close));
            Assert.True(m_ui.Join(30000), "the window did not close");
        }

        public static MainApplicationForm Window
        {
            get { return MainApplicationForm.currentInstance; }
        }

        /// <summary>The main menu's item of that name, at any depth (Mono's Find looks at one level only).</summary>
        public static ToolStripItem MenuItem(string name)
        {
            return MenuItem(Window.CurrentMenuTheme._menu.Items, name);
        }

        static ToolStripItem MenuItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripItem found = (item.Name == name) ? item : (item is ToolStripDropDownItem) ? MenuItem(((ToolStripDropDownItem)item).DropDownItems, name) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Runs a function on the window's UI thread.</summary>
        public static T Ui<T>(Func<T> f)
        {
            return (T)Window.Invoke(f);
        }

        /// <summary>Starts a handler on the UI thread without waiting for it (it may open dialogs).</summary>
        public static void Post(Action a)
        {
            Window.BeginInvoke(a);
        }

        public static void Wait(int seconds, Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>Picks a file in the open or save dialog that the program shows.</summary>
        public static void ChooseFile(string path)
        {
            Form dialog = null;
            Wait(60, () => (dialog = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"))) != null);
            Ui(() =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                return true;
            });
        }

        /// <summary>Clicks a control as the user does (the program's buttons are mostly pictures).</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Connects to the first simulated monitor by its address, through the discovery dialog.</summary>
        public static void Connect()
        {
            Post(() => Window.OnOpenMenuConnectToHardware(null, EventArgs.Empty));
            Form discovery = null;
            Wait(60, () => (discovery = Ui(() => Application.OpenForms.OfType<Form_DiscoveryConnect>().FirstOrDefault(f => f.Visible))) != null);
            Ui(() =>
            {
                ((RadioButton)discovery.Controls.Find("radioButtonAdvanced", true)[0]).Checked = true;
                discovery.Controls.Find("cboIPAddress", true)[0].Text = "127.0.0.2";
                discovery.Controls.Find("TxtNetworkNumber", true)[0].Text = "2";
                discovery.Controls.Find("txtMacAddress", true)[0].Text = "17";
                return true;
            });
            Post(() => Click(discovery.Controls.Find("btnConnect", true)[0]));
            Wait(120, () => SystemControllerClass.Instance.bVowIsPopulated && Ui(() => Window.TreeCtrlAdapter.TreeViewControl.Nodes[0].Nodes.Count) == 1);
        }

        /// <summary>Waits for a message box, returns its text and answers it.</summary>
        public static string Answer(DialogResult answer, int seconds = 60)
        {
            Form_ThemeMessageBox box = null;
            Wait(seconds, () => (box = Ui(() => Application.OpenForms.OfType<Form_ThemeMessageBox>().LastOrDefault(f => f.Visible))) != null);
            return Ui(() => { string text = box.StatusText; box.DialogResult = answer; return text; });
        }
    }

    [Collection("Database")]
    public class AppATests
    {
        [Fact]
        public void MainWindowStartsWithItsMenusAndTreeRootAndCloses()
        {
            ProgramHost.Run(typeof(AppATests), nameof(MainWindowBody));
        }

        static void MainWindowBody()
        {
            MainApplicationForm window = ProgramHost.Window;
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => window.TreeCtrlAdapter.TreeViewControl.Nodes.Count) == 1);
            Assert.Equal("Battery Explorer", ProgramHost.Ui(() => window.TreeCtrlAdapter.TreeViewControl.Nodes[0].Text));
            foreach (string item in new[] { "Connect To Monitor", "Setup_", "Top_Bottom", "CellVoltageDetails", "Commissioning_Send", "LinkerBackup", "Calibration", "About_Mini_Battery_Explorer" })
            {
                Assert.True(ProgramHost.Ui(() => ProgramHost.MenuItem(item)) != null, item);
            }
        }

        const string LicenceRefusal = "The license key is not valid.";

        static string ZipFile(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, new byte[] { 0x50, 0x4B, 5, 6, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
            return path;
        }

        [Fact]
        public void MonitorFirmwareUpgradeEndsAtTheLicenceRefusal()
        {
            ProgramHost.Run(typeof(AppATests), nameof(MonitorFirmwareBody));
        }

        static void MonitorFirmwareBody()
        {
            ProgramHost.Connect();
            ProgramHost.Post(() => ProgramHost.Window.OnUpgradeLinker(null, EventArgs.Empty));
            Assert.Contains("upgrade UXCM", ProgramHost.Answer(DialogResult.Yes));
            ProgramHost.ChooseFile(ZipFile("uxcm_upgrade.zip"));
            Assert.Equal("ERROR:" + LicenceRefusal, ProgramHost.Answer(DialogResult.OK).Trim());
        }
    }
}
