/*
 * Supports a two-list selection UI and reads battery event data. CellTrendSelection wraps each
 * CellBO in a SelectionInfo and keeps a from list and a to list. It shows them in the two
 * ListBoxes given to SetListBoxes, moves items between the boxes, rebuilds both lists from the
 * boxes, and passes the to list to Apply handlers. BatteryEventsFile parses an XML alarm map and
 * three binary record files into public lists and filters alarms by battery and string.
 * LoadAlarmMap, with RawData set, must run before ReadCellEntityData, which looks up each record's
 * alarm type in that map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using BLayer.VOW.Entities;

namespace BLayer.Misc
{
    public class CellTrendSelection
    {
        #region Fields

        #region UI fields

        /// <summary>
        /// Left and right boxes, both set by SetListBoxes. They are null until then, and MoveItems
        /// dereferences both without a check, so SetListBoxes has to come first.
        /// </summary>
        private ListBox _From;
        private ListBox _To;

        /// <summary>
        /// Copied into each SelectionInfo when it is created. Changing PrefixString later affects
        /// only SelectionInfo objects created afterwards.
        /// </summary>
        private String _ListPrefixString = String.Empty;

        #endregion

        #region Data
        /// <summary>
        /// After any MoveItems call these lists hold the same SelectionInfo objects, in the same
        /// order, as the Items of the matching box.
        /// </summary>
        private List<SelectionInfo> _FromCells = new List<SelectionInfo>();
        private List<SelectionInfo> _ToCells = new List<SelectionInfo>();

        /// <summary>
        /// The CellBO list from the last non-null Build_FromList call, or whatever was assigned
        /// through CellBos.
        /// </summary>
        private List<CellBO> _cells = null;
        #endregion

        #endregion

        #region Constructors

        public CellTrendSelection()
        {
        }

        public CellTrendSelection(String ListPrefix)
        {
            _ListPrefixString = ListPrefix;
        }

        #endregion

        #region Public Properties

        public List<SelectionInfo> FromCells { get { return _FromCells; } }
        public List<SelectionInfo> ToCells { get { return _ToCells; } }

        public List<CellBO> CellBos 
        { 
            get { return _cells; }
            set { _cells = value; } 
        }

        public string PrefixString
        {
            get
            {
                return _ListPrefixString;
            }

            set
            {
                _ListPrefixString = value;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// A null argument leaves both lists and _cells unchanged. Otherwise both lists are cleared
        /// and each cell gets an Index equal to its position, starting at 0. Add_FromCells stores a
        /// clone, so the Info built here is not the object that ends up in FromCells.
        /// </summary>
        public virtual void Build_FromList(List<CellBO> cells)
        {
            if (cells == null)
                return;

            _cells = cells;

            _FromCells.Clear();
            _ToCells.Clear();

            int i = 0;

            foreach (CellBO cellBo in cells)
            {
                SelectionInfo Info = new SelectionInfo(_ListPrefixString);
                Info.Payload = cellBo;
                Info.Index = i++;
                Add_FromCells(Info);
            }
        }

        /// <summary>
        /// Copies only Payload and Index into a new SelectionInfo that carries the current prefix.
        /// The caller's NamePrefix is not carried over. The Payload reference is shared between the
        /// original and the clone.
        /// </summary>
        public virtual void Add_FromCells(SelectionInfo Info)
        {
            SelectionInfo clone = new SelectionInfo(_ListPrefixString);

            clone.Payload = Info.Payload;
            clone.Index = Info.Index;

            _FromCells.Add(clone);
        }

        /// <summary>
        /// Same cloning as Add_FromCells, but into the to list; the boxes are not touched until
        /// LoadToBox or MoveItems.
        /// </summary>
        public virtual void Add_ToCells(SelectionInfo Info)
        {
            SelectionInfo clone = new SelectionInfo(_ListPrefixString);

            clone.Payload = Info.Payload;
            clone.Index = Info.Index;

            _ToCells.Add(clone);
        }

        /// <summary>
        /// Clears only the model lists; items already shown in the ListBoxes stay until a Load call
        /// or MoveItems replaces them.
        /// </summary>
        public void ClearAllLists()
        {
            _FromCells.Clear();
            _ToCells.Clear();
        }

        public void Clear_FromCells()
        {
            _FromCells.Clear();
        }

        public void Clear_ToCells()
        {
            _ToCells.Clear();
        }

        public int NumFromCells { get { return _FromCells.Count; } }
        public int NumToCells { get { return _ToCells.Count; } }

        public void SetListBoxes(ListBox From, ListBox To)
        {
            _From = From;
            _To = To;
        }

        // From FromCells to _From
        public bool LoadFromBox()
        {
            // Returns false and leaves the box as it was when there is no box or nothing to show,
            // so an empty FromCells does not clear previously shown items.
            if (_From == null)
                return false;

            if (_FromCells.Count == 0)
                return false;

            _From.Items.Clear();

            for(int i = 0; i < _FromCells.Count; i++)
            {
                // The box holds the SelectionInfo objects themselves; each one's display text
                // comes from ToString, which returns CellName.
                _From.Items.Add(FromCells[i]);
            }

            return true;
        }

        // From ToCells to _To
        public bool LoadToBox()
        {
            // Same rules as LoadFromBox: no box or an empty ToCells returns false and leaves the
            // box unchanged.
            if (_To == null)
                return false;

            if (_ToCells.Count == 0)
                return false;

            _To.Items.Clear();

            for (int i = 0; i < _ToCells.Count; i++)
            {
                _To.Items.Add(ToCells[i]);
            }

            return true; 
        }

        /// <summary>
        /// Moves the selected items from one box to the other according to direction, then rebuilds
        /// both model lists from the boxes. With nothing selected in the source box it returns
        /// before changing anything.
        /// </summary>
        public virtual void MoveItems(EnumMoveDirection direction)
        {
            ListBox.SelectedObjectCollection fromSelItems = _From.SelectedItems;
            ListBox.SelectedObjectCollection toSelItems = _To.SelectedItems;

            int i = 0;
            object[] objSelItems = null;

            if (EnumMoveDirection.LeftToRight == direction)
            {
                if (_From.SelectedIndices.Count == 0)
                    return;

                // The selection is copied into an array first, because removing items from the box
                // changes its SelectedItems collection while the move loop runs.
                objSelItems = new object[_From.SelectedIndices.Count];

                for (i = 0; i < objSelItems.GetLength(0); i++)
                {
                    objSelItems[i] = fromSelItems[i];
                }

                // After the reversal the moved items are appended to the target in reverse of
                // their source order. For example, selecting the items at indices 1 and 3 appends
                // item 3 and then item 1.
                Array.Reverse(objSelItems);

                foreach (object objSelObject in objSelItems)
                {
                    object objTemp = objSelObject;
                    _To.Items.Add(objTemp);
                    _To.Update();
                    // Items.Remove finds the item by Equals. SelectionInfo does not override
                    // Equals, so this removes the same object that was just added to the other
                    // box.
                    _From.Items.Remove(objTemp);
                    // Update repaints the box after each single change instead of once at the end.
                    _From.Update();
                }
            }
            else
            {
                if (_To.SelectedIndices.Count == 0)
                    return;

                objSelItems = new object[_To.SelectedIndices.Count];

                for (i = 0; i < objSelItems.GetLength(0); i++)
                {
                    objSelItems[i] = toSelItems[i];
                }

                Array.Reverse(objSelItems);

                foreach (object objSelObject in objSelItems)
                {
                    object objTemp = objSelObject;
                    _From.Items.Add(objTemp);
                    _From.Update();
                    _To.Items.Remove(objTemp);
                    _To.Update();
                }

            }

            // Both lists are rebuilt from the box contents. Every item in either box must be a
            // SelectionInfo, or the cast throws InvalidCastException.
            _FromCells.Clear();
            foreach (object o in _From.Items)
            {
                _FromCells.Add((SelectionInfo)o);
            }

            _ToCells.Clear();
            foreach (object o in _To.Items)
            {
                _ToCells.Add((SelectionInfo)o);
            }
        }

        /// <summary>
        /// With bAll true every item in the source box moves, whatever the selection. An empty
        /// source box moves nothing, but both lists are still rebuilt. With bAll false this behaves
        /// like the single-argument overload.
        /// </summary>
        public virtual void MoveItems(EnumMoveDirection direction, bool bAll)
        {
            ListBox.SelectedObjectCollection fromSelItems = _From.SelectedItems;
            ListBox.SelectedObjectCollection toSelItems = _To.SelectedItems;

            int i = 0;
            object[] objSelItems = null;
            int iCount = 0;

            if (EnumMoveDirection.LeftToRight == direction)
            {
                if (bAll)
                {
                    iCount = _From.Items.Count;

                    objSelItems = new object[iCount];

                    for (i = 0; i < objSelItems.GetLength(0); i++)
                    {
                        // Items are read by index into an array before any removal, so later
                        // removals cannot shift the items still to be copied.
                        objSelItems[i] = _From.Items[i];
                    }
                }
                else
                {
                    if (_From.SelectedIndices.Count == 0)
                        return;

                    iCount = _From.SelectedIndices.Count;

                    objSelItems = new object[iCount];

                    for (i = 0; i < objSelItems.GetLength(0); i++)
                    {
                        objSelItems[i] = fromSelItems[i];
            }
                }

                // Reversal applies to moves of all items too, so moving a whole box of A, B, C
                // appends C, B, A to the target.
                Array.Reverse(objSelItems);

                foreach (object objSelObject in objSelItems)
                {
                    object objTemp = objSelObject;
                    _To.Items.Add(objTemp);
                    _To.Update();
                    _From.Items.Remove(objTemp);
                    _From.Update();
                }
            }
            else
            {
                if (bAll)
                {
                    iCount = _To.Items.Count;

                    objSelItems = new object[iCount];

                    for (i = 0; i < objSelItems.GetLength(0); i++)
                    {
                        objSelItems[i] = _To.Items[i];
                    }
                }
                else
                {
                    if (_To.SelectedIndices.Count == 0)
                        return;

                    iCount = _To.SelectedIndices.Count;

                    objSelItems = new object[iCount];

                    for (i = 0; i < objSelItems.GetLength(0); i++)
                    {
                        objSelItems[i] = toSelItems[i];
                    }
                }

                Array.Reverse(objSelItems);

                foreach (object objSelObject in objSelItems)
                {
                    object objTemp = objSelObject;
                    _From.Items.Add(objTemp);
                    _From.Update();
                    _To.Items.Remove(objTemp);
                    _To.Update();
                }

            }

            // Rebuilt after every move, even when nothing moved, with the same SelectionInfo cast
            // rule as the single-argument overload.
            _FromCells.Clear();
            foreach (object o in _From.Items)
            {
                _FromCells.Add((SelectionInfo)o);
            }

            _ToCells.Clear();
            foreach (object o in _To.Items)
            {
                _ToCells.Add((SelectionInfo)o);
            }
        }

        #region Apply Button handler
        public event EventHandler<SelectedListArgs> ApplyButtonHandler = null;

        public virtual void FireApplyButton()
        {
            // The args hold the ToCells list itself, not a copy, so handlers see the live list and
            // any change they make to it shows up here.
            SelectedListArgs args = new SelectedListArgs(ToCells);

            if (ApplyButtonHandler != null)
                ApplyButtonHandler(this, args);
        } 
        #endregion

        #endregion

        #region Private Instance Classes

        /// <summary>
        /// Pairs a payload object with a zero-based Index and a prefix. The display name is derived
        /// from these two values.
        /// </summary>
        public class SelectionInfo
        {
            private object _Payload;
            private string _NamePrefix;
            private int _Index;
            private string _CellName;

            public SelectionInfo(string NamePrefix)
            {
                _NamePrefix = NamePrefix;
                _Payload = null;
                _Index = 0;
                _CellName = String.Empty;
            }

            #region Public Properties

            public string NamePrefix
            {
                get { return _NamePrefix; }
                set { _NamePrefix = value; }
            }

            public object Payload
            {
                get
                {
                    return _Payload;
                }

                set
                {
                    _Payload = value;
                }
            }

            public int Index
            {
                get
                {
                    return _Index;
                }

                set
                {
                    _Index = value;
                }
            }

            public String CellName
            {
                // The getter recomputes the name from the prefix and Index on every read and
                // stores it, replacing any value the setter stored.
                get
                {
                    String sCellNum = String.Empty;
                    int idx = 0;

                    // Pads the number to three characters for displayed numbers up to 999. For
                    // example, with prefix "Cell": Index 0 gives "Cell   1", Index 9 gives "Cell
                    // 10" and Index 99 gives "Cell 100".
                    if (_Index < 9)
                        idx = 2;
                    else if (_Index < 99)
                        idx = 1;
                    else
                        idx = 0;

                    sCellNum = sCellNum.PadLeft(idx, ' ');

                    _CellName = String.Format("{0} {1}{2}", _NamePrefix, sCellNum, (_Index + 1));

                    return _CellName;
                }

                set
                {
                    _CellName = value;
                }
            }

            #endregion
            public override string ToString()
            {
                return this.CellName;
            }
        }

        public class SelectedListArgs : EventArgs
        {
            private List<SelectionInfo> _Values;

            public List<SelectionInfo> Values
            {
                get { return _Values; }
                set { _Values = value; }
            }

            public SelectedListArgs(List<SelectionInfo> Vals)
            {
                _Values = Vals;
            }
        }

        #endregion

        #region Enums

        /// <summary>
        /// MoveItems treats LeftToRight as _From to _To and any other value as _To to _From.
        /// </summary>
        public enum EnumMoveDirection
        {
            LeftToRight,
            RightToLeft
        }

        #endregion

    }

    public class AlarmEntity
    {
        /// <summary>
        /// One entry of the alarm map. LoadAlarmMap fills every field and gives Color an alpha of
        /// 150, except for the built-in ID 0 entry.
        /// </summary>
        public Int16 Alarm_ID;
        public string AlarmName;
        public string Units;
        public Color Color;
    }
    // Use For reading BatteryEvents.dat File;
    public class CellEntity
    {
        /// <summary>
        /// ReadCellEntityData fills every field here except EndTime, ActualValue and
        /// AlarmDescription, which keep their default values.
        /// </summary>
        public Int32 BatteryID;
        public Int32 StringID;
        public Int32 CellID;
        public Int32 AlarmTypeId;
        public Int32 CellNumber;
        public Int32 Status;
        public Int32 Severity;
        public DateTime StartTime;
        public DateTime EndTime;
        public float Threshold;
        public float ActualValue;
        public float PeakValue;
        public string AlarmName;
        public string AlarmDescription;
        public Color Color;
    }

    // Use For reading StringResistance.dat File;
    public class StringResistanceFile
    {
        public UInt64 RecordTime;
        public UInt16 BatteryStringID;
        public UInt16[] InternalResistance;
        public UInt16[] IntercellResistance;
        public UInt16[] IntertierResistance;
        
        public StringResistanceFile()
        {
            // DateTime.MinValue has zero ticks, so RecordTime starts at 0.
            RecordTime  = (UInt64)DateTime.MinValue.Ticks;
            BatteryStringID = 0;
            // The array lengths fix how many UInt16 values ReadStringResistanceData reads per
            // record, so the record layout depends on these constants.
            InternalResistance = new UInt16[Constants.MaxCellsInSystem];
            IntercellResistance = new UInt16[Constants.MaxCellsInSystem];
            IntertierResistance = new UInt16[Constants.MaxInterTiersInSystem];
        }
    }
    // Use For reading StringHistory.dat file
    public class StringHistoryFile
    {
        public UInt64 RecordTime;
        public UInt16 BatteryStringID;
        public UInt16 OverallVoltage;
        public UInt16 StringCurrent;
        public UInt16 FloatCurrent;
        public UInt16 RippleCurrent;
        public UInt16 AmbientTemperature1;
        public UInt16 AmbientTemperature2;
        public UInt16[] CellVoltage;
        public UInt16[] CellTemperature;
        
        public StringHistoryFile()
        {
            // These lengths set how many voltage and temperature values ReadStringHistoryData
            // reads per record; the scalar fields start at 0.
            CellVoltage = new UInt16[Constants.MaxCellsInSystem];
            CellTemperature= new UInt16[Constants.MaxCellsInSystem];
        }

    }

    public class BatteryEventsFile
    {
        private  string file;
        public  Dictionary<int, AlarmEntity> AlarmEntities;
        
        private static BatteryEventsFile _instance;
        /// <summary>
        /// Created on first access without a lock. The constructor is public, so other instances
        /// can also be made, and they do not share their lists with Instance.
        /// </summary>
        public static BatteryEventsFile Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BatteryEventsFile();
                return _instance;
            }
        }

        public List<CellEntity> AlarmsList;
        public List<StringResistanceFile> StringResistanceDatasets;
        public List<StringHistoryFile> StringHistoryDatasets;

        public BatteryEventsFile()
        {
            // These numbers are only initial capacities; the collections grow as needed.
            AlarmEntities = new Dictionary<Int32, AlarmEntity>(32);
            AlarmsList = new List<CellEntity>(64); 
            StringResistanceDatasets = new List<StringResistanceFile>(8);
            StringHistoryDatasets = new List<StringHistoryFile>(8);
        }
        
        /// <summary>
        /// Takes XML text, not a file path; LoadAlarmMap parses it with LoadXml.
        /// </summary>
        public string RawData { set { file = value; } }

        /// <summary>
        /// Each record is an Int32 time widened to UInt64, a UInt16 string ID, and then the three
        /// UInt16 arrays in field order, read little-endian by BinaryReader. Records are appended,
        /// so calling this twice adds the file's records twice. Any exception, such as a missing
        /// file or a truncated last record, prints its message and returns false, and records read
        /// before the failure stay in the list.
        /// </summary>
        public bool ReadStringResistanceData(string file)
        {
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(file,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.ReadWrite);
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs,System.Text.Encoding.ASCII);
                if (!fs.CanRead)
                    throw new Exception("File opened but unable to cannot be read. Please remove the read attribute and try again");
                while (br.PeekChar() != -1)
                {

                    StringResistanceFile strFile = new StringResistanceFile();
                    strFile.RecordTime = (UInt64)br.ReadInt32();
                    strFile.BatteryStringID = br.ReadUInt16();
                    for (int i = 0; i < strFile.InternalResistance.Length; i++)
                    {
                        strFile.InternalResistance[i] = br.ReadUInt16();
                    }
                    for (int i = 0; i < strFile.IntercellResistance.Length; i++)
                    {
                        strFile.IntercellResistance[i] = br.ReadUInt16();
                    }
                    for (int i = 0; i < strFile.IntertierResistance.Length; i++)
                    {
                        strFile.IntertierResistance[i] = br.ReadUInt16();
                    }
                    StringResistanceDatasets.Add(strFile);
                } 
                br.Close();
                fs.Close();
               
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
               return false;
            }
            return true;
        }

        public bool ReadCellEntityData(string file)
        {
            try
            {
                 System.IO.FileStream fs = new System.IO.FileStream(file,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.ReadWrite);
                 System.IO.BinaryReader br = new System.IO.BinaryReader(fs,System.Text.Encoding.ASCII);
                 if (!fs.CanRead)
                     throw new Exception("File opened but unable to cannot be read. Please remove the read attribute and try again");
                 while (br.PeekChar() != -1)
                 {
                     
                     CellEntity cellEntity = new CellEntity();
                     cellEntity.Severity = br.ReadUInt16();
                     // The UInt32 is seconds since 1970-01-01 and is converted to ticks; for
                     // example, 86400 gives 1970-01-02 00:00 with DateTimeKind Unspecified.
                     Int64 tickTime = (br.ReadUInt32() * TimeSpan.TicksPerSecond) + new DateTime(1970, 1, 1).Ticks;
                     cellEntity.StartTime = new DateTime(tickTime);
                     // Each record is 20 bytes: severity 2, time 4, battery 2, string 2, cell ID
                     // 1, cell number 1, alarm type 2, status 2, peak 2 and threshold 2.
                     cellEntity.BatteryID = br.ReadUInt16();
                     cellEntity.StringID = br.ReadUInt16();
                     cellEntity.CellID = br.ReadByte();
                     cellEntity.CellNumber = br.ReadByte();
                     cellEntity.AlarmTypeId = br.ReadUInt16();
                     cellEntity.Status = br.ReadUInt16();
                     cellEntity.PeakValue = br.ReadUInt16();
                     cellEntity.Threshold = br.ReadUInt16();
                     // An alarm type missing from AlarmEntities throws KeyNotFoundException, which
                     // the catch turns into a false return. Records read before that one stay in
                     // AlarmsList.
                     cellEntity.AlarmName = AlarmEntities[cellEntity.AlarmTypeId].AlarmName;
                     cellEntity.Color = AlarmEntities[cellEntity.AlarmTypeId].Color;
                     AlarmsList.Add(cellEntity);
                 }
                 br.Close();
                 fs.Close();
                 // Runs only after the whole event file has been read. It uses relative file
                 // names, and neither result is checked, so the return value reflects only the
                 // event file.
                 ReadStringHistoryData(@"StringHistory.dat");
                 ReadStringResistanceData(@"StringResistance.dat");

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
               return false;
            }
           return true;
        }
        
        /// <summary>
        /// Each record is an Int32 time, the string ID, and six UInt16 measurements in field order,
        /// followed by the CellVoltage and CellTemperature arrays. Appending and failure handling
        /// follow ReadStringResistanceData.
        /// </summary>
        public bool ReadStringHistoryData(string file)
        {
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(file,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.ReadWrite);
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs,System.Text.Encoding.ASCII);
                if (!fs.CanRead)
                    throw new Exception("File opened but unable to cannot be read. Please remove the read attribute and try again");

                while (br.PeekChar() != -1)
                {
                    StringHistoryFile strFile = new StringHistoryFile();
                    strFile.RecordTime = (UInt64)br.ReadInt32();
                    strFile.BatteryStringID = br.ReadUInt16();
                    strFile.OverallVoltage = br.ReadUInt16();
                    strFile.StringCurrent = br.ReadUInt16();
                    strFile.FloatCurrent = br.ReadUInt16();
                    strFile.RippleCurrent = br.ReadUInt16();
                    strFile.AmbientTemperature1 = br.ReadUInt16();
                    strFile.AmbientTemperature2 = br.ReadUInt16();
                    for (int i = 0; i < strFile.CellVoltage.Length; i++)
                        strFile.CellVoltage[i] = br.ReadUInt16();
                    for (int i = 0; i < strFile.CellTemperature.Length; i++)
                        strFile.CellTemperature[i] = br.ReadUInt16();
                    StringHistoryDatasets.Add(strFile);
                }
                br.Close();
                fs.Close();
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans AlarmsList in file order and returns a new list holding the same CellEntity
        /// objects; 315 is only an initial capacity.
        /// </summary>
        public List<CellEntity> GetAlarmsForBattery(Int32 Battery_ID)
        {
            List<CellEntity> EventsList = new List<CellEntity>(315);
            for (int i = 0; i < AlarmsList.Count; i++)
            {
                if (AlarmsList[i].BatteryID == Battery_ID)
                    EventsList.Add(AlarmsList[i]);
            }
           return EventsList;
        }

        /// <summary>
        /// Same scan as GetAlarmsForBattery, with both the battery ID and the string ID required to
        /// match.
        /// </summary>
        public List<CellEntity> GetCellAlarmsForBatteryString(Int32 Battery_ID,Int32 String_ID)
        {
            List<CellEntity> TempCellEntity = new List<CellEntity>(315);
            for (int i = 0; i < AlarmsList.Count; i++)
            {
                if (AlarmsList[i].BatteryID == Battery_ID && AlarmsList[i].StringID==String_ID)
                    TempCellEntity.Add(AlarmsList[i]);
            }
           return TempCellEntity;
        }
        
        /// <summary>
        /// Splits a 0xRRGGBB value into its channels and ignores the top byte. For example,
        /// 0x3366CC gives r 51, g 102 and b 204. Color.FromArgb throws if alpha is outside 0 to
        /// 255.
        /// </summary>
        public System.Drawing.Color GetColorFromComposite(int composite,int alpha)
        {
            int c255 = 255;
            int red = 0x00ff0000;
            int bitshift = 16;
            int r = (composite & red) >> bitshift & c255;
            int green = 0x0000ff00;
            bitshift = 8;
            int g = (composite & green) >> bitshift & c255;
            int blue = 0x000000ff;
            int b = (composite & blue);
            return Color.FromArgb(alpha, r, g, b);
        }


        public void LoadAlarmMap()
        {
           try
           {
                System.Xml.XmlDocument SettingsDoc = new System.Xml.XmlDocument();
                // With no resolver set, LoadXml does not fetch external resources that the XML
                // refers to.
                SettingsDoc.XmlResolver = null;
                SettingsDoc.LoadXml(file);
                // The map is rebuilt from scratch and always contains ID 0 as "NA", so records
                // with alarm type 0 resolve.
                AlarmEntities.Clear();
                AlarmEntity Temp = new AlarmEntity();
                Temp.Alarm_ID = 0; Temp.AlarmName ="NA"; Temp.Color = Color.AliceBlue; Temp.Units = String.Empty;
                AlarmEntities.Add(0, Temp);
                // The path is relative to the document node, so the root element must be Alarms.
                System.Xml.XmlNodeList nodes = SettingsDoc.SelectNodes("./Alarms/Alarm");
                for(int i=0; i<nodes.Count;i++)
                {
                    System.Xml.XmlNode node = nodes[i];
                    Temp = new AlarmEntity();
                    System.Xml.XmlNode key =  node.SelectSingleNode("./Alarm_ID");
                    Temp.Alarm_ID = Int16.Parse(key.InnerXml.Trim());
                    Temp.AlarmName = node.SelectSingleNode("./AlarmName").InnerXml.Trim();
                    Temp.Units = node.SelectSingleNode("./Units").InnerXml.Trim();
                    // Color text is hexadecimal without a prefix, such as "FF0000" for red.
                    int mycolor = int.Parse(node.SelectSingleNode("./Color").InnerXml.Trim(), System.Globalization.NumberStyles.HexNumber);
                    Temp.Color = GetColorFromComposite(mycolor, 150);
                    // Dictionary.Add throws on a duplicate ID, including an Alarm with ID 0. That
                    // exception, or a missing child element, is caught below, and entries added
                    // before it remain in the map.
                    AlarmEntities.Add(Temp.Alarm_ID, Temp);
                }
           }
           catch (System.Xml.XmlException ex)
           {
               Console.WriteLine("Xml Error :{0}", ex.Message);
           }
           catch (Exception ex)
           {
               Console.WriteLine(ex.Message);
           }
        }

    }

}
