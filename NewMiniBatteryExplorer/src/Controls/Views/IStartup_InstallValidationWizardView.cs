/*
 * Sets out an install validation wizard made of a home page, a checkoff list page and an equipment
 * owner information page. The caller sets the current page, each button's state and the status,
 * title and help text. The view raises a separate event for each page's buttons and for each
 * page's load. Page content comes from the two child views, and the wizard does not extend IView.
 */
using System;
using NewMiniBatteryExplorer.BusinessLayer;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_InstallValidationWizardView
    {
        Enum_StartupInstallValidationWizardPage CurrentPage
        {
            get;
            set;
        }

        void SetButtonEnable(Enum_StartupInstallValidationWizardButtons wizardButton, bool b_enabled);
        void SetButtonVisible(Enum_StartupInstallValidationWizardButtons wizardButton, bool b_visible);

        event EventHandler OnHomePageCloseSelected;
        event EventHandler OnHomePageNextSelected;

        event EventHandler OnCheckoffListPageCloseSelected;
        event EventHandler OnCheckoffListPageNextSelected;
        event EventHandler OnCheckoffListPageBackSelected;
        event EventHandler OnCheckoffListPageCommitSelected;

        event EventHandler OnOwnerInfoPageCloseSelected;
        event EventHandler OnOwnerInfoPageFinishSelected;
        event EventHandler OnOwnerInfoPageBackSelected;
        event EventHandler OnOwnerInfoPageCommitSelected;

        void ShowView();
        void CloseView();
        void SetStatusText(string str_text);
        void SetWizardPageTitle(string str_text);
        /// <summary>
        /// b_isRTF marks str_text as RTF markup rather than plain text.
        /// </summary>
        void SetWizardPageHelp(string str_text, bool b_isRTF);
       
        IStartup_CheckoffListPageView CheckoffListView
        {
            get;
            set;
        }

        IStartup_EquipmentOwnerInfoView EquipmentOwnerInfoView
        {
            get;
            set;
        }

        event EventHandler OnHomePageLoad;
        event EventHandler OnCheckoffListPageLoad;
        event EventHandler OnEquipmentOwnerInfoPageLoad;
    }
}
