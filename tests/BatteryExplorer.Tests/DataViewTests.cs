using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using DLHelper;
using NewMiniBatteryExplorer;
using NewMiniBatteryExplorer.Controls;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using SystemController;
using Xunit;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// The data views from the program's start: connected to the simulated monitor,
    /// a tree node is selected and the view is read back, with the history downloaded through
    /// the program's own prompts.
    /// </summary>
    [Collection("Database")]
    public class DataViewTests
    {
        [Fact]
        public void StringReadingsShowTheLiveCellsAndAHistoryRecord()
        {
            ProgramHost.Run(typeof(DataViewTests), nameof(StringReadingsBody));
        }

        [Fact]
        public void BatteryOverviewShowsEachStringOfTheBattery()
        {
            ProgramHost.Run(typeof(DataViewTests), nameof(BatteryOverviewBody));
        }

        [Fact]
        public void AlarmsAreListedAcknowledgedAndReadFromHistory()
        {
            ProgramHost.Run(typeof(DataViewTests), nameof(AlarmsBody));
        }

        [Fact]
        public void DischargeIsDownloadedAndPlayedBack()
        {
            ProgramHost.Run(typeof(DataViewTests), nameof(DischargeBody));
        }

        /// <summary>Runs the steps; each test downloads its history afresh (the database outlives the program).</summary>
        static void FromEmptyHistory(Action steps)
        {
            DataLayer.DataTableMethods.ClearAllDataTables();
            steps();
        }

        /// <summary>Waits for a condition; the failure names what was awaited.</summary>
        static void Until(string what, int seconds, Func<bool> condition)
        {
            try
            {
                ProgramHost.Wait(seconds, condition);
            }
            catch (Exception ex)
            {
                throw new Exception("waited in vain for " + what, ex);
            }
        }

        static ThreePanePanel Panes
        {
            get { return ProgramHost.Window.ThreePanePanel; }
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            return (T)ProgramHost.Ui(() => root.Controls.Find(name, true)[0]);
        }

        /// <summary>Connects to the first simulated monitor and waits for its strings in the tree.</summary>
        static void Connect()
        {
            ProgramHost.Connect();
            Until("String A1 in the tree", 60, () => Node("String A1") != null);
        }

        static TreeNode Node(string text, string parent = null)
        {
            return ProgramHost.Ui(() => All(ProgramHost.Window.TreeCtrlAdapter.TreeViewControl.Nodes)
                .FirstOrDefault(n => n.Text == text && (parent == null || (n.Parent != null && n.Parent.Text == parent))));
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

        static void Select(TreeNode node)
        {
            ProgramHost.Post(() => ProgramHost.Window.TreeCtrlAdapter.TreeViewControl.SelectedNode = node);
        }

        static StringBO StringA1
        {
            get { return SystemControllerClass.Instance.VOW.FindBatteryString(1, 1); }
        }

        static void StringReadingsBody()
        {
            FromEmptyHistory(StringReadingsSteps);
        }

        static void StringReadingsSteps()
        {
            Connect();
            Select(Node("String A1"));
            // The string's history is offered on selection; the finished download is reported.
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK);

            RtBarChartControl2 voltages = Find<RtBarChartControl2>(Panes.realTimeTabPanel1, "rtBarChartContrainerVoltage");
            BarChartControl chart = Find<BarChartControl>(voltages, "barChartControl1");
            List<CellBO> cells = SystemControllerClass.Instance.VOW.FindCells(1, 1);
            Until("8 cells in the voltage chart", 30, () => ProgramHost.Ui(() => chart.NumCells) == 8);
            float[][] live = ProgramHost.Ui(() =>
            {
                voltages.Update_4BarControl();
                return new[] { chart.CellData.Select(c => c.Value).ToArray(), cells.Select(c => c.Data.Voltage).ToArray() };
            });
            Assert.Equal(live[1], live[0]);

            // A record picked in the toolbar's date list replaces the live readings.
            Until("the string's history dates", 60, () => StringA1.StringHistoryDates.Count > 0);
            DateTime record = StringA1.StringHistoryDates[0];
            float[] stored = new RawSqlDataHelperClass().StringHistory.GetStringHistoryCellRecords(1, 1, record).CellDataArray.Select(r => (float)r.Voltage).ToArray();
            float[] shown = ProgramHost.Ui(() =>
            {
                App.Instance.HistoricalView = true;
                App.Instance.FireOnDateToolbarArrowKeysDateChanged(null, new HistoricalDateChangedArgs { HistoryDate = record });
                return chart.CellData.Select(c => c.Value).ToArray();
            });
            Assert.Equal(8, stored.Length);
            Assert.Equal(stored, shown);

            // After a date picked in the toolbar's box, the > arrow reports the date the box then names.
            DateTimeToolbarPicker picker = (DateTimeToolbarPicker)typeof(MainApplicationForm).GetField("dateTimeToolbarPicker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ProgramHost.Window);
            Until("the dates in the toolbar's box", 30, () => ProgramHost.Ui(() => picker.comboBoxDateTime.Items.OfType<DateTimeToolbarPicker.SelString>().Any()));
            Action pressRight = () => typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picker.Controls["btnRight"], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            DateTime reported = DateTime.MinValue;
            App.Instance.OnDateToolbarArrowKeysDateChanged += (s, a) => reported = a.HistoryDate;
            DateTime named = ProgramHost.Ui(() =>
            {
                ComboBox box = picker.comboBoxDateTime;
                box.SelectedIndex = box.Items.IndexOf(box.Items.OfType<DateTimeToolbarPicker.SelString>().First());
                pressRight();
                return ((DateTimeToolbarPicker.SelString)box.SelectedItem).TimeStamp;
            });
            Assert.Equal(named, reported);

            // Past the last date, > wraps to a label entry, which shows the live readings.
            float[][] after = ProgramHost.Ui(() =>
            {
                while (picker.comboBoxDateTime.SelectedItem is DateTimeToolbarPicker.SelString)
                    pressRight();
                return new[] { chart.CellData.Select(c => c.Value).ToArray(), cells.Select(c => c.Data.Voltage).ToArray() };
            });
            Assert.Equal(DateTime.MinValue, reported);
            Assert.Equal(after[1], after[0]);
        }

        static void BatteryOverviewBody()
        {
            FromEmptyHistory(BatteryOverviewSteps);
        }

        static void BatteryOverviewSteps()
        {
            Connect();
            Select(Node("UPS Battery A"));
            ListView summary = Find<ListView>(Panes.batteryViewTabPanel1.battery_SummaryPanel1, "lstStrings");
            Until("2 strings in the overview", 30, () => ProgramHost.Ui(() => summary.Items.Count) == 2);
            string[][] rows = ProgramHost.Ui(() => summary.Items.Cast<ListViewItem>().Select(i => new[] { i.SubItems[0].Text, i.SubItems[1].Text }).ToArray());
            Assert.Equal("String A1", rows[0][0]);
            Assert.Equal("String A2", rows[1][0]);
            Assert.Equal(string.Format("{0:F1} V", StringA1.Data.OverVoltage), rows[0][1]);
        }

        static void AlarmsBody()
        {
            FromEmptyHistory(AlarmsSteps);
        }

        static void AlarmsSteps()
        {
            Connect();
            Select(Node("Alarms", "String A1"));
            // The history filter offers every alarm type, the first one too.
            Until("the battery discharge alarm in the filter", 30, () => ProgramHost.Ui(() =>
                Panes.setup_AlarmsPanel1.Available.Concat(Panes.setup_AlarmsPanel1.Selected).Any(a => a.EventID == Enum_EventIdentifier.BatteryDischarge)));
            Alarms_Panel active = (Alarms_Panel)Panes.alarmTabPanel1.AlarmsView_Active;
            // The monitor holds one active, unacknowledged alarm: low voltage of cell 8.
            Func<CAlarmInfo> lowCell8 = () => ProgramHost.Ui(() => active.AlarmsInfo.FirstOrDefault(a => a.alarmType == Enum_EventIdentifier.LowCellVoltage && a.cellNumber == 8));
            Until("the low voltage alarm of cell 8", 60, () => lowCell8() != null);
            Assert.Equal(CAlarmInfo.Enum_ActiveState.Active, lowCell8().activeState);
            Assert.Equal(Enum_EventStateType.StartState, lowCell8().eventStateType);

            ListView table = Find<ListView>(active, "lstAlarmTypesTable");
            ToolStrip tools = Find<ToolStrip>(active, "toolStrip1");
            // The table is drawn a poll after AlarmsInfo fills; the alarm's row is picked by its type.
            Func<ListViewItem> lowRow = () => table.Items.Cast<ListViewItem>().FirstOrDefault(i => Equals(i.Tag, Enum_EventIdentifier.LowCellVoltage));
            Until("the low voltage alarm's row", 30, () => ProgramHost.Ui(lowRow) != null);
            ProgramHost.Ui(() => lowRow().Selected = true);
            ProgramHost.Post(() => tools.Items["tbtn_ackActiveAlarm"].PerformClick());
            Until("the acknowledged alarm", 60, () => lowCell8() != null && lowCell8().eventStateType == Enum_EventStateType.AcknowledgementState);
            Assert.True(SystemControllerClass.Instance.VOW.FindCells(1, 1)[7].Data.Event_lowCellVoltage.isAcknowledged);

            // The tabular history asks to download the alarm history, then lists the string's events.
            TabControl tabs = Find<TabControl>(Panes.alarmTabPanel1, "tabControl1");
            ProgramHost.Post(() => tabs.SelectedIndex = 2);
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK);
            Alarms_Panel history = (Alarms_Panel)Panes.alarmTabPanel1.AlarmsView_TabularHistory;
            Until("3 history alarms", 60, () => ProgramHost.Ui(() => history.AlarmsInfo.Count) == 3);
            Assert.Equal(new[] { Enum_EventIdentifier.HighRippleCurrent, Enum_EventIdentifier.HighInternalResistance, Enum_EventIdentifier.LowCellVoltage },
                ProgramHost.Ui(() => history.AlarmsInfo.OrderBy(a => a.startTime).Select(a => a.alarmType).ToArray()));

            // Each string's filter shows its own stored analysis period.
            Setup_AlarmsPanel filter = Panes.setup_AlarmsPanel1;
            ProgramHost.Ui(() => Find<RadioButton>(filter, "radioButtonLastWeek").Checked = true);
            ProgramHost.Post(() => ProgramHost.Click(Find<PictureBox>(filter, "PicApply")));
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK);
            Select(Node("Alarms", "String A2"));
            Until("String A2's own period", 30, () => ProgramHost.Ui(() => filter.AnalysisPeriod) == Enum_AnalysisPeriod.All);
            Select(Node("Alarms", "String A1"));
            Until("String A1's stored period", 30, () => ProgramHost.Ui(() => filter.AnalysisPeriod) == Enum_AnalysisPeriod.LastWeek);
        }

        static void DischargeBody()
        {
            FromEmptyHistory(DischargeSteps);
        }

        static void DischargeSteps()
        {
            Connect();
            Select(Node("Discharge", "String A1"));
            // The discharge history is offered, then its summary downloaded.
            ProgramHost.Answer(DialogResult.Yes);
            ProgramHost.Answer(DialogResult.OK);
            Setup_DischargesPanel1 summary = Panes.setup_dischargesPanel1;
            ListView discharges = Find<ListView>(summary, "lstDischarges");
            Until("1 discharge in the summary", 60, () => ProgramHost.Ui(() => discharges.Items.Count) == 1);

            // Downloading the selected discharge's detail makes its playback ready.
            DischargesTabPanel playback = Panes.dischargesTabPanel;
            ProgramHost.Post(() => ((Button)summary.Controls.Find("btnGridAction", true)[0]).PerformClick());
            ProgramHost.Answer(DialogResult.OK);
            Until("the playback frames", 60, () => ProgramHost.Ui(() => playback.playbackTotalNumFrames) > 2);
            IBarChartView cells = playback.cellVoltageView;
            float first = ProgramHost.Ui(() => cells.CellData[0].Value);

            ToolStrip tools = Find<ToolStrip>(playback, "toolStrip_Discharges");
            ProgramHost.Post(() => tools.Items["toolStripButton_Play"].PerformClick());
            // Frames are a 300th of the discharge apart (6 s here), the monitor logs the cells each minute.
            Until("playback past the first minute", 60, () => ProgramHost.Ui(() => playback.playbackElapsedTime) >= TimeSpan.FromMinutes(1));
            // The cells fall during the discharge.
            Assert.True(ProgramHost.Ui(() => cells.CellData[0].Value) < first);
        }
    }
}
