// Stand-in for the monitor's hardware client library: the result codes, security levels and
// small code enums that the controller uses beside vClient. Names are the callers' spellings.
using System;

namespace PelnoRen
{
    /// <summary>
    /// Result of every client call. All names for success share 0; the three names for a cancel
    /// share one value; every other name is a distinct error or state.
    /// </summary>
    public enum V_ErrorCodes : ushort
    {
        V_OK = 0,
        V_Ok = V_OK,
        Success = V_OK,
        SUCCESS = V_OK,
        vNoError = V_OK,
        ERROR_CODE_OK = V_OK,
        ECODE_SUCCESS = V_OK,
        OK = V_OK,
        V_NO_ERROR = V_OK,
        V_NO_ERRORS = V_OK,
        No_Errors = V_OK,
        NoError = V_OK,
        kNoError = V_OK,
        NONE = V_OK,
        NO_ERROR = V_OK,
        I_CMD_SUCCESS = V_OK,
        V_COMM_OK = V_OK,
        ERROR_00_SUCCESS = V_OK,
        V_ERROR_CODE_NO_ERROR = V_OK,
        V_ERR_NOERROR = V_OK,
        VTRAerrCodeOperationOK = V_OK,

        V_Error = 1,
        V_GENERAL_ERROR = 2,
        V_LAST_ERROR = 3,
        /// <summary>No monitor answered at the address, or the client is not connected.</summary>
        V_TIMEOUT_ERR = 4,
        V_BAD_POINTER = 5,
        /// <summary>The request was cancelled by the program.</summary>
        V_ERR_CANCELED = 6,
        ERROR_CODE_REQ_CANCELLED = V_ERR_CANCELED,
        AbortedByPC = V_ERR_CANCELED,
        /// <summary>The report instance (battery, string, cell, SAM or BAM) is not provisioned.</summary>
        V_UNASSIGNED = 7,
        V_ERROR_CODE_NOT_CONFIGURED = 8,
        ERROR_CODE_NOT_DEFINED = 9,
        ERROR_CODE_REQ_FAILED = 10,
        ERROR_CODE_VCLIENT_NOT_CREATED = 11,
        /// <summary>The cache holds no copy of the report yet; the caller may still use it.</summary>
        NeedToPollFirst = 12,
        Unsolicited = 13,
        UNSPECIFIED = 14,
        Unknown = 15,
        UnknownError = 16,
        INVALID_PARAMETER = 17,
        F_INVALID_PARAMETERS = 18,
        MISSING_ARGUMENT = 19,
        DATA_OUT_OF_RANGE = 20,
        ASYNC_REPLY_ERROR_STRING = 21,
        NO_RESULTS_BUSY = 22,
        E_RESPONSE_TIMED_OUT = 23,
        STM_INVALID_NUM_CELLS_PER_STRING_CONFIGURATION = 24,
        W_CANNOT_UPDATE_BAM_COMMISSION_DATA = 25,
        W_CANNOT_UPDATE_SAM_COMMISSION_DATA = 26,
        W_FILE_SIZE_FAILED = 27,
        W_INVALID_WRITE = 28,
        W_READ_FAILED = 29,
        W_SAM_DATA_NOT_AVAILABLE = 30,
        VTRAconstantUnknownError = 31,
        VTRAKanyFilesFoundStatusCheck = 32,
        VTRAnoSAMSfound = 33,
    }

    /// <summary>
    /// Access level a request is made at. The simulated monitor grants every level.
    /// </summary>
    public enum EnumSecLevel : byte
    {
        USER = 0, Read_Write, vLev_Api, Level3, Level4, eTech, Service, Manager, SUPERVISOR, superV,
        enCommission, Ch3, PASSWORD_LEVEL_GENERAL_PERMISSION, EL_System, ADMIN, POWER_ADMIN, Max,
    }

    /// <summary>Special sensor codes that a monitor reports in place of a measured value.</summary>
    public enum UXCM_SensorCodes : uint
    {
        SENSOR_ELEMENT_LIST_END = 1,
        SENSOR_VALUE_NOT_SPECIFIED = 2,
        SENSOR_NO_MEASURED_VALUE = 3,
        SENSOR_TIME_UNAVAILABLE = 4,
        SENSOR_ALL_NODES = 5,
    }

    /// <summary>Exit code of a monitor procedure, as put in a response's ReturnCode.</summary>
    public enum Enum_ProcExitCodes : ushort
    {
        VTRAconstantOperationOK = 0,
        VTRAconstantDataIOError = 1,
    }

    /// <summary>Return code of a request, as put in a response's ReturnCode.</summary>
    public enum ReturnCodes : ushort
    {
        OK = 0,
        FAIL = 1,
    }
}
