/*
 * Sets out the contract for a page-based hardware configuration wizard. The caller reads and sets
 * the current page and the wizard mode, sets each button's enabled and visible state, and fills in
 * the title, help, status and summary text. The view reports button presses and page loads as
 * separate events for each page. Page content comes from the child views exposed as properties, so
 * the caller reaches string assignment, hardware configuration, the hardware map and intertier
 * assignment through this one object. It does not extend IView, so it has no dirty flag or input
 * validation of its own.
 */
using System;
using NewMiniBatteryExplorer.BusinessLayer;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_HardwareConfigWizardView
    {
        Enum_StartupHardwareConfigWizardPage CurrentPage
        {
            get;
            set;
        }

        /// <summary>
        /// A button is addressed by enum value, so each call changes one button. Enabling and
        /// showing are separate calls, so a button can stay visible while disabled.
        /// </summary>
        void SetButtonEnable(Enum_StartupHardwareConfigWizardButtons wizardButton, bool b_enabled);
        void SetButtonVisible(Enum_StartupHardwareConfigWizardButtons wizardButton, bool b_visible);
        Enum_HardwareConfigWizardMode WizardMode
        {
            get;
            set;
        }

        event EventHandler OnHomePage_CloseSelected;
        event EventHandler OnHomePage_NextSelected;

        event EventHandler OnAutoConfigStartPage_CloseSelected;
        event EventHandler OnAutoConfigStartPage_ResetSelected;
        event EventHandler OnAutoConfigStartPage_AddNewHardwareSelected;
        event EventHandler OnAutoConfigStartPage_BackSelected;
        event EventHandler OnAutoConfigStartPage_NextSelected;

        event EventHandler OnAssignStringPage_CloseSelected;
        event EventHandler OnAssignStringPage_BackSelected;
        event EventHandler OnAssignStringPage_NextSelected;
        event EventHandler OnAssignStringPage_CommitSelected;

        event EventHandler OnAssignIntertier_CloseSelected;
        event EventHandler OnAssignIntertier_BackSelected;
        event EventHandler OnAssignIntertier_NextSelected;
        event EventHandler OnAssignIntertier_CommitSelected;

        event EventHandler OnSummaryReportPage_ViewReportSelected;
        event EventHandler OnSummaryReportPage_CloseSelected;
        event EventHandler OnSummaryReportPage_BackSelected;
        event EventHandler OnSummaryReportPage_FinishSelected;

        event EventHandler OnConfigHWPage_NextSelected;
        event EventHandler OnConfigHWPage_BackSelected;
        event EventHandler OnConfigHWPage_CloseSelected;
        event EventHandler OnConfigHWPage_CommitSelected;
        event EventHandler OnConfigHWPage_Load;
        event EventHandler OnHomePage_Load;
        event EventHandler OnAutoConfigStartPage_Load;
        event EventHandler OnAssignStringPage_Load;
        event EventHandler OnAssignIntertier_Load;
        event EventHandler OnSummaryReportPage_Load;
        event EventHandler OnCellSelected;

        void ShowView();
        void CloseView();
        void SetStatusText(string str_text);
        void SetWizardPageTitle(string str_text);
        /// <summary>
        /// b_isRTF marks str_text as RTF markup rather than plain text.
        /// </summary>
        void SetWizardPageHelp(string str_text, bool b_isRTF);
        void SetSummaryPageText(string str_text);

        IStartup_AssignStringView AssignStringView
        {
            get;
            set;
        }

        IStartup_ChangeHWConfigView ChangeHWConfigView
        {
            get;
            set;
        }

        IStartup_HWConfigView HardwareConfigView
        {
            get;
            set;
        }

        /// <summary>
        /// This is the same IStartup_HWView contract that the string validation wizard exposes as
        /// HardwareMap.
        /// </summary>
        IStartup_HWView HardwareMapView
        {
            get;
            set;
        }

        IStartup_AssignIntertier AssignIntertiersView
        {
            get;
            set;
        }
    }
}
