using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;
using System.Threading;

namespace BLayer.VOW
{
    /// <summary>
    /// Contract for the tree running from customer through location, hardware, battery and string
    /// down to cells. It covers visiting, creating, finding, locking and persisting nodes.
    /// </summary>
    public interface IVOWMgr
    {
        #region Meta
        event EventHandler<VisitNodeEventHandlerArgs<BatteryExplorerBO>> OnVisitBatteryExplorer;

        event EventHandler<VisitNodeEventHandlerArgs<CustomerBO>> OnVisitCustomer;
        event EventHandler<VisitNodeEventHandlerArgs<LocationBO>> OnVisitLocation;
        event EventHandler<VisitNodeEventHandlerArgs<HardwareBO>> OnVisitHardware;
        event EventHandler<VisitNodeEventHandlerArgs<BatteryBO>> OnVisitBattery;
        event EventHandler<VisitNodeEventHandlerArgs<StringBO>> OnVisitString;
        event EventHandler<VisitNodeEventHandlerArgs<StringDischargeBO>> OnVisitStringDischarge;
        event EventHandler<VisitNodeEventHandlerArgs<CellBO>> OnVisitCell;
        event EventHandler<VisitNodeEventHandlerArgs<BAMBO>> OnVisitBAM;
        event EventHandler<VisitNodeEventHandlerArgs<SAMBO>> OnVisitSAM;
        event EventHandler<VisitNodeEventHandlerArgs<ActiveSessionBO>> OnVisitActiveSession;
        event EventHandler<VisitNodeEventHandlerArgs<IntertierBO>> OnVisitIntertier;

        /// <summary>
        /// Notifies interested parties that the whole VOW tree has been traversed and no longer valid.
        /// </summary>
        event EventHandler OnVOWCleared;

        /// <summary>
        /// Notifies interested parties that the whole VOW tree has been rebuilt.
        /// </summary>
        event EventHandler OnVOWRebuilt;

        /// <summary>
        /// Begin to handle VOW traversal.
        /// </summary>
        event EventHandler OnTraverseStart;
        /// <summary>
        /// Raised after traversal ends, paired with OnTraverseStart.
        /// </summary>
        event EventHandler OnTraverseFinish;
        /// <summary>
        /// Create overloads that take only a parent return a new node. The void overloads attach an
        /// existing node under the given parent.
        /// </summary>
        BatteryBO CreateBattery(HardwareBO hw);
        CustomerBO CreateCustomer();
        HardwareBO CreateHardware(LocationBO loc);
        LocationBO CreateLocation(CustomerBO cust);
        StringBO CreateString(BatteryBO bat);
        /// <summary>
        /// A discharge node can be created under either hardware or a string.
        /// </summary>
        StringDischargeBO CreateStringDischarge(HardwareBO hw);
        StringDischargeBO CreateStringDischarge(StringBO str);
        CellBO CreateCell(HardwareBO hw);
        BAMBO CreateBAM(HardwareBO hw);
        SAMBO CreateSAM(HardwareBO hw);
        ActiveSessionBO CreateActiveSession(HardwareBO hw);
        IntertierBO CreateIntertier(HardwareBO hw);

        void CreateCustomer(CustomerBO cust);
        void CreateLocation(CustomerBO cust, LocationBO loc);
        void CreateHardware(LocationBO loc, HardwareBO hw);
        void CreateBattery(HardwareBO hw, BatteryBO bat);
        void CreateString(BatteryBO bat, StringBO str);

