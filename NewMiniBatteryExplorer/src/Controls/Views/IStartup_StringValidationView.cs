/*
 * Sets out the string validation wizard, which runs through home, string selection, agent info,
 * SAM, BAM and string complete pages. The caller sets the current page, each button's enabled
 * state and text, and the title, subtitle, help and status text. The view raises a separate event
 * for each page's buttons and for each page's load. Page content comes from child views for string
 * selection, engineer info, SAM and BAM validation and the hardware map. Because it extends IView,
 * it also carries a dirty flag and input validation.
 */
using System;
using NewMiniBatteryExplorer.BusinessLayer;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_StringValidationView : IView
    {
        Enum_StartupStringValidationWizardPage CurrentPage
        {
            get;
            set;
        }

        void SetButtonEnable(Enum_StartupStringValidationWizardButtons wizardButton, bool b_enabled);
        /// <summary>
        /// Buttons can be relabelled here through SetButtonText, and there is no per-button
        /// visibility setter.
        /// </summary>
        void SetButtonText(Enum_StartupStringValidationWizardButtons wizardButton, string str_text);
        
        event EventHandler OnHomePage_CloseSelected;
        event EventHandler OnHomePage_NextSelected;

        event EventHandler OnSelectStringPage_CloseSelected;
        event EventHandler OnSelectStringPage_BackSelected;
        event EventHandler OnSelectStringPage_NextSelected;

        event EventHandler OnAgentInfoPage_CloseSelected;
        event EventHandler OnAgentInfoPage_BackSelected;
        event EventHandler OnAgentInfoPage_NextSelected;
        event EventHandler OnAgentInfoPage_CommitSelected;

        event EventHandler OnSAMPage_CloseSelected;
        event EventHandler OnSAMPage_BackSelected;
        event EventHandler OnSAMPage_NextSelected;
        event EventHandler OnSAMPage_CommitSelected;

        event EventHandler OnBAMPage_CloseSelected;
        event EventHandler OnBAMPage_BackSelected;
        event EventHandler OnBAMPage_NextSelected;
        event EventHandler OnBAMPage_CommitSelected;

        event EventHandler OnStringCompletePage_CloseSelected;
        event EventHandler OnStringCompletePage_BackSelected;
        event EventHandler OnStringCompletePage_NextSelected;
        event EventHandler OnStringCompletePage_FinishSelected;
        /// <summary>
        /// Besides the usual navigation events, the string complete page raises send-report and
        /// view-report events.
        /// </summary>
        event EventHandler OnStringCompletePage_SendReportSelected;
        event EventHandler OnStringCompletePage_ViewReportSelected;

        void ShowView();
        void CloseView();
        void SetStatusText(string str_text);
        void SetWizardPageTitle(string str_text);
        void SetWizardPageSubTitle(string str_text);
        /// <summary>
        /// b_isRTF marks str_text as RTF markup rather than plain text.
        /// </summary>
        void SetWizardPageHelp(string str_text, bool b_isRTF);

        IStartup_SelectStringView SelectStringView
        {
            get;
            set;
        }

        IStartup_ValidationEngineerInfoView ValidationEngineerView
        {
            get;
            set;
        }

        IStartup_ValidateSAMView SAMValidationView
        {
            get;
            set;
        }

        IStartup_ValidateBAMView BAMValidationView
        {
            get;
            set;
        }

        IStartup_HWView HardwareMap
        {
            get;
            set;
        }

        event EventHandler OnHomePage_Load;
        event EventHandler OnSelectStringPage_Load;
        event EventHandler OnAgentInfoPage_Load;
        event EventHandler OnSAMPage_Load;
        event EventHandler OnBAMPage_Load;
        event EventHandler OnStringCompletePage_Load;

    }
}
