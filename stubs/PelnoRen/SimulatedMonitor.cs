// Stand-in for the monitor (a device): one or more battery monitors simulated in-process behind
// vClient. Each keeps a word store per report instance, loaded at start from the site data file,
// measures, beats its heartbeat, answers the controller's command handshakes and logs history.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace PelnoRen
{
    internal partial class SimulatedMonitor
    {
        const int HeartbeatSeconds = 10;
        static readonly object LoadLock = new object();
        static List<SimulatedMonitor> monitors;
        static Timer ticker;

        public readonly object Sync = new object();
        public string Address;
        public ushort NetworkNumber;
        public byte MacAddress;
        public string Netmask = "";
        public string Gateway = "";

        readonly Dictionary<long, ushort[]> store = new Dictionary<long, ushort[]>();
        readonly Dictionary<InstanceKind, SortedSet<ushort>> instances = new Dictionary<InstanceKind, SortedSet<ushort>>();
        readonly List<vClient> clients = new List<vClient>();
        readonly List<string> log = new List<string>();
        TimeSpan clockOffset = TimeSpan.Zero;

        SimulatedMonitor()
        {
            foreach (InstanceKind k in Enum.GetValues(typeof(InstanceKind)))
                instances[k] = new SortedSet<ushort>();
        }

        /// <summary>The monitors of the site file, loaded on first use; the heartbeat starts then.</summary>
        public static List<SimulatedMonitor> All
        {
            get
            {
                lock (LoadLock)
                {
                    if (monitors == null)
                    {
                        string path = ConfigurationManager.AppSettings["SimulatedSiteFile"] ?? "SimulatedSite.txt";
                        if (!Path.IsPathRooted(path))
                            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                        string addresses = ConfigurationManager.AppSettings["SimulatedMonitorAddress"] ?? "127.0.0.2";
                        monitors = Load(File.ReadAllLines(path), addresses.Split(',').Select(a => a.Trim()).ToArray());
                        ticker = new Timer(Tick, null, HeartbeatSeconds * 1000, HeartbeatSeconds * 1000);
                    }
                    return monitors;
                }
            }
        }

        public DateTime Now { get { return DateTime.UtcNow + clockOffset; } }

        public void Log(string text)
        {
            lock (log)
                log.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}", Now, text));
        }

        /// <summary>A client connects (open) or disconnects; connected clients get the changes of value.</summary>
        public void Session(vClient client, bool open)
        {
            lock (Sync)
            {
                clients.Remove(client);
                if (open)
                    clients.Add(client);
            }
            Log(open ? "session opened" : "session closed");
        }

        #region Word store
        static long Key(ushort report, ushort mmx)
        {
            return ((long)report << 16) | mmx;
        }

        public bool Exists(ReportDef r, ushort mmx)
        {
            return r.Kind == InstanceKind.Single || instances[r.Kind].Contains(mmx);
        }

        public IEnumerable<ushort> Instances(InstanceKind kind)
        {
            return instances[kind].ToList();
        }

        ushort[] Words(ReportDef r, ushort mmx)
        {
            ushort[] w;
            if (!store.TryGetValue(Key(r.Id, mmx), out w))
            {
                w = new ushort[r.Length];
                w[0] = mmx;
                store[Key(r.Id, mmx)] = w;
            }
            return w;
        }

        /// <summary>Reads words of an instance; words past the report's end read as zero.</summary>
        public V_ErrorCodes Read(ushort report, int offset, ushort mmx, ushort[] dest, int count)
        {
            ReportDef r;
            if (!FieldDictionary.Reports.TryGetValue(report, out r))
                return V_ErrorCodes.INVALID_PARAMETER;
            if (!Exists(r, mmx))
                return V_ErrorCodes.V_UNASSIGNED;
            if (r.Group == "Linker")
                SetField("Linker.val_sys_tm_dateTime", 0, UnixWords(Now), false, false);
            ushort[] w = Words(r, mmx);
            for (int i = 0; i < count && i < dest.Length; i++)
                dest[i] = offset + i < w.Length ? w[offset + i] : (ushort)0;
            return V_ErrorCodes.V_OK;
        }

        /// <summary>Writes words from the program, then lets the monitor act on what was written.</summary>
        public V_ErrorCodes Write(ushort report, int offset, ushort mmx, ushort[] data, int count)
        {
            ReportDef r;
            if (!FieldDictionary.Reports.TryGetValue(report, out r) || offset + count > r.Length || count > data.Length)
                return V_ErrorCodes.W_INVALID_WRITE;
            if (!Exists(r, mmx))
                return V_ErrorCodes.V_UNASSIGNED;
            for (int i = 0; i < count; i++)
                SetWord(r, mmx, offset + i, data[i], false);
            foreach (FieldDef f in r.Fields.Where(f => f.Offset < offset + count && f.Offset + f.Width > offset).ToList())
                OnWritten(f, mmx);
            if (offset <= r.Fields[0].Offset && r.Group.EndsWith("FileTransfer"))
                OnFilterWritten(r);
            Derive();
            return V_ErrorCodes.V_OK;
        }

        /// <summary>Stores one word; a change, or a forced notice, goes to every connected client.</summary>
        void SetWord(ReportDef r, ushort mmx, int word, ushort value, bool force)
        {
            ushort[] w = Words(r, mmx);
            if (w[word] == value && !force)
                return;
            w[word] = value;
            foreach (vClient c in clients)
                c.OfferCov(r, mmx, word, value, false);
        }

        void SetField(string name, ushort mmx, ushort[] values, bool force, bool notify = true)
        {
            FieldDef f = FieldDictionary.Field(name);
            ReportDef r = FieldDictionary.Reports[f.Report];
            for (int i = 0; i < f.Width; i++)
            {
                ushort v = i < values.Length ? values[i] : (ushort)0;
                if (notify)
                    SetWord(r, mmx, f.Offset + i, v, force);
                else
                    Words(r, mmx)[f.Offset + i] = v;
            }
        }

        void SetField(string name, ushort mmx, ushort value, bool force = false)
        {
            SetField(name, mmx, new[] { value }, force);
        }

        ushort Get(string name, ushort mmx)
        {
            FieldDef f = FieldDictionary.Field(name);
            return Words(FieldDictionary.Reports[f.Report], mmx)[f.Offset];
        }

        /// <summary>Removes an instance and clears its words in every report of its kind.</summary>
        void Remove(InstanceKind kind, ushort mmx)
        {
            instances[kind].Remove(mmx);
            foreach (ReportDef r in FieldDictionary.Reports.Values.Where(r => r.Kind == kind))
                store.Remove(Key(r.Id, mmx));
        }

        public static ushort[] UnixWords(DateTime utc)
        {
            uint t = (uint)(utc - new DateTime(1970, 1, 1)).TotalSeconds;
            return new[] { (ushort)t, (ushort)(t >> 16) };
        }

        public static DateTime FromUnix(ushort low, ushort high)
        {
            return new DateTime(1970, 1, 1).AddSeconds(((uint)high << 16) | low);
        }
        #endregion

        #region Site data file
        /// <summary>
        /// Reads the site file: "[Monitor]" starts a monitor, "Key = value" lines give its network
        /// number, MAC, netmask and gateway, its logged events and discharges, and the words of its
        /// reports as "Group[mmx or a-b].field = value[; value...]".
        /// </summary>
        static List<SimulatedMonitor> Load(string[] lines, string[] addresses)
        {
            List<SimulatedMonitor> list = new List<SimulatedMonitor>();
            SimulatedMonitor m = null;
            Regex fieldLine = new Regex(@"^(\w+)\[(\d+)(?:-(\d+))?\]\.(\w+)$");
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.Equals("[Monitor]", StringComparison.OrdinalIgnoreCase))
                {
                    m = new SimulatedMonitor();
                    m.Address = list.Count < addresses.Length ? addresses[list.Count] : NextAddress(list[list.Count - 1].Address);
                    list.Add(m);
                    continue;
                }
                int eq = line.IndexOf('=');
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                Match fm = fieldLine.Match(key);
                if (fm.Success)
                {
                    FieldDef f = FieldDictionary.Field(fm.Groups[1].Value + "." + fm.Groups[4].Value);
                    ReportDef r = FieldDictionary.Reports[f.Report];
                    ushort first = ushort.Parse(fm.Groups[2].Value);
                    ushort last = fm.Groups[3].Success ? ushort.Parse(fm.Groups[3].Value) : first;
                    string[] values = value.Split(';');
                    for (ushort mmx = first; mmx <= last; mmx++)
                    {
                        if (r.Kind != InstanceKind.Single)
                            m.instances[r.Kind].Add(mmx);
                        string v = values.Length > 1 ? values[mmx - first].Trim() : value;
                        m.SetField(f.FullName, mmx, Parse(f, v), false, false);
                    }
                }
                else if (key == "NetworkNumber")
                    m.NetworkNumber = ushort.Parse(value);
                else if (key == "MacAddress")
                    m.MacAddress = byte.Parse(value);
                else if (key == "Netmask")
                    m.Netmask = value;
                else if (key == "Gateway")
                    m.Gateway = value;
                else if (key == "Event" || key == "Discharge")
                {
                    // The time becomes absolute on loading, so a relative time counts from the start.
                    string[] entry = value.Split(';').Select(s => s.Trim()).ToArray();
                    int time = key == "Event" ? 0 : 3;
                    entry[time] = ParseDate(entry[time]).ToString("yyyy-MM-dd HH:mm");
                    (key == "Event" ? m.events : m.discharges).Add(entry);
                }
            }
            foreach (SimulatedMonitor each in list)
            {
                each.TakeBaseReadings();
                each.Derive();
                each.Log("monitor started");
            }
            return list;
        }

        static string NextAddress(string address)
        {
            string[] p = address.Split('.');
            p[3] = (int.Parse(p[3]) + 1).ToString();
            return string.Join(".", p);
        }

        /// <summary>
        /// A value in the site file: text for str_ fields, a date (UTC) for Unix-time fields, a
        /// number with a decimal point in units of the field's resolution, else a raw number;
        /// several numbers apart by spaces fill the field's words one each.
        /// </summary>
        static ushort[] Parse(FieldDef f, string v)
        {
            if (f.IsText)
                return v.Take(f.Width - 1).Select(c => (ushort)c).ToArray();
            if (Regex.IsMatch(v, @"^(\d{4}-\d\d-\d\d|-\d+d)"))
                return UnixWords(ParseDate(v));
            string[] tokens = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 1)
                return tokens.Select(x => Parse(f, x)[0]).ToArray();
            long n = v.Contains(".") ? (long)Math.Round(double.Parse(v, CultureInfo.InvariantCulture) * Math.Pow(10, f.Resolution)) : Number(v);
            return new[] { (ushort)n, (ushort)(n >> 16) };
        }

        /// <summary>A UTC date "yyyy-MM-dd[ HH:mm]", or "-Nd[ HH:mm]": N days before today.</summary>
        static DateTime ParseDate(string v)
        {
            Match days = Regex.Match(v, @"^-(\d+)d(?: (\d\d?:\d\d))?$");
            if (days.Success)
                return DateTime.UtcNow.Date.AddDays(-int.Parse(days.Groups[1].Value)).Add(days.Groups[2].Success ? TimeSpan.Parse(days.Groups[2].Value) : TimeSpan.Zero);
            return DateTime.ParseExact(v, new[] { "yyyy-MM-dd", "yyyy-MM-dd HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        static long Number(string v)
        {
            return v.StartsWith("0x") ? Convert.ToInt64(v.Substring(2), 16) : long.Parse(v);
        }
        #endregion

        #region What the monitor keeps up to date by itself
        /// <summary>
        /// The discovery reports mirror the configuration; the battery count and each battery's
        /// string count follow what is provisioned.
        /// </summary>
        void Derive()
        {
            SetField("DiscoveryInformation.str_dis_customerName", 0, Text("Customer.str_sys_cstName", 0), false);
            foreach (ushort b in Instances(InstanceKind.Battery))
            {
                ushort id = Get("Battery.val_bat_batteryID", b);
                SetField("BatteryDiscovery.val_dbat_batteryId", b, id);
                SetField("BatteryDiscovery.str_dbat_batteryName", b, Text("ConfigurationOfBattery.str_bat_batteryName", b), false);
                SetField("ConfigurationOfBattery.val_bat_numberOfParalellStrings", b, (ushort)StringsOf(id).Count());
            }
            foreach (ushort s in Instances(InstanceKind.String))
            {
                SetField("BatteryStringDiscovery.val_dbs_batteryId", s, Get("String.val_bstg_batteryID", s));
                SetField("BatteryStringDiscovery.val_dbs_stringId", s, Get("String.val_bstg_stringID", s));
                SetField("BatteryStringDiscovery.str_dbs_stringName", s, Text("ConfigurationOfString.str_bstg_stringName", s), false);
            }
            SetField("BatteryMonitoringAndControl.val_bmc_numberOfBatteries", 0, (ushort)instances[InstanceKind.Battery].Count);
        }

        /// <summary>The characters of a text field, up to its terminating zero.</summary>
        ushort[] Text(string name, ushort mmx)
        {
            FieldDef f = FieldDictionary.Field(name);
            return Words(FieldDictionary.Reports[f.Report], mmx).Skip(f.Offset).Take(f.Width).TakeWhile(c => c != 0).ToArray();
        }

        IEnumerable<ushort> StringsOf(ushort batteryId)
        {
            return Instances(InstanceKind.String).Where(s => Get("String.val_bstg_batteryID", s) == batteryId);
        }

        IEnumerable<ushort> CellsOf(ushort stringMmx)
        {
            ushort b = Get("String.val_bstg_batteryID", stringMmx), s = Get("String.val_bstg_stringID", stringMmx);
            return Instances(InstanceKind.Cell).Where(c => Get("Cell.val_cell_batteryID", c) == b && Get("Cell.val_cell_stringID", c) == s);
        }

        /// <summary>Every few seconds each monitor beats its heartbeat and measures its cells.</summary>
        static void Tick(object state)
        {
            foreach (SimulatedMonitor m in monitors)
                lock (m.Sync)
                {
                    FieldDef hb = FieldDictionary.Field("Linker.val_lnk_heartbeat");
                    ReportDef r = FieldDictionary.Reports[hb.Report];
                    ushort beat = (ushort)(m.Words(r, 0)[hb.Offset] + 1);
                    m.Words(r, 0)[hb.Offset] = beat;
                    foreach (vClient c in m.clients)
                        c.OfferCov(r, 0, hb.Offset, beat, true);
                    m.Measure(m.Now);
                }
        }

        /// <summary>Cell voltages and temperatures move about their readings; a string's overall voltage is the sum of its cells.</summary>
        void Measure(DateTime t)
        {
            foreach (ushort c in Instances(InstanceKind.Cell))
            {
                SetField("Cell.val_cell_ep_cellVoltage", c, CellVoltage(c, t));
                SetField("Cell.val_cell_tmp_cellTemperature", c, CellTemperature(c, t));
            }
            foreach (ushort s in Instances(InstanceKind.String))
            {
                List<ushort> cells = CellsOf(s).ToList();
                if (cells.Count > 0)
                    SetField("String.val_bstg_ep_overallVoltage", s, (ushort)Math.Round(cells.Sum(c => (double)CellVoltage(c, t)) / 100));
            }
        }
        #endregion

        #region Handshakes: what the monitor does when a command word is written
        void OnWritten(FieldDef f, ushort mmx)
        {
            ushort[] w = Words(FieldDictionary.Reports[f.Report], mmx);
            ushort v = w[f.Offset];
            if (f.Group == "Cell" && Regex.IsMatch(f.Name, "^val_.*(cellVoltage|cellTemperature|Resistance)$"))
                Rebase(f.Name, mmx, v);
            else if (f.FullName == "LinkerSetup.val_lnk_tm_setDateTime")
            {
                clockOffset = FromUnix(w[f.Offset], w[f.Offset + 1]) - DateTime.UtcNow;
                SetField("Linker.val_sys_tm_dateTime", 0, UnixWords(Now), true);
                Log("clock set");
            }
            // A string's resistance test control is also written 0, to stop a running test.
            if (v == 0 && f.FullName != "String.st_bstg_resistanceTestControl")
                return;
            // A command word goes back to 0 once the monitor has carried the command out.
            switch (f.FullName)
            {
                case "DiscoverDevices.st_dsc_discover":
                    DiscoverDevices(v);
                    break;
                case "DeviceStatusAndControl.st_dsc_provision":
                    AssignString(v);
                    break;
                case "DeviceStatusAndControl.st_dsc_manage":
                    ManageDevice(Get("DeviceStatusAndControl.val_dsc_NODE_ID", 0), v);
                    break;
                case "ProvisioningOfMonitorAndControl.val_bmc_addBattery":
                    SetField(f.FullName, 0, AddBattery(), true);
                    break;
                case "ProvisioningOfMonitorAndControl.val_bmc_removeBattery":
                    RemoveBattery(v);
                    break;
                case "ProvisioningOfBattery.val_bat_addString":
                    SetField(f.FullName, mmx, AddString(mmx), true);
                    break;
                case "ProvisioningOfBattery.val_bat_removeString":
                    RemoveString(mmx, v);
                    break;
                case "Customer_001.val_cus_deleteCustomer":
                case "Location_003.val_loc_deleteLocation":
                    if (v == 0xDEDE)
                        Erase(f.Group.Substring(0, f.Group.IndexOf('_')));
                    break;
                case "String.st_bstg_resistanceTestControl":
                    // While a test runs, bit 0x0002 (resistance test running) of the string's operating mode is set.
                    SetTestRunning(mmx, v == 1);
                    // A string's test takes minutes (here two); one stopped before then gives no result.
                    if (v == 1)
                        Later(() => { if (Get(f.FullName, mmx) == 1) ResistanceTest(mmx); }, 120000);
                    break;
                case "BAM.st_bam_resistanceTestCtrl":
                    Later(() => { SetField("BAM.st_bam_resistanceTestResult", mmx, 1, true); SetField(f.FullName, mmx, 0); });
                    break;
                case "LinkerDiagnostics.st_dgn_testType":
                    // Test status: 2 in progress, then 0 passed.
                    SetField("LinkerDiagnostics.st_dgn_testStatus", 0, 2, true);
                    Later(() => SetField("LinkerDiagnostics.st_dgn_testStatus", 0, 0, true));
                    break;
                case "String.st_bstg_historySnapshot":
                    snapshots.Add(Tuple.Create(mmx, Now));
                    SetField(f.FullName, mmx, 0);
                    break;
                case "String.st_bstg_resetAckAlarmsOnString":
                    AcknowledgeAlarms(mmx);
                    break;
                case "ProvisioningOfInterTier.val_bstg_assignInterTier":
                case "ProvisioningOfInterTier.val_bstg_deAssignInterTier":
                    AssignInterTier(mmx, v, f.Name == "val_bstg_assignInterTier");
                    SetField(f.FullName, mmx, 0);
                    break;
            }
        }

        /// <summary>The device finishes a command a little later, on its own thread.</summary>
        void Later(Action action, int milliseconds = 2000)
        {
            Task.Delay(milliseconds).ContinueWith(t => { lock (Sync) { action(); Derive(); } });
        }

        /// <summary>
        /// Discover devices: the response goes to active (1), the command runs, the response goes
        /// to complete (0); each step is posted as a change of value. Command 1 clears the string
        /// assignments; 2 and 3 (re)build the network, which holds the site file's SAMs and BAMs.
        /// </summary>
        void DiscoverDevices(ushort command)
        {
            SetField("DiscoverDevices.st_dsc_discoverResponse", 0, 1, true);
            if (command == 1)
                foreach (ushort node in Instances(InstanceKind.Sam).Select(s => Get("SAM.val_sam_SAM_NODE_ID", s)).ToList())
                    Assign(node, 0, 0);
            Log(string.Format("discover devices {0}: {1} SAM, {2} BAM", command, instances[InstanceKind.Sam].Count, instances[InstanceKind.Bam].Count));
            SetField("DiscoverDevices.st_dsc_discover", 0, 0);
            SetField("DiscoverDevices.st_dsc_discoverResponse", 0, 0, true);
        }

        /// <summary>
        /// String assignment: battery ID, string ID, SAM node ID and command (1 assign, 2 remove)
        /// were written together; the SAM and the BAMs behind it take or drop the string.
        /// </summary>
        void AssignString(ushort command)
        {
            ushort node = Get("DeviceStatusAndControl.val_dsc_provisionSAM_NODE_ID", 0);
            if (command == 2)
                Assign(node, 0, 0);
            else
                Assign(node, Get("DeviceStatusAndControl.val_dsc_batteryID", 0), Get("DeviceStatusAndControl.val_dsc_stringID", 0));
            Log(string.Format("string assignment {0}: SAM node {1}", command, node));
            SetField("DeviceStatusAndControl.st_dsc_provision", 0, 0);
        }

        void Assign(ushort samNode, ushort battery, ushort str)
        {
            foreach (ushort s in Instances(InstanceKind.Sam).Where(s => Get("SAM.val_sam_SAM_NODE_ID", s) == samNode))
            {
                SetField("SAMProvisioning.val_sam_assignedBatteryID", s, battery);
                SetField("SAMProvisioning.val_sam_assignedStringID", s, str);
            }
            foreach (ushort b in Instances(InstanceKind.Bam).Where(b => Get("BAM.val_bam_SAM_NODE_ID", b) == samNode))
            {
                SetField("BAMProvisioning.val_bam_assignedBatteryID", b, battery);
                SetField("BAMProvisioning.val_bam_assignedStringID", b, str);
            }
        }

        /// <summary>Intertier provisioning: the string's cell with that number takes the next free intertier ID, or gives its ID up.</summary>
        void AssignInterTier(ushort stringMmx, ushort cellNumber, bool assign)
        {
            ushort id = assign ? (ushort)(Instances(InstanceKind.Cell).Select(c => (int)Get("Cell.val_cell_InterTierID", c)).DefaultIfEmpty(0).Max() + 1) : (ushort)0;
            foreach (ushort c in CellsOf(stringMmx).Where(c => Get("Cell.val_cell_number", c) == cellNumber).ToList())
                SetField("Cell.val_cell_InterTierID", c, id);
            Log(string.Format("intertier {0} on cell {1} of string {2}", id, cellNumber, stringMmx));
        }

        /// <summary>Manage devices: command 1 removes the SAM or BAM with that node ID from the network.</summary>
        void ManageDevice(ushort node, ushort command)
        {
            if (command == 1)
            {
                foreach (ushort s in Instances(InstanceKind.Sam).Where(s => Get("SAM.val_sam_SAM_NODE_ID", s) == node))
                    Remove(InstanceKind.Sam, s);
                foreach (ushort b in Instances(InstanceKind.Bam).Where(b => Get("BAM.val_bam_BAM_NODE_ID", b) == node))
                    Remove(InstanceKind.Bam, b);
            }
            Log(string.Format("manage device {0}: {1}", node, command));
            SetField("DeviceStatusAndControl.st_dsc_manage", 0, 0);
        }

        /// <summary>A new battery takes the first free MMX and the next battery ID; the reply is its MMX.</summary>
        ushort AddBattery()
        {
            ushort mmx = FirstFree(InstanceKind.Battery);
            ushort id = (ushort)(Instances(InstanceKind.Battery).Select(b => (int)Get("Battery.val_bat_batteryID", b)).DefaultIfEmpty(0).Max() + 1);
            instances[InstanceKind.Battery].Add(mmx);
            SetField("Battery.val_bat_batteryID", mmx, id);
            Log(string.Format("battery {0} added at {1}", id, mmx));
            return mmx;
        }

        void RemoveBattery(ushort batteryId)
        {
            foreach (ushort b in Instances(InstanceKind.Battery).Where(b => Get("Battery.val_bat_batteryID", b) == batteryId))
            {
                foreach (ushort s in StringsOf(batteryId).ToList())
                    RemoveString(b, Get("String.val_bstg_stringID", s));
                Remove(InstanceKind.Battery, b);
            }
            Log(string.Format("battery {0} removed", batteryId));
            SetField("ProvisioningOfMonitorAndControl.val_bmc_removeBattery", 0, 0);
        }

        /// <summary>A new string of a battery takes the first free MMX and the battery's next string ID; the reply is its MMX.</summary>
        ushort AddString(ushort batteryMmx)
        {
            ushort battery = Get("Battery.val_bat_batteryID", batteryMmx);
            ushort mmx = FirstFree(InstanceKind.String);
            ushort id = (ushort)(StringsOf(battery).Select(s => (int)Get("String.val_bstg_stringID", s)).DefaultIfEmpty(0).Max() + 1);
            instances[InstanceKind.String].Add(mmx);
            SetField("String.val_bstg_batteryID", mmx, battery);
            SetField("String.val_bstg_stringID", mmx, id);
            SetField("String.val_bstg_stringIndex", mmx, mmx);
            Log(string.Format("string {0} of battery {1} added at {2}", id, battery, mmx));
            return mmx;
        }

        /// <summary>Removes the battery's string with that ID, and its cells.</summary>
        void RemoveString(ushort batteryMmx, ushort stringId)
        {
            ushort battery = Get("Battery.val_bat_batteryID", batteryMmx);
            foreach (ushort s in StringsOf(battery).Where(s => Get("String.val_bstg_stringID", s) == stringId).ToList())
            {
                foreach (ushort c in CellsOf(s).ToList())
                    Remove(InstanceKind.Cell, c);
                Remove(InstanceKind.String, s);
            }
            Log(string.Format("string {0} of battery {1} removed", stringId, battery));
            SetField("ProvisioningOfBattery.val_bat_removeString", batteryMmx, 0);
        }

        ushort FirstFree(InstanceKind kind)
        {
            ushort mmx = 0;
            while (instances[kind].Contains(mmx))
                mmx++;
            return mmx;
        }

        /// <summary>Deleting the customer (or location) erases all its words and raises its deleted event.</summary>
        void Erase(string group)
        {
            foreach (ReportDef r in FieldDictionary.Reports.Values.Where(r => r.Group == group || r.Group.StartsWith(group + "_")))
                for (int i = 1; i < r.Length; i++)
                    SetWord(r, 0, i, 0, false);
            SetField(group == "Customer" ? "Customer_001.evt_cus_customerDeleted" : "Location_003.evt_loc_locationDeleted", 0, 1);
            Log(group + " deleted");
        }

        /// <summary>Sets the acknowledged bit of every set alarm of the string and of its cells.</summary>
        void AcknowledgeAlarms(ushort stringMmx)
        {
            foreach (FieldDef f in FieldDictionary.Reports[FieldDictionary.Field("String.val_bstg_stringID").Report].Fields.Where(f => f.Name.StartsWith("evt_")))
                Acknowledge(f, stringMmx);
            foreach (ushort c in CellsOf(stringMmx).ToList())
                foreach (FieldDef f in FieldDictionary.Reports[FieldDictionary.Field("Cell.val_cell_stringID").Report].Fields.Where(f => f.Name.StartsWith("evt_")))
                    Acknowledge(f, c);
            SetField("String.st_bstg_resetAckAlarmsOnString", stringMmx, 0);
        }

        void Acknowledge(FieldDef f, ushort mmx)
        {
            ushort v = Get(f.FullName, mmx);
            if ((v & 1) != 0)
                SetField(f.FullName, mmx, (ushort)(v | 4));
        }

        /// <summary>A resistance test measures the string's cells, logs the result and stops (control back to 0).</summary>
        void ResistanceTest(ushort stringMmx)
        {
            DateTime t = Now;
            foreach (ushort c in CellsOf(stringMmx).ToList())
            {
                SetField("Cell.val_cell_internalResistance", c, Resistance(c, "internal", t));
                SetField("Cell.val_cell_interCellResistance", c, Resistance(c, "intercell", t));
            }
            resistanceTests.Add(Tuple.Create(stringMmx, t));
            Log(string.Format("resistance test of string {0} done", stringMmx));
            SetField("String.st_bstg_resistanceTestControl", stringMmx, 0);
            SetTestRunning(stringMmx, false);
        }

        void SetTestRunning(ushort stringMmx, bool running)
        {
            ushort mode = Get("StateOfString.st_bstg_operatingMode", stringMmx);
            SetField("StateOfString.st_bstg_operatingMode", stringMmx, (ushort)(running ? mode | 2 : mode & ~2), true);
        }
        #endregion
    }
}
