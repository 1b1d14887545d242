/*
 * Keeps per-node lists of pending configuration-number and ripple-frequency changes.
 * SaveConfigChange and SaveFreqChange keep at most one record per SAM node: a later save for the
 * same node updates that record's new value, or drops the record when the new value equals the
 * original passed in. Callers read the live lists through the getters, look up one node's record
 * by ID, or remove the records for a set of node IDs. The two lists are independent, and clearing
 * one leaves the other as it is.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using BLayer.HW;
using BLayer.VOW;
using BLayer;
using BLayer.VOW.Entities;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// Pending configuration number change for one node, keeping the original number so a change
    /// set back to it can be dropped.
    /// </summary>
    public class NodeConfigNumberChangeData
    {
        /// <summary>
        /// Key of the record; every lookup and removal matches a node ID against this value.
        /// </summary>
        public uint SAMNodeID;
        public EnumSamDeviceType SamDeviceType;
        /// <summary>
        /// Set only by the constructor; later saves change NewConfigNumber alone.
        /// </summary>
        public int OriginalConfigNumber;
        public int NewConfigNumber;

        public NodeConfigNumberChangeData(uint SAMNodeID, EnumSamDeviceType SamDeviceType, int origConfigNumber, int newConfigNumber)
        {
            this.SamDeviceType = SamDeviceType;
            this.SAMNodeID = SAMNodeID;
            OriginalConfigNumber = origConfigNumber;
            NewConfigNumber = newConfigNumber;
        }
    }

    /// <summary>
    /// Frequency counterpart of NodeConfigNumberChangeData: one pending ripple-frequency change for
    /// a node, with the frequency it started from.
    /// </summary>
    public class NodeFrequencyChangeData
    {
        public uint SAMNodeID;
        public EnumSamDeviceType SamDeviceType;
        public ChargerRippleFrequency OriginalFrequency;
        public ChargerRippleFrequency NewFrequency;

        public NodeFrequencyChangeData(uint SAMNodeID, EnumSamDeviceType SamDeviceType, ChargerRippleFrequency origFrequency, ChargerRippleFrequency newFrequency)
        {
            this.SamDeviceType = SamDeviceType;
            this.SAMNodeID = SAMNodeID;
            OriginalFrequency = origFrequency;
            NewFrequency = newFrequency;
        }
    }

    public class NodeConfigChanges
    {
        /// <summary>
        /// Filled through SaveConfigChange, which adds a record only when the node has none yet.
        /// </summary>
        private List<NodeConfigNumberChangeData> NodeConfigIndexChangeList;
        private List<NodeFrequencyChangeData> NodeFrequencyChangeList;

        public NodeConfigChanges()
        {
            NodeConfigIndexChangeList = new List<NodeConfigNumberChangeData>();
            NodeFrequencyChangeList = new List<NodeFrequencyChangeData>();
        }

        /// <summary>
        /// Returns the live list, not a copy, so anything the caller adds or removes changes this
        /// object's state.
        /// </summary>
        public List<NodeConfigNumberChangeData> GetNodeConfigChangeData()
        {
            return NodeConfigIndexChangeList;
        }

        public List<NodeFrequencyChangeData> GetNodeFrequencyChangeData()
        {
            return NodeFrequencyChangeList;
        }

        /// <summary>
        /// Clears only the config-number list; pending frequency changes stay.
        /// </summary>
        public void ClearNodeConfigChanges()
        {
            NodeConfigIndexChangeList.Clear();
        }

        /// <summary>
        /// Drops pending config-number records whose node ID is in changed_SAM_NODE_IDs; the int
        /// IDs are compared numerically with the uint keys.
        /// </summary>
        public void RemoveConfigChanges(List<int> changed_SAM_NODE_IDs)
        {
            IVOWMgr vowMgr = SystemControllerClass.Instance.VOW;

            // Remove overlapped entries from Config Change
            foreach (int nodeId in changed_SAM_NODE_IDs)
                for (int i = 0; i < NodeConfigIndexChangeList.Count; i++)
                {
                    if (nodeId == NodeConfigIndexChangeList[i].SAMNodeID)
                        NodeConfigIndexChangeList.Remove(NodeConfigIndexChangeList[i]);
                }

        }

        /// <summary>
        /// Same removal as RemoveConfigChanges, applied to the frequency list.
        /// </summary>
        public void RemoveFreqChanges(List<int> changed_SAM_NODE_IDs)
        {
            IVOWMgr vowMgr = SystemControllerClass.Instance.VOW;

            // Remove overlapped entries from Freq Change
            foreach (int nodeId in changed_SAM_NODE_IDs)
                for (int i = 0; i < NodeFrequencyChangeList.Count; i++)
                {
                    if (nodeId == NodeFrequencyChangeList[i].SAMNodeID)
                        NodeFrequencyChangeList.Remove(NodeFrequencyChangeList[i]);
                }


        }

        /// <summary>
        /// Linear search that returns the first record for the node, or null when no change is
        /// pending for it.
        /// </summary>
        public NodeConfigNumberChangeData GetNodeConfigChangeData(int SAMNodeID)
        {
            IVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
            foreach (NodeConfigNumberChangeData NodeConfigChangeData in NodeConfigIndexChangeList)
            {
                if (SAMNodeID == NodeConfigChangeData.SAMNodeID)
                    return NodeConfigChangeData;
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetNodeConfigChangeData, over the frequency list.
        /// </summary>
        public NodeFrequencyChangeData GetNodeFreqChangeData(int SAMNodeID)
        {
            IVOWMgr vowMgr = SystemControllerClass.Instance.VOW;
            foreach (NodeFrequencyChangeData NodeFreqChangeData in NodeFrequencyChangeList)
            {
                if (NodeFreqChangeData.SAMNodeID == SAMNodeID)
                    return NodeFreqChangeData;
            }
            return null;
        }


        /// <summary>
        /// Example for node 5: saving 2→3 adds a record {orig 2, new 3}; saving again with orig 2
        /// and new 4 sets NewConfigNumber to 4; saving with orig 2 and new 2 removes the record.
        /// </summary>
        public void SaveConfigChange(uint SAM_NODE_ID, EnumSamDeviceType samDevType, int origConfigNum, int newConfigNum)
        {
            bool DataExists = false;

            for (int i = 0; i < NodeConfigIndexChangeList.Count; i++)
            {
                if (SAM_NODE_ID == NodeConfigIndexChangeList[i].SAMNodeID)
                {
                    DataExists = true;
                    // The test uses the origConfigNum passed in, not the OriginalConfigNumber
                    // stored in the record.
                    if (origConfigNum == newConfigNum)  // Remove duplicating record if back to Original Value
                        NodeConfigIndexChangeList.Remove(NodeConfigIndexChangeList[i]);
                    else
                        NodeConfigIndexChangeList[i].NewConfigNumber = newConfigNum;                    // change Record in Config Change
                }
            }

            // With no record for the node, the change is added as given, even when both numbers
            // are equal.
            if (DataExists == false)
            {
                NodeConfigNumberChangeData NodeConfigIndexChange = new NodeConfigNumberChangeData(SAM_NODE_ID, samDevType, origConfigNum, newConfigNum);
                NodeConfigIndexChangeList.Add(NodeConfigIndexChange);                      // Add to Config Change
            }
        }

        /// <summary>
        /// Same update, drop or add rule as SaveConfigChange, applied to ripple frequencies.
        /// </summary>
        public void SaveFreqChange(uint SAM_NODE_ID, EnumSamDeviceType samDevType, ChargerRippleFrequency origFreq, ChargerRippleFrequency newFreq)
        {
            bool DataExists = false;

            for (int i = 0; i < NodeFrequencyChangeList.Count; i++)
            {
                if (SAM_NODE_ID == NodeFrequencyChangeList[i].SAMNodeID)
                {
                    DataExists = true;
                    // As in SaveConfigChange, origFreq from the caller decides the removal, not
                    // the stored OriginalFrequency.
                    if (origFreq == newFreq)  // Remove duplicate if change removed
                        NodeFrequencyChangeList.Remove(NodeFrequencyChangeList[i]);
                    else
                        NodeFrequencyChangeList[i].NewFrequency = newFreq;                    // change Record in Config Change
                }
            }

            if (DataExists == false)
            {
                NodeFrequencyChangeData NodeFrequencyChange = new NodeFrequencyChangeData(SAM_NODE_ID, samDevType, origFreq, newFreq);
                NodeFrequencyChangeList.Add(NodeFrequencyChange);                      // Add to Config Change
            }

        }

    }
}
