/*
 * Business object for a BAM node that pairs its BAMData payload with commission data and a
 * back-reference to its owning HardwareBO. Both extra members are left out of XML serialization.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable]
    public class BAMBO : BaseBO<BAMData>
    {
        private BAMCommissionData m_commissionData;
        private HardwareBO m_HardwareBOParent = null;

        public BAMBO()
        {
            m_commissionData = new BAMCommissionData();    
        }

        [System.Xml.Serialization.XmlIgnore]
        public HardwareBO HardwareBOParent
        {
            get { return m_HardwareBOParent; }
            set { m_HardwareBOParent = value; }
        }
       	[System.Xml.Serialization.XmlIgnore]
        public BAMCommissionData CommissionData
        {
            get { return m_commissionData; }
            set { m_commissionData = value; }
        }

		/// <summary>
		/// Deep-copies Data and CommissionData under a new NodeID, shares VOWMgr, and leaves
		/// HardwareBOParent null.
		/// </summary>
		public override object Clone()
		{
			BAMBO d = new BAMBO();
			d.NodeID = System.Guid.NewGuid();
			d.NodeName = this.NodeName;
			d.NodeCaption = this.NodeCaption;
			d.VOWMgr = this.VOWMgr;
			d.Data = (BAMData)this.Data.Clone();
            d.CommissionData = (BAMCommissionData)this.CommissionData.Clone();
			return d;
		}
	}
}
