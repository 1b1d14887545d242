/*
 * Holds the details of one report entry: report ID, module index (exposed as MMX), a word offset,
 * a word count and one 16-bit data word. Every value is stored as given, except the word count,
 * which is narrowed to a byte.
 */
using System;

namespace PelnoRen
{
    public class ReportFifoData
    {
        private UInt16 _reportID;
        private UInt16 _moduleIndex;
        private UInt16 _offset;
        private byte _numOfWords;
        private UInt16 _data;
        public ReportFifoData()
        {
            // The other fields are left at their default of zero.
            _data = 0;
        }
        public UInt16 ReportID
        {
            get
            {
                return _reportID;
            }
            set
            {
                _reportID = value;
            }
        }
        public UInt16 MMX
        {
            get
            {
                return _moduleIndex;
            }
            set
            {
                _moduleIndex= value;
            }
        }
        public UInt16 Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                _offset= value;
            }
        }
        public UInt16 DataLength
        {
            get
            {
                return _numOfWords;
            }
            // The cast keeps only the low byte, so setting 300 reads back as 44 (300 - 256), and
            // any value from 256 up loses its high bits.
            set
            {
                _numOfWords = (byte)value;
            }
        }
        public UInt16 CovData
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }

        }
    }
}
