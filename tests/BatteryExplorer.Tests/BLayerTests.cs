using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BLayer.HW;
using BLayer.Misc;
using BLayer.VOW;
using BLayer.VOW.Entities;
using Xunit;

namespace BatteryExplorer.Tests
{
    // PreferencesAreSavedAndLoaded moves the process's current directory, which the program tests use.
    [Collection("Database")]
    public class BLayerTests
    {
        // One monitor with battery 1 of two strings; string 2 has cells 1-5 watched by BAMs
        // of 3 and 2 cells.
        private static HardwareBO BuildSite(CVOWMgr vow)
        {
            CustomerBO cust = vow.CreateCustomer();
            cust.Data.Name = "Customer";
            HardwareBO hw = vow.CreateHardware(vow.CreateLocation(cust));
            BatteryBO bat = vow.CreateBattery(hw);
            bat.Data.ID = 1;
            for (ushort s = 1; s <= 2; s++)
            {
                StringBO str = vow.CreateString(bat);
                str.Data.ID = s;
                str.Data.BatteryID = 1;
                str.Data.MMX = (ushort)(s - 1);
                str.Data.Name = "String " + s;
            }
            for (ushort n = 5; n >= 1; n--)
            {
                CellBO cell = vow.CreateCell(hw);
                cell.Data.BatteryID = 1;
                cell.Data.StringID = 2;
                cell.Data.CellNumber = n;
            }
            ushort seq = 2;
            foreach (ushort count in new ushort[] { 2, 3 })
            {
                BAMBO bam = vow.CreateBAM(hw);
                bam.Data.BAM_NODE_ID = (ushort)(10 + seq);
                bam.Data.SequenceNumber = seq--;
                bam.Data.CellCountMonitored = count;
                bam.Data.AssignedBatteryID = 1;
                bam.Data.AssignedStringID = 2;
            }
            return hw;
        }

        [Fact]
        public void ModelIsBuiltSearchedAndTraversedWithItsEvents()
        {
            CVOWMgr vow = new CVOWMgr();
            List<string> added = new List<string>();
            vow.OnVisitBattery += (s, e) => added.Add(e.ReasonForVisitingNode + " battery");
            HardwareBO hw = BuildSite(vow);

            Assert.Equal(new[] { "enAddVOWNode battery" }, added);
            Assert.Same(hw, vow.FindDefaultHardware());
            StringBO str = vow.FindBatteryString(1, 2);
            Assert.Equal("String 2", str.Data.Name);
            Assert.Same(str, vow.FindBatteryStringByMMX(1));
            Assert.Same(hw, str.BatteryBOParent.HardwareBOParent);
            Assert.Same(vow, str.VOWMgr);
            Assert.Equal(new ushort[] { 1, 2, 3, 4, 5 }, vow.FindCells(1, 2).Select(c => c.Data.CellNumber));
            Assert.Equal(2, vow.FindStrings(1).Count);
            Assert.Null(vow.FindBatteryString(2, 1));

            List<string> visits = new List<string>();
            vow.OnVisitCustomer += (s, e) => visits.Add(e.ReasonForVisitingNode + " " + e.Node.Data.Name);
            vow.OnVisitString += (s, e) => visits.Add(e.Node.BatteryBOParent.Data.ID + "/" + e.Node.Data.ID);
            vow.OnVOWRebuilt += (s, e) => visits.Add("rebuilt");
            vow.NotifyVOWRebuilt();
            Assert.Equal(new[] { "enTraverseVOW Customer", "1/1", "1/2", "rebuilt" }, visits);
            // root, customer, location, hardware, battery, 2 strings, 5 cells, 2 BAMs
            Assert.Equal(14u, vow.TraverseAll());

            List<string> cleared = new List<string>();
            vow.OnVOWCleared += (s, e) => cleared.Add("cleared");
            vow.ClearAll();
            Assert.Null(vow.FindDefaultHardware());
            Assert.Equal(new[] { "cleared" }, cleared);
        }

