/*
 * Defines the two enums shared by the compress and decompress wrappers: the field tags passed to
 * AddValue and the result codes that every imported native function returns. Both are int-backed
 * and cross the native boundary as plain numbers, so each number must match the one the DLLs use.
 */
namespace FENRONO.TALVERIA.MaxiCode
{
    /// <summary>
    /// Only the numbers count at the native boundary. 1 and 28 through 32766 are unused, and START
    /// and END tags sit around the tags between them; for example, FORMAT_5_START 20 and
    /// FORMAT_5_END 25 surround the address 2 to 5 tags, numbered 21 to 24.
    /// </summary>
    public enum compress_ANSI_INTERFACE_TYPES
    {
        compress_ANSI_INTERFACE_START			= 0,
        compress_ANSI_SET_MODE					= 2,
        compress_ANSI_MESSAGE_START				= 3,
        compress_ANSI_FORMAT_1_START			= 4,
        compress_ANSI_SHIP_TO_POSTAL_CODE		= 5,
        compress_ANSI_SHIP_TO_COUNTRY_CODE		= 6,
        compress_ANSI_CLASS_OF_SERVICE			= 7,
        compress_ANSI_TRACKING_NUMBER			= 8,
        compress_ANSI_ORIGIN_CARRIER			= 9,
        compress_ANSI_SHIPPER_ID				=10,
        compress_ANSI_JULIAN_DATE_OF_PU			=11,
        compress_ANSI_SHIPMENT_ID				=12,
        compress_ANSI_SHIPMENT_N_X				=13,
        compress_ANSI_WEIGHT					=14,
        compress_ANSI_ADDRESS_VALIDATION		=15,
        compress_ANSI_SHIP_TO_ADDRESS_1			=16,
        compress_ANSI_SHIP_TO_CITY				=17,
        compress_ANSI_SHIP_TO_STATE				=18,
        compress_ANSI_FORMAT_1_END				=19,
        compress_ANSI_FORMAT_5_START			=20,
        compress_ANSI_SHIP_TO_ADDRESS_2			=21,
        compress_ANSI_SHIP_TO_ADDRESS_3			=22,
        compress_ANSI_SHIP_TO_ADDRESS_4			=23,
        compress_ANSI_SHIP_TO_ADDRESS_5			=24,
        compress_ANSI_FORMAT_5_END				=25,
        compress_ANSI_MESSAGE_END				=26,
        compress_ANSI_INTERFACE_END				=27,
        /// <summary>
        /// Set apart from the rest at 32767, the largest value a signed 16-bit number can hold.
        /// </summary>
        compress_DIMENSIONING_ENTRY				=32767
    };

    /// <summary>
    /// Only compress_SUCCESS and compress_INITIALIZE_AS_FAILED have fixed numbers; each member in
    /// between counts up by one from 0. compress_INTERNAL_SIZING_PROBLEM, which the Build methods
    /// return on their own, is therefore 25. Inserting or reordering a member shifts every later
    /// number out of step with the native codes.
    /// </summary>
    public enum compress_ErrCode
	{
        compress_SUCCESS = 0,
        compress_FAILED_INVALID_WORKSPACE,
        compress_VARIABLE_OUT_OF_ORDER,
        compress_FAILED_INVALID_DIRECTORY,
        compress_FAILED_INVALID_MODE,
        compress_FAILED_INVALID_POSTAL_CODE,
        compress_FAILED_INVALID_COUNTRY_CODE,
        compress_FAILED_INVALID_CLASS_OF_SERVICE,
        compress_FAILED_INVALID_TRACKING_NUMBER,
        compress_FAILED_INVALID_SHIPPER_ID,
        compress_FAILED_INVALID_JULIAN_PICKUP_DATE,
        compress_FAILED_INVALID_SHIPMENT_ID,
        compress_FAILED_SHIPMENT_N_X,
        compress_FAILED_WEIGHT,
        compress_FAILED_INVALID_ADDRESS_VALIDATION,
        compress_FAILED_INVALID_SHIP_TO_ADDRESS1,
        compress_FAILED_INVALID_SHIP_TO_CITY,
        compress_FAILED_INVALID_SHIP_TO_STATE,
        compress_FAILED_SHIP_TO_ADDRESS_2,
        compress_FAILED_SHIP_TO_ADDRESS_3,
        compress_FAILED_SHIP_TO_ADDRESS_4,
        compress_FAILED_SHIP_TO_ADDRESS_5,
        compress_NOT_READY_TO_BUILD,
        compress_COMPRESSION_FAILED,
        compress_DATA_AREA_TOO_SMALL,
        compress_INTERNAL_SIZING_PROBLEM,
        compress_WORKSPACE_TOO_SMALL,
        compress_FAILED_CODE_TABLE_FILENAME_LENGTH,
        compress_FAILED_INVALID_CODE_TABLE_FILENAME,
        compress_FAILED_CODE_TABLE_READ,
        compress_INVALID_MESSAGE_HEADER,
        compress_UNABLE_TO_DETERMINE_MODE,
        compress_INVALID_SCAC_CODE,
        compress_MISSING_COMPRESSED_RECORD,
        compress_INTERNAL_MAPPING_ERROR,
        compress_UNSUPPORTED_VERSION,
        compress_INTERNAL_PADDING_PROBLEM,
        compress_CORE_DECOMPRESSOR_ERROR,
        compress_FIELD_TRUNCATED,
        compress_UNEXPECTED_TRUNCATION,
        compress_DETECTED_FEILD_TOO_LONG,
        compress_INVALID_ORIGIN_CARRIER_CODE,
        compress_ANSI_STRING_TOO_SHORT,
        compress_FAILED_INVALID_SCAC_CODE,
        compress_INVALID_FORMAT01_HEADER,
        compress_INVALID_FORMAT05_HEADER,
        compress_INVALID_MESSAGE_ENDING,
        compress_INVALID_ADDRESS_2_FIELD,
        compress_INVALID_ADDRESS_3_FIELD,
        compress_INVALID_ADDRESS_4_FIELD,
        compress_INVALID_ADDRESS_5_FIELD,
        compress_FAILED_ABIGUOUS_CITY_FILE_OPEN,
        compress_FAILED_TEST_ENCODE_FILE_OPEN,
        compress_FAILED_TEST_DECODE_FILE_OPEN,
        compress_INVALID_FORMAT07_HEADER,
        compress_FAILED_LOG_FILE_OPEN,
        compress_NOT_IN_TEST_MODE,
        /// <summary>
        /// Fixed at 127, so it does not move when members are added above it; the last counted
        /// member, compress_NOT_IN_TEST_MODE, is 56.
        /// </summary>
        compress_INITIALIZE_AS_FAILED = 127,
        /// <summary>
        /// The names that the DALSALOR label code uses for these two codes.
        /// </summary>
        NoError = compress_SUCCESS,
        /// <summary>
        /// These aliases share the numbers 0 and 4 with compress_SUCCESS and
        /// compress_FAILED_INVALID_MODE. Comparisons treat each pair as equal, and ToString or
        /// Enum.GetName on such a value may return either name.
        /// </summary>
        InvalidMode = compress_FAILED_INVALID_MODE
    };

}
