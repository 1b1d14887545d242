using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// A session available on the hardware node.
    /// </summary>
    [Serializable]
    public class ActiveSessionBO : BaseBO<ActiveSessionData>
    {
        private HardwareBO m_parent = null;

        public ActiveSessionBO()
        {
        }

        public ActiveSessionBO(IVOWMgr vowMgr, ActiveSessionData data) : base(vowMgr, data)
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
            return new ActiveSessionBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (ActiveSessionData)this.Data.Clone()
            };
        }
    }
}
