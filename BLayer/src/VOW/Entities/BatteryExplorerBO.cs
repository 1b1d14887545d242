using System;
using System.Xml.Serialization;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Root of the tree. Each customer added becomes a child of this node.
    /// </summary>
    [Serializable]
    public class BatteryExplorerBO : BaseBO<BatteryExplorerData>
    {
        private CSynchronizedList<CustomerBO> m_customers = null;

        public BatteryExplorerBO()
        {
            Initialize();
        }

        public BatteryExplorerBO(IVOWMgr vowMgr, BatteryExplorerData data) : base(vowMgr, data)
        {
            Initialize();
        }

        private void Initialize()
        {
            m_customers = new CSynchronizedList<CustomerBO>();
            m_customers.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<CustomerBO>>(m_customers_OnItemAddedEvent);
        }

        private void m_customers_OnItemAddedEvent(object sender, ItemAddedEventArgs<CustomerBO> e)
        {
            e.Item.BatteryExplorerBOParent = this;
        }

        public CSynchronizedList<CustomerBO> Customers
        {
            get { return m_customers; }
            set { m_customers = value; }
        }

        public override object Clone()
        {
            BatteryExplorerBO clone = new BatteryExplorerBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (BatteryExplorerData)this.Data.Clone(),
                m_customers = (CSynchronizedList<CustomerBO>)this.m_customers.Clone()
            };
            clone.m_customers.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<CustomerBO>>(clone.m_customers_OnItemAddedEvent);
            return clone;
        }
    }
}
