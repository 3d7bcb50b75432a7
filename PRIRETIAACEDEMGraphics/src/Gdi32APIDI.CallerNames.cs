/*
 * Gives the DI callers their own names for the CWDDEDI_* escape codes, status codes and per-field
 * flag values declared in Gdi32APIDI. Each const is either a compile-time alias of a source value
 * or a literal. Enum members either alias a CWDDEDI_* value or, where marked free choice, carry a
 * literal placed outside the source values. Enums group values by the structure field they belong
 * to, so a member only has meaning when tested against that field. The class is abstract and
 * partial and cannot be instantiated directly.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
	// Names the DI callers use for the escape codes and values declared in Gdi32APIDI.cs.
	internal abstract partial class Gdi32APIDI
	{
		/// <summary>
		/// Each escape const copies a CWDDEDI_* code unchanged. Prefixes such as DX9_, DI_ and
		/// D3DKMDT_ belong to the names only and do not change the value.
		/// </summary>
		internal const uint DX9_DI_ESCAPE_GET_SAVED_PATH = CWDDEDI_AdapterGetSavePath;
		internal const uint DX9_DI_ESCAPE_GET_DRIVER_VERSION = CWDDEDI_AdapterGetVersion;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_CAPS = CWDDEDI_AdapterGetCaps;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_CRTC_OWNER = CWDDEDI_AdapterGetCRTCOwned;
		internal const uint DI_ESCAPE_GET_ADAPTER_CONFIG = CWDDEDI_AdapterGetConfig;
		internal const uint DI_ESCAPE_SET_ADAPTER_CONFIG = CWDDEDI_AdapterSetConfig;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_INFO = CWDDEDI_AdapterGetInfo;
		internal const uint DI_ESCAPE_GET_ADAPTER_ADJUSTCAPS = CWDDEDI_AdapterGetAdjustCaps;
		internal const uint DI_ESCAPE_GET_ADAPTER_ADJUSTINFO = CWDDEDI_AdapterGetAdjustInfo;
		internal const uint DI_ESCAPE_GET_ADAPTER_ADJUSTDATA = CWDDEDI_AdapterGetAdjustData;
		internal const uint DI_ESCAPE_SET_ADAPTER_ADJUSTDATA = CWDDEDI_AdapterSetAdjustData;
		internal const uint DI_ESCAPE_GET_ADAPTER_DRIVERCONFIG = CWDDEDI_AdapterGetDriverConfiguration;
		internal const uint DI_ESCAPE_SET_ADAPTER_DRIVERCONFIG = CWDDEDI_AdapterSetDriverConfiguration;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_DRIVERINFO = CWDDEDI_AdapterGetDriverInfo;
		internal const uint DI_ESCAPE_GET_POSSIBLECRTCMAPPING = CWDDEDI_AdapterGetPossibleCRTCMappings;
		internal const uint DI_ESCAPE_GET_POSSIBLEDISPLAYMAPPINGS = CWDDEDI_AdapterGetPossibleDisplayMappings;
		/// <summary>
		/// This name maps to the NumOfPossibleModes escape, while GET_ENUM_ARRAY on the next line
		/// maps to PossibleModes. The caller names therefore do not follow the source names word
		/// for word.
		/// </summary>
		internal const uint D3DKMDT_DI_ESCAPE_GET_POSSIBLEMODES = CWDDEDI_AdapterGetNumOfPossibleModes;
		internal const uint D3DKMDT_DI_ESCAPE_GET_ENUM_ARRAY = CWDDEDI_AdapterGetPossibleModes;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_OVERLAYINFO = CWDDEDI_AdapterGetOverlayInfo;
		internal const uint DX9_DI_ESCAPE_FLUSH_SAVE_DATA = CWDDEDI_AdapterFlushSaveData;
		internal const uint DI_ESCAPE_GET_POWERFEATURE = CWDDEDI_AdapterGetPowerFeature;
		internal const uint DI_ESCAPE_SET_POWERFEATURE = CWDDEDI_AdapterSetPowerFeature;
		internal const uint DI_ESCAPE_GET_ADAPTER_POWERSTATE = CWDDEDI_AdapterGetPowerState;
		internal const uint DI_ESCAPE_GET_ADAPTER_POWERCAPS = CWDDEDI_AdapterGetPowerCaps;
		internal const uint DI_ESCAPE_GET_ADAPTER_CLOCKINFO = CWDDEDI_AdapterGetClockInfo;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_OD_CLOCKINFO = CWDDEDI_AdapterGetODClockInfo;
		internal const uint DX9_DI_ESCAPE_SET_ADAPTER_OD_CLOCKCONFIG = CWDDEDI_AdapterSetODClockConfig;
		internal const uint DI_ESCAPE_GET_POWERSTATEOPTIONS = CWDDEDI_AdapterGetPowerStateOptions;
		internal const uint DI_ESCAPE_SET_POWERSTATEOPTIONS = CWDDEDI_AdapterSetPowerStateOptions;
		internal const uint DI_ESCAPE_GET_ADAPTER_EVENTSPOWERMODECAPS = CWDDEDI_AdapterGetEventsPowerModeCaps;
		internal const uint DI_ESCAPE_GET_ADAPTER_EVENTSPOWERMODEINFO = CWDDEDI_AdapterGetEventPowerMode;
		internal const uint DI_ESCAPE_SET_ADAPTER_EVENTSPOWERMODEINFO = CWDDEDI_AdapterSetEventPowerMode;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_REFRESH_RATE_CAPS = CWDDEDI_DisplayGetRefreshRateCaps;
		internal const uint DX9_DI_ESCAPE_GET_ADAPTER_REFRESH_RATE_OPTION = CWDDEDI_DisplayGetRefreshRateOptions;
		internal const uint DX9_DI_ESCAPE_SET_ADAPTER_REFRESH_RATE_OPTION = CWDDEDI_DisplaySetRefreshRateOptions;
		internal const uint DX9_DI_ESCAPE_SET_3DGAMMA16 = CWDDEDI_ControllerSetGamma16;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLERCONFIG = CWDDEDI_ControllerGetConfig;
		internal const uint DX9_DI_ESCAPE_SET_CONTROLLERCONFIG = CWDDEDI_ControllerSetConfig;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLEROVERLAYINFO = CWDDEDI_ControllerGetOverlayAdjustmentInfo;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLERADJUSTOVERLAY = CWDDEDI_ControllerGetOverlayAdjustmentData;
		internal const uint DX9_DI_ESCAPE_SET_CONTROLLERADJUSTOVERLAY = CWDDEDI_ControllerSetOverlayAdjustmentData;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_CAPS = CWDDEDI_DisplayGetCaps;
		internal const uint DX9_DI_ESCAPE_GET_DDC_INFO = CWDDEDI_DisplayGetDDCInfo;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_INFO = CWDDEDI_DisplayGetInfo;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_CONFIG = CWDDEDI_DisplayGetConfig;
		internal const uint DX9_DI_ESCAPE_SET_DISPLAY_CONFIG = CWDDEDI_DisplaySetConfig;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_LIMITS = CWDDEDI_DisplayGetLimits;
		internal const uint DX9_DI_ESCAPE_SET_DISPLAY_LIMITS = CWDDEDI_DisplaySetLimits;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLER_INFO = CWDDEDI_ControllerGetInfo;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLER_VIEW = CWDDEDI_ControllerEnumViewRes;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLER_ENUMREFRESH = CWDDEDI_ControllerEnumRefresh;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_DEVICE_CONFIG = CWDDEDI_DisplayGetDeviceConfig;
		internal const uint DX9_DI_ESCAPE_SET_DISPLAY_DEVICE_CONFIG = CWDDEDI_DisplaySetDeviceConfig;
		internal const uint DI_ESCAPE_GET_DISPLAYOPTION = CWDDEDI_DisplayGetOption;
		internal const uint DI_ESCAPE_SET_DISPLAYOPTION = CWDDEDI_DisplaySetOption;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLER_TIMINGDATA = CWDDEDI_ControllerGetTimingData;
		/// <summary>
		/// ENUM_CUSTOMDISPLAYMODES maps to the Ex escape, while GET_DISPLAY_CUSTOMIZEDMODE on the
		/// next line maps to the plain one.
		/// </summary>
		internal const uint DX9_DI_ESCAPE_ENUM_CUSTOMDISPLAYMODES = CWDDEDI_DisplayGetCustomizedModeEx;
		internal const uint DI_ESCAPE_GET_DISPLAY_CUSTOMIZEDMODE = CWDDEDI_DisplayGetCustomizedMode;
		internal const uint DX9_DI_ESCAPE_ADD_CUSTOMDISPLAYMODE = CWDDEDI_DisplayAddCustomizedMode;
		internal const uint DX9_DI_ESCAPE_VALIDATE_DISPLAYMODE = CWDDEDI_DisplayValidateCustomizedMode;
		internal const uint DX9_DI_ESCAPE_DEL_DISPLAYCUSTOMIZEDMODE = CWDDEDI_DisplayDeleteCustomizedMode;
		internal const uint DI_ESCAPE_GET_DISPLAYSUPPORTEDXDTVMODES = CWDDEDI_DisplayGetSupportedXDTVModes;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAYDEVICEINFO = CWDDEDI_DisplayGetDeviceInfo;
		internal const uint DI_ESCAPE_GET_DISPLAYOUTPUTDESCRIPTOR = CWDDEDI_DisplayGetOutputDescriptor;
		internal const uint DX9_DI_ESCAPE_GET_CONTROLLER_MODE = CWDDEDI_ControllerGetMode;
		internal const uint DX9_DI_ESCAPE_SET_CONTROLLER_MODE = CWDDEDI_ControllerSetMode;
		internal const uint DI_ESCAPE_GET_DISPLAY_ADJUSTMENTINFOEX = CWDDEDI_DisplayGetAdjustmentInfoEx;
		internal const uint DX9_DI_ESCAPE_GET_DISPLAY_ADJUSTMENTDATA = CWDDEDI_DisplayGetAdjustmentData;
		internal const uint DX9_DI_ESCAPE_SET_DISPLAY_ADJUSTMENTDATA = CWDDEDI_DisplaySetAdjustmentData;
		internal const uint DX9_DI_ESCAPE_GET_UNDERSCANINFO = CWDDEDI_DisplayGetUnderscanInfo;
		internal const uint DX9_DI_ESCAPE_GET_UNDERSCAN_MODEINFO = CWDDEDI_DisplayGetUnderscanMode;
		internal const uint DX9_DI_ESCAPE_SET_UNDERSCAN_MODEINFO = CWDDEDI_DisplaySetUnderscanMode;
		internal const uint DX9_DI_ESCAPE_GET_POWERXPRESS_CONFIG = CWDDEDI_AdapterPowerXpressGetConfig;
		internal const uint DX9_DI_ESCAPE_SET_POWERXPRESS_CONFIG = CWDDEDI_AdapterPowerXpressSetConfig;
		/// <summary>
		/// This name maps to the CWDDEDI_Supported escape.
		/// </summary>
		internal const uint DI_ESCAPE_GET_ESCAPE_SUPPORTED = CWDDEDI_Supported;

		// Slots of DI_EVENTSPOWERMODEINDEX.ulIndex and DI_EVENTSPOWERMODEINFOEVERYTHING.
		internal const int MAX_ITEM_COUNT_EVENTSPOWERMODEINFO = 3;
		/// <summary>
		/// ADL_OK is a uint literal 0 that is not tied to CWDDE_OK. DI_SUCCESS and
		/// ReturnType.DI_OK, by contrast, both come from CWDDE_OK, as an int const and as an enum
		/// member.
		/// </summary>
		internal const uint ADL_OK = 0;
		internal const int DI_SUCCESS = (int)CWDDE_OK;
		internal const uint VAR_BRIGHT_STATE = CWDDEDI_ADAPTER_PWRFEAT_FEATURE_VARIBRIGHT;
		internal const uint POWER_FEATURE_ENABLE = CWDDEDI_ADAPTER_PWRFEAT_STATE_ENABLE;
		internal const uint POWER_FEATURE_DISABLE = CWDDEDI_ADAPTER_PWRFEAT_STATE_DISABLE;
		// Mask of the DI_EVENTSPOWERMODECAPS.ulEventCaps bits that EventEnable combines (free choice).
		internal const int EventEnableWithMode = 0x7;

		/// <summary>
		/// The int casts are checked at compile time, so a CWDDE_* code above int.MaxValue would
		/// stop the build. ERROR_DISPLAY_WINDOW_NOT_FOUND (11) is a literal rather than a copy of a
		/// driver code.
		/// </summary>
		internal enum ReturnType
		{
			DI_OK = (int)CWDDE_OK,
			ERROR_NOT_SUPPORTED = (int)CWDDE_ERR_UNSUPPORTED,
			// Not among the CWDDE_* codes (free choice).
			ERROR_DISPLAY_WINDOW_NOT_FOUND = 11,
		}

		/// <summary>
		/// The members come from different fields: ADAPTERPOWERCAPS.ulFlags, the refresh-rate caps
		/// and the refresh-rate options. Test each member only against the field that its source
		/// constant names.
		/// </summary>
		internal enum Flag : uint
		{
			ADAPTER_POWER_POWERPLAYPAGE_REMOVED = CWDDEDI_ADAPTERPOWERCAPS_FLAGS_NOPOWERPLAYPAGE,
			// Bits of ADAPTERPOWERCAPS.ulFlags not taken by CWDDEDI_ADAPTERPOWERCAPS_FLAGS_* (free choice).
			ADAPTER_POWER_CAPPING_COLOR_DEPTH_REDUCTION = 0x00000200,
			ADAPTER_POWER_CAPPING_DISABLED = 0x00000400,
			DISPLAY_POWER_REFRESHRATE_CAPS_AUTO_REDUCE = CWDDEDI_DISPLAY_REFRESHRATECAP_ALLOWDISABLEBYUSER,
			// A set bit means the user disabled the reduction.
			DISPLAY_POWER_REFRESHRATE_AUTO_REDUCE_ENABLE = CWDDEDI_DISPLAY_REFRESHRATEOPTION_DISABLEDBYUSER,
			/// <summary>
			/// This member has the same value as DISPLAY_POWER_REFRESHRATE_AUTO_REDUCE_ENABLE, so a
			/// single set bit makes both tests true.
			/// </summary>
			DISPLAY_POWER_CAPPING_REFRESHRATE_DISABLE = CWDDEDI_DISPLAY_REFRESHRATEOPTION_DISABLEDBYUSER,
			/// <summary>
			/// As a bit test this member is always false, since x &amp; 0 is 0. Compare the whole
			/// field for equality instead.
			/// </summary>
			DI_DISPLAYREFRESHRATE_DEFAULT = 0,
		}

		internal enum Version : uint
		{
			Adapter_Power_API_Version = CWDDEDI_POWERPLAY_VERSION,
		}

		internal enum Feature : uint
		{
			DI_POWERSTATE_FEATURE_DISABLE = CWDDEDI_ADAPTER_PWROPTIONS_FEATURE_DISABLE,
			/// <summary>
			/// The disable and PowerPlay-enable members are values of the power-state options
			/// feature field.
			/// </summary>
			DI_POWERSTATE_FEATURE_POWERPLAY_ENABLE = CWDDEDI_ADAPTER_PWROPTIONS_FEATURE_ENABLE,
		}

		internal enum Option : uint
		{
			/// <summary>
			/// DEFAULT is 0, meaning no option bit is set, for example no
			/// POWER_OPTIONS_COLOR_DEPTH_REDUCTION.
			/// </summary>
			DI_POWERSTATE_OPTION_DEFAULT = 0,
			POWER_OPTIONS_COLOR_DEPTH_REDUCTION = CWDDEDI_ADAPTER_PWROPTIONS_LOWERTO16BPP_OPTION,
		}

		internal enum Default : uint
		{
			POWER_OPTIONS_POWERPLAY_DEFAULT = CWDDEDI_ADAPTER_PWROPTIONS_DEFAULTS_PPDISABLED,
		}

		/// <summary>
		/// Every member lies within EventEnableWithMode (0x7). Masking ulEventCaps with that mask
		/// therefore leaves a value that can equal one of them, and 0x7 itself means all three caps
		/// bits are set.
		/// </summary>
		internal enum EventEnable
		{
			// Combinations of the AC (1), DC (2) and DCLOW (4) event caps bits (free choice).
			DischargeAndSleep = 0x2,
			ACAndDischargeOnly = 0x3,
			ACAndDischargeAndDock = 0x6,
			ACAndDischargeAndSleepAndDock = 0x7,
		}

		internal enum EventID : uint
		{
			DI_EVENTPOWERMODE_ID_AC = CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_AC,
			DI_EVENTPOWERMODE_ID_DISCHARGE = CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_DC,
			// After the CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_* ids 1-8 (free choice).
			DI_EVENTPOWERMODE_ID_DOCK = 9,
		}

		/// <summary>
		/// The members combine by OR into one valid-field mask. For example, setting EVENTID
		/// together with POWERMODE marks both of those fields as valid.
		/// </summary>
		internal enum Options : uint
		{
			DI_EVENTPOWERMODE_OPTION_EVENTID = CWDDEDI_EVENTPOWERMODE_VALIDMASK_EVENTID,
			DI_EVENTPOWERMODE_OPTION_EVENTDATA = CWDDEDI_EVENTPOWERMODE_VALIDMASK_EVENTDATA,
			DI_EVENTPOWERMODE_OPTION_POWERMODE = CWDDEDI_EVENTPOWERMODE_VALIDMASK_POWERMODE,
			DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES = CWDDEDI_EVENTPOWERMODE_VALIDMASK_VALIDPOWERMODES,
			// After the CWDDEDI_EVENTPOWERMODE_VALIDMASK_* bits (free choice).
			DI_EVENTPOWERMODE_OPTION_SIZE = 0x00000040,
		}

		internal enum EventFlag : uint
		{
			DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT = CWDDEDI_EVENTPOWERMODE_EVENTFLAG_SETDEFAULT,
		}

		internal enum POWER_STATE_SET_MODULE_CAPS : uint
		{
			// Power state flag bit after the CWDDEDI_POWERSTATE_FLAGS_* bits (free choice).
			POWER_STATE_SET_MOD_FLAGS_POWERXPRESS = 0x00000400,
		}

		/// <summary>
		/// ControllerMax takes DI_SECONDARY_CONTROLLER through a checked int cast and is the enum's
		/// only member.
		/// </summary>
		internal enum DI_CONTROLLERMODE
		{
			ControllerMax = (int)DI_SECONDARY_CONTROLLER,
		}

		internal enum DI_DISPLAYOPTIONENUM : uint
		{
			DISPLAYOPTION_LCD_EXPANSION_EX = CWDDEDI_DISP_OPTION_EXPANSION,
		}

		internal enum ADJUSTMENTINFO_INDEX : uint
		{
			/// <summary>
			/// ImageExpansion shares CWDDEDI_DISP_OPTION_EXPANSION with
			/// DI_DISPLAYOPTIONENUM.DISPLAYOPTION_LCD_EXPANSION_EX, so two enums name the same
			/// option value.
			/// </summary>
			ImageExpansion = CWDDEDI_DISP_OPTION_EXPANSION,
			ITCFlag = CWDDEDI_DISP_OPTION_ITC_ENABLE,
		}

		/// <summary>
		/// The underlying type is int, so the cast of the reduced-blanking adjustment id is checked
		/// at compile time. OverrideModeSet, being a literal, needs no cast.
		/// </summary>
		internal enum DISPLAYOPTION_INDEX
		{
			// Display adjustment ids; 32 is unused by CWDDEDI_DISPLAY_ADJUSTMENT_* (free choice).
			OverrideModeSet = 32,
			reducedBlankingMode = (int)CWDDEDI_DISPLAY_ADJUSTMENT_REDUCEDBLANKING,
		}

		internal enum DI_CONTROLLERCONFIGENUM : uint
		{
			/// <summary>
			/// EXPANSION comes from the CWDDEDI_CONTROLLER_CHANGE_FLAG_* family, while APPLY_NOW is
			/// a literal bit. ORing the two yields EXPANSION | 0x4.
			/// </summary>
			CONTROLLERCONFIG_EXPANSION = CWDDEDI_CONTROLLER_CHANGE_FLAG_EXPANSION,
			// After CONTROLLER_CONFIG_FLAG_* 1 and 2 (free choice).
			CONTROLLERCONFIG_APPLY_NOW = 0x00000004,
		}

		internal enum DI_CONTROLLERMODEENUM : uint
		{
			// After CWDDEDI_CM_CONFIG_FLAG_* 1 and 2 (free choice).
			CONTROLLERMODE_MODIFY = 0x00000004,
		}

		internal enum DI_CONNECTOR_TYPE : uint
		{
			DI_CONNECTOR_TYPE_HDMI_TYPE_A = CWDDEDI_DISPLAY_CONTYPE_HDMI_TYPE_A,
			DI_CONNECTOR_TYPE_HDMI_TYPE_B = CWDDEDI_DISPLAY_CONTYPE_HDMI_TYPE_B,
		}

		/// <summary>
		/// Each member is one display caps value. AND a caps field with a member to see whether
		/// that CRT adjustment or sync type is reported.
		/// </summary>
		internal enum DISPLAYCAPS_CONFIG : uint
		{
			ConfigCRTVerticalSize = CWDDEDI_DISPLAY_CAPS_ADJUST_VERTICAL_SIZE,
			ConfigCRTHorizontalSize = CWDDEDI_DISPLAY_CAPS_ADJUST_HORIZONTAL_SIZE,
			ConfigCRTVerticalPosition = CWDDEDI_DISPLAY_CAPS_ADJUST_VERTICAL_POS,
			ConfigCRTHorzontalPosition = CWDDEDI_DISPLAY_CAPS_ADJUST_HORIZONTAL_POS,
			ConfigCRTHorzontalSync = CWDDEDI_DISPLAY_CAPS_HORIZSYNC,
			ConfigCRTVerticalSync = CWDDEDI_DISPLAY_CAPS_VERTSYNC,
			ConfigCRTCompositeSync = CWDDEDI_DISPLAY_CAPS_COMPSYNC,
		}

		internal enum DI_ADJUSTMENT_INFOTYPE : uint
		{
			/// <summary>
			/// This member has the same value as
			/// Gdi32API.DisplayAdjInfoType.DI_ADJUSTMENTINFO_TYPE_NONE, because both copy
			/// CWDDEDI_DISPLAY_ADJINFOTYPE_NOTAVAILABLE.
			/// </summary>
			ADJUSTMENT_INFOTYPE_NONE = CWDDEDI_DISPLAY_ADJINFOTYPE_NOTAVAILABLE,
		}

		internal enum DISPLAYDDCINFOEX_FLAG : uint
		{
			/// <summary>
			/// The single-member enums here and below each wrap one CWDDEDI_* flag, so a test is
			/// one AND against the matching structure field.
			/// </summary>
			DISPLAYDDCINFOEX_FLAG_HDMIAUDIODEVICE = CWDDEDI_DISPLAYDDCINFOEX_FLAG_HDMIAUDIODEVICE,
		}

		internal enum DISPLAYTYPEINFO : uint
		{
			DISPLAYTYPEINFO_MVPU_ANALOG_CONNECTED = CWDDEDI_DISPLAY_TYPEINFO_MVPU_DONGLE_DAC_CONNECTED,
		}

		internal enum DISPLAYOUTPUTDESCRIPTOR : uint
		{
			DISPLAYOUTPUTDESCRIPTOR_FLAG_MVPU_CAPABLE = CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_MVPU_CAPABLE,
		}
	}
}
