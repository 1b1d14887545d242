namespace BLayer.VOW.Entities
{
    using System; 
    using System.Collections.Generic;   
    using System.Xml.Serialization;

    using BLayer;

    /// <summary>
    /// A hardware node in the business layer. It owns its child collections and makes itself the
    /// parent of each item added to the collections wired in Initialize.
    /// </summary>
    [Serializable]
    public class HardwareBO : BaseBO<HardwareData>
    {
        #region variables
        // Location Node attached to      
        private LocationBO m_parent = null;

        // Collection of Batteries in Hardware Node
        private CSynchronizedList<BatteryBO> m_batteries = null;

        // Collection of Battery Cells in Hardware Node
        private CSynchronizedList<CellBO> m_cells = null;

        // Collection of Battery String Discharge Configruation
        private CSynchronizedList<StringDischargeBO> m_stringDischarges = null;

        // Collection of BAMs in Hardware Node
        private CSynchronizedList<BAMBO> m_bams = null;

        // Collection of SAMDs in Hardware Node
        private CSynchronizedList<SAMBO> m_sams = null;

        // Biz Layer node that holds the sessions available on Base Cards 
        private CSynchronizedList<ActiveSessionBO> m_activeSessions = null;        

        // Currently Active sessions
        private ActiveSessionData m_currentSessionData;        

        // Collection of Intertiers in Hardware Node
        private CSynchronizedList<IntertierBO> m_intertiers = null;           

        // The String Memo Data for Intertier
        private CSynchronizedList<StringMemoBO> m_StringMemos = null;

        // The Cell Memo Data for Intertier
        private CSynchronizedList<CellMemoBO> m_CellMemos = null;

        /// <summary>
        /// Excluded from XML serialization, so it is always 0 after deserialization and after
        /// Clone.
        /// </summary>
        private uint m_NumCurrentCovsToProcess = 0;        
        #endregion

        #region constructors               
        public HardwareBO() : base()
        {
            // Both constructors must call Initialize. Otherwise the lists are null and no
            // parent-setting handlers are attached.
            Initialize();
        }

        public HardwareBO(IVOWMgr vowMgr, HardwareData data) : base(vowMgr, data)
        {            
            Initialize();
        }

        /// <summary>
        /// Initializes the cSynchonrinzedLists and sets up the OnItemAdded event listeners
        /// </summary>
        private void Initialize()
        {
            // Each list is created fresh here, so the handlers attached below are bound to these
            // instances only.
            m_batteries = new CSynchronizedList<BatteryBO>();
            m_cells = new CSynchronizedList<CellBO>();
            m_stringDischarges = new CSynchronizedList<StringDischargeBO>();
            m_bams = new CSynchronizedList<BAMBO>();
            m_sams = new CSynchronizedList<SAMBO>();
            m_activeSessions = new CSynchronizedList<ActiveSessionBO>();
            m_intertiers = new CSynchronizedList<IntertierBO>();
            // The memo lists get no OnItemAdded handler, so items added to them do not have
            // HardwareBOParent set.
            m_StringMemos = new CSynchronizedList<StringMemoBO>();
            m_CellMemos = new CSynchronizedList<CellMemoBO>();
            m_currentSessionData = new ActiveSessionData();

            AttachItemAddedHandlers();
        }

        /// <summary>
        /// Sets up the event listeners on the synchronized lists so parent gets set to current HardwareBO
        /// </summary>
        private void AttachItemAddedHandlers()
        {
            m_batteries.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<BatteryBO>>(m_batteries_OnItemAddedEvent);
            // These handlers stay on the list instances, not on the properties. If a list is
            // replaced through its setter, the new list has no handler, and items added to it
            // later do not get their parent set. Clone attaches handlers to its copied lists.
            m_cells.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<CellBO>>(m_cells_OnItemAddedEvent);
            m_stringDischarges.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<StringDischargeBO>>(m_stringDischarges_OnItemAddedEvent);
            m_bams.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<BAMBO>>(m_bams_OnItemAddedEvent);
            m_sams.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<SAMBO>>(m_sams_OnItemAddedEvent);
            m_activeSessions.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<ActiveSessionBO>>(m_activeSessions_OnItemAddedEvent);
            m_intertiers.OnItemAddedEvent += new EventHandler<ItemAddedEventArgs<IntertierBO>>(m_intertiers_OnItemAddedEvent);
        }

        void m_intertiers_OnItemAddedEvent(object sender, ItemAddedEventArgs<IntertierBO> e)
        {
            // Keeps the back-reference consistent with the list that holds the item. Without it,
            // the item cannot reach this node.
            e.Item.HardwareBOParent = this;
        }

        void m_activeSessions_OnItemAddedEvent(object sender, ItemAddedEventArgs<ActiveSessionBO> e)
        {
            e.Item.HardwareBOParent = this;
        }

        void m_sams_OnItemAddedEvent(object sender, ItemAddedEventArgs<SAMBO> e)
        {
            e.Item.HardwareBOParent = this;
        }

        void m_bams_OnItemAddedEvent(object sender, ItemAddedEventArgs<BAMBO> e)
        {
            e.Item.HardwareBOParent = this;
        }

        void m_stringDischarges_OnItemAddedEvent(object sender, ItemAddedEventArgs<StringDischargeBO> e)
        {
            e.Item.HardwareBOParent = this;
        }

        void m_cells_OnItemAddedEvent(object sender, ItemAddedEventArgs<CellBO> e)
        {
            e.Item.HardwareBOParent = this;
        }

        void m_batteries_OnItemAddedEvent(object sender, ItemAddedEventArgs<BatteryBO> e)
        {
            e.Item.HardwareBOParent = this;
        }
        #endregion

        #region accessors

        [XmlIgnore]
        public uint NumCurrentCovsToProcess
        {
            get { return m_NumCurrentCovsToProcess; }
            set { m_NumCurrentCovsToProcess = value; }
        }

        /// <summary>
        /// Excluded from XML, like the other parent link, so that serialization does not follow the
        /// cycle from this node to its location and back. It is null after deserialization until
        /// something sets it.
        /// </summary>
        [XmlIgnore]
        public LocationBO LocationBOParent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }      

        /// <summary>
        /// C-Synchronized List (thread safe) of Batteries in Hardware Node
        /// </summary>
        public CSynchronizedList<BatteryBO> Batteries
        {
            get { return m_batteries; }
            set { m_batteries = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of Battery Cells
        /// </summary>
        public CSynchronizedList<CellBO> Cells
        {
            get { return m_cells; }
            set { m_cells = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of String Discharge
        /// </summary>
        public CSynchronizedList<StringDischargeBO> StringDischarges
        {
            get { return m_stringDischarges; }
            set { m_stringDischarges = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of Battery Monitors
        /// </summary>
        public CSynchronizedList<BAMBO> BAMS
        {
            get { return m_bams; }
            set { m_bams = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of String Monitors
        /// </summary>
        public CSynchronizedList<SAMBO> SAMS
        {
            get { return m_sams; }
            set { m_sams = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of String Memos
        /// </summary>
        public CSynchronizedList<StringMemoBO> StringMemos
        {
            get { return m_StringMemos; }
            set { m_StringMemos = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of Cell Memos
        /// </summary>
        public CSynchronizedList<CellMemoBO> CellMemos
        {
            get { return m_CellMemos; }
            set { m_CellMemos = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of Active Sessions in this Hardware 
        /// </summary>
        public CSynchronizedList<ActiveSessionBO> ActiveSessions
        {
            get { return m_activeSessions; }
            set { m_activeSessions = value; }
        }

        /// <summary>
        /// Session currently running on the Hardware Node
        /// </summary> 
        public ActiveSessionData CurrentSessionInfo
        {
            get { return m_currentSessionData; }
            set { m_currentSessionData = value; }
        }

        /// <summary>
        /// C-Synchronized List (thread safe) of Intertiers in this Hardware 
        /// </summary>
        public CSynchronizedList<IntertierBO> Intertiers
        {
            get { return m_intertiers; }
            set { m_intertiers = value; }
        }
        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // The copy gets a new NodeID, so it is a separate node and not an alias of this one.
            // LocationBOParent and NumCurrentCovsToProcess are not copied. The memo lists are also
            // left out, so the clone keeps the empty memo lists created by its constructor.
            HardwareBO clone = new HardwareBO
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (HardwareData)Data.Clone(),                
                CurrentSessionInfo = (ActiveSessionData)this.CurrentSessionInfo.Clone(),
                m_batteries = (CSynchronizedList<BatteryBO>)m_batteries.Clone(),
                m_cells = (CSynchronizedList<CellBO>)m_cells.Clone(),
                m_stringDischarges = (CSynchronizedList<StringDischargeBO>)this.m_stringDischarges.Clone(),                                             
                m_bams = (CSynchronizedList<BAMBO>)this.m_bams.Clone(),
                m_sams = (CSynchronizedList<SAMBO>)this.m_sams.Clone(),
                m_activeSessions = (CSynchronizedList<ActiveSessionBO>)this.m_activeSessions.Clone(),                                
                m_intertiers = (CSynchronizedList<IntertierBO>)m_intertiers.Clone()
            };
            clone.AttachItemAddedHandlers();
            return clone;
        }
        #endregion
    }
}
