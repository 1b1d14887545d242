// Stand-in for the monitor's hardware client library: vClient connects to the monitors simulated
// in-process (SimulatedMonitor), reads and writes their report words, queues their changes of
// value and copies their files. Only the members the controller calls are here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

[assembly: AssemblyTitle("PelnoRen.Client")]
[assembly: AssemblyVersion("1.0.0.0")]

namespace PelnoRen
{
    public class vClient
    {
        /// <summary>Largest MMX of a bulk cache refresh.</summary>
        public static ushort constCachUpdateMMX_Max = 255;

        readonly ConcurrentQueue<ReportFifoData> fifo = new ConcurrentQueue<ReportFifoData>();
        readonly HashSet<long> covFields = new HashSet<long>();
        readonly object logLock = new object();
        SimulatedMonitor monitor;
        Func<V_ErrorCodes> lastConnect;
        bool covForAll;
        Queue<SimulatedMonitor> discovered = new Queue<SimulatedMonitor>();
        uint bytesRead;

        public vClient(bool verboseLogging)
        {
            EnableLogging = verboseLogging;
        }

        public bool EnableLogging { get; set; }
        public bool EnableDataLogging { get; set; }
        public bool EnableCovDataLogging { get; set; }
        public bool EnableReadCacheLogging { get; set; }

        #region Connection and discovery
        public bool bClientConnected { get { return monitor != null; } }

        public vDataIP4 ConnectionIpAddress { get { return Ip(monitor == null ? null : monitor.Address); } }
        public vDataIP4 ConnectionNetmask { get { return Ip(monitor == null ? null : monitor.Netmask); } }
        public vDataIP4 ConnectionGateway { get { return Ip(monitor == null ? null : monitor.Gateway); } }

        /// <summary>An address as the client types hold it; none gives all zeros.</summary>
        static vDataIP4 Ip(string text)
        {
            return string.IsNullOrEmpty(text) ? new vDataIP4() : new vDataIP4 { IpString = text };
        }

        /// <summary>Connects by IP alone to the monitor at that address.</summary>
        public V_ErrorCodes CreateClient(uint ip1, uint ip2, uint ip3, uint ip4)
        {
            string address = string.Format("{0}.{1}.{2}.{3}", ip1, ip2, ip3, ip4);
            return Connect(() => SimulatedMonitor.All.FirstOrDefault(m => m.Address == address));
        }

        /// <summary>Connects to the monitor with that network number and MAC at that address.</summary>
        public V_ErrorCodes CreateClient(ushort networkNumber, byte macAddress, uint ip1, uint ip2, uint ip3, uint ip4)
        {
            string address = string.Format("{0}.{1}.{2}.{3}", ip1, ip2, ip3, ip4);
            return Connect(() => SimulatedMonitor.All.FirstOrDefault(m => m.Address == address && m.NetworkNumber == networkNumber && m.MacAddress == macAddress));
        }

        V_ErrorCodes Connect(Func<SimulatedMonitor> target)
        {
            DeleteClient(false);
            lastConnect = () => Connect(target);
            SimulatedMonitor m = target();
            if (m == null)
                return V_ErrorCodes.V_TIMEOUT_ERR;
            monitor = m;
            m.Session(this, true);
            LogToFile("Connected to " + m.Address);
            return V_ErrorCodes.V_OK;
        }

        public V_ErrorCodes ReconnectClient()
        {
            return lastConnect == null ? V_ErrorCodes.ERROR_CODE_VCLIENT_NOT_CREATED : lastConnect();
        }

        /// <summary>Disconnects; the subscriptions stay for a reconnect unless the client is released.</summary>
        public V_ErrorCodes DeleteClient(bool release)
        {
            SimulatedMonitor m = monitor;
            monitor = null;
            if (m != null)
                m.Session(this, false);
            if (release)
                CovUnRegisterForAll();
            ReportFifoData dropped;
            while (fifo.TryDequeue(out dropped))
                ;
            return V_ErrorCodes.V_OK;
        }

        /// <summary>Starts discovery of the monitors on a network; 0 means every network.</summary>
        public V_ErrorCodes Discovery_Start(ushort networkNumber)
        {
            discovered = new Queue<SimulatedMonitor>(SimulatedMonitor.All.Where(m => networkNumber == 0 || m.NetworkNumber == networkNumber));
            return V_ErrorCodes.V_OK;
        }

