/*
 * Defines the numeric codes and native entry points for sending display-driver commands through
 * the Win32 GDI ExtEscape call. Function codes fall into groups by their high word (0x11 for
 * adapter, 0x12 for controller, 0x13 for display). The flag, ID, mask and return-code constants
 * fill or decode fields of the structures those calls carry. Each ExtEscape overload binds the
 * same gdi32 export with a different pair of by-reference input and output types, so the variable
 * types a caller passes decide how the runtime marshals both buffers. The overloads are private,
 * so only code inside Gdi32APIDI's partial parts or nested types can issue an escape; traceSource
 * is the only static state shared across the class.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection.Emit;
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
         internal abstract partial class Gdi32APIDI
         {
		/// <summary>
		/// Every constant in the class is a uint. Comparing one with an int count promotes both
		/// sides to long, so comparisons work without a cast. Assigning one to an int variable
		/// needs an explicit cast, because C# has no implicit uint-to-int conversion.
		/// </summary>
		internal const uint MAX_NUM_MODE = 		640;

		internal const uint MAX_REGISTRY_PATH =		256;

		/// <summary>
		/// MAX_SAVEDATA, MAX_EDIDDATA_SIZE and MAX_ACCESSDDCDATA_SIZE all equal 256, so a buffer
		/// sized by one of them has the same length as one sized by the others.
		/// </summary>
		internal const uint MAX_SAVEDATA = 		256;
		internal const uint MAX_EDIDDATA_SIZE =		256;
		/// <summary>
		/// 32*1024 is folded at compile time to 32768, which is 128 times MAX_EDIDDATA_SIZE. A
		/// buffer sized for the normal EDID limit is far too small for this test limit.
		/// </summary>
		internal const uint MAX_EDIDDATA_TEST_SIZE =	32*1024;
		internal const uint MAX_ACCESSDDCDATA_SIZE =	256;

		internal const uint MAX_POWER_STATE = 		6;
		internal const uint MAX_DISPLAY_DEVICE =		7;
		internal const uint MAX_MESSAGECODEBUFFER_SIZE =	256;

		/// <summary>
		/// This count bounds the controller indices declared just below. DI_PRIMARY_CONTROLLER (0)
		/// and DI_SECONDARY_CONTROLLER (1) are the only values that satisfy index &lt;
		/// MAX_NUM_CONTROLLERS.
		/// </summary>
		internal const uint MAX_NUM_CONTROLLERS =	2;
		internal const uint MAX_DISPLAY_COPY_PROTECTION_SCHEME =2;

		internal const uint MAX_CRTCMAP_NUMBER =         4;

		internal const uint MAX_DISPMAP_NUM =      	22;
		/// <summary>
		/// The controller indices are zero-based. Code that loops up to MAX_NUM_CONTROLLERS visits
		/// 0 and then 1, in the same order as these two names.
		/// </summary>
		internal const uint DI_PRIMARY_CONTROLLER =	0;
		internal const uint DI_SECONDARY_CONTROLLER =	1;
		
		//Driver escape
		//----------------------index-of--------------
		internal const uint Control_Config_CWDDE32	 = 	0x7306;
		//------------------------------------------

		internal const uint CWDDEDI_VERSION_MINOR = 	7;
		/// <summary>
		/// The major and minor parts are kept as separate constants with no packed form, so any
		/// combined version value is built by the code that uses them.
		/// </summary>
		internal const uint CWDDEDI_VERSION_MAJOR = 	1;

		internal const uint CWDDEDI_POWERPLAY_VER_1 =	1;
		internal const uint CWDDEDI_POWERPLAY_VER_3 =	3;
		/// <summary>
		/// Evaluates to 3 through the VER_3 alias. Const values are inlined wherever they are used,
		/// so repointing this alias at CWDDEDI_POWERPLAY_VER_1 changes every use at the next build,
		/// with no runtime switch.
		/// </summary>
		internal const uint CWDDEDI_POWERPLAY_VERSION = 	CWDDEDI_POWERPLAY_VER_3;

		//---------------------------Adapter ESCAPE-------------------------------
		internal const uint CWDDEDI_AdapterGetVersion = 					0x110000; //0
		/// <summary>
		/// Adapter function codes count up by one from 0x110000. The low word is the index within
		/// the group, so 0x11000A is index 10 and 0x110018 is index 24.
		/// </summary>
		internal const uint CWDDEDI_AdapterGetCaps = 					0x110001;
		internal const uint CWDDEDI_AdapterGetInfo  = 					0x110002;
		internal const uint CWDDEDI_AdapterGetCRTCOwned = 				0x110003;
		internal const uint CWDDEDI_AdapterGetSavePath  = 				0x110004;
		internal const uint CWDDEDI_AdapterFlushSaveData  = 				0x110005;
		internal const uint CWDDEDI_AdapterGetDisplayMapping  = 				0x110006;
		internal const uint CWDDEDI_AdapterGetDriverInfo  = 				0x110007;
		/// <summary>
		/// Codes in this run stay contiguous. Finding a neighbour by adding or subtracting one from
		/// a known code works only until the first gap, and gaps do occur later in the group.
		/// </summary>
		internal const uint CWDDEDI_AdapterNewDeviceArrival  = 				0x110008; //8
		internal const uint CWDDEDI_AdapterGetDefaultSetting  = 				0x110009;
		internal const uint CWDDEDI_AdapterGetConfig  = 					0x11000A;
		internal const uint CWDDEDI_AdapterSetConfig  = 					0x11000B;
		internal const uint CWDDEDI_AdapterGetPowerCaps  =				0x11000C;
		internal const uint CWDDEDI_AdapterGetPowerState  = 				0x11000D;
		internal const uint CWDDEDI_AdapterSetPowerState  = 				0x11000E;
		internal const uint CWDDEDI_AdapterGetPowerStateOptions  = 			0x11000F;
		/// <summary>
		/// 0x110010 is index 16. Hex and decimal indices drift apart quickly, so compare codes by
		/// name rather than by a counted offset.
		/// </summary>
		internal const uint CWDDEDI_AdapterSetPowerStateOptions = 			0x110010;

		internal const uint CWDDEDI_AdapterGetOverlayInfo  = 				0x110011;  //17
		internal const uint CWDDEDI_AdapterTestHarness  =				0x110012;
		internal const uint CWDDEDI_AdapterGetClockInfo  =				0x110013;
		internal const uint CWDDEDI_AdapterSetClockConfig  = 				0x110014;
		internal const uint CWDDEDI_AdapterGetAdjustCaps  = 				0x110015;
		internal const uint CWDDEDI_AdapterGetAdjustInfo  = 				0x110016;
		internal const uint CWDDEDI_AdapterGetAdjustData  = 				0x110017;
		internal const uint CWDDEDI_AdapterSetAdjustData  =				0x110018; //24

		/// <summary>
		/// The Get and Set codes for event power mode sit next to each other at 0x11001C and
		/// 0x11001D, with the caps query just before them at 0x11001B.
		/// </summary>
		internal const uint CWDDEDI_AdapterGetPowerClockData  =				0x110019;
		internal const uint CWDDEDI_AdapterGetObjectMapping  =				0x11001A;
		internal const uint CWDDEDI_AdapterGetEventsPowerModeCaps  =			0x11001B;
		internal const uint CWDDEDI_AdapterGetEventPowerMode  =				0x11001C;
		internal const uint CWDDEDI_AdapterSetEventPowerMode  = 				0x11001D;
//------------------Sept.20.02 new escape------
		internal const uint CWDDEDI_AdapterGetDeviceProfile  = 				0x11001E;
		internal const uint CWDDEDI_AdapterGetDalRegistry  = 				0x11001F;
		/// <summary>
		/// This code lies in the 0x11 adapter range although its name has no Adapter part. The
		/// CWDDECMD_DI_SUPPORTED overload at the end of the class is the only one whose input type
		/// shares this name.
		/// </summary>
		internal const uint CWDDEDI_Supported  = 					0x110020;
//------------------Mar.20.03 new escape------
		internal const uint CWDDEDI_AdapterApplyUserSelectedDisplayProfile	= 0x110021;
//---------------------------Adapter ESCAPE-------------------------------

//------------------Mar.15.04 new escapes------
		internal const uint CWDDEDI_AdapterGetAdjustInfoEx			= 0x110022;
		
//------------------May 05. 2005-------------------
		internal const uint CWDDEDI_AdapterVSIOpen 			= 0x110023;
		/// <summary>
		/// The Open, Close, Send and Query codes are consecutive, 0x110023 through 0x110026. The
		/// TMDS transmit pair follows directly after them.
		/// </summary>
		internal const uint CWDDEDI_AdapterVSIClose 			= 0x110024;
		internal const uint CWDDEDI_AdapterVSISend 			= 0x110025;
		internal const uint CWDDEDI_AdapterVSIQuery 			= 0x110026;
		/// <summary>
		/// Transmit and stop-transmit are adjacent codes. The CWDDEDI_TMDSTRANSMIT_ flag, mode and
		/// stereo-sync values near the end of the class share their name prefix.
		/// </summary>
		internal const uint CWDDEDI_AdapterTMDSTransmit			= 0x110027;
		internal const uint CWDDEDI_AdapterTMDSStopTransmit 		= 0x110028;

//------------------Sep 8. 2005-------------------
		internal const uint CWDDEDI_AdapterGetPowerFeature		= 0x110029;
		/// <summary>
		/// The Get and Set codes for power feature differ by one, with Get first. The
		/// CWDDEDI_ADAPTER_PWRFEAT_ constants further down share the same name stem.
		/// </summary>
		internal const uint CWDDEDI_AdapterSetPowerFeature		= 0x11002A;

//------------------June 16 2006----------------------------
		internal const uint CWDDEDI_AdapterI2cBlockAccess	= 0x11002B;
//------------------Aug 21 2006-----------------------------
		internal const uint CWDDEDI_AdapterSetDriverConfiguration	= 0x11002C;	// Added at Aug 21
		/// <summary>
		/// This pair runs Set at 0x11002C and then Get at 0x11002D, the reverse of the Get-then-Set
		/// order used by most pairs here. A rule of "Set = Get + 1" gives the wrong code for this
		/// pair.
		/// </summary>
		internal const uint CWDDEDI_AdapterGetDriverConfiguration	= 0x11002D;	// Added at Aug 21

/// <summary>
/// From here the codes are written with eight hex digits. The leading zeros do not change the
/// value, so 0x0011002E simply continues the 0x11 adapter group after 0x11002D.
/// </summary>
internal const uint CWDDEDI_AdapterGetPossibleCRTCMappings	= 0x0011002E;
internal const uint CWDDEDI_AdapterGetPossibleDisplayMappings	= 0x0011002F;

/// <summary>
/// The count code comes first at 0x110030 and the list code follows at 0x110031. The later "2"
/// variants of this pair appear in the opposite order.
/// </summary>
internal const uint CWDDEDI_AdapterGetNumOfPossibleModes		= 0x00110030;
internal const uint CWDDEDI_AdapterGetPossibleModes		= 0x00110031;

//------------------Nov 16 2007----------------------------
internal const uint CWDDEDI_AdapterQueryCSSProtection		= 0x00110032;

//------------------Jan 12 2008----------------------------
internal const uint CWDDEDI_AdapterActivateCSSProtection		= 0x00110033;

//------------------Feb 28 2008----------------------------
internal const uint CWDDEDI_AdapterDeactivateCSSProtection	= 0x00110034;

//------------------Jun 11 2008----------------------------
internal const uint CWDDEDI_AdapterGetGCOTables			= 0x00110035;
/// <summary>
/// The Set code follows its Get code directly, 0x110035 then 0x110036.
/// </summary>
internal const uint CWDDEDI_AdapterSetGCOTables			= 0x00110036;

/// <summary>
/// The Ex variant gets a fresh code, 0x110037, far from the base DeviceProfile code 0x11001E.
/// Extended behaviour is chosen by a separate function code, not by a flag on the base call.
/// </summary>
internal const uint CWDDEDI_AdapterGetDeviceProfileEx 		= 0x00110037;

// for New Peformance Mode, be the 3rd level tunning.
internal const uint CWDDEDI_AdapterGetODClockInfo 		= 0x00110038;
/// <summary>
/// The OD clock Get and Set codes sit at 0x110038 and 0x110039, apart from the base clock codes
/// 0x110013 and 0x110014.
/// </summary>
internal const uint CWDDEDI_AdapterSetODClockConfig 		= 0x00110039;

/// <summary>
/// DisplayMappingEx is 0x11003A, while the base DisplayMapping code is 0x110006.
/// </summary>
internal const uint CWDDEDI_AdapterGetDisplayMappingEx		= 0x0011003A;

internal const uint CWDDEDI_AdapterApplyUserSelectedDisplayProfileEx	= 0x0011003B;
/// <summary>
/// Display priority lies between the two Ex codes at 0x11003B and 0x11003D.
/// </summary>
internal const uint CWDDEDI_AdapterGetDisplayPriority		= 0x0011003C;
/// <summary>
/// No constant in the class takes 0x11003E or 0x11003F. The next adapter code is 0x110040.
/// </summary>
internal const uint CWDDEDI_AdapterGetObjectMappingEx		= 0x0011003D;

//---------------------------Adapter ESCAPE-------------------------------

//---------------------------Adapter2 atiikelp.sys ESCAPE-------------------------------

// ppx
internal const uint CWDDEDI_AdapterPowerXpressGetConfig		= 0x00110040;
/// <summary>
/// The PowerXpress Get and Set codes are 0x110040 and 0x110041. The overloads taking
/// DI_POWERXPRESS_GETCONFIG and CWDDECMD_DI_POWERXPRESS_SETCONFIG near the end of the class use
/// matching type names.
/// </summary>
internal const uint CWDDEDI_AdapterPowerXpressSetConfig		= 0x00110041;

//---------------------------Adapter2 atiikelp.sys ESCAPE-------------------------------


//---------------------------Controller ESCAPE-------------------------------
		internal const uint CWDDEDI_ControllerGetCaps  = 					0x120000;
		/// <summary>
		/// Controller codes start at 0x120000 with GetCaps as index 0. They run without a gap to
		/// 0x120013.
		/// </summary>
		internal const uint CWDDEDI_ControllerGetInfo  = 					0x120001;
		internal const uint CWDDEDI_ControllerGetConfig  = 					0x120002;
		internal const uint CWDDEDI_ControllerSetConfig  = 					0x120003;
		internal const uint CWDDEDI_ControllerEnumRefresh  = 				0x120004;
		internal const uint CWDDEDI_ControllerValidateConfig  = 				0x120005;
		internal const uint CWDDEDI_ControllerGetGamma  = 					0x120006;
		internal const uint CWDDEDI_ControllerSetGamma  = 					0x120007;
		internal const uint CWDDEDI_ControllerGetBestView  = 				0x120008;
		internal const uint CWDDEDI_ControllerEnumViewRes  = 				0x120009;
		/// <summary>
		/// Lowercase hex digits such as 0x12000a have the same value as uppercase ones, so 0x12000a
		/// equals 0x12000A.
		/// </summary>
		internal const uint CWDDEDI_ControllerGetTimingData  = 				0x12000a; //10
		internal const uint CWDDEDI_ControllerGetGamma16  = 					0x12000b;
		internal const uint CWDDEDI_ControllerSetGamma16  = 					0x12000c;
		internal const uint CWDDEDI_ControllerGetOverlayAdjustmentInfo  =	0x12000d;
		internal const uint CWDDEDI_ControllerGetOverlayAdjustmentData  =	0x12000e;
		internal const uint CWDDEDI_ControllerSetOverlayAdjustmentData  =	0x12000f; //15
		internal const uint CWDDEDI_ControllerTestHarness  = 				0x120010;
//------------------Feb 11 2008----------------------------
		internal const uint CWDDEDI_ControllerGetMode  = 				0x120011;
		/// <summary>
		/// The mode-related codes GetMode, ValidateMode and SetMode are consecutive, 0x120011
		/// through 0x120013, and close the controller group.
		/// </summary>
		internal const uint CWDDEDI_ControllerValidateMode  = 				0x120012;
		internal const uint CWDDEDI_ControllerSetMode  = 			    0x120013;

//---------------------------Controller ESCAPE-------------------------------

//---------------------------Display ESCAPE-------------------------------
		internal const uint CWDDEDI_DisplayGetCaps  = 					0x130000; //0
		/// <summary>
		/// Display codes start at 0x130000 and stay contiguous up to 0x130019.
		/// </summary>
		internal const uint CWDDEDI_DisplayGetInfo  = 					0x130001;
		internal const uint CWDDEDI_DisplayGetConfig  = 					0x130002;
		internal const uint CWDDEDI_DisplaySetConfig  = 					0x130003;
		internal const uint CWDDEDI_DisplayGetDDCInfo  = 					0x130004;
		internal const uint CWDDEDI_DisplayGetLimits  = 					0x130005;
		internal const uint CWDDEDI_DisplaySetLimits  = 					0x130006;
		internal const uint CWDDEDI_DisplayTestHarness  = 					0x130007;
		internal const uint CWDDEDI_DisplayGetAdjustmentInfo  = 				0x130008;
		/// <summary>
		/// The Get and Set adjustment-data codes sit next to each other, 0x130009 then 0x13000a,
		/// with the info query just before them.
		/// </summary>
		internal const uint CWDDEDI_DisplayGetAdjustmentData  = 				0x130009; //9
		internal const uint CWDDEDI_DisplaySetAdjustmentData  = 				0x13000a; //10
		internal const uint CWDDEDI_DisplayGetRefreshRateCaps  = 			0x13000b;
		internal const uint CWDDEDI_DisplayGetRefreshRate  = 				0x13000c;
		internal const uint CWDDEDI_DisplaySetRefreshRate  = 				0x13000d;
		internal const uint CWDDEDI_DisplayGetEDIDData  = 					0x13000e;
		/// <summary>
		/// DDC line access is index 15. The CWDDEDI_DISPLAY_DDCFN_ function IDs and the DDCOPT
		/// option defined further down share its DDC naming.
		/// </summary>
		internal const uint CWDDEDI_DisplayAccessDDCLine  =					0x13000f; //15
		internal const uint CWDDEDI_DisplayGetDeviceInfo  = 					0x130010;
		internal const uint CWDDEDI_DisplayGetSharedResInfo  = 				0x130011;
		internal const uint CWDDEDI_DisplayGetDeviceConfig  = 				0x130012;
		internal const uint CWDDEDI_DisplaySetDeviceConfig  = 				0x130013;
		internal const uint CWDDEDI_DisplayGetOption  = 						0x130014;
		internal const uint CWDDEDI_DisplaySetOption  = 						0x130015; //21
		
		/// <summary>
		/// The Ex variant of adjustment info in the display group is 0x130016. The adapter group
		/// has its own AdjustInfoEx code, 0x110022.
		/// </summary>
		internal const uint CWDDEDI_DisplayGetAdjustmentInfoEx  = 			0x130016; //22
//------------------Mar.15.04 for Dual LCD projects------
		internal const uint CWDDEDI_DisplayLoadTestEDIDData 	= 				0x130017;
		/// <summary>
		/// Detection directly follows the test-EDID load code, at 0x130018.
		/// </summary>
		internal const uint CWDDEDI_DisplayDetection		= 				0x130018;

//------------------Dec.29 for Ruby LCD RTC------
		internal const uint CWDDEDI_DisplayAddCustomizedMode	= 				0x130019;
		/// <summary>
		/// The code after 0x130019 is 0x130020, so 0x13001A through 0x13001F have no names here.
		/// The low word of this code is 32 in decimal, not the 26 that counting on from the
		/// previous constant would suggest.
		/// </summary>
		internal const uint CWDDEDI_DisplayGetCustomizedMode	= 				0x130020;
		internal const uint CWDDEDI_DisplayDeleteCustomizedMode	= 				0x130021;
		internal const uint CWDDEDI_DisplayValidateCustomizedMode= 				0x130022;
		/// <summary>
		/// The refresh-rate option codes continue the run started above: Get at 0x130023 and Set at
		/// 0x130024.
		/// </summary>
		internal const uint CWDDEDI_DisplayGetRefreshRateOptions = 				0x130023;
		internal const uint CWDDEDI_DisplaySetRefreshRateOptions = 				0x130024;
		internal const uint CWDDEDI_DisplayGetUnderscanInfo     	= 				0x130025;
		internal const uint CWDDEDI_DisplayGetUnderscanMode     	= 				0x130026;
		/// <summary>
		/// The underscan codes are Info 0x130025, Get 0x130026 and Set 0x130027. UNDERSCANINFO,
		/// UNDERSCANDESC and CWDDECMD_UNDERSCANDESC appear among the overloads below.
		/// </summary>
		internal const uint CWDDEDI_DisplaySetUnderscanMode     	= 				0x130027;
//------------------Jun 15 2006----------------------------
		internal const uint CWDDEDI_DisplayGetOutputDescriptor	= 				0x130028;
//------------------Jun 15 2007----------------------------
internal const uint CWDDEDI_DisplaySetupCopyProtection  = 		0x130029;
/// <summary>
/// The setup and authenticate codes for copy protection are adjacent, 0x130029 and 0x13002A.
/// </summary>
internal const uint CWDDEDI_DisplayAuthenticateCopyProtection  =	0x13002A;

//------------------Jun 24 2008----------------------------
internal const uint CWDDEDI_DisplayGetNumOfSupportedXDTVModes  =		0x13002B; 
/// <summary>
/// The count and list codes are 0x13002B and 0x13002C. The next display code in the class,
/// GetCustomizedModeEx, is 0x13002E, so no constant takes 0x13002D.
/// </summary>
internal const uint CWDDEDI_DisplayGetSupportedXDTVModes  =		0x13002C; 

//------------------Oct 12 2008----------------------------
internal const uint CWDDEDI_DisplayGetCustomizedModeEx	    =		0x13002E; 

// Adapter escape function indices
// 
internal const uint CWDDEDI_AdapterGetObjectMapping2			= 0x00110048;
/// <summary>
/// These "2" adapter codes start at 0x110048. No constant here takes 0x110042 through 0x110047.
/// </summary>
internal const uint CWDDEDI_AdapterGetObjectMappingEx2			= 0x00110049;
internal const uint CWDDEDI_AdapterGetPossibleModes2			= 0x0011004A;
/// <summary>
/// Here the list code 0x11004A comes before the count code 0x11004B. The first pair at
/// 0x110030/0x110031 has the count code first.
/// </summary>
internal const uint CWDDEDI_AdapterGetNumOfPossibleModes2		= 0x0011004B;

/// <summary>
/// The output-descriptor flags are seven single bits, 0x1 through 0x40. They combine by OR and are
/// tested with a mask. For example, EDID_DEVICE|DISPLAY_DEVICE_CONNECTED is 0x11, and (flags &amp;
/// 0x10) != 0 checks only the connected bit.
/// </summary>
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_EDID_DEVICE          =     0x00000001;
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_MVPU_DONGLE_CONNECTED =     0x00000002;
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_MVPU_DONGLE_MASTER   =     0x00000004;
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_MVPU_ANALOG_CONNECTED =    0x00000008;
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_DISPLAY_DEVICE_CONNECTED = 0x00000010;
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_INTERLACE_MODE_SUPPORTED = 0x00000020;
internal const uint CWDDEDI_DISPLAY_OUTPUT_DESCRIPTOR_FLAG_MVPU_CAPABLE             = 0x00000040;
//---------------------------Display ESCAPE-------------------------------
internal const uint CWDDEDI_CUSTOMIZEDMODEFLAG_MODESUPPORTED 		= 0x00000001;

// driver return code
internal const uint CWDDE_OK = 				0;
/// <summary>
/// Three values carry OK in their names: 0, 1 and 10. A success test that compares only against
/// CWDDE_OK treats CWDDE_OK_RESTART and CWDDE_OK_CONFIG_CHANGE_REQUIRED as failures.
/// </summary>
internal const uint CWDDE_OK_RESTART = 			1;
/// <summary>
/// The error codes run from 2 to 9. A range test such as code &gt;= CWDDE_ERR_UNSUPPORTED also
/// matches CWDDE_OK_CONFIG_CHANGE_REQUIRED (10), so it does not isolate the error values.
/// </summary>
internal const uint CWDDE_ERR_UNSUPPORTED = 		2;
internal const uint CWDDE_ERR_OUTOFRANGE = 		3;
internal const uint CWDDE_ERR_BADINPUTSIZE = 		4;
internal const uint CWDDE_ERR_BADOUTPUTSIZE = 		5;
internal const uint CWDDE_ERR_BADINPUT = 		6;
internal const uint CWDDE_ERR_FUNCTION_FAILED = 		7;
internal const uint CWDDE_ERR_OVERLAY_PRESENT = 		8;
internal const uint CWDDE_ERR_FUNCTION_DISABLED	 = 	9;
/// <summary>
/// This value lies after every CWDDE_ERR_ value, so an ordered range check cannot separate it from
/// them.
/// </summary>
internal const uint CWDDE_OK_CONFIG_CHANGE_REQUIRED = 	10;

/// <summary>
/// The adapter config selectors are sequential IDs, 1 through 21, not bits. Value 7
/// (AUTODISPLAYSUPPORTED), for example, would overlap bits 0x1, 0x2 and 0x4 if it were OR-ed into a
/// mask.
/// </summary>
internal const uint CWDDEDI_ADAPTER_CONFIG_DISPLAYSRESTRICTMODES = 1;
internal const uint CWDDEDI_ADAPTER_CONFIG_DISPLAYSRESTRICTMODESLOWEST = 2;
internal const uint CWDDEDI_ADAPTER_CONFIG_DISPLAYSRESTRICTMODESLARGEDESKTOP = 3;
internal const uint CWDDEDI_ADAPTER_CONFIG_PSEUDOLARGEDESKTOPSUPPORTED = 4;
internal const uint CWDDEDI_ADAPTER_CONFIG_FORCEBESTVIEWDESKTOPMODE = 5;
internal const uint CWDDEDI_ADAPTER_CONFIG_SMARTBATTERY =		6;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED = 7;
internal const uint CWDDEDI_ADAPTER_CONFIG_MULTISESSIONSUPPORTED = 8;
internal const uint CWDDEDI_ADAPTER_CONFIG_REPORTALLLARGEDESKTOPMODES = 9;

/// <summary>
/// IDs 10 and 7 have their own field-flag sets below, the AUTODISPLAYSUPPORTED_ bits and
/// OVERDRIVE_FEATURE. Those flags belong to the selected config's data, not to the selector.
/// </summary>
internal const uint CWDDEDI_ADAPTER_CONFIG_OVERDRIVE 		= 10;
internal const uint CWDDEDI_ADAPTER_CONFIG_MULTIFUNCTION =11;
internal const uint CWDDEDI_ADAPTER_CONFIG_CSCADJUSTMENT =12;
internal const uint CWDDEDI_ADAPTER_CONFIG_SCREENSAVER =13;
internal const uint CWDDEDI_ADAPTER_CONFIG_WADSUPPORT =14;
internal const uint CWDDEDI_ADAPTER_CONFIG_EXTENDEDMODENOTSUPPORTED=15;
internal const uint CWDDEDI_ADAPTER_CONFIG_QUERYINTERLINKSTATUS=16;
internal const uint CWDDEDI_ADAPTER_CONFIG_MCODEEVENTREADY=17;
internal const uint CWDDEDI_ADAPTER_CONFIG_ENUMERATEDISPLAYS=18;

internal const uint CWDDEDI_ADAPTER_CONFIG_MICRO_PROGRAMMING=19;
internal const uint CWDDEDI_ADAPTER_CONFIG_LIMITEDGRAYSCALE=20;

internal const uint CWDDEDI_ADAPTER_CONFIG_DISABLEDYNAMICMODEPRUNING=21;
//ADAPTER_CONFIG_AUTODISPLAYSUPPORTED field flags
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_FEATURE = 		0x00000001;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_LOGON = 			0x00000002;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_RESUME = 			0x00000004;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_SESSIONCHANGE = 		0x00000008;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_LIDSWITCH = 		0x00000010;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_HOTPLUG = 		0x00000020;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_DOCKING = 		0x00000040;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_ACPI_HOTKEY = 		0x00000080;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_EXTEVENT_HOTKEY = 	0x00000100;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_FUS =			0x00000200;
internal const uint CWDDEDI_ADAPTER_CONFIG_AUTODISPLAYSUPPORTED_SBIOS_REQUEST =		0x00000400;

/// <summary>
/// Bit 0x1 here and bit 0x1 among the auto-display flags share a value. Which meaning applies
/// depends on which config ID the data came from.
/// </summary>
internal const uint CWDDEDI_ADAPTER_CONFIG_OVERDRIVE_FEATURE =   				0x00000001;


//CWDDEDI_ADAPTER_CAPS fields
internal const uint CWDDEDI_ADAPTER_CAPS_SUPPORTREGISTRYDETAILEDTIMING = 		0x00000001;
internal const uint CWDDEDI_ADAPTER_CAPS_SUPPORTLARGEDESKTOP = 				0x00000002;
internal const uint CWDDEDI_ADAPTER_CAPS_SUPPORTFULLSCREEN3DGAMMA = 			0x00000004;
internal const uint CWDDEDI_ADAPTER_CAPS_SUPPORTUSERPROFILEUPDATE = 			0x00000008;
internal const uint CWDDEDI_ADAPTER_CAPS_EMBEDDEDTHERMALSENSOR = 			0x00000010;


//	field Flags
internal const uint CWDDEDI_DRIVERINFOFLAG_REPORT_DDEXCLUSIVEMODE = 				0x00000001;
internal const uint CWDDEDI_DRIVERINFOFLAG_DDEXCLUSIVEMODE_ENABLED = 			0x00000002;
internal const uint CWDDEDI_DRIVERINFOFLAG_PSEUDOLARGEDESKTOPMODESET =			0x00000004;
internal const uint CWDDEDI_DRIVERINFOFLAG_MODERESTATE =				 			0x00000008;
internal const uint CWDDEDI_DRIVERINFOFLAG_CLONEMODENOTSUPPORTED =   			0x00000010;
/// <summary>
/// MODERESETSTATE has the same value, 0x8, as MODERESTATE above. A mask test on either name checks
/// the same bit, and a switch cannot use both as case labels.
/// </summary>
internal const uint CWDDEDI_DRIVERINFOFLAG_MODERESETSTATE     =   				0x00000008;
// Adapter Power
//CWDDEDI_ADAPTERPOWERCAPS_FLAGS field flags
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_NOPOWERPLAYPAGE =			0x00000001;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_OLDPOWERPLAYPAGE =			0x00000002;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_OVERDRIVEINFO =			0x00000004;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_UNDERDRIVE =				0x00000008;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_CUSTOMODSUPPORT =			0x00000010;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_POWERSAVINGSTATE =			0x00000020;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_OVERDRIVEVERSION =			0x00000040;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_VARIBRIGHTSUPPORT =			0x00000080;
//Bit8==1, PowerPlay enum/commit/get/set shouold call SBIOS instead of signals
internal const uint CWDDEDI_ADAPTERPOWERCAPS_FLAGS_SBIOS_CNTRLPWRMODES = 		0x00000100;

//CWDDEDI_ADAPTERPOWERCAPS_FLAGS_OVERDRIVECONTROLLER field flags
internal const uint CWDDEDI_ADAPTERPOWERCAPS_OVERDRIVECONTROLLER_LM63 =			0x00000001;
/// <summary>
/// The overdrive controller kinds are the values 1, 2 and 3, not bits. ADM1030 (3) equals
/// LM63|ADM1032 bitwise, so test them with == rather than &amp;.
/// </summary>
internal const uint CWDDEDI_ADAPTERPOWERCAPS_OVERDRIVECONTROLLER_ADM1032 =		0x00000002;
internal const uint CWDDEDI_ADAPTERPOWERCAPS_OVERDRIVECONTROLLER_ADM1030 =		0x00000003;

//CWDDEDI_ADAPTERPOWERCAPS_FLAGS_OVERDRIVEVERSION field flags
internal const uint CWDDEDI_ADAPTERPOWERCAPS_OVERDRIVEVERSION_UNKNOWN =			0x000000FF;
/// <summary>
/// UNKNOWN is 0xFF and NOTSUPPORT is 0. The 0 value cannot be detected with a bit mask and needs an
/// equality test.
/// </summary>
internal const uint CWDDEDI_ADAPTERPOWERCAPS_OVERDRIVEVERSION_NOTSUPPORT =		0x00000000;


//CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_XX field flags
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_AC =			0x00000001;
/// <summary>
/// The three SHOW bits are the AC, DC and DCLOW bits shifted left by three: 0x1 becomes 0x8, 0x2
/// becomes 0x10, and 0x4 becomes 0x20. The thermal pair takes 0x40 and 0x80.
/// </summary>
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_DC =			0x00000002;
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_DCLOW = 		0x00000004;
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_SHOWAC =		0x00000008;
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_SHOWDC =		0x00000010;
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_SHOWDCLOW =		0x00000020;
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_THERMAL = 		0x00000040;
internal const uint CWDDEDI_EVENTPOWERMODECAPS_EVENTPOWER_THERMALEND =		0x00000080;

//CWDDEDI_EVENTPOWERMODECAPS_VALIDMASK_XX field flags
internal const uint CWDDEDI_EVENTSPOWERMODECAPS_VALIDMASK_EVENTSCAPS =		0x00000001;
//CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_XX
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_AC =			1;
/// <summary>
/// The event IDs count 1 through 8 and are not bit positions. THERMAL is ID 4 here but bit 0x40 in
/// the caps flags above, so an ID cannot be used directly as a caps mask.
/// </summary>
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_DC =			2;
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_DCLOW =			3;
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_THERMAL =		4;
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_THERMALEND =		5;
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_OVERDRIVE =		6;
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_OEM =			7;
internal const uint CWDDEDI_EVENTPOWERMODE_ID_EVENTPOWER_DRIVER_UNLOAD = 8;

//CWDDEDI_EVENTPOWERMODE_VALIDMASK_XX field flags
internal const uint CWDDEDI_EVENTPOWERMODE_VALIDMASK_EVENTID =			0x00000001;
/// <summary>
/// The event-power-mode valid-mask bits run 0x1 through 0x20. Marking all six fields valid is 0x3F.
/// </summary>
internal const uint CWDDEDI_EVENTPOWERMODE_VALIDMASK_EVENTFLAG =		0x00000002;
internal const uint CWDDEDI_EVENTPOWERMODE_VALIDMASK_EVENTDATA =		0x00000004;
internal const uint CWDDEDI_EVENTPOWERMODE_VALIDMASK_POWERMODE =		0x00000008;
internal const uint CWDDEDI_EVENTPOWERMODE_VALIDMASK_VALIDPOWERMODES =		0x00000010;
internal const uint CWDDEDI_EVENTPOWERMODE_VALIDMASK_DEFAULTPOWERMODE =		0x00000020;

//CWDDEDI_EVENTPOWERMODE_EVENTFLAG_XX field flags
internal const uint CWDDEDI_EVENTPOWERMODE_EVENTFLAG_SETDEFAULT =			0x00000001;


//CWDDEDI_POWERSTATE_FLAGS field flags
// 1 = GRAPHICS_PERFORMANCE_ENABLE
internal const uint CWDDEDI_POWERSTATE_FLAGS_MEMORYSHARESCORECLK =	0x00000001;
// 2 = EXT_GRAPHICS_PERFORMANCE_ENABLE
internal const uint CWDDEDI_POWERSTATE_FLAGS_CORESHARESMEMORYCLK =	0x00000002;
// 4 = INT_LOWPOWERSTATE_ENABLE
internal const uint CWDDEDI_POWERSTATE_FLAGS_LOWVOLTAGE =		0x00000004;
// 8 = DYNAMIC_REFRESHRATE_DISABLE
internal const uint CWDDEDI_POWERSTATE_FLAGS_LOWPANELREFRESHRATE =   0x00000008;
//16 = CLOCK_OVERRIDE
internal const uint CWDDEDI_POWERSTATE_FLAGS_OVERCLOCKED =		0x00000010;
//32 = Permit C3 (VGA0 or VGA1)
internal const uint CWDDEDI_POWERSTATE_FLAGS_ENABLE_SLEEP =			0x00000020;
//64 = On-the-fly enable/disable load-balancing mechanism
internal const uint CWDDEDI_POWERSTATE_FLAGS_ENABLE_LOAD_BALANCING =		0x00000040;
//128 = PERFORMANCE_BOOTUP_ENABLE
internal const uint CWDDEDI_POWERSTATE_FLAGS_OVERDRIVE =			0x00000080;
//256 = THERMAL_DIODE_TYPE
internal const uint CWDDEDI_POWERSTATE_FLAGS_THERMALDIODEMODE = 0x00000100;
//512 = SET_SBIOS_PERFORMANCE_MODE
internal const uint CWDDEDI_POWERSTATE_FLAGS_PERFORMANCEMODE =	0x00000200;


/// <summary>
/// The first two GCO clock-info bits reuse the names and values of the first two power-state flags,
/// 0x1 and 0x2, so the same bit carries the same name in both sets.
/// </summary>
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_MEMORYSHARESCORECLK =	0x00000001;  //EPVRELOCATE
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_CORESHARESMEMORYCLK =	0x00000002;  //RESTRICTEDRAM
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_VPURECOVERY = 		0x00000004;
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_THERMALPROTECTION =	0x00000008;
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_TESTOVERDRIVEMODE =	0x00000010;
/// <summary>
/// FULLSCREEN3DONLY and FS3DONLYFIXED are separate bits, 0x20 and 0x40, and can be set together as
/// 0x60.
/// </summary>
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_FULLSCREEN3DONLY	=	0x00000020;
internal const uint CWDDEDI_GCOCLOCKINFO_FLAGS_FS3DONLYFIXED	=	0x00000040;

internal const uint CWDDEDI_ADAPTER_PWROPTIONS_LOWERTO16BPP_OPTION = 		0x00000001;
/// <summary>
/// FEATURE_DISABLE is 0. (x &amp; FEATURE_DISABLE) is always zero, so detect the disabled state
/// with == instead of a mask. ENABLE, LOWERTO16BPP_OPTION and DEFAULTS_PPDISABLED all share 0x1 and
/// are told apart only by the field they sit in.
/// </summary>
internal const uint CWDDEDI_ADAPTER_PWROPTIONS_FEATURE_DISABLE = 		0x00000000;
internal const uint CWDDEDI_ADAPTER_PWROPTIONS_FEATURE_ENABLE = 			0x00000001;
internal const uint CWDDEDI_ADAPTER_PWROPTIONS_DEFAULTS_PPDISABLED = 		0x00000001;


/// <summary>
/// OVERDRIVE (0x1) and VARIBRIGHT (0x2) are feature bits. The STATE_ values after them are a
/// separate enumeration.
/// </summary>
internal const uint CWDDEDI_ADAPTER_PWRFEAT_FEATURE_OVERDRIVE = 		0x00000001;
internal const uint CWDDEDI_ADAPTER_PWRFEAT_FEATURE_VARIBRIGHT = 		0x00000002;
internal const uint CWDDEDI_ADAPTER_PWRFEAT_STATE_DISABLE = 		0x00000000;
internal const uint CWDDEDI_ADAPTER_PWRFEAT_STATE_ENABLE = 		0x00000001;
/// <summary>
/// UNDERDRIVE is the state value 2, not a bit to OR with ENABLE. ENABLE|UNDERDRIVE would be 3,
/// which matches no named state.
/// </summary>
internal const uint CWDDEDI_ADAPTER_PWRFEAT_STATE_UNDERDRIVE = 		0x00000002;
internal const uint CWDDEDI_ADAPTER_PWRFEAT_FLAG_PWRPLAYON_OVDRVDISABLE = 0x00000001;

// CWDDEDI_POWER_CLOCK_XX
internal const uint CWDDEDI_PWR_CLK_DATA_VALIDMASK_FLAGS = 		0x00000001;
internal const uint CWDDEDI_PWR_CLK_DATA_VALIDMASK_CLOCKDATA = 		0x00000002;
internal const uint CWDDEDI_PWR_CLK_DATA_VALIDMASK_CURPWRPLAYSTATE = 	0x00000004;
internal const uint CWDDEDI_PWR_CLK_DATA_VALIDMASK_REQPWRPLAYSTATE =	0x00000008;


internal const uint CWDDEDI_POWER_CLOCK_POWERPLAY_SUPPORTED = 		0x00000001;
// CWDDEDI_CLK_DATA_VALIDMASK_CURXXXX
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_CURCLKFLAGS = 		0x00000001;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_CURMEMCLK = 		0x00000002;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_CURCORECLK =		0x00000004;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_NORMEMCLK = 		0x00000008;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_NORCORECLK = 		0x00000010;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_MINMEMCLK = 		0x00000020;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_MINCORECLK = 		0x00000040;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_MAXMEMCLK = 		0x00000080;
internal const uint CWDDEDI_CLK_DATA_VALIDMASK_MAXCORECLK = 		0x00000100;


// CWDDEDI_PWRPLAY_DATA_XX
internal const uint CWDDEDI_PWRPLAY_DATA_VALIDMASK_STATEFLAGS = 		0x00000001;
internal const uint CWDDEDI_PWRPLAY_DATA_VALIDMASK_MEMCLK = 		0x00000002;
internal const uint CWDDEDI_PWRPLAY_DATA_VALIDMASK_CORECLK = 		0x00000004;
internal const uint CWDDEDI_PWRPLAY_DATA_VALIDMASK_REFRESHRATE = 	0x00000008;


// FOR CWDDEDI_AdapterGetAdjustCaps,  CAPS
internal const uint CWDDEDI_ADAPTER_ADJUSTMENT_TMDSi_REDUCEDBLANKING=	0x00000001;
internal const uint CWDDEDI_ADAPTER_ADJUSTMENT_TMDSi_COHERENTMODE=	0x00000002;
internal const uint CWDDEDI_ADAPTER_ADJUSTMENT_SYNCCONTROLLERS=		0x00000003;
internal const uint CWDDEDI_ADAPTER_ADJUSTMENT_TMDSx_REDUCEDBLANKING=	0x00000004;

/// <summary>
/// The caps bits 0x1, 0x2, 0x4 and 0x8 line up one to one with adjustment IDs 1 to 4 above. All
/// four supported gives 0xF.
/// </summary>
internal const uint CWDDEDI_ADAPTER_ADJCAPS_TMDSi_REDUCEDBLANKING=	0x00000001;  
internal const uint CWDDEDI_ADAPTER_ADJCAPS_TMDSi_COHERENTMODE=		0x00000002;
internal const uint CWDDEDI_ADAPTER_ADJCAPS_SYNCCONTROLLERS=		0x00000004;
internal const uint CWDDEDI_ADAPTER_ADJCAPS_TMDSx_REDUCEDBLANKING=	0x00000008;

//type of adapter adjustment info
internal const uint CWDDEDI_ADAPTER_ADJINFOTYPE_NOTAVAILABLE=		0x00000000;  // adjustment not available
/// <summary>
/// The adjustment-info type is an enumeration with values 0, 1 and 2. RANGE and BITVECTOR are
/// compared with ==, since BITVECTOR (2) is not a superset of RANGE (1).
/// </summary>
internal const uint CWDDEDI_ADAPTER_ADJINFOTYPE_RANGE   =		0x00000001;
internal const uint CWDDEDI_ADAPTER_ADJINFOTYPE_BITVECTOR=		0x00000002;

// for adapter bitvector type
internal const uint CWDDEDI_ADAPTER_BVADJ_SYNCCONTROLLERS_OFF=		0x00000001;
internal const uint CWDDEDI_ADAPTER_BVADJ_SYNCCONTROLLERS_REQ=		0x00000002;
internal const uint CWDDEDI_ADAPTER_BVADJ_SYNCCONTROLLERS_ON=		0x00000004;

// for display bitvector type
internal const uint CWDDEDI_DADJ_FRAMEMODULATION_OFF=			0x00000001;
internal const uint CWDDEDI_DADJ_FRAMEMODULATION_SPATIAL=		0x00000002;
internal const uint CWDDEDI_DADJ_FRAMEMODULATION_TEMPORAL=		0x00000004;

//Mapping configureation flags modifier
internal const uint CWDDEDI_OBJECTMAPPINGCONFIG_GETOBJECTMAPPINGBASEDONBOOTUP =  0x00000001; 
internal const uint CWDDEDI_OBJECTMAPPINGCONFIG_GETDEFAULTMAPPING =              0x00000002;
internal const uint CWDDEDI_OBJECTMAPPINGCONFIG_GETSELECTEDMAPPING =             0x00000003;
internal const uint CWDDEDI_OBJECTMAPPINGCONFIG_GETCURRENTMAPPING =              0x00000004;

//DeviceProfile
//DeviceType
internal const uint CWDDEDI_DEVICEPROFILECONFIG_CONNECTEDDISPLAYDEVICE =			0x00000001;
internal const uint CWDDEDI_DEVICEPROFILECONFIG_SELECTEDDISPLAYDEVICE =			0x00000002;	
internal const uint CWDDEDI_DEVICEPROFILECONFIG_USERSELECTEDDISPLAYDEVICE =		0x00000003;
//Flags


internal const uint CWDDEDI_DEVICEPROFILECONFIGFLAG_DETECTIONREQUIRED =			0x00000001;
internal const uint CWDDEDI_DEVICEPROFILECONFIGFLAG_GETNONEXTENDEDSETTING =		0x00000002;
internal const uint CWDDEDI_DEVICEPROFILECONFIGFLAG_EXCLUDENONCONNECTACTIVE =	0x00000004;
//Key
internal const uint CWDDEDI_DEVICEPROFILEKEY_USEEDIDPROFILE =						0x00000001;
internal const uint CWDDEDI_DEVICEPROFILEKEY_USEPREFERREDMODEPROFILE =				0x00000002;	

//ADAPTER DeviceProfile
//field flags
internal const uint ADAPTER_DEVICEPROFILE_PANELEXPANSION =	0x00000001;
/// <summary>
/// This pair of bits, 0x1 and 0x2, uses the ADAPTER_DEVICEPROFILE_ prefix. The flag pair below
/// reuses the same two values under a different prefix.
/// </summary>
internal const uint ADAPTER_DEVICEPROFILE_ASPECTRATIOEXPANSION =  0x00000002;

//field Flags
internal const uint ADAPTER_DEVICEPROFILEFLAG_INVALID_DRIVERSTATE       = 	0x00000001;
/// <summary>
/// These two flags share their values with the expansion bits above, so the field they came from
/// decides what each one means.
/// </summary>
internal const uint ADAPTER_DEVICEPROFILEFLAG_INDEPENDENTDRIVERMAP      = 	0x00000002;

//Video Security Interface
internal const uint CWDDEDI_VSI_STREAMTYPE_CGMS  = 				0x00000001;
/// <summary>
/// The stream types are 1 and 2, and EIAJ_1204 below adds a third name for 1.
/// </summary>
internal const uint CWDDEDI_VSI_STREAMTYPE_EIA_805A_TYPE_A  = 			0x00000002;

internal const uint CWDDEDI_VSI_STREAMTYPE_EIAJ_1204  = 	   			0x00000001;//same as CGMS

/// <summary>
/// The VSI status flags are bits 0x1 and 0x2.
/// </summary>
internal const uint CWDDEDI_VSISTATUS_FLAG_STREAMTYPE =				0x00000001;
internal const uint CWDDEDI_VSISTATUS_FLAG_KEY =					0x00000002;

//Video Security Status Return Codes
internal const uint CWDDEDI_VSISTATUS_RETCODE_OK = 				0x00000000;
internal const uint CWDDEDI_VSISTATUS_RETCODE_NOCVSUPPORT = 			0x00000001;
internal const uint CWDDEDI_VSISTATUS_RETCODE_CLIENTEXIST =			0x00000002;
internal const uint CWDDEDI_VSISTATUS_RETCODE_CANNOTOBTAINKEY =			0x00000003;
internal const uint CWDDEDI_VSISTATUS_RETCODE_CVHASNOCGMSSUPPORT = 		0x00000004;
internal const uint CWDDEDI_VSISTATUS_RETCODE_UNSUPPORTEDSTREAMTYPE =		0x00000005;
internal const uint CWDDEDI_VSISTATUS_RETCODE_NOTACTIVATED =			0x00000006;
internal const uint CWDDEDI_VSISTATUS_RETCODE_INVALIDKEY =	 			0x00000007;
internal const uint CWDDEDI_VSISTATUS_RETCODE_DATASIZETOOBIG =			0x00000008;

/// <summary>
/// This name and the one below share their values, 1 and 4, with NOCVSUPPORT and
/// CVHASNOCGMSSUPPORT. A switch cannot list both names of a pair as case labels.
/// </summary>
internal const uint CWDDEDI_VSISTATUS_RETCODE_NOTVORCVSUPPORT = 			0x00000001;
internal const uint CWDDEDI_VSISTATUS_RETCODE_DISPLAYHASNOCGMSSUPPORT = 		0x00000004;

//Copy Protection Status Return Codes

internal const uint CWDDEDI_CSSSTATUS_RETCODE_OK = 				0x00000000;
/// <summary>
/// The copy-protection codes do not carry over from the VSI codes. CLIENTEXIST is 2 in both sets,
/// but NOTACTIVATED is 4 here and 6 there, and INVALIDKEY is 5 here and 7 there.
/// </summary>
internal const uint CWDDEDI_CSSSTATUS_RETCODE_INVALIDFORMAT= 			0x00000001;
internal const uint CWDDEDI_CSSSTATUS_RETCODE_CLIENTEXIST=				0x00000002;
internal const uint CWDDEDI_CSSSTATUS_RETCODE_UNINITIALIZED =			0x00000003;
internal const uint CWDDEDI_CSSSTATUS_RETCODE_NOTACTIVATED =			0x00000004;
internal const uint CWDDEDI_CSSSTATUS_RETCODE_INVALIDKEY =	 			0x00000005;
internal const uint CWDDEDI_CSSSTATUS_RETCODE_NOTVALID =			0x00000006;

//ADAPTER I2C
internal const uint CWDDEDI_ADAPTERI2C_FLAG_ADDRESSOFFSETEMBEDDED =		0x00000001;
internal const uint CWDDEDI_ADAPTERI2C_FLAG_SWITCHDDC2 = 				0x00000002;
internal const uint CWDDEDI_ADAPTERI2C_FLAG_WAITFORGUIIDLE = 			0x00000004;
internal const uint CWDDEDI_ADAPTERI2C_FLAG_PULLUPDRIVE = 				0x00000008;
internal const uint CWDDEDI_ADAPTERI2C_FLAG_USEMAXPACKETSIZE = 			0x00000010;

/// <summary>
/// The line IDs are values, not bits. Three non-display lines take 1 to 3, and seven display lines
/// run 0x100 to 0x106, so every display line has 0x100 set.
/// </summary>
internal const uint CWDDEDI_ADAPTERI2C_LINE_OVERDRIVETHERMAL = 		0x00000001;
internal const uint CWDDEDI_ADAPTERI2C_LINE_OEM =					0x00000002;
internal const uint CWDDEDI_ADAPTERI2C_LINE_MM =					0x00000003;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYCRT =				0x00000100;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYCRT2 =			0x00000101;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYDFP =				0x00000102;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYDFP2 =			0x00000103;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYCV =				0x00000104;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYLCD =				0x00000105;
internal const uint CWDDEDI_ADAPTERI2C_LINE_DISPLAYTV =				0x00000106;

//ADAPTER Driver Config
internal const uint CWDDEDI_ADAPTERDRIVERCONFIG_FLAG_DRIVERDISABLED = 	0x00000001;
internal const uint CWDDEDI_ADAPTERDRIVERCONFIG_FLAG_LOGICALCFG = 		0x00000002;
internal const uint CWDDEDI_ADAPTERDRIVERCONFIG_ADPTRFLAG_USER_INITIATED = 	0x00000001;
internal const uint CWDDEDI_ADAPTERDRIVERCONFIG_FLAG_APPLYEXPANSION =		0x00000004;

/// <summary>
/// The controller-side driver-config flags are bits 0x1 and 0x2.
/// </summary>
internal const uint CWDDEDI_ADAPTERDRIVERCONFIG_CTRLFLAG_EXPANSION =			0x00000001;
internal const uint CWDDEDI_ADAPTERDRIVERCONFIG_CTRLFLAG_PRESERVEASPECTRATIO =	0x00000002;

// Adapter I2c driver return code
internal const uint CWDDEDI_ADAPTERI2C_RETCODE_OK = 			0;
internal const uint CWDDEDI_ADAPTERI2C_RETCODE_FAIL = 			1;
internal const uint CWDDEDI_ADAPTERI2C_RETCODE_TIMEOUT = 		2;
internal const uint CWDDEDI_ADAPTERI2C_RETCODE_NACK = 			3;
internal const uint CWDDEDI_ADAPTERI2C_RETCODE_UNSUPPORTEDLINE = 	4;

// for  Controller connfig
// 			 CWDDEDI_CONTROLLER_CAPS			
internal const uint CWDDEDI_CONTROLLER_CAPS_EXPANSION =    		0x00000001;
internal const uint CWDDEDI_CONTROLLER_CAPS_OVERLAY =    		0x00000002;
internal const uint CWDDEDI_CONTROLLER_CAPS_VGA =    			0x00000004;
internal const uint CWDDEDI_CONTROLLER_CAPS_HW_CURSOR =  		0x00000008;
internal const uint CWDDEDI_CONTROLLER_CAPS_OVERLAY_GAMMA =		0x00000010;
internal const uint CWDDEDI_CONTROLLER_CAPS_CURSOR_BLINK_SPEED =		0x00000020;
internal const uint CWDDEDI_CONTROLLER_CAPS_HW_ICON   =		    	0x00000040;
internal const uint CWDDEDI_CONTROLLER_CAPS_EXCLV_HW_CURSOR_ICON =   	0x00000080;
internal const uint CWDDEDI_CONTROLLER_CAPS_SWITCHABLE_OVERLAY=    	0x00000100;
internal const uint CWDDEDI_CONTROLLER_CAPS_INDEPENDENT_OVERLAY	=    	0x00000200;

/// <summary>
/// The change flags are thirteen bits, 0x1 to 0x1000. POSITION_X|POSITION_Y, for example, is 0x6.
/// </summary>
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_RESOLUTION=		        0x00000001;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_POSITION_X=		        0x00000002;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_POSITION_Y=		        0x00000004;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_PANLOCK_LEFT=		        0x00000008;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_PANLOCK_TOP=          	0x00000010;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_PANLOCK_RIGHT=        	0x00000020;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_PANLOCK_BOTTOM=       	0x00000040;
// Applies only to controller0
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_ENABLE_DISPLAYS=      	0x00000080;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_REFRESH=       		0x00000100;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_EXPANSION=       		0x00000200;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_OVERLAY_GAMMA=       		0x00000400;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_CURSOR_BLINK=       		0x00000800;
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_LOCK_SMARTVIEW =          0x00001000;

/// <summary>
/// CHANGE_ALL sets all 32 bits. That includes the 19 bits above 0x1000 that have no name here.
/// </summary>
internal const uint CWDDEDI_CONTROLLER_CHANGE_FLAG_CHANGE_ALL=       	0xFFFFFFFF;

// flags for CWDDEDI_CONTROLLERINFO
// controller hardware layout changes

internal const uint CWDDEDI_CONTROLLER_HWSTATUS_FLAG_INTERLACEMODE = 			0x00000001;
internal const uint CWDDEDI_CONTROLLER_HWSTATUS_FLAG_DOUBLESCANMODE =			0x00000002;
internal const uint CWDDEDI_CONTROLLER_HWSTATUS_FLAG_RMXON =				        0x00000004;
internal const uint CWDDEDI_CONTROLLER_HWSTATUS_FLAG_OVLTHEATERMODE =			0x00000008;

// These are used by controllerinfo for downstream status querying
//
internal const uint CWDDEDI_CM_STATUS_PANLOCK_ACTIVE=				0x00000001;
internal const uint CWDDEDI_CM_STATUS_INTERLACEMODE=				0x00000002;
internal const uint CWDDEDI_CM_STATUS_OVLTHEATERMODE=				0x00000004;

// overlay source input type
internal const uint CWDDEDI_OVERLAY_SOURCE_NONE= 				0x00000000;
internal const uint CWDDEDI_OVERLAY_SOURCE_YUV 	= 				0x00000001;
internal const uint CWDDEDI_OVERLAY_SOURCE_RGB 	= 				0x00000002;

////////////////////////////////////////////////
//   for alpha controller overlay controls
//    Controller overlay attribute types
internal const uint CWDDEDI_CONTROLLER_OVERLAY_RESERVED00 =		   	0x00000000;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_BRIGHTNESS =			0x00000001;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_GAMMA      =			0x00000002;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_CONTRAST   =			0x00000003;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_SATURATION =			0x00000004;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_HUE	     =			0x00000005;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_ALPHA      =			0x00000006;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_ALPHAPERPIX=			0x00000007;
/// <summary>
/// INV, PREMULT and ON share numeric values with the attribute types BRIGHTNESS (1), GAMMA (2) and
/// SATURATION (4). Read them only from the per-pixel alpha field.
/// </summary>
internal const uint CWDDEDI_CONTROLLER_OVERLAY_ALPHAPERPIX_INV=			0x00000001;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_ALPHAPERPIX_PREMULT=		0x00000002;
internal const uint CWDDEDI_CONTROLLER_OVERLAY_ALPHAPERPIX_ON=			0x00000004;

//	field Flags For CWDDEDI_ControllerGetTimingData()
internal const uint CWDDEDI_CONTROLLERTIMINGDATA_FLAGS_OVERSCANDATA=			0x00000001;
internal const uint CWDDEDI_CONTROLLERTIMINGDATA_FLAGS_HORZINPIXELUNIT=		0x00000002;
internal const uint CWDDEDI_CONTROLLERTIMINGDATA_FLAGS_VERTACTIVESTRART=		0x00000004;
internal const uint CWDDEDI_CONTROLLERTIMINGDATA_FLAGS_REFRESHRATE=			0x00000008;

////////////////////////////////////////////////
// for display config

//CWDDEDI_DISPLAY_CAPS fields
internal const uint CWDDEDI_DISPLAY_CAPS_BRIGHTNESS = 				0x00000001;
internal const uint CWDDEDI_DISPLAY_CAPS_CHROMA_FLICKER_REMOVAL = 		0x00000002;
internal const uint CWDDEDI_DISPLAY_CAPS_COLOUR = 					0x00000004;
internal const uint CWDDEDI_DISPLAY_CAPS_CONTRAST = 				0x00000008;
internal const uint CWDDEDI_DISPLAY_CAPS_ADJUST_VERTICAL_POS = 		0x00000010;
internal const uint CWDDEDI_DISPLAY_CAPS_ADJUST_HORIZONTAL_POS = 		0x00000020;
internal const uint CWDDEDI_DISPLAY_CAPS_ADJUST_VERTICAL_SIZE = 		0x00000040;
internal const uint CWDDEDI_DISPLAY_CAPS_ADJUST_HORIZONTAL_SIZE = 		0x00000080;
internal const uint CWDDEDI_DISPLAY_CAPS_DOT_CRAWL = 					0x00000100;
internal const uint CWDDEDI_DISPLAY_CAPS_FILTER_SVIDEO = 				0x00000200;
internal const uint CWDDEDI_DISPLAY_CAPS_FILTER_COMP = 				0x00000400;
internal const uint CWDDEDI_DISPLAY_CAPS_GAMMA = 					0x00000800;
internal const uint CWDDEDI_DISPLAY_CAPS_LUMA_FLICKER_REMOVAL = 		0x00001000;
internal const uint CWDDEDI_DISPLAY_CAPS_VIDEO_FORMAT = 				0x00002000;
internal const uint CWDDEDI_DISPLAY_CAPS_SIGNAL_STANDARD = 			0x00004000;
internal const uint CWDDEDI_DISPLAY_CAPS_OVERSCAN = 				0x00010000;
internal const uint CWDDEDI_DISPLAY_CAPS_MULTIMEDIA_PASS = 			0x00020000;
internal const uint CWDDEDI_DISPLAY_CAPS_HORIZSYNC = 				0x00040000;
internal const uint CWDDEDI_DISPLAY_CAPS_VERTSYNC = 				0x00080000;
internal const uint CWDDEDI_DISPLAY_CAPS_COMPSYNC = 				0x00100000;
internal const uint CWDDEDI_DISPLAY_CAPS_FRAMEMODULATION =			0x00200000;
internal const uint CWDDEDI_DISPLAY_CAPS_HUE = 					0x00400000;
internal const uint CWDDEDI_DISPLAY_CAPS_SATURATION = 				0x00800000;
internal const uint CWDDEDI_DISPLAY_CAPS_TEMPERATURE = 				0x01000000;
internal const uint CWDDEDI_DISPLAY_CAPS_UPSCALE     = 				0x02000000;
internal const uint CWDDEDI_DISPLAY_CAPS_DOWNSCALE     = 			0x04000000;

//CWDDEDI_DISPLAY_ECAPS fields
internal const uint CWDDEDI_DISPLAY_ECAPS_MACROVISIONSUPPORTED =  0x00000001;
internal const uint CWDDEDI_DISPLAY_ECAPS_HPDSUPPORTED =	0x00000002;
internal const uint CWDDEDI_DISPLAY_ECAPS_COLORCONTROL =  0x00000004;
internal const uint CWDDEDI_DISPLAY_ECAPS_MULTIPLEEXPANSIONTYPE = 0x00000008;
internal const uint CWDDEDI_DISPLAY_ECAPS_CENTRETIMING_SUPPORTED = 	0x00000010;
internal const uint CWDDEDI_DISPLAY_ECAPS_CUSTOMIZEDMODES_SUPPORTED = 	0x00000020;

// Field TVType 
internal const uint CWDDEDI_DISPLAY_TVTYPE_IMPACTTV_1 =  		1;
internal const uint CWDDEDI_DISPLAY_TVTYPE_IMPACTTV_2A =  		2;
internal const uint CWDDEDI_DISPLAY_TVTYPE_IMPACTTV_2B =  		3;
internal const uint CWDDEDI_DISPLAY_TVTYPE_IMPACTTV_2PLUSA = 		4;
internal const uint CWDDEDI_DISPLAY_TVTYPE_IMPACTTV_2PLUSB = 		5;
internal const uint CWDDEDI_DISPLAY_TVTYPE_IMPACTTV_LTPRO = 		6;
internal const uint CWDDEDI_DISPLAY_TVTYPE_RIPPER  = 			7;

// Field MonitorType
internal const uint CWDDEDI_DISPLAY_MONITORTYPE_CRTDAC = 		0x00000001;
/// <summary>
/// The monitor types are the values 1 and 2.
/// </summary>
internal const uint CWDDEDI_DISPLAY_MONITORTYPE_2NDDAC = 		0x00000002;

// Filed DFPType
internal const uint CWDDEDI_DISPLAY_DFPTYPE_INTERNALTMDS = 		0x00000001;
internal const uint CWDDEDI_DISPLAY_DFPTYPE_EXTERNALTMDS = 		0x00000002;
internal const uint CWDDEDI_DISPLAY_DFPTYPE_INTERNALTMDS2 = 		0x00000003;
internal const uint CWDDEDI_DISPLAY_DFPTYPE_INTERNALTMDS3 = 		0x00000004;
internal const uint CWDDEDI_DISPLAY_DFPTYPE_INTERNALTMDS4 = 		0x00000005;
internal const uint CWDDEDI_DISPLAY_DFPTYPE_INTERNALTMDS5 = 		0x00000006;

// Field SharedResources
internal const uint CWDDEDI_DISPLAY_SHAREDRESOURCE_DISPLAYONOFF = 	0x00000001;
internal const uint CWDDEDI_DISPLAY_SHAREDRESOURCE_DAC =	    		0x00000002;

// BVADJ_UPSCALE bit flags
internal const uint CWDDEDI_DISPLAY_BVADJ_UPSCALE_CENTER =		0x00000001;
internal const uint CWDDEDI_DISPLAY_BVADJ_UPSCALE_FULLSIZE =		0x00000002;
internal const uint CWDDEDI_DISPLAY_BVADJ_UPSCALE_ASPECT_RATIO =  	0x00000004;

// BVADJ_DOWNSCALE bit flags
internal const uint CWDDEDI_DISPLAY_BVADJ_DOWNSCALE_PAN =		0x00000001;
internal const uint CWDDEDI_DISPLAY_BVADJ_DOWNSCALE_FULLSIZE =		0x00000002;
internal const uint CWDDEDI_DISPLAY_BVADJ_DOWNSCALE_ASPECT_RATIO =	0x00000004;

// CWDDEDI_DISPLAY_DDCINFO
//      field Flags
internal const uint CWDDEDI_DISPLAYDDCINFOEX_FLAG_PROJECTORDEVICE = 	0x00000001;
internal const uint CWDDEDI_DISPLAYDDCINFOEX_FLAG_EDIDEXTENSION = 	0x00000002;
internal const uint CWDDEDI_DISPLAYDDCINFOEX_FLAG_DIGITALDEVICE = 	0x00000004;
internal const uint CWDDEDI_DISPLAYDDCINFOEX_FLAG_HDMIAUDIODEVICE =	0x00000008;

// CWDDEDI_ADJUSTMENT_XX CWDDEDI_ADJUSTMENTINFO fields
internal const uint CWDDEDI_DISPLAY_ADJINFOTYPE_NOTAVAILABLE=     0x00000000;  // adjust not available
internal const uint CWDDEDI_DISPLAY_ADJINFOTYPE_RANGE   	 =	 0x00000001;
internal const uint CWDDEDI_DISPLAY_ADJINFOTYPE_BITVECTOR  = 	 0x00000002;


/// <summary>
/// The display adjustment IDs count from 1 to 31, skip 32, and continue from 33 to 36.
/// </summary>
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_BRIGHTNESS =	1;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_CHROMA_FLICKER_REMOVAL =	2;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_COLOR_CONTROL =		3;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_CONTRAST =		4;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_VERTICAL_POSITION =	5;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_HORIZONTAL_POSITION =	6;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_VERTICAL_SIZE =		7;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_HORIZONTAL_SIZE =		8;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_DOT_CRAWL =		9;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_FILTER_SVIDEO =		10;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_FILTER_COMP =		11;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_GAMMA =			12;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_LUMA_FLICKER_REMOVAL =	13;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_OVERSCAN =		14;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_VIDEO_STANDARD =		15;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_VIDEO_SIGNAL_STANDARD =	16;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_MULTIMEDIAPASSTHRU =	17;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_HORIZONTAL_SYNC =		18;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_VERTICAL_SYNC =		19;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_COMPOSITE_SYNC =		20;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_FRAMEMODULATION =		21;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_HUE =			22;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_SATURATION =		23;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_TEMPERATURE =		24;
// bitvector: bitvector choices: 1 = upscale, 2 = centered, 3 = fullsize, 4 = aspect ratio rendering
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_UPSCALE =			25;
// bitvector: bitvector choices: 1 = downscale, 2 = fullsize, 3 = aspect ratio rendering
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_DOWNSCALE =		26;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_COHERENT = 		27;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_SHARPNESSCONTROL = 	28;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_DEFLICKER =		29;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_BACKLIGHT = 		30;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_REDUCEDBLANKING = 	31;
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_UNDERSCAN =               33; //Backward Compatibility, do not use
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_UNDERSCAN_AUTO =          34; //Backward Compatibility, do not use
//	RATIO	0 to 100%, 0=25%, 100=90%, automode=0
internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_TEMPERATURE_SOURCE	=	35;
/// <summary>
/// The temperature source values are 1 and 2.
/// </summary>
internal const uint DI_TEMP_SOURCE_EDID 		= 1;
internal const uint DI_TEMP_SOURCE_USEROVERRIDE 	= 2;

internal const uint CWDDEDI_DISPLAY_ADJUSTMENT_PIXELFORMAT =	36;
// 444 == 0, 422 == 1, 420 == 2, 410 == 3

// CWDDEDI_DISPLAY_LIMITS
internal const uint CWDDEDI_DISPLAYLIMITS_FLAG_OSMONITORINFO =		0x00000001;
 
// CWDDEDI_DISPLAY_VIDEOSTANDARD bitvector flags
internal const uint CWDDEDI_VIDEO_FORMAT_NTSC_M =	0x00000001;
internal const uint CWDDEDI_VIDEO_FORMAT_NTSC_M_JPN =	0x00000002;
internal const uint CWDDEDI_VIDEO_FORMAT_NTSC_N =	0x00000004;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_B =         0x00000008;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_COMB_N = 	0x00000010;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_D =         0x00000020;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_G =         0x00000040;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_H =         0x00000080;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_I =         0x00000100;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_K =         0x00000200;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_K1 =		0x00000400;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_L =		    0x00000800;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_M =		    0x00001000;
internal const uint CWDDEDI_VIDEO_FORMAT_PAL_N =		    0x00002000;
internal const uint CWDDEDI_VIDEO_FORMAT_SECAM_D =	    0x00004000;
internal const uint CWDDEDI_VIDEO_FORMAT_SECAM_K =	    0x00008000;
internal const uint CWDDEDI_VIDEO_FORMAT_SECAM_K1 =	    0x00010000;
internal const uint CWDDEDI_VIDEO_FORMAT_SECAM_L =	    0x00020000;


// CWDDEDI_DISPLAY_SIGNALSTANDARD bitvector falgs
internal const uint CWDDEDI_SIGNAL_STANDARD_COMP_SVIDEO =	0x00000001;
internal const uint CWDDEDI_SIGNAL_STANDARD_RGB_SCART =		0x00000002;
internal const uint CWDDEDI_SIGNAL_STANDARD_YUV =		0x00000004;

// EDID cache flag
internal const uint CWDDEDI_DISPLAY_EDIDFLAG_CACHEEDID =		0x00000001;

/// <summary>
/// The test-EDID flag values are 0 and 1. UNLOAD is 0, so test for it with == rather than a mask.
/// </summary>
internal const uint CWDDEDI_DISPLAY_TESTEDIDFLAG_UNLOAD =	0x00000000;
internal const uint CWDDEDI_DISPLAY_TESTEDIDFLAG_LOAD =		0x00000001;
// DDC function index
internal const uint CWDDEDI_DISPLAY_DDCFN_READCLOCKLINE =	1;
internal const uint CWDDEDI_DISPLAY_DDCFN_WRITECLOCKLINE =	2;
internal const uint CWDDEDI_DISPLAY_DDCFN_READDATALINE =	3;
internal const uint CWDDEDI_DISPLAY_DDCFN_WRITEDATALINE =	4;
internal const uint CWDDEDI_DISPLAY_DDCFN_BLOCKACCESS =		5;

// DDC Option
internal const uint  CWDDEDI_DISPLAY_DDCOPT_SWITCHDDC2 =		0x00000001;


// CWDDEDI_DISPLAY_CONNECTORTYPE

internal const uint CWDDEDI_DISPLAY_CONTYPE_UNKNOWN  = 0;
/// <summary>
/// The connector types run 0 to 10, with UNKNOWN as 0. The CWDDEDI_DOCT_ set near the end of the
/// class matches these only up to 5.
/// </summary>
internal const uint CWDDEDI_DISPLAY_CONTYPE_VGA  = 1;
internal const uint CWDDEDI_DISPLAY_CONTYPE_DVI_D  = 2;
internal const uint CWDDEDI_DISPLAY_CONTYPE_DVI_I = 3;

// CV dongle types
internal const uint CWDDEDI_DISPLAY_CONTYPE_ATICVDONGLE_NA = 4;
internal const uint CWDDEDI_DISPLAY_CONTYPE_ATICVDONGLE_JP = 5;
internal const uint CWDDEDI_DISPLAY_CONTYPE_ATICVDONGLE_NONI2C = 6;

internal const uint CWDDEDI_DISPLAY_CONTYPE_ATICVDONGLE_NONI2C_D = 7;
/// <summary>
/// Here HDMI type A and B are 8 and 9 and DisplayPort is 10. In the DOCT_ set the HDMI values are
/// 10 and 11 and DisplayPort is 15.
/// </summary>
internal const uint CWDDEDI_DISPLAY_CONTYPE_HDMI_TYPE_A =  8;
internal const uint CWDDEDI_DISPLAY_CONTYPE_HDMI_TYPE_B =  9;
internal const uint CWDDEDI_DISPLAY_CONTYPE_DISPLAYPORT = 10;

// DeviceConfig escape

// CWDDEDI_DISPLAYGETDEVICECONFIG fields
// TV connector configuration
// timing support

internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_480I =		0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_480P = 		0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_540P = 		0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_720P =		0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080I = 	0x00000010;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080P = 	0x00000020;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_16_9 =		0x00000040;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_720P50 = 	0x00000080;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080I25 = 	0x00000100;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_576I25 =  	0x00000200;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_576P50 =  	0x00000400;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080P24 =  	0x00000800;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080P25 =  	0x00001000;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080P30 =  	0x00002000;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_1080P50 =  	0x00004000;

/// <summary>
/// D1 to D5 reuse bits 0x1 to 0x10, the same bits as 480I to 1080I above. They belong to a separate
/// field.
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_D1 	=	0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_D2 	=	0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_D3 	=	0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_D4 	=	0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_D5  =	0x00000010;

/// <summary>
/// The force bits sit at other positions than the matching cap bits: FORCE720P is 0x1 while
/// DEVCONFIGCAP_720P is 0x8. Converting between the two sets needs a lookup, not a shift.
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE720P   =	0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080I  =	0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P  =	0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE720P50 = 	0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080I25 = 	0x00000010;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE576I25 =  	0x00000020;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE576P50 =   0x00000040;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P24 =  0x00000080;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P25 =  0x00000100;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P30 =  0x00000200;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCE1080P50 =  0x00000400;
/// <summary>
/// 0x7FF covers exactly the eleven force bits, FORCE720P (0x1) through FORCE1080P50 (0x400).
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAP_FORCEMODES_MASK = 	0x000007ff;

// CWDDEDI_DISPLAY_DEVCONFIGCAPEX fields
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_CVDONGLEOVERIDE  		= 	0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_CVMODEUNDERSCAN  		= 	0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_FORCECONNECT_SUPPORTED  	= 	0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_RESTRICT_FORMAT_SELECTION  	= 	0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_SETASPECRATIO   		= 	0x00000010;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_FORCEMODES			=	0x00000020;
internal const uint CWDDEDI_DISPLAY_DEVCONFIGCAPEX_LCDRTCCOEFF			=	0x00000040;


// CWDDEDI_DISPLAY_DEV_DATA
// fields
// In order of preference that the OS should select enabling the connector (ordered from the register bits)
internal const uint CWDDEDI_DISPLAY_DEVDATA_480I =  		0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVDATA_480P =  		0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVDATA_540P =  		0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVDATA_720P =  		0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080I = 		0x00000010;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080P = 		0x00000020;
internal const uint CWDDEDI_DISPLAY_DEVDATA_16_9 =  		0x00000040;
internal const uint CWDDEDI_DISPLAY_DEVDATA_720P50 =  		0x00000080;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080I25 = 		0x00000100;
internal const uint CWDDEDI_DISPLAY_DEVDATA_576I25 =  		0x00000200;
internal const uint CWDDEDI_DISPLAY_DEVDATA_576P50 =  		0x00000400;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080P24 = 		0x00000800;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080P25 = 		0x00001000;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080P30 = 		0x00002000;
internal const uint CWDDEDI_DISPLAY_DEVDATA_1080P50 = 		0x00004000;
// supported underlying scan data
internal const uint DI_DEVMODEFLAG_INTERLACED =                  0x00000001;
/// <summary>
/// This mask keeps only bits 0x1 through 0x400 (480I to 576P50). For example, 0x1808 &amp; 0x7FF is
/// 0x8: 720P is kept and 1080P24 and 1080P25 are dropped.
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVDATA_NA_MASK = 0x000007ff;

// ForceModes
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE720P = 		0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080I =  	0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080P =  	0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE720P50 = 	0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080I25 = 	0x00000010;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE576I25 =  	0x00000020;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE576P50 =  	0x00000040;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080P24 = 	0x00000080;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080P25 = 	0x00000100;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080P30 = 	0x00000200;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE1080P50 = 	0x00000400;
/// <summary>
/// Like FORCEMODES_MASK, this mask is 0x7FF and covers all eleven force bits.
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVDATA_FORCE_MASK = 	0x000007ff;

//Independent Variables
internal const uint CWDDEDI_DISPLAY_DEVDATA_D1 =			0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVDATA_D2 =			0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVDATA_D3 =			0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVDATA_D4 =			0x00000008;
internal const uint CWDDEDI_DISPLAY_DEVDATA_D5 =			0x00000010;
/// <summary>
/// 0x1F is the five D bits OR-ed together, so flags &amp; DEVDATA_JP_MASK keeps only D1 to D5.
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVDATA_JP_MASK=		0x0000001f;

/// <summary>
/// The device-data flags are bits 0x1, 0x2 and 0x4.
/// </summary>
internal const uint CWDDEDI_DISPLAY_DEVDATA_FLAG_UNDERSCAN =	0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FLAG_ASPECRATIO_APICONTROL =	0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVDATA_FLAG_FORCE_CONNECTED =		0x00000004;

/// <summary>
/// The aspect ratio is a two-bit field read with this mask. For example, a setting of 0x6 gives 0x6
/// &amp; 0x3 = 2, which is ASPECTRATIO_4_3_LETBOX.
/// </summary>
internal const uint CWDDEDI_DISPLAY_MISC_SETTING_ASPECTRATIO_MASK=		0x00000003;
internal const uint CWDDEDI_DISPLAY_MISC_SETTING_ASPECTRATIO_API_CNTL_OFF =	0x00000000;
internal const uint CWDDEDI_DISPLAY_MISC_SETTING_ASPECTRATIO_16_9 =		0x00000001;
internal const uint CWDDEDI_DISPLAY_MISC_SETTING_ASPECTRATIO_4_3_LETBOX = 	0x00000002;
internal const uint CWDDEDI_DISPLAY_MISC_SETTING_ASPECTRATIO_4_3 = 		0x00000003;

////////////////////////////////////////////////////////////////
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_SETCVDONGLEOVERRIDE   =		0x00000001;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_RESETCVDONGLEOVERRIDE =		0x00000002;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_SETCVUNDERSCANMODETIMING		= 0x00000003;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_RESETCVUNDERSCANMODETIMING	= 0x00000004;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_SETFORCECONNECTEDDEVICE		= 0x00000005;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_SETASPECRATIO			= 0x00000006;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_FORCEMODES				= 0x00000007;
internal const uint CWDDEDI_DISPLAY_DEVCFGOPT_50HZMODES_STATE		= 0x00000008;


/// <summary>
/// The refresh-rate caps are bits 0x1 and 0x2.
/// </summary>
internal const uint CWDDEDI_DISPLAY_REFRESHRATECAP_ALLOWDISABLEBYUSER = 		0x00000001;
internal const uint CWDDEDI_DISPLAY_REFRESHRATECAP_DISABLEDBYUSER	=		0x00000002;

// refreshrateoption
internal const uint CWDDEDI_DISPLAY_REFRESHRATEOPTION_DISABLEDBYUSER =		0x00000001;

// CWDDEDI_DISPLAYTYPE for  CWDDEDI_DISPLAYINFO
internal const uint DISPLAY_MONITOR = 0;
/// <summary>
/// The display types are values 0 to 4. DISPLAY_MONITOR is 0, so an unset field reads as a monitor.
/// </summary>
internal const uint DISPLAY_TELEVISION = 1;
internal const uint DISPLAY_LCDPANEL = 2;
internal const uint DISPLAY_DIGITALFLATPANEL = 3;
internal const uint DISPLAY_COMPONENTVIDEO =  4;

// CWDDEDI_DISPLAY_OUTPUTTYPE for CWDDEDI_DISPLAYCONFIG
internal const uint CWDDEDI_DISPLAY_OUTPUTTYPE_UNKNOWN = 0;
/// <summary>
/// The output types are values 0 to 4, with UNKNOWN as 0.
/// </summary>
internal const uint CWDDEDI_DISPLAY_OUTPUTTYPE_COMPOSITE = 1;
internal const uint CWDDEDI_DISPLAY_OUTPUTTYPE_SVIDEO = 2;
internal const uint CWDDEDI_DISPLAY_OUTPUTTYPE_ANALOG = 3;
internal const uint CWDDEDI_DISPLAY_OUTPUTTYPE_DIGITAL = 4;

// CWDDEDI_DISPLAYCONFIG_DISPLAYOPTION  fields

internal const uint CWDDEDI_DISP_OPTION_PRESERVEDASPECTRATIOEXPANSION =	0x00000001;
/// <summary>
/// The display options are values, not bits. EXPANSION (3) equals
/// PRESERVEDASPECTRATIOEXPANSION|USE_CENTRE_TIMING bitwise, so compare with ==.
/// </summary>
internal const uint CWDDEDI_DISP_OPTION_USE_CENTRE_TIMING =				0x00000002;
internal const uint CWDDEDI_DISP_OPTION_EXPANSION =       				0x00000003;
internal const uint CWDDEDI_DISP_OPTION_COMPRESSION =     				0x00000004;
/// <summary>
/// PRESERVEDASPECTRATIO has the same value, 1, as PRESERVEDASPECTRATIOEXPANSION, so a switch cannot
/// list both. No option in this set is named 5 or 8.
/// </summary>
internal const uint CWDDEDI_DISP_OPTION_PRESERVEDASPECTRATIO = 			0x00000001;
internal const uint CWDDEDI_DISP_OPTION_USE_GPU_SCALING =				0x00000006;
internal const uint CWDDEDI_DISP_OPTION_USE_UNDERSCAN_SCALING =			0x00000007;
internal const uint CWDDEDI_DISP_OPTION_ITC_ENABLE = 		    				0x00000009;


// Controller CWDDEDI_CONFIG_FLAG
internal const uint CONTROLLER_CONFIG_FLAG_FORCEMODE =		0x00000001;
/// <summary>
/// The controller config flags are bits 0x1 and 0x2.
/// </summary>
internal const uint CONTROLLER_CONFIG_FLAG_USER_INITIATED =	0x00000002;

// CWDDEDI_CM_CONFIG_FLAG
internal const uint CWDDEDI_CM_CONFIG_FLAG_FORCEMODE =		0x00000001;
/// <summary>
/// The CM config flags have the same values as the CONTROLLER_CONFIG_ flags above: FORCEMODE is 0x1
/// and USER_INITIATED is 0x2 in both.
/// </summary>
internal const uint CWDDEDI_CM_CONFIG_FLAG_USER_INITIATED =	0x00000002;

// CWDDEDI_CM_MODIFIER
internal const uint	CWDDEDI_CM_MODIFIER_VIEW_POSITION =	      0x00000001;
/// <summary>
/// The CM modifier bits run 0x1 to 0x10, so all five together make 0x1F.
/// </summary>
internal const uint	CWDDEDI_CM_MODIFIER_VIEW_PANLOCK =	      0x00000002;
internal const uint	CWDDEDI_CM_MODIFIER_REFRESHRATE =	      0x00000004;
internal const uint	CWDDEDI_CM_MODIFIER_VIEW_SIZE =	      	  0x00000008;
internal const uint	CWDDEDI_CM_MODIFIER_DISPLAY_SELECTION =	  0x00000010;


//DAL controller info flags CONTROLLERINFO_FLAG_HWRMX_LIMITATION/CONTROLLERINFO_FLAG_MULTIRMXDISABLED/CONTROLLERINFO_FLAG_HORIZONTALOVERSCAN
internal const uint CONTROLLERINFO_FLAG_HWRMX_LIMITATION =    0x00000001;
/// <summary>
/// The controller-info flags are bits 0x1, 0x2 and 0x4.
/// </summary>
internal const uint CONTROLLERINFO_FLAG_MULTIRMXDISABLED =    0x00000002;
internal const uint CONTROLLERINFO_FLAG_HORIZONTALOVERSCAN=   0x00000004;

//DAL controller gamma flags CWDDEDI_CONTROLLERGAMMA_FLAG_FULSCREEN3D
internal const uint CWDDEDI_CONTROLLERGAMMA_FLAG_FULSCREEN3D = 0x00000001;

//CONTROLLERVIEW fields
internal const uint CONTROLLERVIEW_FLAG_LARGEDESKTOP    = 0x00000001;

//CWDDEDI_TMDSTRANSMIT_FLAXS fields
internal const uint CWDDEDI_TMDSTRANSMIT_FLAG_STEREOMODE = 0x00000001;
/// <summary>
/// The transmit flags STEREOMODE and KEEP2NDCRTC are bits 0x1 and 0x2. The MODE_ and STEREOSYNC_
/// names that follow are values.
/// </summary>
internal const uint CWDDEDI_TMDSTRANSMIT_FLAG_KEEP2NDCRTC=  0x00000002;
internal const uint CWDDEDI_TMDSTRANSMIT_MODE_RGB888  = 0x00000001;
internal const uint CWDDEDI_TMDSTRANSMIT_MODE_ARGB8888= 0x00000002;
/// <summary>
/// The stereo-sync choices are values 0 to 3. TMDSCTL3 (3) equals TMDSCTL1|TMDSCTL2 bitwise, so
/// compare with ==. NOBITS (0) cannot be seen through a mask.
/// </summary>
internal const uint CWDDEDI_TMDSTRANSMIT_STEREOSYNC_NOBITS=   0x00000000;//--5/25/05--
internal const uint CWDDEDI_TMDSTRANSMIT_STEREOSYNC_TMDSCTL1= 0x00000001;//--5/25/05--
internal const uint CWDDEDI_TMDSTRANSMIT_STEREOSYNC_TMDSCTL2= 0x00000002;
internal const uint CWDDEDI_TMDSTRANSMIT_STEREOSYNC_TMDSCTL3= 0x00000003;

//DAL driver mode info
internal const uint DI_DRIVERMODE_ROTATION_0            = 0x00000001;
/// <summary>
/// Each quarter turn doubles the bit: bit = 1 &lt;&lt; (degrees / 90). For example, 180 degrees
/// gives 1 &lt;&lt; 2 = 0x4.
/// </summary>
internal const uint DI_DRIVERMODE_ROTATION_90           = 0x00000002;
internal const uint DI_DRIVERMODE_ROTATION_180          = 0x00000004;
internal const uint DI_DRIVERMODE_ROTATION_270          = 0x00000008;
/// <summary>
/// LARGEDESKTOP has the same value, 0x1, as ROTATION_0, so it is read from its own flags field.
/// </summary>
internal const uint DI_DRIVERMODE_FLAG_LARGEDESKTOP     = 0x00000001;

//POSSIBLEMODE flags for DI_CancidateCRTCMapping
internal const uint POSSIBLEMODE_FLAGS_REPORTLARGEDESKTOPHORZ   = 0x00000001;
/// <summary>
/// The possible-mode flags are four bits, 0x1 to 0x8, so the full set is 0xF.
/// </summary>
internal const uint POSSIBLEMODE_FLAGS_REPORTLARGEDESKTOPVERT   = 0x00000002;
internal const uint POSSIBLEMODE_FLAGS_REPORTALLMODES           = 0x00000004;
internal const uint POSSIBLEMODE_FLAGS_REPORTMODESUPPORTEDBYATLEASTONEDEVICE  = 0x00000008;
//Copy Protection
//CWDDEDI_DISPLAYCopyProtectionInfo Fields 
internal const uint CSS_NOTPROTECTED = 0x00000001;
/// <summary>
/// NOTPROTECTED is 1 and PROTECTED is 2. Neither is 0, so a zero field matches neither name.
/// </summary>
internal const uint CSS_PROTECTED    = 0x00000002;
internal const uint CWDDEDI_ADAPTERINFOFLAG_DONOTDODETECTION = 1;
/// <summary>
/// The interlaced XDTV mode flag is bit 0x1, the same value DI_DEVMODEFLAG_INTERLACED uses.
/// </summary>
internal const uint CWDDEDI_DISPLAY_XDTVMODE_FLAGS_INTERLACED = 0x00000001;
internal const uint CWDDEDI_DISPLAY_XDTVMODE_STANDARD_CEA861B = 0x00000001;
internal const uint CWDDEDI_DISPLAY_XDTVMODE_STANDARD_CEA770_3 = 0x00000002;
/// <summary>
/// The type-info bits run 0x1 to 0x8. The output-descriptor flags name the same dongle states with
/// different values: there, DONGLE_CONNECTED is 0x2 and MVPU_CAPABLE is 0x40.
/// </summary>
internal const uint CWDDEDI_DISPLAY_TYPEINFO_MVPU_DONGLE_CONNECTED = 0x00000001;
internal const uint CWDDEDI_DISPLAY_TYPEINFO_MVPU_DONGLE_MASTER = 0x00000002;
internal const uint CWDDEDI_DISPLAY_TYPEINFO_MVPU_DONGLE_DAC_CONNECTED = 0x00000004;
internal const uint CWDDEDI_DISPLAY_TYPEINFO_MVPU_CAPABLE	= 0x00000008;
/// <summary>
/// The adjustment flags REQUIRESETMODE and REQUIRECONFIRMATION are bits 0x1 and 0x2.
/// </summary>
internal const uint CWDDEDI_DISPLAY_ADJFLAG_REQUIRESETMODE = 0x00000001;
internal const uint CWDDEDI_DISPLAY_ADJFLAG_REQUIRECONFIRMATION = 0x00000002;
internal const uint MAX_DI_AUDIO_CONFIG = 4;
/// <summary>
/// The DOCT_ connector values agree with the CONTYPE_ set from 0 to 5 and differ after that. Here 8
/// is PROPRIETARY, while in CONTYPE_ it is HDMI_TYPE_A.
/// </summary>
internal const uint CWDDEDI_DOCT_UNKNOWN = 0; // non-supported connector displays
internal const uint CWDDEDI_DOCT_VGA = 1;
internal const uint CWDDEDI_DOCT_DVI_D = 2;
internal const uint CWDDEDI_DOCT_DVI_I = 3;
internal const uint CWDDEDI_DOCT_ATICVDONGLE_NA = 4;
internal const uint CWDDEDI_DOCT_ATICVDONGLE_JP = 5;
internal const uint CWDDEDI_DOCT_ATICVDONGLE_NONI2C_JPN = 6;
internal const uint CWDDEDI_DOCT_ATICVDONGLE_NONI2C_NTSC = 7;
/// <summary>
/// ATICVDONGLE_NONI2C has the same value, 7, as ATICVDONGLE_NONI2C_NTSC. No DOCT_ name takes 9.
/// </summary>
internal const uint CWDDEDI_DOCT_ATICVDONGLE_NONI2C = 7;
internal const uint CWDDEDI_DOCT_PROPRIETARY = 8;
internal const uint CWDDEDI_DOCT_HDMI = 10;
internal const uint CWDDEDI_DOCT_HDMI2 = 11;
internal const uint CWDDEDI_DOCT_SVIDEO = 12; // supported TV /CV connector types connector displays
internal const uint CWDDEDI_DOCT_COMPOSITE = 13;
internal const uint CWDDEDI_DOCT_RCA_3COMPONENT = 14;
internal const uint CWDDEDI_DOCT_DISPLAYPORT = 15;
/// <summary>
/// The XDTV mode count bound is 10.
/// </summary>
internal const uint MAX_NUM_XDTV_MODE = 10;
//---------------------------------------------------------------

		internal static System.Diagnostics.TraceSource traceSource = PRIRETIA.DEM.Diagnostic.TraceEventFactory.CreateTraceSource ( "DEM.Graphics", "DRANEZO" );
		
//---------------------------Display ESCAPE-------------------------------		
 
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref SAVEDATA OutputData);
		/// <summary>
		/// No EntryPoint is given, so the export name comes from the method name and every overload
		/// calls the one gdi32 ExtEscape. The int it returns is positive on success, zero when the
		/// escape isn't implemented, and negative on error. This overload reads an OUTPUTULONG.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref OUTPUTULONG OutputData);
		/// <summary>
		/// A ref argument must match the parameter type exactly, so the type of the caller's output
		/// variable alone selects this ADAPTERCAPS overload. C# also requires that variable to be
		/// assigned before the call.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref ADAPTERCAPS OutputData);
		/// <summary>
		/// This overload has the same input shape as its neighbours, and its output is a CRTCOWNED.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CRTCOWNED OutputData);
		/// <summary>
		/// This is the first overload here whose input is not a plain CWDDECMD. A ref IntPtr output
		/// is a single pointer-sized slot, 4 bytes in a 32-bit process and 8 in a 64-bit one, so
		/// outputSize must not exceed IntPtr.Size.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_ADAPTERCONFIG InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload shares its input type with the previous one and differs only in its
		/// output, an ADAPTERCONFIG. The two are chosen purely by the output variable's type.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_ADAPTERCONFIG InputData, int outputSize, ref ADAPTERCONFIG OutputData);
		/// <summary>
		/// This overload reads an ADAPTERINFO back through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref ADAPTERINFO OutputData);

		/// <summary>
		/// The adjust caps come back in DI_ADAPTERADJUSTCAPS. outputSize tells the driver how many
		/// bytes it may write, so it should match that type's marshaled size.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERADJUSTCAPS OutputData);
		/// <summary>
		/// In this overload both the input and the output are dedicated adjust-info types.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERADJUSTINFO InputData, int outputSize, ref DI_ADAPTERADJUSTINFO OutputData);
		/// <summary>
		/// The adjust-data input can yield a signed OUTPUTLONG here, or a pointer-sized slot
		/// through the next overload.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERADJUSTDATA InputData, int outputSize, ref OUTPUTLONG OutputData);
		/// <summary>
		/// This overload has the same input as the previous one, with an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERADJUSTDATA InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// The overlay info comes back in a DIOVERLAYINFO.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DIOVERLAYINFO OutputData);
		/// <summary>
		/// The driver-config input goes with a pointer-sized output here. The next overload reads a
		/// DI_ADAPTERDRIVERCONFIG through a plain command instead.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERDRIVERCONFIG InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This is the read side of driver config, with CWDDECMD as the input and
		/// DI_ADAPTERDRIVERCONFIG as the output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERDRIVERCONFIG OutputData);
		/// <summary>
		/// This overload returns a DRIVERINFO.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DRIVERINFO OutputData);
		/// <summary>
		/// Here the input and output types for possible CRTC mappings share a stem, one prefixed
		/// CWDDECMD_ and one not.
		/// </summary>
		[DllImport ("gdi32.dll")]
				private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLECRTCMAPPING InputData, int outputSize, ref DI_POSSIBLECRTCMAPPING OutputData);
		/// <summary>
		/// This overload follows the same pattern for possible display mappings.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS InputData, int outputSize, ref DI_POSSIBLEDISPLAYMAPPINGS OutputData);
		/// <summary>
		/// This overload reads a single OUTPUTULONG for a possible-mode request. The next one uses
		/// the same input with a DI_POSSIBLEMODES_TMP output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO InputData, int outputSize, ref OUTPUTULONG OutputData);
		/// <summary>
		/// This overload has the same input as the previous one, with only the output type changed.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO InputData, int outputSize, ref DI_POSSIBLEMODES_TMP OutputData);
		/// <summary>
		/// These INFO2 overloads mirror the pair above with the second input type. This one has an
		/// OUTPUTULONG output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 InputData, int outputSize, ref OUTPUTULONG OutputData);
		/// <summary>
		/// This overload is the INFO2 input paired with a DI_POSSIBLEMODES_TMP output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 InputData, int outputSize, ref DI_POSSIBLEMODES_TMP OutputData);

		/// <summary>
		/// This overload pairs the power-feature input with a DI_POWERFEATURE output. The next one
		/// pairs it with an IntPtr.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERFEATURE InputData, int outputSize, ref DI_POWERFEATURE OutputData);
		/// <summary>
		/// This overload has the same input as the previous one, with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERFEATURE InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads a POWERSETTING back through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref  POWERSETTING OutputData);
		/// <summary>
		/// The power-state options input goes with an IntPtr output here. The next overload reads
		/// DI_POWERSTATEOPTIONS back.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERSTATEOPTIONS InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This is the read side for power-state options.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_POWERSTATEOPTIONS OutputData);
		/// <summary>
		/// This overload returns ADAPTERPOWERCAPS, whose flags are decoded with the
		/// ADAPTERPOWERCAPS_FLAGS_ bits above.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref ADAPTERPOWERCAPS OutputData);
		/// <summary>
		/// This overload returns DI_EVENTSPOWERMODECAPS, which the EVENTPOWERMODECAPS_ bits above
		/// decode.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_EVENTSPOWERMODECAPS OutputData);
		/// <summary>
		/// The _GET input goes with a DI_EVENTSPOWERMODEINFOEVERYTHING output. The _SET input in
		/// the next overload has only a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_EVENTSPOWERMODEINFO_GET InputData, int outputSize, ref DI_EVENTSPOWERMODEINFOEVERYTHING OutputData);
		/// <summary>
		/// This overload sends the _SET input with an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_EVENTSPOWERMODEINFO_SET InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads DI_ADAPTERCLOCK_INFO through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERCLOCK_INFO OutputData);
		/// <summary>
		/// This overload sends the clock-config input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERCLOCK_CONFIG InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// The refresh-rate caps come back in DISPLAYREFRESHRATECAPS.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYREFRESHRATECAPS OutputData);
		/// <summary>
		/// This overload sends the refresh-rate input type with an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYREFRESHRATE InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads a DISPLAYREFRESHRATE through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYREFRESHRATE OutputData);
		/// <summary>
		/// This overload reads CONTROLLERGAMMA16 back. The next one sends a
		/// CWDDECMD_CONTROLLERGAMMA16 with only an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERGAMMA16 OutputData);
		/// <summary>
		/// This overload sends the gamma16 input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERGAMMA16 InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload sends the controller-config input with an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERCONFIG InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads CONTROLLERCONFIG through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERCONFIG OutputData);
		/// <summary>
		/// The DOUBLE form of controller config is a separate input type with its own overload, and
		/// it also has an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERCONFIGDOUBLE InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// The filter-config input returns CONTROLLERBESTVIEW. Its DOUBLE counterpart in the next
		/// overload returns CONTROLLERBESTVIEWDOUBLE.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYFILTERCONFIG InputData, int outputSize, ref CONTROLLERBESTVIEW OutputData);
		/// <summary>
		/// This overload pairs the DOUBLE input with the DOUBLE output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYFILTERCONFIGDOUBLE InputData, int outputSize, ref CONTROLLERBESTVIEWDOUBLE OutputData);
		/// <summary>
		/// This overload pairs the enum-index filter input with a CONTROLLERVIEW output.
		/// </summary>
		[DllImport ("gdi32.dll")]
              private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG InputData, int outputSize, ref CONTROLLERVIEW OutputData);
		/// <summary>
		/// The overlay input has three overloads, which differ only by output:
		/// CONTROLLEROVERLAYINFO here, then OUTPUTLONG, then IntPtr.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLEROVERLAYINPUT InputData, int outputSize, ref CONTROLLEROVERLAYINFO OutputData);
		/// <summary>
		/// This overload has the overlay input with a signed OUTPUTLONG output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLEROVERLAYINPUT InputData, int outputSize, ref OUTPUTLONG OutputData);
		/// <summary>
		/// This overload has the overlay input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLEROVERLAYINPUT InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload returns DISPLAYCAPS, which the CWDDEDI_DISPLAY_CAPS_ bits decode.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYCAPS OutputData);
		/// <summary>
		/// DDC info comes in two output shapes, DISPLAYDDCINFO here and DISPLAYDDCINFOEX next, both
		/// through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYDDCINFO OutputData);
		/// <summary>
		/// This overload reads the extended DDC info, whose flags match the DISPLAYDDCINFOEX_FLAG_
		/// bits above.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYDDCINFOEX OutputData);
		/// <summary>
		/// This overload returns DISPLAYINFO.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYINFO OutputData);
		/// <summary>
		/// This overload reads DISPLAYCONFIG through a plain command. The next one sends a
		/// CWDDECMD_DISPLAYCONFIG with only an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYCONFIG OutputData);
		/// <summary>
		/// This overload sends the display-config input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYCONFIG InputData, int outputSize, ref IntPtr  OutputData);
		/// <summary>
		/// This overload returns DISPLAYDEVICEINFO.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYDEVICEINFO OutputData);
		/// <summary>
		/// The limits input goes with an IntPtr output here. The next overload reads DISPLAYLIMITS
		/// back.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYLIMITS InputData, int outputSize, ref IntPtr  OutputData);
		/// <summary>
		/// This is the read side for display limits.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYLIMITS OutputData);
		/// <summary>
		/// This overload returns CONTROLLERINFO, decoded with the CONTROLLERINFO_FLAG_ bits.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERINFO OutputData);
		/// <summary>
		/// The enum-refresh input returns a single OUTPUTULONG.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERENUMREFRESH InputData, int outputSize, ref OUTPUTULONG OutputData);
		/// <summary>
		/// This overload sends the set-device-config input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYSETDEVICECONFIG InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads DISPLAYGETDEVICECONFIG, whose cap and data words use the
		/// DEVCONFIGCAP_ and DEVDATA_ bits above.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYGETDEVICECONFIG OutputData);
		/// <summary>
		/// The display-option input returns a DI_DISPLAYOPTION here, and the next overload returns
		/// only an IntPtr.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_DISPLAYOPTION InputData, int outputSize, ref DI_DISPLAYOPTION OutputData);
		/// <summary>
		/// This overload has the same input as the previous one, with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_DISPLAYOPTION InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload returns CONTROLLERTIMINGDATA, whose flags are the
		/// CONTROLLERTIMINGDATA_FLAGS_ bits.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERTIMINGDATA OutputData);
		/// <summary>
		/// The _1 customized-mode input can read a DISPLAYCUSTOMIZEDMODE or, in the next overload,
		/// an IntPtr.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 InputData, int outputSize, ref DISPLAYCUSTOMIZEDMODE OutputData);
		/// <summary>
		/// This overload has the _1 input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// The plain customized-mode input is a different type from the _1 form and has only an
		/// IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYCUSTOMIZEDMODE InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads DI_DISPLAYSUPPORTEDXDTVMODES_TMP through a plain command.
		/// </summary>
		[DllImport("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_DISPLAYSUPPORTEDXDTVMODES_TMP OutputData);
		/// <summary>
		/// This overload returns DI_DISPLAYOUTPUTDESCRIPTOR, which the OUTPUT_DESCRIPTOR_FLAG_ bits
		/// decode.
		/// </summary>
		[DllImport("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_DISPLAYOUTPUTDESCRIPTOR OutputData);
		/// <summary>
		/// This overload reads a CONTROLLERMODE back.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERMODE OutputData);
		/// <summary>
		/// This is the only overload whose output type carries the CWDDECMD_ prefix, a set-mode
		/// output struct paired with its set-mode input.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERSETMODEINPUT InputData, int outputSize, ref CWDDECMD_CONTROLLERSETMODEOUTPUT OutputData);
		/// <summary>
		/// The adjustment-info input has three outputs across these overloads: DI_ADJUSTMENTINFOEX
		/// here, then OUTPUTLONG, then IntPtr.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYADJUSTMENTINFOINPUT InputData, int outputSize, ref DI_ADJUSTMENTINFOEX OutputData);
		/// <summary>
		/// This overload has the same input as the previous one, with a signed OUTPUTLONG output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYADJUSTMENTINFOINPUT InputData, int outputSize, ref OUTPUTLONG OutputData);
		/// <summary>
		/// This overload has the same input as the previous one, with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYADJUSTMENTINFOINPUT InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// The underscan reads return UNDERSCANINFO here and UNDERSCANDESC in the next overload.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref UNDERSCANINFO OutputData);
		/// <summary>
		/// This overload reads an UNDERSCANDESC through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref UNDERSCANDESC OutputData);
		/// <summary>
		/// This overload sends a CWDDECMD_UNDERSCANDESC with an IntPtr output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_UNDERSCANDESC InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload reads DI_POWERXPRESS_GETCONFIG through a plain command.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_POWERXPRESS_GETCONFIG OutputData);
		/// <summary>
		/// This overload sends the PowerXpress set-config input with a pointer-sized output.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERXPRESS_SETCONFIG InputData, int outputSize, ref IntPtr OutputData);
		/// <summary>
		/// This overload sends the CWDDECMD_DI_SUPPORTED input with an IntPtr output, the last
		/// overload in the class.
		/// </summary>
		[DllImport ("gdi32.dll")]
		private extern static int ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_SUPPORTED InputData, int outputSize, ref IntPtr OutputData);
	
	}	
}
