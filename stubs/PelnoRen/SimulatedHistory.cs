// Stand-in for the monitor (a device): its measurement model and the files it serves. History
// files are built from the site data, when the program writes a download filter, in the layout
// that the NordeTra readers read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace PelnoRen
{
    internal partial class SimulatedMonitor
    {
        /// <summary>Download filter groups and the file each one builds.</summary>
        static readonly Dictionary<string, string> FilterFiles = new Dictionary<string, string>
        {
            { "StringDataHistoryFileTransfer", "str_dat.his" },
            { "ResistanceDataHistoryFileTransfer", "res_dat.his" },
            { "EventHistoryFileTransfer", "evt_alm.his" },
            { "DischargeSummaryFileTransfer", "dischrg.sum" },
            { "DischargeHistoryFileTransfer", "dischrg.his" },
            { "StringTrendFileTransfer", "string.tnd" },
            { "CellTrendFileTransfer", "cell.tnd" },
            { "StartupSummaryFileTransfer", "startup.sum" },
        };

        readonly List<string[]> events = new List<string[]>();
        readonly List<string[]> discharges = new List<string[]>();
        readonly List<Tuple<ushort, DateTime>> snapshots = new List<Tuple<ushort, DateTime>>();
        readonly List<Tuple<ushort, DateTime>> resistanceTests = new List<Tuple<ushort, DateTime>>();
        readonly Dictionary<string, double> bases = new Dictionary<string, double>();
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        DateTime started;

        /// <summary>What a download filter selects: battery, string, discharge, cell, event and a time window.</summary>
        class Filter
        {
            public ushort Battery, String, Discharge, Cell, Event, Interval;
            public DateTime Start, End;
        }

        #region Measurement model
        /// <summary>The site file's cell readings are the bases the measurements move about.</summary>
        void TakeBaseReadings()
        {
            started = Now;
            foreach (ushort c in Instances(InstanceKind.Cell))
                foreach (string name in new[] { "val_cell_ep_cellVoltage", "val_cell_tmp_cellTemperature", "val_cell_internalResistance", "val_cell_interCellResistance" })
                    bases[name + c] = Get("Cell." + name, c);
        }

        /// <summary>A reading written by the program becomes the base from then on.</summary>
        void Rebase(string name, ushort cell, ushort value)
        {
            DateTime t = Now;
            if (name == "val_cell_ep_cellVoltage")
                bases[name + cell] = value - Wave(cell, t, 2, 600);
            else if (name == "val_cell_tmp_cellTemperature")
                bases[name + cell] = value - Wave(cell, t, 1, 1800);
            else
                bases[name + cell] = value / Ageing(t);
        }

        double Base(string name, ushort cell)
        {
            double b;
            return bases.TryGetValue(name + cell, out b) ? b : Get("Cell." + name, cell);
        }

        static double Wave(ushort cell, DateTime t, double amplitude, double periodSeconds)
        {
            double s = (t - new DateTime(1970, 1, 1)).TotalSeconds;
            return Math.Round(amplitude * Math.Sin(2 * Math.PI * s / periodSeconds + cell));
        }

        /// <summary>Resistances grow slowly with age: a test in the past reads a little lower.</summary>
        double Ageing(DateTime t)
        {
            return Math.Exp(0.0002 * (t - started).TotalDays);
        }

        ushort CellVoltage(ushort cell, DateTime t)
        {
            return (ushort)(Base("val_cell_ep_cellVoltage", cell) + Wave(cell, t, 2, 600));
        }

        ushort CellTemperature(ushort cell, DateTime t)
        {
            return (ushort)(Base("val_cell_tmp_cellTemperature", cell) + Wave(cell, t, 1, 1800));
        }

        ushort Resistance(ushort cell, string kind, DateTime t)
        {
            string name = kind == "internal" ? "val_cell_internalResistance" : "val_cell_interCellResistance";
            return (ushort)Math.Round(Base(name, cell) * Ageing(t));
        }
        #endregion

        #region Files
        /// <summary>
        /// A download filter was written: the monitor builds the file it selects and answers with
        /// the record count, posted as a change of value even when the count is unchanged.
        /// </summary>
        void OnFilterWritten(ReportDef r)
        {
            string name;
            if (!FilterFiles.TryGetValue(r.Group, out name))
                return;
            ushort[] w = Words(r, 0);
            Func<int, ushort> word = i => w[r.Fields[i].Offset];
            Func<int, DateTime?> date = i => word(i) != 0 || w[r.Fields[i].Offset + 1] != 0 ? FromUnix(word(i), w[r.Fields[i].Offset + 1]) : (DateTime?)null;
            // battery, string, discharge, cell, event, days, interval, start, end, requested record
            Filter filter = new Filter { Battery = word(0), String = word(1), Discharge = word(2), Cell = word(3), Event = word(4), Interval = word(6) };
            filter.End = date(8) ?? Now;
            filter.Start = date(7) ?? filter.End.AddDays(-(word(5) > 0 ? word(5) : 30));
            int records;
            files[name] = Build(name, filter, out records);
            FieldDef count = r.Fields.Last(f => f.Name.EndsWith("RecordCount"));
            SetWord(r, 0, count.Offset, (ushort)records, true);
            Log(string.Format("{0}: {1} records for battery {2} string {3}", name, records, filter.Battery, filter.String));
        }

        /// <summary>A file sent by the program; the write progress is posted as a change of value.</summary>
        public void StoreFile(string name, byte[] content)
        {
            files[name] = content;
            SetField("DeviceStatusAndControl.val_dsc_pct_fileWriteProgress", 0, 100, true);
            Log(string.Format("{0}: {1} bytes received", name, content.Length));
        }

        /// <summary>The content of a monitor file, or null when the monitor has no such file.</summary>
        public byte[] FileContent(string name)
        {
            byte[] content;
            int records;
            if (files.TryGetValue(name, out content))
                return content;
            if (FilterFiles.ContainsValue(name.ToLowerInvariant()))
                return Build(name.ToLowerInvariant(), new Filter { Start = Now.AddDays(-30), End = Now }, out records);
            switch (name.ToLowerInvariant())
            {
                case "uxcm_c.dbg":
                    lock (log)
                        return Encoding.ASCII.GetBytes(string.Join("\n", log) + "\n");
                case "uxcm_p.dbg":
                    return new byte[0];
                case "bdsu_cfg.db":
                    return Dump(k => k == InstanceKind.Single);
                case "bdsu_dat.db":
                    return Dump(k => k != InstanceKind.Single);
                case "pst_data.db":
                    Filter all = new Filter { Start = DateTime.MinValue, End = DateTime.MaxValue };
                    return Build("evt_alm.his", all, out records).Concat(Build("dischrg.sum", all, out records)).ToArray();
            }
            return null;
        }

        /// <summary>Report id, MMX, length and words of every stored instance of the given kinds.</summary>
        byte[] Dump(Func<InstanceKind, bool> kinds)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            foreach (KeyValuePair<long, ushort[]> e in store.Where(e => kinds(FieldDictionary.Reports[(ushort)(e.Key >> 16)].Kind)))
            {
                bw.Write((ushort)(e.Key >> 16));
                bw.Write((ushort)e.Key);
                bw.Write((ushort)e.Value.Length);
                foreach (ushort v in e.Value)
                    bw.Write(v);
            }
            return ms.ToArray();
        }

        IEnumerable<ushort> SelectedStrings(Filter f)
        {
            return Instances(InstanceKind.String).Where(s => (f.Battery == 0 || Get("String.val_bstg_batteryID", s) == f.Battery)
                                                         && (f.String == 0 || Get("String.val_bstg_stringID", s) == f.String));
        }

        static void Time(BinaryWriter bw, DateTime t)
        {
            foreach (ushort v in UnixWords(t))
                bw.Write(v);
        }

        byte[] Build(string name, Filter f, out int records)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            records = 0;
            switch (name)
            {
                case "str_dat.his":
                case "res_dat.his":
                    // Logged at the string's interval (resistance weekly), and at each snapshot or test.
                    bool history = name == "str_dat.his";
                    foreach (ushort s in SelectedStrings(f))
                    {
                        ushort log = Get("LoggingControlOfString.val_bstg_tm_historicalLogInterval", s);
                        double step = !history ? 10080 : f.Interval > 0 ? f.Interval : log > 0 ? log : 1440;
                        List<DateTime> times = new List<DateTime>();
                        for (DateTime t = f.End; t >= f.Start && times.Count < 2000; t = t.AddMinutes(-step))
                            times.Add(t);
                        times.AddRange((history ? snapshots : resistanceTests).Where(x => x.Item1 == s && x.Item2 >= f.Start && x.Item2 <= f.End).Select(x => x.Item2));
                        foreach (DateTime t in times.OrderBy(t => t))
                        {
                            if (history)
                                StringRecord(bw, s, t);
                            else
                                ResistanceRecord(bw, s, t);
                            records++;
                        }
                    }
                    break;
                case "evt_alm.his":
                    // time; battery; string; cell; identifier; event bits; state type; peak; threshold
                    foreach (string[] e in events)
                    {
                        DateTime t = ParseDate(e[0]);
                        ushort[] v = e.Skip(1).Select(x => (ushort)Number(x)).ToArray();
                        if (t < f.Start || t > f.End || (f.Battery != 0 && v[0] != f.Battery) || (f.String != 0 && v[1] != f.String)
                            || (f.Cell != 0 && v[2] != f.Cell) || (f.Event != 0 && v[3] != f.Event))
                            continue;
                        Time(bw, t);
                        foreach (ushort x in new[] { v[0], v[1], v[4], v[2], v[3], v[5], v[6], v[7] })
                            bw.Write(x);
                        records++;
                    }
                    break;
                case "dischrg.sum":
                case "dischrg.his":
                    foreach (string[] d in discharges)
                    {
                        ushort id = ushort.Parse(d[0]), battery = ushort.Parse(d[1]), str = ushort.Parse(d[2]);
                        DateTime start = ParseDate(d[3]);
                        ushort s = Instances(InstanceKind.String).FirstOrDefault(x => Get("String.val_bstg_batteryID", x) == battery && Get("String.val_bstg_stringID", x) == str);
                        if (start < f.Start || start > f.End || (f.Battery != 0 && battery != f.Battery) || (f.String != 0 && str != f.String)
                            || (f.Discharge != 0 && id != f.Discharge) || !SelectedStrings(new Filter { Battery = battery, String = str }).Any())
                            continue;
                        records += Discharge(bw, name == "dischrg.sum", id, battery, str, s, start, d);
                    }
                    break;
            }
            return ms.ToArray();
        }

        /// <summary>One str_dat.his record: string values, then voltage and temperature of each cell.</summary>
        void StringRecord(BinaryWriter bw, ushort s, DateTime t)
        {
            List<ushort> cells = CellsOf(s).ToList();
            Time(bw, t);
            bw.Write(cells.Count > 0 ? (ushort)Math.Round(cells.Sum(c => (double)CellVoltage(c, t)) / 100) : Get("String.val_bstg_ep_overallVoltage", s));
            foreach (string field in new[] { "val_bstg_ec_stringCurrent", "val_bstg_ec_floatCurrent", "val_bstg_ec_rippleCurrent" })
                bw.Write(Get("String." + field, s));
            FieldDef amb = FieldDictionary.Field("String.val_bstg_tmp_ambientTemperature");
            bw.Write(Words(FieldDictionary.Reports[amb.Report], s)[amb.Offset]);
            bw.Write(Words(FieldDictionary.Reports[amb.Report], s)[amb.Offset + 1]);
            bw.Write((ushort)cells.Count);
            foreach (ushort c in cells)
            {
                bw.Write(CellVoltage(c, t));
                bw.Write(CellTemperature(c, t));
            }
        }

        /// <summary>One res_dat.his record: each cell's resistances, then the intertier links.</summary>
        void ResistanceRecord(BinaryWriter bw, ushort s, DateTime t)
        {
            List<ushort> cells = CellsOf(s).ToList();
            Time(bw, t);
            bw.Write((ushort)cells.Count);
            foreach (ushort c in cells)
            {
                bw.Write(Resistance(c, "internal", t));
                bw.Write(Resistance(c, "intercell", t));
            }
            List<int> links = Enumerable.Range(0, cells.Count).Where(i => Get("Cell.val_cell_InterTierID", cells[i]) != 0).ToList();
            bw.Write((ushort)links.Count);
            foreach (int i in links)
            {
                bw.Write((ushort)i);
                bw.Write(Resistance(cells[i], "intercell", t));
            }
        }

        /// <summary>
        /// A logged discharge (id; battery; string; start; seconds; current; end cell voltage): the
        /// cells fall from their readings to the end voltage at the given current. Writes the
        /// summary record, or the detail points, and returns the number of records.
        /// </summary>
        int Discharge(BinaryWriter bw, bool summary, ushort id, ushort battery, ushort str, ushort s, DateTime start, string[] d)
        {
            int seconds = int.Parse(d[4]);
            ushort current = Parse(FieldDictionary.Field("String.val_bstg_ec_stringCurrent"), d[5])[0];
            ushort endVoltage = Parse(FieldDictionary.Field("Cell.val_cell_ep_cellVoltage"), d[6])[0];
            List<ushort> cells = CellsOf(s).ToList();
            double average = cells.Count > 0 ? cells.Average(c => Base("val_cell_ep_cellVoltage", c)) : endVoltage;
            Func<ushort, double, ushort> volts = (c, x) => (ushort)Math.Round(Base("val_cell_ep_cellVoltage", c) + (endVoltage - average) * (0.2 + 0.8 * x));
            Func<double, ushort> overall = x => (ushort)Math.Round(cells.Sum(c => (double)volts(c, x)) / 100);
            if (summary)
            {
                Time(bw, start);
                bw.Write((uint)seconds);
                foreach (ushort v in new[] { id, battery, str, overall(1), current, cells.Count > 0 ? cells.Min(c => volts(c, 1)) : endVoltage })
                    bw.Write(v);
                return 1;
            }
            int records = 0;
            int step = Math.Max(60, seconds / 100);
            FieldDef amb = FieldDictionary.Field("String.val_bstg_tmp_ambientTemperature");
            ushort[] ambient = Words(FieldDictionary.Reports[amb.Report], s).Skip(amb.Offset).Take(2).ToArray();
            Action<DateTime, ushort, ushort, ushort> point = (t, cell, type, value) =>
            {
                Time(bw, t);
                foreach (ushort v in new[] { id, cell, type, value })
                    bw.Write(v);
                records++;
            };
            for (int at = 0; at <= seconds; at += step)
            {
                DateTime t = start.AddSeconds(at);
                double x = seconds > 0 ? (double)at / seconds : 1;
                for (int i = 0; i < cells.Count; i++)
                {
                    point(t, (ushort)(i + 1), 0x01, volts(cells[i], x));
                    point(t, (ushort)(i + 1), 0x02, (ushort)(Base("val_cell_tmp_cellTemperature", cells[i]) + Math.Round(10 * x)));
                }
                point(t, 0xFFFF, 0x04, overall(x));
                point(t, 0xFFFF, 0x08, current);
                point(t, 1, 0x10, ambient[0]);
                point(t, 2, 0x10, ambient[1]);
            }
            point(start.AddSeconds(seconds), 0xFFFF, 0x80, current);
            return records;
        }
        #endregion
    }
}
