using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using BLayer.Misc;
using BLayer.VOW.Entities;

namespace BLayer.VOW
{
    /// <summary>
    /// Keeps the tree of one site: BatteryExplorer, customers, locations, hardware and, under each
    /// hardware node, batteries with their strings, cells, BAMs, SAMs, discharges, sessions and
    /// intertiers. The tree is guarded by one re-entrant lock. Visit events are raised after the
    /// lock is released, because listeners may marshal to the GUI thread and wait there.
    /// The site file (*.mcfg) is the root node written by XmlSerializer.
    /// </summary>
    public class CVOWMgr : IVOWMgr
    {
        #region Private members
        private readonly object m_lock = new object();
        private BatteryExplorerBO m_batteryExplorer;
        #endregion

        #region Events
        public event EventHandler<VisitNodeEventHandlerArgs<BatteryExplorerBO>> OnVisitBatteryExplorer;
        public event EventHandler<VisitNodeEventHandlerArgs<CustomerBO>> OnVisitCustomer;
        public event EventHandler<VisitNodeEventHandlerArgs<LocationBO>> OnVisitLocation;
        public event EventHandler<VisitNodeEventHandlerArgs<HardwareBO>> OnVisitHardware;
        public event EventHandler<VisitNodeEventHandlerArgs<BatteryBO>> OnVisitBattery;
        public event EventHandler<VisitNodeEventHandlerArgs<StringBO>> OnVisitString;
        public event EventHandler<VisitNodeEventHandlerArgs<StringDischargeBO>> OnVisitStringDischarge;
        public event EventHandler<VisitNodeEventHandlerArgs<CellBO>> OnVisitCell;
        public event EventHandler<VisitNodeEventHandlerArgs<BAMBO>> OnVisitBAM;
        public event EventHandler<VisitNodeEventHandlerArgs<SAMBO>> OnVisitSAM;
        public event EventHandler<VisitNodeEventHandlerArgs<ActiveSessionBO>> OnVisitActiveSession;
        public event EventHandler<VisitNodeEventHandlerArgs<IntertierBO>> OnVisitIntertier;
        public event EventHandler OnVOWCleared;
        public event EventHandler OnVOWRebuilt;
        public event EventHandler OnTraverseStart;
        public event EventHandler OnTraverseFinish;
        #endregion

        #region Constructor
        public CVOWMgr()
        {
            m_batteryExplorer = new BatteryExplorerBO(this, new BatteryExplorerData());
            m_batteryExplorer.NodeID = Guid.NewGuid();
            m_batteryExplorer.NodeName = "BatteryExplorer";
            m_batteryExplorer.NodeCaption = "Battery Explorer";
        }
        #endregion

        #region Properties
        public BatteryExplorerBO BatteryExplorer
        {
            get { return m_batteryExplorer; }
            set { m_batteryExplorer = value; }
        }
        #endregion

        #region Lock
        public void Lock()
        {
            Monitor.Enter(m_lock);
        }

        public void Unlock()
        {
            Monitor.Exit(m_lock);
        }
        #endregion

        #region Create
        public CustomerBO CreateCustomer()
        {
            CustomerBO cust = new CustomerBO(this, new CustomerData());
            CreateCustomer(cust);
            return cust;
        }

        public LocationBO CreateLocation(CustomerBO cust)
        {
            LocationBO loc = new LocationBO(this, new LocationData());
            CreateLocation(cust, loc);
            return loc;
        }

        public HardwareBO CreateHardware(LocationBO loc)
        {
            HardwareBO hw = new HardwareBO(this, new HardwareData());
            CreateHardware(loc, hw);
            return hw;
        }

        public BatteryBO CreateBattery(HardwareBO hw)
        {
            BatteryBO bat = new BatteryBO(this, new BatteryData());
            CreateBattery(hw, bat);
            return bat;
        }

        public StringBO CreateString(BatteryBO bat)
        {
            StringBO str = new StringBO(this, new StringData());
            CreateString(bat, str);
            return str;
        }

