using System;

namespace PelnoRen
{
    /// <summary>
    /// Describes where one field sits inside a report's 16-bit word data and the range it is
    /// expected to hold.
    /// </summary>
    public class CDataPointInfo
{
	//Constructor
	public CDataPointInfo()
	{
		
        mstr_reportName		=	string.Empty;;
		mn_reportID			=	0;
		mstr_fieldName		=	string.Empty;
		mn_fieldID			=	0;
		mn_fieldOffset		=	0;
		// Defaults to one word, the smallest width a field can take.
		mn_fieldWidth		=	1;
		mn_rangeMin			=	0;
		mn_rangeMax			=	0;
		mn_resolution		=	0;

	}	
	private string  mstr_reportName;
	private UInt16 	mn_reportID;
	private string  mstr_fieldName;
	private UInt32 	mn_fieldID;
	/// <summary>
	/// Stored signed but exposed as UInt16, so values above 32767 survive a set and get unchanged
	/// through the casts.
	/// </summary>
	private Int16 	mn_fieldOffset;
	private Int16 	mn_fieldWidth;

	private int  	mn_rangeMin;
	private int  	mn_rangeMax;
	private int  	mn_resolution;
	/// <summary>
	/// string	ReportName
	/// </summary>
    public string ReportName
    {
        get { return mstr_reportName; }
        set { mstr_reportName = value; }
    }

	/// <summary>
	/// UInt16	ReportID
	/// </summary>
    public UInt16 ReportID
    {
        get { return mn_reportID; }
        set { mn_reportID = value; }
    }

	/// <summary>
	/// string	FieldName
	/// </summary>
    public string FieldName
    {
        get { return mstr_fieldName; }
        set { mstr_fieldName = value; }
    }

	/// <summary>
	/// UInt32	FieldID
	/// </summary>
    public UInt32 FieldID
    {
        get { return mn_fieldID; }
        set { mn_fieldID = value; }
    }
	/// <summary>
	/// UInt16	FieldOffset
	/// </summary>
	/// <remarks>FieldsValues are stored in 16Bit Words, so value may not line up on a whole word.  
	/// need meta data to make sens of the data:  Field Ofset is the word offset for the value.</remarks>
    public UInt16 FieldOffset
    {
        // The cast keeps the bit pattern, so writing 40000 reads back as 40000.
        get { return (UInt16)mn_fieldOffset; }
        set { mn_fieldOffset = (Int16)value; }
    }
	/// <summary>
	/// UInt16	FieldWidth
	/// </summary>
	/// <remarks>FieldsValues are stored in 16Bit Words, and some value may need more tha 1 word to be 
	/// represented correctly.  Field Width is the word width for the value.  1 means 1 word, n means n words </remarks>
    public UInt16 FieldWidth
    {
        // Same round-trip rule as FieldOffset; a width of 0 is not rejected here.
        get { return (UInt16)mn_fieldWidth; }
        set { mn_fieldWidth = (Int16)value; }
    }
	/// <summary>
	/// Int32	RangeMin
	/// </summary>
	/// <remarks>Gets and sets the RangeMin for this config </remarks>
    public int RangeMin
    {
        get { return mn_rangeMin; }
        set { mn_rangeMin = value; }
    }

	/// <summary>
	/// Int32	RangeMax
	/// </summary>
    public int RangeMax
    {
        get { return mn_rangeMax; }
        set { mn_rangeMax = value; }
    }
	/// <summary>
	/// Int32	Resolution
	/// </summary>
    public int Resolution
    {
        get { return mn_resolution; }
        set { mn_resolution = value; }
    }

    }
}
