using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using CustomUIControls1;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    /* CTreeControl has 2 goals, also based on the inspiration from the BEIsoViewer.
     * 1) Manage all the In-memory TreeNode objects. No nodes which are added, deleted, edited, etc happen in the 
     *      GUI TreeNodes -- it all happens in the Underlying Adapter class and their in-memory representations, and
     *      reflected back out to the GUI. 
     * 2) Manage by way of requesting the cacheing, all graphical images for the nodes.
     * 
     * CTreeControlNode and CTreeControlAdapter represent the In-Memory objects, while TreeControl_View and
     * CTreeControl_Controller represent the GUI and GUI-connector objects respectively.
     * 
     * NOTE: The Model -- naming convention in charge or Adapter name
     *       The View -- naming convention in charge of TreeControl_ name 
     *       The Controller -- The code segment designed to be a connector between the View and the Model
     */
    public abstract class TreeControlNodeBase
    {    
        /* constructors */
        /// <summary>
        /// Allows us to create an instance of the base class with no parameters. Mainly used for testing purposes.
        /// </summary>
        public TreeControlNodeBase()
        {
            m_text = string.Empty;
            // The active-state list is created in both constructors, so StateSet, StateClear and
            // ActiveStates can rely on it being non-null.
            m_activeStates = new List<Enum_StateImageKeys>();
        }
      
        /// <summary>
        /// Used to construct the base-class when we want to incorporate the self-manipulation capabilities. 
        /// </summary>
        /// <param name="adp"></param>
        public TreeControlNodeBase(CTreeControlAdapter adp)
        {
            // This constructor does not set m_text, so Text stays null until it is assigned. The
            // parameterless constructor starts it as an empty string instead.
            m_adapter = adp;
            m_activeStates = new List<Enum_StateImageKeys>();
        }

        #region properties

        /// <summary>
        /// gets and sets the GUITreeNode
        /// </summary>
        public TreeNode GUITreeNode
        {
            get { return m_GUITreeNode; }
            set { m_GUITreeNode = value; }
        }

        /// <summary>
        /// gets and sets the adapter that manages this node
        /// </summary>
        public CTreeControlAdapter Adapter
        {
            get { return m_adapter; }
            set{ m_adapter = value; }
        }

        /// <summary>
        /// Gets the users' defined active states 
        /// </summary>
        public List<Enum_StateImageKeys> ActiveStates
        {
            get
            {
                return m_activeStates;
            }
        }
        #endregion

        /// <summary>
        /// Ensures that the mini icon caching agents displays this icon sequence
        /// when this node and its child nodes are to be displayed. SELF PROMOTING
        /// BEHAVIOR!
        /// </summary>
        /// <param name="state"></param>
        public void StateSet(Enum_StateImageKeys state)
        {
            // StateSet first adds the state to this node, at most once, so the list holds each
            // state only once. It then pushes the same state to every ancestor by recursion
            // through the GUI parent's Tag. A state set on a string therefore also shows on its
            // battery, hardware unit, location and so on up the tree.
            bool found = false;
            for (int i = 0; i < m_activeStates.Count; i++)
            {
                if (m_activeStates[i] == state)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                m_activeStates.Add(state);
            }

            // The climb goes up even when the state was already present here, so ancestors are
            // always brought back in line. It stops at the first node with no GUI tree node, no
            // parent, or a parent whose Tag is not a TreeControlNodeBase.
            TreeNode parentNode = null;
            TreeControlNodeBase parentNodeTag = null;

            if (m_GUITreeNode != null)
            {
                parentNode = m_GUITreeNode.Parent;
            }
            if (parentNode != null)
            {
                parentNodeTag = parentNode.Tag as TreeControlNodeBase;
                if (parentNodeTag != null)
                {
                    parentNodeTag.StateSet(state);
                }
            }
        }

        /// <summary>
        /// Manages the state for this node. SELF BEHAVING!
        /// </summary>
        /// <param name="state"></param>
        public void StateClear(Enum_StateImageKeys state)
        {
            // StateClear removes the state from this node, then clears it from the parent only
            // when no sibling still holds it. For example, if two strings under one battery are in
            // alarm and one clears, the count below is 1, so the battery keeps the marker. When
            // the second clears, the count is 0 and the clear climbs further.
            int foundIndex = -1;
            for (int i = 0; i < m_activeStates.Count; i++)
            {
                if (m_activeStates[i] == state)
                {
                    foundIndex = i; //store the index of the state, and break.
                    break;
                }
            }
            // Clearing a state that was never set is allowed and does nothing here, but the
            // sibling check and the upward clear still run.
            if (foundIndex != -1)
            {
                //then we found it, so go ahead and remove it from the active states
                m_activeStates.RemoveAt(foundIndex);
            }

            //Handle the self promotion, by calling state-clear on the parents, but only if the associated child nodes don't have a state enabled.
            TreeNode parentNode = null;
            TreeControlNodeBase parentNodeTag = null;
            int stateCount = 0;

            if (m_GUITreeNode != null)
            {
                parentNode = m_GUITreeNode.Parent;
            }
            if (parentNode != null)
            {
                // The count runs over all children of the parent, this node included. After the
                // removal above, this node no longer contributes to it.
                foreach (TreeNode n in parentNode.Nodes)
                {
                    parentNodeTag = (n.Tag as TreeControlNodeBase);
                    if (parentNodeTag != null)
                    {
                        foreach (Enum_StateImageKeys foundState in parentNodeTag.ActiveStates)
                        {
                            if (foundState == state)
                            {
                                stateCount++;
                            }
                        }
                    }
                }
                // The parent is cleared only when no child holds the state. The parent's own
                // recursive call then checks its own siblings in the same way.
                if (stateCount < 1)
                {
                    parentNodeTag = parentNode.Tag as TreeControlNodeBase;
                    if (parentNodeTag != null)
                    {
                        parentNodeTag.StateClear(state);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the frame counter for this node. used by the adapter, in the GetFirstFrameKey method.
        /// </summary>
        public int FrameCounter
        {
            // The adapter reads and writes this value in GetFirstFrameKey. The node itself never
            // changes it.
            get { return m_frameCounter; }
            set { m_frameCounter = value; }
        }

        /// <summary>
        /// Gets the default Image key that needs to be found in the LargeImageList so we can render the node.
        /// </summary>
        /// <returns></returns>
        public abstract string GetDefaultImageKey();
        /// <summary>
        /// Gets the base-class text for this UI entity
        /// </summary>
        public string Text
        {
            get
            {
                return m_text;
            }
            // Assigning Text also updates the attached GUI tree node, when there is one, so the
            // two stay in step. Assign through this property rather than m_text.
            set
            {
                m_text = value;
                if (m_GUITreeNode != null)
                {
                    m_GUITreeNode.Text = m_text;
                }
            }
        }

        /// <summary>
        /// Allows each node to update any and all state information that it needs to in preparation for the Render call;
        /// </summary>
        public virtual void Update()
        {
            //override and provide implementation. Don't invoke base here.
        }

        /// <summary>
        /// Draws this node and its icons
        /// </summary>
        public virtual void Draw()
        {
            //override and provide implementation. Don't invoke base here.
        }

        /// <summary>
        /// Removes this node from the Adapter. Automatically call m_adapter remove method.
        /// </summary>
        public virtual void Remove()
        {
            m_adapter.RemoveNode(this);
        }

        /// <summary>
        /// returns the context menu associated with this node
        /// </summary>
        /// <returns></returns>
        public abstract ContextMenuStrip GetContextMenu();

        /// <summary>
        /// Instatiates the custom menu theme, that we allow users to pick themselves from the HMI options.
        /// This is used to do all the setup after the fact. Must do this or won't work.
        /// </summary>
        public void SetupMenuTheme(ContextMenuStrip menu)
        {
            try
            {
                m_menuTheme = new MenuThemeEx(menu);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("==SetupMenuThemes EXEPTION BEGIN==");
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                System.Diagnostics.Debug.WriteLine("==SetupMenuThemes EXEPTION END==");
            }
        }

        //protected members expose the variables to child classes
        protected CTreeControlAdapter m_adapter;
        protected string m_text;
        protected TreeNode m_GUITreeNode;
        protected MenuThemeEx m_menuTheme;
        protected int m_frameCounter;
        protected List<Enum_StateImageKeys> m_activeStates;
    }

    /// <summary>
    /// Represents the SystemBatteryExplorerBO as a node in the TreeControl DIT
    /// </summary>
    public class CTreeControlNodeBatteryExplorer : TreeControlNodeBase
    {
        private BatteryExplorerBO m_VOWNode;

        /** METHODS - METHODS - METHODS - METHODS - METHODS - METHODS - METHODS - METHODS - METHODS - METHODS **/
        #region ANALYSIS NODE IS THE ROOT CONSTRUCTORS
        public CTreeControlNodeBatteryExplorer()
        {
            //nothing here		
        }

        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeBatteryExplorer(BatteryExplorerBO vowNode)
        {
            // The business object gets a back-reference to this node through its Tag. A null
            // vowNode throws here.
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        #endregion

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
        }

        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public BatteryExplorerBO VOWNode
        {
            get
            {
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }

        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            string key = "batteryExplorer";
            
            return key;
        }

        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            // This node type offers no right-click menu, so callers must handle a null menu.
            return null;
        }
    }


    /// <summary>
    /// Represents the CustomerBO as a node in the TreeControl DIT
    /// </summary>
    public class CTreeControlNodeCustomer : TreeControlNodeBase
    {
        private CustomerBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
            DeleteCustomerRegion
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeCustomer()
        {
            //nothing here	
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeCustomer(CustomerBO vowNode)
        {
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public CustomerBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            string key = "customer";
            return key;
        }
        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            // The item is added by its text. The click handler later tells items apart by
            // comparing that same text, so the two must stay identical.
            ContextMenuStrip menuStrip = null;
            menuStrip = new ContextMenuStrip();

            string itmName = m_itmDeleteCustomerRegion;
            
            menuStrip.Items.Add(itmName);
            SetupMenuTheme(menuStrip);
            menuStrip.ItemClicked += new ToolStripItemClickedEventHandler(menuStrip_ItemClicked);
            EnableUIFeatures(menuStrip);

            return menuStrip;
        }
        /// <summary>
        /// EnableUIFeatures - Lets disable the popup menu items that should
        /// not be used online..
        /// </summary>
        /// <param name="menuStrip"></param>
        private void EnableUIFeatures(ContextMenuStrip menuStrip)
        {
            try
            {
                // Items are enabled only when the active session is not Online. If the session
                // lookup throws, the catch below keeps the item in its default enabled state.
                bool bEnable = (ConnectionTypeEnum.Network != SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType);
                menuStrip.Items[0].Enabled = bEnable;
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// This method allows us to process the menu click events of the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Enum_ContextMenuOption opt = Enum_ContextMenuOption.None;
            // Click handling matches on the item's display text, not on an object reference.
            // Renaming the field changes both the item and the match.
            if (e.ClickedItem.Text.Equals(m_itmDeleteCustomerRegion))
            {
                opt = Enum_ContextMenuOption.DeleteCustomerRegion;
            }
            // Any click not matched above is reported to the adapter as None.
            m_adapter.OnContextMenuOptionSelected(this, opt);
        }

        private readonly string m_itmDeleteCustomerRegion = "Delete Customer Region";
    }



    /// <summary>
    /// LocationBO is a Generic Node. It houses no data not contained in
    /// the base BO, and it renders the same no matter what. It exists
    /// in our hierarchy as a pass. Hopefully we can leverage this concept
    /// to provide more rendering capabilies at this level.
    /// </summary>
    public class CTreeControlNodeLocation : TreeControlNodeBase
    {
        private LocationBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeLocation()
        {
            //nothing here	
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeLocation(LocationBO vowNode)
        {
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public LocationBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            string key = "location";
            return key;
        }

              /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            return null;
        }
    }

    /// <summary>
    /// Represents the Hardware as a node in the TreeControl DIT
    /// </summary>
    public class CTreeControlNodeBDSU : TreeControlNodeBase
    {
        private HardwareBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
            AddBattery,
            SystemStartup,
            HardwareConfigWizard,
            HardwareValidateWizard
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeBDSU()
        {
            //nothing here	
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeBDSU(HardwareBO vowNode)
        {
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public HardwareBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// Only a hardware unit with at least one battery gets setup markers. With no batteries,
        /// Update leaves whatever markers are already set unchanged.
        /// </summary>
        public override void Update()
        {
            if (VOWNode == null) return;

            if (m_VOWNode.Batteries.Count < 1)
            {
                //nothing to do
            }
            else if (m_VOWNode.Data.LinkerConfigurationState < EnumLinkerConfigurationState.InstallValidationComplete)
            {
                StateSet(Enum_StateImageKeys.hwInstall);
            }
            else if (m_VOWNode.Data.LinkerConfigurationState < EnumLinkerConfigurationState.HardwareConfigurationComplete)
            {
                StateClear(Enum_StateImageKeys.hwInstall);
                StateSet(Enum_StateImageKeys.hwConfig);
            }
            else if (m_VOWNode.Data.LinkerConfigurationState < EnumLinkerConfigurationState.StringValidationComplete)
            {
                StateClear(Enum_StateImageKeys.hwInstall);
                StateClear(Enum_StateImageKeys.hwConfig);
                StateSet(Enum_StateImageKeys.hwValidation);
            }
            else if (m_VOWNode.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.StringValidationComplete)
            {
                StateClear(Enum_StateImageKeys.hwInstall);
                StateClear(Enum_StateImageKeys.hwConfig);
                StateClear(Enum_StateImageKeys.hwValidation);
            }
        }

        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            string key = "bdsu";

            return key;
        }

        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip menuStrip = null;
            menuStrip = new ContextMenuStrip();

            menuStrip.Items.Add(m_itmAddBattery);
        
            // The wizard item offered follows the active markers. hwConfig is checked first, so
            // when both hwConfig and hwValidation are present, only the configuration wizard is
            // listed. These markers can also come from child strings through StateSet propagation.
            if (this.ActiveStates.Contains(Enum_StateImageKeys.hwConfig))
            {
                menuStrip.Items.Add(m_itmStartHardwareConfiguration);
            }
            else if (this.ActiveStates.Contains(Enum_StateImageKeys.hwValidation))
            {
                menuStrip.Items.Add(m_itmStartHardwareValidation);
            }
            

            SetupMenuTheme(menuStrip);
            menuStrip.ItemClicked += new ToolStripItemClickedEventHandler(menuStrip_ItemClicked);
            EnableUIFeatures(menuStrip);

            return menuStrip;
        }
        /// <summary>
        /// EnableUIFeatures - Lets disable the popup menu items that should
        /// not be used online..
        /// </summary>
        /// <param name="menuStrip"></param>
        private void EnableUIFeatures(ContextMenuStrip menuStrip)
        {
            try
            {
                bool bEnable = (ConnectionTypeEnum.Network != SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType);

                // All items are enabled or disabled together, depending on whether the connection
                // is Online.
                foreach (ToolStripItem item in menuStrip.Items)
                {
                    item.Enabled = bEnable;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// This method allows us to process the menu click events of the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Enum_ContextMenuOption opt = Enum_ContextMenuOption.None;
            if (e.ClickedItem.Text.Equals(m_itmAddBattery))
            {
                opt = Enum_ContextMenuOption.AddBattery;
            }
            else if (e.ClickedItem.Text.Equals(m_itmSystemStartup))
            {
                opt = Enum_ContextMenuOption.SystemStartup;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartHardwareConfiguration))
            {
                opt = Enum_ContextMenuOption.HardwareConfigWizard;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartHardwareValidation))
            {
                opt = Enum_ContextMenuOption.HardwareValidateWizard;
            }
          
            // An unmatched item text is reported as None.
            m_adapter.OnContextMenuOptionSelected(this, opt);
        }

        private readonly string m_itmAddBattery = "Add Battery";
        private readonly string m_itmSystemStartup = "System Startup";
        private readonly string m_itmStartHardwareConfiguration = "Start Hardware Configuration Wizard";
        private readonly string m_itmStartHardwareValidation = "Start Hardware Validation Wizard";
    }
    /// <summary>
    /// Represents the Battery as a node in the TreeControl DIT
    /// </summary>
    public class CTreeControlNodeBattery : TreeControlNodeBase
    {
        private BatteryBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
            DeleteBattery,
            AddString,
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeBattery()
        {
            //nothing here	
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeBattery(BatteryBO vowNode)
        {
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public BatteryBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// We simply rely on the LargeImage list to get the Default node image. 
        /// We can control if and when this image changes by using the m_currentMainImageKey.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            // The key is filled in lazily. An empty or null key falls back to the default
            // "battery" and is cached for later calls.
            if (string.IsNullOrEmpty(m_currentMainImageKey))
            {
                m_currentMainImageKey = DEFAULT_IMAGE_KEY;
            }

            return m_currentMainImageKey;
        }

        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip menuStrip = null;
            menuStrip = new ContextMenuStrip();

            menuStrip.Items.Add(m_itmDeleteBattery);
            menuStrip.Items.Add(m_itmAddString);
          
            SetupMenuTheme(menuStrip);
            menuStrip.ItemClicked += new ToolStripItemClickedEventHandler(menuStrip_ItemClicked);
            EnableUIFeatures(menuStrip);

            return menuStrip;
        }
        /// <summary>
        /// EnableUIFeatures - Lets disable the popup menu items that should
        /// not be used online..
        /// </summary>
        /// <param name="menuStrip"></param>
        private void EnableUIFeatures(ContextMenuStrip menuStrip)
        {
            try
            {
                bool bEnable = (ConnectionTypeEnum.Network != SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType);

                foreach (ToolStripItem item in menuStrip.Items)
                {
                    item.Enabled = bEnable;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        public override void Update()
        {
            if (VOWNode == null) return;

            // The battery's own maintenance flag drives this marker. StateSet pushes it to every
            // ancestor.
            if (m_VOWNode.Data.MaintenanceModeEnabled == EnumMonitorEnable.Enabled)
            {
                StateSet(Enum_StateImageKeys.batteryMaintenance);
            }
            else
            {
                StateClear(Enum_StateImageKeys.batteryMaintenance);
            }
        }
        
        /// <summary>
        /// This method allows us to process the menu click events of the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Enum_ContextMenuOption opt = Enum_ContextMenuOption.None;
            if (e.ClickedItem.Text.Equals(m_itmDeleteBattery))
                opt = Enum_ContextMenuOption.DeleteBattery;
            else if (e.ClickedItem.Text.Equals(m_itmAddString))
                opt = Enum_ContextMenuOption.AddString;

            m_adapter.OnContextMenuOptionSelected(this, opt);
        }

        /// <summary>
        /// This stays null until the first GetDefaultImageKey call fills in the default.
        /// </summary>
        private string m_currentMainImageKey;
        private readonly string m_itmDeleteBattery = "Delete Battery";
        private readonly string m_itmAddString = "Add String";
        private const string DEFAULT_IMAGE_KEY = "battery";
    }

    /// <summary>
    /// Represents the String as a node in the TreeControl DIT
    /// </summary>
    public class CTreeControlNodeString : TreeControlNodeBase
    {
        private StringBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
            DeleteString,
            StartStringConfiguration,
            StartStringValidation,
            StartHardwareConfiguration,
            StartHardwareValidation
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeString()
        {
            m_currentMainImageKey = string.Empty;
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeString(StringBO vowNode)
        {
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public StringBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// We simply rely on the LargeImage list to get the Default node image. 
        /// We can control if and when this image changes by using the m_currentMainImageKey.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            // As with the battery node, an empty key falls back to "string" on first use.
            if (string.IsNullOrEmpty(m_currentMainImageKey))
            {
                m_currentMainImageKey = DEFAULT_IMAGE_KEY;
            }

            return m_currentMainImageKey;
        }
        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            ContextMenuStrip menuStrip = null;
            menuStrip = new ContextMenuStrip();

            menuStrip.Items.Add(m_itmDeleteString);

            //listen to the state of the markers to see if we need to validate a string and if so, present the context menu item
            if (this.ActiveStates.Contains(Enum_StateImageKeys.strValidationPending) || this.ActiveStates.Contains(Enum_StateImageKeys.hwValidation))
            {
                menuStrip.Items.Add(m_itmStartStringValidation);
            }

            SetupMenuTheme(menuStrip);
            menuStrip.ItemClicked += new ToolStripItemClickedEventHandler(menuStrip_ItemClicked);
            EnableUIFeatures(menuStrip);

            return menuStrip;

        }
        /// <summary>
        /// EnableUIFeatures - Lets disable the popup menu items that should
        /// not be used online..
        /// </summary>
        /// <param name="menuStrip"></param>
        private void EnableUIFeatures(ContextMenuStrip menuStrip)
        {
            try
            {
                bool bEnable = (ConnectionTypeEnum.Network != SystemController.SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType);

                foreach (ToolStripItem item in menuStrip.Items)
                {
                    item.Enabled = bEnable;
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// This method allows us to process the menu click events of the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Enum_ContextMenuOption opt = Enum_ContextMenuOption.None;
            if (e.ClickedItem.Text.Equals(m_itmDeleteString))
            {
                opt = Enum_ContextMenuOption.DeleteString;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartStringConfig))
            {
                opt = Enum_ContextMenuOption.StartStringConfiguration;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartStringValidation))
            {
                opt = Enum_ContextMenuOption.StartStringValidation;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartHardwareConfiguration))
            {
                opt = Enum_ContextMenuOption.StartHardwareConfiguration;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartStringValidation))
            {
                opt = Enum_ContextMenuOption.StartStringValidation;
            }
            else if (e.ClickedItem.Text.Equals(m_itmStartHardwareValidation))
            {
                opt = Enum_ContextMenuOption.StartHardwareValidation;
            }

            m_adapter.OnContextMenuOptionSelected(this, opt);
        }

        public override void Update()
        {
            if (VOWNode == null) return;
            // Update needs the whole chain from string to battery to hardware unit. If any link is
            // missing, it returns early and leaves the current markers as they are.
            BatteryBO battery = VOWNode.BatteryBOParent;
            if (battery == null) return;
            HardwareBO bdsu = battery.HardwareBOParent;
            if (bdsu == null) return;

            //SAM
            SAMBO sam = SystemController.SystemControllerClass.Instance.VOW.FindSAMByAssignment(m_VOWNode.Data.BatteryID, m_VOWNode.Data.ID);
            if (sam == null)
            {
                StateSet(Enum_StateImageKeys.hwConfig);
            }
            else
            {
                StateClear(Enum_StateImageKeys.hwConfig);
            }

            // An uncommissioned string keeps hwValidation set. Through propagation, this can also
            // make the validation wizard appear on the parent hardware unit's menu.
            if (m_VOWNode.StartupEngineerData.CommissionedStatus == EnumStringCommissionedStatus.NotCommissioned)
            {
                StateSet(Enum_StateImageKeys.hwValidation);
            }
            else
            {
                StateClear(Enum_StateImageKeys.hwValidation);
            }

            bool alarmsFound, inMaint;
            alarmsFound = inMaint = false;

            // Each flag test masks the bit out of StateFlags, so other bits set at the same time
            // do not affect it.
            if ((int)(m_VOWNode.StateFlags & Enum_BatteryStringStateFlags.Alarm_Active_Critical) == (int)Enum_BatteryStringStateFlags.Alarm_Active_Critical)
            {
                alarmsFound = true;
            }
            if ((int)(m_VOWNode.StateFlags & Enum_BatteryStringStateFlags.Alarm_Active_Maintenance) == (int)Enum_BatteryStringStateFlags.Alarm_Active_Maintenance)
            {
                inMaint = true;
            }

            if (alarmsFound)
            {
                StateSet(Enum_StateImageKeys.strAlarmCritical);
            }
            else
            {
                StateClear(Enum_StateImageKeys.strAlarmCritical);
            }

            // A critical alarm takes precedence: the maintenance alarm marker is shown only when
            // there is no critical alarm. The two are never set together by this method.
            if (inMaint && !alarmsFound)
            {
                StateSet(Enum_StateImageKeys.strAlarmMaintenance);
            }
            else
            {
                StateClear(Enum_StateImageKeys.strAlarmMaintenance);
            }

            // This marker is separate from strAlarmMaintenance above. It follows the configured
            // maintenance setting, not the state flags.
            if (m_VOWNode.Data.MaintenanceModeEnabled == EnumMonitorEnable.Enabled)
            {
                StateSet(Enum_StateImageKeys.stringMaintenance);
            }
            else
            {
                StateClear(Enum_StateImageKeys.stringMaintenance);
            }

            // The discharge marker follows the operating mode on every Update call, and it clears
            // and climbs to the parent as soon as discharge ends.
            if (m_VOWNode.Data.StringOperatingMode.IsInDischargeMode)
            {
                StateSet(Enum_StateImageKeys.stringInDischarge);
            }
            else
            {
                StateClear(Enum_StateImageKeys.stringInDischarge);
            }
        }

        /// <summary>
        /// This private field is separate from the battery node's field of the same name. The
        /// parameterless constructor sets it to empty, and the other constructor leaves it null.
        /// GetDefaultImageKey handles both cases.
        /// </summary>
        private string m_currentMainImageKey;
        private readonly string m_itmDeleteString = "Delete String";
        private readonly string m_itmStartStringConfig = "Start String Configuration Wizard";
        private readonly string m_itmStartStringValidation = "Start String Validation Wizard";
        private readonly string m_itmStartHardwareConfiguration = "Start Hardware Configuration Wizard";
        private readonly string m_itmStartHardwareValidation = "Start Hardware Validation Wizard";
        private const string DEFAULT_IMAGE_KEY = "string";
    }

    /// <summary>
    /// A tree node showing an alarm entry for a string. It has a fixed icon and no right-click
    /// menu.
    /// </summary>
    public class CTreeControlNodeAlarm : TreeControlNodeBase
    {
        private StringBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeAlarm()
        {
            //nothing here	
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeAlarm(StringBO vowNode)
        {
            m_VOWNode = vowNode;
            // As with the other node types, the string object's Tag points back to this node, and
            // a null string throws here.
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public StringBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            string key = "alarm";
            return key;
        }
        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            return null;
        }

    }

    /// <summary>
    /// A tree node showing a discharge entry for a string. It has a fixed icon and no right-click
    /// menu.
    /// </summary>
    public class CTreeControlNodeDischarge : TreeControlNodeBase
    {
        private StringBO m_VOWNode;

        /// <summary>
        /// Enumeration of possible menu items that can be clicked for this node type.
        /// This enum gets sent back to the CTreeControlAdapter class when this node is right-clicked
        /// right clicked.
        /// </summary>
        public enum Enum_ContextMenuOption
        {
            None,
        }
        /// <summary>
        /// Constructor with no parameters
        /// </summary>
        public CTreeControlNodeDischarge()
        {
            //nothing here	
        }
        /// <summary>
        /// Constructor, allows the assignment of the VOWNode as we build the Node in memory
        /// </summary>
        /// <param name="vowNode"></param>
        public CTreeControlNodeDischarge(StringBO vowNode)
        {
            m_VOWNode = vowNode;
            m_VOWNode.Tag = this;
        }
        /// <summary>
        /// Get / Set the mapped VOW Node Object
        /// </summary>
        public StringBO VOWNode
        {
            get 
            { 
                return m_VOWNode;
            }
            set
            {
                m_VOWNode = value;
            }
        }
        /// <summary>
        /// This method specifies the base-class image to use when no frame image is specified.
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultImageKey()
        {
            string key = "discharge";
            return key;
        }
        /// <summary>
        /// Create a Context Menu based on the user selected options. 
        /// If no options are selected, Null is Returned
        /// </summary>
        /// <returns>ContextMenuStrip | null</returns>
        public override ContextMenuStrip GetContextMenu()
        {
            return null;
        }

    }
}
