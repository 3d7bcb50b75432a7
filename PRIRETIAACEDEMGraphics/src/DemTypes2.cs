/*
 * More DEM enums and data structs: driver status and caps bits for the LH CI escapes, power-mode
 * and overdrive data, multi-VPU and quad-VPU state, adapter info in a narrow and a wide form, and
 * TV adjustment items. Enum values come from Gdi32APICI, Gdi32APIDI, User32API and DemBase
 * constants or from fixed literals. The structs hold no logic. Their arrays and List<T> fields
 * start null, and copying a struct copies only the reference, so two copies share the same array
 * or list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Driver status of the LH CI escapes; the values follow the CWDDECI_* status codes.
    /// </summary>
    internal enum EDISPLAY
    {
        /// <summary>
        /// A raw status cast to EDISPLAY gives a name only for these three outcomes; any other code
        /// stays an unnamed value.
        /// </summary>
        DH_STATUS_OK = (int)Gdi32APICI.CWDDECI_OK,
        DH_ERROR_NOT_SUPPORTED = (int)Gdi32APICI.CWDDECI_NOTSUPPORTED,
        DH_ERROR_INVALID_VIDEO_PARAMETERS = (int)Gdi32APICI.CWDDECI_ERR_BADINPUT,
    }

    /// <summary>
    /// The bit is tested in ulDriverCaps1 with (caps &amp;
    /// (uint)CI_DV_FORCE_HIGH_PERFORMANCE_3DCLOCKS) != 0.
    /// </summary>
    internal enum ENUM_DRIVER_SYSTEM_CAPS : uint
    {
        // A bit of CIDRIVERCAPS.ulDriverCaps1 that no other caps name uses; the value is a free choice.
        CI_DV_FORCE_HIGH_PERFORMANCE_3DCLOCKS = 0x00000400,
    }

    /// <summary>
    /// TriggerPowerSourceID sits beside the array, not in it. If the array has
    /// DI_EVENTPOWERMODE_INDEX entries, indices 0 to 2 line up with the driver's sEventPowerMode0
    /// to 2.
    /// </summary>
    public struct EventPowerModeEverythingStruct
    {
        public EventPowerModeStruct[] EventPowerMode;
        public uint TriggerPowerSourceID;
    }

    public struct EventPowerModeStruct
    {
        /// <summary>
        /// Number of event slots in Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING (sEventPowerMode0 to 2).
        /// </summary>
        public const int DI_EVENTPOWERMODE_INDEX = 3;

        public uint PowerSourceID;
        public uint EventData;
        public uint PowerMode;
        public uint ValidPowerModes;
        public uint DefaultPowerModes;
    }

    public struct FanSpeedInfo
    {
        public int speedType;
        public bool ReadSupport;
        public bool WriteSupport;
        public int MaxSpeed;
        public int MinSpeed;
        public int CurrentSpeed;
        public int DefaultSpeed;
        public int SpeedControlMode;
    }

    public struct ForceModeInfoStruct
    {
        /// <summary>
        /// Each of the three forced modes has its own Supported and Enabled pair, and a default
        /// instance reports all six as false.
        /// </summary>
        public ForceModeItem Force720p;
        public ForceModeItem Force1080i;
        public ForceModeItem Force1080p;

        public struct ForceModeItem
        {
            public bool Supported;
            public bool Enabled;
        }
    }

    internal enum GdiResultType
    {
        // No device context could be created for the display; the same value as DemBase.HDC_NULL_ERROR.
        GDI_ERROR_DEVICE_NOT_FOUND = DemBase.HDC_NULL_ERROR,
    }

    public struct LCDDDCStruct
    {
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
    }

    /// <summary>
    /// Step is kept with the range, but nothing in the struct keeps CurLevel or DefLevel between
    /// Min and Max.
    /// </summary>
    public struct Level
    {
        public int CurLevel;
        public int DefLevel;
        public int Max;
        public int Min;
        public int Step;
    }

    /// <summary>
    /// Same number as ADLEngine.ADLRetCode.ADL_NOT_SUPPORTED, since both come from
    /// CWDDE_ERR_UNSUPPORTED.
    /// </summary>
    internal enum Look
    {
        // The driver's "unsupported" status (CWDDE_ERR_UNSUPPORTED).
        ADL_INVALID_FEATURE = (int)Gdi32APIDI.CWDDE_ERR_UNSUPPORTED,
    }

    /// <summary>
    /// NoOfProperties is stored beside DeIntLacingProperties and is not tied to the array length. A
    /// default instance has a null array and a count of 0.
    /// </summary>
    public struct MMDeIntLacingDataStruct
    {
        public MMDeIntLacingPropertyStruct[] DeIntLacingProperties;
        public int CurrentMethod;
        public int TemporaryMethod;
        public int NoOfProperties;
    }

    public struct MMDeIntLacingPropertyStruct
    {
        public int DeIntMethod;
        public int PreferenceOrder;
        public bool Supported;
    }

    public struct MMOverlayDataStruct
    {
        /// <summary>
        /// The values are float, so the range and Step can be fractional. MMOverlaySetDataStruct
        /// carries only the item index and the new CurrentValue.
        /// </summary>
        public float TemporaryValue;
        public float CurrentValue;
        public float DefaultValue;
        public float MaxValue;
        public float MinValue;
        public bool OverlayAdjustable;
        public int OverlayItemIndex;
        public float Step;
    }

    public struct MMOverlaySetDataStruct
    {
        public int OverlayItemIndex;
        public float CurrentValue;
    }

    /// <summary>
    /// Embedded in Gdi32APIVA.VIDEOCAPSDATA; no field of it is read by this library.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MMVideoCapsStruct
    {
    }

    public struct MMVideoDataStruct
    {
        public float TemporaryValue;
        public float CurrentValue;
        public float DefaultValue;
        public float MaxValue;
        public float MinValue;
        public bool VideoAdjustable;
        public int VideoItemIndex;
        public float Step;
        /// <summary>
        /// Enable is a uint here, while MMVideoSetDataStruct.Enabled is a bool, so copying one into
        /// the other takes an explicit conversion such as Enabled = Enable != 0.
        /// </summary>
        public uint Enable;
    }

    /// <summary>
    /// Embedded in Gdi32APIVA.VIDEOCAPSDATA; no field of it is read by this library.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MMVideoGenericCapsStruct
    {
    }

    public struct MMVideoSetDataStruct
    {
        public int VideoItemIndex;
        public float CurrentValue;
        public bool Enabled;
    }

    internal enum ModeChangePurpose
    {
        FOR_INIT_SYSTEM = 0,
        FOR_DETACH_DEVICES = 1,
        FOR_ATTACH_OR_MODE_CHANGE_DEVICE = 2,
        FOR_SAVE_MODE_TO_REGISTRY = 3,
    }

    /// <summary>
    /// PossibleSlaves and PossibleMasters are null until allocated and have no count fields of
    /// their own, so their Length is their count.
    /// </summary>
    public struct MultiVPUInfoStruct
    {
        public bool Supported;
        public bool CurrentStatus;
        public int CurrentSlaveIndex;
        public int DeviceIndex;
        public int State;
        public int MaxFBSize;
        public int MaxVisFBSize;
        public int MaxPipes;
        public int MaxBanks;
        public int[] PossibleSlaves;
        public int[] PossibleMasters;
        public bool DefaultStatus;
    }

    public struct ODParameterRange
    {
        public int Max;
        public int Min;
        public int Step;
    }

    /// <summary>
    /// Holds the Min, Max and Step for the same three quantities that ODPerformanceLevel holds as
    /// single values.
    /// </summary>
    public struct ODParameters
    {
        public ODParameterRange CoreClockRange;
        public ODParameterRange MemoryClockRange;
        public ODParameterRange CoreVoltageRange;
    }

    public struct ODPerformanceLevel
    {
        public int CoreClock;
        public int MemoryClock;
        public int CoreVoltage;
    }

    /// <summary>
    /// OS orientation, compared with DEVMODE.dmDisplayOrientation (the DMDO_* values).
    /// </summary>
    internal enum Orientation
    {
        /// <summary>
        /// Shares member names with Angle but not values: in the Windows API DMDO_90 is 1, while
        /// Angle.Rotate90 is 90. Casting one enum to the other therefore gives the wrong rotation.
        /// </summary>
        Rotate0 = User32API.DMDO_DEFAULT,
        Rotate90 = User32API.DMDO_90,
        Rotate180 = User32API.DMDO_180,
        Rotate270 = User32API.DMDO_270,
    }

    /// <summary>
    /// Values follow OSTypeCodeConst: below 2 selects the XP driver family, 2 and above the LH one.
    /// </summary>
    internal enum OSType
    {
        /// <summary>
        /// By the rule above, LXUNKNOWN (-1), LXBIT32 (0) and L32BIT (1) fall below 2 and select
        /// the XP family, while L64BIT (2) and LXBIT64 (3) select LH. An unknown OS therefore goes
        /// the XP way.
        /// </summary>
        LXUNKNOWN = -1,
        LXBIT32 = 0,
        L32BIT = 1,
        L64BIT = 2,
        LXBIT64 = 3,
    }

    public struct Overdrive3ClockInfo
    {
        public uint DefaultClock;
        public uint CurrentClock;
        public uint MaxClock;
        public uint MinClock;
        public uint Step;
        public uint RequestedClock;
    }

    public struct Overdrive3StateStruct
    {
        public bool For3DOnly;
        public bool VPURecovery;
        public bool TheremalProtection;
        public bool CanChangeMemAndCoreClock;
        public bool For3DOnlyFixed;
    }

    /// <summary>
    /// NumberOfPowerStates is stored apart from PowerState.Length, and the struct does not tie
    /// them. Reserved is an array that is null until allocated.
    /// </summary>
    public struct OverdriveAdapterPowerCapsStruct
    {
        public OverdrivePowerState[] PowerState;
        public uint APIVersion;
        public uint NumberOfPowerStates;
        public uint Flags;
        public uint OverdriveThermalController;
        public uint OverdriveInterruptBitmap;
        public uint[] Reserved;
    }

    public struct OverdriveClockInfo
    {
        public uint DefaultClock;
        public uint CurrentClock;
        public uint MaxClock;
        public uint MinClock;
    }

    public struct OverdrivePowerState
    {
        public uint Flags;
        public uint MemoryClock;
        public uint CoreClock;
        public uint RefreshRate;
    }

    public struct PMOverdriveClockInfo
    {
        public uint DefaultClock;
        public uint RequestedClock;
        public uint MaxClock;
        public uint MinClock;
        public uint Step;
        public uint CurrentClock;
    }

    /// <summary>
    /// The narrow form of the adapter info. Compared with PRIRETIAAdapterInfoExtDataStruct,
    /// MemorySize is uint instead of ulong, CoreClock and MemoryClock are int instead of ulong, and
    /// BusType is uint instead of int. Copying from the wide form takes explicit casts, which wrap
    /// in an unchecked context: a MemorySize of 5,000,000,000 becomes 5,000,000,000 − 4,294,967,296
    /// = 705,032,704.
    /// </summary>
    public struct PRIRETIAAdapterInfoDataStruct
    {
        public ushort DeviceID;
        public ushort Revision;
        public uint FamilyID;
        public uint FbMemorySize;
        public uint MemorySize;
        public uint MemoryType;
        public string MemoryTypeString;
        public int CoreClock;
        public int MemoryClock;
        public uint SubsystemID;
        public bool Headless;
        public string DriverPath;
        public uint AdapterID;
        public int NoOfControllers;
        public int NoOfAssociatedAdapters;
        public int[] AssociatedAdapters;
        public int ASICPlatform;
        public bool IsWorkstation;
        public bool IsFireMV;
        public bool IsMultifunction;
        public bool IsPseudoLargeDesktopSupport;
        public bool IsUMAFrameBufferSupport;
        public uint BusType;
        public uint CurrentPCIELaneWidth;
        public uint MaxPCIELaneWidth;
        public uint CurrentAGPSpeed;
        public uint SupportedAGPSpeed;
        public uint AGPSpeedRange;
        public bool IsSmartgartInstalled;
        public ushort NBVendorID;
        public ushort NBDeviceID;
        public ushort SBVendorID;
        public ushort SBDeviceID;
        public string VideoBIOSVersion;
        public string VideoBIOSPartNumber;
        public string VideoBIOSDate;
    }

    /// <summary>
    /// The wide form adds shader pipe, render backend, UMA, HT link and sideport fields and
    /// MaxDpmTotalMemoryBandwidth to the fields of the narrow form.
    /// </summary>
    public struct PRIRETIAAdapterInfoExtDataStruct
    {
        public ushort DeviceID;
        public ushort Revision;
        public uint FamilyID;
        public uint FbMemorySize;
        public ulong MemorySize;
        public uint MemoryType;
        public string MemoryTypeString;
        public ulong CoreClock;
        public ulong MemoryClock;
        public uint SubsystemID;
        public bool Headless;
        public uint AvailQuadShaderPipes;
        public uint MaxQuadShaderPipes;
        public uint ParamCacheEntriesPerQuadPipe;
        public uint NumHwGfxContexts;
        public uint MaxRbNumber;
        public uint ActiveRbNumber;
        public uint EnabledRbMask;
        public uint BootUpUMAClock;
        public uint BootUpSidePortClock;
        public uint UMAChannelNumber;
        public uint HTLinkFreq;
        public uint MaxHTLinkWidth;
        public uint FBSideportSize;
        public string DriverPath;
        public uint AdapterID;
        public int NoOfControllers;
        public int NoOfAssociatedAdapters;
        public int[] AssociatedAdapters;
        public int ASICPlatform;
        public bool IsWorkstation;
        public bool IsFireMV;
        public bool IsMultifunction;
        public bool IsPseudoLargeDesktopSupport;
        public bool IsUMAFrameBufferSupport;
        public int BusType;
        public uint CurrentPCIELaneWidth;
        public uint MaxPCIELaneWidth;
        public uint CurrentAGPSpeed;
        public uint SupportedAGPSpeed;
        public uint AGPSpeedRange;
        public bool IsSmartgartInstalled;
        public ushort NBVendorID;
        public ushort NBDeviceID;
        public ushort SBVendorID;
        public ushort SBDeviceID;
        public string VideoBIOSVersion;
        public string VideoBIOSPartNumber;
        public string VideoBIOSDate;
        public uint MaxDpmTotalMemoryBandwidth;
    }

    /// <summary>
    /// Most arrays have a count field beside them (NumControllersInTheAdater, NumSupportedDisplays,
    /// NumUnConnectedDisplays, NumOffConnectedDisplays), and nothing in the struct ties those
    /// counts to the array lengths. Link has no count field, so its Length is its count.
    /// </summary>
    public struct PRIRETIADisplaysManagerInfoDataStruct
    {
        public ControllerDataStruct[] Cd;
        public int NumControllersInTheAdater;
        public Displays[] DisplayList;
        public int NumSupportedDisplays;
        public int[] UnConnectedDisplays;
        public int NumUnConnectedDisplays;
        public int[] OffConnectedDisplays;
        public int NumOffConnectedDisplays;
        public PRIRETIA.ACE.ACE.Graphics.DisplaysManager.Shared.Links[] Link;
    }

    /// <summary>
    /// Holds only a default and a current value, with no range; PXPowerTransition is the same pair
    /// as bools.
    /// </summary>
    public struct PXPowerAssignment
    {
        public int DefaultValue;
        public int CurrentValue;
    }

    public struct PXPowerTransition
    {
        public bool DefaultValue;
        public bool CurrentValue;
    }

    internal enum QUADOPER
    {
        Get = 0,
        GetSlave = 1,
        Set = 2,
    }

    /// <summary>
    /// QUADVPUERROR and QUADVPUOK are DEM results; the others are failure bits of the driver's
    /// combination and MVPU state words, beside QUADVPUSTATUS.QUADVPUSTATUS_ACTIVE (bit values are a free choice).
    /// </summary>
    internal enum QUADVPUERRORS
    {
        /// <summary>
        /// The failure bits run from 0x2 to 0x40, one bit each, and none overlaps
        /// QUADVPUSTATUS_ACTIVE (0x1). A word of 0x5 therefore holds ACTIVE and
        /// QUADVPUQUADTOPOFAILED together. QUADVPUERROR is -1, with all bits set, so an AND test
        /// against any failure bit succeeds on it.
        /// </summary>
        QUADVPUERROR = -1,
        QUADVPUOK = 0,
        QUADVPUNOSLAVEATTACHED = 0x00000002,
        QUADVPUQUADTOPOFAILED = 0x00000004,
        QUADVPUINCONSISTENTCONFIG = 0x00000008,
        QUADVPUSLAVEFAILURE = 0x00000010,
        QUADVPUOTHERFAILURE = 0x00000020,
        QUADVPUMISSINGDONGLE = 0x00000040,
    }

    public struct QuadVPUInfoStruct
    {
        /// <summary>
        /// Both lists are null until created. Copying the struct shares them, so an item added
        /// through one copy shows up in the other.
        /// </summary>
        public List<SlaveComboStruct> PossibleSlaveCombinations;
        public bool CurrentState;
        public int ErrorCode;
        public bool Supported;
        public List<int> CurrentSlaveIndexList;
    }

    internal enum QUADVPUSTATUS : uint
    {
        QUADVPUSTATUS_ACTIVE = 0x00000001,
    }

    internal enum RegistryAccessType
    {
        atLocalMachine = 0,
        atCurrentUser = 1,
    }

    /// <summary>
    /// DEM_FAILED has the same number as QUADVPUERRORS.QUADVPUERROR, and DEM_OK the same number as
    /// QUADVPUOK.
    /// </summary>
    internal enum RETURN_VALUES
    {
        DEM_OK = 0,
        DEM_FAILED = -1,
    }

    /// <summary>
    /// No StructLayout is written, but C# structs default to sequential layout. The four ushorts
    /// therefore lie in order as 8 bytes, Reserved included.
    /// </summary>
    public struct RGBTRPL16
    {
        public ushort RgbtRed;
        public ushort RgbtGreen;
        public ushort RgbtBlue;
        public ushort Reserved;
    }

    public struct SingleItemBoolStruct
    {
        public bool Adjustable;
        public bool CurrentValue;
        public bool DefaultValue;
    }

    public struct SingleItemEnumStruct
    {
        public bool Adjustable;
        public int CurrentValue;
        public int DefaultValue;
    }

    public struct SingleItemGenStruct
    {
        public bool Adjustable;
        public int CurrentValue;
        public int DefaultValue;
        public int MaxValue;
        public int MinValue;
        public int Step;
    }

    public struct SingleItemRangeBitVectorStruct
    {
        public bool Adjustable;
        public int CurrentValue;
        public int DefaultValue;
        /// <summary>
        /// An int bit vector; with bit 31 set the value reads as negative, so a sign check does not
        /// show which bits are set.
        /// </summary>
        public int SuppportedRangeBitVector;
    }

    public struct SlaveComboStruct
    {
        /// <summary>
        /// AdapterIndexList is null until created. The Sub* fields describe this one combination,
        /// apart from the totals in QuadVPUInfoStruct.
        /// </summary>
        public List<int> AdapterIndexList;
        public int SubErrorCode;
        public bool SubState;
        public bool SubSupported;
    }

    public struct SmartgartDataStruct
    {
        public bool AGPRead;
        public bool AGPWrite;
        public bool FastWrite;
        public bool PCIRead;
        public bool PCIWrite;
        public bool IsFastWriteSupport;
        public int AGPSpeedSupport;
        public int AGPSpeed;
        public int AGPSpeedRange;
    }

    public struct TV2DDCStruct
    {
        public bool Supported;
        public string DisplayName;
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
    }

    public struct TV2DisplayLimitsInfoStruct
    {
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
        public int UsePRIRETIAOverride;
    }

    public struct TV2InfoSizeAndPosStruct
    {
        public bool Adjustable;
        public SizeItem ScreenSizeVertical;
        public SizeItem ScreenSizeHorizontal;
        public PosItem ScreenPosVertical;
        public PosItem ScreenPosHorizontal;

        /// <summary>
        /// Lists CurrentValue before the range, unlike the CV2 and DFP2 versions. Field order
        /// matters only if the struct is marshalled, not for assigning fields by name.
        /// </summary>
        public struct SizeItem
        {
            public bool Adjustable;
            public int CurrentValue;
            public int DefaultValue;
            public int MaxValue;
            public int MinValue;
            public int Step;
        }

        public struct PosItem
        {
            public bool Adjustable;
            public int CurrentValue;
            public int DefaultValue;
        }
    }

    /// <summary>
    /// Holds the same items as TVInfoStruct without the screen size and position items, and uses
    /// the TV2 item types instead.
    /// </summary>
    public struct TV2InfoStruct
    {
        public TV2SingleItemRangeBitVectorStruct Saturation;
        public TV2SingleItemRangeBitVectorStruct Contrast;
        public TV2SingleItemRangeBitVectorStruct Overscan;
        public TV2SingleItemRangeBitVectorStruct SingalStandard;
        public TV2SingleItemBoolStruct MultimediaPassThru;
        public TV2SingleItemRangeBitVectorStruct VideoFormat;
        public TV2SingleItemRangeBitVectorStruct LumaFlickerRemoval;
        public TV2SingleItemRangeBitVectorStruct FilterControlSVideo;
        public TV2SingleItemRangeBitVectorStruct FilterControlComp;
        public TV2SingleItemRangeBitVectorStruct DotCrawl;
    }

    public struct TV2SingleItemBoolStruct
    {
        public bool Adjustable;
        public bool CurrentValue;
        public bool DefaultValue;
    }

    public struct TV2SingleItemEnumStruct
    {
        public bool Adjustable;
        public int CurrentValue;
        public int DefaultValue;
    }

    public struct TV2SingleItemGenStruct
    {
        public bool Adjustable;
        public int CurrentValue;
        public int DefaultValue;
        public int MaxValue;
        public int MinValue;
        public int Step;
    }

    public struct TV2SingleItemRangeBitVectorStruct
    {
        public bool Adjustable;
        public int CurrentValue;
        public int DefaultValue;
        public int SuppportedRangeBitVector;
    }

    public struct TVDDCStruct
    {
        public bool Supported;
        public string DisplayName;
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
    }

    public struct TVDisplayLimitsInfoStruct
    {
        public int MaxResolutionX;
        public int MaxResolutionY;
        public int MaxRefreshRate;
        public int UsePRIRETIAOverride;
    }

    /// <summary>
    /// Screen sizes carry a range and positions only a default and current value, as in
    /// TV2InfoSizeAndPosStruct; MultimediaPassThru is a switch; the other items are bit-vector ranges.
    /// </summary>
    public struct TVInfoStruct
    {
        public SingleItemRangeBitVectorStruct Saturation;
        public SingleItemRangeBitVectorStruct Contrast;
        public SingleItemGenStruct ScreenSizeVertical;
        public SingleItemGenStruct ScreenSizeHorizontal;
        public SingleItemEnumStruct ScreenPosVertical;
        public SingleItemEnumStruct ScreenPosHorizontal;
        public SingleItemRangeBitVectorStruct Overscan;
        public SingleItemRangeBitVectorStruct SignalStandard;
        public SingleItemBoolStruct MultimediaPassThru;
        public SingleItemRangeBitVectorStruct VideoFormat;
        public SingleItemRangeBitVectorStruct LumaFlickerRemoval;
        public SingleItemRangeBitVectorStruct FilterControlSVideo;
        public SingleItemRangeBitVectorStruct FilterControlComp;
        public SingleItemRangeBitVectorStruct DotCrawl;
    }

    public struct VeryLargeDesktopInfoStruct
    {
        public bool Supported;
        public int RetCode;
        public bool DefaultStatus;
        public int Mode;
        public int[] CurrentParticipants;
        public bool CurrentStatus;
    }

    /// <summary>
    /// Has no fields, so every instance equals default(XY).
    /// </summary>
    public struct XY
    {
    }
}
