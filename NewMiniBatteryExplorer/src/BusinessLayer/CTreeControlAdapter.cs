using System;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    /// <summary>
    /// Keeps the in-memory tree nodes (CTreeControlNode*) and their TreeView nodes in step: each
    /// GUI node's Tag holds its in-memory node. It raises a typed event when a node is selected,
    /// opens a node's own context menu on a right click, and raises the option chosen there.
    /// </summary>
    public class CTreeControlAdapter
    {
        public enum Enum_TreeControlNodeType
        {
            BatteryExplorer,
            Customer,
            Location,
            BDSU,
            Battery,
            String,
            Alarm,
            Discharge
        }

        private TreeView m_treeView;
        private ListView m_legend;

        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeBatteryExplorer>> OnNodeSelectedBatteryExplorer;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeCustomer>> OnNodeSelectedCustomer;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeLocation>> OnNodeSelectedLocation;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeBDSU>> OnNodeSelectedBDSU;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeBattery>> OnNodeSelectedBattery;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeString>> OnNodeSelectedString;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeAlarm>> OnNodeSelectedAlarm;
        public event EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeDischarge>> OnNodeSelectedDischarge;

        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBatteryExplorer, CTreeControlNodeBatteryExplorer.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedBatteryExplorer;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeCustomer, CTreeControlNodeCustomer.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedCustomer;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeLocation, CTreeControlNodeLocation.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedLocation;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBDSU, CTreeControlNodeBDSU.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedBDSU;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBattery, CTreeControlNodeBattery.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedBattery;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeString, CTreeControlNodeString.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedString;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeAlarm, CTreeControlNodeAlarm.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedAlarm;
        public event EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeDischarge, CTreeControlNodeDischarge.Enum_ContextMenuOption>> OnCtxMenuOptionSelectedDischarge;

        public CTreeControlAdapter(TreeView treeView, ListView legend)
        {
            m_treeView = treeView;
            m_legend = legend;
            m_treeView.HideSelection = false;
            m_treeView.AfterSelect += new TreeViewEventHandler(m_treeView_AfterSelect);
            m_treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(m_treeView_NodeMouseClick);
        }

        public TreeView TreeViewControl
        {
            get { return m_treeView; }
        }

        #region Adding and removing nodes

        private void AddNode(TreeNodeCollection parentNodes, TreeControlNodeBase node)
        {
            TreeNode guiNode = new TreeNode(node.Text);
            guiNode.Tag = node;
            node.GUITreeNode = guiNode;
            node.Adapter = this;
            parentNodes.Add(guiNode);
            node.Update();
            UpdateLegend();
        }

        public void AddNodeBatteryExplorer(CTreeControlNodeBatteryExplorer node)
        {
            AddNode(m_treeView.Nodes, node);
        }

        public void AddNodeCustomer(CTreeControlNodeBatteryExplorer parent, CTreeControlNodeCustomer node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void AddNodeLocation(CTreeControlNodeCustomer parent, CTreeControlNodeLocation node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void AddNodeBDSU(CTreeControlNodeLocation parent, CTreeControlNodeBDSU node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void AddNodeBattery(CTreeControlNodeBDSU parent, CTreeControlNodeBattery node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void AddNodeString(CTreeControlNodeBattery parent, CTreeControlNodeString node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void AddNodeAlarm(CTreeControlNodeString parent, CTreeControlNodeAlarm node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void AddNodeDischarge(CTreeControlNodeString parent, CTreeControlNodeDischarge node)
        {
            AddNode(parent.GUITreeNode.Nodes, node);
        }

        public void RemoveNode(TreeControlNodeBase node)
        {
            if (node.GUITreeNode != null)
            {
                node.GUITreeNode.Remove();
                node.GUITreeNode = null;
            }
            UpdateLegend();
        }

        public void ClearTreeNodes()
        {
            m_treeView.Nodes.Clear();
            UpdateLegend();
        }

        #endregion

        #region Selection

        private T GetSelected<T>() where T : TreeControlNodeBase
        {
            return (m_treeView.SelectedNode == null) ? null : m_treeView.SelectedNode.Tag as T;
        }

        public CTreeControlNodeCustomer GetSelectedCustomer()
        {
            return GetSelected<CTreeControlNodeCustomer>();
        }

        public CTreeControlNodeLocation GetSelectedLocation()
        {
            return GetSelected<CTreeControlNodeLocation>();
        }

        public CTreeControlNodeBattery GetSelectedBattery()
        {
            return GetSelected<CTreeControlNodeBattery>();
        }

        public CTreeControlNodeString GetSelectedString()
        {
            return GetSelected<CTreeControlNodeString>();
        }

        /// <summary>Gives the tree the focus, with the whole site open.</summary>
        public void Select()
        {
            m_treeView.ExpandAll();
            m_treeView.Select();
        }

        private static void Raise<T>(EventHandler<CTreeControlNodeSelectedEventArgs<T>> handler, object sender, T node)
        {
            if (handler != null)
            {
                handler(sender, new CTreeControlNodeSelectedEventArgs<T>(node));
            }
        }

        private void m_treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            object node = e.Node.Tag;
            if (node is CTreeControlNodeBatteryExplorer) Raise(OnNodeSelectedBatteryExplorer, this, (CTreeControlNodeBatteryExplorer)node);
            else if (node is CTreeControlNodeCustomer) Raise(OnNodeSelectedCustomer, this, (CTreeControlNodeCustomer)node);
            else if (node is CTreeControlNodeLocation) Raise(OnNodeSelectedLocation, this, (CTreeControlNodeLocation)node);
            else if (node is CTreeControlNodeBDSU) Raise(OnNodeSelectedBDSU, this, (CTreeControlNodeBDSU)node);
            else if (node is CTreeControlNodeBattery) Raise(OnNodeSelectedBattery, this, (CTreeControlNodeBattery)node);
            else if (node is CTreeControlNodeString) Raise(OnNodeSelectedString, this, (CTreeControlNodeString)node);
            else if (node is CTreeControlNodeAlarm) Raise(OnNodeSelectedAlarm, this, (CTreeControlNodeAlarm)node);
            else if (node is CTreeControlNodeDischarge) Raise(OnNodeSelectedDischarge, this, (CTreeControlNodeDischarge)node);
            UpdateLegend();
        }

        /// <summary>
        /// A right click selects the node, brings its state up to date and opens its menu.
        /// </summary>
        private void m_treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            m_treeView.SelectedNode = e.Node;
            TreeControlNodeBase node = e.Node.Tag as TreeControlNodeBase;
            if (node == null)
                return;

            node.Update();
            ContextMenuStrip menu = node.GetContextMenu();
            if (menu != null)
            {
                menu.Show(m_treeView, e.Location);
            }
        }

        #endregion

        #region Context menu options

        public void OnContextMenuOptionSelected(CTreeControlNodeCustomer node, CTreeControlNodeCustomer.Enum_ContextMenuOption option)
        {
            if (OnCtxMenuOptionSelectedCustomer != null)
                OnCtxMenuOptionSelectedCustomer(this, new CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeCustomer, CTreeControlNodeCustomer.Enum_ContextMenuOption>(node, option));
        }

        public void OnContextMenuOptionSelected(CTreeControlNodeBDSU node, CTreeControlNodeBDSU.Enum_ContextMenuOption option)
        {
            if (OnCtxMenuOptionSelectedBDSU != null)
                OnCtxMenuOptionSelectedBDSU(this, new CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBDSU, CTreeControlNodeBDSU.Enum_ContextMenuOption>(node, option));
        }

        public void OnContextMenuOptionSelected(CTreeControlNodeBattery node, CTreeControlNodeBattery.Enum_ContextMenuOption option)
        {
            if (OnCtxMenuOptionSelectedBattery != null)
                OnCtxMenuOptionSelectedBattery(this, new CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBattery, CTreeControlNodeBattery.Enum_ContextMenuOption>(node, option));
        }

        public void OnContextMenuOptionSelected(CTreeControlNodeString node, CTreeControlNodeString.Enum_ContextMenuOption option)
        {
            if (OnCtxMenuOptionSelectedString != null)
                OnCtxMenuOptionSelectedString(this, new CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeString, CTreeControlNodeString.Enum_ContextMenuOption>(node, option));
        }

        #endregion

        /// <summary>
        /// The legend lists the states that the selected node, or its children, are in.
        /// </summary>
        private void UpdateLegend()
        {
            m_legend.Items.Clear();
            TreeControlNodeBase node = (m_treeView.SelectedNode == null) ? null : m_treeView.SelectedNode.Tag as TreeControlNodeBase;
            if (node == null)
                return;
            foreach (Enum_StateImageKeys state in node.ActiveStates)
            {
                m_legend.Items.Add(state.ToString());
            }
        }
    }
}
