/*
 * Builds and maintains the battery explorer tree from the model manager's node visits, and turns
 * tree context menu choices into hardware and model actions. BindVowMgrEvents subscribes handlers
 * that filter each visit by its reason and move onto the tree's UI thread before adding nodes.
 * Each new node is attached under the node stored in its parent BO's Tag, so a traversal must
 * visit customer, location, hardware, battery and string in parent-first order.
 * BindTreeControlCtxMenuEvents routes menu choices to deletes, adds and wizards; a delete removes
 * the model object and tree node only after the hardware call succeeds. Two pieces of state are
 * shared: HardwareStatus, which CommitChangesToHardware sets from its modal update dialog, and
 * appStartup, which the first rebuild after a connection creates and Dispose releases.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using SystemController;
using BLayer.VOW.Entities;
using BLayer.VOW;
using NewMiniBatteryExplorer.Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Hardware;
using System.Diagnostics;
using CustomUIControls1;
using DataLayer;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// All members are static and reach the main form through MainApplicationForm.currentInstance,
    /// so that instance must exist before any handler or helper here runs; the public constructor
    /// creates an object with no state of its own.
    /// </summary>
    public class TreeNodeFunctions
    {
        public TreeNodeFunctions()
        {
        }
        public static bool CutClicked = false;
        public static bool CopyClicked = false;
        /// <summary>
        /// Reset to EMPTY before each hardware update starts and overwritten with the update
        /// dialog's final State once that modal dialog closes, so other code can read it to learn
        /// how the last update through this class ended.
        /// </summary>
        public static ProgressConnectionState HardwareStatus;
        /// <summary>
        /// Holds the startup object built on the first rebuild after a fresh connection; it is kept
        /// in a field so that Dispose can release it later.
        /// </summary>
        private static NewMiniBatteryExplorer.BusinessLayer.ApplicationStartup appStartup = null;   

        public static void LoadTreeImages()
        {
        }




        /// <summary>
        /// Attaches one handler per tree node type. Call this once per adapter, because each call
        /// adds another subscription and a second call would run every handler twice for a single
        /// menu choice.
        /// </summary>
        public static void BindTreeControlCtxMenuEvents( NewMiniBatteryExplorer.BusinessLayer.CTreeControlAdapter treeControlAdapter )
        {
            treeControlAdapter.OnCtxMenuOptionSelectedBatteryExplorer += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBatteryExplorer,CTreeControlNodeBatteryExplorer.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedBatteryExplorer);
            treeControlAdapter.OnCtxMenuOptionSelectedCustomer += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeCustomer, CTreeControlNodeCustomer.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedCustomer);
            treeControlAdapter.OnCtxMenuOptionSelectedLocation += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeLocation, CTreeControlNodeLocation.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedLocation);
            treeControlAdapter.OnCtxMenuOptionSelectedBDSU += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBDSU, CTreeControlNodeBDSU.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedBDSU);
            treeControlAdapter.OnCtxMenuOptionSelectedBattery += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBattery, CTreeControlNodeBattery.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedBattery);
            treeControlAdapter.OnCtxMenuOptionSelectedString += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeString, CTreeControlNodeString.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedString);
            treeControlAdapter.OnCtxMenuOptionSelectedAlarm += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeAlarm, CTreeControlNodeAlarm.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedAlarm);
            treeControlAdapter.OnCtxMenuOptionSelectedDischarge += new EventHandler<CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeDischarge, CTreeControlNodeDischarge.Enum_ContextMenuOption>>(treeControlAdapter_OnCtxMenuOptionSelectedDischarge);
        }




        /// <summary>
        /// Renames whichever node of the given type is currently selected. Only Customer, Location,
        /// Battery and String are handled and any other type is ignored; if nothing of that type is
        /// selected, the tree is left unchanged.
        /// </summary>
        public static void SetTreeNodeText( NewMiniBatteryExplorer.BusinessLayer.CTreeControlAdapter.Enum_TreeControlNodeType nodeType, string strText )
        {
            switch ( nodeType )
            {
                case CTreeControlAdapter.Enum_TreeControlNodeType.Customer:
                {
                    CTreeControlNodeCustomer node = MainApplicationForm.currentInstance.TreeCtrlAdapter.GetSelectedCustomer();
                    if ( node != null )
                    {
                        node.Text = strText;
                    }
                    break;
                }

                case CTreeControlAdapter.Enum_TreeControlNodeType.Location:
                {
                    CTreeControlNodeLocation node = MainApplicationForm.currentInstance.TreeCtrlAdapter.GetSelectedLocation();
                    if ( node != null )
                    {
                        node.Text = strText;
                    }
                    break;
                }

                case CTreeControlAdapter.Enum_TreeControlNodeType.Battery:
                {
                    CTreeControlNodeBattery node = MainApplicationForm.currentInstance.TreeCtrlAdapter.GetSelectedBattery();
                    if ( node != null )
                    {
                        node.Text = strText;
                    }
                    break;
                }

                case CTreeControlAdapter.Enum_TreeControlNodeType.String:
                {
                    CTreeControlNodeString node = MainApplicationForm.currentInstance.TreeCtrlAdapter.GetSelectedString();
                    if ( node != null )
                    {
                        node.Text = strText;
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// Shows a modal yes/no themed box that names the node. It returns true only for a Yes
        /// answer, so closing the box in any other way counts as a refusal.
        /// </summary>
        private static bool ConfirmDelete( string str_nodeDescription )
        {
            bool blRetVal = false;
            Form_ThemeMessageBox mb = new Form_ThemeMessageBox();
            mb.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
            mb.StatusText = string.Format("Are you sure you want to delete '{0}' and all its dependencies?", str_nodeDescription);
         
            DialogResult result = mb.ShowDialog();   
            blRetVal = result == DialogResult.Yes;
            
            return blRetVal;
        }




        static void treeControlAdapter_OnCtxMenuOptionSelectedBatteryExplorer(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBatteryExplorer, CTreeControlNodeBatteryExplorer.Enum_ContextMenuOption> e)
        {
            bool blRetVal = false;

            //Nothing to do there...

        }



        /// <summary>
        /// Only DeleteCustomerRegion is acted on. The order matters: the hardware delete runs
        /// first, and only if it returns true are the customer removed from the model, its tree
        /// node removed and the data tables cleared. After a No answer or a false result, model and
        /// tree stay as they were.
        /// </summary>
        static void treeControlAdapter_OnCtxMenuOptionSelectedCustomer(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeCustomer, CTreeControlNodeCustomer.Enum_ContextMenuOption> e)
        {
            bool blRetVal = false;

            switch ( e.ContextMenuOption )
            {
                case CTreeControlNodeCustomer.Enum_ContextMenuOption.DeleteCustomerRegion:
                {
                    CustomerBO customerBO = e.TreeNode.VOWNode as CustomerBO;
                    if ( ConfirmDelete( customerBO.Data.Name ) )
                    {
                        blRetVal = Hardware.HAL.Instance.DeleteCustomer( customerBO );
                        if ( blRetVal == true)
                        {
                            //Need to delete the node from GUI tree
                            customerBO.DeleteFromVOW( );
                            e.TreeNode.Remove();

                            // Every data table is cleared, not only the ones tied to this
                            // customer.
                            DataTableMethods.ClearAllDataTables();
                        }
                    }
                    break;
                }
            }
        }



        static void treeControlAdapter_OnCtxMenuOptionSelectedLocation(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeLocation, CTreeControlNodeLocation.Enum_ContextMenuOption> e)
        {
            //Nothing to do there...
        }


        /// <summary>
        /// AddBattery hands this node's own HardwareBO to AddHardware. The other three options
        /// start the startup flow or open configuration and validation wizards that are built
        /// without any battery or string ID.
        /// </summary>
        static void treeControlAdapter_OnCtxMenuOptionSelectedBDSU(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBDSU, CTreeControlNodeBDSU.Enum_ContextMenuOption> e)
        {
            bool blRetVal = false;
            switch ( e.ContextMenuOption )
            {
                case CTreeControlNodeBDSU.Enum_ContextMenuOption.AddBattery:
                {
                    HardwareBO hwBO = e.TreeNode.VOWNode as HardwareBO;
                    blRetVal = Hardware.HAL.Instance.AddHardware( hwBO );
                    break;
                }
                case CTreeControlNodeBDSU.Enum_ContextMenuOption.SystemStartup:
                {
                    MainApplicationForm.currentInstance.OnMainMenuWizardsStartup(null, null);
                    break;
                }
                case CTreeControlNodeBDSU.Enum_ContextMenuOption.HardwareConfigWizard:
                {
                    // Initialize must run before ShowWizard. It is called here with no IDs, unlike
                    // the string menu, which passes one battery and one string.
                    CStartup_HardwareConfigMod frm = new CStartup_HardwareConfigMod();
                    frm.Initialize( );
                    frm.ShowWizard();
                    break;
                }
                case CTreeControlNodeBDSU.Enum_ContextMenuOption.HardwareValidateWizard:
                {
                    CStartup_StringValidationMod frm = new CStartup_StringValidationMod();
                    frm.Initialize( );
                    frm.ShowWizard();
                    break;
                }
            }

        }

        /// <summary>
        /// The BatteryBO is read once before the switch and used by both options, and AddString
        /// passes it to AddBattery. DeleteBattery follows the same order as a customer delete
        /// (confirm, hardware delete, then model and tree removal) but leaves the data tables
        /// untouched.
        /// </summary>
        static void treeControlAdapter_OnCtxMenuOptionSelectedBattery(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeBattery, CTreeControlNodeBattery.Enum_ContextMenuOption> e)
        {
            bool blRetVal = false;
            BatteryBO batteryBO = e.TreeNode.VOWNode as BatteryBO;

            switch ( e.ContextMenuOption )
            {
                case CTreeControlNodeBattery.Enum_ContextMenuOption.AddString:
                {
                    blRetVal = Hardware.HAL.Instance.AddBattery( batteryBO );
                    break;
                }
                case CTreeControlNodeBattery.Enum_ContextMenuOption.DeleteBattery:
                {
                    if ( ConfirmDelete( batteryBO.Data.Name ) )
                    {
                        blRetVal = Hardware.HAL.Instance.DeleteBattery( batteryBO );
                        if ( blRetVal )
                        {
                            //Need to delete the node from GUI tree
                            batteryBO.DeleteFromVOW( );
                            e.TreeNode.Remove();
                        }
                    }
                    break;
                }
            }

        }


        /// <summary>
        /// Unlike the other menu handlers, this one checks that the node carries a StringBO and
        /// catches any exception, writing it only to debug output, so a failure in a delete or
        /// wizard does not reach the caller that raised the menu event.
        /// </summary>
        static void treeControlAdapter_OnCtxMenuOptionSelectedString(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeString, CTreeControlNodeString.Enum_ContextMenuOption> e)
        {
            try
            {
                bool blRetVal = false;

                StringBO stringBO = e.TreeNode.VOWNode as StringBO;
                if ( stringBO != null )			// has to happen for the following to work.  
                {
                    switch ( e.ContextMenuOption )
                    {
                        case CTreeControlNodeString.Enum_ContextMenuOption.DeleteString:
                            {
                                if ( ConfirmDelete( stringBO.Data.Name ) )
                                {
                                    blRetVal = Hardware.HAL.Instance.DeleteString( stringBO );
                                    if ( blRetVal )
                                    {
                                        //Need to decrement the NumberOfStrings for the parent BatteryBO
                                        if ( stringBO.BatteryBOParent != null )
                                        {
                                            // The parent's string count drops only after the
                                            // hardware reports success, which keeps it in step
                                            // with the strings still in the model: a battery with
                                            // 3 strings goes to 2. A string without a parent
                                            // battery skips this step.
                                            stringBO.BatteryBOParent.Data.NumberOfStrings -= 1;
                                        }
                                        //Need to delete the node from GUI tree
                                        stringBO.DeleteFromVOW( );
                                        e.TreeNode.Remove();
                                    }
                                }
                                break;
                            }
                        // Both validation options open the same wizard, initialised with this
                        // string's BatteryID and its own ID.
                        case CTreeControlNodeString.Enum_ContextMenuOption.StartStringValidation:
                        case CTreeControlNodeString.Enum_ContextMenuOption.StartHardwareValidation:
                            {
                                CStartup_StringValidationMod frm = new CStartup_StringValidationMod();
                                frm.Initialize( stringBO.Data.BatteryID, stringBO.Data.ID );
                                frm.ShowWizard();
                                break;
                            }
                        // Hardware configuration is not scoped to the string; Initialize takes no
                        // arguments here, the same as from the BDSU menu.
                        case CTreeControlNodeString.Enum_ContextMenuOption.StartHardwareConfiguration:
                            {
                                CStartup_HardwareConfigMod frm = new CStartup_HardwareConfigMod();
                                frm.Initialize( );
                                frm.ShowWizard();
                                break;
                            }
                    }
                }
            }
            catch ( Exception ex )
            {
                System.Diagnostics.Debug.WriteLine( ex.ToString() );
            }
        }


        static void treeControlAdapter_OnCtxMenuOptionSelectedAlarm(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeAlarm, CTreeControlNodeAlarm.Enum_ContextMenuOption> e)
        {
        }

        static void treeControlAdapter_OnCtxMenuOptionSelectedDischarge(object sender, CTreeControlContextMenuSelectedEventArgs<CTreeControlNodeDischarge, CTreeControlNodeDischarge.Enum_ContextMenuOption> e)
        {
        }


        /// <summary>
        /// Subscribes the model manager's five visit events and its rebuilt and cleared events.
        /// Calling this twice doubles every subscription, so each visit would add its tree nodes
        /// twice.
        /// </summary>
        public static void BindVowMgrEvents( )
        {
            CVOWMgr mgr = SystemControllerClass.Instance.VOW;
            mgr.OnVisitCustomer += new EventHandler<VisitNodeEventHandlerArgs<CustomerBO>>(mgr_OnVisitCustomer);
            mgr.OnVisitLocation += new EventHandler<VisitNodeEventHandlerArgs<LocationBO>>(mgr_OnVisitLocation);
            mgr.OnVisitHardware += new EventHandler<VisitNodeEventHandlerArgs<HardwareBO>>(mgr_OnVisitHardware);
            mgr.OnVisitBattery += new EventHandler<VisitNodeEventHandlerArgs<BatteryBO>>(mgr_OnVisitBattery);
            mgr.OnVisitString += new EventHandler<VisitNodeEventHandlerArgs<StringBO>>(mgr_OnVisitString);
            mgr.OnVOWRebuilt += new EventHandler(mgr_OnVOWRebuilt);
            mgr.OnVOWCleared += new EventHandler(mgr_OnVOWCleared);
        }


        private delegate void VOWRebuiltDelegate( object sender, EventArgs e );
        /// <summary>
        /// Built once when the class is initialised and reused for every rebuild event, so
        /// marshalling to the UI thread does not create a new delegate each time.
        /// </summary>
        private static VOWRebuiltDelegate _VOWRebuiltDelegate = new VOWRebuiltDelegate(OnVOWRebuilt);
        /// <summary>
        /// BeginInvoke posts the work and returns at once, so the thread that raised the rebuilt
        /// event does not wait for the UI refresh. The visit handlers use Invoke instead, because
        /// each visit relies on nodes that earlier visits added.
        /// </summary>
        static void mgr_OnVOWRebuilt(object sender, EventArgs e )
        {
            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.BeginInvoke(_VOWRebuiltDelegate, new object[] { sender, e });
            }
            else
            {
                OnVOWRebuilt( sender, e );
            }
        }
        /// <summary>
        /// Runs on the UI thread. JustConnected is cleared before the startup object is built, so
        /// only the first rebuild after a connection runs the post-connect startup; later rebuilds
        /// only refresh the alarm and discharge modules. Any exception goes to debug output and is
        /// not rethrown.
        /// </summary>
        private static void OnVOWRebuilt( object sender, EventArgs e )
        {
            try
            {
                //Select the tree so the connectListview in toolbox menu item will be enabled
                MainApplicationForm.currentInstance.TreeCtrlAdapter.Select();

                if ( MainApplicationForm.currentInstance.ApplicatationStateFlagCheck(Enum_ApplicationStateFlgs.JustConnected ) )
                {
                    MainApplicationForm.currentInstance.ApplicatationStateFlagClear(Enum_ApplicationStateFlgs.JustConnected );
                    // The new object replaces any earlier reference held in appStartup, and
                    // Dispose releases whichever one is current.
                    appStartup = new ApplicationStartup( );
                    appStartup.Initialize( ApplicationStartup.Enum_OperationMode.enPostConnectVOWIsReady );
                    appStartup.Update( );
                }

                MainApplicationForm.currentInstance.ThreePanePanel.AlarmsMod.OnVOWRebuilt();
                MainApplicationForm.currentInstance.ThreePanePanel.DischargeMod.OnVOWRebuilt();

            }
            catch ( Exception ex )
            {
                Debug.WriteLine( "Exception in TreeNodeFunctions::OnVOWRebuilt()" );
                Debug.WriteLine( ex.ToString() );
            }
        }


        /// <summary>
        /// Empties the tree, tells each panel that the model is gone, clears the strings toolbar
        /// date picker event, and then rebuilds the menu options from the session's connection type
        /// and the hardware connection status. GC.Collect forces a collection at once instead of
        /// waiting for the next automatic one.
        /// </summary>
        private static void OnVOWCleared( object sender, EventArgs e )
        {
            try
            {
                MainApplicationForm.currentInstance.TreeCtrlAdapter.ClearTreeNodes();

                MainApplicationForm.currentInstance.ThreePanePanel.AlarmsMod.OnVOWCleared();

                MainApplicationForm.currentInstance.ThreePanePanel.setup_BdsuPanel1.OnVOWCleared();

                MainApplicationForm.currentInstance.ClearStringsToolbarDateTimeToolbarPickerEvent();

                MainApplicationForm.currentInstance.ThreePanePanel.DischargeMod.OnVOWCleared();

                MenuFunctionsClass.SetupMenuOptions( SystemControllerClass.Instance.ActiveSessionInfo.ConnectionType, SystemControllerClass.Instance.bHardwareConnectioned );

                GC.Collect();
            }
            catch ( Exception ex )
            {
                Debug.WriteLine( "Exception in TreeNodeFunctions::OnVOWCleared()" );
                Debug.WriteLine( ex.ToString() );
            }
        }

        /// <summary>
        /// Posts asynchronously like the rebuilt handler, but wraps OnVOWCleared in a plain
        /// EventHandler because their signatures match, rather than using a cached custom delegate.
        /// </summary>
        static void mgr_OnVOWCleared(object sender, EventArgs e )
        {
            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.BeginInvoke(new EventHandler(OnVOWCleared), new object[] { sender, e });
            }
            else
            {
                OnVOWCleared( sender, e );
            }
        }

        private delegate void VisitCustomerDelegate(object sender, VisitNodeEventHandlerArgs<CustomerBO> e );
        private static VisitCustomerDelegate _visitCustomerDelegate = new VisitCustomerDelegate(OnVisitCustomer);
        static void mgr_OnVisitCustomer(object sender, VisitNodeEventHandlerArgs<CustomerBO> e )
        {
            // The reason is filtered before marshalling, so visits for other reasons never cost a
            // cross-thread call. Customers are the only type handled for enEditVOWNode here; every
            // other type reacts only to enTraverseVOW.
            if ( e.ReasonForVisitingNode != ReasonVOWNodeVisitEnum.enTraverseVOW &&
                e.ReasonForVisitingNode != ReasonVOWNodeVisitEnum.enEditVOWNode )
                return;

            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            // Invoke blocks the traversal thread until the UI thread has built the root and
            // customer nodes, so the customer node exists before any of its locations is visited.
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.Invoke(_visitCustomerDelegate, new object[] { sender, e });
            }
            else
            {
                OnVisitCustomer( sender, e );
            }
        }
        private static void OnVisitCustomer( object sender, VisitNodeEventHandlerArgs<CustomerBO> e )
        {
            if ( e.ReasonForVisitingNode == ReasonVOWNodeVisitEnum.enTraverseVOW )
            {
                // Clearing first means that a enTraverseVOW never appends to a stale tree. Any nodes
                // added before this customer visit are discarded.
                MainApplicationForm.currentInstance.TreeCtrlAdapter.ClearTreeNodes();

                //The first customer visited (only one now) creates the global node and custoner node;
                CTreeControlNodeBatteryExplorer nodeBatteryExplorer = new CTreeControlNodeBatteryExplorer( SystemControllerClass.Instance.VOW.BatteryExplorer );
                // The text is set here, but the node is handed to the adapter only after the
                // wizard-free rebuild path has cleared the tree. Every customer visit with reason
                // enTraverseVOW empties the whole tree and creates a fresh root, so the customer must be
                // visited before any of its locations, hardware, batteries or strings.
                nodeBatteryExplorer.Text = "Battery Explorer";
                // The root node is added before the customer because AddNodeCustomer receives it
                // as the customer's parent.
                MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeBatteryExplorer( nodeBatteryExplorer );

                CTreeControlNodeCustomer nodeCustomer = new CTreeControlNodeCustomer( e.Node );
                nodeCustomer.Text = e.Node.Data.Name;
                MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeCustomer( nodeBatteryExplorer, nodeCustomer );
            }
            else if ( e.ReasonForVisitingNode == ReasonVOWNodeVisitEnum.enEditVOWNode )
            {
                //Update any changed properties in the node
                CTreeControlNodeCustomer nodeCustomer = e.Node.Tag as CTreeControlNodeCustomer;
                // A BO whose Tag does not hold a customer tree node, such as one that was never
                // traversed, is skipped without error.
                if ( nodeCustomer != null )
                {
                    nodeCustomer.Text = e.Node.Data.Name;
                }
            }
        }


        private delegate void VisitLocationDelegate(object sender, VisitNodeEventHandlerArgs<LocationBO> e);
        private static VisitLocationDelegate _visitLocationDelegate = new VisitLocationDelegate(OnVisitLocation);
        /// <summary>
        /// Visits for any reason other than enTraverseVOW are dropped before marshalling, so
        /// editing a location does not change its tree text through this handler.
        /// </summary>
        static void mgr_OnVisitLocation(object sender, VisitNodeEventHandlerArgs<LocationBO> e )
        {
            if ( e.ReasonForVisitingNode != ReasonVOWNodeVisitEnum.enTraverseVOW )
                return;

            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.Invoke(_visitLocationDelegate, new object[] { sender, e });
            }
            else
            {
                OnVisitLocation( sender, e );
            }
        }
        /// <summary>
        /// The parent tree node comes from the parent CustomerBO's Tag, which has to hold the
        /// customer node that OnVisitCustomer built earlier in the same traversal. If the Tag holds
        /// anything else, the cast gives null and the adapter receives null as the parent.
        /// </summary>
        private static void OnVisitLocation( object sender, VisitNodeEventHandlerArgs<LocationBO> e )
        {
            //Node on Parent Customer, all we know then is Display, make new tree node for this, set the name, add node with parent
            CTreeControlNodeLocation nodeLocation = new CTreeControlNodeLocation( e.Node );
            nodeLocation.Text = e.Node.Data.Name;
            CTreeControlNodeCustomer nodeCustomer = e.Node.CustomerBOParent.Tag as CTreeControlNodeCustomer;
            MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeLocation( nodeCustomer, nodeLocation );
        }



        private delegate void VisitHardwareDelegate(object sender, VisitNodeEventHandlerArgs<HardwareBO> e);
        private static VisitHardwareDelegate _visitHardwareDelegate = new VisitHardwareDelegate(OnVisitHardware);
        static void mgr_OnVisitHardware(object sender, VisitNodeEventHandlerArgs<HardwareBO> e )
        {
            if ( e.ReasonForVisitingNode != ReasonVOWNodeVisitEnum.enTraverseVOW )
                return;
            
            // This check runs on the calling thread, before any switch to the UI thread, and only
            // for enTraverseVOW visits. It runs once per hardware node visited.
            MainApplicationForm.currentInstance.CheckLinkerCompatibility( );

            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.Invoke(_visitHardwareDelegate, new object[] { sender, e });
            }
            else
            {
                OnVisitHardware( sender, e );
            }
        }
        /// <summary>
        /// Every hardware node gets the fixed label BDSU instead of a model name. It is attached
        /// under the location node taken from the parent LocationBO's Tag, so the location must
        /// have been visited first.
        /// </summary>
        private static void OnVisitHardware(object sender, VisitNodeEventHandlerArgs<HardwareBO> e)
        {
            //Node on Parent Location, all we know then is Display, make new tree node for this, set the name, add node with parent
            CTreeControlNodeBDSU nodeBDSU = new CTreeControlNodeBDSU( e.Node );
            nodeBDSU.Text = "BDSU";
            CTreeControlNodeLocation nodeLocation = e.Node.LocationBOParent.Tag as CTreeControlNodeLocation;
            MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeBDSU( nodeLocation, nodeBDSU );
        }



        private delegate void VisitBatteryDelegate(object sender, VisitNodeEventHandlerArgs<BatteryBO> e);
        private static VisitBatteryDelegate _visitBatteryDelegate = new VisitBatteryDelegate(OnVisitBattery);
        static void mgr_OnVisitBattery(object sender, VisitNodeEventHandlerArgs<BatteryBO> e )
        {
            if ( e.ReasonForVisitingNode != ReasonVOWNodeVisitEnum.enTraverseVOW )
                return;

            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.Invoke(_visitBatteryDelegate, new object[] { sender, e });
            }
            else
            {
                OnVisitBattery( sender, e );
            }
        }
        /// <summary>
        /// Attached under the BDSU node taken from the parent HardwareBO's Tag, so that hardware
        /// node has to have been visited first in the same traversal.
        /// </summary>
        private static void OnVisitBattery(object sender, VisitNodeEventHandlerArgs<BatteryBO> e)
        {
            //Node on Parent Hardware, all we know then is Display, make new tree node for this, set the name, add node with parent
            CTreeControlNodeBattery nodeBattery = new CTreeControlNodeBattery( e.Node );
            nodeBattery.Text = e.Node.Data.Name;
            CTreeControlNodeBDSU nodeBDSU = e.Node.HardwareBOParent.Tag as CTreeControlNodeBDSU;
            MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeBattery( nodeBDSU, nodeBattery );
        }



        private delegate void VisitStringDelegate( object sender, VisitNodeEventHandlerArgs<StringBO> e );
        private static VisitStringDelegate _visitStringDelegate = new VisitStringDelegate(OnVisitString);
        static void mgr_OnVisitString(object sender, VisitNodeEventHandlerArgs<StringBO> e )
        {
            if ( e.ReasonForVisitingNode != ReasonVOWNodeVisitEnum.enTraverseVOW )
                return;

            TreeView tv = MainApplicationForm.currentInstance.TreeCtrlAdapter.TreeViewControl;
            if ( tv.InvokeRequired )
            {
                //multihrd stuff
                tv.Invoke(_visitStringDelegate, new object[] { sender, e });
            }
            else
            {
                OnVisitString( sender, e );
            }
        }
        /// <summary>
        /// Each string node gets two fixed entries, Alarms and Discharge, both built on the same
        /// StringBO. Both are added after the string node and are passed the string node in the
        /// first argument, the same position that every other Add call here uses for the parent.
        /// </summary>
        private static void OnVisitString(object sender, VisitNodeEventHandlerArgs<StringBO> e)
        {
            //Node on Parent Battery, all we know then is Display, make new tree node for this, set the name, add node with parent
            CTreeControlNodeString nodeString = new CTreeControlNodeString( e.Node );
            nodeString.Text = e.Node.Data.Name;
            CTreeControlNodeBattery nodeBattery = e.Node.BatteryBOParent.Tag as CTreeControlNodeBattery;
            MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeString( nodeBattery, nodeString );

            //Lets add a SIBLING category here for alarm data.
            CTreeControlNodeAlarm nodeAlarm = new CTreeControlNodeAlarm( e.Node );
            nodeAlarm.Text = "Alarms";
            MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeAlarm( nodeString, nodeAlarm );

            //Lets add a SIBLING category here for discharge data.
            CTreeControlNodeDischarge nodeDischarge = new CTreeControlNodeDischarge( e.Node );
            nodeDischarge.Text = "Discharge";
            MainApplicationForm.currentInstance.TreeCtrlAdapter.AddNodeDischarge( nodeString, nodeDischarge );
        }
        private delegate void Populate( );
        private static void PopulateGUITree()
        {
            // The tree is rebuilt from the model as File > Open does it: a full traversal, then
            // the rebuilt follow-up.
            SystemControllerClass.Instance.VOW.NotifyVOWRebuilt();
        }
        /// <summary>
        /// When called off the main form's thread, Invoke blocks the caller until PopulateGUITree
        /// has returned on that thread; on the main thread it runs directly.
        /// </summary>
        public static void PopulateGUITreeFromVOW()
        {
            if ( MainApplicationForm.currentInstance.InvokeRequired )
            {
                // ThreadStart serves only as a ready-made parameterless delegate type here; no
                // thread is started.
                MainApplicationForm.currentInstance.Invoke( new ThreadStart(PopulateGUITree) );
            }
            else
            {
                PopulateGUITree();
            }
        }

        /// <summary>
        /// Removing the handler before adding it means repeated calls leave exactly one
        /// subscription of VOW_OnVisitCustomer, because delegates to the same static method compare
        /// equal. This subscription is separate from the one BindVowMgrEvents adds, so once both
        /// are bound a customer edit visit reaches both handlers, and each sets the same name.
        /// </summary>
        public static void EnableVOWEvents()
        {
            SystemControllerClass.Instance.VOW.OnVisitCustomer -= new EventHandler<VisitNodeEventHandlerArgs<CustomerBO>>(VOW_OnVisitCustomer);
            SystemControllerClass.Instance.VOW.OnVisitCustomer += new EventHandler<VisitNodeEventHandlerArgs<CustomerBO>>(VOW_OnVisitCustomer);
        }
        /// <summary>
        /// Reads the BO's Tag as a plain TreeNode, so it renames whatever kind of node is stored
        /// there, and it acts only on enEditVOWNode visits.
        /// </summary>
        static void VOW_OnVisitCustomer(object sender, VisitNodeEventHandlerArgs<CustomerBO> e)
        {
            if ( e.ReasonForVisitingNode == ReasonVOWNodeVisitEnum.enEditVOWNode )
            {
                //Update any changed properties in the node
                System.Windows.Forms.TreeNode theNode = e.Node.Tag as System.Windows.Forms.TreeNode;
                if ( theNode != null )
                {
                    theNode.Text = e.Node.Data.Name;
                }
            }
        }
        
        /// <summary>
        /// Returns true every time, so the result says nothing about how the rebuild went. Events
        /// are enabled before the tree is populated.
        /// </summary>
        public static bool PopulateConfigurationTree()
        {
            bool blRetVal = true;

            EnableVOWEvents();
            PopulateGUITreeFromVOW();

            return blRetVal;
        }

        /// <summary>
        /// parenttype is matched against fixed English literals, while childtype is compared with
        /// resource strings. For example, "Hardware" with Properties.Resources.Battery gives true,
        /// "Location" with Properties.Resources.Monitor gives true, and any parent name not listed
        /// here, such as "String", gives false.
        /// </summary>
        public static bool IsParentChildNodes(string parenttype, string childtype)
        {
            bool blRetVal = false;

            switch ( parenttype )
            {
                case "Battery Explorer":
                {
                    blRetVal = childtype == Properties.Resources.Customer;
                    break;
                }
                case "Region":
                {
                    blRetVal = childtype == Properties.Resources.Location;
                    break;
                }
                case "Location":
                {
                    blRetVal = childtype == Properties.Resources.Monitor;
                    break;
                }
                case "Hardware":
                {
                    blRetVal = childtype == Properties.Resources.Battery;
                    break;
                }
                case "Battery":
                {
                    blRetVal = childtype == Properties.Resources.BatteryString;
                    break;
                }
            }
            return blRetVal;
        }

        public static void LoadTreeContextMenuHandlers()
        {
        }
        /// <summary>
        /// Returns the text before the first underscore: "Battery_12" gives "Battery", and a name
        /// with no underscore comes back unchanged.
        /// </summary>
        private static string StripNodeType(string name)
        {
            char[] separators = new char[] { '_' };
            string[] names = name.Split(separators);

            // Check this is a valid type.
            if ( names == null ) throw new SystemException( "Programmer Error, No Node String Specified" );

            return names[0];
        }


        /// <summary>
        /// Only a Connected status leads to an update, sent as an UPDATE message whose MessageID is
        /// the type name. Otherwise an information box is shown, modal over the main form when that
        /// form is visible and modeless when it is not, and false is returned.
        /// </summary>
        public static bool CommitChangesToHardware( object bo, string bo_type )
        {
            Form frm = ( MainApplicationForm.currentInstance != null && MainApplicationForm.currentInstance.Visible ) ? MainApplicationForm.currentInstance : null;

            bool blRetVal = false;

            if (SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
            {
                blRetVal = CommitChangesToHardware( new msgStatusDataClass( bo, bo_type, msgStatusDataClass.CommandType.UPDATE) { MessageID = bo_type } );
            }
            else
            {
                Form_ThemeMessageBox dlg = new Form_ThemeMessageBox( );
                dlg.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                if ( frm != null )
                    dlg.ShowDialog( frm );
                else
                    dlg.Show( );

            }
            return blRetVal;
        }
        /// <summary>
        /// Returns true only when the readiness check passes and the update dialog ends in PASSED.
        /// If the readiness check fails, nothing is shown and HardwareStatus keeps its earlier
        /// value.
        /// </summary>
        public static bool CommitChangesToHardware( msgStatusDataClass msg )
        {
            bool blRetVal = false;
            if ( HALSetupMode.IsHardwareReadyForUpdates( msg, true ) )
            {
                MainApplicationForm.currentInstance.StatusStripText = "Hardware Update in Progress...";
               
                HardwareStatus = ProgressConnectionState.EMPTY;
                Form_HardwareUpdate frm = new Form_HardwareUpdate(msg, Form_HardwareUpdate.OperationModeEnum.enNormal);
                // The update is started before the dialog is shown, and ShowDialog blocks until
                // the dialog closes, so State is read only after the dialog has closed.
                frm.StartHardwareUpdate();

                Form parent = ( MainApplicationForm.currentInstance != null && MainApplicationForm.currentInstance.Visible ) ? MainApplicationForm.currentInstance : null;
                frm.ShowDialog( );

                HardwareStatus = frm.State;

                blRetVal = (HardwareStatus == ProgressConnectionState.PASSED);
            }
            return blRetVal;
        }


        /// <summary>
        /// Releases the startup object from the last post-connect rebuild, if there is one, and
        /// clears the field so that a second call does nothing.
        /// </summary>
        internal static void Dispose( )
        {
            if ( null != appStartup )
            {
                appStartup.Dispose( );
                appStartup = null;
            }
        }

    }
}
