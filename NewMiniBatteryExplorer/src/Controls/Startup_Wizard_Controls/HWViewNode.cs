using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BLayer.VOW.Entities;
using CustomUIControls1.utils;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// One device (linker, SAM or BAM) drawn in the hardware map, with the battery string it is
    /// assigned to. Tag carries the device's business object (HardwareBO, SAMBO or BAMBO).
    /// </summary>
    public class HWViewNode : CDataAcquisitionTerminal
    {
        public enum Enum_State
        {
            enAssigned,
            enUnassigned,
            enNotAvailable
        }

        public HWViewNode(Enum_HardwareType hwType, ushort nodeID, string text, EnumSamDeviceType samDeviceType, bool hasUXCT)
            : base(hwType, samDeviceType, hasUXCT)
        {
            NodeID = nodeID;
            Text = text;
            SAMDeviceType = samDeviceType;
            State = Enum_State.enUnassigned;
        }

        public ushort BatteryID { get; set; }

        public ushort StringID { get; set; }

        public EnumSamDeviceType SAMDeviceType { get; set; }

        public Enum_State State { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// The MMX of the device in Tag; a node without a SAM or BAM behind it answers its node ID.
        /// </summary>
        public ushort HardwareNodeMMX
        {
            get
            {
                SAMBO sam = Tag as SAMBO;
                if (null != sam)
                    return sam.Data.MMX;

                BAMBO bam = Tag as BAMBO;
                if (null != bam)
                    return bam.Data.MMX;

                return NodeID;
            }
        }
    }

    /// <summary>
    /// One row of the hardware map: the SAM nodes of a string controller and the BAM nodes behind
    /// them.
    /// </summary>
    public class HWViewRow
    {
        public HWViewRow()
            : this(string.Empty, 0, 0)
        {
        }

        public HWViewRow(string text, ushort batteryID, ushort stringID)
        {
            Text = text;
            BatteryID = batteryID;
            StringID = stringID;
            SAMNodes = new List<HWViewNode>();
            BAMNodes = new List<HWViewNode>();
        }

        public string Text { get; set; }

        public ushort BatteryID { get; private set; }

        public ushort StringID { get; private set; }

        public List<HWViewNode> SAMNodes { get; set; }

        public List<HWViewNode> BAMNodes { get; set; }
    }

    /// <summary>
    /// A mouse click on a node of the hardware map.
    /// </summary>
    public class HWViewNodeMouseClickEventArgs : MouseEventArgs
    {
        private HWViewNode m_node;

        public HWViewNodeMouseClickEventArgs(HWViewNode node, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            m_node = node;
        }

        public HWViewNode HWViewNode
        {
            get { return m_node; }
        }
    }
}