        CustomerBO FindCustomer();
        LocationBO FindLocation();
        BatteryBO FindBatteryByID(UInt16 n_batteryID);
        BatteryBO FindBatteryByMMX(UInt16 n_batteryMMX);
        StringBO FindBatteryString(UInt16 n_batteryID, UInt16 n_stringID);
        StringBO FindBatteryStringByMMX(UInt16 n_stringMMX);
        /// <summary>
        /// Looks up by MMX. The FindCells summary limits MMX to record keeping, so use the battery,
        /// string and cell-number overload for transactions.
        /// </summary>
        CellBO FindCell(UInt16 n_cellMMX);
        List<CellBO> FindCells(UInt16 n_batteryID, UInt16 n_stringID);
        CellBO FindCell(ushort n_batteryID, ushort n_stringID, ushort n_cellNumber);
        /// <summary>
        /// Searches for cells in the VOW for a given hardware system. According to the spec:
        /// 1. Searches are by the combination of BatteryID, StringID and CellNumber, which is
        /// considered a unique identifier for cells in the entire system
        /// 2. Cell MMX is also given by the database but must only be used for record-keeping purpose,
        /// and not for system transactions such as diagnostics or status requests
        /// </summary>
        /// <param name="hw">Hardware system for search</param>
        List<CellBO> FindCells(HardwareBO hw, UInt16 n_batteryID, UInt16 n_stringID);
        /// <summary>
        /// holdLock leaves the tree locked after return, so the caller must call Unlock. sortCells
        /// orders the result.
        /// </summary>
        List<CellBO> FindCells(HardwareBO hw, UInt16 n_batteryID, UInt16 n_stringID, bool holdLock, bool sortCells);
        /// <summary>
        /// Takes a cell-number range, from cellNumFrom to cellNumTo.
        /// </summary>
        List<CellBO> FindCellRange(ushort n_batteryID, ushort n_stringID, ushort cellNumFrom, ushort cellNumTo);
        List<CellBO> FindCellsByBAM(ushort n_batteryID, ushort n_stringID, ushort n_BAM_NODE_ID);
        HardwareBO FindDefaultHardware();
        List<HardwareBO> FindAllHardware();
        IntertierBO FindIntertier(UInt16 n_intertierMMX);
        List<IntertierBO> FindIntertiers(UInt16 n_batteryID, UInt16 n_stringID, UInt16 n_BAM_NODE_ID);
        BAMBO FindBAMByNodeID(ushort n_nodeID);
        List<BAMBO> FindBAMsByAssignment(ushort n_batteryID, ushort n_stringID);
        BAMBO FindBAMByMMX(ushort n_mmx);
        List<BAMBO> FindBAMsBySAMNodeID(ushort n_nodeID);
        SAMBO FindSAMByNodeID(ushort n_nodeID);
        SAMBO FindSAMByAssignment(ushort n_batteryID, ushort n_stringID);
        SAMBO FindSAMByMMX(ushort n_mmx);
        List<SAMBO> FindAllSAMs(bool b_sortedAsInSystem);
        List<BAMBO> FindAllBAMs(bool b_sortedAsInSystem);
        List<StringBO> FindAllStrings(bool b_sortedAsInSystem);
        StringDischargeBO FindStringDischarge(ushort n_batteryID, ushort n_stringID);
        /// <summary>
        /// Lock and Unlock must be paired. Any path that locks and then throws has to unlock too.
        /// </summary>
        void Lock();
        void Unlock();

        /// <summary>
        /// Editable properties
        /// </summary>
        BatteryExplorerBO BatteryExplorer { get; set; }


        /// <summary>
        /// Deletes the node from VOW. If successful, notifies all interested parties that the VOW 
        /// tree has been modified with the DeleteVOWNode as the reason.
        /// </summary>
        bool DeleteFromVOW<T>(T vowNode);

        /// <summary>
        /// Notifies the interested parties that a node in the VOW tree (such as a Customer or a Hardware) has been modified.
        /// </summary>
        void NotifyVOWChanged<T>(T vowNode, ReasonVOWNodeVisitEnum reason);

        /// <summary>
        /// Visits all nodes in the VOW tree, beginning with the top-most node (CustomerBO) and recursively visiting
        /// all the children in the tree. For each node visited, fires an event such that all interested parties 
        /// could be notified when the event occurs.
        /// </summary>
        /// <returns>The number of nodes visited</returns>
        UInt32 TraverseAll();

        /// <summary>
        /// Removes all the nodes in the VOW tree, beginning with the top-most nodes (CustomerBO) and recursively 
        /// removing all the children contained in the node.
        /// </summary>
        void ClearAll();

        /// <summary>
        /// Once the whole VOW tree is rebuilt manually or as the result of XML deserialization, 
        /// notify all the interested parities that the VOW tree has been rebuilt.
        /// </summary>
        void NotifyVOWRebuilt();

        /// <summary>
        /// Loading replaces the tree. Listeners learn of it through NotifyVOWRebuilt.
        /// </summary>
        void Open(string configFileName);
        void Save(string configFileName);
        #endregion
    }

    /// <summary>
    /// Indicates the reason why a VOW node is visited.
    /// </summary>
    public enum ReasonVOWNodeVisitEnum
    {
        enTraverseVOW,
        enAddVOWNode,
        enDeleteVOWNode,
        enEditVOWNode,
    }
}
