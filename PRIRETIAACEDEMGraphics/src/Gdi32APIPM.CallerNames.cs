/*
 * Gives the power-management escape values the names their callers use, each one an alias of a
 * CWDDEPM constant of the same class, so it always compiles to that constant's value and follows
 * any change to it. The result enum and the top-level escape code cast to int. The command codes
 * stay uint, so they can be passed on without a cast.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
    // Names the PM callers use for the escape codes and values declared in Gdi32API.PowerManager.cs.
    abstract internal partial class Gdi32APIPM
    {
        /// <summary>
        /// The single member takes the power-source constant as it is. Casting a PMPowerSource
        /// value to uint gives back exactly that constant.
        /// </summary>
        internal enum PMPowerSource : uint
        {
            // The 2 that SeBatteryLevel sets and the XP battery-level get sends.
            BatteryPwrSource = CWDDEPM_POWER_SOURCE_DCLOW,
        }

        /// <summary>
        /// The enum is backed by int. A caller comparing an int result with CWDDEEPM_SUCCESS has to
        /// cast the member to int, because an enum member does not compare directly with a non-zero
        /// int.
        /// </summary>
        internal enum CwddeptPMEscapeResult
        {
            CWDDEEPM_SUCCESS = (int)CWDDEPM_OK,
        }

        /// <summary>
        /// A static class of constants is used here instead of an enum. Its members are plain int
        /// and uint values, so they can go straight into switch labels or arguments without casts.
        /// </summary>
        internal static class CwddeptPMEscapeType
        {
            /// <summary>
            /// DRIVERESCAPE_PM is the only int constant here; every command code below is uint. The
            /// cast sits in a constant expression, so a source value above int.MaxValue would fail
            /// to compile instead of wrapping.
            /// </summary>
            internal const int DRIVERESCAPE_PM = (int)Control_Config_CWDDEPM;
            internal const uint CWDDEPM_CMD_GETVERSION = CWDDEPM_GetVersion;
            internal const uint CWDDEPM_CMD_GETFEATURESTATUS = CWDDEPM_GetFeatureStatus;
            internal const uint CWDDEPM_CMD_SETFEATURESTATUS = CWDDEPM_SetFeatureStatus;
            internal const uint CWDDEPM_CMD_GETCURRENTCLOCK = CWDDEPM_GetCurrentClocks;
            internal const uint CWDDEPM_CMD_GETPOWERSOURCECONFIGURATION = CWDDEPM_GetConfigurablePowerSources;
            internal const uint CWDDEPM_CMD_GETPOWERSOURCEMAPPING = CWDDEPM_GetPowerSourceStateMapping;
            internal const uint CWDDEPM_CMD_SETPOWERSOURCEMAPPING = CWDDEPM_SetPowerSourceStateMapping;
            internal const uint CWDDEPM_CMD_SETBATTERYLEVEL = CWDDEPM_SetPowerSourceBatteryLevel;
            internal const uint CWDDEPM_CMD_GETBATTERYLEVEL = CWDDEPM_GetPowerSourceBatteryLevel;
            internal const uint CWDDEPM_CMD_GETPOWERSAVINGSTATE = CWDDEPM_GetCurrentPowerSavingState;
            internal const uint CWDDEPM_CMD_GETUSERSTATESINFO = CWDDEPM_GetUserState;
            internal const uint CWDDEPM_CMD_SETUSERSTATE = CWDDEPM_SetUserState;
            // DemDriverLHPM sends the NotifyEvent code for the same call.
            internal const uint CWDDEPM_CMD_SETACTIVEADAPTER = CWDDEPM_NotifyEvent;
            internal const uint CWDDEPM_CMD_GETTEMPERATURE = CWDDEPM_GetTemperature;
            internal const uint CWDDEPM_CMD_GETCOUNTOFEVENT = CWDDEPM_GetEventCounter;
            internal const uint CWDDEPM_CMD_GETFANSPEEDINFO = CWDDEPM_GetFanSpeedInfo;
            internal const uint CWDDEPM_CMD_GETFANSPEED = CWDDEPM_GetFanSpeed;
            internal const uint CWDDEPM_CMD_SETFANSPEED = CWDDEPM_SetFanSpeed;
            internal const uint CWDDEPM_CMD_RESTOREFANSPEEDDEFAULT = CWDDEPM_ResetFanSpeedToDefault;
            internal const uint CWDDEPM_CMD_GETODPARAMETERS = CWDDEPM_GetODParameters;
            internal const uint CWDDEPM_CMD_OD_GETCURRENTCLOCKS = CWDDEPM_GetODPerformanceLevels;
            internal const uint CWDDEPM_CMD_OD_GETDEFAULTCLOCKS = CWDDEPM_GetODDefaultPerformanceLevels;
            internal const uint CWDDEPM_CMD_OD_SETCLOCKS = CWDDEPM_SetODPerformanceLevels;
            internal const uint CWDDEPM_CMD_OD_GETCURRENTACTIVITY = CWDDEPM_GetCurrentActivity;
            internal const uint CWDDEPM_CMD_GETACTIVEADAPTER = CWDDEPM_GetActivePowerXpressAdapter;
            /// <summary>
            /// These three are named POWERSOURCEMAPPING, but they take the PX user-preference
            /// codes, not the state-mapping codes that GET/SETPOWERSOURCEMAPPING use above. All of
            /// them are uint, so picking the wrong one still compiles.
            /// </summary>
            internal const uint CWDDEPM_CMD_GETDEFAULTPOWERSOURCEMAPPING = CWDDEPM_GetPXDefaultUserPreference;
            internal const uint CWDDEPM_CMD_GETCURRENTPOWERSOURCEMAPPING = CWDDEPM_GetPXUserPreference;
            internal const uint CWDDEPM_CMD_SETCURRENTPOWERSOURCEMAPPING = CWDDEPM_SetPXUserPreference;
            internal const uint CWDDEPM_CMD_RESTOREDEFAULTADAPTER = CWDDEPM_RestoreFactoryDefaultState;
            internal const uint CWDDEPM_CMD_GETVARIBRIGHT2LEVEL = CWDDEPM_GetVBLevel;
            internal const uint CWDDEPM_CMD_SETVARIBRIGHT2LEVEL = CWDDEPM_SetVBLevel;
        }
    }
}
