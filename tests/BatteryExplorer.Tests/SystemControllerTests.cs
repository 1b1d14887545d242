using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BLayer.HW;
using BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;
using BLayer.VOW.Entities;
using DataLayer;
using SystemController;
using Xunit;

namespace BatteryExplorer.Tests
{
    // The controller as the program runs it: Init and StartSysContoller, then commands on
    // fifoVelocityCmd and replies on fifoVelocityStatus, against the simulated monitor of
    // stubs/PelnoRen (the first monitor of its site file, at 127.0.0.2).
    [Collection("Database")]
    public class SystemControllerTests
    {
        static readonly SystemControllerClass Controller = Start();

        static SystemControllerClass Start()
        {
            CDB.Instance.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BDSUReport.mdb");
            SystemControllerClass c = SystemControllerClass.Instance;
            c.Init();
            c.StartSysContoller();
            return c;
        }

        /// <summary>Posts a command and returns the first reply whose message is one of the given ones.</summary>
        static msgStatusDataClass Send(msgStatusDataClass cmd, params string[] replies)
        {
            Controller.fifoVelocityStatus.ClearFifoData();
            Controller.fifoVelocityCmd.AddToTail(cmd);
            return WaitFor(60, replies);
        }

        static msgStatusDataClass WaitFor(int seconds, params string[] replies)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                object o = null;
                if (Controller.fifoVelocityStatus.GetDataFromHead(ref o) && o is msgStatusDataClass m && Array.IndexOf(replies, m.Message) >= 0)
                    return m;
                Thread.Sleep(20);
            }
            throw new TimeoutException("no " + string.Join("/", replies));
        }

        static bool WaitUntil(int seconds, Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && !condition())
                Thread.Sleep(50);
            return condition();
        }

        static HardwareBO Monitor()
        {
            HardwareBO hw = new HardwareBO();
            hw.Data.NetworkAddress = "127.0.0.2";
            hw.Data.NetworkNumber = 2;
            hw.Data.MacAddress = 17;
            hw.Data.ConnectionType = ConnectionTypeEnum.Network;
            return hw;
        }

        /// <summary>Connects to the simulated monitor and reads its configuration into the model.</summary>
        static void ConnectAndLoad()
        {
            if (Controller.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected)
                Assert.Equal("SUCCESS", Send(new msgStatusDataClass(Monitor(), "ConnectToDefaultConnection"), "SUCCESS", "FAILED", "END_RETRYS", "TERMINATE").Message);
            if (Controller.VOW.FindDefaultHardware() == null)
                Assert.Equal("SUCCESS", Send(new msgStatusDataClass("RELOAD_VOW"), "SUCCESS", "FAILED").Message);
        }

        static msgStatusDataClass HardwareStartup(string id, CAbsHWRequest req, CAbsHWResponse rsp)
        {
            return Send(new msgStatusDataClass(new CHWMessage(id, req, rsp), "HARDWARE_STARTUP"), "SUCCESS", "FAILED");
        }

        [Fact]
        public void Discovery_ListsTheSimulatedMonitorThenDone()
        {
            Controller.fifoVelocityStatus.ClearFifoData();
            Controller.fifoVelocityCmd.AddToTail(new msgStatusDataClass(new DiscoveryInfo { NetworkNumber = 2 }, "DiscoverHardwareByEthernet"));
            msgStatusDataClass found = WaitFor(30, "IPADDRESS");
            DiscoveryInfo node = (DiscoveryInfo)found.Payload;
            Assert.Equal("127.0.0.2", node.IpString);
            Assert.Equal(17, node.MacAddress);
            WaitFor(30, "DONE");
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            ConnectAndLoad();
            Assert.True(Controller.vDefaultClientInstance.bClientConnected);

            Assert.Equal("SUCCESS", Send(new msgStatusDataClass("DISCONNECT_HARDWARE"), "SUCCESS", "FAILED").Message);
            Assert.False(Controller.vDefaultClientInstance.bClientConnected);
            Assert.Null(Controller.VOW.FindDefaultHardware());

            HardwareBO elsewhere = Monitor();
            elsewhere.Data.MacAddress = 99;
            Assert.Equal("TERMINATE", Send(new msgStatusDataClass(elsewhere, "ConnectToDefaultConnection"), "SUCCESS", "TERMINATE", "END_RETRYS").Message);
        }

        [Fact]
        public void ReadingTheConfiguration_BuildsTheSiteModel()
        {
            ConnectAndLoad();
            Assert.Equal("SUCCESS", Send(new msgStatusDataClass("RELOAD_VOW"), "SUCCESS", "FAILED").Message);

            Assert.Equal("Northfield Water", Controller.VOW.FindCustomer().Data.Name);
            Assert.NotNull(Controller.VOW.FindLocation());
            HardwareBO hw = Controller.VOW.FindDefaultHardware();
            Assert.Equal("LK1403-0057", hw.Data.SerialNumber);
            Assert.Equal("555-0143", hw.Data.PhoneDialIn);

            BatteryBO battery = Controller.VOW.FindBatteryByID(1);
            Assert.Equal("UPS Battery A", battery.Data.Name);
            List<StringBO> strings = Controller.VOW.FindStrings(1);
            Assert.Equal(2, strings.Count);
            StringBO a2 = Controller.VOW.FindBatteryString(1, 2);
            Assert.Equal("String A2", a2.Data.Name);
            Assert.Equal(14.4f, a2.AlarmData.CellVoltageHighGlobalThreshold, 2);
            Assert.Equal(1, a2.Data.FloatCurrentMultiplier);

            List<CellBO> cells = Controller.VOW.FindCells(1, 1);
            Assert.Equal(8, cells.Count);
            Assert.InRange(Controller.VOW.FindCell(7).Data.Voltage, 13.10f, 13.14f);
            Assert.Equal(2, Controller.VOW.FindAllSAMs(false).Count);
            Assert.Equal(4, Controller.VOW.FindAllBAMs(false).Count);
        }

        [Fact]
        public void BatteryEntity_IsReadFromItsOwnFields()
        {
            ConnectAndLoad();
            PelnoRen.vClient client = Controller.vDefaultClientInstance;
            ushort mmx = Controller.VOW.FindBatteryByID(1).Data.MMX;
            PelnoRen.CDataPointInfo remaining = new PelnoRen.CDataPointInfo(), discharging = new PelnoRen.CDataPointInfo();
            client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_Battery__val_bat_tm_remaining, remaining);
            client.getDataPointInfo(NordeTra.Schema.CFDMGUIDs.m_Battery__evt_bat_discharging, discharging);
            Assert.Equal(PelnoRen.V_ErrorCodes.V_OK, client.writeServer(remaining.ReportID, (byte)remaining.FieldOffset, new ushort[] { 90 }, 1, mmx, PelnoRen.EnumSecLevel.USER));
            Assert.Equal(PelnoRen.V_ErrorCodes.V_OK, client.writeServer(discharging.ReportID, (byte)discharging.FieldOffset, new ushort[] { 1 }, 1, mmx, PelnoRen.EnumSecLevel.USER));

            BatteryData data = new BatteryData();
            Assert.Equal(PelnoRen.V_ErrorCodes.V_OK, SystemController.FDM_ReportsClasses.FDM_DataDefintionClass.Battery.Read_BatteryEntity(client, ref data, mmx, true));
            Assert.Equal(90, data.TimerRemaining);
            Assert.Equal(1, data.Event_BatteryDischarging);
        }

        [Fact]
        public void ReadingChangedInTheMonitor_ReachesTheModelAsCov()
        {
            ConnectAndLoad();
            CellBO cell = Controller.VOW.FindCell(1, 2, 3);
            ushort[] raw = { 12100 };
            PelnoRen.CDataPointInfo voltage = SystemController.FDM_ReportsClasses.FDM_DataDefintionClass.CELL.CellVoltage;
            Assert.Equal(PelnoRen.V_ErrorCodes.V_OK, Controller.vDefaultClientInstance.writeServer(voltage.ReportID, (byte)voltage.FieldOffset, raw, 1, cell.Data.MMX, PelnoRen.EnumSecLevel.USER));

            Assert.True(WaitUntil(10, () => Math.Abs(cell.Data.Voltage - 12.1f) < 0.01f), "cell voltage " + cell.Data.Voltage);
        }

        [Fact]
        public void SettingsWrite_IsReadBack()
        {
            ConnectAndLoad();
            LocationBO location = Controller.VOW.FindLocation();
            LocationBO edited = new LocationBO(Controller.VOW, (LocationData)location.Data.Clone());
            edited.Data.Name = "Pump Station 9";
            edited.Data.EMail = "ops@northfield-water.example";
            msgStatusDataClass cmd = new msgStatusDataClass(edited, "UPDATE_HARDWARE", msgStatusDataClass.CommandType.UPDATE);
            cmd.MessageID = "RegionLocation";
            Assert.Equal("UPDATESUCCESS", Send(cmd, "UPDATESUCCESS", "FAILED").Message);

            Assert.Equal("SUCCESS", Send(new msgStatusDataClass("RELOAD_VOW"), "SUCCESS", "FAILED").Message);
            Assert.Equal("Pump Station 9", Controller.VOW.FindLocation().Data.Name);
            Assert.Equal("ops@northfield-water.example", Controller.VOW.FindLocation().Data.EMail);
            Assert.Equal("Northfield Water", Controller.VOW.FindCustomer().Data.Name);
        }

        [Fact]
        public void HardwareStartup_AssignsAStringToASam()
        {
            ConnectAndLoad();
            StringAssignmentReq req = new StringAssignmentReq { BatteryID = 1, StringID = 2, SamNodeID = 101 };
            Assert.Equal("SUCCESS", HardwareStartup("HSWIZ_ASSIGN_STRING", req, new StringAssignmentRsp()).Message);
            Assert.Equal(2, Controller.VOW.FindSAMByNodeID(101).Data.AssignedStringID);
            Assert.Equal(2, Controller.VOW.FindBAMByNodeID(201).Data.AssignedStringID);

            req.StringID = 1;
            Assert.Equal("SUCCESS", HardwareStartup("HSWIZ_ASSIGN_STRING", req, new StringAssignmentRsp()).Message);
            Assert.Equal(1, Controller.VOW.FindSAMByNodeID(101).Data.AssignedStringID);

            Assert.Equal("FAILED", HardwareStartup("HSWIZ_FIND_NEXT_STRING", new FindNextStringReq(), new FindNextStringRsp()).Message);
        }

        [Fact]
        public void HistoryDownload_FillsTheDatabase()
        {
            ConnectAndLoad();
            List<downloadInfoClass> done = new List<downloadInfoClass>();
            Controller.Register_FileDownLoadStatusChanged((s, e) => { lock (done) done.Add(e.DownLoadInfo); });

            FilterBaseClass filter = new FilterBaseClass { BatteryID = 1, StringID = 2 };
            filter.TmEndTime = DateTime.UtcNow;
            filter.TmStartTime = filter.TmEndTime.AddDays(-10);
            Controller.HistoryFiles_Get(EnumFileToDownload.StringHistory, filter);

            Assert.True(WaitUntil(60, () => { lock (done) return done.Count > 0; }), "no download event");
            Assert.Equal(EnumFileDownloadStatus.Downloaded, done[0].FileDownloadStatus);
            Assert.InRange(done[0].NumRecords, 10, 11);

            List<DateTime> dates;
            Assert.Equal(done[0].NumRecords, StringHistoryCellData.GetHistoryRecordDates(1, 2, out dates));
        }

        [Fact]
        public void FileSentToTheLinker_CanBeReadBack()
        {
            ConnectAndLoad();
            string local = Path.GetTempFileName();
            File.WriteAllText(local, "config backup " + Guid.NewGuid());

            FileXferRequest send = new FileXferRequest();
            send.FileXferReqList.Add(new FileData(local, "backup.cfg"));
            Assert.Equal("SUCCESS", HardwareStartup("SEND_FILES", send, new CAbsHWResponse()).Message);

            string back = Path.GetTempFileName();
            FileXferRequest fetch = new FileXferRequest();
            fetch.FileXferReqList.Add(new FileData(back, "backup.cfg"));
            Assert.Equal("SUCCESS", HardwareStartup("FILEXFER_DOWNLOAD", fetch, new FileXferResponse()).Message);
            Assert.Equal(File.ReadAllText(local), File.ReadAllText(back));
        }
    }
}
