/*
 * Customer business data and the node object that wraps it in the VOW tree. CustomerData holds
 * contact fields that all start as empty strings, and it clones by copying each field. CustomerBO
 * pairs that data with a synchronized list of locations. It keeps each location's back reference
 * to its customer by handling the list's item-added event. Clone builds a new node with a fresh
 * Guid, cloned data and a cloned location list, then hooks the handler onto the new list so that
 * locations added later point at the clone.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace BLayer.VOW.Entities
{
    /////////////////////////////////////////////////////////////
    // Business object that encapsulates customer data
    [Serializable]
    public class CustomerData : IVOWNodeData, ICloneable
    {
	    private string m_name	    = "";   // customer name
	    private string m_addr1	    = "";   // customer address
	    private string m_city	    = "";   // customer city
	    private string m_state	    = "";   // customer state
	    private string m_zip	    = "";   // customer zip
	    private string m_contactPerson = ""; // contact person
	    private string m_phone	    = "";   // phone number
	    private string m_phoneExt	= "";   // phone extension
	    private string m_cell = ""; // cell
	    private string m_fax		= "";   // fax number
	    private string m_email	    = "";   // e-mail address

        #region constructors
        public CustomerData()
        {
        }
        #endregion

        #region properties
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Address
        {
            get { return m_addr1; }
            set { m_addr1 = value; }
        }

        public string City
        {
            get { return m_city; }
            set { m_city = value; }
        }

        public string State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public string Zip
        {
            get { return m_zip; }
            set { m_zip = value; }
        }

        public string ContactPerson
        {
            get { return m_contactPerson; }
            set { m_contactPerson = value; }
        }

        public string Phone
        {
            get { return m_phone; }
            set { m_phone =  value; }
        }

        public string PhoneExt
        {
            get { return m_phoneExt; }
            set { m_phoneExt = value; }
        }

        public string Cell
        {
            get { return m_cell; }
            set { m_cell = value; }
        }

        public string Fax
        {
            get { return m_fax; }
            set { m_fax = value; }
        }

        public string EMail
        {
            get { return m_email; }
            set { m_email = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Strings are immutable, so copying the references gives a clone whose later changes never
        /// affect the original.
        /// </summary>
        public Object Clone()
        {
            return new CustomerData()
            {
                m_name = this.m_name,
                m_addr1 = this.m_addr1,
                m_city = this.m_city,
                m_state = this.m_state,
                m_zip = this.m_zip,
                m_contactPerson = this.m_contactPerson,
                m_phone = this.m_phone,
                m_phoneExt = this.m_phoneExt,
                m_cell = this.m_cell,
                m_fax = this.m_fax,
                m_email = this.m_email
            };
        }
        #endregion
    } // end CustomerData

    [Serializable]
	public class CustomerBO : BaseBO<CustomerData>
	{
        /// <summary>
        /// A list assigned through Locations does not get the item-added handler, so locations
        /// added to it do not have CustomerBOParent set.
        /// </summary>
        private CSynchronizedList<LocationBO> m_locations = null;
        private BatteryExplorerBO m_parent = null;

        #region constructors
        public CustomerBO()
        {
            Initialize();
        }

        public CustomerBO(IVOWMgr vowMgr, CustomerData data)
            : base(vowMgr, data)
        {
            Initialize();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Both constructors call this, so each CustomerBO starts with a list wired to set the
        /// parent of every location added to it.
        /// </summary>
        private void Initialize()
        {
            m_locations = new CSynchronizedList<LocationBO>();
            m_locations.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<LocationBO>>(m_locations_OnItemAddedEvent);
        }

        /// <summary>
        /// e.Item is the location just added; setting its parent here means callers that add to
        /// Locations need not set it themselves.
        /// </summary>
        private void m_locations_OnItemAddedEvent(Object sender, ItemAddedEventArgs<LocationBO> e)
        {
            e.Item.CustomerBOParent = this;
        }
        #endregion

        #region properties
        /// <summary>
        /// Excluded from XML serialization, so after deserializing this parent is null until set.
        /// </summary>
        [XmlIgnore()]
        public BatteryExplorerBO BatteryExplorerBOParent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public CSynchronizedList<LocationBO> Locations
        {
            get { return m_locations; }
            set { m_locations = value; }
        }
        #endregion

        #region public methods
        public override Object Clone()
        {
            // The object initializer runs after the default constructor, so the list that
            // Initialize created and wired is replaced by the cloned list, which has no handler
            // yet.
            CustomerBO clone = new CustomerBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (CustomerData)this.Data.Clone(),
                m_locations = (CSynchronizedList<LocationBO>)this.m_locations.Clone()
            };
            // Without this line, locations added to the clone would not get CustomerBOParent set;
            // the handler is bound to the clone, not to this object.
            clone.m_locations.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<LocationBO>>(clone.m_locations_OnItemAddedEvent);
            return clone;
        }
        #endregion
    } // end class CustomerBO
}
