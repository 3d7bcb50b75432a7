/*
 * Wraps the Win32 ExtEscape entry point in gdi32.dll so that power-management requests can be sent
 * through a device context and their results read back into typed structs. Named uint constants
 * supply the request codes, return codes, feature selectors and flag bits that travel inside those
 * structs. A caller fills a command header (CWDDECMD), alone or as the cmd field of a wrapper
 * struct, and calls an ExtEscapeX overload. The overload is chosen by the input and output struct
 * types. Each ExtEscapeX logs the request through DemTracing when tracing is enabled, calls the
 * private ExtEscape import with the same arguments, logs the result and output, and returns the
 * raw native result unchanged. The class holds no mutable state, so calls share nothing but the
 * device context handle the caller passes in.
 */
using System.Runtime.InteropServices;
using System;
using PRIRETIA.ACE.DEM.ApiTracing;
#pragma warning disable 1591
namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This class contains Power Management specific constants and structs. The Gdi32 ExtEscape
    /// functionality is exposed to DDE by pInvoking the native Gdi32.dll functionality through
    /// ExtEscape x overloads internal to this class.
    /// </summary>
    /// <remarks>
    /// NOTICE: All unmanaged GDI functionality used by Power Management needs to be exposed via internals
    /// in this class. 
    /// </remarks>
    abstract internal partial class Gdi32APIPM
    {
        #region Constants
        /// <summary>
        /// Major and minor are both 1. CWDDEPM_VERSION returns a version as two 16-bit fields, so
        /// comparing one of those ushort values with these uint constants widens the ushort first;
        /// for example, a usMajorVersion of 1 equals CWDDEPM_VERSION_MAJOR.
        /// </summary>
        internal const uint CWDDEPM_VERSION_MINOR = 1;
        internal const uint CWDDEPM_VERSION_MAJOR = 1;
        //
        // Display Engine Power Manager / Direct Display Escape usage.
        // 
        internal const uint Control_Config_CWDDEPM              = 0x7306;
        /// <summary>
        /// The request codes sit in the 0xC0000 range. The ExtEscapeX overloads take the code they
        /// trace from the command header's ulEscape32 field, not from nEscape, so a header holding
        /// some other value is traced under that value whatever escape is actually sent.
        /// </summary>
        internal const uint CWDDEPM_GetVersion                  = 0xC0000;
        internal const uint CWDDEPM_GetFeatureStatus            = 0xC0001;
        internal const uint CWDDEPM_SetFeatureStatus            = 0xC0002;
        internal const uint CWDDEPM_GetCurrentClocks            = 0xC0003;
        internal const uint CWDDEPM_GetCurrentSoftwareControl   = 0xC0004;
        internal const uint CWDDEPM_GetConfigurablePowerSources = 0xC0005;
        internal const uint CWDDEPM_GetPowerSourceStateMapping  = 0xC0006;
        internal const uint CWDDEPM_SetPowerSourceStateMapping  = 0xC0007;
        internal const uint CWDDEPM_SetPowerSourceBatteryLevel  = 0xC0008;
        internal const uint CWDDEPM_GetPowerSourceBatteryLevel  = 0xC0009;
        internal const uint CWDDEPM_GetCurrentPowerSavingState  = 0xC000A;
        internal const uint CWDDEPM_GetUserState                = 0xC000B;
        internal const uint CWDDEPM_SetUserState                = 0xC000C;
        /// <summary>
        /// The codes step from 0xC000C straight to 0xC000E. These values are fixed numbers shared
        /// with the native side, so they must stay as written and must not be renumbered into a
        /// neat sequence.
        /// </summary>
        internal const uint CWDDEPM_NotifyEvent                 = 0xC000E;
        internal const uint CWDDEPM_EnumerateThermalDevices     = 0xC000F;
        internal const uint CWDDEPM_GetTemperature              = 0xC0010;
        internal const uint CWDDEPM_GetEventCounter             = 0xC0011;
        /// <summary>
        /// This code is listed out of numeric order, between 0xC0011 and 0xC0012. Only the value
        /// matters when a code is sent or compared, so moving the line is harmless but changing the
        /// number is not.
        /// </summary>
        internal const uint CWDDEPM_GetActivePowerXpressAdapter = 0xC001B;
        internal const uint CWDDEPM_GetFanSpeedInfo             = 0xC0012;
        internal const uint CWDDEPM_GetFanSpeed                 = 0xC0013;
        internal const uint CWDDEPM_SetFanSpeed                 = 0xC0014;
        internal const uint CWDDEPM_ResetFanSpeedToDefault      = 0xC0015;
        internal const uint CWDDEPM_GetODParameters             = 0xC0016;
        internal const uint CWDDEPM_GetODPerformanceLevels      = 0xC0017;
        internal const uint CWDDEPM_GetODDefaultPerformanceLevels = 0xC0018;
        internal const uint CWDDEPM_SetODPerformanceLevels      = 0xC0019;
        internal const uint CWDDEPM_GetCurrentActivity          = 0xC001A;
        internal const uint CWDDEPM_GetPXDefaultUserPreference  = 0xC001C;
        internal const uint CWDDEPM_GetPXUserPreference         = 0xC001D;
        internal const uint CWDDEPM_SetPXUserPreference         = 0xC001E;
        internal const uint CWDDEPM_RestoreFactoryDefaultState  = 0xC001F;
        internal const uint CWDDEPM_GetVBLevel                  = 0xC0021;
        internal const uint CWDDEPM_SetVBLevel                  = 0xC0022;

        // Function Return Values
        internal const uint CWDDEPM_OK                                   = 0xC0000;
        /// <summary>
        /// The return codes reuse the numbers of the request codes. CWDDEPM_OK equals
        /// CWDDEPM_GetVersion (0xC0000), and this failure code equals CWDDEPM_GetFeatureStatus
        /// (0xC0001). A raw value therefore means nothing on its own; it must be compared only
        /// against the set it belongs to.
        /// </summary>
        internal const uint CWDDEPM_ERR_FAILURE                          = 0xC0001;
        internal const uint CWDDEPM_ERR_OUTOFMEMORY                      = 0xC0002;
        internal const uint CWDDEPM_ERR_UNSUPPORTED_CALL                 = 0xC0003;
        /// <summary>
        /// BADINPUTSIZE and BADOUTPUTSIZE are separate codes, one for each size argument an
        /// ExtEscapeX overload passes: inputSize and outputSize.
        /// </summary>
        internal const uint CWDDEPM_ERR_BADINPUTSIZE                     = 0xC0004;
        internal const uint CWDDEPM_ERR_BADOUTPUTSIZE                    = 0xC0005;
        internal const uint CWDDEPM_ERR_BADINPUT                         = 0xC0006;
        internal const uint CWDDEPM_ERR_BADOUTPUT                        = 0xC0007;
        internal const uint CWDDEPM_ERR_OUTOFRANGE                       = 0xC0008;
        internal const uint CWDDEPM_ERR_UNKNOWN_FEATURE                  = 0xC0009;
        internal const uint CWDDEPM_ERR_UNKNOWN_POWER_SOURCE             = 0xC000A;
        internal const uint CWDDEPM_ERR_INVALID_POWER_SOURCE             = 0xC000B;
        internal const uint CWDDEPM_ERR_NOT_CONFIGURABLE_SOURCE          = 0xC000C;
        internal const uint CWDDEPM_ERR_NO_THERMAL_CONTROLLER            = 0xC000D;
        internal const uint CWDDEPM_ERR_UNKNOWN_EVENT                    = 0xC000E;
        internal const uint CWDDEPM_ERR_UNSUPPORTED_EVENT                = 0xC000F;
        /// <summary>
        /// The error codes jump from 0xC000F to 0xC0011. A switch over these constants has no case
        /// for 0xC0010, so only a default branch would catch that value.
        /// </summary>
        internal const uint CWDDEPM_ERR_OPERATION_DEFERRED               = 0xC0011;
        internal const uint CWDDEPM_ERR_UNKNOWN_FACTORY_DEFAULT_STATE    = 0xC0012;

        // Feature values for CWDDEPM_GetFeatureStatus and CWDDEPM_SetFeatureStatus                  
        internal const uint CWDDEPM_FEATURE_POWERPLAY                            = 0;
        /// <summary>
        /// The feature selectors are the plain indices 0 to 8, not bit flags, so one ulFeature
        /// value names exactly one feature. Combining them with | gives a different selector; for
        /// example, OVERDRIVE | VARIBRIGHT is 3, which is REDUCEDREFRESHRATE.
        /// </summary>
        internal const uint CWDDEPM_FEATURE_OVERDRIVE                            = 1;
        internal const uint CWDDEPM_FEATURE_VARIBRIGHT                           = 2;
        internal const uint CWDDEPM_FEATURE_REDUCEDREFRESHRATE                   = 3;
        internal const uint CWDDEPM_FEATURE_CLOCKGATING                          = 4;
        internal const uint CWDDEPM_FEATURE_REDUCEDCOLORDEPTH                    = 5;
        internal const uint CWDDEPM_FEATURE_OVERDRIVETEST                        = 6;
        internal const uint CWDDEPM_FEATURE_POWERBUDGETWAIVER                    = 7;
        internal const uint CWDDEPM_FEATURE_POWERXPRESS                          = 8;

        // Overdrive feature versions
        internal const uint CWDDEPM_FEATURE_VERSION_OVERDRIVE2                   = 2;
        /// <summary>
        /// The overdrive versions are compared as whole numbers against a reported version; 2, 3, 4
        /// and 5 are distinct except where noted next.
        /// </summary>
        internal const uint CWDDEPM_FEATURE_VERSION_OVERDRIVE3                   = 3;
        internal const uint CWDDEPM_FEATURE_VERSION_OVERDRIVE4                   = 4;
        /// <summary>
        /// OVERDRIVE4 and OVERDRIVE_R600 are both 4. A reported version of 4 matches both
        /// constants, so code cannot tell them apart by value, and a switch that uses both as case
        /// labels would not compile.
        /// </summary>
        internal const uint CWDDEPM_FEATURE_VERSION_OVERDRIVE_R600               = 4;
        internal const uint CWDDEPM_FEATURE_VERSION_OVERDRIVE5                   = 5;

        // Powerplay feature versions
        internal const uint CWDDEPM_FEATURE_VERSION_POWERPLAY3                   = 3; 

        // ReducedRefreshRate feature versions
        internal const uint CWDDEPM_FEATURE_VERSION_REDUCEDREFRESHRATE1          = 1;

        // ClockGating feature versions
        internal const uint CWDDEPM_FEATURE_VERSION_CLOCKGATING_R600_1           = 1;

        // Feature support tags
        internal const uint CWDDEPM_FEATURE_VERSION_NOTSUPPORTED                 = 0;

        // Power saving states
        internal const uint CWDDEPM_POWER_STATE_CLASS_OPTIMAL_BATTERY            = 1;
        /// <summary>
        /// The power-state classes run from 1 to 5 and none is 0, so a zeroed power-state field
        /// matches no class.
        /// </summary>
        internal const uint CWDDEPM_POWER_STATE_CLASS_HIGH_BATTERY               = 2;
        internal const uint CWDDEPM_POWER_STATE_CLASS_BALANCED                   = 3;
        internal const uint CWDDEPM_POWER_STATE_CLASS_HIGH_PERFORMANCE           = 4;
        internal const uint CWDDEPM_POWER_STATE_CLASS_OPTIMAL_PERFORMANCE        = 5;

        // Power sources
        internal const uint CWDDEPM_POWER_SOURCE_AC                              = 0;
        /// <summary>
        /// AC, DC and DCLOW are 0, 1 and 2. A source value s is in range only when s &lt;
        /// CWDDEPM_NUM_POWER_SOURCES; for example, 2 passes and 3 does not.
        /// </summary>
        internal const uint CWDDEPM_POWER_SOURCE_DC                              = 1;
        internal const uint CWDDEPM_POWER_SOURCE_DCLOW                           = 2;
        /// <summary>
        /// This count also fixes the inline array length in CWDDEPM_POWERSOURCE_CONFIGURATION.
        /// Changing it changes that struct's native size, which is now 4 + 3 × 4 = 16 bytes.
        /// </summary>
        internal const uint CWDDEPM_NUM_POWER_SOURCES                            = 3;

        // Events
        internal const uint CWDDEPM_EVENT_SYSTEMPOWERSOURCE                      = 0x0;
        /// <summary>
        /// The event codes are plain values, not flags. 0x11 and 0x19 share bits (0x11 &amp; 0x19
        /// is 0x11), so testing one event with a bitwise &amp; would also match the other; compare
        /// with == instead.
        /// </summary>
        internal const uint CWDDEPM_EVENT_BATTERYLEVEL                           = 0x1;
        internal const uint CWDDEPM_EVENT_SUSPEND                                = 0x2;
        internal const uint CWDDEPM_EVENT_RESUME                                 = 0x3;
        internal const uint CWDDEPM_EVENT_RESTSTATE                              = 0x4;
        internal const uint CWDDEPM_EVENT_FORCEDSTATE                            = 0x5;
        internal const uint CWDDEPM_EVENT_EXCLUSIVEMODE                          = 0x6;
        internal const uint CWDDEPM_EVENT_DISPLAYCONFIGURATIONCHANGE             = 0x7;
        internal const uint CWDDEPM_EVENT_SCREENSAVER                            = 0x8;
        internal const uint CWDDEPM_EVENT_VPURECOVERY                            = 0x9;
        internal const uint CWDDEPM_EVENT_DRIVERUNLOADED                         = 0xA;
        internal const uint CWDDEPM_EVENT_THERMAL                                = 0xB;
        internal const uint CWDDEPM_EVENT_TEXTMODE                               = 0xC;
        /// <summary>
        /// The PowerXpress events start at 0x11, well above the run 0x0 to 0xC, and are not
        /// contiguous: 0x11, then 0x19 and 0x1A.
        /// </summary>
        internal const uint CWDDEPM_EVENT_POWERXPRESS_SWITCH                     = 0x11;
        internal const uint CWDDEPM_EVENT_POWERXPRESS_CONFIRMSWITCH              = 0x19;
        internal const uint CWDDEPM_EVENT_POWERXPRESS_CANCELSWITCH               = 0x1A;

        //ActivePowerXpress Adapter enum values
        internal const uint CWDDEPM_POWERXPRESS_ADAPTER_INTEGRATED               = 0x1;
        /// <summary>
        /// Integrated is 1 and discrete is 2, so a zero value names neither adapter.
        /// </summary>
        internal const uint CWDDEPM_POWERXPRESS_ADAPTER_DISCRETE                 = 0x2;
        //Event Data Flags
        internal const uint CWDDEPM_EVENTDATA_BEGIN                              = 1;
        /// <summary>
        /// END is 0, so an event-data field that is left zeroed reads as END, not BEGIN.
        /// </summary>
        internal const uint CWDDEPM_EVENTDATA_END                                = 0;
        // Thermal domains
        internal const uint CWDDEPM_THERMAL_DOMAIN_OTHER                         = 0;
        /// <summary>
        /// There are only two thermal domains: 0 for other and 1 for GPU. Any other value matches
        /// neither constant.
        /// </summary>
        internal const uint CWDDEPM_THERMAL_DOMAIN_GPU                           = 1;
        // Thermal controller flags
        internal const uint CWDDEPM_THERMAL_FLAG_INTERRUPT                       = 0x1;
        /// <summary>
        /// The thermal controller flags are single bits and combine. A flags value of 0x3 means
        /// both interrupt and fan control; test each bit with (flags &amp;
        /// CWDDEPM_THERMAL_FLAG_FANCONTROL) != 0.
        /// </summary>
        internal const uint CWDDEPM_THERMAL_FLAG_FANCONTROL                      = 0x2;
        // Temperature factor "Celsius milli-degrees"
        internal const uint CWDDEPM_TEMPERATURE_FACTOR                           = 1000;
        // Supported/Writable fan control properties
        internal const uint CWDDEPM_FANCTRL_SUPPORTS_PERCENT_READ                = 0x1;
        /// <summary>
        /// The fan capability bits are independent. For example, 0x5 (0x1 | 0x4) reports percent
        /// read and RPM read with neither write bit set, and 0xF reports all four.
        /// </summary>
        internal const uint CWDDEPM_FANCTRL_SUPPORTS_PERCENT_WRITE               = 0x2;
        internal const uint CWDDEPM_FANCTRL_SUPPORTS_RPM_READ                    = 0x4;
        internal const uint CWDDEPM_FANCTRL_SUPPORTS_RPM_WRITE                   = 0x8;
        // Fan control speed types
        internal const uint CWDDEPM_FANCTRL_SPEED_TYPE_PERCENT                   = 0x1;
        /// <summary>
        /// The speed types are values, not capability bits. Percent is 0x1 here, while percent
        /// write support above is 0x2, so the two sets must not be mixed in one comparison.
        /// </summary>
        internal const uint CWDDEPM_FANCTRL_SPEED_TYPE_RPM                       = 0x2;
        // Software control flags
        internal const uint CWDDEPM_SWCONTROL_PERMITLOADBALANCING                = 0x1;
        /// <summary>
        /// The software control flags combine the same way: 0x3 permits both load balancing and
        /// busy waits.
        /// </summary>
        internal const uint CWDDEPM_SWCONTROL_PERMITBUSYWAITS                    = 0x2;
        // CWDDEPM_FANSPEEDVALUE flags
        internal const uint CWDDEPM_FANCTRL_SPEED_FLAGS_USER_DEFINED_SPEED       = 0x1;
        // Power Xpress Event Counter types
        internal const uint CWDDEPM_EVENTCOUNTER_THERMAL                         = 0;
        /// <summary>
        /// The counter types are the plain values 0 and 1, so a zeroed counter type selects the
        /// thermal counter.
        /// </summary>
        internal const uint CWDDEPM_EVENTCOUNTER_VPURECOVERY                     = 1;      
        #endregion

        #region Gdi32.dll ExtEscape Wrapper
        /// <summary>
        /// Each import binds to the Win32 ExtEscape entry in gdi32.dll; the imports differ only in
        /// how the two buffers are typed. Passing a struct by ref gives the native side a pointer
        /// to the struct in its sequential native layout, and whatever the native side writes is
        /// visible in the managed struct after the call. Win32 ExtEscape returns a value above 0 on
        /// success, 0 when the escape is not implemented, and below 0 on error.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_FEATURE_INPUT InputData, int outputSize, ref CWDDEPM_GETFEATURESTATUS OutputData);
        /// <summary>
        /// When a request returns no data, OutputData is a ref IntPtr. The native side then gets a
        /// pointer to one pointer-sized slot (8 bytes in a 64-bit process, 4 in a 32-bit one), and
        /// the outputSize passed with it has to fit that slot.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETFEATURESTATUS_INPUT InputData, int outputSize, ref IntPtr OutputData);
        /// <summary>
        /// A bare CWDDECMD of 16 bytes is the whole input for requests that need no parameters. The
        /// same input type appears with several output types, and the declared type of the caller's
        /// output variable decides which import is bound.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_CLOCKINFO OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref  CWDDEPM_POWERSOURCE_CONFIGURATION OutputData);
        /// <summary>
        /// CWDDEPM_POWERSOURCE_INPUT appears with three output types: a source mapping here, a
        /// battery level, and a PowerXpress mapping further down. Choosing the wrong output struct
        /// still compiles, but the native side fills the buffer by its own layout.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERSOURCE_INPUT InputData, int outputSize, ref CWDDEPM_GETPOWERSOURCEMAPPING OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETPOWERSOURCEMAPPING_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETBATTERYLEVEL_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERSOURCE_INPUT InputData, int outputSize, ref CWDDEPM_GETBATTERYLEVEL OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_POWERSAVINGSTATE OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_OVERDRIVE_PARAMETER_RANGES OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_OVERDRIVE_CONFIG_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_OVERDRIVE_CONFIG OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_USERSTATE_INPUT InputData, int outputSize, ref CWDDEPM_USERSTATEPARAMETERS OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETUSERSTATE_INPUT InputData, int outputSize, ref IntPtr OutputData);
        /// <summary>
        /// CWDDEPM_THERMALCONTROLLER_INPUT likewise appears with three outputs: a temperature here,
        /// fan-speed information, and a bare pointer slot.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_THERMALCONTROLLER_INPUT InputData, int outputSize, ref CWDDEPM_TEMPERATURE OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_GETVARIBRIGHTLEVEL OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETVARIBRIGHTLEVEL_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_VERSION OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_THERMALCONTROLLER_INPUT InputData, int outputSize, ref CWDDEPM_FANSPEEDINFO OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_FANSPEEDQUERY_INPUT InputData, int outputSize, ref CWDDEPM_FANSPEEDVALUE OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_FANSPEEDSETTING_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_THERMALCONTROLLER_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_ODPARAMETERS OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_ODGETCLOCKSINPUT_INPUT InputData, int outputSize, ref CWDDEPM_ODGETCLOCKSOUTPUT OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_ODSETCLOCKS_INPUT InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_ACTIVITY OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_EVENTCOUNTER_INPUT InputData, int outputSize, ref CWDDEPM_EVENTCOUNT OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_POWERXPRESS_GETACTIVEADAPTER OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_EVENT_INPUT InputData, int outputSize, ref IntPtr OutputData);
        /// <summary>
        /// This is the most general pairing: a header-only request with a pointer-slot output, for
        /// commands that carry no payload either way.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref IntPtr OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERSOURCE_INPUT InputData, int outputSize, ref CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING OutputData);
        [DllImport("gdi32.dll")]
        private static extern Int32 ExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT InputData, int outputSize, ref IntPtr OutputData);
        #endregion

        #region ExtEscape Overloads
        /// <summary>
        /// Traces a feature-status query around the native call. The 24-byte input (16-byte header
        /// plus 8-byte CWDDEPM_FEATURE) goes out, and the 20-byte CWDDEPM_GETFEATURESTATUS comes
        /// back through OutputData.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_FEATURE_INPUT InputData, int outputSize, ref CWDDEPM_GETFEATURESTATUS OutputData)
        {
            // The input is logged before the call because InputData is passed by ref and the
            // native side may write into it, so the trace records what was sent and not what came
            // back. The code logged is cmd.ulEscape32, not nEscape.
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            // The arguments are forwarded unchanged. Neither size is checked against the struct
            // sizes here, so inputSize and outputSize must already describe the buffers correctly.
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            // DemTracing.Enabled is read again after the call. If it changes between the two
            // reads, a request is logged without its return, or a return without its request.
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            // The raw ExtEscape value is returned untouched; this layer does not turn error codes
            // into exceptions.
            return result;
        }
        /// <summary>
        /// This overload follows the same trace, call, trace and return steps. Only the types
        /// differ: the input is a 28-byte CWDDEPM_SETFEATURESTATUS_INPUT, and the output is a
        /// pointer slot, so the logged output is just that slot's value.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETFEATURESTATUS_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The input here is the bare header, so the traced code comes straight from
        /// InputData.ulEscape32 instead of a nested cmd field. The output is the 20-byte
        /// CWDDEPM_CLOCKINFO.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_CLOCKINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The output's inline array of three uints makes it 16 bytes, and the marshaler copies all
        /// three entries between the managed array and the native buffer.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_POWERSOURCE_CONFIGURATION OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// This and the battery-level overload take the same input type; the 12-byte mapping output
        /// is what selects this one.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERSOURCE_INPUT InputData, int outputSize, ref CWDDEPM_GETPOWERSOURCEMAPPING OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The set-mapping input is 28 bytes: the header plus a 12-byte payload naming a source and
        /// a state.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETPOWERSOURCEMAPPING_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The battery-level set input is also 28 bytes, and it returns only the pointer slot.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETBATTERYLEVEL_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// This overload shares its input type with the mapping query above; the 12-byte
        /// CWDDEPM_GETBATTERYLEVEL output decides the match.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERSOURCE_INPUT InputData, int outputSize, ref CWDDEPM_GETBATTERYLEVEL OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request whose 8-byte output holds one power-state value.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_POWERSAVINGSTATE OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request whose output is eight 4-byte fields, 32 bytes in all, with
        /// bExclusiveModeOnly marshaled as a 4-byte BOOL.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_OVERDRIVE_PARAMETER_RANGES OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The overdrive config is sent inside a 32-byte wrapper, and this set request returns only
        /// the pointer slot.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_OVERDRIVE_CONFIG_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// Reading the config back uses a bare header and the 16-byte CWDDEPM_OVERDRIVE_CONFIG as
        /// output. That is the same struct the set overload above sends, which lets a value that
        /// was read be sent back.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_OVERDRIVE_CONFIG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The input carries one user-state value (24 bytes in all). The output is 48 bytes: size,
        /// a BOOL, and two 20-byte clock parameter blocks.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_USERSTATE_INPUT InputData, int outputSize, ref CWDDEPM_USERSTATEPARAMETERS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The set-user-state input is 32 bytes: the header plus a state, an engine clock and a
        /// memory clock.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETUSERSTATE_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The temperature output holds one raw reading; dividing it by CWDDEPM_TEMPERATURE_FACTOR
        /// gives degrees, as in the CWDDEPM_TEMPERATURE struct below.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_THERMALCONTROLLER_INPUT InputData, int outputSize, ref CWDDEPM_TEMPERATURE OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request with a 20-byte level output.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_GETVARIBRIGHTLEVEL OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The trace still reads cmd.ulEscape32 here even though this wrapper's payload field is
        /// named InputData rather than InAndOut.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_SETVARIBRIGHTLEVEL_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request with a 12-byte version output. The two ushort fields share one
        /// 4-byte slot, so no padding is added.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_VERSION OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The same thermal-controller input as the temperature query; the 28-byte fan-speed-info
        /// output selects this overload.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_THERMALCONTROLLER_INPUT InputData, int outputSize, ref CWDDEPM_FANSPEEDINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The 32-byte query input names a controller and a speed type; the 20-byte value output
        /// returns the speed with its flags.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_FANSPEEDQUERY_INPUT InputData, int outputSize, ref CWDDEPM_FANSPEEDVALUE OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The 36-byte setting input carries a controller, a speed type and a speed, and only the
        /// pointer slot comes back.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_FANSPEEDSETTING_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The thermal-controller input with a pointer-slot output, for commands that name a
        /// controller but return no data.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_THERMALCONTROLLER_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request with a 56-byte output: four 4-byte fields including two BOOLs,
        /// then three 12-byte ranges.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_ODPARAMETERS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The 24-byte input wraps an 8-byte payload; the 40-byte output holds three performance
        /// levels.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_ODGETCLOCKSINPUT_INPUT InputData, int outputSize, ref CWDDEPM_ODGETCLOCKSOUTPUT OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The 60-byte input carries the three performance levels to set, and only the pointer slot
        /// comes back.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_ODSETCLOCKS_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request with a 40-byte activity output made of ten uints.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_ACTIVITY OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The 24-byte input selects a counter type, and the 8-byte output returns one count.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_EVENTCOUNTER_INPUT InputData, int outputSize, ref CWDDEPM_EVENTCOUNT OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// A header-only request with a 12-byte adapter output.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CWDDEPM_POWERXPRESS_GETACTIVEADAPTER OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The 28-byte event input carries an event code and its data, and only the pointer slot
        /// comes back.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_EVENT_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The broadest overload: a 16-byte header in and a pointer slot out. Because CWDDECMD also
        /// pairs with many struct outputs, this one is chosen only when the caller's output
        /// variable is an IntPtr.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// This is the third overload taking CWDDEPM_POWERSOURCE_INPUT; here a 16-byte PowerXpress
        /// mapping, ending in a 4-byte BOOL, is the output.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERSOURCE_INPUT InputData, int outputSize, ref CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        /// <summary>
        /// The set form sends that same 16-byte mapping inside a 32-byte wrapper and returns only
        /// the pointer slot.
        /// </summary>
        internal static Int32 ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            var result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);
            return result;
        }
        #endregion

        #region Structures
        /// <summary>
        /// The 16-byte command header that starts every request. It is passed alone or as the first
        /// field, cmd, of a wrapper, so the header always sits at offset 0 of the input buffer.
        /// </summary>
        internal struct CWDDECMD
        {
            internal uint       ulSize;
            /// <summary>
            /// Every ExtEscapeX overload reads this field for its trace line, so the value placed
            /// here is the request code that appears in the logs.
            /// </summary>
            internal uint       ulEscape32;
            internal uint       ulIndex;
            internal uint       ulDriverReserved;
        }
        /// <summary>
        /// Ten uints, 40 bytes. It is filled only through the header-only overload that takes it as
        /// output.
        /// </summary>
        internal struct CWDDEPM_ACTIVITY
        {
            internal uint       ulSize;
            internal uint       ulCoreClock;
            internal uint       ulMemoryClock;
            internal uint       ulVDDC;
            internal uint       ulActivityPercent;
            internal uint       ulCurrentPerformanceLevel;
            internal uint       ulCurrentBusSpeed;
            internal uint       ulCurrentBusLanes;
            internal uint       ulMaximumBusLanes;
            internal uint       ulReserved;  
        }
        /// <summary>
        /// Five uints, 20 bytes: a min/max pair for each of two clocks, after the size.
        /// </summary>
        internal struct CWDDEPM_CLOCKINFO
        {
            internal uint       ulSize;
            internal uint       ulMinEngineClock;
            internal uint       ulMaxEngineClock;
            internal uint       ulMinMemoryClock;
            internal uint       ulMaxMemoryClock; 
        }
        /// <summary>
        /// Three uints, 12 bytes. Wrapped in CWDDEPM_EVENT_INPUT it makes a 28-byte input.
        /// </summary>
        internal struct CWDDEPM_EVENT
        {
            internal uint       ulSize;
            internal uint       ulEvent;
            internal uint       ulEventData;
        }
        /// <summary>
        /// Eight bytes: size and one count.
        /// </summary>
        internal struct CWDDEPM_EVENTCOUNT
        {
            internal uint       ulSize;
            internal uint       ulEventCount;
        }
        /// <summary>
        /// Eight bytes. Its second field holds one of the CWDDEPM_EVENTCOUNTER_* values, 0 or 1.
        /// </summary>
        internal struct CWDDEPM_EVENTCOUNTER
        {
            internal uint       ulSize;
            internal uint       ulEventCounterType;
        }
        /// <summary>
        /// The header and then the payload at offset 16, giving 24 bytes. All the *_INPUT wrappers
        /// share this header-first shape.
        /// </summary>
        internal struct CWDDEPM_EVENTCOUNTER_INPUT
        {
            internal CWDDECMD            cmd;
            internal CWDDEPM_EVENTCOUNTER InAndOut;
        }
        /// <summary>
        /// Same wrapper shape, 28 bytes. The semicolon after the closing brace is legal C# and
        /// changes nothing.
        /// </summary>
        internal struct CWDDEPM_EVENT_INPUT
        {
            internal CWDDECMD          cmd;
            internal CWDDEPM_EVENT     InAndOut; 
        };
        /// <summary>
        /// Seven uints, 28 bytes. The flags field has room for the CWDDEPM_FANCTRL_SUPPORTS_* bits.
        /// </summary>
        internal struct CWDDEPM_FANSPEEDINFO
        {
            internal uint       ulSize;
            internal uint       ulFlags;
            internal uint       ulMinPercent;
            internal uint       ulMaxPercent;
            internal uint       ulMinRPM;
            internal uint       ulMaxRPM;
            internal uint       ulReserved;
        }
        /// <summary>
        /// Four uints, 16 bytes; 32 bytes once wrapped with the header.
        /// </summary>
        internal struct CWDDEPM_FANSPEEDQUERY
        {
            internal uint       ulSize;
            internal uint       ulThermalControllerIndex;
            internal uint       ulSpeedType;
            internal uint       ulReserved;
        }
        internal struct CWDDEPM_FANSPEEDQUERY_INPUT
        {
            internal CWDDECMD            cmd;
            internal CWDDEPM_FANSPEEDQUERY InAndOut;
        }
        /// <summary>
        /// Five uints, 20 bytes; 36 bytes once wrapped.
        /// </summary>
        internal struct CWDDEPM_FANSPEEDSETTING
        {
            internal uint       ulSize;
            internal uint       ulThermalControllerIndex;
            internal uint       ulSpeedType;
            internal uint       ulFanSpeed;
            internal uint       ulReserved;
        }
        internal struct CWDDEPM_FANSPEEDSETTING_INPUT
        {
            internal CWDDECMD                cmd;
            internal CWDDEPM_FANSPEEDSETTING InAndOut;
        }
        /// <summary>
        /// Five uints, 20 bytes. Testing ulFlags &amp;
        /// CWDDEPM_FANCTRL_SPEED_FLAGS_USER_DEFINED_SPEED for a nonzero result checks the one flag
        /// this file defines.
        /// </summary>
        internal struct CWDDEPM_FANSPEEDVALUE
        {
            internal uint       ulSize;
            internal uint       ulSpeedType;
            internal uint       ulFanSpeed;
            internal uint       ulFlags;
            internal uint       ulReserved;
        }
        /// <summary>
        /// Eight bytes: size and one feature selector from 0 to 8.
        /// </summary>
        internal struct CWDDEPM_FEATURE
        {
            internal uint       ulSize;
            internal uint       ulFeature;
        }
        internal struct CWDDEPM_FEATURE_INPUT
        {
            internal CWDDECMD           cmd;
            internal CWDDEPM_FEATURE    InAndOut;
        }
        /// <summary>
        /// Three uints, 12 bytes.
        /// </summary>
        internal struct CWDDEPM_GETBATTERYLEVEL
        {
            internal uint       ulSize;
            internal uint       ulBatteryPercent;
            internal uint       ulDefaultBatteryPercent;
        }
        /// <summary>
        /// 20 bytes. Each bool marshals by default as a 4-byte Win32 BOOL, so the layout is 4 + 3 ×
        /// 4 + 4.
        /// </summary>
        internal struct CWDDEPM_GETFEATURESTATUS
        {
            internal uint       ulSize;
            /// <summary>
            /// Any nonzero 4-byte value written by the native side reads back as true.
            /// </summary>
            internal bool       bFeatureSupported;
            internal bool       bFeatureEnabled;
            internal bool       bFeatureEnabledByDefault;
            internal uint       ulFeatureVersion;
        }
        /// <summary>
        /// Three uints, 12 bytes.
        /// </summary>
        internal struct CWDDEPM_GETPOWERSOURCEMAPPING
        {
            internal uint       ulSize;
            internal uint       ulPowerState;
            internal uint       ulDefaultPowerState;
        }
        /// <summary>
        /// Five uints, 20 bytes.
        /// </summary>
        internal struct CWDDEPM_GETVARIBRIGHTLEVEL
        {
            internal uint       ulSize;
            internal uint       ulDefaultLevel;
            internal uint       ulNumberOfLevels;
            internal uint       ulCurrentLevel;
            internal uint       ulStep;
        }
        /// <summary>
        /// Eight bytes, 24 once wrapped.
        /// </summary>
        internal struct CWDDEPM_ODGETCLOCKSINPUT
        {
            internal uint       ulSize;
            internal uint       ulReserved;
        }
        internal struct CWDDEPM_ODGETCLOCKSINPUT_INPUT
        {
            internal CWDDECMD                 cmd;
            internal CWDDEPM_ODGETCLOCKSINPUT InAndOut;
        }
        /// <summary>
        /// 4 + 3 × 12 = 40 bytes. The three levels are fixed fields, not an array, so there are
        /// always exactly three.
        /// </summary>
        internal struct CWDDEPM_ODGETCLOCKSOUTPUT
        {
            internal uint							  ulSize;
            internal CWDDEPM_ODPERFORMANCELEVEL level0;
            internal CWDDEPM_ODPERFORMANCELEVEL level1;
            internal CWDDEPM_ODPERFORMANCELEVEL level2;
        }
        /// <summary>
        /// A min/max/step triple, 12 bytes, used three times in CWDDEPM_ODPARAMETERS.
        /// </summary>
        internal struct CWDDEPM_ODPARAMETERRANGE
        {
            internal uint       ulMin;
            internal uint       ulMax;
            internal uint       ulStep;
        }
        /// <summary>
        /// 56 bytes: four 4-byte fields, the two bools taking 4 bytes each, followed by three
        /// 12-byte ranges.
        /// </summary>
        internal struct CWDDEPM_ODPARAMETERS
        {
            internal uint           ulSize;
            internal uint           ulNumberOfPerformanceLevels;
            internal bool           bActivityReportingSupported;
            internal bool           bDiscretePerformanceLevels;
            internal uint           ulReserved;
            internal CWDDEPM_ODPARAMETERRANGE coreClock;
            internal CWDDEPM_ODPARAMETERRANGE memoryClock;
            internal CWDDEPM_ODPARAMETERRANGE vddc;
        }
        /// <summary>
        /// Three uints, 12 bytes, with no size field of its own; it is embedded three times in each
        /// clocks struct.
        /// </summary>
        internal struct CWDDEPM_ODPERFORMANCELEVEL
        {
            internal uint       coreClock;
            internal uint       memoryClock;
            internal uint       vddc;
        }
        /// <summary>
        /// 8 + 3 × 12 = 44 bytes. Unlike the get-output struct it has a reserved field before the
        /// levels, so level0 starts at offset 8, not 4.
        /// </summary>
        internal struct CWDDEPM_ODSETCLOCKS
        {
            internal uint							  ulSize;
            internal uint		            ulReserved;
            internal CWDDEPM_ODPERFORMANCELEVEL level0;
            internal CWDDEPM_ODPERFORMANCELEVEL level1;
            internal CWDDEPM_ODPERFORMANCELEVEL level2;
        }
        /// <summary>
        /// The header plus 44 bytes, 60 bytes in all.
        /// </summary>
        internal struct CWDDEPM_ODSETCLOCKS_INPUT
        {
            internal CWDDECMD       cmd;
            internal CWDDEPM_ODSETCLOCKS InAndOut;
        }
        /// <summary>
        /// 16 bytes. The trailing bool marshals as a 4-byte BOOL.
        /// </summary>
        internal struct CWDDEPM_OVERDRIVE_CONFIG
        {
            internal uint       ulSize;
            internal uint       ulODEngineClock;
            internal uint       ulODMemoryClock;
            internal bool       bExclusiveModeOnly;
        }
        /// <summary>
        /// The header plus 16 bytes, 32 bytes in all.
        /// </summary>
        internal struct CWDDEPM_OVERDRIVE_CONFIG_INPUT
        {
            internal CWDDECMD     cmd;
            internal CWDDEPM_OVERDRIVE_CONFIG InAndOut;
        }
        /// <summary>
        /// 32 bytes. The BOOL sits second, so the six clock fields start at offset 8.
        /// </summary>
        internal struct CWDDEPM_OVERDRIVE_PARAMETER_RANGES
        {
            internal uint       ulSize;
            internal bool       bExclusiveModeOnly;
            internal uint       ulMinODEngineClock;
            internal uint       ulMaxODEngineClock;
            internal uint       ulEngineClockStep;
            internal uint       ulMinODMemoryClock;
            internal uint       ulMaxODMemoryClock;
            internal uint       ulMemoryClockStep;
        }
        /// <summary>
        /// Eight bytes. The state field holds one of the power-state class values 1 to 5.
        /// </summary>
        internal struct CWDDEPM_POWERSAVINGSTATE
        {
            internal uint       ulSize;
            internal uint       ulPowerState;
        }
        /// <summary>
        /// Eight bytes. The source field holds 0, 1 or 2.
        /// </summary>
        internal struct CWDDEPM_POWERSOURCE
        {
            internal uint       ulSize;
            internal uint       ulPowerSource;
        }
        /// <summary>
        /// 16 bytes: the size, then three uints laid out inline rather than as a pointer.
        /// </summary>
        internal struct CWDDEPM_POWERSOURCE_CONFIGURATION
        {
            internal uint       ulSize;
            /// <summary>
            /// SizeConst must be an int, so the uint count is cast. The native side always sees
            /// exactly three entries, whatever length the managed array has.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)CWDDEPM_NUM_POWER_SOURCES)]
            internal uint[]	    ulAvailablePowerStates;
        }
        /// <summary>
        /// The header plus 8 bytes, 24 in all. It is shared by three output pairings, so the output
        /// type, not this input, tells which query is meant.
        /// </summary>
        internal struct CWDDEPM_POWERSOURCE_INPUT
        {
            internal CWDDECMD         cmd;
            internal CWDDEPM_POWERSOURCE InAndOut;
        }
        /// <summary>
        /// Four 4-byte fields, 16 bytes, with the BOOL last.
        /// </summary>
        internal struct CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING
        {
            internal uint       ulSize;
            internal uint       ulPowerSource;
            internal uint       ulAdapterChoice;
            internal bool       bAutoSwitchOnTransition;
        }
        /// <summary>
        /// The header plus 16 bytes, 32 in all.
        /// </summary>
        internal struct CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT
        {
            internal CWDDECMD             cmd;
            internal CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING InAndOut;
        }
        /// <summary>
        /// Three uints, 12 bytes.
        /// </summary>
        internal struct CWDDEPM_POWERXPRESS_GETACTIVEADAPTER
        {
            internal uint       ulSize;
            internal uint       ulState;
            internal uint       ulReserved;
        }
        /// <summary>
        /// Three uints, 12 bytes: a power source and a percentage after the size.
        /// </summary>
        internal struct CWDDEPM_SETBATTERYLEVEL
        {
            internal uint       ulSize;
            internal uint       ulPowerSource;
            internal uint       ulBatteryPercent;
        }
        /// <summary>
        /// The header plus 12 bytes, 28 in all.
        /// </summary>
        internal struct CWDDEPM_SETBATTERYLEVEL_INPUT
        {
            internal CWDDECMD             cmd;
            internal CWDDEPM_SETBATTERYLEVEL InAndOut;
        }
        /// <summary>
        /// 12 bytes: size, feature selector and a 4-byte BOOL.
        /// </summary>
        internal struct CWDDEPM_SETFEATURESTATUS
        {
            internal uint       ulSize;
            internal uint       ulFeature;
            internal bool       bFeatureEnabled;
        }
        /// <summary>
        /// The header plus 12 bytes, 28 in all.
        /// </summary>
        internal struct CWDDEPM_SETFEATURESTATUS_INPUT
        {
            internal CWDDECMD              cmd;
            internal CWDDEPM_SETFEATURESTATUS InAndOut;
        }
        /// <summary>
        /// Three uints, 12 bytes: a power source and a power state.
        /// </summary>
        internal struct CWDDEPM_SETPOWERSOURCEMAPPING
        {
            internal uint       ulSize;
            internal uint       ulPowerSource;
            internal uint       ulPowerState;
        }
        /// <summary>
        /// The header plus 12 bytes, 28 in all.
        /// </summary>
        internal struct CWDDEPM_SETPOWERSOURCEMAPPING_INPUT
        {
            internal CWDDECMD                  cmd;
            internal CWDDEPM_SETPOWERSOURCEMAPPING InAndOut;
        }
        /// <summary>
        /// Four uints, 16 bytes.
        /// </summary>
        internal struct CWDDEPM_SETUSERSTATE
        {
            internal uint       ulSize;
            internal uint       ulUserState;
            internal uint       ulEngineClock;
            internal uint       ulMemoryClock;
        }
        /// <summary>
        /// The header plus 16 bytes, 32 in all.
        /// </summary>
        internal struct CWDDEPM_SETUSERSTATE_INPUT
        {
            internal CWDDECMD              cmd;
            internal CWDDEPM_SETUSERSTATE    InAndOut;
        }
        /// <summary>
        /// 12 bytes, ending in a 4-byte BOOL.
        /// </summary>
        internal struct CWDDEPM_SETVARIBRIGHTLEVEL
        {
            internal uint       ulSize;
            internal uint       ulLevel;
            internal bool       bApplyImmediately;
        }
        /// <summary>
        /// The header plus 12 bytes, 28 in all. Its payload field is named InputData rather than
        /// InAndOut as in the other wrappers, so code that walks these wrappers by the field name
        /// InAndOut will not find it here.
        /// </summary>
        internal struct CWDDEPM_SETVARIBRIGHTLEVEL_INPUT
        {
            internal CWDDECMD             cmd;
            internal CWDDEPM_SETVARIBRIGHTLEVEL  InputData;
        }
        /// <summary>
        /// A single 4-byte flags field with no size field. Its value combines CWDDEPM_SWCONTROL_*
        /// bits; 0x3 sets both.
        /// </summary>
        internal struct CWDDEPM_SOFTWARECONTROL
        {
            internal uint       ulSWControlFlags;
        }
        /// <summary>
        /// Eight bytes: size and one reading.
        /// </summary>
        internal struct CWDDEPM_TEMPERATURE
        {
            internal uint       ulSize;
            /// <summary>
            /// The reading is in units of 1/CWDDEPM_TEMPERATURE_FACTOR degrees; for example, 72500
            /// / 1000 gives 72.5. Integer division drops the fraction and gives 72.
            /// </summary>
            internal uint       ulTemperature;
        }
        /// <summary>
        /// Eight bytes: size and a controller index.
        /// </summary>
        internal struct CWDDEPM_THERMALCONTROLLER
        {
            internal uint       ulSize;
            internal uint       ulThermalControllerIndex;
        }
        /// <summary>
        /// Four uints, 16 bytes. Its domain field takes CWDDEPM_THERMAL_DOMAIN_* values and its
        /// flags take CWDDEPM_THERMAL_FLAG_* bits.
        /// </summary>
        internal struct CWDDEPM_THERMALCONTROLLERINFO
        {
            internal uint       ulSize;
            internal uint       ulThermalControllerDomain;
            internal uint       ulDomainIndex;
            internal uint       ulFlags;
        }
        /// <summary>
        /// The header plus 8 bytes, 24 in all. It is shared by the temperature, fan-info and
        /// pointer-slot overloads.
        /// </summary>
        internal struct CWDDEPM_THERMALCONTROLLER_INPUT
        {
            internal CWDDECMD                   cmd;
            internal CWDDEPM_THERMALCONTROLLER  InAndOut;
        }
        /// <summary>
        /// Eight bytes: size and one user-state value.
        /// </summary>
        internal struct CWDDEPM_USERSTATE
        {
            internal uint       ulSize;
            internal uint       ulUserState;
        }
        /// <summary>
        /// Five uints, 20 bytes: min, max, default, current and step for one clock.
        /// </summary>
        internal struct CWDDEPM_USERSTATECLOCKPARAM
        {
            internal uint       ulMinClock;
            internal uint       ulMaxClock;
            internal uint       ulDefaultClock;
            internal uint       ulCurrentClock;
            internal uint       ulClockStep;
        }
        /// <summary>
        /// 48 bytes: size, a 4-byte BOOL, then an engine block and a memory block of 20 bytes each.
        /// </summary>
        internal struct CWDDEPM_USERSTATEPARAMETERS
        {
            internal uint       ulSize;
            internal bool       bSlidersLinked;
            internal CWDDEPM_USERSTATECLOCKPARAM engine;
            internal CWDDEPM_USERSTATECLOCKPARAM memory;
        }
        /// <summary>
        /// The header plus 8 bytes, 24 in all.
        /// </summary>
        internal struct CWDDEPM_USERSTATE_INPUT
        {
            internal CWDDECMD            cmd;
            internal CWDDEPM_USERSTATE   InAndOut;
        }
        /// <summary>
        /// 12 bytes: a 4-byte size, two ushort fields packed into one 4-byte slot, and a 4-byte
        /// BOOL at offset 8.
        /// </summary>
        internal struct CWDDEPM_VERSION
        {
            internal uint       ulSize;    
            internal ushort     usMajorVersion;
            internal ushort     usMinorVersion;
            internal bool       bPPLibActive;
        }
        #endregion
    }
}
#pragma warning restore 1591
