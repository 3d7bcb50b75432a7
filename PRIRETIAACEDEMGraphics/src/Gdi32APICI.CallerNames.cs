/*
 * Gives the CI callers their own names for driver escape codes, registry types, status codes and
 * flag bits. Each const here copies a value declared elsewhere in Gdi32APICI, so the two stay
 * equal at every build. A few enum members, marked free choice, carry literal values that are not
 * tied to any source constant. The class is abstract and partial, so it cannot be instantiated
 * directly and only gathers names.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
    // Names the CI callers use for the escape codes and values declared in Gdi32APICI.cs.
    internal abstract partial class Gdi32APICI
    {
        /// <summary>
        /// The (int) cast sits in a constant expression, which C# checks by default, so a source
        /// value above int.MaxValue would stop the build rather than wrap.
        /// </summary>
        internal const int DrvEscapeCWDDECI = (int)Control_Config_CWDDE32;
        internal const uint CWDDE_CI_CHIP_SET_ID = CWDDECI_CHIPSETIDENTIFICATION;
        internal const uint CWDDE_CI_ASIC_ID = CWDDECI_GETASICID;
        internal const uint CWDDE_CI_ASICIDEXT = CWDDECI_GETASICID_EXT;
        internal const uint CWDDE_CI_REGISTRY_DATA_GET = CWDDECI_QSREGISTRYVALUE;
        internal const uint CWDDE_CI_REGISTRY_DATA_SET = CWDDECI_SETREGISTRYVALUE;
        internal const uint CWDDE_CI_HIDE_MODE_SET = CWDDECI_HIDEMODESET;
        // Read as a CIWSINFO by CIGetWorkstationFlag.
        internal const uint CWDDE_CI_DEBUG_BLOCK_INFO = CWDDECI_GETWSINFO;
        /// <summary>
        /// Get and set escapes come in pairs, such as ROTATION and ROTATION_SET, each copying its
        /// own CWDDECI_* code unchanged.
        /// </summary>
        internal const uint CWDDE_CI_DRIVER_CAPS = CWDDECI_GETDRIVERCAPS;
        internal const uint CWDDE_CI_THEATER_MODE = CWDDECI_GETOVLTHEATERMODE;
        internal const uint CWDDE_CI_THEATER_MODE_SET = CWDDECI_SETOVLTHEATERMODE;
        internal const uint CWDDE_CI_USER_SELECTIONS = CWDDECI_GETUSERSELECTIONS;
        internal const uint CWDDE_CI_USER_SELECTIONS_SET = CWDDECI_SETUSERSELECTIONS;
        internal const uint CWDDE_CI_ROTATION = CWDDECI_GETROTATION;
        internal const uint CWDDE_CI_ROTATION_SET = CWDDECI_SETROTATION;
        internal const uint CWDDE_CI_ROTATION_VALIDATION = CWDDECI_VALIDATEROTATION;
        internal const uint CWDDE_CI_MOUSE_TRACK = CWDDECI_GETMOUSEORIENTATION;
        internal const uint CWDDE_CI_MOUSE_TRACK_SET = CWDDECI_SETMOUSEORIENTATION;
        internal const uint CWDDE_CI_ACEASPECT = CWDDECI_GETACEASPECTS;
        internal const uint CWDDE_CI_ACE_RESTORE_DEFAULTS = CWDDECI_RESTOREACEDEFAULTS;
        internal const uint CWDDE_CI_VIDEO_BIOS_INFO = CWDDECI_QUERYVIDEOBIOSINFO;
        internal const uint CWDDE_CI_MULTIVPU = CWDDECI_MULTIVPU;
        internal const uint CWDDE_CI_MULTIVPUCAPS = CWDDECI_MULTIVPUCAPS;
        internal const uint CWDDE_MULTIVPU_QUAD_CAPS = CWDDECI_MULTIVPUCAPS2;
        internal const uint CWDDE_CI_MULTIVPU2 = CWDDECI_MULTIVPU2;
        internal const uint CI_ESCAPES = CWDDECI_SUPPORTED;
        internal const uint CI_XP_ESCAPE_CAL_GET_SUPPORTED = CWDDECI_CAL_STATUS;
        internal const uint CI_XP_ESCAPE_CHIP_SETTING = CWDDECI_SETADAPTERSPEED;
        internal const uint CWDDE_CI_SINGLE_GFX_CONFIG_DEVICES = CWDDECI_CHECK_2DEVICES_IN_1ADAPTER;
        internal const uint DUMP_DEBUG_INFO = CWDDECI_GETDRIVERDUMP;
        internal const uint CWDDE_CI_VLDMODE_GET = CWDDECI_GETVLDMODE;
        internal const uint CI_VLDMODE_SET = CWDDECI_SETVLDMODE;

        // Status codes of the CI wrappers: the driver's CWDDECI_* codes.
        internal enum CCC_ERROR_TYPES
        {
            /// <summary>
            /// Each member casts a CWDDECI_* code to int at compile time, so every code must fit in
            /// int. An int status can be compared with these members after a cast.
            /// </summary>
            CCIStatusSuccess = (int)CWDDECI_OK,
            CCIStatusEscapeFailure = (int)CWDDECI_ERROR,
            CCIStatusInvalidPointer = (int)CWDDECI_ERR_BADINPUT,
        }

        /// <summary>
        /// The underlying type is uint, so the CIREG_* values are taken without a cast.
        /// </summary>
        internal enum CIREGISTRYDATATYPES : uint
        {
            RegistryBinary = CIREG_BINARY,
            RegistryDWord = CIREG_DWORD,
            RegistryString = CIREG_SZ,
        }

        internal enum VIEWFUNCTION : uint
        {
            HIDE = CIHIDEMODESET_HIDE,
            SHOW = CIHIDEMODESET_SHOW,
        }

        internal enum CI_MULTIVPU_FUNCTION_ID : uint
        {
            GET = CIMULTIVPU_QUERYSTATUS,
            GET_SLAVE = CIMULTIVPU_QUERYSTATUS_SELECTEDSLAVE,
            SET = CIMULTIVPU_SELECT,
        }

        /// <summary>
        /// MAXPLLSPEED is the OR of both bits, so testing it against either
        /// CISETADAPTERSPEED_SPEEDFLAGS or CISETADAPTERSPEED_SPEED alone comes out true.
        /// </summary>
        internal enum CI_ADAPTER_SPEED : uint
        {
            // The caller fills both adapterSpeedFlags and ulAdapterSpeed.
            MAXPLLSPEED = CISETADAPTERSPEED_SPEEDFLAGS | CISETADAPTERSPEED_SPEED,
        }

        internal enum CIVLDMODE : uint
        {
            SETMODE = CIVLDMODESET_VLDMODE,
            SETPARTICIPANTS = CIVLDMODESET_VLDPARTICIPANT,
        }

        internal enum CIVLDBHEDMODE : uint
        {
            /// <summary>
            /// Zero holds no bits, so ANDing any value with this member always gives zero; match it
            /// by equality.
            /// </summary>
            CIVLDDISABLED = 0,
        }

        internal enum CIOVLTHEATERMODE_FLAGS : uint
        {
            // Valid-field bits of CIOVLTHEATERMODE.ulFlags (free choice).
            THEATER_MODE = 0x00000001,
            /// <summary>
            /// A value of 0x3 marks both the theater mode and the overlay settings fields as valid.
            /// </summary>
            OVERLAY_SETTINGS = 0x00000002,
        }

        internal enum CIDRIVERDUMP_FLAGS : uint
        {
            VALID_DRIVERDUMP = CIDRIVERDUMP_MINIDUMP,
            CHECKPOINT_STATUS = CIDRIVERDUMP_RETCODE,
        }

        internal enum CIWORKSTATION : uint
        {
            // Bits of CIWSINFO.ulWSCaps1 (free choice).
            CI_GDIWS_SUPPORTED = 0x00000001,
            /// <summary>
            /// The members are single bits that combine by OR. For example, 0x5 means GDI
            /// workstation supported plus load balance available.
            /// </summary>
            CI_FIREMV_WORKSTATION = 0x00000002,
            CI_LOAD_BALANCE_AVAILABLE = 0x00000004,
            CI_LOAD_BALANCE_SUPPORTED = 0x00000008,
        }

        internal enum CIDRVCAPS : uint
        {
            /// <summary>
            /// UNKNOWN (0) means no caps bit is set. The stereo bits 0x200 and 0x800 leave 0x400
            /// between them unused by this enum.
            /// </summary>
            UNKNOWN = 0,
            // Bits of CIDRIVERCAPS.ulDriverCaps1 not taken by CIDRIVERCAPS_CAPS1_* (free choice).
            CICAPS_STEREO_OVERUND = 0x00000200,
            CICAPS_STEREO_SIDEBYSIDE = 0x00000800,
        }
    }
}
