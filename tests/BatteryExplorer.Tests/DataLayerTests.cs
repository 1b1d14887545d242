using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataLayer;
using DataLayer.Entities;
using DataLayer.Entities.dsSettings_AlarmFiltersTableAdapters;
using DataLayer.Entities.dsStringHistoryCellDataTableAdapters;
using DLHelper;
using NordeTra.FdmHelpers;
using Xunit;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// DataLayer and DLHelper on the database that the build puts beside the test assembly.
    /// Every test starts from tables emptied by DataTableMethods.ClearAllDataTables. The test host's
    /// base directory has no trailing separator, so the connection string is given here.
    /// </summary>
    [Collection("Database")]
    public class DataLayerTests
    {
        private static readonly DateTime T1 = new DateTime(2021, 5, 1, 10, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime T2 = T1.AddHours(1);

        private static readonly string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
            System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BDSUReport.mdb");

        public DataLayerTests()
        {
            CDB.Instance.ConnectionString = ConnectionString;
            RawSqlDataHelperClass.ConnectionString = ConnectionString;
            DataTableMethods.ClearAllDataTables();
        }

        [Fact]
        public void StringAndCellHistoryAreReadBackByRecordTime()
        {
            StringHistoryRecords.WriteStringHistoryRecords(1, 2, T1, 52.5f, 1.5f, 0.25f, 0.5f, 21f, 22f, true);
            StringHistoryRecords.WriteStringHistoryRecords(1, 2, T2, 53f, 0f, 0.25f, 0.5f, 23f, 24f, true);
            for (int cell = 0; cell < 3; cell++)
            {
                StringHistoryCellData.WriteStringCellDataRecords(1, 2, T1, cell, 2.125f + cell, 20f, true);
                StringHistoryCellData.WriteStringCellDataRecords(1, 2, T2, cell, 2.25f, 25f + cell, true);
            }

            StringHistoryRecords.StringHistoryRecord record = StringHistoryRecords.ReadStringHistoryRecord(1, 2, T2);
            Assert.Equal(53f, record.OverallVoltage);
            Assert.True(float.IsNaN(record.StringCurrent));
            Assert.Equal(24f, record.AmbientTemperature2);

            List<DateTime> dates;
            Assert.Equal(2, StringHistoryCellData.GetHistoryRecordDates(1, 2, out dates));
            Assert.Equal(new[] { T2, T1 }, dates);

            // The baseline view's way: the typed adapter on a connection of its own.
            StringHistoryCellDataTableAdapter adapter = new StringHistoryCellDataTableAdapter();
            adapter.Connection = CDB.Instance.OpenNewConnection();
            dsStringHistoryCellData.StringHistoryCellDataDataTable cells = adapter.GetDataByBatteryIDStringIDRecordTime(1, 2, dates[1]);
            adapter.Connection.Close();
            Assert.Equal(new[] { 2.125, 3.125, 4.125 }, cells.Select(c => c.CellVoltage));

            HistoryStringClass.CellHistRecords cellRecords = new HistoryStringClass().GetStringHistoryCellRecords(1, 2, T2.ToLocalTime());
            Assert.Equal(new double[] { 25, 26, 27 }, cellRecords.CellData.Select(c => c.Temperature));
        }

        [Fact]
        public void ResistanceHistoryIsReadPerCellAndPerRecordTime()
        {
            for (int cell = 0; cell < 3; cell++)
            {
                StringHistoryCellResistanceData.WriteCellResistances(3, 4, T1, cell, 1000 + cell, 50 + cell, true);
                StringHistoryCellResistanceData.WriteCellResistances(3, 4, T2, cell, 2000 + cell, 60 + cell, true);
            }
            StringHistoryIntertierRes.WriteIntertierResistances(3, 4, T2, 1, 300, false);

            // The adapter's select repeats its parameter names: the first copies are the ones set and bound.
            dsStringHistoryCellRes ds;
            StringHistoryCellResistanceData.ReadCellResistances(3, 4, 2, out ds);
            Assert.Equal(new[] { 1002, 2002 }, ds.Tables["Table"].Rows.Cast<DataRow>().Select(r => (int)r["InternalResistance"]).OrderBy(v => v));

            List<double> intercell;
            StringHistoryCellResistanceData.ReadIntercellResistance(3, 4, T2, out intercell);
            Assert.Equal(new double[] { 60, 61, 62 }, intercell);

            List<ItInfoStruct> intertier;
            StringHistoryIntertierRes.ReadCellIntertierResistances(3, 4, T2, out intertier);
            Assert.Equal(1u, intertier.Single().ITIndex);
            Assert.Equal(300, intertier.Single().Value);

            List<DateTime> dates;
            Assert.Equal(2, new HistoryCellResistanceClass().SelectResistanceHistoryCellDataTimes(0, 3, 4, out dates));
            HistoryCellResistanceClass.CellResHistRecords resistances = new HistoryCellResistanceClass().GetStringResHistoryRecord(3, 4, dates[1]);
            Assert.Equal(new int?[] { 1000, 1001, 1002 }, resistances.CellData.Select(c => c.InternalResistance));
        }

        [Fact]
        public void DischargeSummaryAndDetailAreWrittenAndRead()
        {
            DischargesSummaryData summary = new DischargesSummaryData();
            summary.DischargeID = 7;
            summary.LinkerSerialNumber = "SN5";
            summary.StartTime = T1;
            summary.DurationTime = 600;
            summary.BatteryID = 5;
            summary.StringID = 6;
            summary.StringLowestOverallVoltage = 48.5f;
            summary.HighestStringCurrent = 120f;
            summary.LowestCellVoltage = 1.75f;

            // SystemController's path: the string's summaries are cleared, then the downloaded ones written.
            DataTableMethods.ClearDischargeData("SN5", 5, 6, true, false);
            RawSqlDataHelperClass helper = new RawSqlDataHelperClass();
            RawSqlDataHelperClass.ConnectionString = ConnectionString;
            Assert.True(helper.DischargeHistory.WriteSummaryHistoryRecords(new List<DischargesSummaryData> { summary, summary }));

            // The SQL names @DurationTime and @StringLowestOverallVoltage, the parameters Duration and
            // LowestOverallVoltage: they bind by position.
            DischargesSummaryData read = helper.DischargeHistory.ReadDischargeEvents(6).Single();
            Assert.Equal(600, read.DurationTime);
            Assert.Equal(48.5f, read.StringLowestOverallVoltage);
            Assert.Equal(120f, read.HighestStringCurrent);

            List<DischargeHistoryFileData> points = new List<DischargeHistoryFileData>();
            for (int second = 10; second <= 20; second += 10)
            {
                for (ushort cell = 1; cell <= 2; cell++)
                {
                    DischargeHistoryFileData point = new DischargeHistoryFileData();
                    point.DischargeID = 7;
                    point.LinkerSerialNumber = "SN5";
                    point.MeasurementTime = T1.AddSeconds(second);
                    point.CellNumber = cell;
                    point.MeasuredType = EnumDischargeMeasType.Voltage;
                    point.MeasuredValue = 2f - second / 100f;
                    points.Add(point);
                }
            }
            Assert.True(helper.DischargeHistory.WriteHistoryDataPointsRecords(points, 5, 6));

            // Playback reads the points back: a snapshot at each 10 s step and a final one.
            Assert.Equal(3, helper.DischargeHistory.Build_PlayBack_DischargeDetail(7, 2, 10, T1, false, 0f));
            Assert.Equal(4, DataTableMethods.ClearDischargeHistoryData("SN5", 5, 6, 7, false));
        }

        [Fact]
        public void AlarmFiltersAreSavedAndChanged()
        {
            Settings_AlarmFiltersTableAdapter adapter = CHardwareStartup.CreateAdapter_Settings_AlarmFiltersTableAdapter(CDB.Instance.OpenNewConnection());
            dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable table = adapter.GetData("SN7", 1, 2);
            Assert.Equal(0, table.Count);

            dsSettings_AlarmFilters.Settings_AlarmFiltersRow row = table.NewSettings_AlarmFiltersRow();
            row.LinkerSerialNumber = "SN7";
            row.BatteryID = 1;
            row.StringID = 2;
            row.SelectedAlarms = "3,7";
            row.AnalysisPeriod = 2;
            row.DateRangeFrom = T1;
            row.DateRangeTo = T2;
            row.RowUpdUser = "test";
            row.RowUpdDateTime = T2;
            table.AddSettings_AlarmFiltersRow(row);
            Assert.Equal(1, adapter.Update(row));

            row = adapter.GetData("SN7", 1, 2)[0];
            row.BeginEdit();
            row.SelectedAlarms = "12";
            row.EndEdit();
            Assert.Equal(1, adapter.Update(row));

            row = adapter.GetData("SN7", 1, 2).Single();
            Assert.Equal("12", row.SelectedAlarms);
            Assert.Equal(T2, row.DateRangeTo);
            adapter.Connection.Close();
        }

        [Fact]
        public void ClearAllDataTablesEmptiesHistoryAndSettings()
        {
            StringHistoryRecords.WriteStringHistoryRecords(8, 9, T1, 52f, 1f, 1f, 1f, 20f, 20f, true);
            Settings_AlarmFiltersTableAdapter adapter = CHardwareStartup.CreateAdapter_Settings_AlarmFiltersTableAdapter(CDB.Instance.OpenNewConnection());
            dsSettings_AlarmFilters.Settings_AlarmFiltersDataTable table = adapter.GetData("SN8", 8, 9);
            dsSettings_AlarmFilters.Settings_AlarmFiltersRow row = table.NewSettings_AlarmFiltersRow();
            row.LinkerSerialNumber = "SN8";
            row.BatteryID = 8;
            row.StringID = 9;
            table.AddSettings_AlarmFiltersRow(row);
            adapter.Update(row);
            Assert.Equal(1, StringHistoryRecords.GetStringHistoryRecordCount(8, 9));

            DataTableMethods.ClearAllDataTables();

            Assert.Equal(0, StringHistoryRecords.GetStringHistoryRecordCount(8, 9));
            Assert.Equal(0, adapter.GetData("SN8", 8, 9).Count);
            adapter.Connection.Close();
        }

        [Fact]
        public void SamAndBamValidationAreWrittenAndReadBack()
        {
            dsStartup_SAMValidation sam = new dsStartup_SAMValidation();
            DataRow samRow = sam.Startup_SAMValidation.NewRow();
            samRow["LinkerSerialNumber"] = "SN9";
            samRow["SAM_NODE_ID"] = (short)3;
            samRow["StringCurrent"] = "12.5";
            samRow["RowUpdDateTime"] = T1;
            sam.Startup_SAMValidation.Rows.Add(samRow);
            CHardwareStartup.SAMValidation_Write(sam);
            samRow["StringCurrent"] = "13.0";
            CHardwareStartup.SAMValidation_Write(sam);

            dsStartup_SAMValidation samRead;
            CHardwareStartup.SAMValidation_Read("SN9", 3, out samRead);
            Assert.Equal("13.0", samRead.Startup_SAMValidation.Single()["StringCurrent"]);

            dsStartup_BAMValidation bam = new dsStartup_BAMValidation();
            dsStartup_BAMValidation.Startup_BAMValidationRow bamRow = (dsStartup_BAMValidation.Startup_BAMValidationRow)bam.Startup_BAMValidation.NewRow();
            bamRow.ItemArray = new object[] { "SN9", (short)5, (short)1, "T1", (short)1, (short)24, (short)24, 2.0, (short)0, (short)0, (short)0, DBNull.Value, "ok", (short)0, "test", T1 };
            bam.Startup_BAMValidation.Rows.Add(bamRow);
            Assert.True(CHardwareStartup.BAMValidation_Write(bamRow));
            bamRow.TagID = "T2";
            Assert.True(CHardwareStartup.BAMValidation_Write(bamRow));

            dsStartup_BAMValidation bamRead;
            CHardwareStartup.BAMValidation_Read("SN9", 5, out bamRead);
            Assert.Equal("T2", bamRead.Startup_BAMValidation[0].TagID);
            Assert.Equal(0, bamRead.Startup_BAMValidation[0].ReadingsFlg);

            dsStartup_BAMValidationCellDetail cells = new dsStartup_BAMValidationCellDetail();
            for (short cell = 1; cell <= 2; cell++)
            {
                cells.Startup_BAMValidationCellDetail.Rows.Add("SN9", (short)5, "Volt", cell, cell, 2.0 + cell, 2.0, (short)1, true, "test", T1);
            }
            CHardwareStartup.BAMValidationCellDetail_Write(cells);
            cells.Startup_BAMValidationCellDetail.Rows[1]["ReadingFromUser"] = 2.5;
            CHardwareStartup.BAMValidationCellDetail_Write(cells);

            dsStartup_BAMValidationCellDetail cellsRead;
            CHardwareStartup.BAMValidationCellDetail_Read("SN9", 5, out cellsRead);
            Assert.Equal(new[] { 2.0, 2.5 }, cellsRead.Startup_BAMValidationCellDetail.Select(r => (double)r["ReadingFromUser"]));
        }
    }
}