        [Fact]
        public void BamsOfAStringWatchConsecutiveCellRunsInSequenceOrder()
        {
            CVOWMgr vow = new CVOWMgr();
            BuildSite(vow);

            Assert.Equal(new ushort[] { 1, 2, 3 }, vow.FindCellsByBAM(1, 2, 11).Select(c => c.Data.CellNumber));
            Assert.Equal(new ushort[] { 4, 5 }, vow.FindCellsByBAM(1, 2, 12).Select(c => c.Data.CellNumber));
            Assert.Equal(12, vow.FindBamByCellAssignment(4, 1, 2).Data.BAM_NODE_ID);
            Assert.Null(vow.FindBamByCellAssignment(6, 1, 2));
        }

        [Fact]
        public void SiteSavedToMcfgOpensAgainWithItsParentLinks()
        {
            CVOWMgr vow = new CVOWMgr();
            HardwareBO hw = BuildSite(vow);
            vow.FindBatteryString(1, 2).AlarmData.CellVoltageLowGlobalThreshold = 1.9f;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcfg");
            try
            {
                vow.Save(file);
                CVOWMgr opened = new CVOWMgr();
                opened.Open(file);

                StringBO str = opened.FindBatteryString(1, 2);
                Assert.Equal(1.9f, str.AlarmData.CellVoltageLowGlobalThreshold);
                Assert.Same(opened, str.VOWMgr);
                HardwareBO openedHw = opened.FindDefaultHardware();
                Assert.Equal(hw.NodeID, openedHw.NodeID);
                Assert.Same(openedHw, str.BatteryBOParent.HardwareBOParent);
                Assert.Same(opened.BatteryExplorer, openedHw.LocationBOParent.CustomerBOParent.BatteryExplorerBOParent);
                Assert.All(openedHw.Cells, c => Assert.Same(openedHw, c.HardwareBOParent));
                Assert.Equal(new ushort[] { 4, 5 }, opened.FindCellsByBAM(1, 2, 12).Select(c => c.Data.CellNumber));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MessageIsDispatchedToItsHandlerAndAnsweredInTheCallersResponse()
        {
            CMessageDispatcher<string> dispatcher = new CMessageDispatcher<string>();
            List<string> calls = new List<string>();
            dispatcher.Register("SETUP_BATTERY_WRITE",
                (client, ctx) =>
                {
                    BLayer.HW.HardwareSetup.Battery_WriteReq req = ctx.GetRequestCtx<BLayer.HW.HardwareSetup.Battery_WriteReq>();
                    CAbsHWResponse rsp = ctx.GetResponseCtx<CAbsHWResponse>();
                    rsp.ReturnCodeDescription = client + " wrote " + req.batteryName;
                    rsp.ReturnCode = CAbsHWResponse.RETURN_CODE_OK;
                    return req.BatteryID != Constants.Undefined;
                },
                (client, ctx) => calls.Add("after"));

            BLayer.HW.HardwareSetup.Battery_WriteReq request = new BLayer.HW.HardwareSetup.Battery_WriteReq() { BatteryID = 1, batteryName = "B1" };
            CAbsHWResponse response = new CAbsHWResponse() { ReturnCode = 9 };
            Assert.Equal(Enum_MessageResultCode.enResponseSuccess,
                dispatcher.ProcessMessage("client", new CHWMessage("SETUP_BATTERY_WRITE", request, response)));
            Assert.Equal("client wrote B1", response.ReturnCodeDescription);
            Assert.Equal(0, response.ReturnCode);
            Assert.Equal(new[] { "after" }, calls);

            // A failed handler skips the after-handler; an unknown ID finds no handler.
            Assert.Equal(Enum_MessageResultCode.enResponseError,
                dispatcher.ProcessMessage("client", new CHWMessage("SETUP_BATTERY_WRITE", new BLayer.HW.HardwareSetup.Battery_WriteReq(), response)));
            Assert.Equal(Enum_MessageResultCode.enNoHandler,
                dispatcher.ProcessMessage("client", new CHWMessage("SETUP_STRING_WRITE", request, response)));
            Assert.Equal(new[] { "after" }, calls);
        }

        [Fact]
        public void RecentConfigFileListIsReadAndGivesTheNewestFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                ConfigFileList written = new ConfigFileList();
                written.List.Add("old", new ConfigFileList_Data() { _MenuName = "old", _path = "old.mcfg", _timestamp = new DateTime(2020, 1, 1) });
                written.List.Add("new", new ConfigFileList_Data() { _MenuName = "new", _path = "new.mcfg", _timestamp = new DateTime(2021, 1, 1) });
                using (FileStream fs = File.Create(Path.Combine(dir, "CFGFileList")))
                    new System.Xml.Serialization.XmlSerializer(typeof(ConfigFileList)).Serialize(fs, written);

                ConfigFile_IO io = new ConfigFile_IO();
                io.IniFileFilePath = dir;
                io.LoadCfgFileList();
                Assert.True(io.CfgFileListExists);
                Assert.Equal(2, io.CfgFileList.List.Count);
                Assert.Equal("new.mcfg", io.GetMostRecentFile());

                // The newest saved files are found wherever the folder lists them, newest first.
                for (int i = 0; i < 12; i++)
                {
                    string file = Path.Combine(dir, "site" + i + ".mcfg");
                    File.WriteAllText(file, "");
                    File.SetCreationTime(file, new DateTime(2020, 1, 1).AddDays(i));
                    File.SetLastWriteTime(file, new DateTime(2020, 1, 1).AddDays(i));
                }
                Assert.Equal(new[] { 11, 10, 9, 8, 7 }.Select(i => Path.Combine(dir, "site" + i + ".mcfg")), io.FindCfgFiles(10, dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PreferencesAreSavedAndLoaded()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string oldDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                UserPreferences prefs = UserPreferences.Instance;
                prefs.LoadPreferences();
                Assert.True(File.Exists(Path.Combine(dir, "UserPrefences.xml")));
                prefs.UserPreference.TemperatureSelection = EnumUserPreferencesTemperature.Celcius;
                prefs.UserPreference.SetLastIpConnection(new DiscoveryInfo() { IpString = "127.0.0.2", MacAddress = 8, NetworkNumber = 1001 });
                prefs.SavePreferences(false);

                prefs.UserPreference = new PreferencesData();
                prefs.LoadPreferences();
                Assert.Equal(EnumUserPreferencesTemperature.Celcius, prefs.UserPreference.TemperatureSelection);
                DiscoveryInfo last = prefs.UserPreference.GetLastIpConnection();
                Assert.Equal("127.0.0.2", last.IpString);
                Assert.Equal(1001, last.NetworkNumber);
                Assert.Null(prefs.UserPreference.FindIpConnection("127.0.0.3"));
                Assert.Equal("µΩ", prefs.GetTempUnitsString(EnumDataViewType.InterCellResistance));
            }
            finally
            {
                Environment.CurrentDirectory = oldDir;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ResistanceTestBookkeepingIsClearedOnlyWhenTheOperatingModeChanges()
        {
            StringData str = new StringData();
            str.BatteryID = 2;
            str.ID = 3;
            StringData.StringOperatingModeType mode = str.StringOperatingMode;
            List<StringData.ResistanceTestStatusChangeArgs> raised = new List<StringData.ResistanceTestStatusChangeArgs>();
            mode.SubscribeToResistanceTestStatusChangeEvent((sender, args) => raised.Add(args));
            mode.IsInResistanceTestStartingMode = true;
            mode.ReadStringReportSuccessCount = 3;

            mode.ValueBitMap = 0;   // the same mode read again
            Assert.True(mode.IsInResistanceTestStartingMode);
            Assert.Equal(3u, mode.ReadStringReportSuccessCount);

            mode.ValueBitMap = 2;   // the test now runs, on battery 2, string 3
            Assert.False(mode.IsInResistanceTestStartingMode);
            Assert.Equal(0u, mode.ReadStringReportSuccessCount);
            Assert.Equal(new[] { "2 3 Start" }, raised.Select(a => a.Battery + " " + a.String + " " + a.TestContact));
        }
    }
}
