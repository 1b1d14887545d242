using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using BDSUReportGenerator;
using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using CustomUIControls1.utils;
using NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls;
using NewMiniBatteryExplorer.Controls.Views;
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
            // With its separator at the end, as the program's own base directory has it.
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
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
                // A program that did not close (a failed job may leave a dialog's loop running) keeps
                // its domain from unloading; the run goes on, and the failure is reported all the same.
                Thread unload = new Thread(() => AppDomain.Unload(domain)) { IsBackground = true };
                unload.Start();
                unload.Join(60000);
            }
        }

        string RunInDomain(string typeName, string bodyName)
        {
            string failure = null;
            try
            {
                Start();
                Type.GetType(typeName).GetMethod(bodyName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
            }
            catch (Exception ex)
            {
                failure = (ex is TargetInvocationException ? ex.InnerException : ex).ToString();
            }
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                failure = failure ?? ex.ToString();
            }
            lock (UiExceptions)
            {
                if (UiExceptions.Count > 0)
                    failure = (failure ?? "") + Environment.NewLine + "On the UI thread: " + string.Join(Environment.NewLine, UiExceptions);
            }
            return failure;
        }

        /// <summary>Exceptions that reached the UI thread's message loop (the program shows them in a box).</summary>
        static readonly System.Collections.Generic.List<string> UiExceptions = new System.Collections.Generic.List<string>();

        void Start()
        {
            Application.ThreadException += (s, e) => { lock (UiExceptions) UiExceptions.Add(e.Exception.ToString()); };
            // As Application.Run(form) does, with the context kept for Close.
            m_ui = new Thread(() => Application.Run(m_context = new ApplicationContext(new MainApplicationForm())));
            m_ui.SetApartmentState(ApartmentState.STA);
            m_ui.IsBackground = true;
            m_ui.Start();
            Wait(60, () => Window != null && Window.IsHandleCreated && Ui(() => MenuItem("About_Mini_Battery_Explorer")) != null);
            m_waker = Ui(() => { Control c = new Control(); c.CreateControl(); return c; });
        }

        ApplicationContext m_context;

        /// <summary>A hidden control of the UI thread, through which Close reaches the loop once the window is gone.</summary>
        Control m_waker;

        void Close()
        {
            if (m_ui.IsAlive)
            {
                // A window with a dialog open does not close, so the dialogs the job opened go first.
                try
                {
                    Wait(60, () => Ui(() => Application.OpenForms.Cast<Form>().All(f => f == Window || !f.Visible)));
                }
                finally
                {
                    m_waker.BeginInvoke(new Action(CloseAll));
                }
            }
            // Mono ignores a close that comes while a dialog's loop is still unwinding (the window is
            // still disabled), and may lose the loop's quit message: both are sent again until the
            // thread ends.
            for (DateTime end = DateTime.Now.AddSeconds(30); !m_ui.Join(2000); )
            {
                Assert.True(DateTime.Now < end, "the window did not close");
                m_waker.BeginInvoke(new Action(CloseAll));
            }
        }

        /// <summary>Closes the dialogs and the window, and ends the UI thread's loop.</summary>
        void CloseAll()
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != Window).ToList())
                dialog.Close();
            Window.Close();
            // Mono posts the loop's quit message to the main window's handle, and loses it when that
            // handle is gone first or a dialog's loop is still unwinding. Without a main form the
            // quit goes to a window that stays.
            if (Window.IsDisposed)
            {
                m_context.MainForm = null;
                Application.ExitThread();
            }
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
                if (DateTime.Now >= end)
                    Assert.Fail("timed out; open: " + Ui(() => string.Join(" | ", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f is Form_ThemeMessageBox ? "box: " + ((Form_ThemeMessageBox)f).StatusText : f.GetType().Name))));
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
            Wait(120, () => SystemControllerClass.Instance.bVowIsPopulated && Ui(() => Window.TreeCtrlAdapter.TreeViewControl.Nodes.Count > 0 && Window.TreeCtrlAdapter.TreeViewControl.Nodes[0].Nodes.Count == 1));
        }

        public static string StatusText
        {
            get { return Ui(() => Window.Controls.OfType<StatusStrip>().First().Items[0].Text); }
        }

        /// <summary>Selects the tree node with that text, as a click on it does.</summary>
        public static void SelectNode(string text)
        {
            TreeNode node = null;
            Wait(60, () => (node = Ui(() => Nodes(Window.TreeCtrlAdapter.TreeViewControl.Nodes).FirstOrDefault(n => n.Text == text))) != null);
            Post(() => Window.TreeCtrlAdapter.TreeViewControl.SelectedNode = node);
        }

        static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>Waits for a visible form of that type.</summary>
        public static T Open<T>(int seconds = 60) where T : Form
        {
            T form = null;
            Wait(seconds, () => (form = Ui(() => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible))) != null);
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)Ui(() => parent.Controls.Find(name, true)[0]);
        }

        /// <summary>Clicks a device of the monitor's hardware view (monitor page of the setup pane).</summary>
        public static void ClickDevice(Func<Startup_HWView, HWViewNode> pick, MouseButtons button)
        {
            Startup_HWView view = Find<Startup_HWView>(Window.ThreePanePanel.setup_BdsuPanel1, "startup_HWView1");
            Post(() =>
            {
                RectangleF box = pick(view).BoundingBox;
                PointF[] point = { new PointF(box.X + box.Width / 2, box.Y + box.Height / 2) };
                CSceneMgr scene = (CSceneMgr)typeof(Startup_HWView).GetField("m_sceneMgr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                scene.GetViewMatrix().TransformPoints(point);
                Control panel = view.Controls.Find("pnlDraw", true)[0];
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(panel, new object[] { new MouseEventArgs(button, 1, (int)point[0].X, (int)point[0].Y, 0) });
            });
        }

        /// <summary>Waits for a message box, returns its text and answers it.</summary>
        public static string Answer(DialogResult answer, int seconds = 60)
        {
            Form_ThemeMessageBox box = null;
            Wait(seconds, () => (box = Ui(() => Application.OpenForms.OfType<Form_ThemeMessageBox>().LastOrDefault(f => f.Visible))) != null);
            return Ui(() =>
            {
                string text = box.StatusText;
                box.DialogResult = answer;
                if (!box.Modal)
                    box.Close();
                return text;
            });
        }
    }

    [Collection("Database")]
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowStartsWithItsMenusAndTreeRootAndCloses()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(MainWindowBody));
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
            ProgramHost.Post(() => ProgramHost.MenuItem("Exit").PerformClick());
            ProgramHost.Wait(30, () => window.IsDisposed);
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
            ProgramHost.Run(typeof(MainWindowTests), nameof(MonitorFirmwareBody));
        }

        static void MonitorFirmwareBody()
        {
            ProgramHost.Connect();
            ProgramHost.Post(() => ProgramHost.Window.OnUpgradeLinker(null, EventArgs.Empty));
            Assert.Contains("upgrade UXCM", ProgramHost.Answer(DialogResult.Yes));
            ProgramHost.ChooseFile(ZipFile("uxcm_upgrade.zip"));
            Assert.Equal("ERROR:" + LicenceRefusal, ProgramHost.Answer(DialogResult.OK).Trim());
        }
    
        [Fact]
        public void DeviceFirmwareUpgradeEndsAtTheLicenceRefusal()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(DeviceFirmwareBody));
        }

        static void DeviceFirmwareBody()
        {
            ProgramHost.Post(() => ProgramHost.Window.OnAllUXBM50s(null, EventArgs.Empty));
            ProgramHost.ChooseFile(ZipFile("uxbm_upgrade.zip"));
            Assert.Equal("ERROR:" + LicenceRefusal, ProgramHost.Answer(DialogResult.OK).Trim());
        }

        [Fact]
        public void MonitorRebootReachesTheMonitor()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(RebootBody));
        }

        static void RebootBody()
        {
            ProgramHost.Connect();
            ProgramHost.Post(() => ProgramHost.Window.OnResetLinker(null, EventArgs.Empty));
            ProgramHost.Wait(60, () => ProgramHost.StatusText == "Updating Hardware: Success.");
        }

        [Fact]
        public void BackupDownloadsTheMonitorDatabaseThenBothEndAtTheLicenceRefusal()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(BackupRestoreBody));
        }

        static void BackupRestoreBody()
        {
            string backup = Path.Combine(Path.GetTempPath(), "MainWindowTests.bkup");
            File.Delete(backup);
            File.Delete("bdsu_cfg.db");
            ProgramHost.Connect();
            ProgramHost.Post(() => ProgramHost.Window.OnLinkerBackup(null, EventArgs.Empty));
            ProgramHost.ChooseFile(backup);
            Assert.Equal("ERROR:" + LicenceRefusal, ProgramHost.Answer(DialogResult.OK, 120).Trim());
            Assert.True(File.Exists("bdsu_cfg.db"));
            Assert.False(File.Exists(backup));

            File.Copy(ZipFile("restore.zip"), backup);
            ProgramHost.Post(() => ProgramHost.Window.OnLinkerRestore(null, EventArgs.Empty));
            ProgramHost.ChooseFile(backup);
            Assert.Equal(LicenceRefusal, ProgramHost.Answer(DialogResult.OK).Trim());
        }
    
        static HardwareBO Monitor
        {
            get { return SystemControllerClass.Instance.VOW.FindDefaultHardware(); }
        }

        /// <summary>Connects and shows the monitor's page, with its hardware view.</summary>
        static void ShowMonitor()
        {
            ProgramHost.Connect();
            ProgramHost.SelectNode("BDSU");
            Startup_HWView view = ProgramHost.Find<Startup_HWView>(ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1, "startup_HWView1");
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => view.Rows.Count > 0 && view.Rows[0].SAMNodes.Count > 0));
        }

        [Fact]
        public void CalibrationOfTheSelectedDeviceReachesTheMonitor()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(CalibrationBody));
        }

        static void CalibrationBody()
        {
            ShowMonitor();
            // Without a SAM or BAM picked, the menu item asks for one.
            ProgramHost.ClickDevice(v => v.Root, MouseButtons.Left);
            ProgramHost.Post(() => ProgramHost.Window.OnCalibration(null, EventArgs.Empty));
            Assert.Contains("select a UXBM or UXSM", ProgramHost.Answer(DialogResult.OK));

            ProgramHost.ClickDevice(v => v.Rows[0].SAMNodes[0], MouseButtons.Left);
            ProgramHost.Post(() => ProgramHost.Window.OnCalibration(null, EventArgs.Empty));
            ProgramHost.Wait(60, () => ProgramHost.StatusText == "Updating Hardware: Success.");
        }

        [Fact]
        public void DiagnosticsAndDeviceTimeReachTheMonitor()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(DiagnosticsBody));
        }

        static void DiagnosticsBody()
        {
            ShowMonitor();
            ProgramHost.ClickDevice(v => v.Root, MouseButtons.Right);
            ContextMenuStrip menu = null;
            ProgramHost.Wait(30, () => (menu = ProgramHost.Ui(() => ProgramHost.Find<Startup_HWView>(ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1, "startup_HWView1").ContextMenuStrip)) != null);
            string led = HardwareData.DiagnosticTestTypeText(EnumDiagnostics_TestType.LEDTest);
            ProgramHost.Post(() => ((ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Diagnostics")).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == led).PerformClick());
            // The monitor reports the test running, then passed.
            ProgramHost.Wait(30, () => Monitor.Data.diagTestStatus == EnumDiagnostics_TestStatus.InProgress);
            ProgramHost.Wait(30, () => Monitor.Data.diagTestStatus == EnumDiagnostics_TestStatus.Pass);

            Button set = ProgramHost.Find<Button>(ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1, "btnSetDeviceTimeFromPCTime");
            ProgramHost.Post(() => set.PerformClick());
            Assert.Contains("Successfully updated UXCM time", ProgramHost.Answer(DialogResult.OK));
            Button get = ProgramHost.Find<Button>(ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1, "btnGetDeviceTimeFromPCTime");
            ProgramHost.Post(() => get.PerformClick());
            string text = ProgramHost.Answer(DialogResult.OK).Trim();
            DateTime time;
            Assert.True(DateTime.TryParse(text.Replace("The UXCM time is ", ""), out time) && Math.Abs((time - DateTime.Now).TotalMinutes) < 2, text);
        }

        [Fact]
        public void TheMonitorsLogFileIsDownloadedAndOpened()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(DebugFileBody));
        }

        static void DebugFileBody()
        {
            ShowMonitor();
            File.Delete("uxcm_cp.txt");
            ProgramHost.ClickDevice(v => v.Root, MouseButtons.Right);
            ContextMenuStrip menu = null;
            ProgramHost.Wait(30, () => (menu = ProgramHost.Ui(() => ProgramHost.Find<Startup_HWView>(ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1, "startup_HWView1").ContextMenuStrip)) != null);
            ProgramHost.Post(() => menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Download and View Log File").PerformClick());
            // Opening it is left to the system's file opener; where there is none (as here), its error is shown.
            Assert.DoesNotContain("Failed to download", ProgramHost.Answer(DialogResult.OK));
            // The monitor's log (with "\n" line ends), now with Windows line ends.
            Assert.Equal(PelnoRen.V_ErrorCodes.V_OK, SystemControllerClass.Instance.vDefaultClientInstance.readFile(Path.GetFullPath("monitor.dbg"), "uxcm_c.dbg", PelnoRen.EnumSecLevel.USER, 512));
            Assert.Equal(File.ReadAllText("monitor.dbg").Replace("\n", "\r\n"), File.ReadAllText("uxcm_cp.txt"));
            Assert.Contains(" session opened\r\n", File.ReadAllText("uxcm_cp.txt"));
        }

        [Fact]
        public void ServiceLoginThenTheSerialNumberIsWrittenToTheMonitor()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(SerialNumberBody));
        }

        static void SerialNumberBody()
        {
            ShowMonitor();
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(MainApplicationForm).Assembly.GetType("NewMiniBatteryExplorer.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["ServiceUserName"] = "service";
            settings["ServicePassword"] = "secret";
            MethodInfo secretKeypress = typeof(NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_BdsuPanel).GetMethod("OnLinkerNodeSecretKeypress", BindingFlags.Instance | BindingFlags.NonPublic);

            foreach (string password in new[] { "wrong", "secret" })
            {
                ProgramHost.Post(() => secretKeypress.Invoke(ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1, new object[] { Monitor }));
                Form login = ProgramHost.Open<Form_LogIn>();
                ProgramHost.Ui(() => { login.Controls.Find("txtUserName", true)[0].Text = "service"; return login.Controls.Find("txtPassword", true)[0].Text = password; });
                ProgramHost.Post(() => ((Button)login.Controls.Find("btnOK", true)[0]).PerformClick());
                if (password == "wrong")
                    Assert.Equal("Invalid user name or password", ProgramHost.Answer(DialogResult.OK).Trim());
            }
            Form serial = ProgramHost.Open<Form_HardwareSerialNumber>();
            Assert.Equal("LK1403-0057", ProgramHost.Ui(() => serial.Controls.Find("txtSerialNumber", true)[0].Text));
            ProgramHost.Ui(() => serial.Controls.Find("txtSerialNumber", true)[0].Text = "LK1403-0099");
            ProgramHost.Post(() => serial.AcceptButton.PerformClick());
            ProgramHost.Wait(60, () => ProgramHost.StatusText == "Updating Hardware: Success.");

            // What the monitor holds now.
            HardwareData read = new HardwareData();
            SystemController.FDM_ReportsClasses.FDM_DataDefintionClass.Linker_ConfigAndSetup.Read_LinkerDeviceAndCfg(SystemControllerClass.Instance.vDefaultClientInstance, ref read);
            Assert.Equal("LK1403-0099", read.SerialNumber);
        }

        [Fact]
        public void ReportsOpenFromTheDownloadedHistoryAndTheValidationData()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(ReportsBody));
        }

        static void ReportsBody()
        {
            DataLayer.DataTableMethods.ClearAllDataTables();
            ProgramHost.Connect();
            ProgramHost.SelectNode("String A1");
            // The string's history is offered on selection; the finished download is reported.
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK, 120);

            ProgramHost.Post(() => ProgramHost.Window.OnLoadReportsCellVoltageDetails(null, EventArgs.Empty));
            DetailCellVoltageSetup setup = ProgramHost.Open<DetailCellVoltageSetup>();
            CheckedListBox dataSets = ProgramHost.Find<CheckedListBox>(setup, "CheckList");
            Assert.True(ProgramHost.Ui(() => dataSets.Items.Count) > 0);
            ProgramHost.Ui(() => { dataSets.SetItemChecked(0, true); return true; });
            ProgramHost.Post(() => ProgramHost.Click(setup.Controls.Find("btnPreview", true)[0]));
            ReportForm report = ProgramHost.Open<ReportForm>();
            string pdf = Path.Combine(Path.GetTempPath(), "MainWindowTests_CellVoltageDetail.pdf");
            ProgramHost.Ui(() => { report.ExportAsPdf(pdf); report.Close(); setup.Close(); return true; });
            Assert.True(new FileInfo(pdf).Length > 0);

            ProgramHost.Post(() => ProgramHost.Window.OnLoadCommissioningReportView(null, EventArgs.Empty));
            report = ProgramHost.Open<ReportForm>();
            Assert.Equal("String A1", ProgramHost.Ui(() => { string title = report.Text; report.Close(); return title; }));
        }

        [Fact]
        public void TrendSummaryDischargeHardwareAndPMReportsOpenFromTheDownloadedHistory()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(MoreReportsBody));
        }

        /// <summary>The text of the report that opens, one "|"-ended entry a text item (its spreadsheet export); closes it.</summary>
        static string ReportText()
        {
            ReportForm report = ProgramHost.Open<ReportForm>();
            string xls = Path.Combine(Path.GetTempPath(), "MainWindowTests_Report.xls");
            object export = typeof(ReportForm).GetField("excelExport", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report);
            ProgramHost.Ui(() => { ((DataDynamics.ActiveReports.Export.Xls.XlsExport)export).Export(report.viewer1.Document, xls); report.Close(); return true; });
            return string.Concat(System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(xls), "String\">([^<]*)<").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value + "|"));
        }

        static void MoreReportsBody()
        {
            DataLayer.DataTableMethods.ClearAllDataTables();
            ProgramHost.Connect();
            ProgramHost.SelectNode("String A1");
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK, 120);

            // A trend of the first cell: one dated reading a logging day of the history.
            ProgramHost.Post(() => ProgramHost.Window.OnLoadReportsCellVoltageTrend(null, EventArgs.Empty));
            TrendCellVoltageSetup trend = ProgramHost.Open<TrendCellVoltageSetup>();
            ProgramHost.Ui(() => { ((CheckedListBox)trend.Controls.Find("CheckList", true)[0]).SetItemChecked(0, true); return true; });
            ProgramHost.Post(() => ProgramHost.Click(trend.Controls.Find("btnPreview", true)[0]));
            string text = ReportText();
            ProgramHost.Ui(() => { trend.Close(); return true; });
            Assert.Contains("Cell Voltage Trend Report|", text);
            Assert.True(System.Text.RegularExpressions.Regex.Matches(text, @"\d\d/\d\d/\d\d \d\d:\d\d\| \|13\.\d+\|").Count >= 20, text);

            ProgramHost.Post(() => ProgramHost.Window.OnLoadReportsSummary(null, EventArgs.Empty));
            SummarySetup summary = ProgramHost.Open<SummarySetup>();
            ProgramHost.Ui(() => ((CheckBox)summary.Controls.Find("CBCellVoltage", true)[0]).Checked = true);
            ProgramHost.Post(() => ProgramHost.Click(summary.Controls.Find("btnPreview", true)[0]));
            text = ReportText();
            ProgramHost.Ui(() => { summary.Close(); return true; });
            Assert.Matches(@"\|Cell Voltage\|Status:\|\w+\|Date:\|[^|]+\|Low/High Voltage\|13\.\d+ / 13\.\d+\|", text);

            // The string current of each logging day of the history, each marked high: the string's high current threshold is 0.
            ProgramHost.Post(() => ProgramHost.Window.OnLoadReportsStringCurrentTrend(null, EventArgs.Empty));
            TrendCurrentSetup current = ProgramHost.Open<TrendCurrentSetup>();
            ProgramHost.Post(() => ProgramHost.Click(current.Controls.Find("btnPreview", true)[0]));
            text = ReportText();
            ProgramHost.Ui(() => { current.Close(); return true; });
            Assert.Contains("String Current Trend Report|", text);
            Assert.True(System.Text.RegularExpressions.Regex.Matches(text, @"\d\d/\d\d/\d\d \d\d:\d\d\|&lt;\|0\.4\|&gt;\|").Count >= 20, text);

            // A discharge downloaded in the string's Discharge view: its start and its end 30 minutes later, each cell's voltages.
            ProgramHost.SelectNode("Discharge");
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK);
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => ProgramHost.Find<ListView>(ProgramHost.Window.ThreePanePanel.setup_dischargesPanel1, "lstDischarges").Items.Count) == 1);
            ProgramHost.Post(() => ProgramHost.Find<Button>(ProgramHost.Window.ThreePanePanel.setup_dischargesPanel1, "btnGridAction").PerformClick());
            ProgramHost.Answer(DialogResult.OK);
            ProgramHost.Post(() => ProgramHost.Window.OnLoadReportsDischarge(null, EventArgs.Empty));
            text = ReportText();
            Assert.Contains("|Discharge Report|", text);
            Assert.Contains("|String|String A1|", text);
            Assert.Matches(@"\|Discharge Summary\|Cell\|Float Voltage\|Resistance\|Start Voltage\|End Voltage\|1\|13\.\d+\|\d+\|13\.\d+\|12\.\d+\|", text);
            Assert.Matches(@"\|00:00:00\|105\.\d\d\|V\|-42\.0\|A\|Cell\|1\|13\.\d+\|.*\|00:30:00\|96\.\d\d\|V\|-42\.0\|A\|Cell\|1\|12\.\d+\|", text);

            ProgramHost.Post(() => ProgramHost.Window.OnLoadHardwareConfigurationReport(null, EventArgs.Empty));
            Assert.Matches(@"\|String:\|String A1\|Linker Serial Number\|[^|]+\|.*\|SAM Serial Number\|SM2211-0410\|Cell Count\|8\|", ReportText());

            ProgramHost.Post(() => ProgramHost.Window.OnLoadPMReportView(null, EventArgs.Empty));
            text = ReportText();
            Assert.Contains("|String A1|Preventative Maintenance Report|Preventative Maintenance Checklist|", text);
            Assert.Matches(@"\|Cell Summary\|Cell\|Voltage\|Resistance\|Temperature\|IC/IT Resistance\|1\|13\.\d+\|", text);
        }

        [Fact]
        public void CommissioningSendWritesThePdfsThenStopsAtTheLicenceRefusal()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(CommissioningSendBody));
        }

        static void CommissioningSendBody()
        {
            ProgramHost.Connect();
            ProgramHost.Post(() => ProgramHost.Window.OnLoadCommissioningReportSend(null, EventArgs.Empty));
            Form_CommissioningReportEmail send = ProgramHost.Open<Form_CommissioningReportEmail>();
            ProgramHost.Ui(() => { foreach (ListViewItem item in ((ListView)send.Controls.Find("lstStrings", true)[0]).Items) item.Checked = true; return true; });
            ProgramHost.Post(() => ProgramHost.Click(send.Controls.Find("picSendReport", true)[0]));
            Assert.Contains("send it to commissioning@example.com", ProgramHost.Answer(DialogResult.Yes));
            string text;
            while ((text = ProgramHost.Answer(DialogResult.Yes, 180)).Contains("not connected to a network"))
            {
            }
            // The zip comes after every PDF was written; they are removed again.
            Assert.Contains(LicenceRefusal, text);
            Assert.Empty(Directory.GetFiles(Environment.CurrentDirectory, "*StringCommission*.pdf"));
            ProgramHost.Ui(() => { send.Close(); return true; });
        }

        [Fact]
        public void AboutPreferencesAndHelpOpen()
        {
            ProgramHost.Run(typeof(MainWindowTests), nameof(AboutPreferencesHelpBody));
        }

        static void AboutPreferencesHelpBody()
        {
            ProgramHost.Post(() => ProgramHost.MenuItem("About_Mini_Battery_Explorer").PerformClick());
            Assert.StartsWith("Battery Explorer ", ProgramHost.Answer(DialogResult.OK));

            File.Delete("UserPrefences.xml");
            ProgramHost.Post(() => ProgramHost.MenuItem("Preferences").PerformClick());
            Form preferences = null;
            ProgramHost.Wait(30, () => (preferences = ProgramHost.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Preferences"))) != null);
            Assert.Same(UserPreferences.Instance.UserPreference, ProgramHost.Ui(() => ((PropertyGrid)preferences.Controls[0]).SelectedObject));
            ProgramHost.Ui(() => { preferences.Close(); return true; });
            ProgramHost.Wait(30, () => File.Exists("UserPrefences.xml"));
        }
    }
}
