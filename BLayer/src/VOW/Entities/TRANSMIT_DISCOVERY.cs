/*
 * Holds hardware discovery results: a customer name, a list of batteries and a flat list of
 * strings, with each string linked to its battery by a shared batteryID. ToString joins these into
 * one line. It walks the batteries and, for each one, scans the whole string list for matching
 * IDs. The entity constructors set names to empty strings and lists to new empty lists, which
 * ToString relies on when it reads Length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BLayer.VOW.Entities
{
    public class HardwareDiscoveryData
    {
        private string m_customerName;
        private List<BatteryDiscovery> m_batteryDiscovery;
        private List<BatteryStringDiscovery> m_stringDiscovery;

        public HardwareDiscoveryData()
        {
            m_customerName = string.Empty;
            m_batteryDiscovery = new List<BatteryDiscovery>();
            m_stringDiscovery = new List<BatteryStringDiscovery>();
        }

        public string customerName
        {
            get { return m_customerName; }
            set { m_customerName = value; }
        }

        public List<BatteryDiscovery> batteryDiscovery
        {
            get { return m_batteryDiscovery; }
            set { m_batteryDiscovery = value; }
        }

        public List<BatteryStringDiscovery> stringDiscovery
        {
            get { return m_stringDiscovery; }
            set { m_stringDiscovery = value; }
        }

        /// <summary>
        /// Example: customer "A" with battery 1 named "B1" and strings "S1" and "S2" gives "A:
        /// B1-&gt; -S1 -S2 ". An empty battery name is skipped but that battery's strings are still
        /// listed; a null name set through a property throws when Length is read.
        /// </summary>
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();

            if (m_customerName.Length > 0)
            {
                output.Append(m_customerName);
                output.Append(": ");
            }

            foreach (BatteryDiscovery batteryDiscovery in m_batteryDiscovery)
            {
                if (batteryDiscovery.batteryName.Length > 0)
                {
                    output.Append(batteryDiscovery.batteryName);
                    output.Append("-> ");
                }
                // A string whose batteryID matches no battery never appears, and a string is
                // repeated if two batteries share an ID; the scan makes one comparison per battery
                // and string pair.
                foreach (BatteryStringDiscovery stringDiscovery in m_stringDiscovery)
                {
                    if (stringDiscovery.batteryID == batteryDiscovery.batteryID)
                    {
                        if (stringDiscovery.stringName.Length > 0)
                        {
                            output.AppendFormat("-{0} ", stringDiscovery.stringName);
                        }
                    }
                }
            }

            return output.ToString();
        }
    }

    public class BatteryDiscovery
    {
        private UInt16 m_batteryID;
        private string m_batteryName;

        public BatteryDiscovery()
        {
            m_batteryID = 0;
            m_batteryName = string.Empty;
        }

        public UInt16 batteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public string batteryName
        {
            get { return m_batteryName; }
            set { m_batteryName = value; }
        }
    }

    public class BatteryStringDiscovery
    {
        /// <summary>
        /// This batteryID must equal a BatteryDiscovery's batteryID for ToString to list the string
        /// under that battery; both IDs default to 0.
        /// </summary>
        private UInt16 m_batteryID;
        private UInt16 m_stringID;
        private string m_stringName;

        public BatteryStringDiscovery()
        {
            m_batteryID = 0;
            m_stringID = 0;
            m_stringName = string.Empty;
        }

        public UInt16 batteryID
        {
            get { return m_batteryID; }
            set { m_batteryID = value; }
        }

        public UInt16 stringID
        {
            get { return m_stringID; }
            set { m_stringID = value; }
        }

        public string stringName
        {
            get { return m_stringName; }
            set { m_stringName = value; }
        }
    }
} // end BLayer.VOW.Entities