        /// <summary>The next monitor found, or null when none is left.</summary>
        public DiscoveryNode Discovery_GetNode()
        {
            if (discovered.Count == 0)
                return null;
            SimulatedMonitor m = discovered.Dequeue();
            return new DiscoveryNode { IpAddressInfo = Ip(m.Address), NetworkNumber = m.NetworkNumber, MacAddress = m.MacAddress };
        }
        #endregion

        #region Field dictionary, reads and writes
        /// <summary>Fills in where a NordeTra.Schema.CFDMGUIDs field sits; an unknown id leaves info as it is.</summary>
        public void getDataPointInfo(uint fieldGuid, CDataPointInfo info)
        {
            FieldDef f;
            if (!FieldDictionary.ById.TryGetValue(fieldGuid, out f))
                return;
            info.ReportID = f.Report;
            info.ReportName = f.Group;
            info.FieldID = f.Id;
            info.FieldName = f.Name;
            info.FieldOffset = f.Offset;
            info.FieldWidth = f.Width;
            info.Resolution = f.Resolution;
            info.RangeMin = 0;
            info.RangeMax = f.Width == 1 ? ushort.MaxValue : int.MaxValue;
        }

        public V_ErrorCodes readCache(ushort[] dest, ushort reportId, byte wordOffset, ushort mmx, ushort widthWords)
        {
            SimulatedMonitor m = monitor;
            if (m == null)
                return V_ErrorCodes.V_TIMEOUT_ERR;
            lock (m.Sync)
                return m.Read(reportId, wordOffset, mmx, dest, widthWords);
        }

        /// <summary>Text of up to numWords words, one character a word, ending at the first zero.</summary>
        public string ReadString(ushort reportId, byte wordOffset, ushort mmx, ushort numWords, ref V_ErrorCodes status)
        {
            ushort[] words = new ushort[numWords];
            status = readCache(words, reportId, wordOffset, mmx, numWords);
            return new string(words.TakeWhile(w => w != 0).Select(w => (char)w).ToArray());
        }

        public V_ErrorCodes writeServer(ushort reportId, byte wordOffset, ushort[] data, byte widthWords, ushort mmx, EnumSecLevel level)
        {
            SimulatedMonitor m = monitor;
            if (m == null)
                return V_ErrorCodes.V_TIMEOUT_ERR;
            if (EnableDataLogging)
                LogToFile(string.Format("writeServer report {0} offset {1} mmx {2}: {3}", reportId, wordOffset, mmx, string.Join(" ", data.Take(widthWords))));
            lock (m.Sync)
                return m.Write(reportId, wordOffset, mmx, data, widthWords);
        }

        /// <summary>Writes text one character a word, cut to widthWords - 1 characters, the rest zero.</summary>
        public V_ErrorCodes Send_String(string text, ushort reportId, ushort wordOffset, ushort mmx, EnumSecLevel level, ushort widthWords)
        {
            ushort[] words = new ushort[widthWords];
            for (int i = 0; text != null && i < text.Length && i < widthWords - 1; i++)
                words[i] = text[i];
            return writeServer(reportId, (byte)wordOffset, words, (byte)widthWords, mmx, level);
        }

        /// <summary>The cache is the monitor's own store here, so a refresh has nothing to fetch.</summary>
        public V_ErrorCodes updateCache(ushort reportId, EnumSecLevel level, ushort mmxA, ushort mmxB)
        {
            return monitor == null ? V_ErrorCodes.V_TIMEOUT_ERR : V_ErrorCodes.V_OK;
        }

        public V_ErrorCodes updateCache(vClient_Cache_ReportSpec[] specs, EnumSecLevel level)
        {
            return monitor == null ? V_ErrorCodes.V_TIMEOUT_ERR : V_ErrorCodes.V_OK;
        }

        public bool ResetEntireCache()
        {
            return monitor != null;
        }

        public bool ResetReportCache(ushort reportId)
        {
            return monitor != null;
        }
        #endregion

        #region Change of value
        static long CovKey(ushort report, int fieldOffset, ushort mmx)
        {
            return ((long)report << 32) | ((long)fieldOffset << 16) | mmx;
        }

        /// <summary>Subscribes the field that starts at wordOffset of instance mmx.</summary>
        public V_ErrorCodes RegisterForCov(ushort reportId, byte wordOffset, ushort mmx, EnumSecLevel level)
        {
            if (monitor == null)
                return V_ErrorCodes.V_TIMEOUT_ERR;
            lock (covFields)
                covFields.Add(CovKey(reportId, wordOffset, mmx));
            return V_ErrorCodes.V_OK;
        }

