using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Discharge settings of one string, held in the hardware node's StringDischarges list.
    /// </summary>
    [Serializable]
    public class StringDischargeBO : BaseBO<StringDischargeData>
    {
        private HardwareBO m_parent = null;

        public StringDischargeBO()
        {
        }

        public StringDischargeBO(IVOWMgr vowMgr, StringDischargeData data) : base(vowMgr, data)
        {
        }

        [System.Xml.Serialization.XmlIgnore]
        public HardwareBO HardwareBOParent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public override object Clone()
        {
            return new StringDischargeBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (StringDischargeData)this.Data.Clone()
            };
        }
    }
}
