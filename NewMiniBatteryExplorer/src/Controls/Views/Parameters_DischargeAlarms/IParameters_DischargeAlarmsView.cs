/*
 * Sets out the discharge alarms wizard pages and a view with one read-only page object per enum
 * member. The caller can switch pages, enable buttons and set status text, and the view raises
 * wizard load and unload events; it does not extend IView.
 */
using System;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_DischargeAlarms
{
	/// <summary>
	/// enHome is 0 and enFinish is 6. This enum is a different type from the same-named ones in the
	/// float alarms and logging namespaces.
	/// </summary>
	public enum Enum_WizardPage
	{
		enHome,
		enSelectBattery,
		enAlarmType,
		enDischargeDetectionMethod,
		enTimeToGo,
		enDeviationStorageThresholds,
		enFinish
	};

	public interface IParameters_DischargeAlarmsView
	{
		event EventHandler OnWizard_Load;
		event EventHandler OnWizard_Unload;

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

		WizardPageAlarmType				WizardPage_AlarmType
		{
			get;
		}

		WizardPageDischargeDetectionMethod WizardPage_DischargeDetectionMethod
		{
			get;
		}

		WizardPageTimeToGo				WizardPage_TimeToGo
		{
			get;
		}

		WizardPageDeviationStorageThresholds WizardPage_DeviationStorageThresholds
		{
			get;
		}

		WizardPageFinish				WizardPage_Finish
		{
			get;
		}

		void SetButtonEnable( Enum_WizardButton button, bool isEnabled );
		void SetStatusText( string strText );
	}
}
