/*
 * Battery business object that owns a synchronized list of string objects and keeps each one
 * linked back to itself. Any string added to the list gets this battery as its parent through the
 * list's item-added event, and Clone rebuilds that link on the copied list. The object also keeps
 * two wrapping change counters and sums active alarms across its strings.
 */
using System;

namespace BLayer.VOW.Entities
{
    #region BatteryBO : BaseBO<BatteryData>
    [Serializable]
    public class BatteryBO : BaseBO<BatteryData>
    {
        private uint m_cov_CellCounter;
        private uint m_cov_StringCounter;

        private HardwareBO m_parent = null;

        private CSynchronizedList<StringBO> m_strings = null;

        public BatteryBO()
        {
            Initialize();
        }

        public BatteryBO(IVOWMgr vowMgr, BatteryData data) : base(vowMgr, data)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_cov_CellCounter = 0; m_cov_StringCounter = 0;
            
            m_strings = new CSynchronizedList<StringBO>();
            // Without this subscription, strings added later would not get this battery as their
            // parent.
            m_strings.OnItemAddedEvent += m_strings_OnItemAddedEvent;
        }

        private void m_strings_OnItemAddedEvent(object sender, ItemAddedEventArgs<StringBO> e)
        {
            e.Item.BatteryBOParent = this;
        }

        [System.Xml.Serialization.XmlIgnore]
        public HardwareBO HardwareBOParent
        {
            get { return m_parent; } set { m_parent = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public uint COV_CellDataCounter
        {
            // The setter ignores the assigned value, so any assignment adds one to the counter. At
            // uint.MaxValue it resets to 0 and then increments, so the next value is 1, not 0.
            get { return m_cov_CellCounter; } set { if (m_cov_CellCounter >= uint.MaxValue) { m_cov_CellCounter = 0; } m_cov_CellCounter++; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public uint COV_StringDataCounter
        {
            // Same wrap rule as the cell counter: any assignment adds one, and after uint.MaxValue
            // the value becomes 1.
            get { return m_cov_StringCounter; } set { if (m_cov_StringCounter >= uint.MaxValue) { m_cov_StringCounter = 0; } m_cov_StringCounter++; }
        }

        public CSynchronizedList<StringBO> Strings
        {
            get { return m_strings; }
            set { m_strings = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int TotalActiveAlarms
        {
            // Adds up each string's TotalActiveAlarmsOnString and returns 0 when there are no
            // strings.
            get { int noOfAlarms = 0; for (int j = 0; j < Strings.Count; j++) { noOfAlarms = noOfAlarms + Strings[j].Data.TotalActiveAlarmsOnString; } return noOfAlarms; }
        }

        public override object Clone()
        {
            // The clone gets a new NodeID but shares the same VOWMgr, and Data and the string list
            // are cloned. Its counters start at 0 from the parameterless constructor.
            BatteryBO clone = new BatteryBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (BatteryData)this.Data.Clone(),
                m_strings = (CSynchronizedList<StringBO>)this.m_strings.Clone()
            };
            // The initializer replaced the list that Initialize subscribed to, so the handler has
            // to be attached to the cloned list again.
            clone.m_strings.OnItemAddedEvent += clone.m_strings_OnItemAddedEvent;
            // Points every cloned string at this clone so none of them stays linked to the source
            // battery.
            for (int j = 0; j < clone.m_strings.Count; j++) { clone.m_strings[j].BatteryBOParent = clone; }
            return clone;
        }
    }
    #endregion
}
