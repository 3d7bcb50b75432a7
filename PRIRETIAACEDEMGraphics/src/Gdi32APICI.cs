namespace PRIRETIA.ACE.DEM.Graphics
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interop surface for driver escapes sent through GDI ExtEscape. Each private ExtEscape
    /// overload binds one fixed pair of input and output struct layouts. The inputSize and
    /// outputSize that callers pass must match the marshalled size of those structs, because the
    /// driver sees only raw bytes.
    /// </summary>
    internal abstract partial class Gdi32APICI
    {
        /// <summary>
        /// Also used as the inline size of device and adapter path strings, so changing it changes
        /// the struct layouts.
        /// </summary>
        internal const uint MAX_REGISTRY_PATH = 256;
        // Definition of out parameter to CIU drivers
        internal const uint Control_Config_CWDDE32 = 0x7306;
        /// <summary>
        /// Escape codes all share the 0x4000xx range. Each one is paired with the ExtEscape
        /// overload whose comment names it, and using a different layout with a code makes the
        /// driver read the wrong bytes.
        /// </summary>
        internal const uint CWDDECI_SUPPORTED = 0x400001;
        internal const uint CWDDECI_GETVERSION = 0x400002;
        internal const uint CWDDECI_GETASICID = 0x400103;
        internal const uint CWDDECI_GETASICACCESSRANGES = 0x400104;
        internal const uint CWDDECI_CHIPSETIDENTIFICATION = 0x400105;
        internal const uint CWDDECI_DYNAMICSETTINGSUPDATE = 0x40010C;
        internal const uint CWDDECI_QSREGISTRYVALUE = 0x40010D;
        internal const uint CWDDECI_GETROTATION = 0x40010E;
        internal const uint CWDDECI_SETROTATION = 0x40010F;
        internal const uint CWDDECI_VALIDATEROTATION = 0x400110;
        internal const uint CWDDECI_REGISTEREVENT = 0x400115;
        internal const uint CWDDECI_TRIGGER_REGISTERED_EVENT = 0x40012F;
        internal const uint CWDDECI_UNREGISTEREVENT = 0x400130;
        //These following three are obsolete. These were added based on older Microsoft 95/98 documentation
        internal const uint CWDDECI_SETMAXXMODE = 0x400112;      //Obsolete 
        internal const uint CWDDECI_GETMOUSEORIENTATION = 0x400113;  //Obsolete 
        internal const uint CWDDECI_SETMOUSEORIENTATION = 0x400114;  //Obsolete 
        internal const uint CWDDECI_SETREGISTRYVALUE = 0x400116;
        internal const uint CWDDECI_GETOVLTHEATERMODE = 0x40011C;
        internal const uint CWDDECI_SETOVLTHEATERMODE = 0x40011D;
        internal const uint CWDDECI_GETDRIVERCAPS = 0x400120;
        internal const uint CWDDECI_GETUSERSELECTIONS = 0x400124;
        internal const uint CWDDECI_SETUSERSELECTIONS = 0x400125;
        internal const uint CWDDECI_GETACEASPECTS = 0x40012E;
        internal const uint CWDDECI_GETWSINFO = 0x400600;    // Leaving in CI format because API is IGDGDI related                
        internal const uint CWDDECI_GETDRIVERDUMP = 0x400601;
        internal const uint CWDDECI_RESTOREACEDEFAULTS = 0x40012B;
        internal const uint CWDDECI_MULTIVPU = 0x400134;
        internal const uint CWDDECI_MULTIVPUCAPS = 0x400135;
        internal const uint CWDDECI_GETASICID_EXT = 0x400146;
        internal const uint CWDDECI_MULTIVPU2 = 0x400148;
        internal const uint CWDDECI_MULTIVPUCAPS2 = 0x400149;
        internal const uint CWDDECI_SETVLDMODE = 0x400138;
        internal const uint CWDDECI_GETVLDMODE = 0x400139;
        /// <summary>
        /// Driver status codes 0 to 7 reported by the escapes. They are separate from the GDI
        /// ExtEscape return value.
        /// </summary>
        internal const uint CWDDECI_OK = 0x0;
        internal const uint CWDDECI_ERROR = 0x1;
        internal const uint CWDDECI_NOTSUPPORTED = 0x2;
        internal const uint CWDDECI_ERR_BADINPUTSIZE = 0x3;
        internal const uint CWDDECI_ERR_BADOUTPUTSIZE = 0x4;
        internal const uint CWDDECI_ERR_BADINPUT = 0x5;
        internal const uint CWDDECI_ERR_BADOUTPUT = 0x6;
        internal const uint CWDDECI_NOTFOUND = 0x7;
        internal const uint CIASICIDFLAG_VRAMTYPE = 0x00000001;
        internal const uint CIASICIDFLAG_VRAMBITWIDTH = 0x00000002;
        internal const uint CIASICIDFLAG_XCLOCK = 0x00000004;
        internal const uint CIASICIDFLAG_MCLOCK = 0x00000008;
        internal const uint CIASICIDFLAG_SUBSYSTEMID = 0x00000010;
        internal const uint CIASICIDFLAG_VRAMINVISIBLE = 0x00000020;
        internal const uint CIASICIDFLAG_GFX_ENGINE_ID = 0x00000040;
        internal const uint CIASICIDFLAG_XCLOCKMHZ = 0x00000080;
        internal const uint CIASICIDFLAG_MCLOCKMHZ = 0x00000100;
        internal const uint CIASICIDFLAG_HEADLESS = 0x00000200;
        internal const uint CIASICIDFLAG_CPPM4UCODEFEATUREVERSION = 0x00000400;
        internal const uint CIASICIDFLAG_MAXDPMCLKINFO_SUPPORT = 0x80000000;		// Include CP_Max_DPM_ClkInfo support in CWDDECI_GETASICID
        internal const uint CIASICIDEXTFLAG_AVAILQUADSHADERPIPES = 0x00000001;		// Is ul AvailQuadShaderPipes valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_MAXQUADSHADERPIPES = 0x00000002;		// Is ul MaxQuadShaderPipes valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_PARAMCACHEPERQUADPIPES = 0x00000004;		// Is ul ParamCacheEntriesPerQuadPipe valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_NUMHWGFXCONTEXTS = 0x00000008;		// Is ul NumHwGfxContexts valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_MAXRBNUMBER = 0x00000010;		// Is ul MaxRbNumber valid in CIASICID_EXT? 
        internal const uint CIASICIDEXTFLAG_ACTIVERBNUMBER = 0x00000020;		// Is ul ActiveRbNumber valid in CIASICID_EXT? 
        internal const uint CIASICIDEXTFLAG_ENABLEDRBMASK = 0x00000040;		// Is ul EnabledRbMask valid in CIASICID_EXT? 
        internal const uint CIASICIDEXTFLAG_BOOTUPUMACLOCK = 0x00000080;		// Is ul BootUpUMAClock valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_BOOTUPSIDEPORTCLOCK = 0x00000100;		// Is ul BootUpSidePortClock valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_UMACHANNELNUMBER = 0x00000200;		// Is ul UMAChannelNumber valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_HTLINKFREQ = 0x00000400;		// Is ul HTLinkFreq valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_MAXHTLINKWIDTH = 0x00000800;		// Is ul MaxHTLinkWidth valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_LOCALVISIBLEHEAPSIZE_64 = 0x00001000;		// Is llLocalVisibleHeapSize valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_LOCALINVISIBLEHEAPSIZE_64 = 0x00002000;		// Is llLocalInvisibleHeapSize valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_INSTALLEDFBSIDEPORTSIZE = 0x00020000;		// Is installed FB size valid in CIASICID_EXT?
        internal const uint CIASICIDEXTFLAG_HYPERMEMORYSIZEMB = 0x00400000;		// Is hypermemory size valid in CIASICID_EXT?
        internal const uint CIASICIDVRAMTYPE_DRAM = 0x00000001;
        internal const uint CIASICIDVRAMTYPE_EDO = 0x00000002;
        internal const uint CIASICIDVRAMTYPE_SDRAM = 0x00000010;
        internal const uint CIASICIDVRAMTYPE_SGRAM = 0x00000020;
        internal const uint CIASICIDVRAMTYPE_DDRSGRAM = 0x00000100;
        /// <summary>
        /// Has the same value as DDRSGRAM, so a VRAM type test cannot tell the two apart.
        /// </summary>
        internal const uint CIASICIDVRAMTYPE_DDRSDRAM = 0x00000100;
        internal const uint CINBCAPS_AGPREAD = 0x00000001;
        internal const uint CINBCAPS_AGPWRITE = 0x00000002;
        internal const uint CINBCAPS_AGPFASTWRITE = 0x00000004;
        internal const uint CINBCAPS_PCIBUSMASTERREAD = 0x00000008;
        internal const uint CINBCAPS_PCIBUSMASTERWRITE = 0x00000010;
        internal const uint CINBCAPS_CAN_SUPPORT_AGP_FASTWRITE = 0x00001000;
        internal const uint CINBCAPS_AGP30 = 0x00000020;
        internal const uint CINBCAPS_PCI_EXPRESS = 0x00000040;
        internal const uint CINBCAPS_GART_USWC_READ = 0x00000080;
        internal const uint CINBCAPS_GART_USWC_WRITE = 0x00000100;
        internal const uint CINBCAPS_GART_CACHEABLE_READ = 0x00000200;
        internal const uint CINBCAPS_GART_CACHEABLE_WRITE = 0x00000400;
        internal const uint CINBCAPS_AGP_DEVICE = 0x00000800;
        /// <summary>
        /// Has the same bit as CINBCAPS_PCI_EXPRESS (0x40).
        /// </summary>
        internal const uint CINBCAPS_PCI_EXPRESS_DEVICE = 0x00000040;
        internal const uint CIUPDATE_MAXXMODEENABLE = 0x00000001;    //Obsolete 
        internal const uint CIUPDATE_MAXXMODEDISABLE = 0x00000002;   //Obsolete 
        internal const uint CIUPDATE_MAXXMODEENABLESFR = 0x00000004; //Obsolete 
        internal const uint CIUPDATE_ROTATION = 0x00000008; // Obsolete
        internal const uint CIUPDATESON_IMMEDIATELY = 0x00000001;
        internal const uint CIUPDATESON_REBOOT = 0x00000002;
        internal const uint CIUPDATESON_MODECHANGE = 0x00000004;
        /// <summary>
        /// Rotation values are quarter turns from 0 to 3, not degrees.
        /// </summary>
        internal const uint CIROTATION_ANGLE0 = 0x0; //the display is at angle 0
        internal const uint CIROTATION_ANGLE90 = 0x00000001; //the display is rotated 90 deg to the right
        internal const uint CIROTATION_ANGLE180 = 0x00000002; //the display is rotated 180 deg
        internal const uint CIROTATION_ANGLE270 = 0x00000003; //the display is rotated 90 deg to the left
        internal const uint CIROTATIONERR_OK = 0x00000000; // OK
        internal const uint CIROTATIONERR_BANDWIDTHLIMITATION = 0x00000001; // bandwidth limitation
        internal const uint CIROTATIONERR_RESOLUTIONNOTSUPPORTED = 0x00000002; // resolution not supported
        internal const uint CIROTATIONERR_COLOURDEPTHNOTSUPPORTED = 0x00000003; // colour depth not supported
        internal const uint CIROTATIONERR_OPENGLACTIVE = 0x00000004; // OpenGL active
        internal const uint CIROTATIONERR_OVERLAYACTIVE = 0x00000005; // overlay is activated
        internal const uint CIROTATIONERR_NOTSUPPORTED = 0x00000006;
        internal const uint CIROTATIONERR_BIGDESKTOP = 0x00000007;
        internal const uint CIROTATIONERR_EXCLUSIVEMODE = 0x00000008;
        internal const uint CIROTATIONERR_GDIROTATIONENABLED = 0x00000009;
        internal const uint CIMOUSEORIENTATION_TRACK_DISABLE = 0x00000000;      //Obsolete 
        internal const uint CIMOUSEORIENTATION_TRACK_ENABLE = 0x00000001;       //Obsolete 
        internal const uint CIMAXXMODE_NONE = 0x00000000;                       //Obsolete 
        internal const uint CIMAXXMODE_AFR = 0x00000001;                        //Obsolete 
        internal const uint CIMAXXMODE_SFR = 0x00000002;                        //Obsolete 
        internal const uint CIREG_SZ = 0x00000001;
        internal const uint CIREG_BINARY = 0x00000003;
        internal const uint CIREG_DWORD = 0x00000004;
        internal const uint CIOVLTHEATERMODE_ENABLE = 0x00000001;
        internal const uint CIOVLTHEATERMODE_ENABLE_EXTDESKTOP = 0x00000002;
        internal const uint CIOVLTHEATERMODE_ENABLE_TCM = 0x00000004;
        internal const uint CIOVLTHEATERMODE_SOURCE = 0x00000001;
        internal const uint CIOVLTHEATERMODE_FILL = 0x00000002;
        internal const uint CIOVLTHEATERMODE_STANDARD = 0x00000010;
        internal const uint CIOVLTHEATERMODE_WIDESCREEN = 0x00000020;
        internal const uint CIDRIVERCAPS_CAPS1 = 0x00000001;
        internal const uint CIDRIVERCAPS_CAPS1_BIGDESKTOP = 0x00000001;
        internal const uint CIDRIVERCAPS_CAPS1_STEREO = 0x00000002;
        /// <summary>
        /// An alias of CIDRIVERCAPS_CAPS1_STEREO with the same bit.
        /// </summary>
        internal const uint CIDRIVERCAPS_CAPS1_ACTIVE_STEREO = 0x00000002; // (WK) alias
        internal const uint CIDRIVERCAPS_CAPS1_STEREO_HAS_CONNECTOR = 0x00000004;
        internal const uint CIDRIVERCAPS_CAPS1_STEREO_BLUE_LINE = 0x00000008;
        internal const uint CIDRIVERCAPS_CAPS1_SEFMODE = 0x00000010;
        internal const uint CIDRIVERCAPS_CAPS1_10BIT_PIXEL_FORMAT = 0x00000020;
        internal const uint CIDRIVERCAPS_CAPS1_PASSIVE_STEREO = 0x00000040;
        internal const uint CIDRIVERCAPS_CAPS1_STEREO_RIGHT_IMAGE_INVERT_HORIZ = 0x00000080;
        internal const uint CIDRIVERCAPS_CAPS1_STEREO_RIGHT_IMAGE_INVERT_VERT = 0x00000100;
        /// <summary>
        /// Shares bit 0x40 with CIDRIVERCAPS_CAPS1_PASSIVE_STEREO.
        /// </summary>
        internal const uint CIDRIVERCAPS_CAPS1_CLOCK_SWITCHING = 0x00000040;
        internal const uint CIDRIVERDUMP_RETCODE = 0x00000001;
        internal const uint CIDRIVERDUMP_MINIDUMP = 0x00000002;
        /// <summary>
        /// Has the same value as CIDRIVERDUMP_RETCODE. Tell them apart by the field they are tested
        /// against.
        /// </summary>
        internal const uint CIDRIVERDUMP_REBOOT = 0x00000001;
        internal const uint CWDDE_OK = 0x0;
        internal const uint CWDDECI_HIDEMODESET = 0x40012A;
        internal const uint CIHIDEMODESET_HIDE = 0x00000001;
        internal const uint CIHIDEMODESET_SHOW = 0x00000002;
        /// <summary>
        /// Has the decimal value 100, unlike the hex-valued codes around it.
        /// </summary>
        internal const uint CWDDE_DC_NULL = 100;
        internal const uint CWDDECI_QUERYVIDEOBIOSINFO = 0x400132;
        internal const uint CWDDECI_CHECK_2DEVICES_IN_1ADAPTER = 0x400133;
        internal const uint CIVIDEOBIOSINFOTYPE_LEGACY_BIOS = 0x00000001;
        internal const uint CIVIDEOBIOSINFOTYPE_ATOM_BIOS = 0x00000002;
        internal const uint CIVIDEOBIOSINFOFLAG_TYPE = 0x00000001;
        internal const uint CIVIDEOBIOSINFOFLAG_VERSION = 0x00000002;
        internal const uint CIVIDEOBIOSINFOFLAG_PARTNUMBER = 0x00000004;
        internal const uint CIVIDEOBIOSINFOFLAG_DATE = 0x00000008;
        internal const uint CIVIDEOBIOSINFOFLAG_VRAMTYPESTRING = 0x00000010;
        internal const uint CI2DEVICESIN1ADAPTER_DEVICE_1_PATH = 0x00000001;
        internal const uint CI2DEVICESIN1ADAPTER_DEVICE_2_PATH = 0x00000002;
        internal const uint CI2DEVICESIN1ADAPTER_ONE_ADAPTER = 0x00000000;         // Devices are in one adapter 
        internal const uint CI2DEVICESIN1ADAPTER_TWO_ADAPTER = 0x00000001;         // Devices are in two adapters 
        internal const uint CI2DEVICESIN1ADAPTER_DEVICE_ONE_NOT_FOUND = 0x00000002;// Device one is not found on the system
        internal const uint CI2DEVICESIN1ADAPTER_DEVICE_TWO_NOT_FOUND = 0x00000003;// Device two is not found on the system
        internal const uint I2DEVICESIN1ADAPTER_BOTH_DEVICES_NOT_FOUND = 0x00000004; // Device one and two are not found on the system
        internal const uint CIREG_CURRENT_DEVICE = 0x00000000; /// <summary>current device this call is being made</summary>
        internal const uint CIREG_DEVICE_FUNCTION_1 = 0x00000001; /// <summary>appropriate device</summary>
        internal const uint CIREG_DEVICE_FUNCTION_2 = 0x00000002; /// <summary>appropriate device</summary>
        internal const uint CIREG_ALL_MVPUDEVICES = 0x00000004;/// <summary>all MVPU devices</summary>
        /// <summary>
        /// Sets all of the low 16 bits, so it includes every device selector above.
        /// </summary>
        internal const uint CIREG_ALL_DEVICES = 0x0000FFFF; /// <summary>all Priretia devices</summary>
        /// <summary>
        /// These ASCII forms are the characters '0', '1' and '2'. That is 0x30 added to the numeric
        /// selectors 0, 1 and 2.
        /// </summary>
        internal const uint CIREG_ASCII_CURRENT_DEVICE = 0x00000030; /// <summary>current device this call is being made ASCII</summary>
        internal const uint CIREG_ASCII_DEVICE_FUNCTION_1 = 0x00000031; /// <summary>appropriate device ASCII</summary>
        internal const uint CIREG_ASCII_DEVICE_FUNCTION_2 = 0x00000032; /// <summary>appropriate device ASCII</summary>
        internal const uint CIMULTIVPU_QUERYSTATUS = 0x0000001;
        internal const uint CIMULTIVPU_SELECT = 0x0000002;
        internal const uint CIMULTIVPU_SELECT_VISSLAVE = 0x0000003;
        internal const uint CIMULTIVPU_QUERYSTATUS_SELECTEDSLAVE = 0x0000004;
        internal const uint CWDDECI_GET_ADAPTER_INDEX = 0x400145;
        /// <summary>
        /// Bounds the four fixed per-adapter blocks and path fields in the MVPU structs.
        /// </summary>
        internal const uint MAX_MULTIVPU_ADAPTERS = 4;
        internal const uint MAX_SLAVE_ADAPTERS = 7;
        /// <summary>
        /// Used as the array size of CIMULTIVPUQUADCAPS.Combination, so changing it changes the
        /// layout the driver expects.
        /// </summary>
        internal const uint MAX_SLAVE_POSSIBLE_COMBINATION = 7;
        internal const uint ADAPTER_0_CAN_PARTICIPATE = 0x00000001;
        internal const uint ADAPTER_1_CAN_PARTICIPATE = 0x00000002;
        internal const uint ADAPTER_2_CAN_PARTICIPATE = 0x00000004;
        internal const uint ADAPTER_3_CAN_PARTICIPATE = 0x00000008;
        /// <summary>
        /// The OR of ADAPTER_0 to 3_CAN_PARTICIPATE: 1|2|4|8 = 0xF.
        /// </summary>
        internal const uint VALID_PARTICIPANT_MASK = 0x0000000F;
        /// <summary>
        /// The POSSIBLE_PRIMARY bits are the participate bits shifted left by 16. For example,
        /// adapter 2 is 0x4 &lt;&lt; 16 = 0x40000.
        /// </summary>
        internal const uint ADAPTER_0_POSSIBLE_PRIMARY = 0x00010000;
        internal const uint ADAPTER_1_POSSIBLE_PRIMARY = 0x00020000;
        internal const uint ADAPTER_2_POSSIBLE_PRIMARY = 0x00040000;
        internal const uint ADAPTER_3_POSSIBLE_PRIMARY = 0x00080000;
        internal const uint MVPU_ADAPTER_0 = 0x00000001;
        internal const uint MVPU_ADAPTER_1 = 0x00000002;
        internal const uint MVPU_ADAPTER_2 = 0x00000004;
        internal const uint MVPU_ADAPTER_3 = 0x00000008;
        internal const uint CIMVPUSTATE_NOINTERCONNECT = 0x00000001;
        internal const uint CIMVPUSTATE_DOWNGRADEPIPES = 0x00000002;
        internal const uint CIMVPUSTATE_DOWNGRADEMEM = 0x00000004;
        internal const uint CIMVPUSTATE_REVERSERECOMMENDED = 0x00000008;
        internal const uint CIMVPUSTATE_3DACTIVE = 0x00000010;
        internal const uint CIMVPUSTATE_MASTERONSLAVE = 0x00000020;
        internal const uint CIMVPUSTATE_NODISPLAYCONNECT = 0x00000040;
        internal const uint CIMVPUSTATE_NOPRIMARYVIEW = 0x00000080;
        internal const uint CIMVPUSTATE_DOWNGRADEVISMEM = 0x00000100;
        internal const uint CIMVPUSTATE_LESSTHAN8LANE_MASTER = 0x00000200;
        internal const uint CIMVPUSTATE_LESSTHAN8LANE_SLAVE = 0x00000400;
        internal const uint CIMVPUSTATE_PEERTOPEERFAILED = 0x00000800;
        internal const uint CIMVPUSTATE_MEMISDOWNGRADED = 0x00010000;
        internal const uint CIMVPUSTATE_PIPESDOWNGRADED = 0x00020000;
        internal const uint CIMVPUSTATE_MVPUACTIVE = 0x00040000;
        internal const uint CIMVPUSTATE_VISMEMISDOWNGRADED = 0x00080000;
        internal const uint CIMVPUSTATE_INVALIDINTERCONNECTION = 0x00100000;
        internal const uint CIMVPUSTATE_NONP2PMODE = 0x00200000;	//if master p2p registry key is 0
        internal const uint CIMVPUSTATE_DOWNGRADEMEMBANKS = 0x00400000;
        internal const uint CIMVPUSTATE_MEMBANKSDOWNGRADED = 0x00800000;
        internal const uint CIMVPUSTATE_DUALDISPLAYSALLOWED = 0x01000000;
        internal const uint CIMVPUSTATE_P2P_APERTURE_MAPPING = 0x02000000;
        /// <summary>
        /// Has the same bit as CIMVPUSTATE_P2P_APERTURE_MAPPING.
        /// </summary>
        internal const uint CIMVPUSTATE_P2PFLUSH_REQUIRED = 0x02000000;
        internal const uint CIMVPUSTATE_XSP_CONNECTED = 0x04000000;
        internal const uint CIMVPUSTATE_ENABLE_CF_REBOOT_REQUIRED = 0x08000000;
        internal const uint CIMVPUSTATE_DISABLE_CF_REBOOT_REQUIRED = 0x10000000;
        internal const uint CIMVPUSTATE_ERRORGETTINGSTATUS = 0x80000000;
        /// <summary>
        /// Also used as the array size for the VLD participant and candidate arrays and as the
        /// count of device-path fields.
        /// </summary>
        internal const uint MAX_VLD_DEVICE = 16;
        internal const uint CIVLDMODESET_VLDMODE = 0x00000001;
        internal const uint CIVLDMODESET_VLDPARTICIPANT = 0x00000002;
        internal const uint CIVLDMODEGET_VLDMODE = 0x00000001;
        internal const uint CIVLDMODEGET_VLDPARTICIPANT = 0x00000002;
        internal const uint CIVLDMODEGET_VLDCANDIDATE = 0x00000004;
        internal const uint CIVLDMODEGET_RETCODE = 0x00000008;
        internal const uint CIVLDMODEGET_DEVICEPATH = 0x00000010;
        internal const uint CIVLDMODERETCODE_OK = 0x00000000;
        internal const uint CIVLDMODERETCODE_ERR_TOOFEWPARTICIPANTS = 0x00000001;
        internal const uint CIVLDMODERETCODE_ERR_LAYOUTMISMATCH = 0x00000002;
        internal const uint CIVLDMODERETCODE_ERR_PRIMARYCHANGED = 0x00000003;
        internal const uint CIVLDMODERETCODE_ERR_PRIMARYMISMATCH = 0x00000004;
        internal const uint CIVLDMODERETCODE_ERR_NONCANDIDATEINVOLVED = 0x00000005;
        internal const uint CIVLDMODERETCODE_ERR_VLDALREADYDISABLED = 0x00000006;
        internal const uint CIREGISTEREVENT_POWERPLAY = 0x00000200;
        internal const uint CIREGISTEREVENT_OVERDRIVE = 0x00000400;
        internal const uint CIREGISTEREVENT_GAMMARAMP = 0x00000800;
        internal const uint CIREGISTEREVENT_OTM = 0x00001000;
        internal const uint CIREGISTEREVENT_DRIVER_UNLOAD = 0x00002000;
        internal const uint CIREGISTEREVENT_VIDEO_CAPS = 0x00400000;
        /// <summary>
        /// Used as the array size of CICALSTATUS.sCALDevInfo.
        /// </summary>
        internal const uint MAX_CAL_DEVICE = 0x10;             /// <summary> 16 </summary>
        internal const uint MAX_CAL_TARGETS = 8;              /// <summary> supporting 8 external target </summary>
        internal const uint CWDDECI_CAL_STATUS = 0x400142;             /// <summary> Determines Available  </summary>
        /// <summary> The extended status codes </summary>
        internal const uint CAL_DISALLOW = 0x8000_0000;         /// <summary> Bit31 set:  violation         - don't do operation </summary>
        /// <summary>
        /// DISALLOW with bit 0 added. Test bit 31 to decide, not equality with this value.
        /// </summary>
        internal const uint CAL_ALLOW = 0x8000_0001;
        internal const uint CAL_CI_OK = 0x00000000;         /// <summary> Bit31 clear: no violation      - do operation </summary>
        internal const uint CAL_CI_INVALIDTARGET = 0x00000001;         /// <summary> Bit31 clear: violation warning - do operation </summary>
        internal const uint CAL_CI_DISABLED = 0x00000002;         /// <summary> Bit31 clear: violation warning - do operation </summary>
        internal const uint CAL_CI_USEDBYMVPU = 0x00000003;         /// <summary> Bit31 clear: violation warning - do operation </summary>
        internal const uint CAL_CI_INCOMPATIBLE = 0x00000004;         /// <summary> Bit31 clear: violation warning - do operation</summary> 
        internal const uint CAL_CI_INVALIDTARGETCOUNT = 0x00000005;         /// <summary> Bit31 clear: violation warning - do operation </summary> 
        internal const uint CAL_CI_ERROR = 0x8000_0000;         /// <summary> Bit31 set:  violation         - don't do operation </summary>
        /// <summary> CWDDE Cclklib CIULONG ulCalCapabilities bitshifts </summary>
        internal const uint CALCAP_ENABLED = 0x0000_0001;
        internal const uint CALCAP_CAPABLE = 0x8000_0000;
        /// <summary>
        /// (caps &amp; 0x000F0000) &gt;&gt; 16 gives 0 to 15. For example, 0x00040000 gives 4.
        /// </summary>
        internal const uint CALCAP_LANES_MASK = 0x000F_0000;
        internal const uint CALCAP_LANES_SHIFT = 16;
        /// <summary>
        /// (caps &amp; 0x00F00000) &gt;&gt; 20 gives 0 to 15.
        /// </summary>
        internal const uint CALCAP_GROUP_MASK = 0x00F0_0000;
        internal const uint CALCAP_GROUP_SHIFT = 20;
        internal const uint CALCAP_DEVICE_FUNCTION_1 = 0x4000_0000;         /// <summary> Bit30 set: Device function 1 - do operation</summary> 
        internal const uint CIADAPTER_PCI_CONFIG_DEFINED = 0x00000001;		// CIADAPTER.usPciBus, CIADAPTER.usPciDevFunction and CIADAPTER.ulCal_Status are defined.
        internal const uint CIADAPTER_INDEX_DEFINED = 0x00000002;		// CIADAPTER.ulAdapterIndex is defined.
        /// <summary>
        /// Bit 31 flags the adapter record as invalid, whatever the other bits say.
        /// </summary>
        internal const uint CIADAPTER_ADAPTER_INVALID = 0x80000000;		// invalid adapter detected.											
        internal const uint CWDDECI_SETADAPTERSPEED = 0x400147;
        /// <summary>
        /// The misspelling is part of the name and is used as it stands.
        /// </summary>
        internal const uint ADPATER_SPEED_HIGH = 0x00000001;	// Adapter speed high.
        internal const uint ADAPTER_SPEED_LOW = 0x00000002;	// Adapter speed low.
        internal const uint CISETADAPTERSPEED_SPEEDFLAGS = 0x00000001;		// pCISetAdapterSpeed->adapterSpeedFlags is valid.  Only supported on Vista and Windows 7.
        internal const uint CISETADAPTERSPEED_SPEED = 0x00000002;		// pCISetAdapterSpeed->ulAdapterSpeed valid
        /// <summary>
        /// Goes in CIREGISTEREVENT.ulOptions, not in ulEventId.
        /// </summary>
        internal const uint CIREGISTEREVENT_OPTION_EVENT_FOR_ALL_DEVICES = 0x00010000;		// Register for event from all I02 ADL supported devices
        internal const uint CICHIPSETID_CURRENT_PCIECAPS_PCIE_GEN2 = 0x00000001;
        /// <summary>
        /// Used only by the TraceExtEscape wrappers, and a null value skips their tracing entirely.
        /// Nothing synchronizes the static field, so set it before escapes are issued from several
        /// threads.
        /// </summary>
        internal static TraceSource traceSource = null;

        // for ULONG   CWDDECI_CHIPSETIDENTIFICATION
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CICHIPSETID OutputData
            );

        // for ULONG   CWDDECI_GETASICID
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIASICID OutputData
            );

        // for ULONG   CWDDECI_GETASICID_EXT
        [DllImport("gdi32.dll")]
        internal static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIASICID_EXT OutputData
            );

        // for ULONG   CWDDECI_QSREGISTRYVALUE, CWDDECI_SETREGISTRYVALUE
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIREGISTRYDATA InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIREGISTRYDATA OutputData
            );

        // for ULONG   CWDDECI_HIDEMODESET
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIHIDEMODESET InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIHIDEMODESET OutputData
            );

        // for ULONG   CWDDECI_GETWSINFO
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIWSINFO OutputData
            );

        // for ULONG   CWDDECI_GETDRIVERCAPS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIDRIVERCAPS OutputData
            );

        // for ULONG   CWDDECI_SETOVLTHEATERMODE
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIOVLTHEATERMODE InputData,
            Int32 outputSize,
            ref IntPtr OutputData
            );

        // for ULONG   CWDDECI_GETOVLTHEATERMODE
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIOVLTHEATERMODE OutputData
            );

        // for ULONG   CWDDECI_SETUSERSELECTIONS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIUSERSELECTIONS InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIULONG OutputData
            );

        // for ULONG   CWDDECI_GETUSERSELECTIONS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIUSERSELECTIONS OutputData
            );

        // for ULONG   CWDDECI_VALIDATEROTATION
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIROTATION InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIULONG OutputData
            );

        // for ULONG   CWDDECI_GETROTATION
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIROTATION OutputData
            );

        // for ULONG   CWDDECI_SETMOUSEORIENTATION
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIMOUSEORIENTATION InputData,
            Int32 outputSize,
            ref IntPtr OutputData
            );

        // for ULONG   CWDDECI_GETMOUSEORIENTATION
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMOUSEORIENTATION OutputData
            );

        // for ULONG   CWDDECI_GETACEASPECTS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIACEASPECT OutputData
            );

        // for ULONG   CWDDECI_REGISTEREVENT
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref IntPtr OutputData
            );

        // for ULONG   CWDDECI_QUERYVIDEOBIOSINFO
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIVIDEOBIOSINFO OutputData
            );

        // for ULONG   CWDDECI_MULTIVPU
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIMULTIVPU InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUSTATUS OutputData
            );

        // for ULONG   CWDDECI_MULTIVPUCAPS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUCAPS OutputData
            );

        // for ULONG   CWDDECI_MULTIVPU2
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIMULTIVPUQUAD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUSTATUS2 OutputData
            );

        // for ULONG   CWDDECI_MULTIVPUCAPS2
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUQUADCAPS OutputData
            );

        // for ULONG   CWDDECI_SETADAPTERSPEED
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIADAPTERSPEED InputData,
            Int32 outputSize,
            ref IntPtr OutputData
            );

        // for ULONG   CWDDECI_CAL_STATUS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CICALSTATUS OutputData
            );

        // for ULONG   CWDDECI_CAL_STATUS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CICALSTATUS InputData,
            Int32 outputSize,
            ref Gdi32APICI.CICALSTATUS OutputData
            );

        // for ULONG   CWDDECI_CAL_STATUS
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CALSUPPORT InputData,
            Int32 outputSize,
            ref IntPtr OutputData
            );

        // for ULONG   CWDDECI_CHECK_2DEVICES_IN_1ADAPTER
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CI2DEVICESIN1ADAPTER InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIULONG OutputData
            );

        // for ULONG CWDDECI_GETDRIVERDUMP
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIDRIVERDUMP OutputData
            );

        // for ULONG CWDDECI_SETVLDMODE
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIVLDMODESET InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIVLDMODEGET OutputData
            );

        // for ULONG CWDDECI_GETVLDMODE
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIVLDMODEGET OutputData
            );

        // for ULONG CWDDECI_REGISTEREVENT
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIREGISTEREVENT InputData,
            Int32 outputSize,
            ref IntPtr OutputData
            );

        // for ULONG   CWDDECI_GET_ADAPTER_INDEX
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIGETADAPTERINDEX InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIGETADAPTERINDEX OutputData
            );

        // for ULONG   CWDDECI_SUPPORTED
        [DllImport("gdi32.dll")]
        private static extern int ExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CISUPPORTED InputData,
            Int32 outputSize,
            IntPtr p
            );

        /// <summary>
        /// Setting a non-null source turns on the TraceExtEscape wrappers, and null turns them off
        /// again. This switch is separate from DemTracing.Enabled, which only the ExtEscapeX
        /// wrappers check.
        /// </summary>
        internal static void ConfigureTracing(TraceSource ts)
        {
            traceSource = ts;
        }
        /// <summary>
        /// Every ExtEscapeX overload follows one pattern: optional trace of the command, the
        /// escape, then an optional trace of the return value and the output struct. InputData is
        /// passed by ref, so any fields the driver writes back into the input reach the caller.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC,
           Int32 nEscape,
           Int32 inputSize,
           ref Gdi32APICI.CWDDECMD InputData,
           Int32 outputSize,
           ref Gdi32APICI.CICHIPSETID OutputData)
        {
            // DemTracing.Enabled is read before and again after the call. If it changes in
            // between, only half of the call/return pair is traced.
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            // The return value is that of GDI ExtEscape. It is returned unchanged, with no mapping
            // to the CWDDECI_* codes.
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIASICID OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        /// <summary>
        /// Times the escape with Stopwatch timestamps. The elapsed value handed to the trace is in
        /// Stopwatch ticks, not milliseconds. Divide it by Stopwatch.Frequency to get seconds; for
        /// example, 50000 ticks at a frequency of 10000000 is 5 ms.
        /// </summary>
        internal static int TraceExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIASICID OutputData)
        {
            // Stays zero when tracing is off. It first holds the start timestamp and is then
            // overwritten with the elapsed ticks, so it is never a duration before that overwrite.
            long start = 0;
            if (traceSource != null)
            {
                TraceCalls.TraceCallFunction(Gdi32APICI.traceSource, "ExtEscape", MethodBase.GetCurrentMethod().GetParameters(),
                                            hDC, nEscape, inputSize, InputData, outputSize, OutputData);
                start = System.Diagnostics.Stopwatch.GetTimestamp();
            }

            // The ExtEscape call sits outside both trace blocks, so the escape runs whether or not
            // a trace source is set.
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            // The check is repeated rather than cached. If the source changes during the call, the
            // start value is 0, and the reported elapsed time becomes the raw current timestamp.
            if (traceSource != null)
            {
                // Reuses the same variable to hold the elapsed ticks.
                start = Stopwatch.GetTimestamp() - start;
                TraceCalls.TraceReturnFunction(Gdi32APICI.traceSource, new object[] { start, returnValue, OutputData }, new string[] { "OutputData" });
            }
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIASICID_EXT OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        /// <summary>
        /// Behaves the same as the CIASICID variant, except the traced call and the untraced call
        /// are written as separate branches. The traceSource check happens once, so a change made
        /// mid-call cannot mix the two paths.
        /// </summary>
        internal static int TraceExtEscape(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIASICID_EXT OutputData)
        {
            long start = 0;
            if (traceSource != null)
            {
                TraceCalls.TraceCallFunction(Gdi32APICI.traceSource, "ExtEscape", MethodBase.GetCurrentMethod().GetParameters(),
                                            hDC, nEscape, inputSize, InputData, outputSize, OutputData);

                // The timestamp is taken after the call trace is written, so the time spent
                // tracing is left out of the measurement.
                start = System.Diagnostics.Stopwatch.GetTimestamp();
                int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
                start = Stopwatch.GetTimestamp() - start;
                TraceCalls.TraceReturnFunction(Gdi32APICI.traceSource, new object[] { start, returnValue, OutputData }, new string[] { "OutputData" });
                return (returnValue);
            }
            else return (ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData));
        }
        /// <summary>
        /// The escape code is read from the nested cmd header, because the wrapper struct starts
        /// with a CWDDECMD.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIREGISTRYDATA InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIREGISTRYDATA OutputData)
        {
            // Tracing formats CIREGISTRYDATA, and that formatting dereferences pValueName,
            // pSubSection and pData. These must therefore point at live unmanaged memory before
            // this line runs.
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        /// <summary>
        /// Registry-data variant of the timed trace. The struct holds raw pointers, and those must
        /// stay valid through the call and through any ToString done by the tracer.
        /// </summary>
        internal static int TraceExtEscape(IntPtr hDC,
             Int32 nEscape,
             Int32 inputSize,
             ref Gdi32APICI.CWDDECMD_CIREGISTRYDATA InputData,
             Int32 outputSize,
             ref Gdi32APICI.CIREGISTRYDATA OutputData)
        {
            long start = 0;
            if (traceSource != null)
            {
                TraceCalls.TraceCallFunction(Gdi32APICI.traceSource, "ExtEscape", MethodBase.GetCurrentMethod().GetParameters(),
                                            hDC, nEscape, inputSize, InputData, outputSize, OutputData);
                start = System.Diagnostics.Stopwatch.GetTimestamp();
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (traceSource != null)
            {
                start = Stopwatch.GetTimestamp() - start;
                TraceCalls.TraceReturnFunction(Gdi32APICI.traceSource, new object[] { start, returnValue, OutputData }, new string[] { "OutputData" });
            }
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIHIDEMODESET InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIHIDEMODESET OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize, ref Gdi32APICI.CIWSINFO OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIDRIVERCAPS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        /// <summary>
        /// Set-style escapes that return no struct pass a pointer-sized slot here. outputSize must
        /// not exceed the size of an IntPtr.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIOVLTHEATERMODE InputData,
            Int32 outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
           Int32 nEscape,
           Int32 inputSize,
           ref Gdi32APICI.CWDDECMD InputData,
           Int32 outputSize,
           ref Gdi32APICI.CIOVLTHEATERMODE OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIUSERSELECTIONS InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIULONG OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIUSERSELECTIONS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }

        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIROTATION InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIULONG OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIROTATION OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIMOUSEORIENTATION InputData,
            Int32 outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMOUSEORIENTATION OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIACEASPECT OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        /// <summary>
        /// Shared by escapes whose output is a single pointer-sized slot, such as event
        /// registration.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIVIDEOBIOSINFO OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIMULTIVPU InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUSTATUS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUCAPS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIMULTIVPUQUAD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUSTATUS2 OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIMULTIVPUQUADCAPS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIADAPTERSPEED InputData,
            Int32 outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CICALSTATUS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CICALSTATUS InputData,
            Int32 outputSize,
            ref Gdi32APICI.CICALSTATUS OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CALSUPPORT InputData,
            Int32 outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CI2DEVICESIN1ADAPTER InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIULONG OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIDRIVERDUMP OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIVLDMODESET InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIVLDMODEGET OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
           Int32 nEscape,
           Int32 inputSize,
           ref Gdi32APICI.CWDDECMD InputData,
           Int32 outputSize,
           ref Gdi32APICI.CIVLDMODEGET OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIREGISTEREVENT InputData,
            Int32 outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CIGETADAPTERINDEX InputData,
            Int32 outputSize,
            ref Gdi32APICI.CIGETADAPTERINDEX OutputData)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, OutputData);
            return (returnValue);
        }
        /// <summary>
        /// The output buffer is passed as a raw pointer by value. The caller owns that memory and
        /// must size it to match outputSize.
        /// </summary>
        internal static int ExtEscapeX(IntPtr hDC,
            Int32 nEscape,
            Int32 inputSize,
            ref Gdi32APICI.CWDDECMD_CISUPPORTED InputData,
            Int32 outputSize, IntPtr p)
        {
            if (DemTracing.Enabled)
                DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, p);
            // Traces the pointer value itself, not the bytes the driver wrote behind it.
            if (DemTracing.Enabled)
                DemTracing.TraceReturn(returnValue, p);
            return (returnValue);
        }
        /// <summary>
        /// Common header at the start of every escape input. Wrapper structs put it first, so the
        /// driver can read the escape code at a fixed offset.
        /// </summary>
        internal struct CWDDECMD
        {
            // Struct size in bytes
            public UInt32 ulSize;

            // Escape Function
            public UInt32 ulEscape32;

            // Card Index
            public UInt32 ulIndex;

            // Driver reserved field, must be set to zero
            public UInt32 ulDriverReserved;

            /// <summary>
            /// Prints the fields in hex for tracing only. Callers should not parse the format.
            /// </summary>
            public override string ToString()
            {
                string s = string.Format("CWDDECMD (ulSize: 0x{0:x} ; ulEscape32: 0x{1:x} ; ulIndex: 0x{2:x} ; ulDriverReserved: 0x{3:x})",
                    this.ulSize, this.ulEscape32, this.ulIndex, this.ulDriverReserved);
                return s;
            }
        }
        /// <summary>
        /// Layout must match the driver's byte for byte. The UInt16 fields come in pairs so that
        /// each following UInt32 stays on a 4-byte boundary without hidden padding.
        /// </summary>
        internal struct CIASICID
        {
            internal UInt32 ulSize;                     // size of the structure
            /// <summary>
            /// Check the matching CIASICIDFLAG_* bit before trusting a field. A field whose bit is
            /// clear holds whatever the driver left there.
            /// </summary>
            internal UInt32 ulFlags;                    // bit-flag array indicating which fields are valid (see CIASICIDFLAG_*)
            internal UInt32 ulChipID;
            internal UInt32 ulFamily;
            internal UInt32 ulEmulatedRevision;
            internal UInt32 ulVramInstalled;
            internal UInt32 ulVramType;                 // see CIASICIDVRAMTYPE_*
            internal UInt32 ulVramBitWidth;
            internal UInt16 usXClock;
            internal UInt16 usMClock;
            internal UInt32 ulSubsystemID;
            internal UInt32 ulVramInvisible;
            internal UInt32 ulGfxEngineID;
            internal UInt16 usXClockMhz;
            internal UInt16 usMClockMhz;
            internal UInt16 usCpPm4UcodeFeatureVersion;
            /// <summary>
            /// Pairs with usCpPm4UcodeFeatureVersion to complete a 4-byte slot. Removing it would
            /// shift ulPadding.
            /// </summary>
            internal UInt16 usPadding;
            /// <summary>
            /// The padding array must be allocated with exactly 2 elements before marshalling. A
            /// null or shorter array breaks the fixed-size copy.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal Int32[] ulPadding;                 // padding area

            public override string ToString()
            {
                string s = string.Format("CIASICID (ulSize: 0x{0:x} ; ulFlags: 0x{1:x} ; ulChipID: 0x{2:x} ; ulFamily: 0x{3:x} ; ulEmulatedRevision: 0x{4:x} ; ulVramInstalled: 0x{5:x} ; ulVramType: 0x{6:x} ; ulVramBitWidth: 0x{7:x} ; usXClock: 0x{8:x} ; usMClock: 0x{9:x} ; ulSubsystemID: 0x{10:x} ; ulVramInvisible: 0x{11:x} ; ulGfxEngineID: 0x{12:x} ; usXClockMhz: 0x{13:x} ; usMClockMhz: 0x{14:x} ; usCpPm4UcodeFeatureVersion: 0x{15:x})",
                    this.ulSize, this.ulFlags, this.ulChipID, this.ulFamily, this.ulEmulatedRevision, this.ulVramInstalled, this.ulVramType, this.ulVramBitWidth,
                    this.usXClock, this.usMClock, this.ulSubsystemID, this.ulVramInvisible, this.ulGfxEngineID, this.usXClockMhz, this.usMClockMhz, this.usCpPm4UcodeFeatureVersion);
                return s;
            }
        }
        /// <summary>
        /// Fields are valid only where the matching CIASICIDEXTFLAG_* bit is set in ulFlags.
        /// </summary>
        internal struct CIASICID_EXT
        {
            internal UInt32 ulSize;                     // size of the structure
            internal UInt32 ulFlags;                    // bit-flag array indicating which fields are valid (see CIASICIDEXTFLAG_*)
            internal UInt32 ulAvailQuadShaderPipes;
            internal UInt32 ulMaxQuadShaderPipes;
            internal UInt32 ulParamCacheEntriesPerQuadPipe;
            internal UInt32 ulNumHwGfxContexts;
            internal UInt32 ulMaxRbNumber;
            internal UInt32 ulActiveRbNumber;
            internal UInt32 ulEnabledRbMask;
            internal UInt32 ulBootUpUMAClock;
            internal UInt32 ulBootUpSidePortClock;
            internal UInt32 ulUMAChannelNumber;
            internal UInt32 ulHTLinkFreq;
            internal UInt32 ulMaxHTLinkWidth;
            /// <summary>
            /// The 64-bit fields follow 14 UInt32 fields, which is 56 bytes, so they start 8-byte
            /// aligned with no padding inserted.
            /// </summary>
            internal UInt64 llLocalVisibleHeapSize;
            internal UInt64 llLocalInvisibleHeapSize;
            /// <summary>
            /// The misspelled name is used in ToString under the label ulFBSideportSize. Rename
            /// both places together.
            /// </summary>
            internal UInt32 ulnstalledFBSideportSize;
            /// <summary>
            /// This 7-element gap keeps ulHyperMemorySizeMB at its fixed offset. Change the count
            /// only together with the driver layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            internal UInt32[] ulPadding;                // padding area
            internal UInt32 ulHyperMemorySizeMB;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            internal UInt32[] ulPadding1;               // padding area

            public override string ToString()
            {
                // The label ulFBSideportSize here stands for field ulnstalledFBSideportSize.
                string s = string.Format("CIASICID_EXT (ulSize: 0x{0:x} ; ulFlags: 0x{1:x} ; ulAvailQuadShaderPipes: 0x{2:x} ; ulMaxQuadShaderPipes: 0x{3:x} ; ulParamCacheEntriesPerQuadPipe: 0x{4:x} ; ulNumHwGfxContexts: 0x{5:x} ; ulMaxRbNumber: 0x{6:x} ; ulActiveRbNumber: 0x{7:x} ; ulEnabledRbMask: 0x{8:x} ; ulBootUpUMAClock: 0x{9:x} ; ulBootUpSidePortClock: 0x{10:x} ; ulUMAChannelNumber: 0x{11:x} ; ulHTLinkFreq: 0x{12:x} ; ulMaxHTLinkWidth: 0x{13:x} ; llLocalVisibleHeapSize: 0x{14:x} ; llLocalInvisibleHeapSize: 0x{15:x} ; ulFBSideportSize: 0x{16:x} ; ulHyperMemorySizeMB: 0x{17:x})",
                    this.ulSize, this.ulFlags, this.ulAvailQuadShaderPipes, this.ulMaxQuadShaderPipes, this.ulParamCacheEntriesPerQuadPipe, this.ulNumHwGfxContexts,
                    this.ulMaxRbNumber, this.ulActiveRbNumber, this.ulEnabledRbMask, this.ulBootUpUMAClock, this.ulBootUpSidePortClock, this.ulUMAChannelNumber,
                    this.ulHTLinkFreq, this.ulMaxHTLinkWidth, this.llLocalVisibleHeapSize, this.llLocalInvisibleHeapSize, this.ulnstalledFBSideportSize, this.ulHyperMemorySizeMB);
                return s;
            }
        }
        #region Structure definitions
        // This is the basic structure to pass registry data for the Display registry (the GdiEscape call has only one
        // buffer available which must contain input and output parameters)
        // The usage is as follows:
        // to write to the registry:
        //    ulSize - the size of the structure
        //    ulType - the type of the key (currently only BINARY and SZ are supported)
        //    pValueName - the key name
        //    ulDataSize - the data for the key
        //    pData - pointer to the data
        //    pSubSection - sub directory in the display registry - NULL means "Sub0"
        //    ulSection - combination of CIREG_CURRENT_DEVICE / CWDDEDEVICE_PRIMARY / CWDDEDEVICE_SECONDARY + CWDDE_REG_xxxx (see flags)
        //    usDevice - device for write
        //
        // to read from the registry:
        //   ulSize - the size of the structure
        //   ulType - the type of key to be read
        //   pValueName - pointer to the key name
        //   ulDataSize - the size of the data to be read (retreived from the driver)
        //   pData - the buffer where the data will be read to
        //   pSubSection - Sub0 / Sub1 / Sub2 ...
        //   ulSection - combination of CIREG_CURRENT_DEVICE / CWDDEDEVICE_PRIMARY / CWDDEDEVICE_SECONDARY + CWDDE_REG_xxxx (see flags)
        //   usDevice - device for read
        internal struct CIREGISTRYDATA
        {
            /// <summary>
            /// The driver uses one buffer for both directions, so input fields are overwritten on
            /// return.
            /// </summary>
            internal UInt32 ulSize;                     // must be set to sizeof(CWDDEESCMD_CIREGISTRYDATA)
            internal UInt32 ulType;                     // must be set BINARY/SZ
            /// <summary>
            /// Points to an ANSI string in unmanaged memory owned by the caller. Keep the name
            /// under 256 bytes, per the field note.
            /// </summary>
            internal IntPtr pValueName;                 // must be set (max size should be less than 256)
            internal UInt32 ulDataSize;                 // data size for write / read
            internal IntPtr pData;                      // data buffer for write / read
            /// <summary>
            /// Zero selects "Sub0".
            /// </summary>
            internal IntPtr pSubSection;                // Optional - specifies the selected display - if NULL "Sub0" is taken
            internal UInt32 ulSection;                  // combination of CIREG_CURRENT_DEVICE / CWDDEDEVICE_PRIMARY / CWDDEDEVICE_SECONDARY + CWDDE_REG_xxxx (see flags)
            /// <summary>
            /// Read only when ulSection selects a device; ignored otherwise.
            /// </summary>
            internal UInt16 usDevice;                   // PRIRETIA1/PRIRETIA2/.. - for CWDDE_REG_DEVICE (when ulSection specifies) - ignored otherwise
            internal UInt16 usDeviceAsciiCode;
            /// <summary>
            /// Must be allocated with exactly 8 elements before marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            internal UInt32[] ulPadding;

            /// <summary>
            /// Reads unmanaged memory through the stored pointers. Call it only while those buffers
            /// are alive. A zero pointer yields a null name, which prints as empty quotes.
            /// </summary>
            public override string ToString()
            {
                string pValueName = String.Empty;
                string subSection = String.Empty;
                string value = String.Empty;
                // Stays all zero unless a 4-byte value is copied in. Any type other than 3
                // therefore prints as 0 unless ulType is 4.
                byte[] bytes = new byte[4];
                pValueName = Marshal.PtrToStringAnsi(this.pValueName);
                subSection = Marshal.PtrToStringAnsi(this.pSubSection);
                // With ulDataSize at zero, pData is never read.
                if (ulDataSize > 0)
                {
                    // Type 3 (CIREG_BINARY) is read here as a NUL-terminated ANSI string, and type
                    // 4 (CIREG_DWORD) is read as 4 raw bytes.
                    if (3 == ulType)
                    {
                        value = Marshal.PtrToStringAnsi(this.pData);
                    }
                    else if (4 == ulType)
                    {
                        // Copies exactly 4 bytes whatever ulDataSize says. pData must therefore
                        // point at no fewer than 4 readable bytes.
                        Marshal.Copy(this.pData, bytes, 0, 4);
                    }

                }
                // The type is shown by name for 1, 3 and 4, and as a raw number otherwise.
                string s = string.Format("CIREGISTRYDATA (ulSize: 0x{0:x} ; ulType: {1} ; pValueName: {2} ; ulDataSize: {3} ; pData: {4} ; pSubSection : {5} ; ulSection : {6} ; usDevice: {7} ; usDeviceAsciiCode {8})",
                    this.ulSize, 1 == this.ulType ? "CIREG_SZ" : 4 == ulType ? "CIREG_DWORD" : 3 == ulType ? "CIREG_BINARY" : ulType.ToString(), "\"" + pValueName + "\"", this.ulDataSize,
                   3 == ulType ? "\"" + value + "\"" : System.BitConverter.ToInt32(bytes, 0).ToString(), "\"" + subSection + "\"", this.ulSection, this.usDevice, this.usDeviceAsciiCode);
                return s;
            }
        }
        /// <summary>
        /// cmd must stay first, because the driver reads the escape header before the registry
        /// payload.
        /// </summary>
        internal struct CWDDECMD_CIREGISTRYDATA
        {
            internal CWDDECMD cmd;
            // input and output buffer for all functions

            internal CIREGISTRYDATA InAndOut;

            public override string ToString()
            {
                string s = string.Format("CWDDECMD_CIREGISTRYDATA (cmd: {0} ; InAndOut: {1})",
                    this.cmd, this.InAndOut);
                return s;
            }
        }
        /// <summary>
        /// Contains a UIntPtr, so the size differs between 32-bit and 64-bit processes. ACTIVE_VPU2
        /// is the fixed-width form.
        /// </summary>
        internal struct ACTIVE_VPU
        {
            internal UIntPtr pvMMR;
            internal UInt32 dwlfbMCAddress;
            internal UInt32 dwMMR;
            internal UInt32 pvlfbBase;
            internal UInt32 ulBus;
            internal UInt32 ulDevice;
            internal UInt32 ulFunction;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal UInt32[] ulPadding;
        }
        /// <summary>
        /// Pack = 1 together with UInt64 address fields gives the same layout in 32-bit and 64-bit
        /// processes. That is 4*8 + 6*4 + 2*4 = 64 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ACTIVE_VPU2
        {
            internal UInt64 pvMMR;
            internal UInt64 dwlfbMCAddress;
            internal UInt64 dwMMR;
            internal UInt64 pvlfbBase;
            internal UInt32 ulBus;
            internal UInt32 ulDevice;
            internal UInt32 ulFunction;
            internal UInt32 ulChipID;
            internal UInt32 ulFamily;
            internal UInt32 ulEmulatedRevision;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal UInt32[] ulPadding;
        }

        // Structure to retrieve device path info and other device capability
        internal struct ATIDEVINFO
        {
            /// <summary>
            /// Must be set to the marshalled size of this struct.
            /// </summary>
            internal UInt32 ulSize;					// Must the size of the structure
            internal UInt32 ulCapabilities;			// Bit mask for device capabilities
            internal UInt32 ulFBSize;				// FB size of the device
            /// <summary>
            /// ByValTStr with the default charset marshals as ANSI here, which is 256 bytes inline.
            /// Longer strings are cut to 255 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)MAX_REGISTRY_PATH)]
            internal string ucDevicePath;			// Registry Key of the device
            /// <summary>
            /// Pass this index back in later escapes that target this device.
            /// </summary>
            internal UInt32 ulDeviceIndex;			// Device index (This need to be passed to CI for corresponding action/query)
            /// <summary>
            /// The 4 filler elements are 16 bytes. Both arrays must be allocated with their exact
            /// SizeConst before marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] ulFiller;				// Extra 16 bytes to support 64bit pointer/BIG_PTR				
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            internal UInt32[] ulReserved;				// Reserved for future use
        }

        /// <summary>
        /// Fill ulFlags with CI2DEVICESIN1ADAPTER_DEVICE_1_PATH and/or DEVICE_2_PATH to say which
        /// paths are supplied. The answer comes back as one of the CI2DEVICESIN1ADAPTER_* codes 0
        /// to 4 in a CIULONG.
        /// </summary>
        internal struct CI2DEVICESIN1ADAPTER
        {
            internal UInt32 ulSize;				// Must the size of the structure
            internal UInt32 ulFlags;			// Checks for which device user wants to pass
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            internal UInt32[] ulPadding;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevice_1_RegistryPath;			// First device registry path
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevice_2_RegistryPath;			// Second device registry path
        }
        internal struct CIACEASPECT
        {
            internal UInt32 ulSize;								// Must the size of the structure
            /// <summary>
            /// Fixed 300-byte ANSI buffer. Aspects are separated by ';', so split on it after
            /// reading.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            internal string aspectString;		// String of ACE aspects (terminated by ;)
        }
        internal struct CIADAPTERSPEEDFLAGS
        {
            /// <summary>
            /// Takes effect only when CISETADAPTERSPEED_SPEEDFLAGS is set in
            /// CISETADAPTERSPEED.ulFlags.
            /// </summary>
            internal UInt32 ForceToSetSpeed;	// ACE forcing to set adapter's sideport speed
        }
        // This structure is used with various external target calibration CI escapes as an input from LANLETRA CU to
        // COD CI in quest for the current status and as a output from COD CI to CU with detail target status
        // The caller need to supply valid ulSize = sizeof(CICALSTATUS) and COD CI will return detail device information
        // with CAL values
        // As an input to COD CI, the appropriate  CAL capabilities and Masters vale
        // are return in the return variable as a type CIULONG.
        internal struct CICALSTATUS
        {
            /// <summary>
            /// The caller must set this to the marshalled size, or the driver cannot trust the rest
            /// of the buffer.
            /// </summary>
            internal UInt32 ulSize; // size of this entire structure
            internal UInt32 ulCurrentAdapterIndex; // index of the adapter making the query
            /// <summary>
            /// Valid range is 1 to 16, bounded by MAX_CAL_DEVICE. Entries in sCALDevInfo at or
            /// above this count carry no data.
            /// </summary>
            internal UInt32 ulAdapterCount;	// the number of adapters in the system (1-16)
            /// <summary>
            /// Exactly MAX_CAL_DEVICE (16) entries must be allocated. Each is a full ATIDEVINFO, so
            /// this struct is large.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_CAL_DEVICE)]
            internal ATIDEVINFO[] sCALDevInfo; // array information structure
            // There are 256 slots to indicates the p2p status for 16 adapters
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal UInt32[] ulP2PCaps;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal UInt32[] ulMCAddressSharedCacheable; // MC address for each card in the system
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal UInt32[] ulMCAddressSharedUSWC; // MC address for each card in the system
            /// <summary>
            /// 81 = 9 x 9, matching the 9-element per-card arrays around it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 81)]
            internal UInt32[] ulP2PMCAddress; // P2P translated MC address to local aperture
            /// <summary>
            /// Only the first ulLinkedAdapterCount entries of ulLinkedAdapterIndex are meaningful.
            /// </summary>
            internal UInt32 ulLinkedAdapterCount; // This indicates the number of adapter for which active adapter is P2P linked
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal UInt32[] ulLinkedAdapterIndex; // This contains the index to linked adapter index
            internal UInt32 ulSharedCacheableSize; // Shared cacheable memory size
            internal UInt32 ulSharedUSWCSize; // Shared USWC memory size
            /// <summary>
            /// Carries the driver's own status separately from the ExtEscape return value. Check
            /// both.
            /// </summary>
            internal UInt32 ulReturn; // return value from the driver
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            internal UInt32[] ulPadding;// padding area

        }
        /// <summary>
        /// Fields are valid only where the matching bit is set in ulFlags.
        /// </summary>
        internal struct CICHIPSETID
        {
            internal UInt32 ulSize;		//size of the structure
            internal UInt32 ulFlags;	// bit-flag array indicating which fields are valid
            /// <summary>
            /// Test with CINBCAPS_* masks. CINBCAPS_PCI_EXPRESS and CINBCAPS_PCI_EXPRESS_DEVICE
            /// share bit 0x40, so a test cannot tell them apart.
            /// </summary>
            internal UInt32 ulNBCaps;	// north bridge capabilities flags (see CINBCAPS_*)
            internal UInt32 ulSBCaps; // south bridge capabilities flags (see CISBCAPS_* - so far none are defined)
            internal UInt16 usNBVendorID; // CHP vendor ID for DB16
            internal UInt16 usNBDeviceID;	// CHP device ID for DB16
            internal UInt16 usSBVendorID;	// AZ vendor ID for DB17
            internal UInt16 usSBDeviceID;	// AZ device ID for DC17
            internal UInt32 ulNBType;		// north bridge type (see CINBTYPE_*)
            internal UInt32 ulSBType;		// south bridge type (see CISBTYPE_* - so far none are defined)

            internal UInt32 ulCurrentAGPSpeed;
            internal UInt32 ulSupportedAGPSpeeds;

            internal UInt32 ulCurrentPCIELaneWidth;	  // current PCIE lane width field (since V2.9)
            /// <summary>
            /// Holds a lane count such as 1, 2, 4, 8 or 16, not a bit mask.
            /// </summary>
            internal UInt32 ulMaxPCIELaneWidth;  // maximum PCIE lane width supported by driver (x1, 2, 4, 8 or 16) (since V2.9)
            /// <summary>
            /// Test with CICHIPSETID_CURRENT_PCIECAPS_PCIE_GEN2 (bit 0).
            /// </summary>
            internal UInt32 ulCurrentPCIECaps;  // PCIE capabilities that are currently active (see CWDDEIDENT_CURRENT_PCIECAPS_* defines for the available bits) (since V2.9)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            internal UInt32[] ulPadding;	  // padding area

        }
        internal struct CIDRIVERCAPS
        {
            internal UInt32 ulSize;			// size of the structure
            internal UInt32 ulFlags;		// bit-flag array indicating which fields are valid
            /// <summary>
            /// Test with CIDRIVERCAPS_CAPS1_* masks. STEREO and ACTIVE_STEREO are the same bit, and
            /// PASSIVE_STEREO and CLOCK_SWITCHING both use 0x40, so a set 0x40 bit matches both
            /// names.
            /// </summary>
            internal UInt32 ulDriverCaps1;	// driver capabilities flags (see CIDRIVERCAPS_CAPS1_*)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            internal UInt32[] ulPadding;	// padding area
        }
        internal struct CIDRIVERDUMP
        {
            internal UInt32 ulSize;			// size of the structure
            internal UInt32 ulFlags;		// function returns/input parameter (see CIDRIVERDUMP_*)
            internal UInt32 ulRetCode;		// function return value (see CIDRIVERDUMP_BUILD)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            internal UInt32[] ulPadding;	// padding area
            /// <summary>
            /// A 4096-byte inline buffer. Allocate it at full size before the call, and read text
            /// up to the first zero byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
            internal Byte[] ucDriverDump;	// driver dump buffer (ascii pad with zero)
        }
        internal struct CIGETADAPTERINDEX
        {
            internal UInt32 ulSize;							// size of the structure
            internal UInt32 ulFlags;						// bit-flag array indicating which fields are valid
            /// <summary>
            /// Bus, device and function are inputs, and ulAdapterIndex is the only output.
            /// </summary>
            internal UInt32 ulBus;							// In: Bus number of adapter
            internal UInt32 ulDevice;						// In: Device number of adapter
            internal UInt32 ulFunction;					    // In: Function number of adapter
            internal UInt32 ulAdapterIndex;				    // Out: index of adapter
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal UInt32[] ulPadding;					// padding area
        }

        internal struct CIHIDEMODESET
        {
            internal UInt32 ulSize;		// size of the structure
            /// <summary>
            /// Set to CIHIDEMODESET_HIDE (1) or CIHIDEMODESET_SHOW (2).
            /// </summary>
            internal UInt32 ulFunction; // function sub-command (see CIHIDEMODESET_*)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            internal UInt32[] ulPadding;	// padding area
        }
        internal struct CIMOUSEORIENTATION
        {
            internal UInt32 ulSize;			  // size of the structure
            internal UInt32 ulTrackRotation;  // track the screen-rotation (see CIMOUSEORIENTATION_TRACK_*)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] ulPadding;	// padding area
        }
        internal struct CIMULTIVPU
        {
            internal UInt32 ulSize;			// size of the structure
            internal UInt32 ulFunction;		// function sub-command
            /// <summary>
            /// Its meaning depends on ulFunction, which takes one of the CIMULTIVPU_* sub-commands
            /// 1 to 4.
            /// </summary>
            internal UInt32 ulArg1; // Argument whose task is defined by sub-command
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            internal UInt32[] ulPadding;	// padding area
        }
        internal struct CIMULTIVPUCAPS
        {
            internal UInt32 ulSize;                // size of the structure
            internal UInt32 ulAdapterCount; // number of adapters in the system
            /// <summary>
            /// Bit n corresponds to adapter n, using the MVPU_ADAPTER_* masks. For example, 0x5
            /// means adapters 0 and 2.
            /// </summary>
            internal UInt32 ulPossibleMVPUMasters; // mask representing which adapters can be master x fsaa vpus in the system
            internal UInt32 ulPossibleMVPUSlaves; // mask representing which adapters can be slaves in the system
            /// <summary>
            /// Four inline 256-byte paths, one per adapter up to MAX_MULTIVPU_ADAPTERS. Paths for
            /// adapters beyond ulAdapterCount carry no data.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)MAX_REGISTRY_PATH)]
            internal string cAdapterPath0; // Registry keys
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)MAX_REGISTRY_PATH)]
            internal string cAdapterPath1; // Registry keys
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)MAX_REGISTRY_PATH)]
            internal string cAdapterPath2; // Registry keys
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)MAX_REGISTRY_PATH)]
            internal string cAdapterPath3; // Registry keys
        }

        /// <summary>
        /// Slaves beyond ulNumofSlave carry no data. The slave array must hold exactly
        /// MAX_SLAVE_ADAPTERS (7) entries.
        /// </summary>
        internal struct MVPUComb
        {
            internal uint ulSize;		// Size of this structure.
            internal uint ulNumofSlave;	// No of slaves in this combination.
            /// <summary>
            /// ACTIVE_VPU2 has a fixed width, so this combination has the same layout in 32-bit and
            /// 64-bit processes.
            /// </summary>
            internal ACTIVE_VPU2 AdapterMaster;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_SLAVE_ADAPTERS)]
            internal ACTIVE_VPU2[] AdapterSlave;
            internal uint ulCombState; // pvMMR, pvlfb, dwMMR of this combination is valid or not?
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            internal UInt32[] ulPadding;					// padding area
        }

        internal struct CIMULTIVPUQUAD
        {
            internal uint ulSize;					// size of the structure
            internal uint ulFunction;				// function sub-command
            /// <summary>
            /// Pass back one Combination exactly as received in CIMULTIVPUQUADCAPS. The layouts are
            /// shared, so a copy can be used as is.
            /// </summary>
            internal MVPUComb Combination;			// Combination to be selected.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            internal UInt32[] ulPadding;			// padding area
        }
        internal struct CIMULTIVPUQUADCAPS
        {
            internal uint ulSize;					// size of the structure
            internal uint ulNumofCombo;             // No of combinations supported.
            internal uint ulMVPUState;              // MVPU State (Currently 0/1 supported)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            internal UInt32[] ulPadding;			// padding area
            /// <summary>
            /// Exactly 7 slots must be allocated. Only the first ulNumofCombo hold combinations.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_SLAVE_POSSIBLE_COMBINATION)]
            internal MVPUComb[] Combination;		// Possible combinations.
        }
        /// <summary>
        /// Uses UIntPtr for the mapped pointers, so the marshalled size differs between 32-bit and
        /// 64-bit processes. Compute ulSize at run time with Marshal.SizeOf, not as a constant.
        /// </summary>
        internal struct CIMULTIVPUSTATUS
        {
            internal uint ulSize;				// Size of this structure
            /// <summary>
            /// Bit 0 is the master and bits 1 to 3 are slaves 1 to 3, matching MVPU_ADAPTER_*
            /// masks.
            /// </summary>
            internal uint ulActiveAdapters;	// bit 0/1/2/3 indicates the AdapterOrder is master/slave_1/slave_2/slave_3
            internal uint ulPrimaryIndex;			// index of the primary VPU (in case of secondary FOG)
            internal uint ulAvailableAdapters; // This indicates the situation where we need a third VPU for sandwitch
            internal uint ulCurrentAdapter; // This indicates the situation where we need a third VPU for sandwitch
            // Master Vpu data.
            internal UIntPtr pvMMR0;
            internal uint dwlfbMCAddress0;
            internal uint dwMMR0;
            internal UIntPtr pvlfbBase0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            internal UInt32[] ulPadding0;

            // Slave Vpu-1 data
            internal UIntPtr pvMMR1;
            internal uint dwlfbMCAddress1;
            internal uint dwMMR1;
            internal UIntPtr pvlfbBase1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            internal UInt32[] ulPadding1;

            // Slave Vpu-2 data
            internal UIntPtr pvMMR2;
            internal uint dwlfbMCAddress2;
            internal uint dwMMR2;
            internal UIntPtr pvlfbBase2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            internal UInt32[] ulPadding2;

            // Slave Vpu-3 data
            internal UIntPtr pvMMR3;
            internal uint dwlfbMCAddress3;
            internal uint dwMMR3;
            internal UIntPtr pvlfbBase3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            internal UInt32[] ulPadding3;

            internal uint ulCurrentSlaves;	// This indicates the slaves in the current combination for masterd VPU.
            internal uint ulDongleConnection;  // Is Master conncected to display through dongle Tango.(display=0, dongle=1)
            /// <summary>
            /// Test with CIMVPUSTATE_* masks. P2P_APERTURE_MAPPING and P2PFLUSH_REQUIRED share bit
            /// 0x02000000, and bit 31 (ERRORGETTINGSTATUS) means the other bits are not a valid
            /// status.
            /// </summary>
            internal uint ulMVPUState;		// MVPU State (Enable/Disable/XSP_Connected)
            internal uint ulMVPUMaxFBSize;     // Maximum FB size of the MVPU group.
            internal uint ulMVPUMaxPipes;		// Maximum no of pipes of the MVPU group.
            internal uint ulDongleDisplayIndex; // Display index passing thru Tango dongle. Valid only if available.
            internal uint ulDongleCapabilities; // Tango capabilities
            internal uint ulMVPUMaxVisFBSize;  // Maximum visible FB size of the MVPU group.
            internal uint ulMVPUMaxBanks;		// Maximum banks among the group.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal UInt32[] ulPadding;					// padding area
        }
        // ulSize must be the size of the structure
        // ulMVPUState - IO - bit mask which stay populated if error
        // ulDongleConection - OUT
        // ulDongleCapabilities - OUT
        // ulActiveCombination - IN / OUT - has to be populated with one of the valid combinations you got in a CIMULTIVPUQUADCAPS structure
        internal struct CIMULTIVPUSTATUS2
        {
            /// <summary>
            /// A wrong size is rejected by the driver. Compute it with Marshal.SizeOf, because it
            /// includes the nested MVPUComb.
            /// </summary>
            internal uint ulSize;                  /// < ulSize has to be equal to the size of this structure, otherwise an error goes back
            internal uint ulMVPUState;              /// < current and setting MVPU state
            internal uint ulDongleConnection;       /// < Master connected to display through Tango (Display = 0/Tango = 1 - supportet from 3.5 and higher drivers)
            internal uint ulDongleCapabilities;     /// < Capabilities of the dongle (supportet from 3.5 and higher drivers)
            /// <summary>
            /// Private, but still marshalled in place. Removing it would shift ulPadding and break
            /// the layout.
            /// </summary>
            private MVPUComb ActiveCombination;     /// < currently selected combination.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
            internal UInt32[] ulPadding;			// padding area
        }
        internal struct CIOVLTHEATERMODE
        {
            internal UInt32 ulSize;						// size of the structure
            internal UInt32 ulFlags;					// bit-flag array indicating which fields are valid
            /// <summary>
            /// Combine CIOVLTHEATERMODE_SOURCE or FILL with STANDARD or WIDESCREEN. SOURCE and FILL
            /// reuse the values of the ENABLE flags, so read this field only as a mode mask.
            /// </summary>
            internal UInt32 ulOvlTheaterMode;			// bit-mask of overlay theater mode
            // (see CIOVLTHEATERMODE_SOURCE, CIOVLTHEATERMODE_FILL, CIOVLTHEATERMODE_STANDARD and CIOVLTHEATERMODE_WIDESCREEN)
            internal UInt32 ulOvlDisableFlags;		// bit-mask of CP conditions (0 means CP is enabled) (read-only)
            internal UInt32 ulOvlSavedSettings;		// bit-mask of saved settings (see CP_OVLTHEATER_ENABLED_*) (read-only)
            internal UInt32 ulOvlRunTimeSettings;		// bit-mask of run-time applied settings (see CP_OVLTHEATER_ENABLED_*) (write-only)
            /// <summary>
            /// A percentage, so the expected range is 0 to 100.
            /// </summary>
            internal byte ucVCropPercentage;				// portion of the picture cropped vertically (in %)
            internal byte ucHCropPercentage;				// portion of the picture cropped horizontally (in %)
            /// <summary>
            /// The two bytes after the crop percentages keep ulPadding 4-byte aligned.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            internal string ucPadding;						// eight-bit padding field
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal UInt32[] ulPadding;						// padding area
        }
        internal struct CIREGISTEREVENT
        {
            internal UInt32 ulSize;			// size of the structure
            /// <summary>
            /// One of the CIREGISTEREVENT_* ids. Add CIREGISTEREVENT_OPTION_EVENT_FOR_ALL_DEVICES
            /// in ulOptions to receive it from all devices.
            /// </summary>
            internal UInt32 ulEventId;		// id of event see CIREGISTEREVENT_
            /// <summary>
            /// A Win32 event handle owned by the caller. Keep it open while registered, and
            /// unregister before closing it.
            /// </summary>
            internal IntPtr ulEventHandle;	// windows event handle
            internal UInt32 ulInterruptBitmap;	// reserved
            internal UInt32 ulOptions;			// Options
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            internal UInt32[] ulPadding;	// padding area
        }
        internal struct CIROTATION
        {
            internal UInt32 ulSize;			// size of the structure
            internal UInt32 ulDesktopResolutionCx;	// the desktop horizontal resolution
            internal UInt32 ulDesktopResolutionCy; 	// the desktop vertical resolution
            internal UInt32 ulBpp;			// desktop pixel depth
            /// <summary>
            /// One of CIROTATION_ANGLE0 to 270, counted in quarter turns from 0 to 3. For example,
            /// 2 means 180 degrees.
            /// </summary>
            internal UInt32 ulRotationAngle;		// the angle of rotation
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
            internal UInt32[] ulPadding;   	// padding area
        }
        // This structure is used to set adapter speedat later stage.
        internal struct CISETADAPTERSPEED
        {
            internal UInt32 ulSize;		// size of the structure
            /// <summary>
            /// CISETADAPTERSPEED_SPEEDFLAGS marks adapterSpeedFlags as valid, and
            /// CISETADAPTERSPEED_SPEED marks ulAdapterSpeed as valid. Fields whose bit is clear are
            /// not used.
            /// </summary>
            internal UInt32 ulFlags;	// flag specifies the adapter speed field
            internal CIADAPTERSPEEDFLAGS adapterSpeedFlags;	// value specifies the adapter speed field for forcing to set
            /// <summary>
            /// Either ADPATER_SPEED_HIGH (1) or ADAPTER_SPEED_LOW (2).
            /// </summary>
            internal UInt32 ulAdapterSpeed; // value specifies the adapter speed
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            internal UInt32[] ulPadding;	// padding area
        }
        // This structure is used to set CAL targets from the CU to the COD CI.
        // The caller populate a pointer to set appropriate ulSize and  ulNumSelectedTargets
        // and fills up targets in ulSelectedTargets having added with indication
        // of CAL capabilities.
        internal struct CISETCALTARGET
        {
            internal UInt32 ulSize;	// size of the structure
            /// <summary>
            /// At most MAX_CAL_TARGETS (8). Only that many leading entries of ulSelectedTargets are
            /// read.
            /// </summary>
            internal UInt32 ulNumSelectedTargets; // number of selected target for the device
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_CAL_TARGETS)]
            internal UInt32[] ulSelectedTargets; // selected targets for the adapter
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            internal UInt32[] ulPadding; // padding area
        }
        /// <summary>
        /// Generic 8-byte reply for escapes that return a single value. ulSize must be 8.
        /// </summary>
        internal struct CIULONG
        {
            internal UInt32 ulSize;	// size of the structure
            internal UInt32 ulData;	// 32-bit return data
        }
        internal struct CIUSERSELECTIONS
        {
            internal UInt32 ulSize;							// size of the structure
            internal UInt32 ulFlags;						// bit-flag field indicating which sub-command is being invoked (see CIUSERSELECTIONS_FLAG_*)
            /// <summary>
            /// Only the first ulNumberOfSelections of the 32 slots in ulSelections hold options.
            /// </summary>
            internal UInt32 ulSelectionId;					// which selection to work with or query (see CIUSERSELECTIONS_*)
            internal UInt32 ulSelectionIndex;					// the index of the selection
            internal UInt32 ulNumberOfSelections;			// number of available selection option
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            internal UInt32[] ulSelections;						// all supported available options for the specific selection
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
            internal UInt32[] ulPadding;						// padding area
        }
        //.the CIVIDEOBIOSINFO structure
        internal struct CIVIDEOBIOSINFO
        {
            internal UInt32 ulSize;				// size of the structure
            /// <summary>
            /// Request fields with CIVIDEOBIOSINFOFLAG_* bits. The ulType result is one of
            /// CIVIDEOBIOSINFOTYPE_*.
            /// </summary>
            internal UInt32 ulFlags;			// bit-flag fields which user needs to get (see CIVIDEOBIOSINFOTYPE_*)
            internal UInt32 ulType;				// overall video BIOS type (legacy or ATOMBIOS)
            /// <summary>
            /// The string fields are fixed ANSI buffers of 24, 64, 24 and 20 bytes, each holding
            /// one character less as text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            internal string ucVersion;			// ascii video BIOS version
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            internal string ucPartNumber;		// ascii video BIOS part number
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            internal string ucDate;				// ascii video BIOS build date
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            internal string ucVramTypeString;	// ascii video BIOS's default Vram type string
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            internal UInt32[] ulPadding;				// padding area
        }
        //.the CIVLDMODEGET structure
        internal struct CIVLDMODEGET
        {
            internal UInt32 ulSize;							// size of the structure
            internal UInt32 ulFlags;						// bit-flag fields which user needs to get
            internal UInt32 ulVLDMode;						// VLD mode - disable/enable
            /// <summary>
            /// Bit n marks device n. There are 16 devices per MAX_VLD_DEVICE, so only the low 16
            /// bits apply.
            /// </summary>
            internal UInt32 ulVLDParticipants;					// the participant bitmask
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_VLD_DEVICE)]
            internal UInt32[] sulVLDParticipants;					// The participant array created by CU, the array is only valid when returning CIVLDMODEGET_ERR_PARTICIPANTCOUNT
            internal UInt32 ulVLDCandidates;					// the candidate bitmask - only valid in the second CIVLDMODEGET call
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_VLD_DEVICE)]
            internal UInt32[] sulVLDCandidates;					// The candidate array create by the CU, the array is only valid in the second CIVLDMODEGET call
            /// <summary>
            /// One of CIVLDMODERETCODE_*, where 0 is OK. This result is separate from the ExtEscape
            /// return.
            /// </summary>
            internal UInt32 ulRetCode;						// Retcode from VLD mode get
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            internal UInt32[] ulPadding;						// padding area
            /// <summary>
            /// The 16 path fields correspond one to one with device bits 0 to 15. Each path holds
            /// at most 255 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath00;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath01;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath02;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath03;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath04;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath05;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath06;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath07;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath08;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath09;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath10;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath11;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath12;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath13;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath14;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string ucDevicePath15;
        }
        //.the CIVLDMODESET structure
        internal struct CIVLDMODESET
        {
            internal UInt32 ulSize;							// size of the structure
            internal UInt32 ulFlags;						// bit-flag fields which user needs to get
            internal UInt32 ulVLDMode;						// VLD mode - disable/enable
            internal UInt32 ulVLDParticipants;					// the participant bitmask
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_VLD_DEVICE)]
            internal UInt32[] sulVLDParticipants;					// The participant array created by CU, the array is only number in ulVLDParticipants
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            internal UInt32[] ulPadding;						// padding area
        }
        internal struct CIWSINFO
        {
            internal UInt32 ulSize;			// size of the structure
            internal UInt32 ulFlags;		// bit flags for dynamically settable information(only WSCAPS only in current released version)
            internal UInt32 ulWSCaps1;		// CIWSCAPS1_GDI_API etc
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            internal UInt32[] ulPadding;	// padding area
        }

        /// <summary>
        /// The driver writes ulSupported in place, so the command goes through the ref input
        /// buffer.
        /// </summary>
        internal struct CWDDECMD_CALSUPPORT
        {
            internal CWDDECMD cmd;//: (Input)  See CWDDECMD definition for a description of the structure elements. 
            /// <summary>
            /// Decode the CAL capability bits: lanes = (v &amp; CALCAP_LANES_MASK) &gt;&gt; 16, and
            /// group = (v &amp; CALCAP_GROUP_MASK) &gt;&gt; 20. For example, 0x80230001 is capable
            /// and enabled, with lanes 3 and group 2.
            /// </summary>
            internal UInt32 ulSupported; // (Out) comprises flag defines that define the availability of some functionality as well as a number of External Target related variables (see CIULONG_CAL_STATUS...)
        }
        internal struct CWDDECMD_CI2DEVICESIN1ADAPTER
        {
            internal CWDDECMD cmd;
            internal CI2DEVICESIN1ADAPTER InAndOut;
        }
        internal struct CWDDECMD_CIACEASPECT
        {
            internal CWDDECMD cmd;
            internal CIACEASPECT InAndOut;
        }
        internal struct CWDDECMD_CIADAPTERSPEED
        {
            internal CWDDECMD cmd;
            internal CISETADAPTERSPEED InAndOut;
        }
        /// <summary>
        /// The payload is CISETCALTARGET, not CICALSTATUS, even though both go with
        /// CWDDECI_CAL_STATUS.
        /// </summary>
        internal struct CWDDECMD_CICALSTATUS
        {
            internal CWDDECMD cmd;
            internal CISETCALTARGET InAndOut;
        }
        internal struct CWDDECMD_CIDRIVERCAPS
        {
            internal CWDDECMD cmd;
            internal CIDRIVERCAPS InAndOut;
        }
        internal struct CWDDECMD_CIDRIVERDUMP
        {
            internal CWDDECMD cmd;
            internal CIDRIVERDUMP InAndOut;
        }
        internal struct CWDDECMD_CIGETADAPTERINDEX
        {
            internal CWDDECMD cmd;
            internal CIGETADAPTERINDEX InAndOut;
        }

        /// <summary>
        /// Public, unlike the other wrappers, yet it is built from public nested structs and both
        /// fields are laid out the same.
        /// </summary>
        public struct CWDDECMD_CIHIDEMODESET
        {
            public CWDDECMD cmd;
            public CIHIDEMODESET InAndOut;
        }

        internal struct CWDDECMD_CIMOUSEORIENTATION
        {
            internal CWDDECMD cmd;
            internal CIMOUSEORIENTATION InAndOut;
        }
        internal struct CWDDECMD_CIMULTIVPU
        {
            internal CWDDECMD cmd;
            internal CIMULTIVPU InAndOut;
        }
        internal struct CWDDECMD_CIMULTIVPUQUAD
        {
            internal CWDDECMD cmd;
            internal CIMULTIVPUQUAD InAndOut;
        }
        internal struct CWDDECMD_CIOVLTHEATERMODE
        {
            internal CWDDECMD cmd;
            internal CIOVLTHEATERMODE InAndOut;
        }
        internal struct CWDDECMD_CIREGISTEREVENT
        {
            internal CWDDECMD cmd;
            internal CIREGISTEREVENT InAndOut;
        }
        internal struct CWDDECMD_CIROTATION
        {
            internal CWDDECMD cmd;
            internal CIROTATION InAndOut;
        }
        internal struct CWDDECMD_CISUPPORTED
        {
            internal CWDDECMD cmd;
            /// <summary>
            /// A single 32-bit value follows the header. The whole struct is 20 bytes.
            /// </summary>
            internal UInt32 InAndOut;
        }
        internal struct CWDDECMD_CIUSERSELECTIONS
        {
            internal CWDDECMD cmd;
            internal CIUSERSELECTIONS InAndOut;
        }
        internal struct CWDDECMD_CIVIDEOBIOSINFO
        {
            internal CWDDECMD cmd;
            internal CIVIDEOBIOSINFO InAndOut;
        }
        internal struct CWDDECMD_CIVLDMODESET
        {
            internal CWDDECMD cmd;
            internal CIVLDMODESET InAndOut;
        }
        internal struct CWDDECMD_CIWSINFO
        {
            internal CWDDECMD cmd;
            internal CIWSINFO InAndOut;
        }
        #endregion
    }
}
