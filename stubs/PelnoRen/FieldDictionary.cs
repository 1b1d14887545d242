// Stand-in for the monitor (a device): the report/field layout of the simulated monitor, laid out
// from the NordeTra.Schema.CFDMGUIDs report and field tables. Widths and resolutions are this
// stand-in's choice, made to suit how the controller reads the fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using NordeTra.Schema;

namespace PelnoRen
{
    /// <summary>Which entity a report's instance index (MMX) counts.</summary>
    internal enum InstanceKind { Single, Battery, String, Cell, Bam, Sam }

    /// <summary>One field of a report: where its words sit and how its raw counts scale.</summary>
    internal class FieldDef
    {
        public uint Id;
        public string Group;
        public string Name;
        public ushort Report;
        public ushort Offset;
        public ushort Width;
        public int Resolution;

        public bool IsText { get { return Name.StartsWith("str_"); } }
        public string FullName { get { return Group + "." + Name; } }
    }

    /// <summary>One report (group): word 0 of each instance holds its MMX, the fields follow.</summary>
    internal class ReportDef
    {
        public ushort Id;
        public string Group;
        public InstanceKind Kind;
        public ushort Length = 1;
        public List<FieldDef> Fields = new List<FieldDef>();

        public FieldDef FieldAt(int word)
        {
            foreach (FieldDef f in Fields)
                if (word >= f.Offset && word < f.Offset + f.Width)
                    return f;
            return null;
        }
    }

    /// <summary>
    /// The field dictionary: field ids to report, offset, width and resolution. The group of a
    /// field is the declared name before "__"; m_reports and m_fields give the order.
    /// </summary>
    internal static class FieldDictionary
    {
        public static readonly Dictionary<uint, FieldDef> ById = new Dictionary<uint, FieldDef>();
        public static readonly Dictionary<string, FieldDef> ByName = new Dictionary<string, FieldDef>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<ushort, ReportDef> Reports = new Dictionary<ushort, ReportDef>();

        static FieldDictionary()
        {
            // Groups and fields share one number space, so their names are looked up apart.
            Dictionary<uint, string> groupNames = new Dictionary<uint, string>();
            Dictionary<uint, string> fieldNames = new Dictionary<uint, string>();
            foreach (FieldInfo fi in typeof(CFDMGUIDs).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (fi.FieldType != typeof(UInt32))
                    continue;
                string name = fi.Name.Substring(2);
                if (name.Contains("__"))
                    fieldNames[(uint)fi.GetValue(null)] = name;
                else
                    groupNames[(uint)fi.GetValue(null)] = name;
            }

            Dictionary<string, ReportDef> byGroup = new Dictionary<string, ReportDef>();
            foreach (uint id in CFDMGUIDs.m_reports)
            {
                ReportDef r = new ReportDef { Id = (ushort)id, Group = groupNames[id] };
                r.Kind = KindOf(r.Group);
                Reports[r.Id] = r;
                byGroup[r.Group] = r;
            }
            foreach (uint id in CFDMGUIDs.m_fields)
            {
                string full = fieldNames[id];
                int cut = full.IndexOf("__");
                ReportDef r = byGroup[full.Substring(0, cut)];
                FieldDef f = new FieldDef { Id = id, Group = r.Group, Name = full.Substring(cut + 2), Report = r.Id, Offset = r.Length };
                f.Width = WidthOf(f.Name);
                f.Resolution = ResolutionOf(f.Name);
                r.Length += f.Width;
                r.Fields.Add(f);
                ById[id] = f;
                ByName[f.FullName] = f;
            }
        }

        public static FieldDef Field(string fullName)
        {
            return ByName[fullName];
        }

        static InstanceKind KindOf(string group)
        {
            if (group.Contains("FileTransfer"))
                return InstanceKind.Single;
            if (group == "Cell" || group.EndsWith("OfCell"))
                return InstanceKind.Cell;
            if (group.StartsWith("BAM") || group.StartsWith("BTM"))
                return InstanceKind.Bam;
            if (group.StartsWith("SAM"))
                return InstanceKind.Sam;
            if (group.Contains("String") || group.Contains("InterTier") || group == "IndividualBaselineDates")
                return InstanceKind.String;
            if (group == "Battery" || group == "BatteryDiscovery" || group.EndsWith("OfBattery"))
                return InstanceKind.Battery;
            return InstanceKind.Single;
        }

        /// <summary>
        /// Words per field. Text is one character per word with a terminating zero, so a text box
        /// takes FieldWidth - 1 characters. Dates are 32-bit Unix times, low word first.
        /// </summary>
        static ushort WidthOf(string field)
        {
            string l = field.ToLowerInvariant();
            if (field.StartsWith("str_"))
            {
                if (l.Contains("memo"))
                    return 64;
                if (l.Contains("streetaddress") || l.Contains("emailaddress"))
                    return 40;
                if (Regex.IsMatch(l, "name|city|author|contactperson|identifier|manufacturer"))
                    return 20;
                return 16;
            }
            // Both ambient probes; the 32-bit time to go and discharge time of a string.
            if (field == "val_bstg_tmp_ambientTemperature" || field == "val_bstg_tm_stringTimeToGo" || field == "val_bstg_tm_discharge" || field.EndsWith("IndvThreshold"))
                return 2;
            if (Regex.IsMatch(field, "(Date|DateTime|dateTime|connectTime)$"))
                return 2;
            return 1;
        }

        /// <summary>Decimal places of the raw count: value = raw * 10^-resolution.</summary>
        static int ResolutionOf(string field)
        {
            if (!field.StartsWith("val_") || field.Contains("_tm_") || Regex.IsMatch(field, "Count|Filter|Probe|ID"))
                return 0;
            if (field.Contains("peukert"))
                return 2;
            if (field.Contains("oltage"))
                return field.Contains("verallVoltage") ? 1 : 3;
            if (field.Contains("urrent"))
                return field.Contains("loatCurrent") ? 2 : 1;
            if (field.Contains("emp"))
                return 1;
            return 0;
        }
    }
}
