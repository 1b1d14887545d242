using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// String monitor node under a hardware node, with its commissioning readings.
    /// </summary>
    [Serializable]
    public class SAMBO : BaseBO<SAMData>
    {
        private SAMCommissionData m_commissionData;
        private HardwareBO m_HardwareBOParent = null;

        public SAMBO()
        {
            m_commissionData = new SAMCommissionData();
        }

        public SAMBO(IVOWMgr vowMgr, SAMData data) : base(vowMgr, data)
        {
            m_commissionData = new SAMCommissionData();
        }

        [System.Xml.Serialization.XmlIgnore]
        public HardwareBO HardwareBOParent
        {
            get { return m_HardwareBOParent; }
            set { m_HardwareBOParent = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public SAMCommissionData CommissionData
        {
            get { return m_commissionData; }
            set { m_commissionData = value; }
        }

        public override object Clone()
        {
            SAMBO d = new SAMBO();
            d.NodeID = Guid.NewGuid();
            d.NodeName = this.NodeName;
            d.NodeCaption = this.NodeCaption;
            d.VOWMgr = this.VOWMgr;
            d.Data = (SAMData)this.Data.Clone();
            d.CommissionData = (SAMCommissionData)this.CommissionData.Clone();
            return d;
        }
    }
}
