/*
 * Shows a hover window for choosing which cells of one string are trended, with available cells in
 * the left list and trended cells in the right. When the form loads with CurrentString set, it
 * fetches that string's cells through SystemControllerClass and hands both list boxes to a
 * CellTrendSelection, which fills them and carries out every move between them. The arrow and
 * "All" buttons call its MoveItems, and Apply raises its apply event, which reaches the handlers
 * attached through ApplyButtonHandler. Every action returns early while CurrentString is null, so
 * it has to be assigned before the form loads.
 */
using System;
using System.Windows.Forms;

using CustomUIControls1;

using System.Collections.Generic;
using BLayer.Misc;
using BLayer.VOW.Entities;
using SystemController;

namespace NewMiniBatteryExplorer
{
    public partial class Form_TrendCellHoverForm : Form_HoverWindowBaseForm
    {
        #region designer Items
        private ListBox listBox1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ListBox listBox2;
        private PictureBox btnAdd;
        private PictureBox btnRemove;
        private PictureBox btnApply;
        private PictureBox btnRemoveAll;
        private PictureBox btnAddAll;
        private ThemeButton ButtonLeft = null;
        private ThemeButton ButtonRight = null;
        private ThemeButton ButtonAddAll = null;
        private ThemeButton ButtonRemoveAll = null;
        private ThemeButton ButtonApply = null;
        #endregion
        /// <summary>
        /// Holds the list contents and the move logic; each form instance creates its own.
        /// </summary>
        CellTrendSelection _Operations = new CellTrendSelection("Cell");

        public Form_TrendCellHoverForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// base.OnLoad raises the Load event, so OnFormLoad fills the lists before the ThemeButton
        /// wrappers below are created.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ButtonRight = new ThemeButton(btnAdd, ">>", true);
            ButtonRight.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;
            ButtonLeft = new ThemeButton(btnRemove, "<<", true);
            ButtonLeft.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;

            string buttonText1 = "+ All";
            string buttonText2 = "- All";
            ButtonAddAll = new ThemeButton(btnAddAll, buttonText1, true);
            ButtonAddAll.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;
            ButtonRemoveAll = new ThemeButton(btnRemoveAll, buttonText2, true);
            ButtonRemoveAll.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;

            string buttonText3 = "Apply";
            ButtonApply = new ThemeButton(btnApply, buttonText3, true);
            ButtonApply.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;

            // Fills the inherited _Units from user preferences for the application's current view
            // type.
            _Units = UserPreferences.Instance.GetTempUnitsString(App.Instance.ViewType);

        }

        private void OnClickAddCells(object sender, EventArgs e)
        {
            if (_currentString == null)
                return;
            _Operations.MoveItems(CellTrendSelection.EnumMoveDirection.LeftToRight);
            listBox1.Update();
            listBox2.Update();
        }

        private void OnClickRemoveCells(object sender, EventArgs e)
        {
            if (_currentString == null)
                return;

            _Operations.MoveItems(CellTrendSelection.EnumMoveDirection.RightToLeft);

            listBox1.Update();
            listBox2.Update();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (_currentString == null)
                return;

            _Operations.FireApplyButton();
        }

        #region Public Properties
        /// <summary>
        /// While this is null, the load handler and every button handler do nothing.
        /// </summary>
        StringBO _currentString = null;

        public StringBO CurrentString
        {
            get 
            {
                return _currentString;
            }
            set
            {
                _currentString = value;
            }
        }

        public string TitleText
        {
            get
            {
                return this.LinkTitle;
            }
            set
            {
                LinkTitle = value;
            }

        }

        /// <summary>
        /// Set-only. Each assignment adds another subscription to the selection's apply event and
        /// none is ever removed, so assigning the same handler twice makes it run twice per Apply.
        /// </summary>
        public EventHandler<CellTrendSelection.SelectedListArgs> ApplyButtonHandler
        {
            set { _Operations.ApplyButtonHandler += new EventHandler<CellTrendSelection.SelectedListArgs>(value.Invoke); }
        }
        #endregion

        /// <summary>
        /// If the lookup returns null, the designer's placeholder items stay in both lists and no
        /// list boxes are attached to _Operations. Otherwise both lists are emptied, attached,
        /// rebuilt from the cell list and loaded, in that order.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            if (_currentString == null)
                return;

            ushort batteryID = _currentString.Data.BatteryID;
            ushort stringID = _currentString.Data.ID;
            List<CellBO> cellList = SystemControllerClass.Instance.VOW.FindCells(batteryID, stringID);
            if (cellList == null)
                return;
            listBox1.Items.Clear();
            listBox2.Items.Clear();

            _Operations.SetListBoxes(listBox1, listBox2);
            _Operations.Build_FromList(cellList);
            _Operations.LoadFromBox();
        }

        /// <summary>
        /// Selecting in either list clears the other list's selection, so only one side has a
        /// selection at a time.
        /// </summary>
        private void OnSelectIndexChanged_List1(object sender, EventArgs e)
        {
            listBox2.ClearSelected();
            listBox1.Update();
        }

        private void OnSelectIndexChanged_List2(object sender, EventArgs e)
        {
            listBox1.ClearSelected();
            listBox1.Update();
        }

        /// <summary>
        /// Works like the "&gt;&gt;" button but passes true as MoveItems' second argument; the
        /// button is labeled "+ All".
        /// </summary>
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            if (_currentString == null)
                return;
            _Operations.MoveItems(CellTrendSelection.EnumMoveDirection.LeftToRight, true);
            listBox1.Update();
            listBox2.Update();
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if (_currentString == null)
                return;
            _Operations.MoveItems(CellTrendSelection.EnumMoveDirection.RightToLeft, true);
            listBox1.Update();
            listBox2.Update();
        }
    }
}
