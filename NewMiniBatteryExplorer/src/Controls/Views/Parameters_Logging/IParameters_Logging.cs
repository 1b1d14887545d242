/*
 * Defines the logging wizard's pages and a view built on IViewEx. The view raises one event per
 * button and one on page activation, and carries per-page title, subtitle and help lists along
 * with battery selection.
 */
using System;
using System.Collections.Generic;

namespace NewMiniBatteryExplorer.Controls.Views.Parameters_Logging
{
	public enum Enum_WizardPage
	{
        enNone = -1,
		enHome = 0,
		enSelectBattery,
		enHistoricalLog,
		enResistanceLog,
		enFinish,
        /// <summary>
        /// With enHome at 0, enCounterFlag is 5, which equals the number of pages from enHome
        /// through enFinish. enNone at -1 lies outside that range.
        /// </summary>
        enCounterFlag
	}

	public interface IParameters_Logging : IViewEx
	{
		event EventHandler OnButtonPress_Close;
		event EventHandler OnButtonPress_Back;
		event EventHandler OnButtonPress_Next;
		event EventHandler OnButtonPress_Commit;
		event EventHandler OnButtonPress_Finish;
		event EventHandler OnWizardPage_Activated;

		Enum_WizardPage CurrentWizardPage
		{
			get;
			set;
		}

		List<string> WizardPage_Titles
		{
			get;
			set;
		}

		List<string> WizardPage_Subtitles
		{
			get;
			set;
		}

		List<string> WizardPage_Help
		{
			get;
			set;
		}

		List<CSelectBatteryData> Batteries
		{
			get;
			set;
		}

		int SelectedBatteryIdx
		{
			get;
			set;
		}

		ILoggingView View_Logging
		{
			get;
		}

		void SetButtonEnable( Enum_WizardButton button, bool isEnabled );
		void SetStatusText( string strText );
	}
}
