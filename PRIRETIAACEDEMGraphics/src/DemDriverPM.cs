/*
 * Declares the power-management contract that a graphics driver built on DemDriverBase must
 * supply; every member is an abstract method with no body here. Each call names its target by
 * adapter index and display name. Most getters return their data through a ref argument, setters
 * take their input by value, and all return an int. A first group is addressed only by adapter and
 * display, and a second group also takes a BDFDataStruct, with several operations declared in both
 * forms. The class holds no state and imposes no call order itself.
 */
using System.Collections.Generic;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Because the members are internal abstract, only a class in the same assembly can supply the
    /// overrides needed to make a concrete subclass.
    /// </summary>
    public abstract class DemDriverPM : DemDriverBase
    {
        #region POWER MANAGEMENT
        /// <summary>
        /// The getter picks the feature by featureID and fills a status structure through ref,
        /// while the setter takes no featureID parameter and receives everything in its set-status
        /// value.
        /// </summary>
        internal abstract int PMGetFeature(int adapterIndex, string displayName, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus);
        internal abstract int PMSetFeature(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeatureStatus);

        internal abstract int PMGetPowerSourceConfiguration(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_POWERSOURCE_CONFIGURATION powerSourceConfigration);

        /// <summary>
        /// The getter selects a mapping by powerSourceID, but the setter has no ID parameter, so
        /// any choice of mapping can only come from the set value itself.
        /// </summary>
        internal abstract int PMGetPowerSourceMapping(int adapterIndex, string displayName, int powerSourceID, ref Gdi32APIPM.CWDDEPM_GETPOWERSOURCEMAPPING powerSourceMapping);
        internal abstract int PMSetPowerSourceMapping(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING setPowerSourceMapping);

        internal abstract int PMSetBatteryLevel(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL setbatteryLevel);
        internal abstract int PMGetBatteryLevel(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_GETBATTERYLEVEL batteryLevel);

        /// <summary>
        /// Power-saving state and temperature come back as plain ints through ref rather than as
        /// structures, so the caller supplies an int variable to receive them.
        /// </summary>
        internal abstract int PMGetPowerSavingState(int adapterIndex, string displayName, ref int powerSavingState);
        internal abstract int PMGetUserStatesInfo(int adapterIndex, string displayName, int userStateType, ref Gdi32APIPM.CWDDEPM_USERSTATEPARAMETERS userStatesInfo);
        internal abstract int PMSetUserStates(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETUSERSTATE userState);

        internal abstract int PMGetTemperature(int adapterIndex, string displayName, ref int temperature);

        internal abstract int PMGetCurrentClock(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_CLOCKINFO currentClockInfo);

        /// <summary>
        /// The active adapter is read into a get-active-adapter structure but set with a
        /// CWDDEPM_EVENT value. PMRestorePowerXpressDefaultAdapter needs only the adapter index and
        /// display name.
        /// </summary>
        internal abstract int PMGetPowerXpressActiveAdapter(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_POWERXPRESS_GETACTIVEADAPTER currentActiveAdapter);
        internal abstract int PMSetPowerXpressActiveAdapter(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_EVENT currentActiveAdapter);
        internal abstract int PMRestorePowerXpressDefaultAdapter(int adapterIndex, string displayName);
        /// <summary>
        /// The two PX preference getters differ only in which mapping they fill for the given
        /// powerSource, the default one or the current one. The setter takes no separate power
        /// source argument.
        /// </summary>
        internal abstract int PMGetPXDefaultUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERSOURCE powerSource, ref Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING defaultPwrSourceMapping);
        internal abstract int PMGetPXUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERSOURCE powerSource, ref Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING currentPwrSourceMapping);
        internal abstract int PMSetPXUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING currentPwrSourceMapping);

        internal abstract int PMGetVariBright2(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL variBrightLevel);
        internal abstract int PMSetVariBright2(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL variBrightLevel);

        /// <summary>
        /// From here each method also takes a BDFDataStruct. PMGetFeature, PMGetTemperature,
        /// PMSetFeature and the VariBright2 pair repeat earlier signatures with this extra
        /// argument, so overload resolution picks the form by whether a BDFDataStruct is passed.
        /// </summary>
        internal abstract int PMGetFeature(int adapterIndex, string displayName, BDFDataStruct BDF, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus);
        internal abstract int PMGetVersion(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_VERSION version);
        internal abstract int PMGetFanSpeedInfo(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_FANSPEEDINFO fanSpeedInfo);
        internal abstract int PMGetFanSpeed(int adapterIndex, string displayName, BDFDataStruct BDF, int speedType, ref Gdi32APIPM.CWDDEPM_FANSPEEDVALUE fanSpeed);
        /// <summary>
        /// speedType is the same kind of argument PMGetFanSpeed takes, and the new speed is a bare
        /// int rather than a structure.
        /// </summary>
        internal abstract int PMSetFanSpeed(int adapterIndex, string displayName, BDFDataStruct BDF, int speedType, int fanSpeed);
        internal abstract int PMSResetFanSpeedToDefault(int adapterIndex, string displayName, BDFDataStruct BDF);

        internal abstract int PMGetOD5Parameters(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_ODPARAMETERS OD5Parameters);
        /// <summary>
        /// The getters take the list by ref, so an implementation may assign a new list that the
        /// caller then sees. numberOfLevels is passed alongside the list rather than read from it.
        /// </summary>
        internal abstract int PMGetOD5PerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels);
        /// <summary>
        /// The setter takes the list by value, so reassigning the parameter inside an
        /// implementation does not reach the caller, though changes to the list's contents would.
        /// </summary>
        internal abstract int PMSetOD5PerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels);
        internal abstract int PMGetOD5DefaultPerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels);
        internal abstract int PMGetOD5CurrentActivity(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_ACTIVITY OD5CurrentActivity);

        internal abstract int PMGetTemperature(int adapterIndex, string displayName, BDFDataStruct BDF, ref int temperature);
        /// <summary>
        /// eventCounter is passed by value and the count structure comes back through ref.
        /// </summary>
        internal abstract int PMGetCountOfEvent(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_EVENTCOUNTER eventCounter, ref Gdi32APIPM.CWDDEPM_EVENTCOUNT eventCount);

        internal abstract int PMSetFeature(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeatureStatus);

        internal abstract int PMGetVariBright2(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL variBrightLevel);
        internal abstract int PMSetVariBright2(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL variBrightLevel);
        #endregion
    }
}
