/*
 * LocationData holds a site's name, address and contact details as strings that start empty.
 * LocationBO wraps it as a node that owns a list of HardwareBO children. An event handler sets
 * LocationBOParent to the owning LocationBO on each HardwareBO added to that list.
 * CustomerBOParent points upward and is kept out of XML. TotalActiveAlarms walks every hardware
 * item and battery under the location and sums their alarm counts.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable]
    public class LocationData : IVOWNodeData, ICloneable
    {
        private String m_name = "";
        private String m_addr1 = "";
        private String m_city = "";
        private String m_state = "";
        private String m_zip = "";
        private String m_contactPerson = "";
        private String m_phone = "";
        private String m_phoneExt = "";
        private String m_cell = "";
        private String m_fax = "";
        private String m_email = "";

        public LocationData()
        {
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public String Address
        {
            get { return m_addr1; }
            set { m_addr1 = value; }
        }

        public String City
        {
            get { return m_city; }
            set { m_city = value; }
        }

        public String State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public String Zip
        {
            get { return m_zip; }
            set { m_zip = value; }
        }

        public String ContactPerson
        {
            get { return m_contactPerson; }
            set { m_contactPerson = value; }
        }

        public String Phone
        {
            get { return m_phone; }
            set { m_phone = value; }
        }

        public String PhoneExt
        {
            get { return m_phoneExt; }
            set { m_phoneExt = value; }
        }

        public String Cell
        {
            get { return m_cell; }
            set { m_cell = value; }
        }

        public String Fax
        {
            get { return m_fax; }
            set { m_fax = value; }
        }

        public String EMail
        {
            get { return m_email; }
            set { m_email = value; }
        }

		#region ICloneable Members

		/// <summary>
		/// Copies field by field; sharing string references is equivalent to copying, since strings
		/// are immutable.
		/// </summary>
		public object Clone()
        {
			LocationData d = new LocationData();
            d.m_name = this.m_name;
            d.m_addr1 = this.m_addr1;
            d.m_city = this.m_city;
            d.m_state = this.m_state;
            d.m_zip = this.m_zip;
            d.m_contactPerson = this.m_contactPerson;
            d.m_phone = this.m_phone;
            d.m_phoneExt = this.m_phoneExt;
            d.m_cell = this.m_cell;
            d.m_fax = this.m_fax;
            d.m_email = this.m_email;
            return d;
		}

		#endregion
	}

    [Serializable]
    public class LocationBO : BaseBO<LocationData>
    {
        private CSynchronizedList<HardwareBO> m_hardware = null;
        private CustomerBO m_parent = null;

        public LocationBO()
        {
            Initialize();
        }

        public LocationBO(IVOWMgr vowMgr, LocationData data)
            : base(vowMgr, data)
        {
            Initialize();
        }

        /// <summary>
        /// Called by both constructors, so each LocationBO starts with its own list and the
        /// parenting handler attached.
        /// </summary>
        private void Initialize()
        {
            this.m_hardware = new CSynchronizedList<HardwareBO>();
            m_hardware.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<HardwareBO>>(m_hardware_OnItemAddedEvent);
        }

        /// <summary>
        /// Runs for each item added to m_hardware, keeping the child's upward link in step with the
        /// list it sits in.
        /// </summary>
        void m_hardware_OnItemAddedEvent(object sender, ItemAddedEventArgs<HardwareBO> e)
        {
            e.Item.LocationBOParent = this;   //Make the child's parent relationship stronger		
        }

        /// <summary>
        /// Left out of XML so serialization only walks down the tree; XmlSerializer cannot handle
        /// the cycle a back-reference would form.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public CustomerBO CustomerBOParent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Assigning a new list does not subscribe m_hardware_OnItemAddedEvent, so this class sets
        /// no LocationBOParent on items later added to it.
        /// </summary>
        public CSynchronizedList<HardwareBO> Hardware
        {
            get { return m_hardware; }
            set { m_hardware = value; }
        }

        /// <summary>
        /// Example: two hardware items whose batteries report 2 and 0, and 3 alarms give 5; a
        /// location with no hardware gives 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Int32 TotalActiveAlarms
        {
            get
            {
                Int32 totalAlarms = 0;

                for (Int32 i = 0; i < Hardware.Count; i++)
                {
                    for (Int32 j = 0; j < Hardware[i].Batteries.Count; j++)
                    {
                        totalAlarms += Hardware[i].Batteries[j].TotalActiveAlarms;
                    }
                }

                return totalAlarms;
            }
        }

        /// <summary>
        /// Gives the copy a new NodeID, shares VOWMgr and leaves CustomerBOParent null. The list
        /// that Initialize created for d is replaced by the cloned list, so the handler is attached
        /// again. Items later added to the cloned list then get the copy as their parent.
        /// </summary>
        public override object Clone()
        {
			LocationBO d = new LocationBO();
            d.NodeID = System.Guid.NewGuid();
            d.NodeName = this.NodeName;
            d.NodeCaption = this.NodeCaption;
			d.VOWMgr = this.VOWMgr;
			d.Data = (LocationData)this.Data.Clone();
            d.m_hardware = (CSynchronizedList<HardwareBO>)this.m_hardware.Clone();
            d.m_hardware.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<HardwareBO>>(d.m_hardware_OnItemAddedEvent);
            return d;
        }

    }
}