        public void CreateCustomer(CustomerBO cust)
        {
            AddNode(cust, () => m_batteryExplorer.Customers.Add(cust));
        }

        public void CreateLocation(CustomerBO cust, LocationBO loc)
        {
            AddNode(loc, () => cust.Locations.Add(loc));
        }

        public void CreateHardware(LocationBO loc, HardwareBO hw)
        {
            AddNode(hw, () => loc.Hardware.Add(hw));
        }

        public void CreateBattery(HardwareBO hw, BatteryBO bat)
        {
            AddNode(bat, () => hw.Batteries.Add(bat));
        }

        public void CreateString(BatteryBO bat, StringBO str)
        {
            AddNode(str, () => bat.Strings.Add(str));
        }

        public StringDischargeBO CreateStringDischarge(HardwareBO hw)
        {
            StringDischargeBO dis = new StringDischargeBO(this, new StringDischargeData());
            AddNode(dis, () => hw.StringDischarges.Add(dis));
            return dis;
        }

        /// <summary>
        /// The discharge node is kept by the string's hardware (the default hardware when the
        /// string has no parents yet) and carries the string's battery and string identity.
        /// </summary>
        public StringDischargeBO CreateStringDischarge(StringBO str)
        {
            HardwareBO hw = (str.BatteryBOParent != null) ? str.BatteryBOParent.HardwareBOParent : null;
            if (hw == null)
                hw = FindDefaultHardware();
            if (hw == null)
                return null;

            StringDischargeData data = new StringDischargeData();
            data.BatteryID = str.Data.BatteryID;
            data.BatteryMMX = str.Data.BatteryMMX;
            data.StringID = str.Data.ID;
            data.StringMMX = str.Data.MMX;
            StringDischargeBO dis = new StringDischargeBO(this, data);
            AddNode(dis, () => hw.StringDischarges.Add(dis));
            return dis;
        }

        public CellBO CreateCell(HardwareBO hw)
        {
            CellBO cell = new CellBO(this, new CellData());
            AddNode(cell, () => hw.Cells.Add(cell));
            return cell;
        }

        public BAMBO CreateBAM(HardwareBO hw)
        {
            BAMBO bam = new BAMBO();
            AddNode(bam, () => hw.BAMS.Add(bam));
            return bam;
        }

        public SAMBO CreateSAM(HardwareBO hw)
        {
            SAMBO sam = new SAMBO(this, new SAMData());
            AddNode(sam, () => hw.SAMS.Add(sam));
            return sam;
        }

        public ActiveSessionBO CreateActiveSession(HardwareBO hw)
        {
            ActiveSessionBO session = new ActiveSessionBO(this, new ActiveSessionData());
            AddNode(session, () => hw.ActiveSessions.Add(session));
            return session;
        }

        public IntertierBO CreateIntertier(HardwareBO hw)
        {
            IntertierBO it = new IntertierBO(this, new IntertierData());
            AddNode(it, () => hw.Intertiers.Add(it));
            return it;
        }

        /// <summary>
        /// Gives the node this manager and an identity, adds it (the list's event sets the parent
        /// link) and tells the listeners with enAddVOWNode.
        /// </summary>
        private void AddNode<TData>(BaseBO<TData> node, Action add) where TData : IVOWNodeData, new()
        {
            Lock();
            try
            {
                node.VOWMgr = this;
                if (node.NodeID == Guid.Empty)
                    node.NodeID = Guid.NewGuid();
                add();
            }
            finally
            {
                Unlock();
            }
            FireVisit(node, ReasonVOWNodeVisitEnum.enAddVOWNode);
        }
        #endregion

        #region Find
        public CustomerBO FindCustomer()
        {
            Lock();
            try
            {
                return (m_batteryExplorer.Customers.Count > 0) ? m_batteryExplorer.Customers[0] : null;
            }
            finally
            {
                Unlock();
            }
        }

