using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BDSUReportGenerator;
using BEReports;
using BLayer.VOW;
using BLayer.VOW.Entities;
using DataLayer;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using SystemController;
using Xunit;

namespace BatteryExplorer.Tests
{
    /// <summary>
    /// BDSUReportGenerator's two report families: the string validation reports made from the XML file that
    /// NewMiniBatteryExplorer's CStartup_StringValidationReportMod writes, and the database reports made from the
    /// downloaded history, each run on the report engine stand-in and exported to PDF.
    /// </summary>
    [Collection("Database")]
    public class ReportTests
    {
        /// <summary>A string validation file in the writer's shape, for one string with one BAM of two cells.</summary>
        private static string WriteValidationXml(bool pm)
        {
            XElement alarm(string name, string threshold) => new XElement("alarm", new XAttribute("name", name),
                new XElement("thresholds", threshold), new XElement("alarmEnable", "Yes"), new XElement("reportEnable", "No"),
                new XElement("criticalContact", "Yes"), new XElement("maintenanceContact", "No"), new XElement("latchEvent", "No"));
            XElement contact(string tag, string name) => new XElement(tag, new XElement("name", name), new XElement("city", "Springfield"),
                new XElement("email", "ops@example.com"));
            XElement cell(int num, string volts) => new XElement("cell", new XAttribute("num", num), new XElement("voltage", volts),
                new XElement("internalResistance", "1200"), new XElement("temperature", "24"), new XElement("ITICResistance", "55"));
            XElement str = new XElement("batteryString", new XAttribute("id", 2),
                contact("customerInfo", "Northfield Water"), contact("locationInfo", "Pump Station 3"),
                new XElement("startupDetails", new XElement("commissioningStatus", pm ? "Preventative Maintenance Completed : 1/2/2024" : "Commissioning Completed"),
                    new XElement("batteryName", "Battery A"), new XElement("stringName", "String A2"), new XElement("startupDate", "1/2/2024")),
                new XElement("stringInfo", new XElement("cellManufacturer", "Acme Cells"), new XElement("totalMeasPoints", "2")),
                new XElement("optionalMeasuredParameters", new XElement("DCStringCurrent", "ENABLED -CT Rating 500")),
                new XElement("startupAgent", new XElement("engineerName", "Dana Reyes")),
                new XElement("installationValidation", Enumerable.Range(0, 13).Select(i => new XElement("questionOffset_" + i, "Yes"))),
                new XElement("linker", new XElement("serialNumber", "LNK-4711")),
                new XElement("sam", new XElement("serialNumber", "SAM-0815"), new XElement("validationResults", new XElement("stringCurrent", "Passed"))),
                new XElement("bams", new XElement("bam", new XAttribute("id", 12), new XElement("serialNumber", "BAM-1234"),
                    new XElement("validationResults", new XElement("cellVoltage", "Passed")),
                    new XElement("cellSummary", cell(1, "13.125"), cell(2, "13.250")))),
                new XElement("parameterSetup", new XElement("logging", new XElement("loggingMode", "Historical: SCHEDULED Resistance: DISABLED")),
                    new XElement("floatAlarms", alarm("High Overall Voltage", "58.5")),
                    new XElement("cellAlarms", new XElement("alarm", new XAttribute("cellName", "Low Cell Voltage"), new XElement("cellThresholds", "12.1"))),
                    new XElement("individualAlarmsThresholds", new XElement("cell", new XAttribute("num", 1), new XElement("CellVoltLow", "12.050"))),
                    new XElement("thermalRunawayAlarms", new XElement("alarm", new XAttribute("thermalRunawayName", "Therm.Runaway Evt"))),
                    new XElement("dischargeAlarms", new XElement("alarms", alarm("DischargeEvent", "N/A")), new XElement("detectionMethod", "STRING_CURRENT_DETECTION"))));
            if (pm)
            {
                str.Add(new XElement("pmMemo", new XElement("memoTextDataField", "Replaced the fan filter"), new XElement("memoTextPMServiceDate", "PM Service Date: 1/2/2024")),
                    new XElement("PMCheckList", Enumerable.Range(0, 7).Select(i => new XElement("questionOffset_" + i, i == 3 ? "No" : "Yes"))));
            }
            string path = Path.Combine(Path.GetTempPath(), "StringValidation_" + Guid.NewGuid().ToString("N") + ".xml");
            new XDocument(new XElement("report", new XElement("batteryStrings", str))).Save(path);
            return path;
        }

