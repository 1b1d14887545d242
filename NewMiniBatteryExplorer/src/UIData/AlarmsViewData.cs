/*
 * Holds the settings of one alarms view: its id, name, parent name, alarm list, begin and end
 * times and a clone flag. GetKey joins the parent name, the name and the fixed view name into one
 * key.
 */
using System;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Properties;

namespace NewMiniBatteryExplorer.UIData
{
    [Serializable]
    public class AlarmsViewData
    {

        private int _id;
        private string _name;
        private string _parentname;
        private string[] _reportalarmslist;
        private DateTime _begintime;
        private DateTime _endtime;
        private bool _clonesiblings;

        const string ViewName = "Alarms";

        /// <summary>
        /// After deserialization this field is null, so ViewBO must be set again before use.
        /// </summary>
        [NonSerialized]
        private StringBO _viewbo;

        public int Id
        {
            set { _id = value; }
            get { return this._id; }
        }

        public string Name
        {
            set { _name = value; }
            get { return this._name; }
        }

        public string ParentName
        {
            set { _parentname = value; }
            get { return this._parentname; }
        }

        public StringBO ViewBO
        {
            set { _viewbo = value; }
            get { return this._viewbo; }
        }

        public bool CloneSiblings
        {
            set { _clonesiblings = value; }
            get { return this._clonesiblings; }
        }

        public string[] ReportAlarmsList
        {
            set { _reportalarmslist = value; }
            // Returns the stored array itself, so changes made by a caller affect this object.
            get { return _reportalarmslist; }
        }

        public DateTime Begin
        {
            set { _begintime = value; }
            get { return _begintime; }
        }

        public DateTime End
        {
            set { _endtime = value; }
            get { return _endtime; }
        }

        public string GetKey()
        {
            // With ParentName "P", Name "N" and a delimiter "|", the key is "P|N|Alarms". A null
            // name becomes empty text in the concatenation.
            return ParentName + Resources.KeyDelimiter + Name + Resources.KeyDelimiter + ViewName;
        }

    }
}
