using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using DLHelper;
using NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;
using SystemController;
using SystemController.FDM_ReportsClasses;
using Xunit;
using Enum_AlarmType = NewMiniBatteryExplorer.Controls.Views.Enum_AlarmType;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// The operational parameter wizards from the program's start: connected to the
    /// simulated monitor, a wizard is filled in and applied as a user does, then the site is read
    /// back from the monitor.
    /// </summary>
    [Collection("Database")]
    public class ParameterWizardTests
    {
        [Fact]
        public void DischargeWizardSetsAThresholdAndTheDetectionMethod()
        {
            ProgramHost.Run(typeof(ParameterWizardTests), nameof(DischargeBody));
        }

        [Fact]
        public void LoggingWizardSetsTheHistoricalLogOfEveryStringOfTheBattery()
        {
            ProgramHost.Run(typeof(ParameterWizardTests), nameof(LoggingBody));
        }

        [Fact]
        public void FloatAlarmWizardSetsCellAndStringThresholds()
        {
            ProgramHost.Run(typeof(ParameterWizardTests), nameof(FloatAlarmsBody));
        }

        [Fact]
        public void IndividualThresholdsAreSetFromABaselineDate()
        {
            ProgramHost.Run(typeof(ParameterWizardTests), nameof(IndividualThresholdsBody));
        }

        static SystemControllerClass Controller
        {
            get { return SystemControllerClass.Instance; }
        }

        /// <summary>
        /// Runs show on the UI thread (when given) and returns the form of type T it opens.
        /// </summary>
        static T Open<T>(Action show) where T : Form
        {
            if (show != null) ProgramHost.Post(show);
            T form = null;
            ProgramHost.Wait(60, () => (form = ProgramHost.Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null);
            return form;
        }

        static void Press(Form_OperationalParametersWizard wizard, Enum_WizardButton button)
        {
            ProgramHost.Ui(() => { wizard.PressButton(button); return true; });
        }

        /// <summary>
        /// Presses Apply and waits until the hardware update is over and Apply is disabled again,
        /// which the wizards do on success; a failure leaves Apply enabled or a message open.
        /// </summary>
        static void Apply(Form_OperationalParametersWizard wizard)
        {
            Control apply = ProgramHost.Ui(() => wizard.Controls.Find("picWizardCommit", true)[0]);
            Assert.True(ProgramHost.Ui(() => apply.Enabled), "Apply is not enabled");
            ProgramHost.Post(() => wizard.PressButton(Enum_WizardButton.enCommit));
            ProgramHost.Wait(120, () => ProgramHost.Ui(() => !apply.Enabled && !Application.OpenForms.Cast<Form>().Any(f => f is Form_HardwareUpdate || f is Form_ThemeMessageBox)));
        }

        static void SelectFirstBattery(Form_OperationalParametersWizard wizard)
        {
            ProgramHost.Ui(() => { Find<ComboBox>(Find<WizardPageSelectBattery>(wizard)[0])[0].SelectedIndex = 0; return true; });
            Press(wizard, Enum_WizardButton.enNext);
        }

        /// <summary>
        /// The controls of type T inside root, in the order of the control tree.
        /// </summary>
        static List<T> Find<T>(Control root) where T : Control
        {
            List<T> found = new List<T>();
            foreach (Control child in root.Controls)
            {
                if (child is T) found.Add((T)child);
                found.AddRange(Find<T>(child));
            }
            return found;
        }

        /// <summary>
        /// The threshold control of an alarm row (its Tag is the alarm type's number).
        /// </summary>
        static NumericUpDown Threshold(Control root, Enum_AlarmType alarmType)
        {
            return Find<NumericUpDown>(root).First(n => (n.Tag as string) == ((int)alarmType).ToString());
        }

        /// <summary>
        /// A mouse click on a check box or picture button.
        /// </summary>
        static void Click(Control control)
        {
            ProgramHost.Ui(() => { ProgramHost.Click(control); return true; });
        }

        static void Close(Form_OperationalParametersWizard wizard)
        {
            Press(wizard, Enum_WizardButton.enClose);
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.IsDisposed || !wizard.Visible));
        }

        /// <summary>
        /// The simulated monitor, read through the controller's own field readers.
        /// </summary>
        static PelnoRen.vClient Monitor
        {
            get { return Controller.vDefaultClientInstance; }
        }

        static void DischargeBody()
        {
            ProgramHost.Connect();
            Form_OperationalParametersDischargeAlarms wizard = Open<Form_OperationalParametersDischargeAlarms>(() => new CParameters_DischargeAlarmsMod().ShowWizard());
            Press(wizard, Enum_WizardButton.enNext);
            SelectFirstBattery(wizard);

            // Row 2 of the alarms is the low cell voltage (the discharge event has no threshold).
            ProgramHost.Ui(() => Find<NumericUpDown>(wizard.WizardPage_AlarmType)[1].Value = 1.80m);
            Apply(wizard);
            Press(wizard, Enum_WizardButton.enNext);
            ProgramHost.Ui(() =>
            {
                Find<RadioButton>(wizard.WizardPage_DischargeDetectionMethod)[0].Checked = true;
                Find<NumericUpDown>(wizard.WizardPage_DischargeDetectionMethod)[0].Value = 25m;
                return true;
            });
            Apply(wizard);
            Press(wizard, Enum_WizardButton.enNext);
            Press(wizard, Enum_WizardButton.enFinish);
            ProgramHost.Wait(30, () => ProgramHost.Ui(() => wizard.IsDisposed || !wizard.Visible));

            foreach (StringBO str in Controller.VOW.FindStrings(1))
            {
                StringDischargeData data = new StringDischargeData();
                FDM_DataDefintionClass.Discharges.Read_DischargeConfiguration(Monitor, str.Data.MMX, ref data);
                Assert.Equal(1.80f, data.DischThreshold_LowCellVoltage, 2);
                Assert.Equal(Enum_DischargeTrigger.Current, data.TriggerForDischarge);
                Assert.Equal(25f, data.DischThreshold_CurrentTrigger, 1);
            }
        }

        static void LoggingBody()
        {
            ProgramHost.Connect();
            Form_OperationalParametersLogging wizard = Open<Form_OperationalParametersLogging>(() => new CParameters_LoggingMod().ShowWizard());
            Press(wizard, Enum_WizardButton.enNext);
            SelectFirstBattery(wizard);

            DateTime time = DateTime.Today.AddHours(2).AddMinutes(30);
            ProgramHost.Ui(() =>
            {
                CLoggingView view = (CLoggingView)wizard.View_Logging;
                Find<ComboBox>(view)[0].SelectedIndex = (int)Enum_LoggingMode.enDailyInterval;
                Find<NumericUpDown>(view)[0].Value = 3;
                Find<DateTimePicker>(view)[0].Value = time;
                return true;
            });
            Apply(wizard);
            Close(wizard);

            // The battery's schedule reaches every string of the battery.
            foreach (StringBO str in Controller.VOW.FindStrings(1))
            {
                StringLoggingConfigData logging = new StringLoggingConfigData();
                FDM_DataDefintionClass.Strings_Configuration.Read_StringLoggingConfiguration(Monitor, str.Data.MMX, ref logging);
                Assert.Equal(Enum_StringLogControl.IntervalTime, logging.HistoricalLogControl);
                Assert.Equal(3, logging.HistoricalLogInterval);
                Assert.Equal((int)(time.ToUniversalTime() - time.ToUniversalTime().Date).TotalMinutes, logging.HistoricalLogTimeOfDay);
            }
        }

        static void FloatAlarmsBody()
        {
            ProgramHost.Connect();
            Form_OperationalParametersFloatAlarms wizard = Open<Form_OperationalParametersFloatAlarms>(() => new CFloatAlarmsMod().ShowWizard());
            Press(wizard, Enum_WizardButton.enNext);
            SelectFirstBattery(wizard);

            ProgramHost.Ui(() =>
            {
                Threshold(wizard.WizardPage_AlarmSettings, Enum_AlarmType.LowCellVoltage).Value = 11.5m;
                Threshold(wizard.WizardPage_AlarmSettings, Enum_AlarmType.HighOverallVoltage).Value = 120m;
                return true;
            });
            Apply(wizard);
            Close(wizard);

            foreach (StringBO str in Controller.VOW.FindStrings(1))
            {
                StringAlarmData alarms = new StringAlarmData();
                FDM_DataDefintionClass.Strings_AlarmsConfig.Read_AlarmConfigOfString_Thresholds(Monitor, ref alarms, str.Data.MMX);
                Assert.Equal(11.5f, alarms.CellVoltageLowGlobalThreshold, 2);
                Assert.Equal(120f, alarms.BatteryStringOverallVoltageHighThreshold, 1);
            }
        }

        static void IndividualThresholdsBody()
        {
            ProgramHost.Connect();
            StringBO str = Controller.VOW.FindStrings(1)[0];

            // Low cell voltage 10% below the baseline's readings.
            DateTime record = SetIndividualThresholds(c => c.Setting1, c => c.Individual1, EnumFileToDownload.StringHistory, 10, null);
            float[] readings = new RawSqlDataHelperClass().StringHistory.GetStringHistoryCellRecords(str.Data.BatteryID, str.Data.ID, record.ToUniversalTime()).CellDataArray.Select(r => (float)r.Voltage).ToArray();
            float[] set = ReadCellThresholds(str, c => c.CellVoltageLowThreshold);
            Assert.Equal(8, readings.Length);
            for (int i = 0; i < readings.Length; i++)
            {
                Assert.InRange(set[i], readings[i] * 0.9f - 0.002f, readings[i] * 0.9f + 0.002f);
            }
            StringAlarmData enables = new StringAlarmData();
            FDM_DataDefintionClass.Strings_AlarmsConfig.Read_AlarmConfigOfString_IndividualThesholdsEnables(Monitor, ref enables, str.Data.MMX);
            Assert.Equal(EnumStringAlarmConfigState.Enabled, enables.LowCellVoltageIndividualThresholdEnable);
            StringData baselines = new StringData();
            FDM_DataDefintionClass.Strings_Configuration.Read_IndividualBaselineDates(Monitor, str.Data.MMX, ref baselines);
            Assert.Equal(record, baselines.Date_CellVoltageLowBaseline);

            // High cell resistance 25% above the baseline's readings (micro-ohms), cell 2 by hand.
            record = SetIndividualThresholds(c => c.Setting6, c => c.Individual6, EnumFileToDownload.ResistanceHistory, 25, grid => grid.Rows[1].Cells[2].Value = "6500");
            readings = new HistoryCellResistanceClass().GetStringResHistoryRecord(str.Data.BatteryID, str.Data.ID, record.ToUniversalTime()).CellData.Select(r => (float)r.InternalResistance).ToArray();
            readings[1] = 6500 / 1.25f;
            set = ReadCellThresholds(str, c => c.InternalResistanceHighThreshold);
            Assert.Equal(8, readings.Length);
            for (int i = 0; i < readings.Length; i++)
            {
                Assert.InRange(set[i], readings[i] * 1.25f - 1, readings[i] * 1.25f + 1);
            }
        }

        /// <summary>
        /// In the float alarm wizard, turns the cell alarm row to individual thresholds, assigns
        /// them, picks the first record of the downloaded history as baseline, calculates with
        /// percent, lets edit change the grid and applies. Returns the baseline's record time.
        /// </summary>
        static DateTime SetIndividualThresholds(Func<Setup_FloatAlarms_Cell, CheckBox> setting, Func<Setup_FloatAlarms_Cell, PictureBox> assign,
            EnumFileToDownload history, decimal percent, Action<DataGridView> edit)
        {
            Form_OperationalParametersFloatAlarms wizard = Open<Form_OperationalParametersFloatAlarms>(() => new CFloatAlarmsMod().ShowWizard());
            Press(wizard, Enum_WizardButton.enNext);
            SelectFirstBattery(wizard);

            Setup_FloatAlarms_Cell cells = Find<Setup_FloatAlarms_Cell>(wizard)[0];
            Click(ProgramHost.Ui(() => setting(cells)));
            Apply(wizard);
            Click(ProgramHost.Ui(() => assign(cells)));
            Assert.Equal(NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms.Enum_WizardPage.enSelectBaseLine, ProgramHost.Ui(() => wizard.CurrentWizardPage));

            // Get Files brings the string's history from the monitor; its first record is the baseline.
            IFloatAlarms_IndividualSelectBaseline baseline = wizard.View_SelectBaseline;
            bool downloaded = false;
            Controller.Register_FileDownLoadStatusChanged((sender, e) => downloaded |= e.DownLoadInfo.FileToDownload == history);
            Click(ProgramHost.Ui(() => ((Control)baseline).Controls.Find("picGetFiles", true)[0]));
            Assert.Contains("downloaded", ProgramHost.Answer(DialogResult.OK));
            ProgramHost.Wait(60, () => downloaded);
            ComboBox dates = ProgramHost.Ui(() => Find<ComboBox>((Control)baseline)[0]);
            ProgramHost.Ui(() => dates.SelectedIndex = 1);
            DateTime record = ProgramHost.Ui(() => baseline.SourceBaselineData[1]);
            Apply(wizard);

            Press(wizard, Enum_WizardButton.enNext);
            Control thresholds = ProgramHost.Ui(() => (Control)wizard.View_IndividualThresholds);
            ProgramHost.Ui(() =>
            {
                Find<RadioButton>(thresholds)[0].Checked = true;
                Find<NumericUpDown>(thresholds)[0].Value = percent;
                return true;
            });
            Click(ProgramHost.Ui(() => thresholds.Controls.Find("picCalculate", true)[0]));
            if (edit != null)
                ProgramHost.Ui(() => { edit(Find<DataGridView>(thresholds)[0]); return true; });
            Apply(wizard);
            Close(wizard);
            return record;
        }

        static float[] ReadCellThresholds(StringBO str, Func<CellData, float> threshold)
        {
            return Controller.VOW.FindCells(str.Data.BatteryID, str.Data.ID).Select(c =>
            {
                CellData held = new CellData();
                FDM_DataDefintionClass.CELL.Read_Cell_AlarmThresholds(Monitor, c.Data.MMX, ref held);
                return threshold(held);
            }).ToArray();
        }
    }
}
