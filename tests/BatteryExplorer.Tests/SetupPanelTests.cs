using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BLayer.VOW.Entities;
using CustomUIControls1;
using NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;
using NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls;
using SystemController;
using Xunit;
using static BatteryExplorer.Tests.ProgramHost;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// The setup panels and the system setup wizard, driven in the running program
    /// against the simulated monitor (127.0.0.2, the first monitor of the simulated site).
    /// </summary>
    [Collection("Database")]
    public class SetupPanelTests
    {
        [Fact]
        public void CustomerBatteryAndStringEditedInTheirPanels_ReachTheMonitor()
        {
            Run(typeof(SetupPanelTests), nameof(PanelsBody));
        }

        static void PanelsBody()
        {
            Connect();
            SystemControllerClass sc = SystemControllerClass.Instance;

            Select<CTreeControlNodeCustomer>();
            Setup_CustomerRegionPanel customerPanel = Ui(() => Window.ThreePanePanel.setup_CustomerRegionPanel1);
            Assert.Equal("Northfield Water", Ui(() => Boxes(customerPanel, "customerView")[0].Text));
            Ui(() => Boxes(customerPanel, "customerView")[0].Text = "Riverside Utilities");
            Apply(customerPanel);

            Select<CTreeControlNodeBattery>();
            Setup_BatteryPanel batteryPanel = Ui(() => Window.ThreePanePanel.setup_BatteryPanel1);
            Ui(() => Field<TextBox>(batteryPanel, "txtBatteryName").Text = "UPS Battery North");
            Apply(batteryPanel);

            Select<CTreeControlNodeString>();
            Setup_StringPanel stringPanel = Ui(() => Window.ThreePanePanel.setup_StringPanel1);
            Ui(() =>
            {
                Control view = Field<Control>(stringPanel, "stringView");
                Find<TextBox>(view, "txtStringName").Text = "String North";
                Find<ComboBox>(view, "cboCellManufacturer").Text = "Generic";
                Find<ComboBox>(view, "cboCellModelNumber").Text = "VRLA 12V 100Ah";
                return Find<TextBox>(view, "txtNumMeasurementPoints").Text = "8";
            });
            Apply(stringPanel);
            Assert.Equal("String North", Ui(() => Window.TreeCtrlAdapter.GetSelectedString().Text));

            // The monitor keeps the edits: a new connection reads them back. The disconnect's
            // handler ends first (its progress dialog's loop too), as a menu click waits for it.
            Handle(() => Window.OnOpenMenuConnectToHardware(null, EventArgs.Empty));
            Wait(60, () => sc.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.NotConnected);
            Connect();
            Assert.Equal("Riverside Utilities", sc.VOW.FindCustomer().Data.Name);
            Assert.Equal("UPS Battery North", sc.VOW.FindBatteryByID(1).Data.Name);
            StringBO str = sc.VOW.FindBatteryString(1, 1);
            Assert.Equal("String North", str.Data.Name);
            Assert.Equal("VRLA 12V 100Ah", str.Data.CellModelNumber);
        }

        [Fact]
        public void SetupWizard_WritesCustomerLocationBatteryAndTwoStrings_AndTheTreeShowsThem_AlsoFromItsSavedFile()
        {
            Run(typeof(SetupPanelTests), nameof(WizardBody));
        }

        static void WizardBody()
        {
            Connect();
            Post(() => Window.OnMainMenuWizardsSetup(null, EventArgs.Empty));
            SetupWizardForm wizard = null;
            Wait(30, () => (wizard = Ui(() => Application.OpenForms.OfType<SetupWizardForm>().FirstOrDefault(f => f.Visible))) != null);
            Control panel = Ui(() => wizard.Controls[0]);

            Click(panel, "picNext");                                   // instructions
            Ui(() => Boxes(Field<Control>(panel, "setup_CustomerView1"), null)[0].Text = "Lakeside Power");
            Commit(panel); Click(panel, "picNext");                     // customer
            Ui(() => Boxes(Field<Control>(panel, "setup_LocationView1"), null)[0].Text = "Substation 9");
            Commit(panel); Click(panel, "picNext");                     // location
            Click(panel, "picCreateNewBattery");                        // battery selection
            Ui(() =>
            {
                Control view = Field<Control>(panel, "setup_BatteryView1");
                Find<TextBox>(view, "txtBatteryName").Text = "Station Battery";
                return Find<ComboBox>(view, "cboNumberOfStrings").SelectedIndex = 1;
            });
            Commit(panel); Click(panel, "picNext");                     // battery, two strings
            Click(panel, "picNext");                                    // string names
            Ui(() =>
            {
                Control view = Field<Control>(panel, "setup_StringView1");
                Find<ComboBox>(view, "cboCellManufacturer").Text = "Generic";
                Find<ComboBox>(view, "cboCellModelNumber").Text = "VRLA 12V 100Ah";
                return Find<TextBox>(view, "txtNumMeasurementPoints").Text = "8";
            });
            Commit(panel); Click(panel, "picNext");                     // strings setup
            Ui(() => Find<CheckBox>(Field<Control>(panel, "setup_OptionalParameters1"), null, "String Current").Checked = true);
            Commit(panel); Click(panel, "picNext");                     // optional parameters
            Click(panel, "picFinish");

            // After the wizard the main window reads the site back from the monitor.
            Wait(120, () => NoDialog() && Ui(() => TreeTexts().Contains("String_2")));
            SystemControllerClass sc = SystemControllerClass.Instance;
            Assert.Equal("Lakeside Power", sc.VOW.FindCustomer().Data.Name);
            Assert.Equal("Substation 9", sc.VOW.FindLocation().Data.Name);
            BatteryBO battery = sc.VOW.FindDefaultHardware().Batteries.Single(b => b.Data.Name == "Station Battery");
            Assert.Equal(new[] { "String_1", "String_2" }, battery.Strings.Select(s => s.Data.Name).ToArray());
            Assert.True(battery.Strings.All(s => s.Data.CellModelNumber == "VRLA 12V 100Ah"));
            Assert.Contains("Station Battery", Ui(() => TreeTexts()));

            // The file the wizard saved beside the program loads again, offline, as a file picked
            // from File > Show_Files does: the program disconnects first.
            string file = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.mcfg").OrderBy(File.GetLastWriteTime).Last();
            sc.ConfigFile.AddCfgFileToList(file, "saved");
            Post(() => GuiStateMachineDelegates.OnLoadUserConfigFile(new ToolStripMenuItem() { Name = "saved" }, EventArgs.Empty));
            Answer(DialogResult.No);                                    // no save of the current file
            Answer(DialogResult.OK);                                    // disconnect and open the file
            Wait(60, () => sc.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.NotConnected);
            Wait(60, () => NoDialog() && Ui(() => TreeTexts().Contains("String_2")));
            Assert.Superset(new HashSet<string> { "Lakeside Power", "Substation 9", "Station Battery", "String_1" }, new HashSet<string>(Ui(() => TreeTexts())));
        }

        [Fact]
        public void CellModelDefaults_AreReadAlikeUnderACommaDecimalCulture()
        {
            // The shipped cell model and default value files write decimals with a point.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                BatteryConfigurations configs = new BatteryConfigurations();
                Assert.True(configs.Initialize());
                DataRow row = configs.GetTable().Rows[0];                 // VRLA 12V 100Ah
                Assert.Equal(1.9f, (float)row["LowVoltageCellThreshold"]);
                DefaultGlobalThresholds defaults = configs.GetDefaultGlobalThresholdValues(8, 100, 500, 100, 100, row);
                Assert.Equal(11.4f, defaults.LowCellVoltage, 3);
                Assert.Equal(9.9f, defaults.DischargeCellLowVoltage, 3);  // 6 * 1.65
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // ---- the program's own steps ----

        /// <summary>Selects the first tree node of a type, as a click on it does; a history download prompt is declined.</summary>
        static void Select<T>() where T : TreeControlNodeBase
        {
            Post(() => Window.TreeCtrlAdapter.TreeViewControl.SelectedNode = All(Window.TreeCtrlAdapter.TreeViewControl.Nodes).First(n => n.Tag is T));
            System.Threading.Thread.Sleep(500);
            Wait(60, () => Ui(() =>
            {
                Form_ThemeMessageBox box = Application.OpenForms.OfType<Form_ThemeMessageBox>().LastOrDefault(f => f.Visible);
                if (box != null) box.DialogResult = DialogResult.No;
                return box == null;
            }) && NoDialog());
        }

        static void Apply(Control setupPanel)
        {
            Click(setupPanel, "picApply");
        }

        static void Commit(Control wizardPanel)
        {
            Click(wizardPanel, "picCommit");
        }

        /// <summary>Clicks a picture button and waits until its handler (hardware dialogs included) has ended.</summary>
        static void Click(Control owner, string button)
        {
            PictureBox pic = Ui(() => Field<PictureBox>(owner, button));
            Assert.True(Ui(() => pic.Enabled), button + " is disabled");
            Handle(() => ProgramHost.Click(pic));
        }

        /// <summary>Runs a handler on the UI thread and waits until it has returned.</summary>
        static void Handle(Action handler)
        {
            bool done = false;
            Post(() => { handler(); done = true; });
            Wait(120, () => done);
        }

        static bool NoDialog()
        {
            return Ui(() => !Application.OpenForms.OfType<Form>().Any(f => f.Visible && f.Modal && !(f is SetupWizardForm)));
        }

        static string[] TreeTexts()
        {
            return All(Window.TreeCtrlAdapter.TreeViewControl.Nodes).Select(n => n.Text).ToArray();
        }

        static TreeNode[] All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes))).ToArray();
        }

        static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>The text boxes of a customer or location view, name first.</summary>
        static TextBox[] Boxes(Control owner, string view)
        {
            return Field<TextBox[]>(view == null ? owner : Field<Control>(owner, view), "m_textBoxes");
        }

        static T Find<T>(Control root, string name, string text = null) where T : Control
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)))
                .OfType<T>().First(c => (name == null || c.Name == name) && (text == null || c.Text == text));
        }

        static Control[] Descendants(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x))).ToArray();
        }
    }
}