        /// <summary>The text that the PDF's pages draw (WinAnsi strings of the content streams).</summary>
        private static string PdfText(string path)
        {
            StringBuilder text = new StringBuilder();
            using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                foreach (PdfPage page in document.Pages)
                    foreach (PdfItem item in page.Contents.Elements)
                    {
                        byte[] content = ((PdfDictionary)((PdfReference)item).Value).Stream.UnfilteredValue;
                        foreach (Match m in Regex.Matches(Encoding.GetEncoding(1252).GetString(content), @"\(((?:\\.|[^\\)])*)\)\s*Tj"))
                            text.Append(Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1")).Append('\n');
                    }
            return text.ToString();
        }

        [Fact]
        public void CommissioningReportOfAStringIsExportedToPdfThroughTheReportHost()
        {
            string xml = WriteValidationXml(false), pdf = Path.ChangeExtension(xml, ".pdf");
            Process process;
            CRunner runner = CReportHostController.CreateReportHostInstance(out process);
            runner.ExportToPDF_StringValidation(xml, pdf);

            string text = PdfText(pdf);
            foreach (string expected in new[] { "Commissioning Completed", "Northfield Water", "Pump Station 3", "Acme Cells", "Dana Reyes",
                                                "LNK-4711", "SAM-0815", "BAM-1234", "13.250", "58.5", "12.050", "STRING_CURRENT_DETECTION", "String A2" })
                Assert.Contains(expected, text);
            Assert.Contains("Mount equipment", text);
        }

        [Fact]
        public void PreventativeMaintenanceReportShowsItsChecklistAndMemo()
        {
            string xml = WriteValidationXml(true), pdf = Path.ChangeExtension(xml, ".pdf");
            using (ReportForm form = new ReportForm(ReportForm.Report_Type.PreventativeMaintenance, xml, "PM"))
                form.ExportAsPdf(pdf);

            string text = PdfText(pdf);
            foreach (string expected in new[] { "Preventative Maintenance Completed : 1/2/2024", "Replaced the fan filter", "Checklist item 7", "Northfield Water", "BAM-1234" })
                Assert.Contains(expected, text);
        }

        [Fact]
        public void CellVoltageDetailReportShowsTheDownloadedReadings()
        {
            CDB.Instance.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BDSUReport.mdb");
            DataTableMethods.ClearAllDataTables();
            CVOWMgr vow = new CVOWMgr();
            CustomerBO customer = vow.CreateCustomer();
            customer.Data.Name = "Northfield Water";
            LocationBO location = vow.CreateLocation(customer);
            location.Data.Name = "Pump Station 3";
            BatteryBO battery = vow.CreateBattery(vow.CreateHardware(location));
            battery.Data.ID = 1;
            battery.Data.Name = "Battery A";
            StringBO str = vow.CreateString(battery);
            str.Data.ID = 2;
            str.Data.BatteryID = 1;
            str.Data.Name = "String A2";
            str.Data.TotalMeasurementPoints = 3;
            str.AlarmData.CellVoltageLowGlobalThreshold = 12.5f;
            str.AlarmData.CellVoltageHighGlobalThreshold = 14.5f;
            for (ushort n = 1; n <= 3; n++)
            {
                CellBO cell = vow.CreateCell(vow.FindDefaultHardware());
                cell.Data.BatteryID = 1;
                cell.Data.StringID = 2;
                cell.Data.CellNumber = n;
            }

            // What a history download writes for one record time.
            DateTime recorded = new DateTime(2024, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            StringHistoryRecords.WriteStringHistoryRecords(1, 2, recorded, 39.5f, 0f, 0.25f, 0.5f, 21f, 22f, true);
            float[] volts = { 13.125f, 13.25f, 15.5f };
            for (int cell = 0; cell < 3; cell++)
                StringHistoryCellData.WriteStringCellDataRecords(1, 2, recorded, cell, volts[cell], 20f, true);

            // The setup dialog as the user works it: tick the data set, press View Report.
            string pdf = Path.Combine(Path.GetTempPath(), "CellVoltageDetail_" + Guid.NewGuid().ToString("N") + ".pdf");
            CVOWMgr controllerVow = SystemControllerClass.Instance.VOW;
            SystemControllerClass.Instance.VOW = vow;
            try
            {
                using (DetailCellVoltageSetup setup = new DetailCellVoltageSetup(1, 2))
                {
                    CheckedListBox dataSets = (CheckedListBox)setup.Controls.Find("CheckList", true).Single();
                    Assert.Equal(recorded, (DateTime)dataSets.Items.Cast<object>().Single());
                    dataSets.SetItemChecked(0, true);
                    setup.buttonPreview_Click(setup, EventArgs.Empty);
                    using (ReportForm report = Application.OpenForms.OfType<ReportForm>().Single())
                        report.ExportAsPdf(pdf);
                }
            }
            finally
            {
                SystemControllerClass.Instance.VOW = controllerVow;
            }

            string text = PdfText(pdf);
            foreach (string expected in new[] { "Cell Voltage Detail Report", "Northfield Water", "Pump Station 3", "Battery A", "String A2",
                                                "13.125", "13.25", "15.5", "14.5" })
                Assert.Contains(expected, text);
        }

        [Fact]
        public void SummaryRatesTheNewestReadingsUnderADayFirstCulture()
        {
            CDB.Instance.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BDSUReport.mdb");
            DataTableMethods.ClearAllDataTables();
            CVOWMgr vow = new CVOWMgr();
            BatteryBO battery = vow.CreateBattery(vow.CreateHardware(vow.CreateLocation(vow.CreateCustomer())));
            battery.Data.ID = 1;
            StringBO str = vow.CreateString(battery);
            str.Data.ID = 2;
            str.Data.BatteryID = 1;
            str.AlarmData.CellVoltageHighGlobalThreshold = 14.5f;
            // Individual ambient thresholds are off, so the global ones apply (readings of 21 and
            // 22 are below 100 in either temperature unit).
            str.AlarmData.LowAmbientTemperatureGlobalThreshold = 100f;
            str.AlarmData.HighAmbientTemperatureGlobalThreshold = 200f;
            CellBO cell = vow.CreateCell(vow.FindDefaultHardware());
            cell.Data.BatteryID = 1;
            cell.Data.StringID = 2;
            DateTime recorded = new DateTime(2024, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            StringHistoryRecords.WriteStringHistoryRecords(1, 2, recorded, 39.5f, 0f, 0.25f, 0.5f, 21f, 22f, true);
            StringHistoryCellData.WriteStringCellDataRecords(1, 2, recorded, 0, 15.5f, 20f, true);

            // Rated as the summary setup does it, on a machine with a day-first date culture.
            CVOWMgr controllerVow = SystemControllerClass.Instance.VOW;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            SystemControllerClass.Instance.VOW = vow;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                new ReportsData().BuildSummaryParameterStatus(1, 2, false, true, false, false, true, false, false, false, false,
                    false, false, false, false, false, false, false, false, false, false, false);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                SystemControllerClass.Instance.VOW = controllerVow;
            }

            System.Data.DataTable status = new System.Data.DataTable();
            new JetOleDb.OleDbDataAdapter("SELECT ParameterName, ParameterStatus FROM Reports_ParameterStatus",
                new JetOleDb.OleDbConnection(CDB.Instance.ConnectionString)).Fill(status);
            Assert.Equal("High", status.Select("ParameterName = 'Cell Voltage'").Single()["ParameterStatus"]);
            Assert.Equal("Low", status.Select("ParameterName = 'Ambient Temperature'").Single()["ParameterStatus"]);
        }
    }
}
