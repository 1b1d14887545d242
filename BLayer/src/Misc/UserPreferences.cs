/*
 * Keeps the application's user preferences in one process-wide object and stores them in an XML
 * file with XmlSerializer. UserPreferences is the lazily created singleton. LoadPreferences fixes
 * the file name, writes a defaults file if none exists, then deserializes that file into a
 * PreferencesData. SavePreferences and Dispose write the current data back and raise
 * UserPreferencesChanged. The remaining UserPreferences methods read the temperature selection to
 * convert values and to choose axis titles and unit labels.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;


using BLayer.Misc;


namespace BLayer.Misc
{
	
	///////////////////////////////////
	// This class serializes the data
	// parameters in continuously this way to xml file. *.xml
	// By the way default configuration file is .\UserPrefences.xml
	/// 
	public sealed class UserPreferences : IDisposable
	{
		#region Implementation of IDisposable
		/// <summary>
		/// Writes to m_filename, the name LoadPreferences set; passing false keeps the current
		/// values instead of resetting them to defaults before the write.
		/// </summary>
		public void Dispose()
		{
			//unused params so we will pass in false to save to the current pref file
			SavePreferences(false);
		}
		# endregion

		#region Public Event 

		// This is all that's required to define an event.  
		// The event design pattern dictates that its type name end in "EventHandler".  
		// You can define your own delegate if you have special requirements - 
		// for example, you can pass additional data back to the code that raises the event.
		public event EventHandler UserPreferencesChanged;
		#endregion

		#region Private Fields

		/// <summary>
		/// Guards creation of m_instance in Instance; static, so every caller shares the same lock.
		/// </summary>
		private static object _lock = new object();
		
		/// <summary>
		/// Path used by Save and Open; it is empty until LoadPreferences assigns it, which
		/// PreferenceFileNameSet reports.
		/// </summary>
		private string m_filename = String.Empty;
		
		/// <summary>
		/// Open replaces this object wholesale, so a reference obtained before Open keeps pointing
		/// at the previous object.
		/// </summary>
		private PreferencesData m_PrivateData = null;
		private static UserPreferences m_instance = null;
		
		/// <summary>
		/// Taken only by the UserPreference accessor and SQLConnectionString; Save, Open and the
		/// conversion methods read m_PrivateData without it.
		/// </summary>
		private static object datalock = new object();
		
		/// <summary>
		/// Held by both Save and Open, so on this instance a write and a read of the file never
		/// overlap.
		/// </summary>
		private object m_writerLock = new object();

		#endregion
        
		#region Constructor

		/// <summary>
		/// Private, so instances come only from Instance; the data starts as a fresh
		/// PreferencesData that has not yet been loaded from disk.
		/// </summary>
		private UserPreferences()
		{
			Init();
		}
		#endregion
		
		#region Public Properties

		public static UserPreferences Instance
		{
			get
			{
				// Every access takes the lock, so two threads arriving first at the same time
				// still create only one instance.
				lock(_lock)
				{
					if (m_instance == null)
					{
						m_instance = new UserPreferences();
					}					
				}
				return m_instance;
			}
		}

		public bool PreferenceFileNameSet
		{
			get { return (m_filename != String.Empty); }
		}
		#endregion 

		#region Private Methods

		private void Init()
		{
			m_PrivateData = new PreferencesData();
			
		}
		#endregion

		#region Accessors

		public PreferencesData UserPreference
		{
			get
			{
				lock(datalock)
				{
					return m_PrivateData;
				}
			}
			set
			{
				lock(datalock)
				{
					m_PrivateData = value;
				}
			}
		}

		/// <summary>
		/// This returns the jet oledb connection string that is provided to the data-access layer, this is not a private thing
		/// </summary>
		public String SQLConnectionString
		{
			get
			{
				String str;
				// locked because the report settings and sql connection settings
				lock(datalock)
				{
					// BaseDirectory normally ends with a separator, so the database file name is
					// appended directly after it.
					str = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}BDSUReport.mdb;Persist Security Info=True", AppDomain.CurrentDomain.BaseDirectory);
				}
				return str;
			}
		}
		# endregion

		#region Public Methods

		/// <summary>
		/// Must run before SavePreferences or Dispose, because it sets the file name they write to;
		/// the relative name resolves against the process's current directory.
		/// </summary>
		public void LoadPreferences()
		{
			LoadPreferences(".\\UserPrefences.xml");
		}

		private void LoadPreferences(string filename)
		{
			try
			{
				//save the previously stored filename so we can pass it to SavePreferences if it fails
				m_filename = filename;
				// A missing file is first created from defaults, so Open below has a file to read;
				// SavePreferences(true) also resets m_PrivateData to defaults in memory.
				if (! System.IO.File.Exists(m_filename)) SavePreferences(true);

				// Open then replaces m_PrivateData, so the value that ends up loaded comes from
				// the file.
				m_PrivateData.UseDefaults = EnumUserPreferencesDefault.LoadingFromFile;
				Open(m_filename);
			}
			catch (XmlException XmlEx)
			{
				// Only an XmlException is absorbed, leaving the previous data in place; any other
				// exception from Save or Open reaches the caller.
				Console.WriteLine("XML Exception Loading preferences file::{0}",  XmlEx.Message );
			}
		}

		
		// pass in false
		public void SavePreferences(bool bDefaults)
		{
			// With true, the UseDefaults setter runs PreferencesData.LoadDefaults, which resets
			// the values and sets the flag back to LoadingFromFile. Either way, the file is
			// written with LoadingFromFile.
			m_PrivateData.UseDefaults = EnumUserPreferencesDefault.LoadingFromFile;
			if( bDefaults )
			{
				m_PrivateData.UseDefaults = EnumUserPreferencesDefault.UsingDefaults;
			}
			Save();
		}

		private void Save()
		{
			string FileName = m_filename;
			Monitor.Enter(m_writerLock);

			try
			{
				try
				{
					// Construct an instance of the XmlSerializer	
					XmlSerializer xs = new XmlSerializer(typeof(PreferencesData));

					if( File.Exists( FileName ) )
					{
						File.Delete( FileName ); // Removes the file
					}
					
					XmlWriter sw = XmlWriter.Create(FileName);
					xs.Serialize(sw, m_PrivateData);
					sw.Close();	 
				}
				catch (Exception ex)
				{
					// Logged to debug output and rethrown unchanged; the finally block still
					// releases the lock and raises the event.
					Debug.WriteLine(string.Format("Unable to serialize UserPreferences: {0}", ex.ToString()));
					throw;
				}
			}
			finally
			{
				Monitor.PulseAll(m_writerLock);
				Monitor.Exit(m_writerLock);
				// Raised after the lock is released and from finally, so subscribers are notified
				// even when serialization threw; handlers run on the saving thread.
				if (UserPreferencesChanged != null)
				{
					UserPreferencesChanged(this, EventArgs.Empty);
				}
			}
		}

		private void Open(string FileName)
		{
			Monitor.Enter(m_writerLock);
			try
			{
				// Construct an instance of the XmlSerializer	
				XmlSerializer xs = new XmlSerializer( typeof(PreferencesData) );  
				XmlReader reader = XmlReader.Create(FileName);
				// The deserialized object replaces m_PrivateData entirely; any property missing
				// from the file keeps the value given by the PreferencesData constructor and field
				// initializers.
				m_PrivateData = xs.Deserialize(reader) as PreferencesData;
				reader.Close();			
					
			}
			catch (Exception ex)
			{
				Debug.WriteLine(string.Format("Unable to deserialize VOW: {0}", ex.ToString()));
				throw;
			}
			finally
			{
				Monitor.PulseAll(m_writerLock);
				Monitor.Exit(m_writerLock);
			}
		}

		/// <summary>
		/// Maps a view type to a fixed axis title, optionally followed by a space and the unit from
		/// GetTempUnitsString. For example, Temperature with Farenheight gives "Temperature °F". An
		/// unlisted type such as VoltageDischarge has an empty title, so with units it yields " V".
		/// </summary>
		public string GetYAxisTitle(EnumDataViewType viewType, bool bAddUnitsString)
		{
			String strTemp = String.Empty;

			string[] YaxisTitles = new string[] {
													"Voltage",
													"Temperature",
													"Cell Resistance",
													"Inter-Cell Resistance",
													"InterTier Resistance",
				};

				switch( viewType )
				{
					case EnumDataViewType.Voltage :
						strTemp = YaxisTitles[0];
						break;
					case EnumDataViewType.Temperature :
						strTemp = YaxisTitles[1];
						break;
					case EnumDataViewType.CellResistance :
						strTemp = YaxisTitles[2];
						break;
					case EnumDataViewType.InterCellResistance :
						strTemp = YaxisTitles[3];
						break;
					case EnumDataViewType.InterTierResistance :
						strTemp = YaxisTitles[4];
						break;
				}							

			if (bAddUnitsString)
				strTemp = string.Format("{0} {1}", strTemp, this.GetTempUnitsString(viewType)); //3-15-06;

			return strTemp;
		}

		public EnumUserPreferencesTemperature GetTempUnitPreference()
		{
			return m_PrivateData.TemperatureSelection;
		}

		//3-17-06
		public double GetConvertedTemperature(double temp, bool Magnitude) //10-3-06 added bool to this routine to determine default distinction
		{
			// Zero is always treated as no value here, so a non-magnitude 0.0 comes back as 0.0
			// unconverted.
			return GetConvertedTemperature(temp, true, Magnitude);
		}

		/// <summary>
		/// Returns 0.0 unconverted only when Magnitude is false, TreatZeroAsNoValue is true and
		/// temp is exactly 0.0. Otherwise, with Farenheight selected, temp goes through
		/// TemperatureConversion, using the magnitude form when Magnitude is true. Any other
		/// selection returns temp unchanged.
		/// </summary>
		public double GetConvertedTemperature(double temp, bool TreatZeroAsNoValue, bool Magnitude)
		{
			double dblTemp = 0.0;

			if ((! Magnitude) && (! (TreatZeroAsNoValue == false)) && (temp == 0.0))
			{
				dblTemp = 0.0;
			}
			else if (m_PrivateData.TemperatureSelection == EnumUserPreferencesTemperature.Farenheight) //3-16-06
			{
				if (Magnitude)
				{
					dblTemp = TemperatureConversion.ToFarenheightMagnitude(temp);
				}
				else
				{
					dblTemp = TemperatureConversion.ToFarenheight(temp);
				}
			}
			else 
			{
				dblTemp = temp;
			}

			return dblTemp;
		}

		//3-17-06 07-21-06 
		public double SetConvertedTemperature(double temp, bool magnitude)
		{
			double converted;

			// Applies ToCelcius, or ToCelciusMagnitude, only when Farenheight is selected; unlike
			// GetConvertedTemperature there is no zero case, so 0.0 is converted like any other
			// value.
			if (m_PrivateData.TemperatureSelection == EnumUserPreferencesTemperature.Farenheight)
			{
				if (magnitude) {
					converted = TemperatureConversion.ToCelciusMagnitude(temp);
				} else {
					converted = TemperatureConversion.ToCelcius(temp);
				}
				
			}
			else converted = temp;
			
			return converted;
		}

		/// <summary>
		/// Temperature views follow the selected unit, each resistance view gets the micro-ohm
		/// resource string, and any view type not listed returns an empty string.
		/// </summary>
		public string GetTempUnitsString(EnumDataViewType ViewType) 
		{
			string[] strUnits = new String[]
			{
				"V",
				 "°F",
                "°C", 
				Resource1.OhmsString,
				Resource1.microOhmsString,
				"A",
				"mA"
			};

			string rc = "";

			switch( ViewType )
			{
				case EnumDataViewType.Temperature :
				case EnumDataViewType.TemperatureDischarge :
					if( this.m_PrivateData.TemperatureSelection == 
						EnumUserPreferencesTemperature.Farenheight )
						rc = strUnits[1];
					else
						rc = strUnits[2];
					break;
				case EnumDataViewType.Voltage :
				case EnumDataViewType.VoltageDischarge :
					rc = strUnits[0];
					break;
				case EnumDataViewType.InterCellResistance :
					rc = strUnits[4];
					break;
				case EnumDataViewType.InterTierResistance :
					rc = strUnits[4];
					break;
				case EnumDataViewType.CellResistance :
					rc = strUnits[4];
					break;
				//5-11-06 //5-26-06
				case EnumDataViewType.CurrentAmps:
					rc = strUnits[5];
					break;
				case EnumDataViewType.CurrentMilliAmps:
					rc = strUnits[6];
					break;
			}

			return rc;

		}

		//3-15-06 //5-11-08 5-26-06

		public string GetUnitsString(EnumDataViewTypeEx viewType) 
		{
			// The result is always wrapped in parentheses: CellVoltage gives "(Volts)", and an
			// unlisted view type still returns "()".
			string unitsString = string.Empty;

			switch(viewType)
			{
				case EnumDataViewTypeEx.CellVoltage:
					unitsString = "Volts";
					break;
				case EnumDataViewTypeEx.CellTemperature:			
				case EnumDataViewTypeEx.AmbientTemperature:
				case EnumDataViewTypeEx.ThermalRunaway:
					if( this.m_PrivateData.TemperatureSelection == EnumUserPreferencesTemperature.Farenheight)
						unitsString = "degrees-°F";
					else
						unitsString = "degrees-°C";
					break;
				case EnumDataViewTypeEx.CellResistance:
					unitsString = "micro-Ohms";
					break;
				case EnumDataViewTypeEx.IntercellResistance:
					unitsString = "micro-Ohms";
					break;
				case EnumDataViewTypeEx.IntertierResistance:
					unitsString = "micro-Ohms";
					break;
				case EnumDataViewTypeEx.OverallVoltage:
					unitsString = "Volts";
					break;
				case EnumDataViewTypeEx.StringCurrent:
					unitsString = "Amps DC";
					break;
				case EnumDataViewTypeEx.FloatCurrent:
					unitsString = "mAmps DC";
					break;
				case EnumDataViewTypeEx.RippleCurrent:
					unitsString = "Amps AC";
					break;				
			}
			return String.Format("({0})",unitsString);			
		}

		/// <summary>
		/// 5-6-06
		/// </summary>
		/// <param name="viewType"></param>
		/// <returns></returns>
		public string GetUnitsStringSymbol(EnumDataViewTypeEx viewType)
		{
			// Same cases as GetUnitsString but returns symbols without parentheses; an unlisted
			// view type returns an empty string.
			string unitsString = string.Empty;

			switch (viewType)
			{
				case EnumDataViewTypeEx.CellVoltage:
					unitsString = "V";
					break;
				case EnumDataViewTypeEx.CellTemperature:
				case EnumDataViewTypeEx.AmbientTemperature:
				case EnumDataViewTypeEx.ThermalRunaway:
					if (this.m_PrivateData.TemperatureSelection == EnumUserPreferencesTemperature.Farenheight)
						unitsString = "°F";
					else
						unitsString = "°C";
					break;
				case EnumDataViewTypeEx.CellResistance:
					unitsString = Resource1.microOhmsString;
					break;
				case EnumDataViewTypeEx.IntercellResistance:
					unitsString = Resource1.microOhmsString;
					break;
				case EnumDataViewTypeEx.IntertierResistance:
					unitsString = Resource1.microOhmsString;
					break;
				case EnumDataViewTypeEx.OverallVoltage:
					unitsString = "V";
					break;
				case EnumDataViewTypeEx.StringCurrent:
					unitsString = "A, DC";
					break;
				case EnumDataViewTypeEx.FloatCurrent:
					unitsString = "mA, DC";
					break;
				case EnumDataViewTypeEx.RippleCurrent:
					unitsString = "A, AC";
					break;
			}
			return unitsString;
		}
		#endregion
	}

	/// <summary>
	/// Summary display flags plus a logging switch; the constructor shows every item and leaves
	/// logging off. No PreferencesData property exposes this object, so its flags reach the XML
	/// only through PreferencesData's forwarding bEnable properties.
	/// </summary>
	[Serializable]
	public class CRtSummaryInfoData
	{
		private bool _bEnableShowOverVoltage;
		private bool _bEnableShowSumaryCurrent;
		private bool _bEnableShowFloatCurrent;
		private bool _bEnableShowRippleCurrent;
		private bool _bEnableShowAmbientTemp2;
		private bool _bEnableShowAmbientTemp1;
		private bool _bEnableVClientLogging;
				
		public CRtSummaryInfoData()
		{
			_bEnableShowOverVoltage		= true;
			_bEnableShowSumaryCurrent	= true;
			_bEnableShowFloatCurrent	= true;
			_bEnableShowRippleCurrent	= true;
			_bEnableShowAmbientTemp2	= true;
			_bEnableShowAmbientTemp1	= true;
			_bEnableVClientLogging      = false;
		}

		public bool bEnableVClientLogging
		{
			get
			{
				return _bEnableVClientLogging;
			}
			set
			{
				_bEnableVClientLogging = value;
			}
		}

		public bool bEnableShowOverVoltage
		{
			get
			{
				return _bEnableShowOverVoltage;
			}
			set
			{
				_bEnableShowOverVoltage = value;
			}
		}
		public bool bEnableShowSumaryCurrent
		{
			get
			{
				return _bEnableShowSumaryCurrent;
			}
			set
			{				
				_bEnableShowSumaryCurrent = value;
			}
		}
		public bool bEnableShowFloatCurrent
		{
			get
			{
				return _bEnableShowFloatCurrent;
			}
			set
			{				
				_bEnableShowFloatCurrent = value;
			}
		}
		public bool bEnableShowRippleCurrent
		{
			get
			{
				return _bEnableShowRippleCurrent;
			}
			set
			{				
				_bEnableShowRippleCurrent = value;
			}
		}
		public bool bEnableShowAmbientTemp1
		{
			get
			{
				return _bEnableShowAmbientTemp1;
			}
			set
			{				
				_bEnableShowAmbientTemp1 = value;
			}
		}
		public bool bEnableShowAmbientTemp2
		{
			get
			{
				return _bEnableShowAmbientTemp2;
			}
			set
			{				
				_bEnableShowAmbientTemp2 = value;
			}
		}


	}

	/// <summary>
	/// Serialized as a nested element of PreferencesData. Folder paths start empty rather than
	/// null, bAutoConnectByPass starts false and SetLinkerTimerOnConnect starts true; LoadDefaults
	/// resets only bAutoConnectByPass.
	/// </summary>
	[Serializable]
	public class CApplicationStartupData 
	{
		private bool mb_doNotShowAppStartupFormNextTime;
		private string mstr_lastFolderPath;
		private bool m_bAutoConnectByPass;

		private string m_lastBackupRestoreFolderPath;

		public CApplicationStartupData()
		{
			mb_doNotShowAppStartupFormNextTime	= false;
			mstr_lastFolderPath					= "";
			m_lastBackupRestoreFolderPath		="";
		}
		public bool bAutoConnectByPass
		{
			get
			{
				return m_bAutoConnectByPass;
			}
			set
			{
				m_bAutoConnectByPass = value;
			}
		}

		private bool _setLinkerTimerOnConnect = true; 

		public bool DoNotShowAppStartupFormNextTime
		{
			get
			{
				return mb_doNotShowAppStartupFormNextTime;
			}
			set
			{
				mb_doNotShowAppStartupFormNextTime = value;
			}
		}

		public bool SetLinkerTimerOnConnect
		{
			get { return _setLinkerTimerOnConnect; }
			set { _setLinkerTimerOnConnect = value; }
		}
		
		public string LastFolderPath
		{
			get
			{
				return mstr_lastFolderPath;
			}
			set
			{
				mstr_lastFolderPath = value;
			}
		}

		public string LastBackupRestoreFolderPath
		{
			get
			{
				return m_lastBackupRestoreFolderPath;
			}
			set
			{
				m_lastBackupRestoreFolderPath = value;
			}
		}
	}

	/// <summary>
	/// Root object of the preferences file. XmlSerializer builds it through the public
	/// parameterless constructor and fills its public read/write properties; the full default set
	/// comes only from LoadDefaults.
	/// </summary>
	[Serializable]
	public class PreferencesData
	{
		// 10-27-05

		private List<DiscoveryInfo> m_LastIpConnectionsInfo;
		private CApplicationStartupData m_appStartupData;
		private CRtSummaryInfoData m_SummaryOption;
		private double m_UrchinAspectRatio;

		private EnumUserPreferencesTemperature m_bTemperature = EnumUserPreferencesTemperature.Farenheight;
		private EnumUserPreferencesDefault m_Defaults = EnumUserPreferencesDefault.UsingDefaults;

		/// <summary>
		/// Colors are held as ARGB integers produced by Color.ToArgb in LoadDefaults.
		/// </summary>
		private int _SeaUrchinSelectedSliceColor;
		private int _SeaUrchinLengendColor;
		private bool _bSeaUrchinEnableLegend;
		private int _SeaUrchinGlossiness;

		private bool mb_doNotShowConnectionDialogAgain = false;
		private string lastUpgradeFolderPath = String.Empty;

		private int m_MainFormHeight = 0;
		private int m_MainFormWidth = 0;

		private System.Drawing.Size m_CurrentScreenRes;

		private SerializedUserDataSettings m_DischargeSettingsData;

		public int MainFormHeight
		{
			get { return m_MainFormHeight; }
			set { m_MainFormHeight = value; }
		}

		public int MainFormWidth
		{
			get { return m_MainFormWidth; }
			set { m_MainFormWidth = value; }
		}


        public string LastUpgradeFolderPath
        {
            get { return lastUpgradeFolderPath; }
            set { lastUpgradeFolderPath = value; }
        }

		public SerializedUserDataSettings DischargeSettingsData
		{
			get
			{
				return m_DischargeSettingsData;
			}
			set
			{
				m_DischargeSettingsData = value;
			}
		}	

		public Size CurrentScreenRes
		{
			get { return m_CurrentScreenRes; }
			set { m_CurrentScreenRes = value; }
		}

		public bool SeaUrchinEnableLegend 
		{
			get
			{
				return _bSeaUrchinEnableLegend;
			}
			set
			{
				_bSeaUrchinEnableLegend = value;
			}
		}
		public int SeaUrchinLengendColor
		{
			get
			{
				return _SeaUrchinLengendColor;
			}
			set
			{
				_SeaUrchinLengendColor = value;
			}
		}
		public int SeaUrchinGlossiness
		{
			get
			{
				return _SeaUrchinGlossiness;
			}
			set
			{
				_SeaUrchinGlossiness = value;
			}
		}
		public int SeaUrchinSelectedSliceColor
		{
			get
			{
				return _SeaUrchinSelectedSliceColor;
			}
			set
			{
				_SeaUrchinSelectedSliceColor = value;
			}
		}
		
		public double AspectRatioUrchin
		{
			get
			{
				return m_UrchinAspectRatio;
			}
			set
			{				
				m_UrchinAspectRatio = value;
			}
		}
		
		/// <summary>
		/// Does not call LoadDefaults, so aspect ratio, colors, glossiness and screen size stay
		/// zero until defaults are applied or the file supplies them.
		/// </summary>
		public PreferencesData() 
		{
			Init();
		}
		
		private void Init()
		{
			m_appStartupData = new CApplicationStartupData();

			m_LastIpConnectionsInfo = new List<DiscoveryInfo>();

			m_SummaryOption = new CRtSummaryInfoData();

			m_DischargeSettingsData = new SerializedUserDataSettings();
		}

		/// <summary>
		/// Replaces the recent-connection list and discharge settings with new objects and rewrites
		/// fields on the existing startup and summary objects. Form size, upgrade and folder paths,
		/// and SetLinkerTimerOnConnect keep their values. Setting m_Defaults to LoadingFromFile
		/// first means the flag no longer reads UsingDefaults afterwards.
		/// </summary>
		protected void LoadDefaults()
		{
			m_Defaults = EnumUserPreferencesDefault.LoadingFromFile;

			//initialize collection 
			m_LastIpConnectionsInfo				= new List<DiscoveryInfo>();
			m_bTemperature						= EnumUserPreferencesTemperature.Farenheight;
			m_appStartupData.bAutoConnectByPass	= false;
			mb_doNotShowConnectionDialogAgain	= false;
			m_UrchinAspectRatio					= 1.0;
			m_CurrentScreenRes					= UserPlatformInfoClass.GetScreenRes();
			_SeaUrchinSelectedSliceColor				= Color.Salmon.ToArgb();
			_SeaUrchinLengendColor						= Color.Black.ToArgb();
			_SeaUrchinGlossiness						= 140;
			_bSeaUrchinEnableLegend						= true;
			
			m_DischargeSettingsData = new SerializedUserDataSettings();
			
			this.m_SummaryOption.bEnableShowAmbientTemp1	= true;
			this.m_SummaryOption.bEnableShowAmbientTemp2	= true;
			this.m_SummaryOption.bEnableShowFloatCurrent	= true;
			this.m_SummaryOption.bEnableShowOverVoltage		= true;
			this.m_SummaryOption.bEnableShowRippleCurrent	= true;
			this.m_SummaryOption.bEnableShowSumaryCurrent	= true;
			this.m_SummaryOption.bEnableVClientLogging      = false;
		}

		/// <summary>
		/// Assigning UsingDefaults runs LoadDefaults, including when XmlSerializer assigns that
		/// value from a file; any other value is simply stored.
		/// </summary>
		public EnumUserPreferencesDefault UseDefaults
		{
			get { return m_Defaults; }
			set 
			{ 
				m_Defaults = value;
				if( m_Defaults == EnumUserPreferencesDefault.UsingDefaults )
				{
					LoadDefaults();
				}
			}
		}


		public bool bEnableVClientLogging
		{
			get
			{
				return m_SummaryOption.bEnableVClientLogging;
			}
			set
			{
				m_SummaryOption.bEnableVClientLogging = value;
			}
		}

		public bool bEnableShowAmbientTemp1
		{
			get
			{
				return m_SummaryOption.bEnableShowAmbientTemp1;
			}
			set
			{
				m_SummaryOption.bEnableShowAmbientTemp1 = value;
			}
		}
		public bool bEnableShowAmbientTemp2
		{
			get
			{
				return m_SummaryOption.bEnableShowAmbientTemp2;
			}
			set
			{
				m_SummaryOption.bEnableShowAmbientTemp2 = value;
			}
		}
		public bool bEnableShowFloatCurrent
		{
			get
			{
				return m_SummaryOption.bEnableShowFloatCurrent;
			}
			set
			{
				m_SummaryOption.bEnableShowFloatCurrent = value;
			}
		}
		

		public bool bEnableShowOverVoltage
		{
			get
			{
				return m_SummaryOption.bEnableShowOverVoltage;
			}
			set
			{
				m_SummaryOption.bEnableShowOverVoltage = value;
			}
		}
		public bool bEnableShowRippleCurrent
		{
			get
			{
				return m_SummaryOption.bEnableShowRippleCurrent;
			}
			set
			{				
				m_SummaryOption.bEnableShowRippleCurrent = value;
			}
		}
		public bool bEnableShowSumaryCurrent
		{
			get
			{
				return m_SummaryOption.bEnableShowSumaryCurrent;
			}
			set
			{				
				m_SummaryOption.bEnableShowSumaryCurrent = value;
			}
		}
		
		


		////////////////////////
		//
		/// <summary>
		/// colleciton of last ip/network addresses connected to
		/// </summary>
		public List<DiscoveryInfo> LastIpConnectionsInfo
		{
			// Ordered oldest first: SetLastIpConnection appends and trims from the front, and
			// GetLastIpConnection reads the end.
			get
			{
				return m_LastIpConnectionsInfo;
			}
			set
			{
				m_LastIpConnectionsInfo	= value;
			}
		}

		public EnumUserPreferencesTemperature TemperatureSelection
		{
			get
			{
				return m_bTemperature;
			}
			set
			{
				m_bTemperature = value;
			}
		}

		public CApplicationStartupData AppStartupData
		{
			get
			{
				return m_appStartupData;
			}
			set
			{
				m_appStartupData = value;

			}
		}

		

		public bool DoNotShowConnectionDialogAgain
		{
			get
			{
				return mb_doNotShowConnectionDialogAgain;
			}
			set
			{
				mb_doNotShowConnectionDialogAgain = value;
			}
		}

		/// <summary>
		/// Returns a copy of the first entry whose IpString matches exactly. If nothing matches, it
		/// returns null.
		/// </summary>
		public DiscoveryInfo FindIpConnection(string IpSelected)
		{
			// Skips null entries; string.Compare is case-sensitive, so strings that differ only in
			// case do not match.
			DiscoveryInfo temp = null;
			for (int i=0; i < m_LastIpConnectionsInfo.Count; i++ )
			{				
				temp = m_LastIpConnectionsInfo[i];
				if (temp != null)
				{					
					if (string.Compare(temp.IpString, IpSelected ) == 0)
					{
						//we will return a copy...
						return new DiscoveryInfo()
						{
							Description		 = temp.Description,
							IpString		 = temp.IpString,
							MacAddress		 = temp.MacAddress,
							NetworkNumber	 = temp.NetworkNumber
						};
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the newest entry itself rather than a copy as FindIpConnection does, or null
		/// when the list is empty.
		/// </summary>
		public DiscoveryInfo GetLastIpConnection()
		{
			DiscoveryInfo tmp = null;
			if (m_LastIpConnectionsInfo.Count > 0)
			{
				tmp = m_LastIpConnectionsInfo[m_LastIpConnectionsInfo.Count - 1];
			}
			return tmp;
		}

		/// <summary>
		/// Moves Info to the end as the newest entry and keeps at most five. With five entries A to
		/// E, adding C drops the old C and appends the new one. Adding a new F makes six, and
		/// RemoveRange(0, 1) then drops A.
		/// </summary>
		public void SetLastIpConnection(DiscoveryInfo Info)
		{
			try
			{				
				//Before adding search the collection for any found previously wrongly add to collection
				if (m_LastIpConnectionsInfo.Count > 0)
				{
					//and remove at the very end
					bool[] ListToRemove = new bool[m_LastIpConnectionsInfo.Count];
					for (int i=0; i< m_LastIpConnectionsInfo.Count; i++ )
					{
						if (Info.IpString.Equals(m_LastIpConnectionsInfo[i].IpString))
						{
							ListToRemove[i] = true;
						}
						else
						{
							ListToRemove[i] = false;
						}						
					}
					// Removal runs from the end, so the indices still to be checked stay valid
					// after each RemoveAt.
					for (int i = ListToRemove.Length - 1; i >= 0; i-- )
					{
						if (ListToRemove[i])
						{
							m_LastIpConnectionsInfo.RemoveAt(i);
						}
					}

				}
				

				m_LastIpConnectionsInfo.Add(Info); 
				
				// remove old values in last five connections.... 
				if (m_LastIpConnectionsInfo.Count > 5)
				{
					m_LastIpConnectionsInfo.RemoveRange(0,m_LastIpConnectionsInfo.Count - 5);
				}
			}
			catch(Exception ex)
			{
				// Exceptions are logged and swallowed. A null Info with a non-empty list throws on
				// IpString and nothing is added, while an empty list accepts the null.
				Debug.WriteLine(ex.ToString());
			}
		}
	}
}
