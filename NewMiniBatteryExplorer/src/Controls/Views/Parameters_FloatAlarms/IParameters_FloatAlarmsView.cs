/*
 * Defines the float alarms wizard's modes and pages, and a view that combines the float alarms
 * view, container view and IView contracts. The view exposes one read-only page object per page
 * value, plus sub-views for baseline selection and individual thresholds. The caller can switch
 * pages and set each button's enabled and visible state.
 */
using System;
using NewMiniBatteryExplorer.BusinessLayer;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_FloatAlarms
{
	/// <summary>
	/// CompleteFlow is 0, so a default-initialised mode is CompleteFlow.
	/// </summary>
	public enum Enum_WizardMode
	{
		CompleteFlow,
		IndividualAlarms
	};

	public enum Enum_WizardPage
	{
		enHome,
		enSelectBattery,
		enAlarmSettings,
		enSelectBaseLine,
		enIndividualThresholds,
		enFinish
	};

	public interface IParameters_FloatAlarmsView : IFloatAlarmsView, IFloatAlarmsContainerView, IView
	{
		event EventHandler OnWizard_Load;
		event EventHandler OnWizard_Unload;

		Enum_WizardMode WizardMode
		{
			get;
			set;
		}

		Enum_WizardPage CurrentWizardPage
		{
			get;
			set;
		}

		WizardPageHome					WizardPage_Home
		{
			get;
		}

		WizardPageSelectBattery			WizardPage_SelectBattery
		{
			get;
		}

		WizardPageAlarmSettings			WizardPage_AlarmSettings
		{
			get;
		}

		WizardPageSelectBaseline		WizardPage_SelectBaseline
		{
			get;
		}

		WizardPageIndividualThresholds	WizardPage_IndividualThresholds
		{
			get;
		}

		WizardPageFinish				WizardPage_Finish
		{
			get;
		}

		IFloatAlarms_IndividualSelectBaseline View_SelectBaseline
		{
			get;
		}

		IFloatAlarms_IndividualThresholds View_IndividualThresholds
		{
			get;
		}

		void SetButtonEnable( Enum_WizardButton button, bool isEnabled );
		void SetButtonVisible( Enum_WizardButton button, bool isVisible );
		void SetStatusText( string strText );
	}
}