        public LocationBO FindLocation()
        {
            Lock();
            try
            {
                foreach (CustomerBO cust in m_batteryExplorer.Customers)
                    if (cust.Locations.Count > 0)
                        return cust.Locations[0];
                return null;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// The first hardware node of the site, which is the monitor the program works with.
        /// </summary>
        public HardwareBO FindDefaultHardware()
        {
            List<HardwareBO> all = FindAllHardware();
            return (all.Count > 0) ? all[0] : null;
        }

        public List<HardwareBO> FindAllHardware()
        {
            List<HardwareBO> found = new List<HardwareBO>();
            Lock();
            try
            {
                foreach (CustomerBO cust in m_batteryExplorer.Customers)
                    foreach (LocationBO loc in cust.Locations)
                        found.AddRange(loc.Hardware);
            }
            finally
            {
                Unlock();
            }
            return found;
        }

        /// <summary>
        /// Collects, over every hardware node, the items of one child list that match.
        /// </summary>
        private List<T> FindAll<T>(Func<HardwareBO, IEnumerable<T>> children, Predicate<T> match)
        {
            List<T> found = new List<T>();
            Lock();
            try
            {
                foreach (HardwareBO hw in FindAllHardware())
                    foreach (T item in children(hw))
                        if (match(item))
                            found.Add(item);
            }
            finally
            {
                Unlock();
            }
            return found;
        }

        private T FindFirst<T>(Func<HardwareBO, IEnumerable<T>> children, Predicate<T> match) where T : class
        {
            List<T> found = FindAll(children, match);
            return (found.Count > 0) ? found[0] : null;
        }

        /// <summary>
        /// The strings of the batteries with this ID, or of every battery when the ID is -1.
        /// </summary>
        private static IEnumerable<StringBO> StringsOf(HardwareBO hw, int n_batteryID)
        {
            foreach (BatteryBO bat in hw.Batteries)
                if (n_batteryID < 0 || bat.Data.ID == n_batteryID)
                    foreach (StringBO str in bat.Strings)
                        yield return str;
        }

        public BatteryBO FindBatteryByID(UInt16 n_batteryID)
        {
            return FindFirst<BatteryBO>(hw => hw.Batteries, b => b.Data.ID == n_batteryID);
        }

        public BatteryBO FindBatteryByMMX(UInt16 n_batteryMMX)
        {
            return FindFirst<BatteryBO>(hw => hw.Batteries, b => b.Data.MMX == n_batteryMMX);
        }

        /// <summary>
        /// The string with this ID under the battery with this ID.
        /// </summary>
        public StringBO FindBatteryString(UInt16 n_batteryID, UInt16 n_stringID)
        {
            return FindFirst<StringBO>(hw => StringsOf(hw, n_batteryID), s => s.Data.ID == n_stringID);
        }

        public StringBO FindBatteryStringByMMX(UInt16 n_stringMMX)
        {
            return FindFirst<StringBO>(hw => StringsOf(hw, -1), s => s.Data.MMX == n_stringMMX);
        }

        public List<StringBO> FindStrings(UInt16 n_batteryID)
        {
            return FindAll<StringBO>(hw => StringsOf(hw, n_batteryID), s => true);
        }

        public List<StringBO> FindAllStrings(bool b_sortedAsInSystem)
        {
            List<StringBO> found = FindAll<StringBO>(hw => StringsOf(hw, -1), s => true);
            if (b_sortedAsInSystem)
                found.Sort((a, b) => a.Data.MMX.CompareTo(b.Data.MMX));
            return found;
        }

        public StringDischargeBO FindStringDischarge(ushort n_batteryID, ushort n_stringID)
        {
            return FindFirst<StringDischargeBO>(hw => hw.StringDischarges, d => d.Data.BatteryID == n_batteryID && d.Data.StringID == n_stringID);
        }

        public CellBO FindCell(UInt16 n_cellMMX)
        {
            return FindFirst<CellBO>(hw => hw.Cells, c => c.Data.MMX == n_cellMMX);
        }

        public CellBO FindCell(ushort n_batteryID, ushort n_stringID, ushort n_cellNumber)
        {
            return FindFirst<CellBO>(hw => hw.Cells, c => c.Data.BatteryID == n_batteryID && c.Data.StringID == n_stringID && c.Data.CellNumber == n_cellNumber);
        }

        public List<CellBO> FindCells(UInt16 n_batteryID, UInt16 n_stringID)
        {
            return FindCells(FindDefaultHardware(), n_batteryID, n_stringID, false, true);
        }

        public List<CellBO> FindCells(HardwareBO hw, UInt16 n_batteryID, UInt16 n_stringID)
        {
            return FindCells(hw, n_batteryID, n_stringID, false, true);
        }

        /// <summary>
        /// Cells of one string, in cell-number order when sortCells is set. With holdLock the
        /// tree stays locked on return and the caller must call Unlock.
        /// </summary>
        public List<CellBO> FindCells(HardwareBO hw, UInt16 n_batteryID, UInt16 n_stringID, bool holdLock, bool sortCells)
        {
            List<CellBO> found = new List<CellBO>();
            Lock();
            try
            {
                if (hw != null)
                {
                    foreach (CellBO c in hw.Cells)
                        if (c.Data.BatteryID == n_batteryID && c.Data.StringID == n_stringID)
                            found.Add(c);
                }
                if (sortCells)
                    found.Sort((a, b) => a.Data.CellNumber.CompareTo(b.Data.CellNumber));
            }
            finally
            {
                if (!holdLock)
                    Unlock();
            }
            return found;
        }

        public List<CellBO> FindCellRange(ushort n_batteryID, ushort n_stringID, ushort cellNumFrom, ushort cellNumTo)
        {
            return FindCells(n_batteryID, n_stringID).FindAll(c => c.Data.CellNumber >= cellNumFrom && c.Data.CellNumber <= cellNumTo);
        }

        /// <summary>
        /// Cells whose intertier ID is set (neither 0 nor Constants.UnavailableFieldValue).
        /// </summary>
        public List<CellBO> FindIntertierCells(ushort n_batteryID, ushort n_stringID)
        {
            return FindCells(n_batteryID, n_stringID).FindAll(c => c.Data.IntertierID != 0 && c.Data.IntertierID != Constants.UnavailableFieldValue);
        }

        /// <summary>
        /// The BAMs of a string, in sequence order, monitor its cells in runs numbered from 1:
        /// BAMs of 16 and 8 cells hold cells 1-16 and 17-24.
        /// </summary>
        public List<CellBO> FindCellsByBAM(ushort n_batteryID, ushort n_stringID, ushort n_BAM_NODE_ID)
        {
            int first = 1;
            foreach (BAMBO bam in FindBAMsByAssignment(n_batteryID, n_stringID))
            {
                int last = first + bam.Data.CellCountMonitored - 1;
                if (bam.Data.BAM_NODE_ID == n_BAM_NODE_ID)
                    return FindCellRange(n_batteryID, n_stringID, (ushort)first, (ushort)last);
                first = last + 1;
            }
            return new List<CellBO>();
        }

        public BAMBO FindBamByCellAssignment(ushort n_cellNumber, ushort n_batteryID, ushort n_stringID)
        {
            int first = 1;
            foreach (BAMBO bam in FindBAMsByAssignment(n_batteryID, n_stringID))
            {
                int last = first + bam.Data.CellCountMonitored - 1;
                if (n_cellNumber >= first && n_cellNumber <= last)
                    return bam;
                first = last + 1;
            }
            return null;
        }

        public IntertierBO FindIntertier(UInt16 n_intertierMMX)
        {
            return FindFirst<IntertierBO>(hw => hw.Intertiers, i => i.Data.Intertier_MMX == n_intertierMMX);
        }

        public List<IntertierBO> FindIntertiers(UInt16 n_batteryID, UInt16 n_stringID, UInt16 n_BAM_NODE_ID)
        {
            return FindAll<IntertierBO>(hw => hw.Intertiers, i => i.Data.BatteryID == n_batteryID && i.Data.StringID == n_stringID && i.Data.BAM_NODE_ID == n_BAM_NODE_ID);
        }

        public BAMBO FindBAMByNodeID(ushort n_nodeID)
        {
            return FindFirst<BAMBO>(hw => hw.BAMS, b => b.Data.BAM_NODE_ID == n_nodeID);
        }

        public BAMBO FindBAMByMMX(ushort n_mmx)
        {
            return FindFirst<BAMBO>(hw => hw.BAMS, b => b.Data.MMX == n_mmx);
        }

        public List<BAMBO> FindBAMsBySAMNodeID(ushort n_nodeID)
        {
            return FindAll<BAMBO>(hw => hw.BAMS, b => b.Data.SAM_NODE_ID == n_nodeID);
        }

        public List<BAMBO> FindBAMsByAssignment(ushort n_batteryID, ushort n_stringID)
        {
            List<BAMBO> found = FindAll<BAMBO>(hw => hw.BAMS, b => b.Data.AssignedBatteryID == n_batteryID && b.Data.AssignedStringID == n_stringID);
            found.Sort((a, b) => a.Data.SequenceNumber.CompareTo(b.Data.SequenceNumber));
            return found;
        }

        public List<BAMBO> FindAllBAMs(bool b_sortedAsInSystem)
        {
            List<BAMBO> found = FindAll<BAMBO>(hw => hw.BAMS, b => true);
            if (b_sortedAsInSystem)
                found.Sort((a, b) => a.Data.MMX.CompareTo(b.Data.MMX));
            return found;
        }

        public SAMBO FindSAMByNodeID(ushort n_nodeID)
        {
            return FindFirst<SAMBO>(hw => hw.SAMS, s => s.Data.SAM_NODE_ID == n_nodeID);
        }

        public SAMBO FindSAMByAssignment(ushort n_batteryID, ushort n_stringID)
        {
            return FindFirst<SAMBO>(hw => hw.SAMS, s => s.Data.AssignedBatteryID == n_batteryID && s.Data.AssignedStringID == n_stringID);
        }

        public SAMBO FindSAMByMMX(ushort n_mmx)
        {
            return FindFirst<SAMBO>(hw => hw.SAMS, s => s.Data.MMX == n_mmx);
        }

        public List<SAMBO> FindAllSAMs(bool b_sortedAsInSystem)
        {
            List<SAMBO> found = FindAll<SAMBO>(hw => hw.SAMS, s => true);
            if (b_sortedAsInSystem)
                found.Sort((a, b) => a.Data.MMX.CompareTo(b.Data.MMX));
            return found;
        }

        /// <summary>
        /// Orders SAMs by their sequence number in the monitor's chain.
        /// </summary>
        public class CompareSAMBySequenceNumber : IComparer<SAMBO>
        {
            public int Compare(SAMBO x, SAMBO y)
            {
                return x.Data.SequenceNumber.CompareTo(y.Data.SequenceNumber);
            }
        }
        #endregion

        #region Delete, notify, traverse
        /// <summary>
        /// Removes the node from the list of its parent and tells the listeners with
        /// enDeleteVOWNode. Returns false when the node is not in the tree.
        /// </summary>
        public bool DeleteFromVOW<T>(T vowNode)
        {
            object node = vowNode;
            bool removed = false;
            Lock();
            try
            {
                if (node is CustomerBO)
                    removed = m_batteryExplorer.Customers.Remove((CustomerBO)node);
                else if (node is LocationBO)
                    removed = Remove(((LocationBO)node).CustomerBOParent, p => p.Locations, (LocationBO)node);
                else if (node is HardwareBO)
                    removed = Remove(((HardwareBO)node).LocationBOParent, p => p.Hardware, (HardwareBO)node);
                else if (node is BatteryBO)
                    removed = Remove(((BatteryBO)node).HardwareBOParent, p => p.Batteries, (BatteryBO)node);
                else if (node is StringBO)
                    removed = Remove(((StringBO)node).BatteryBOParent, p => p.Strings, (StringBO)node);
                else if (node is StringDischargeBO)
                    removed = Remove(((StringDischargeBO)node).HardwareBOParent, p => p.StringDischarges, (StringDischargeBO)node);
                else if (node is CellBO)
                    removed = Remove(((CellBO)node).HardwareBOParent, p => p.Cells, (CellBO)node);
                else if (node is BAMBO)
                    removed = Remove(((BAMBO)node).HardwareBOParent, p => p.BAMS, (BAMBO)node);
                else if (node is SAMBO)
                    removed = Remove(((SAMBO)node).HardwareBOParent, p => p.SAMS, (SAMBO)node);
                else if (node is ActiveSessionBO)
                    removed = Remove(((ActiveSessionBO)node).HardwareBOParent, p => p.ActiveSessions, (ActiveSessionBO)node);
                else if (node is IntertierBO)
                    removed = Remove(((IntertierBO)node).HardwareBOParent, p => p.Intertiers, (IntertierBO)node);
            }
            finally
            {
                Unlock();
            }
            if (removed)
                FireVisit(node, ReasonVOWNodeVisitEnum.enDeleteVOWNode);
            return removed;
        }

        private static bool Remove<P, T>(P parent, Func<P, CSynchronizedList<T>> list, T node) where P : class
        {
            return (parent != null) && list(parent).Remove(node);
        }

        public void NotifyVOWChanged<T>(T vowNode, ReasonVOWNodeVisitEnum reason)
        {
            FireVisit(vowNode, reason);
        }

        /// <summary>
        /// Visits every node, parents before their children, with enTraverseVOW as the reason.
        /// </summary>
        public UInt32 TraverseAll()
        {
            List<object> nodes = new List<object>();
            Lock();
            try
            {
                nodes.Add(m_batteryExplorer);
                foreach (CustomerBO cust in m_batteryExplorer.Customers)
                {
                    nodes.Add(cust);
                    foreach (LocationBO loc in cust.Locations)
                    {
                        nodes.Add(loc);
                        foreach (HardwareBO hw in loc.Hardware)
                        {
                            nodes.Add(hw);
                            foreach (BatteryBO bat in hw.Batteries)
                            {
                                nodes.Add(bat);
                                nodes.AddRange(bat.Strings.ToArray());
                            }
                            nodes.AddRange(hw.StringDischarges.ToArray());
                            nodes.AddRange(hw.Cells.ToArray());
                            nodes.AddRange(hw.BAMS.ToArray());
                            nodes.AddRange(hw.SAMS.ToArray());
                            nodes.AddRange(hw.ActiveSessions.ToArray());
                            nodes.AddRange(hw.Intertiers.ToArray());
                        }
                    }
                }
            }
            finally
            {
                Unlock();
            }

            Fire(OnTraverseStart);
            foreach (object node in nodes)
                FireVisit(node, ReasonVOWNodeVisitEnum.enTraverseVOW);
            Fire(OnTraverseFinish);
            return (UInt32)nodes.Count;
        }

        public void ClearAll()
        {
            Lock();
            try
            {
                m_batteryExplorer.Customers.Clear();
            }
            finally
            {
                Unlock();
            }
            Fire(OnVOWCleared);
        }

        /// <summary>
        /// The listeners build their views from a full traversal, then learn it is complete.
        /// </summary>
        public void NotifyVOWRebuilt()
        {
            TraverseAll();
            Fire(OnVOWRebuilt);
        }

        private void Fire(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void Fire<T>(EventHandler<VisitNodeEventHandlerArgs<T>> handler, T node, ReasonVOWNodeVisitEnum reason)
        {
            if (handler != null)
                handler(this, new VisitNodeEventHandlerArgs<T>(node, reason));
        }

        private void FireVisit(object node, ReasonVOWNodeVisitEnum reason)
        {
            if (node is BatteryExplorerBO) Fire(OnVisitBatteryExplorer, (BatteryExplorerBO)node, reason);
            else if (node is CustomerBO) Fire(OnVisitCustomer, (CustomerBO)node, reason);
            else if (node is LocationBO) Fire(OnVisitLocation, (LocationBO)node, reason);
            else if (node is HardwareBO) Fire(OnVisitHardware, (HardwareBO)node, reason);
            else if (node is BatteryBO) Fire(OnVisitBattery, (BatteryBO)node, reason);
            else if (node is StringBO) Fire(OnVisitString, (StringBO)node, reason);
            else if (node is StringDischargeBO) Fire(OnVisitStringDischarge, (StringDischargeBO)node, reason);
            else if (node is CellBO) Fire(OnVisitCell, (CellBO)node, reason);
            else if (node is BAMBO) Fire(OnVisitBAM, (BAMBO)node, reason);
            else if (node is SAMBO) Fire(OnVisitSAM, (SAMBO)node, reason);
            else if (node is ActiveSessionBO) Fire(OnVisitActiveSession, (ActiveSessionBO)node, reason);
            else if (node is IntertierBO) Fire(OnVisitIntertier, (IntertierBO)node, reason);
        }
        #endregion

        #region Open and Save
        /// <summary>
        /// Reads the site file and replaces the tree. The parent links and the manager are not
        /// in the file, so they are set again on every node.
        /// </summary>
        public void Open(string configFileName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(BatteryExplorerBO));
            BatteryExplorerBO root;
            using (XmlReader reader = XmlReader.Create(configFileName))
            {
                root = (BatteryExplorerBO)xs.Deserialize(reader);
            }

            Lock();
            try
            {
                root.VOWMgr = this;
                foreach (CustomerBO cust in root.Customers)
                {
                    cust.VOWMgr = this;
                    cust.BatteryExplorerBOParent = root;
                    foreach (LocationBO loc in cust.Locations)
                    {
                        loc.VOWMgr = this;
                        loc.CustomerBOParent = cust;
                        foreach (HardwareBO hw in loc.Hardware)
                        {
                            hw.VOWMgr = this;
                            hw.LocationBOParent = loc;
                            foreach (BatteryBO bat in hw.Batteries)
                            {
                                bat.VOWMgr = this;
                                bat.HardwareBOParent = hw;
                                foreach (StringBO str in bat.Strings)
                                {
                                    str.VOWMgr = this;
                                    str.BatteryBOParent = bat;
                                }
                            }
                            foreach (StringDischargeBO d in hw.StringDischarges) { d.VOWMgr = this; d.HardwareBOParent = hw; }
                            foreach (CellBO c in hw.Cells) { c.VOWMgr = this; c.HardwareBOParent = hw; }
                            foreach (BAMBO b in hw.BAMS) { b.VOWMgr = this; b.HardwareBOParent = hw; }
                            foreach (SAMBO s in hw.SAMS) { s.VOWMgr = this; s.HardwareBOParent = hw; }
                            foreach (ActiveSessionBO a in hw.ActiveSessions) { a.VOWMgr = this; a.HardwareBOParent = hw; }
                            foreach (IntertierBO i in hw.Intertiers) { i.VOWMgr = this; i.HardwareBOParent = hw; }
                            foreach (StringMemoBO m in hw.StringMemos) { m.VOWMgr = this; m.HardwareBOParent = hw; }
                            foreach (CellMemoBO m in hw.CellMemos) { m.VOWMgr = this; }
                        }
                    }
                }
                m_batteryExplorer = root;
            }
            finally
            {
                Unlock();
            }
        }

        public void Save(string configFileName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(BatteryExplorerBO));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            Lock();
            try
            {
                using (XmlWriter writer = XmlWriter.Create(configFileName, settings))
                {
                    xs.Serialize(writer, m_batteryExplorer);
                }
            }
            finally
            {
                Unlock();
            }
        }
        #endregion
    }
}