        public V_ErrorCodes CovRegisterForAll(EnumSecLevel level)
        {
            if (monitor == null)
                return V_ErrorCodes.V_TIMEOUT_ERR;
            covForAll = true;
            return V_ErrorCodes.V_OK;
        }

        public void CovUnRegisterForAll()
        {
            covForAll = false;
            lock (covFields)
                covFields.Clear();
        }

        /// <summary>
        /// Called by the monitor for each changed word: queued when the field is subscribed. The
        /// heartbeat is queued whatever is subscribed.
        /// </summary>
        internal void OfferCov(ReportDef report, ushort mmx, int word, ushort value, bool heartbeat)
        {
            FieldDef f = report.FieldAt(word);
            bool wanted;
            lock (covFields)
                wanted = heartbeat || (f != null && (covForAll || covFields.Contains(CovKey(report.Id, f.Offset, mmx))));
            if (!wanted)
                return;
            fifo.Enqueue(new ReportFifoData { ReportID = report.Id, MMX = mmx, Offset = (ushort)word, DataLength = 1, CovData = value });
            if (EnableCovDataLogging)
                LogToFile(string.Format("COV report {0} offset {1} mmx {2}: {3}", report.Id, word, mmx, value));
        }

        public int FifoSize { get { return fifo.Count; } }

        public bool IsCovAvailable { get { return !fifo.IsEmpty; } }

        /// <summary>Takes the oldest change of value from the queue; null when it is empty.</summary>
        public ReportFifoData FifoData
        {
            get
            {
                ReportFifoData data;
                return fifo.TryDequeue(out data) ? data : null;
            }
        }
        #endregion

        #region Files
        byte[] ServerFile(string serverFile)
        {
            SimulatedMonitor m = monitor;
            if (m == null)
                return null;
            lock (m.Sync)
                return m.FileContent(serverFile);
        }

        public V_ErrorCodes getServerFileSize(string serverFile, EnumSecLevel level, out uint size)
        {
            byte[] content = ServerFile(serverFile);
            size = content == null ? 0 : (uint)content.Length;
            return content == null ? V_ErrorCodes.W_FILE_SIZE_FAILED : V_ErrorCodes.V_OK;
        }

        /// <summary>Copies a monitor file to a local file; a bare name lands in the program's folder.</summary>
        public V_ErrorCodes readFile(string localPath, string serverFile, EnumSecLevel level, int bufferBytes)
        {
            bytesRead = 0;
            byte[] content = ServerFile(serverFile);
            if (content == null)
                return V_ErrorCodes.W_READ_FAILED;
            if (!Path.IsPathRooted(localPath))
                localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, localPath);
            File.WriteAllBytes(localPath, content);
            bytesRead = (uint)content.Length;
            LogToFile(string.Format("readFile {0}: {1} bytes", serverFile, content.Length));
            return V_ErrorCodes.V_OK;
        }

        /// <summary>Copies a local file into the monitor's file store under serverFile; a bare name is read from the program's folder.</summary>
        public V_ErrorCodes writeFile(string localPath, string serverFile, EnumSecLevel level, int bufferBytes)
        {
            SimulatedMonitor m = monitor;
            if (m == null)
                return V_ErrorCodes.V_TIMEOUT_ERR;
            if (!Path.IsPathRooted(localPath))
                localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, localPath);
            if (!File.Exists(localPath))
                return V_ErrorCodes.F_INVALID_PARAMETERS;
            byte[] content = File.ReadAllBytes(localPath);
            lock (m.Sync)
                m.StoreFile(serverFile, content);
            LogToFile(string.Format("writeFile {0}: {1} bytes", serverFile, content.Length));
            return V_ErrorCodes.V_OK;
        }

        /// <summary>Bytes copied so far by the running readFile.</summary>
        public V_ErrorCodes getBytesReadFromServer(out uint bytes)
        {
            bytes = bytesRead;
            return V_ErrorCodes.V_OK;
        }
        #endregion

        #region Logging and version
        /// <summary>Appends a line to vClient.log in the program's folder while logging is enabled.</summary>
        public void LogToFile(string text)
        {
            if (!EnableLogging)
                return;
            lock (logLock)
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vClient.log"),
                                   string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}\r\n", DateTime.Now, text));
        }

        public string GetVersionBuildData()
        {
            Assembly a = typeof(vClient).Assembly;
            return string.Format("{0} (simulated monitors), built {1:yyyy-MM-dd HH:mm}", a.GetName().Name, File.GetLastWriteTime(a.Location));
        }

        public string GetVersionNumber()
        {
            return typeof(vClient).Assembly.GetName().Version.ToString();
        }
        #endregion
    }
}
