/*
 * Enums and data structs shared by the graphics DEM code. Most enum members take their value from
 * a Gdi32APIDI, Gdi32APIPM, Gdi32APICI, User32API or DemBase constant, so one C# name stands for
 * one driver escape code, status, adjustment id or bit. The structs carry no logic.
 * ADLChannelPacket and ADLChannelPacketX2 are the two with a declared native layout, and they are
 * passed by ref to the ADL send delegates; the others hold ranges, modes and display mappings for
 * callers. Enum members and const fields need compile-time constants, so every referenced constant
 * is fixed when this code is built.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    // Adjustment ids passed to the display adjustment escapes (CWDDEDI_DISPLAY_ADJUSTMENT_*).
    public enum ADL_DI_DISPLAY_ADJUSTMENT
    {
        /// <summary>
        /// Each id equals its CWDDEDI_DISPLAY_ADJUSTMENT_* constant, so ADL_DISPLAY_ADJUST_CONTRAST
        /// and Constants.DEMDeviceCommon2FeatureID.Contrast hold the same number. Because they are
        /// different enum types, they compare only after both are cast to int. The (int) casts are
        /// constant conversions and are checked at compile time: a source value above int.MaxValue
        /// stops the build instead of wrapping.
        /// </summary>
        ADL_DISPLAY_ADJUST_COLOR = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_COLOR_CONTROL,
        ADL_DISPLAY_ADJUST_CONTRAST = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_CONTRAST,
        ADL_DISPLAY_ADJUST_OVERSCAN = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_OVERSCAN,
        ADL_DISPLAY_ADJUST_SIGNAL_STANDARD = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_VIDEO_SIGNAL_STANDARD,
        ADL_DISPLAY_ADJUST_MULTIMEDIA_PASSTHRU = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_MULTIMEDIAPASSTHRU,
        ADL_DISPLAY_ADJUST_CX_VIDEO_FORMAT = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_VIDEO_STANDARD,
        ADL_DISPLAY_ADJUST_CX_FLICKERFILTER = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_LUMA_FLICKER_REMOVAL,
        ADL_DISPLAY_ADJUST_XVYCC_COLOR_SVIDEO = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_FILTER_SVIDEO,
        ADL_DISPLAY_ADJUST_XVYCC_COLOR_COMPONENT = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_FILTER_COMP,
        ADL_DISPLAY_ADJUST_DOT_CRAWL = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_DOT_CRAWL,
    }

    // Event codes of CWDDEPM_EVENT.ulEvent.
    public enum ADL_EVENT
    {
        /// <summary>
        /// A raw ulEvent can be cast to ADL_EVENT and switched on. A code that is not listed here
        /// still casts without error but matches none of the three names, so a switch sends it to
        /// its default branch.
        /// </summary>
        ADL_PM_EVENT_POWERXPRESS_GRAPHICS_SWITCH_CONFIRM = (int)Gdi32APIPM.CWDDEPM_EVENT_POWERXPRESS_CONFIRMSWITCH,
        ADL_PM_EVENT_POWERXPRESS_GRAPHICS_SWITCH_CANCEL = (int)Gdi32APIPM.CWDDEPM_EVENT_POWERXPRESS_CANCELSWITCH,
        ADL_PM_EVENT_POWERXPRESS_REQUEST = (int)Gdi32APIPM.CWDDEPM_EVENT_POWERXPRESS_SWITCH,
    }

    public enum ADL_PM_ERRORS
    {
        /// <summary>
        /// Zero, like ADLConstants.SUCCESS, Constants.ADLReturnedErrorCode.ADL_OK and
        /// DemEnums.DemDriverReturnValues.NOERROR, so a zero return reads as success under any of
        /// these enums.
        /// </summary>
        ADL_PM_OK = 0,
        // Free choice: the driver's bad-output status of the PM family.
        ADL_PM_NULL_DATA_PTR = (int)Gdi32APIPM.CWDDEPM_ERR_BADOUTPUT,
    }

    public enum ADL_PM_FEATURE
    {
        /// <summary>
        /// The only PM feature id named here; other feature codes still cast to ADL_PM_FEATURE as
        /// valid values that have no name.
        /// </summary>
        ADL_FEATURE_POWERXPRESS = (int)Gdi32APIPM.CWDDEPM_FEATURE_POWERXPRESS,
    }

    /// <summary>
    /// Sequential layout keeps the fields in declared order with C alignment, so the native side
    /// sees a plain struct. The size depends on the process because the two pointers are IntPtr. In
    /// a 32-bit process every field is 4 bytes, giving 7 × 4 = 28. In a 64-bit process InputData is
    /// 8-aligned at offset 16, and OutputData lands at 32 after OutputSize is padded, giving 40.
    /// Only the addresses are marshalled, so the input and output buffers must stay allocated until
    /// the call returns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ADLChannelPacket
    {
        internal int AdapterIndex;
        internal int CWDDECode;
        internal int DeviceHandle;
        internal int InputSize;
        internal IntPtr InputData;
        internal int OutputSize;
        internal IntPtr OutputData;
    }

    /// <summary>
    /// The same packet with iBus, iDevice and iFunction inserted after AdapterIndex, which moves
    /// every later field by 12 bytes. In 32-bit it is 10 × 4 = 40 bytes. In 64-bit CWDDECode sits
    /// at 16 and InputSize at 24, InputData at 32 after 4 bytes of padding, OutputSize at 40 and
    /// OutputData at 48, for 56 bytes. The native side reads fields by offset, so reordering them
    /// makes it read the wrong members.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ADLChannelPacketX2
    {
        internal int AdapterIndex;
        internal int iBus;
        internal int iDevice;
        internal int iFunction;
        internal int CWDDECode;
        internal int DeviceHandle;
        internal int InputSize;
        internal IntPtr InputData;
        internal int OutputSize;
        internal IntPtr OutputData;
    }

    public static class ADLConstants
    {
        public const int SUCCESS = 0;
    }

    public class ADLEngine
    {
        /// <summary>
        /// Same number as Look.ADL_INVALID_FEATURE, since both come from CWDDE_ERR_UNSUPPORTED; a
        /// returned code can be tested against either after a cast to int.
        /// </summary>
        public enum ADLRetCode
        {
            // The driver's "unsupported" status (CWDDE_ERR_UNSUPPORTED).
            ADL_NOT_SUPPORTED = (int)Gdi32APIDI.CWDDE_ERR_UNSUPPORTED,
        }
    }

    /// <summary>
    /// ADLChnlCommand and DisplayDriver.PRIRETIA_ESCAPE_CODE are both Control_Config_CWDDE32, so
    /// the two names select the same escape.
    /// </summary>
    internal enum ADLEscape
    {
        // Free choice: the CWDDE escape code of the driver.
        ADLChnlCommand = (int)Gdi32APIDI.Control_Config_CWDDE32,
    }

    // Angles in degrees, as the DisplayModeInfoDataStruct.Orientation users compare them.
    public enum Angle
    {
        /// <summary>
        /// Values are degrees, so (uint)Angle.Rotate270 equals ConstantsDI.DI_ROTATIONANGLE_270.
        /// The Orientation enum uses DMDO_* codes instead, so members with the same name in the two
        /// enums do not share a value and have to be mapped rather than cast.
        /// </summary>
        Rotate0 = 0,
        Rotate90 = 90,
        Rotate180 = 180,
        Rotate270 = 270,
    }

    /// <summary>
    /// Three nested levels: FeatureList holds Features, each Feature holds a PropertyList, and each
    /// Property holds a WriteRead and a ReadOnly entry of three strings. A new AspectSetting has
    /// FeatureList null and a default Feature has PropertyList null, so each level has to be
    /// allocated before it is indexed. The entry strings also start null.
    /// </summary>
    public class AspectSetting
    {
        public Feature[] FeatureList;

        public struct Feature
        {
            public Property[] PropertyList;
        }

        public struct Property
        {
            public PropertyEntry WriteRead;
            public PropertyEntry ReadOnly;
        }

        public struct PropertyEntry
        {
            public string PropertyName;
            public string SubKeyName;
            public string PropertyValue;
        }
    }

    public struct BDFDataStruct
    {
        public int BusNo;
        public int DriverNo;
        public int FunctionNo;
    }

    // Same values as BitConst.
    public enum BinaryType
    {
        BXBIT32 = 0,
        BXBIT64 = 1,
    }

    /// <summary>
    /// The uint underlying type lets the Gdi32APICI speed constants be assigned without the (int)
    /// casts used by the int enums.
    /// </summary>
    internal enum CI_ADAPTER_SPEED : uint
    {
        // Free choice between the two Gdi32APICI adapter speeds.
        AS_EMBEDED = Gdi32APICI.ADAPTER_SPEED_LOW,
        AS_PCIE = Gdi32APICI.ADPATER_SPEED_HIGH,
    }

    /// <summary>
    /// Marked [Flags], so INDICATE_FLAG_TO_GET_CAPBS | INDICATE_FLAG_TO_SET_SPEED is a valid value
    /// whose ToString lists both names, and HasFlag tests each bit.
    /// </summary>
    [Flags]
    internal enum CI_ADAPTERSPEED_FLAG : uint
    {
        INDICATE_FLAG_TO_GET_CAPBS = Gdi32APICI.CISETADAPTERSPEED_SPEEDFLAGS,
        INDICATE_FLAG_TO_SET_SPEED = Gdi32APICI.CISETADAPTERSPEED_SPEED,
    }

    // Bits of CICHIPSETID.ulNBCaps.
    internal enum CI_CHIPDETAIL : uint
    {
        /// <summary>
        /// These are bits of ulNBCaps, but the enum has no [Flags]. Each bit is tested with (caps
        /// &amp; (uint)member) != 0, and ToString of a combined value prints a number rather than
        /// names.
        /// </summary>
        CI_CHP_SMARTGART_READ_SUPPORT = Gdi32APICI.CINBCAPS_AGPREAD,
        CI_CHP_SMARTGART_WRITE_SUPPORT = Gdi32APICI.CINBCAPS_AGPWRITE,
        CI_CHP_SMARTGART_FW_SUPPORT = Gdi32APICI.CINBCAPS_AGPFASTWRITE,
        CI_CHP_SMARTGART_PCIREAD_SUPPORT = Gdi32APICI.CINBCAPS_PCIBUSMASTERREAD,
        CI_CHP_SMARTGART_PCIWRITE_SUPPORT = Gdi32APICI.CINBCAPS_PCIBUSMASTERWRITE,
        CI_CHP_SWITCHABLE_FW_CAP_SUPPORT = Gdi32APICI.CINBCAPS_CAN_SUPPORT_AGP_FASTWRITE,
    }

    internal enum CI_DRIVER_ESCAPE : uint
    {
        // Free choice: a CI escape code no CWDDECI_* constant uses.
        CI_DRIVER_ESCAPE_GET_ADMIN_INFO_EXT = 0x40014A,
    }

    /// <summary>
    /// Same values as QUADOPER (Get 0, GetSlave 1, Set 2), so either converts to the other by a
    /// cast through int.
    /// </summary>
    internal enum CI_MULTIVPU_QUAD_OPERATIONS
    {
        GET = 0,
        GET_SLAVE = 1,
        SET = 2,
    }

    [Flags]
    internal enum CI_UMACONTROLLER : uint
    {
        // Free choice: bits of CIUSERSELECTIONS.ulSelectionId. VALID is the selection id of the UMA
        // frame-buffer size (1, as PRIRETIAAdapterInfo_0804 names it); USERDEFINED is a flag above the id.
        CI_UMACONTROLLER_VALID = 0x00000001,
        /// <summary>
        /// The two bits do not overlap, so VALID | USERDEFINED is 0x00010001.
        /// </summary>
        CI_UMACONTROLLER_USERDEFINED = 0x00010000,
    }

    // Escape codes of the LH CI driver; the same codes as the XP CI escapes (Gdi32APICI.CWDDECI_*).
    internal enum CIESCAPEFUNCIONID : uint
    {
        EFID_GET_CHIPSETID = Gdi32APICI.CWDDECI_CHIPSETIDENTIFICATION,
        EFID_GET_ASICID = Gdi32APICI.CWDDECI_GETASICID,
        EFID_GET_ASICID_EXT = Gdi32APICI.CWDDECI_GETASICID_EXT,
        EFID_READ_REGISTRY_VALUE = Gdi32APICI.CWDDECI_QSREGISTRYVALUE,
        EFID_WRITE_REGISTRY_VALUE = Gdi32APICI.CWDDECI_SETREGISTRYVALUE,
        EFID_WORKSTATION_MODE = Gdi32APICI.CWDDECI_GETWSINFO,
        EFID_ATIDEMRV_CAPS = Gdi32APICI.CWDDECI_GETDRIVERCAPS,
        EFID_THEATER_MODE = Gdi32APICI.CWDDECI_GETOVLTHEATERMODE,
        EFID_SET_THEATER_MODE = Gdi32APICI.CWDDECI_SETOVLTHEATERMODE,
        EFID_GET_PERSISTENCE = Gdi32APICI.CWDDECI_GETUSERSELECTIONS,
        EFID_SET_PERSISTENCE = Gdi32APICI.CWDDECI_SETUSERSELECTIONS,
        EFID_GET_ACE_ASPECT = Gdi32APICI.CWDDECI_GETACEASPECTS,
        EFID_RESTORE_ACE_DEFAULT = Gdi32APICI.CWDDECI_RESTOREACEDEFAULTS,
        EFID_GETVIDEOBIOSINFO = Gdi32APICI.CWDDECI_QUERYVIDEOBIOSINFO,
        EFID_MULTIVPU = Gdi32APICI.CWDDECI_MULTIVPU,
        EFID_MULTIVPU_CAPS = Gdi32APICI.CWDDECI_MULTIVPUCAPS,
        /// <summary>
        /// The quad members take the codes ending in 2: QUAD_CAPS maps to CWDDECI_MULTIVPUCAPS2 and
        /// MULTIVPUQUAD to CWDDECI_MULTIVPU2, while EFID_MULTIVPU and EFID_MULTIVPU_CAPS take the
        /// codes without the suffix.
        /// </summary>
        EFID_MULTIVPUQUAD_CAPS = Gdi32APICI.CWDDECI_MULTIVPUCAPS2,
        EFID_MULTIVPUQUAD = Gdi32APICI.CWDDECI_MULTIVPU2,
        EFID_CAL_SUPPORT = Gdi32APICI.CWDDECI_CAL_STATUS,
        EFID_VALIDATE_ESCAPE = Gdi32APICI.CWDDECI_SUPPORTED,
        EFID_ADAPTERSPEED = Gdi32APICI.CWDDECI_SETADAPTERSPEED,
    }

    /// <summary>
    /// The names match Win32 registry value types, but the numbers are the driver's CIREG_* codes
    /// from Gdi32APICI, not values from the Win32 API.
    /// </summary>
    internal enum CIESCAPEREGTYPE
    {
        REG_BINARY = (int)Gdi32APICI.CIREG_BINARY,
        REG_DWORD = (int)Gdi32APICI.CIREG_DWORD,
        REG_SZ = (int)Gdi32APICI.CIREG_SZ,
    }

    internal enum CIMULTIVPUFUNCID : uint
    {
        CF_GET_STATUS = Gdi32APICI.CIMULTIVPU_QUERYSTATUS,
        CF_GET_SELECTED_SLAVE = Gdi32APICI.CIMULTIVPU_QUERYSTATUS_SELECTEDSLAVE,
        CF_SET_ENABLE = Gdi32APICI.CIMULTIVPU_SELECT,
    }

    /// <summary>
    /// Timing values are ints, but the four overscan fields are short, which holds -32768 to 32767.
    /// Assigning an int to them takes an explicit cast, and in an unchecked context that wraps
    /// silently: 40000 becomes -25536.
    /// </summary>
    public struct ComponentVideoControllerTimingDataStruct
    {
        public int HDisp;
        public int HSyncStart;
        public int HSyncWidth;
        public int HTotal;
        public int ProgClockRate;
        public int VActiveStart;
        public int VDisp;
        public int VSyncStart;
        public int VSyncWidth;
        public int VTotal;
        public short HOverscanLeft;
        public short HOverscanRight;
        public short VOverscanBottom;
        public short VOverscanTop;
    }

    /// <summary>
    /// One colour item, chosen by ColourItemIndex, with its default, range, current value and step
    /// as separate ints. Nothing in the struct keeps CurrentValue between MinValue and MaxValue, so
    /// any limit check belongs to the code that fills it.
    /// </summary>
    public struct ComponentVideoDisplayColourDataStruct
    {
        public int ColourItemIndex;
        public int DefaultValue;
        public int MinValue;
        public int MaxValue;
        public int CurrentValue;
        public int Step;
    }

    /// <summary>
    /// DisplayPort is the only connector named; other connector codes still cast to ConnectorTypes
    /// as unnamed values.
    /// </summary>
    public enum ConnectorTypes
    {
        DisplayPort = (int)Gdi32APIDI.CWDDEDI_DOCT_DISPLAYPORT,
    }

    public static class Constants
    {
        /// <summary>
        /// The char '0' converts to its code, 48, so ch - AsciiZero turns a digit character into
        /// its value: '7' (55) - 48 = 7.
        /// </summary>
        public const int AsciiZero = '0';

        // Adjustment ids (CWDDEDI_DISPLAY_ADJUSTMENT_*).
        public enum DEMDeviceCommon2FeatureID
        {
            /// <summary>
            /// Tint and the Hue fields of DeviceCommon2InfoStruct name the same adjustment,
            /// CWDDEDI_DISPLAY_ADJUSTMENT_HUE. The five ids match the five items of
            /// DeviceCommon2InfoStruct2.
            /// </summary>
            Saturation = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_SATURATION,
            Temperature = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_TEMPERATURE,
            Tint = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_HUE,
            Brightness = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_BRIGHTNESS,
            Contrast = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJUSTMENT_CONTRAST,
        }

        /// <summary>
        /// Mixes a DemBase code with driver codes in one enum. DEM_E_FAIL equals DEMStatus.Failed,
        /// because both are DEM_GENERAL_FAIL.
        /// </summary>
        public enum DEMReturnedErrorCode
        {
            DEM_E_FAIL = DemBase.DEM_GENERAL_FAIL,
            DEM_E_DI_API_FAILURE = (int)Gdi32APIDI.CWDDE_ERR_FUNCTION_FAILED,
            DEM_E_DI_MODE_CHANGE_REQUIRED = (int)Gdi32APIDI.CWDDE_OK_CONFIG_CHANGE_REQUIRED,
            // Free choices below DemBase's error codes.
            DEM_E_DI_CURRENTDATA_NA = -101,
            DEM_E_DI_INFORANGE = -102,
        }

        public enum OverrideDeviceConfigCapEx : uint
        {
            ForceModeSupported = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAPEX_FORCEMODES,
        }

        public enum OverrideDeviceConfigCap : uint
        {
            FD720p = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE720P,
            FD1080i = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080I,
            FD1080p = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P,
            FD720p50 = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE720P50,
            FD1080i50 = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080I25,
            FD1080p24 = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P24,
            FD1080p25 = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P25,
            FD1080p30 = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P30,
            FD1080p50 = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P50,
        }

        public enum OverrideDeviceConfigOption : uint
        {
            Mode = Gdi32APIDI.CWDDEDI_DISPLAY_DEVCFGOPT_FORCEMODES,
        }

        // Free choice: adjustment ids after the last CWDDEDI_DISPLAY_ADJUSTMENT_* id (36, PIXELFORMAT).
        public enum DEMDI_ADJUSTMENTINFOEX
        {
            /// <summary>
            /// The seven ids run from 37 to 43 without gaps.
            /// </summary>
            DI_UNDERSCANLR = 37,
            DI_UNDERSCANUD = 38,
            DI_DITHERDEPTH = 39,
            DI_COLORVIBRANCE = 40,
            DI_COLORFLESHTONE = 41,
            DI_MVPUVPUDISPLAYMODEENABLE = 42,
            DI_MVPUDISPLAYMODEENABLE = 43,
        }

        public enum ADLReturnedErrorCode
        {
            ADL_OK = 0,
        }

        public enum DEMDI_ADJUSTINFOTYPE
        {
            /// <summary>
            /// Says what the adjustment info carries: a range, a bit vector, or nothing available
            /// (DI_NONSUPPORTVALUE takes ADJINFOTYPE_NOTAVAILABLE).
            /// </summary>
            DI_RANGEVALUE = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJINFOTYPE_RANGE,
            DI_NONSUPPORTVALUE = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJINFOTYPE_NOTAVAILABLE,
            DI_BITVECTOR = (int)Gdi32APIDI.CWDDEDI_DISPLAY_ADJINFOTYPE_BITVECTOR,
        }

        public enum DEMDI_ADJUSTMENTINFOEXFLAGS : uint
        {
            AdjDITypeModeChange = Gdi32APIDI.CWDDEDI_DISPLAY_ADJFLAG_REQUIRESETMODE,
        }

        // Free choice: option ids after the CWDDEDI_DISP_OPTION_* ids.
        public enum DEMDI_DISPLAYOPTION
        {
            DI_ADJUSTMENTEXALLOWED = 10,
            DI_ADJUSTMENTEXPROMOTION = 11,
            DI_ELDNSUPPORT = 12,
        }
    }

    /// <summary>
    /// Public const values are copied into each assembly that uses them at build time, so a change
    /// in User32API reaches those assemblies only when they are rebuilt. In the Windows API the
    /// DMDO_* codes count quarter turns (DMDO_90 is 1), while the DI_ROTATIONANGLE_* values are
    /// degrees. Converting between them takes a mapping or a factor of 90, not a cast.
    /// </summary>
    public static class ConstantsDI
    {
        public const int DMDO_DEFAULT = User32API.DMDO_DEFAULT;
        public const int DMDO_90 = User32API.DMDO_90;
        public const int DMDO_180 = User32API.DMDO_180;
        public const int DMDO_270 = User32API.DMDO_270;
        public const int ENUM_CURRENT_SETTINGS = User32API.ENUM_CURRENT_SETTINGS;
        // The driver's ulRotationAngle is one of 0, 90, 180, 270.
        public const uint DI_ROTATIONANGLE_UNROTATED = 0;
        public const uint DI_ROTATIONANGLE_90 = 90;
        public const uint DI_ROTATIONANGLE_180 = 180;
        public const uint DI_ROTATIONANGLE_270 = 270;
    }

    /// <summary>
    /// MappedDisplay and NumOfMappedDisplays are separate fields with nothing linking them, so code
    /// that fills the array must also set the count. A default instance has a null array and a
    /// count of 0. ModeInfo is a struct, so reading it from an array element yields a copy, and
    /// changes to that copy do not reach the element.
    /// </summary>
    public struct ControllerDataStruct
    {
        public bool ControllerEnabled;
        public DisplayModeInfoDataStruct ModeInfo;
        public int[] MappedDisplay;
        public int ControllerIndex;
        public int NumOfMappedDisplays;
        public int DEMAdapterIndex;
    }

    /// <summary>
    /// DisplayIndexList and NumOfDisplays are likewise independent; the count does not follow the
    /// array length on its own.
    /// </summary>
    public struct ControllerDisplaysMapping
    {
        public int[] DisplayIndexList;
        public int ControllerIndex;
        public int NumOfDisplays;
    }

    /// <summary>
    /// TriGamma16 is null until allocated. Each RGBTRPL16 is four ushorts, so each colour component
    /// spans 0 to 65535.
    /// </summary>
    public struct ControllerGamma16Data
    {
        public RGBTRPL16[] TriGamma16;
        public uint UlFlags;
    }

    public enum ConvertType
    {
        CT_OSandPRIRETIA = 0,
        CT_ATIandOS = 1,
    }

    public struct CRTControllerResolutionInfoStruct
    {
        public int ResolutionX;
        public int ResolutionY;
        public int RefreshRate;
    }

    public struct CRTDDCStruct
    {
        public bool Supported;
        public string DisplayName;
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
    }

    public struct CRTDisplayLimitsInfoStruct
    {
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
        /// <summary>
        /// UsePRIRETIAOverride is an int rather than a bool, so the meaning of non-zero values is
        /// left to the code that reads it.
        /// </summary>
        public int UsePRIRETIAOverride;
    }

    /// <summary>
    /// Size and position items carry a full range with a step (CRTSingleItemGenStruct), while the
    /// three sync items carry only on/off values (CRTSingleItemBoolStruct).
    /// </summary>
    public struct CRTInfoStruct
    {
        public CRTSingleItemGenStruct ScreenSizeVertical;
        public CRTSingleItemGenStruct ScreenSizeHorizontal;
        public CRTSingleItemGenStruct ScreenPosVertical;
        public CRTSingleItemGenStruct ScreenPosHorizontal;
        public CRTSingleItemBoolStruct HorizontalSync;
        public CRTSingleItemBoolStruct VerticalSync;
        public CRTSingleItemBoolStruct CompositeSync;
    }

    public struct CRTSingleItemBoolStruct
    {
        public bool CurrentValue;
        public bool DefaultValue;
        public bool Adjustable;
    }

    public struct CRTSingleItemGenStruct
    {
        public int CurrentValue;
        public int DefaultValue;
        public int MinValue;
        public int MaxValue;
        public int Step;
        public bool Adjustable;
    }

    /// <summary>
    /// The outer Adjustable covers the whole group, and each item also has its own. SizeItem and
    /// PosItem here are separate nested types from the same-named ones in DFP2InfoSizeAndPosStruct
    /// and TV2InfoSizeAndPosStruct. Values cannot be assigned across those structs and must be
    /// copied field by field.
    /// </summary>
    public struct CV2InfoSizeAndPosStruct
    {
        public bool Adjustable;
        public SizeItem ScreenSizeVertical;
        public SizeItem ScreenSizeHorizontal;
        public PosItem ScreenPosVertical;
        public PosItem ScreenPosHorizontal;

        public struct SizeItem
        {
            public bool Adjustable;
            public int MinValue;
            public int MaxValue;
            public int Step;
            public int DefaultValue;
            public int CurrentValue;
        }

        public struct PosItem
        {
            public bool Adjustable;
            public int DefaultValue;
            public int CurrentValue;
        }
    }

    // Command codes of the XP DI escapes (CWDDECMD.ulEscape32): the Gdi32APIDI.CWDDEDI_* codes.
    internal enum CWDDECmdType
    {
        /// <summary>
        /// Every member has an explicit value, so reordering members changes nothing. Each (int)
        /// cast is checked at compile time, so each CWDDEDI_* code must fit in int.
        /// </summary>
        CWDDE_CMD_SAVEDPATH = (int)Gdi32APIDI.CWDDEDI_AdapterGetSavePath,
        CWDDE_CMD_DRIVERVERSION = (int)Gdi32APIDI.CWDDEDI_AdapterGetVersion,
        CWDDE_CMD_ADAPTERCAPS = (int)Gdi32APIDI.CWDDEDI_AdapterGetCaps,
        CWDDE_CMD_CRTCOWNED = (int)Gdi32APIDI.CWDDEDI_AdapterGetCRTCOwned,
        CWDDE_CMD_GETATTRIBUTES = (int)Gdi32APIDI.CWDDEDI_AdapterGetConfig,
        CWDDE_CMD_SETATTRIBUTES = (int)Gdi32APIDI.CWDDEDI_AdapterSetConfig,
        CWDDE_CMD_ADAPTERINFO = (int)Gdi32APIDI.CWDDEDI_AdapterGetInfo,
        CWDDE_CMD_DI_ADAPTERADJUSTCAPS = (int)Gdi32APIDI.CWDDEDI_AdapterGetAdjustCaps,
        CWDDE_CMD_DI_ADAPTERADJUSTINFO = (int)Gdi32APIDI.CWDDEDI_AdapterGetAdjustInfo,
        CWDDE_CMD_DI_ADAPTERADJUSTDATA_GET = (int)Gdi32APIDI.CWDDEDI_AdapterGetAdjustData,
        CWDDE_CMD_DI_ADAPTERADJUSTDATA_SET = (int)Gdi32APIDI.CWDDEDI_AdapterSetAdjustData,
        CWDDE_CMD_DI_ADAPTERDRIVERCONFIG_GET = (int)Gdi32APIDI.CWDDEDI_AdapterGetDriverConfiguration,
        CWDDE_CMD_DI_ADAPTERDRIVERCONFIG_SET = (int)Gdi32APIDI.CWDDEDI_AdapterSetDriverConfiguration,
        CWDDE_CMD_DRIVERINFO = (int)Gdi32APIDI.CWDDEDI_AdapterGetDriverInfo,
        CWDDE_CMD_DI_POSSIBLECRTCMAPPING = (int)Gdi32APIDI.CWDDEDI_AdapterGetPossibleCRTCMappings,
        CWDDE_CMD_DI_POSSIBLEDISPLAYMAPPINGS = (int)Gdi32APIDI.CWDDEDI_AdapterGetPossibleDisplayMappings,
        CWDDE_CMD_DI_POSSIBLEMODEREQUEST = (int)Gdi32APIDI.CWDDEDI_AdapterGetNumOfPossibleModes,
        CWDDE_CMD_DI_POSSIBLEMODE = (int)Gdi32APIDI.CWDDEDI_AdapterGetPossibleModes,
        CWDDE_CMD_DI_POSSIBLEMODEREQUEST2 = (int)Gdi32APIDI.CWDDEDI_AdapterGetNumOfPossibleModes2,
        CWDDE_CMD_DI_POSSIBLEMODE2 = (int)Gdi32APIDI.CWDDEDI_AdapterGetPossibleModes2,
        CWDDE_CMD_OVERLAYINFO = (int)Gdi32APIDI.CWDDEDI_AdapterGetOverlayInfo,
        CWDDE_CMD_DI_ADAPTERFLUSHSAVEDATA = (int)Gdi32APIDI.CWDDEDI_AdapterFlushSaveData,
        CWDDE_CMD_DI_POWERFEATURE_GET = (int)Gdi32APIDI.CWDDEDI_AdapterGetPowerFeature,
        CWDDE_CMD_DI_POWERFEATURE_SET = (int)Gdi32APIDI.CWDDEDI_AdapterSetPowerFeature,
        CWDDE_CMD_EDEVGETPOWERSTATE = (int)Gdi32APIDI.CWDDEDI_AdapterGetPowerState,
        CWDDE_CMD_ADAPTERPOWERCAPS = (int)Gdi32APIDI.CWDDEDI_AdapterGetPowerCaps,
        CWDDE_CMD_DI_ADAPTER_CLOCK_INFO = (int)Gdi32APIDI.CWDDEDI_AdapterGetClockInfo,
        CWDDE_CMD_DI_ADAPTER_CLOCK_INFO2 = (int)Gdi32APIDI.CWDDEDI_AdapterGetODClockInfo,
        CWDDE_CMD_DI_ADAPTER_CLOCK_CONFIG = (int)Gdi32APIDI.CWDDEDI_AdapterSetODClockConfig,
        CWDDE_CMD_DI_POWERSTATEOPTIONS_GET = (int)Gdi32APIDI.CWDDEDI_AdapterGetPowerStateOptions,
        CWDDE_CMD_DI_POWERSTATEOPTIONS_SET = (int)Gdi32APIDI.CWDDEDI_AdapterSetPowerStateOptions,
        CWDDE_CMD_DI_EVENTSPOWERMODECAPS = (int)Gdi32APIDI.CWDDEDI_AdapterGetEventsPowerModeCaps,
        CWDDE_CMD_DI_EVENTSPOWERMODEINFO_GET = (int)Gdi32APIDI.CWDDEDI_AdapterGetEventPowerMode,
        CWDDE_CMD_DI_EVENTSPOWERMODEINFO_SET = (int)Gdi32APIDI.CWDDEDI_AdapterSetEventPowerMode,
        CWDDE_CMD_DI_DISPLAYREFRESHRATECAPS = (int)Gdi32APIDI.CWDDEDI_DisplayGetRefreshRateCaps,
        CWDDE_CMD_DI_DISPLAYREFRESHRATE_GET = (int)Gdi32APIDI.CWDDEDI_DisplayGetRefreshRateOptions,
        CWDDE_CMD_DI_DISPLAYREFRESHRATE_SET = (int)Gdi32APIDI.CWDDEDI_DisplaySetRefreshRateOptions,
        CWDDE_CMD_DI_GAMA_RAMP = (int)Gdi32APIDI.CWDDEDI_ControllerGetGamma16,
        CWDDE_CMD_DI_SET_GAMMA_RAMP = (int)Gdi32APIDI.CWDDEDI_ControllerSetGamma16,
        CWDDE_CMD_DI_CONTROLLER_QUERY_CONFIG = (int)Gdi32APIDI.CWDDEDI_ControllerGetConfig,
        CWDDE_CMD_DI_CONTROLLER_SET_CONFIG = (int)Gdi32APIDI.CWDDEDI_ControllerSetConfig,
        CWDDE_CMD_DI_CONTROLLER_QUERY_OVERLAY_INFO = (int)Gdi32APIDI.CWDDEDI_ControllerGetOverlayAdjustmentInfo,
        CWDDE_CMD_DI_CONTROLLER_QUERY_OVERLAY_DATA = (int)Gdi32APIDI.CWDDEDI_ControllerGetOverlayAdjustmentData,
        CWDDE_CMD_DI_CONTROLLER_SET_OVERLAY_DATA = (int)Gdi32APIDI.CWDDEDI_ControllerSetOverlayAdjustmentData,
        CWDDE_CMD_DIXP_DISPLAYCAPS = (int)Gdi32APIDI.CWDDEDI_DisplayGetCaps,
        CWDDE_CMD_DIXP_DDCINFO = (int)Gdi32APIDI.CWDDEDI_DisplayGetDDCInfo,
        CWDDE_CMD_DIXP_DISPLAYINFO = (int)Gdi32APIDI.CWDDEDI_DisplayGetInfo,
        CWDDE_CMD_DIXP_DISPLAYCONFIG_GET = (int)Gdi32APIDI.CWDDEDI_DisplayGetConfig,
        CWDDE_CMD_DIXP_DISPLAYCONFIG_SET = (int)Gdi32APIDI.CWDDEDI_DisplaySetConfig,
        CWDDE_CMD_DIXP_DISPLAYLIMITS_GET = (int)Gdi32APIDI.CWDDEDI_DisplayGetLimits,
        CWDDE_CMD_DIXP_DISPLAYLIMITS_SET = (int)Gdi32APIDI.CWDDEDI_DisplaySetLimits,
        CWDDE_CMD_DIXP_CONTROLLERINFO = (int)Gdi32APIDI.CWDDEDI_ControllerGetInfo,
        CWDDE_CMD_DI_CONTROLLERVIEW = (int)Gdi32APIDI.CWDDEDI_ControllerEnumViewRes,
        CWDDE_CMD_DI_CONTROLLER_ENUMERATE_REFRESH = (int)Gdi32APIDI.CWDDEDI_ControllerEnumRefresh,
        CWDDE_CMD_DI_DISPLAYCONFIG_GET = (int)Gdi32APIDI.CWDDEDI_DisplayGetDeviceConfig,
        CWDDE_CMD_DI_DISPLAYCONFIG_SET = (int)Gdi32APIDI.CWDDEDI_DisplaySetDeviceConfig,
        CWDDE_CMD_DI_DISPLAYOPTION_GET = (int)Gdi32APIDI.CWDDEDI_DisplayGetOption,
        CWDDE_CMD_DI_DISPLAYOPTION_SET = (int)Gdi32APIDI.CWDDEDI_DisplaySetOption,
        CWDDE_CMD_DI_CONTROLLER_QUERY_TIMING_DATA = (int)Gdi32APIDI.CWDDEDI_ControllerGetTimingData,
        CWDDE_CMD_DI_ENUMDISPLAYCUSTOMIZEDMODE2 = (int)Gdi32APIDI.CWDDEDI_DisplayGetCustomizedModeEx,
        CWDDE_CMD_DI_ENUMDISPLAYCUSTOMIZEDMODE = (int)Gdi32APIDI.CWDDEDI_DisplayGetCustomizedMode,
        CWDDE_CMD_DI_ADDDISPLAYCUSTOMIZEDMODE = (int)Gdi32APIDI.CWDDEDI_DisplayAddCustomizedMode,
        CWDDE_CMD_DI_VALIDATEDISPLAYCUSTOMIZEDMODE = (int)Gdi32APIDI.CWDDEDI_DisplayValidateCustomizedMode,
        CWDDE_CMD_DI_DELETEDISPLAYCUSTOMIZEDMODE = (int)Gdi32APIDI.CWDDEDI_DisplayDeleteCustomizedMode,
        CWDDE_CMD_DI_DISPLAY_QUERY_XDTVMODES_REQUEST = (int)Gdi32APIDI.CWDDEDI_DisplayGetSupportedXDTVModes,
        CWDDE_CMD_DI_DISPLAY_QUERY_DEVICE_INFO = (int)Gdi32APIDI.CWDDEDI_DisplayGetDeviceInfo,
        CWDDE_CMD_DI_DISPLAY_QUERY_OUTPUT_DESCRIPTOR = (int)Gdi32APIDI.CWDDEDI_DisplayGetOutputDescriptor,
        CWDDE_CMD_DI_DISPLAY_GET_MODE_REQUEST = (int)Gdi32APIDI.CWDDEDI_ControllerGetMode,
        CWDDE_CMD_DI_DISPLAY_SET_MODE_REQUEST = (int)Gdi32APIDI.CWDDEDI_ControllerSetMode,
        CWDDE_CMD_DI_DISPLAY_QUERY_ADJUSTMENT_INFO2 = (int)Gdi32APIDI.CWDDEDI_DisplayGetAdjustmentInfoEx,
        CWDDE_CMD_DI_DISPLAY_GET_CONTROL_COMMON = (int)Gdi32APIDI.CWDDEDI_DisplayGetAdjustmentData,
        CWDDE_CMD_DI_DISPLAY_SET_CONTROL_COMMON = (int)Gdi32APIDI.CWDDEDI_DisplaySetAdjustmentData,
        CWDDE_CMD_DI_DISPLAY_QUERY_UNDERSCAN_INFO = (int)Gdi32APIDI.CWDDEDI_DisplayGetUnderscanInfo,
        CWDDE_CMD_DI_DISPLAY_QUERY_UNDERSCAN_DESC = (int)Gdi32APIDI.CWDDEDI_DisplayGetUnderscanMode,
        CWDDE_CMD_DI_DISPLAY_SET_UNDERSCAN_DESC = (int)Gdi32APIDI.CWDDEDI_DisplaySetUnderscanMode,
        CWDDE_CMD_DI_POWERXPRESS_GETCONFIG = (int)Gdi32APIDI.CWDDEDI_AdapterPowerXpressGetConfig,
        CWDDE_CMD_DI_POWERXPRESS_SETCONFIG = (int)Gdi32APIDI.CWDDEDI_AdapterPowerXpressSetConfig,
        CWDDE_CMD_DI_GETSUPPORTED = (int)Gdi32APIDI.CWDDEDI_Supported,
    }

    public enum DEM_ERRORS
    {
        DEM_NOT_SUPPORTED = DemBase.DRIVER_NOT_SUPPORT,
    }

    public static class DemConstUtillFunctions
    {
        // Also the dimension passed to GetLength, so it must stay 0.
        public const int IntInitData = 0;
    }

    public class DemEnums
    {
        public enum DemDriverReturnValues
        {
            NOERROR = 0,
        }
    }

    public delegate void DEMRegisterEventCallBack(int demAdapterIndex);

    public enum DEMStatus
    {
        /// <summary>
        /// Same number as Constants.DEMReturnedErrorCode.DEM_E_FAIL.
        /// </summary>
        Failed = DemBase.DEM_GENERAL_FAIL,
    }

    public struct DeviceCommon2HDTVModeInfoStruct
    {
        public bool Supported;
        public string ForceModeName;
        public string RefreshRateName;
        public bool Enabled;
    }

    /// <summary>
    /// Holds three of the five items of DeviceCommon2InfoStruct2. The two are distinct types, so
    /// moving data between them means copying Saturation, Temperature and Hue one by one.
    /// </summary>
    public struct DeviceCommon2InfoStruct
    {
        public DeviceCommon2SingleItemGenStruct Saturation;
        public DeviceCommon2SingleItemGenStruct Temperature;
        public DeviceCommon2SingleItemGenStruct Hue;
    }

    public struct DeviceCommon2InfoStruct2
    {
        public DeviceCommon2SingleItemGenStruct Saturation;
        public DeviceCommon2SingleItemGenStruct Temperature;
        public DeviceCommon2SingleItemGenStruct Hue;
        public DeviceCommon2SingleItemGenStruct Brightness;
        public DeviceCommon2SingleItemGenStruct Contrast;
    }

    public struct DeviceCommon2SingleItemGenStruct
    {
        public int DefaultValue;
        public int MinValue;
        public int MaxValue;
        public int CurrentValue;
        public int Step;
        public bool Adjustable;
    }

    public struct DeviceTroubleShootInfoStruct
    {
        public bool Force720Enabled;
        public bool Force1080Enabled;
        public bool Force720;
        public bool Force1080;
    }

    public struct DFP2DDCStruct
    {
        public bool Supported;
        public string DisplayName;
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
    }

    public struct DFP2InfoSizeAndPosStruct
    {
        public bool Adjustable;
        public SizeItem ScreenSizeVertical;
        public SizeItem ScreenSizeHorizontal;
        public PosItem ScreenPosVertical;
        public PosItem ScreenPosHorizontal;

        public struct SizeItem
        {
            public bool Adjustable;
            public int MinValue;
            public int MaxValue;
            public int Step;
            public int DefaultValue;
            public int CurrentValue;
        }

        public struct PosItem
        {
            public bool Adjustable;
            public int DefaultValue;
            public int CurrentValue;
        }
    }

    public struct DFPDDCStruct
    {
        public bool Supported;
        public string DisplayName;
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
    }

    public struct DisplayAdjustDataStruct
    {
        /// <summary>
        /// The range fields sit beside three bools. Nothing in the struct keeps CurrentValue within
        /// MinValue to MaxValue, or ties Support to the other fields.
        /// </summary>
        public bool Support;
        public bool ModeChangeRequired;
        public int MinValue;
        public int MaxValue;
        public int Step;
        public int DefaultValue;
        public bool FeatureTemporyNotFunction;
        public int CurrentValue;
    }

    public struct DisplayCustomizedModeStruct
    {
        /// <summary>
        /// The fields are uint, so in an unchecked context subtracting a larger width from a
        /// smaller one wraps instead of going negative: 800 - 1024 gives 4294967072.
        /// </summary>
        public uint BaseModeHeight;
        public uint BaseModeWidth;
        public uint ModeHeight;
        public uint ModeWidth;
        public uint RefreshRate;
        public uint ModeFlag;
    }

    internal enum DisplayDriver
    {
        PRIRETIA_ESCAPE_CODE = (int)Gdi32APIDI.Control_Config_CWDDE32,
    }

    public struct DisplayModeDataStruct
    {
        public int ModeCurrent;
        public bool ModeChangeRequired;
        public int ModesSupported;
        public int ModesSupportedTemp;
        public int ModeDefault;
    }

    public struct DisplayModeInfoDataStruct
    {
        public int XPos;
        public int YPos;
        /// <summary>
        /// Orientation is a plain int, so (Angle)info.Orientation gives a named member only for 0,
        /// 90, 180 or 270.
        /// </summary>
        public int Orientation;
        public int XRes;
        public int YRes;
        public int RefreshRate;
        public int ColourDepth;
        public int ModeFlag;
        public int SupportOrientationBit;
    }

    public struct DisplayOptionDataStruct
    {
        public bool FeatureTemporyNotFunction;
        public bool ModeChangeRequired;
        public bool FeatureSupported;
        public bool FeatureEnabledDefault;
        public bool FeatureEnabled;
    }

    /// <summary>
    /// Has no fields, so every instance equals the default, and sizeof reports 1 byte.
    /// </summary>
    public struct DisplayOptionIntDataStruct
    {
    }

    // DISPLAYDEVICEINFO.ulOutputType values, as DeviceTVSettings_0601 tests them (1 and 2).
    public enum DisplayOutputType
    {
        SVideo = 1,
        Component = 2,
    }

    public struct Displays
    {
        public int DisplayIndex;
        public int DisplayType;
        public bool DisplayStatus;
        public bool MVPUSupportedType;
        public string DisplayName;
        /// <summary>
        /// This int field shares its name with the DisplayOutputType enum. Inside Displays the
        /// simple name means the field, so the enum must be qualified there. Comparing the field
        /// takes a cast such as (int)DisplayOutputType.SVideo.
        /// </summary>
        public int DisplayOutputType;
    }

    public struct DisplayVADataStruct
    {
        public bool Support;
        public int Step;
        public int MinValue;
        public int MaxValue;
        public int DefaultValue;
        public int CurrentValue;
        public bool FeatureTemporyNotFunction;
    }

    public struct DisplayXDTVModeDataStruct
    {
        public int ScanMode;
        public int XRes;
        public int YRes;
        public int RefreshRate;
    }
}
