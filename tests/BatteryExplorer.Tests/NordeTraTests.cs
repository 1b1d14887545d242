using System;
using System.Collections.Generic;
using System.IO;
using DataLayer;
using NordeTra.FdmHelpers;
using Xunit;

namespace BatteryExplorer.Tests
{
    // The history-file readers of NordeTra, each fed a file in the layout that it reads,
    // written by the test itself into the database that DataLayer's build puts beside the tests.
    [Collection("Database")]
    public class NordeTraTests
    {
        const ushort BatteryID = 81, StringID = 82;
        static readonly DateTime T1 = new DateTime(2014, 9, 10, 8, 2, 46, DateTimeKind.Utc);
        static readonly DateTime T2 = T1.AddHours(1);

        public NordeTraTests()
        {
            // The test host's base directory has no trailing separator.
            CDB.Instance.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BDSUReport.mdb");
        }

        static string MakeFile(Action<BinaryWriter> write)
        {
            string path = Path.GetTempFileName();
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
                write(w);
            return path;
        }

        static void Time(BinaryWriter w, DateTime t)
        {
            uint seconds = (uint)(t - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            w.Write((ushort)(seconds & 0xFFFF));
            w.Write((ushort)(seconds >> 16));
        }

        static void Words(BinaryWriter w, params int[] words)
        {
            foreach (int word in words)
                w.Write(unchecked((ushort)word));
        }

        [Fact]
        public void StringHistoryFile_IsReadIntoStringAndCellRows()
        {
            string file = MakeFile(w =>
            {
                Time(w, T1); Words(w, 5400, -25, 150, 30, 2510, 2490, 2, 2150, 250, 2140, 260);
                Time(w, T2); Words(w, 5390, 12, 140, 31, 2500, 2480, 2, 2145, 251, 2135, 261);
                Words(w, 1, 2, 3);   // a cut-off record at the end is not read
            });
            NormalizationStringHistoryRec norms = new NormalizationStringHistoryRec
            {
                OverallVoltage = 2, StringCurrent = 1, FloatCurrent = 2, RippleCurrent = 1,
                AmbientTemperature1 = 2, AmbientTemperature2 = 2, CellVoltage = 3, CellTemperature = 1
            };
            vHelper_FileReaderStringHistoryDB reader = new vHelper_FileReaderStringHistoryDB(norms);
            reader.DeleteStringHistoryRecords(StringID);
            reader.DeleteStringCellHistoryRecords(StringID);

            Assert.Equal(2, reader.ReadAll(file, StringID, BatteryID, true));

            StringHistoryRecords.StringHistoryRecord rec = StringHistoryRecords.ReadStringHistoryRecord(BatteryID, StringID, T1);
            Assert.Equal(54.0f, rec.OverallVoltage, 3);
            Assert.Equal(-2.5f, rec.StringCurrent, 3);
            Assert.Equal(1.5f, rec.FloatCurrent, 3);
            Assert.Equal(3.0f, rec.RippleCurrent, 3);
            Assert.Equal(25.1f, rec.AmbientTemperature1, 3);
            Assert.Equal(24.9f, rec.AmbientTemperature2, 3);

            List<DateTime> dates;
            Assert.Equal(2, StringHistoryCellData.GetHistoryRecordDates(BatteryID, StringID, out dates));
            Assert.Equal(new[] { T2, T1 }, dates);
        }

        [Fact]
        public void ResistanceFile_IsReadIntoCellAndIntertierRows()
        {
            string file = MakeFile(w =>
            {
                Time(w, T1); Words(w, 3, 410, 20, 420, 21, 430, 22, 1, 1, 900);
            });
            vHelper_FileReaderResistance2 reader = new vHelper_FileReaderResistance2();
            reader.DeleteResistanceRecords(StringID, 0, 0);

            Assert.Equal(1, reader.ReadAll(file, StringID, BatteryID, true));

            List<double> internalResistances;
            StringHistoryCellResistanceData.ReadCellResistances(BatteryID, StringID, 3, out internalResistances);
            internalResistances.Sort();
            Assert.Equal(new double[] { 410, 420, 430 }, internalResistances);

            List<ItInfoStruct> intertier;
            StringHistoryIntertierRes.ReadCellIntertierResistances(BatteryID, StringID, out intertier);
            Assert.Single(intertier);
            Assert.Equal(1u, intertier[0].ITIndex);
            Assert.Equal(900, intertier[0].Value);
            Assert.Equal(T1, intertier[0].TimeStamp);
        }

        [Fact]
        public void EventFile_ReplacesTheStringsEventRowsWithNormalizedValues()
        {
            string file = MakeFile(w =>
            {
                Time(w, T1); Words(w, BatteryID, StringID, 0x0103, 4, 10, 1, 2150, 2100);
                Time(w, T2); Words(w, BatteryID, StringID, 0x0001, 0, 20, 2, 540, 520);
            });
            vHelper_FileReaderStringAlarmHistoryDB reader = new vHelper_FileReaderStringAlarmHistoryDB(rec =>
            {
                rec.norm_eventPeakValue = rec.eventPeakValue * 0.1f;
                rec.norm_eventThreshold = rec.eventThreshold * 0.1f;
            });

            // A second download of the same file replaces the rows instead of adding to them.
            Assert.Equal(2, reader.ReadAll(file, "SN-81", BatteryID, StringID, false));
            Assert.Equal(2, reader.ReadAll(file, "SN-81", BatteryID, StringID, false));

            DataLayer.Entities.dsStringEventHistory.StringEventHistoryDataTable rows =
                CHardwareStartup.CreateAdapter_StringEventHistory().GetDataByBatteryString("SN-81", BatteryID, StringID);
            Assert.Equal(2, rows.Count);
            DataLayer.Entities.dsStringEventHistory.StringEventHistoryRow cellEvent = rows[0].CellNumber == 4 ? rows[0] : rows[1];
            Assert.Equal(0x0103, cellEvent.eventBitField);
            Assert.Equal(10, cellEvent.eventIdentifier);
            Assert.Equal(T1, DateTime.SpecifyKind(cellEvent.eventTime, DateTimeKind.Utc));
            Assert.Equal(215.0, cellEvent.eventpeakValue, 3);
            Assert.Equal(210.0, cellEvent.eventThreshold, 3);
        }

        [Fact]
        public void DischargeSummaryFile_IsReadWithScaledValues()
        {
            string file = MakeFile(w =>
            {
                Time(w, T1); Words(w, 3725, 0, 7, BatteryID, StringID, 4810, -1200, 1850);
            });
            vHelper_DischargesData reader = new vHelper_DischargesData();
            reader.SetNormalizations(2, 1, 3, 1, 1, 1, 1);

            List<DischargesSummaryData> summaries = reader.ReadAll_SummaryData(file, true);

            DischargesSummaryData summary = Assert.Single(summaries);
            Assert.Equal(T1, summary.StartTime);
            Assert.Equal(new TimeSpan(1, 2, 5), summary.DurationTimeSpan);
            Assert.Equal(7, summary.DischargeID);
            Assert.Equal(StringID, summary.StringID);
            Assert.Equal(48.1f, summary.StringLowestOverallVoltage, 3);
            Assert.Equal(-120.0f, summary.HighestStringCurrent, 3);
            Assert.Equal(1.85f, summary.LowestCellVoltage, 3);
        }

        [Fact]
        public void DischargeHistoryFile_IsReadWithEachTypesScaling()
        {
            string file = MakeFile(w =>
            {
                Time(w, T1); Words(w, 7, 0xFFFF, 0x04, 4810);
                Time(w, T1); Words(w, 7, 0xFFFF, 0x08, -1200);
                Time(w, T1); Words(w, 7, 3, 0x01, 1850);
                Time(w, T1); Words(w, 7, 3, 0x02, 251);
            });
            vHelper_DischargesData reader = new vHelper_DischargesData();
            reader.SetNormalizations(2, 1, 3, 1, 1, 1, 1);

            List<DischargeHistoryFileData> points = reader.ReadAll_DischargeHistoryFileData(file, true);

            Assert.Equal(4, points.Count);
            Assert.Equal(EnumDischargeMeasType.OverAllVoltage, points[0].MeasuredType);
            Assert.Equal(48.1f, points[0].MeasuredValue, 3);
            Assert.Equal(-120.0f, points[1].MeasuredValue, 3);
            Assert.Equal(3, points[2].CellNumber);
            Assert.Equal(1.85f, points[2].MeasuredValue, 3);
            Assert.Equal(25.1f, points[3].MeasuredValue, 3);
            Assert.Equal(T1, points[3].MeasurementTime);
        }

        [Fact]
        public void EventSeverity_IsWrittenToTheBitsItIsReadFrom()
        {
            using (vDataEvent16 word = new vDataEvent16(0x0880))   // bit 7 and bit 11 set
            {
                word.IsSeverity_Major = SeverityType.Major;
                Assert.Equal(SeverityType.Major, word.IsSeverity_Major);
                Assert.Equal(0x0900, word.RawData);
            }
        }

        [Fact]
        public void TicksPerDay_IsTheTicksInOneDay()
        {
            using (vDataTime32 time = new vDataTime32())
                Assert.Equal((ulong)TimeSpan.TicksPerDay, time.TicksPerDay);
        }

        [Fact]
        public void EventWord_IsDecodedIntoItsFields()
        {
            vHelper_Event word = new vHelper_Event();
            word.RawData = 0x5193;   // set, active, type 2, severity 3, test, notification

            Assert.Equal(1, word.Set);
            Assert.Equal(1, word.Active);
            Assert.Equal(0, word.Acknowledged);
            Assert.Equal(2, word.Type);
            Assert.Equal(3, word.Severity);
            Assert.Equal(1, word.Test);
            Assert.Equal(1, word.Notification);
        }
    }
}
