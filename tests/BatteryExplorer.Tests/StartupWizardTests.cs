using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BLayer.Misc;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;
using NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using SystemController;
using Xunit;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// The startup (commissioning) wizards and the resistance tests from the program's
    /// start: connected to the simulated monitor, the System Startup menu item opens the wizard
    /// menu and each wizard is driven through its own buttons.
    /// </summary>
    [Collection("Database")]
    public class StartupWizardTests
    {
        [Fact]
        public void InstallValidationWritesTheCheckoffListAndOwnerInfoAndCompletes()
        {
            ProgramHost.Run(typeof(StartupWizardTests), nameof(InstallValidationBody));
        }

        [Fact]
        public void HardwareConfigurationAssignsASAMToAStringAndAssignsIntertiers()
        {
            ProgramHost.Run(typeof(StartupWizardTests), nameof(HardwareConfigurationBody));
        }

        [Fact]
        public void StringValidationReadsTheSAMAndBAMValuesAndCompletes()
        {
            ProgramHost.Run(typeof(StartupWizardTests), nameof(StringValidationBody));
        }

        [Fact]
        public void StringResistanceTestStartsAndStops()
        {
            ProgramHost.Run(typeof(StartupWizardTests), nameof(ResistanceTestBody));
        }

        static BLayer.VOW.CVOWMgr Vow
        {
            get { return SystemControllerClass.Instance.VOW; }
        }

        static T WaitForm<T>() where T : Form
        {
            T form = null;
            ProgramHost.Wait(60, () => (form = ProgramHost.Ui(() => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible))) != null);
            return form;
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            return (T)ProgramHost.Ui(() => root.Controls.Find(name, true)[0]);
        }

        static IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c))
                    yield return d;
            }
        }

        /// <summary>Clicks a picture button of a form without waiting (it may open dialogs).</summary>
        static void Click(Control root, string name)
        {
            Control c = Find<Control>(root, name);
            ProgramHost.Post(() => ProgramHost.Click(c));
        }

        static void SetText(Control root, string name, string text)
        {
            Control c = Find<Control>(root, name);
            ProgramHost.Ui(() => c.Text = text);
        }

        /// <summary>Opens the System Startup wizard menu and picks one of its buttons.</summary>
        static void StartWizard(string button)
        {
            ProgramHost.Post(() => ProgramHost.MenuItem("Startup").PerformClick());
            Form_StartupWizardsRun menu = WaitForm<Form_StartupWizardsRun>();
            Button cmd = Find<Button>(menu, button);
            Assert.True(ProgramHost.Ui(() => cmd.Enabled), button);
            ProgramHost.Post(cmd.PerformClick);
        }

        /// <summary>Leaves the wizard menu that shows again once a wizard closed.</summary>
        static void CloseWizardMenu()
        {
            Form_StartupWizardsRun menu = WaitForm<Form_StartupWizardsRun>();
            Click(menu, "ExitIconPictureBox");
            ProgramHost.Wait(60, () => !ProgramHost.Ui(() => ProgramHost.Window.ApplicatationStateFlagCheck(Enum_ApplicationStateFlgs.InStartupWizard)));
        }

        static void InstallValidationBody()
        {
            ProgramHost.Connect();
            StartWizard("cmdInstallationValidation");
            Form_StartupInstallValidation wizard = WaitForm<Form_StartupInstallValidation>();
            HardwareBO hw = Vow.FindDefaultHardware();

            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupInstallValidationWizardPage.enCheckoffList);
            ProgramHost.Ui(() =>
            {
                foreach (CheckBox chk in Descendants(Find<Startup_CheckoffList>(wizard, "startup_CheckoffList1")).OfType<CheckBox>())
                    chk.Checked = true;
                return true;
            });
            Click(wizard, "picCommit");
            ProgramHost.Wait(60, () => hw.Data.commissionState == EnumCommissionState.Pass);

            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupInstallValidationWizardPage.enOwnerInfo);
            Assert.Equal(Vow.FindCustomer().Data.Name, ProgramHost.Ui(() => wizard.EquipmentOwnerInfoView.EquipmentOwnerCompanyName));
            SetText(wizard, "txtSiteID", "NWW-PS3");
            SetText(wizard, "txtContactPerson", "Pat Quinn");
            Click(wizard, "picCommit");
            ProgramHost.Wait(60, () => Vow.FindCustomer().Data.ContactPerson == "Pat Quinn");
            Assert.Equal("NWW-PS3", hw.Data.SiteIdentifier);

            Click(wizard, "picFinish");
            ProgramHost.Wait(60, () => !ProgramHost.Ui(() => wizard.Visible));
            Assert.True(hw.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.InstallValidationComplete);
            CloseWizardMenu();
        }

        static void HardwareConfigurationBody()
        {
            ProgramHost.Connect();
            SAMBO sam = Vow.FindSAMByNodeID(102);
            StartWizard("cmdHardwareConfiguration");
            Form_StartupHardwareConfig wizard = WaitForm<Form_StartupHardwareConfig>();
            foreach (Enum_StartupHardwareConfigWizardPage page in new[] { Enum_StartupHardwareConfigWizardPage.enAutoConfigStart, Enum_StartupHardwareConfigWizardPage.enHardwareConfig, Enum_StartupHardwareConfigWizardPage.enAssignString })
            {
                Click(wizard, "picNext");
                ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == page);
            }

            // String A2 leaves its SAM, then is assigned to it again through the map's selection.
            ListView assigned = Find<ListView>(wizard, "lstAssigned");
            ListView available = Find<ListView>(wizard, "lstAvailable");
            ProgramHost.Ui(() => assigned.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text.StartsWith("String A2")).Selected = true);
            Assert.Equal((ushort)102, ProgramHost.Ui(() => wizard.HardwareMapView.SelectedHardwareNode.NodeID));
            ProgramHost.Post(Find<Button>(wizard, "btnUnassign").PerformClick);
            ProgramHost.Wait(60, () => sam.Data.AssignedStringID == 0);
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => available.Items.Count) == 1);

            ProgramHost.Ui(() => available.Items[0].Selected = true);
            ProgramHost.Post(Find<Button>(wizard, "btnAssign").PerformClick);
            ProgramHost.Wait(60, () => sam.Data.AssignedStringID == 2 && sam.Data.AssignedBatteryID == 1);
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => available.Items.Count) == 0);

            // Cell 2 of String A1 (the first SAM's string) becomes an intertier cell.
            Click(wizard, "picNext");
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupHardwareConfigWizardPage.enAssignIntertier);
            Startup_AssignIntertiers intertiers = Find<Startup_AssignIntertiers>(wizard, "startup_AssignIntertiers1");
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => intertiers.IntertierAssignments.Count) == 8);
            CheckBox cell2 = ProgramHost.Ui(() => Find<CustomUIControls1.ListViewEx>(intertiers, "CellListView").GetEmbeddedControl(2, 1) as CheckBox);
            Assert.False(ProgramHost.Ui(() => cell2.Checked));
            ProgramHost.Ui(() =>
            {
                cell2.Checked = true;
                typeof(Startup_AssignIntertiers).GetMethod("checkbox_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(intertiers, new object[] { cell2, EventArgs.Empty });
                return true;
            });
            // The commit ends when its hardware update dialog has closed.
            Click(wizard, "picCommit");
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => !Find<PictureBox>(wizard, "picCommit").Enabled && !Application.OpenForms.OfType<Form_HardwareUpdate>().Any()));

            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupHardwareConfigWizardPage.enSummaryReport);
            Assert.StartsWith("Hardware Configuration is Complete.", Find<Label>(wizard, "lblSummary").Text);
            // Finishing writes the configuration to the monitor and reads its cells back.
            Click(wizard, "picFinish");
            CloseWizardMenu();
            Assert.NotEqual(0, Vow.FindCell(1, 1, 2).Data.IntertierID);
        }

        static void StringValidationBody()
        {
            ProgramHost.Connect();
            StartWizard("cmdStringValidation");
            Form_StartupStringValidation wizard = WaitForm<Form_StartupStringValidation>();
            StringBO str = Vow.FindBatteryString(1, 1);
            SAMBO sam = Vow.FindSAMByAssignment(1, 1);
            List<BAMBO> bams = Vow.FindBAMsByAssignment(1, 1);

            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupStringValidationWizardPage.enSelectString);
            ListView strings = Find<ListView>(wizard, "lstStrings");
            ProgramHost.Ui(() => strings.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text.StartsWith("String A1")).Selected = true);
            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupStringValidationWizardPage.enAgentInfo);

            foreach (string field in new[] { "txtCompanyAddress", "txtCompanyCity", "txtCompanyState", "txtCompanyZip", "txtEmail", "txtPONumber" })
                SetText(wizard, field, "x");
            SetText(wizard, "txtPhone", "555-0177");
            Click(wizard, "picCommit");
            ProgramHost.Wait(60, () => str.StartupEngineerData.Phone == "555-0177");

            // The SAM page shows the string's readings from the monitor; the same values are entered.
            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupStringValidationWizardPage.enValidateSAM);
            Assert.Equal(str.Data.StringCurrent, ProgramHost.Ui(() => wizard.SAMValidationView.StringCurrentFromDevice));
            Assert.Equal(str.Data.AmbientTemp1, ProgramHost.Ui(() => wizard.SAMValidationView.AmbientTemperature1FromDevice));
            SetText(wizard, "txtStringCurrent", str.Data.StringCurrent.ToString());
            SetText(wizard, "txtRippleCurrent", str.Data.RippleCurrent.ToString());
            SetText(wizard, "txtFloatCurrent", str.Data.FloatCurrent.ToString());
            SetText(wizard, "txtAmbientTemperature1", str.Data.AmbientTemp1.ToString());
            Click(wizard, "picCommit");
            ProgramHost.Wait(60, () => sam.CommissionData.commissionState == EnumCommissionState.Pass);

            // Each BAM: the cell checks are confirmed and its first cell's voltage and temperature
            // entered as the BAM reads them.
            foreach (BAMBO bam in bams)
            {
                Click(wizard, "picNext");
                ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage == Enum_StartupStringValidationWizardPage.enValidateBAM && wizard.BAMValidationView.AddressID == bam.Data.BAM_NODE_ID.ToString()));
                CellBO cell = Vow.FindCellsByBAM(1, 1, bam.Data.BAM_NODE_ID)[0];
                float voltage = cell.Data.Voltage;
                Assert.Equal(voltage, ProgramHost.Ui(() => wizard.BAMValidationView.VoltageReadings[0].DeviceReading));
                foreach (string chk in new[] { "chkActualCellsMonitored", "chkTotalCellCount", "chkLastResistanceTestResults" })
                    ProgramHost.Ui(() => Find<CheckBox>(wizard, chk).Checked = true);
                SetText(wizard, "txtCellVoltage", voltage.ToString());
                SetText(wizard, "txtCellTemperature", cell.Data.Temperature.ToString());
                Click(wizard, "picCommit");
                ProgramHost.Wait(60, () => bam.CommissionData.commissionState == EnumCommissionState.Pass);
                // Read back from the monitor, in its resolution of a millivolt.
                Assert.Equal(voltage, bam.CommissionData.commissionReadingCellVoltage, 3);
            }

            Click(wizard, "picNext");
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.CurrentPage) == Enum_StartupStringValidationWizardPage.enStringComplete);
            // The page's commissioning write ends when its hardware update dialog has closed; until
            // then the wizard is disabled and ignores Finish.
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => !Application.OpenForms.OfType<Form_HardwareUpdate>().Any()));
            Assert.Equal(EnumStringCommissionedStatus.Commissioned, str.StartupEngineerData.CommissionedStatus);
            Click(wizard, "picCommit");
            ProgramHost.Wait(30, () => !ProgramHost.Ui(() => wizard.Visible));
            CloseWizardMenu();
        }

        static void ResistanceTestBody()
        {
            ProgramHost.Connect();
            StringBO str = Vow.FindBatteryString(1, 1);
            // The string resistance tests open from a UXBM's menu in the monitor's panel.
            Setup_BdsuPanel panel = ProgramHost.Window.ThreePanePanel.setup_BdsuPanel1;
            BAMBO bam = Vow.FindBAMByNodeID(201);
            ContextMenuStrip bamMenu = ProgramHost.Ui(() => (ContextMenuStrip)typeof(Setup_BdsuPanel).GetMethod("GetContextMenuStripBAM", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { bam }));
            ToolStripItem item = ProgramHost.Ui(() => bamMenu.Items.Cast<ToolStripItem>().First(i => i.Text == "String Resistance Tests..."));
            ProgramHost.Post(item.PerformClick);
            Form_RTestListStrings manager = WaitForm<Form_RTestListStrings>();
            Button button = ProgramHost.Ui(() => manager.GetButton(str.Data.MMX));
            Assert.Equal("START", ProgramHost.Ui(() => button.Text));

            ProgramHost.Post(button.PerformClick);
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => button.Text) == "STOP");
            // While the string's test runs, a UXBM's own resistance test is still sent.
            bool bamTest = false;
            ProgramHost.Post(() => bamTest = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.BAMResistanceTest(
                new BLayer.HW.HardwareStartupConfig.BAMResistanceTestReq(bam.Data.BAM_NODE_ID, EnumBamResistanceTest.Start), new BLayer.HW.CAbsHWResponse()));
            ProgramHost.Wait(60, () => bamTest);
            ProgramHost.Post(button.PerformClick);
            ProgramHost.Wait(60, () => ProgramHost.Ui(() => button.Text) == "START");
            Assert.False(str.Data.StringOperatingMode.IsInResistanceTestRunningMode);
            ProgramHost.Ui(() => { manager.Close(); return true; });
        }
    }
}
