using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ADL.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// DemDriverLHPM  
    /// </summary>
    public sealed class DemDriverLHPM : DemDriverPM
    {
        /// <summary>
        /// Shared helper that builds and issues every driver call in this class; created once per
        /// instance.
        /// </summary>
        private DEMToADLCall EscapeCall = null;

        /// <summary>
        ///   Constructor. 
        /// </summary>
        internal DemDriverLHPM()
        {
            EscapeCall = new DEMToADLCall();
        }

        #region Power Management

        /// <summary>
        /// Gets a feature status(enbaled in driver, available for driver, default feature state in driver).
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">wszDisplayName</param>
        /// <param name="featureID">FeatureID</param>
        /// <param name="featureStatus">featureStatus will be returned.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetFeature(int adapterIndex, string displayName, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus)
        {
            // The non-panel overload passes a default BDF and turns BDF use off, so the shared
            // helper makes the call without a BDF.
            return PMGetFeatureBase(adapterIndex, displayName, default(BDFDataStruct), false, featureID, ref featureStatus);
        }
        
        /// <summary>
        /// Sets feature status(enable/disbled).
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="setFeatureStatus">setFeatureStatus parameter.</param> 
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetFeature(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeatureStatus)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();
            // The freshly created struct on the line before is overwritten at once by the caller's
            // value, so the caller's struct is what the driver receives.
            Input_Escape.InAndOut = setFeatureStatus;
            IntPtr OutputData = IntPtr.Zero;
            // Setting calls pass a zero pointer as the output because the driver returns only a
            // status for them.
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582914u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets configuration information for each power source.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="powerSourceConfigration">Power source configuration return struct.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetPowerSourceConfiguration(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_POWERSOURCE_CONFIGURATION powerSourceConfigration)
        {
            int returnValue = 0;
            // Get calls pass the caller's struct as the output template, and the driver call
            // returns the filled struct, which replaces the caller's value.
            powerSourceConfigration = (Gdi32APIPM.CWDDEPM_POWERSOURCE_CONFIGURATION)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582917u, new Gdi32APIPM.CWDDECMD(), powerSourceConfigration, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets Gets power levels for specified power source.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="powerSourceID">Power SourceID. Applicable values: 0 to PMPowerSourceCountGet() - 1.</param>
        /// <param name="powerSourceMapping">Power source mapping struct.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetPowerSourceMapping(int adapterIndex, string displayName, int powerSourceID, ref Gdi32APIPM.CWDDEPM_GETPOWERSOURCEMAPPING powerSourceMapping)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
            // The power source index is sent as unsigned; the caller should pass a value from 0 to
            // the power source count minus 1.
            Input_Escape.InAndOut.ulPowerSource = (uint)powerSourceID;
            powerSourceMapping = (Gdi32APIPM.CWDDEPM_GETPOWERSOURCEMAPPING)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582918u, Input_Escape, powerSourceMapping, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Sets new power levels for specified power source.
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="setPowerSourceMapping">Set power source mapping struct.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetPowerSourceMapping(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING setPowerSourceMapping)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING();
            Input_Escape.InAndOut = setPowerSourceMapping;
          
            IntPtr OutputData = IntPtr.Zero;
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582919u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets battery power source battery charge level.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="batteryLevel">Get battery level.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetBatteryLevel(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_GETBATTERYLEVEL batteryLevel)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
            // The battery query always asks about the battery power source, whatever source the
            // caller may have in mind.
            Input_Escape.InAndOut.ulPowerSource = (uint)Gdi32APIPM.PMPowerSource.BatteryPwrSource;
            batteryLevel = (Gdi32APIPM.CWDDEPM_GETBATTERYLEVEL)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582921u, Input_Escape, batteryLevel, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Sets query interval for battery level notification.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="setbatteryLevel">Set battery level.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetBatteryLevel(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL setbatteryLevel)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL();
            Input_Escape.InAndOut = setbatteryLevel;
            IntPtr OutputData = IntPtr.Zero;
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582920u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }


        /// <summary>
        /// Retrives current power saving state.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="powerSavingState">Power saving state get value.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetPowerSavingState(int adapterIndex, string displayName, ref int powerSavingState)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDECMD Input_Escape = new Gdi32APIPM.CWDDECMD();
            Gdi32APIPM.CWDDEPM_POWERSAVINGSTATE InAndOut_Escape = new Gdi32APIPM.CWDDEPM_POWERSAVINGSTATE();
            InAndOut_Escape = (Gdi32APIPM.CWDDEPM_POWERSAVINGSTATE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582922u, Input_Escape, InAndOut_Escape, ref returnValue);
            // The power state is copied out regardless of the call result, so a failed call yields
            // the default value of the struct.
            powerSavingState = (int)InAndOut_Escape.ulPowerState;
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets current user state information.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="userStateType">Specify user state.</param>
        /// <param name="userStatesInfo">User State parameters.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetUserStatesInfo(int adapterIndex, string displayName, int userStateType, ref Gdi32APIPM.CWDDEPM_USERSTATEPARAMETERS userStatesInfo)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_USERSTATE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_USERSTATE_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_USERSTATE();
            Input_Escape.InAndOut.ulUserState = (uint)userStateType;

            userStatesInfo = (Gdi32APIPM.CWDDEPM_USERSTATEPARAMETERS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582923u, Input_Escape, userStatesInfo, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Sets current user state.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="userState">User state set value.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetUserStates(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETUSERSTATE userState)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETUSERSTATE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_SETUSERSTATE_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = userState;
          
            IntPtr OutputData = IntPtr.Zero;

            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582924u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets current chip temperature.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="temperature">Current temperature.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetTemperature(int adapterIndex, string displayName, ref int temperature)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
            Gdi32APIPM.CWDDEPM_THERMALCONTROLLER tempThermalController = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER();
            // The thermal controller struct is sent with its own marshalled size filled in, and
            // controller index 0 is always queried, so only the first thermal controller is read.
            tempThermalController.ulSize = (UInt32)Marshal.SizeOf(tempThermalController);
            tempThermalController.ulThermalControllerIndex = 0;
            Input_Escape.InAndOut = tempThermalController;

            Gdi32APIPM.CWDDEPM_TEMPERATURE outputData = new Gdi32APIPM.CWDDEPM_TEMPERATURE();
            outputData = (Gdi32APIPM.CWDDEPM_TEMPERATURE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582928u, Input_Escape, outputData, ref returnValue);

            // The temperature is taken from the output struct even when the call fails, so on
            // failure it holds whatever the default or partially filled struct contains; check the
            // return value before using it.
            temperature = (int)outputData.ulTemperature;
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets the current core and memory clock state.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="currentClockInfo">The current clocks.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetCurrentClock(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_CLOCKINFO currentClockInfo)
        {
            int returnValue = 0;
            currentClockInfo = (Gdi32APIPM.CWDDEPM_CLOCKINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582915u, new Gdi32APIPM.CWDDECMD(), currentClockInfo, ref returnValue);

            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Get vari-bright level of Panel Display.
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">DisplayName.</param>
        /// <param name="variBrightLevel">results for displays supporrting brightness range.</param>
        /// <returns>int</returns>
        internal override int PMGetVariBright2(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL variBrightLevel)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDECMD input_Escape = new Gdi32APIPM.CWDDECMD();
            // Same code as the BDF overload below, but without a BDF, so the driver picks the
            // device from the adapter and display name.
            variBrightLevel = (Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582945u, input_Escape, variBrightLevel, ref returnValue);
            return GetPMCallResult(returnValue);
        }
        /// <summary>
        /// Get vari-bright level of a Panel Display.
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">DisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="variBrightLevel">results for displays supporrting brightness range.</param>
        /// <returns>int</returns>
        internal override int PMGetVariBright2(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL variBrightLevel)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDECMD input_Escape = new Gdi32APIPM.CWDDECMD();
            variBrightLevel = (Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582945u,
                                                                                                input_Escape, variBrightLevel, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Set vari-brightness level of Panel Display.
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">WszDisplayName.</param>
        /// <param name="VariBrightLevel">Level pointer.</param>
        /// <returns>int</returns>
        internal override int PMSetVariBright2(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL VariBrightLevel)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL_INPUT input_Escape = new Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL_INPUT();
            input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            input_Escape.InputData = new Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL();
            input_Escape.InputData = VariBrightLevel;
            IntPtr OutputData = IntPtr.Zero;
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582946u, input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Set vari-brightness level of a Panel Display.
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">WszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="VariBrightLevel">Level pointer.</param>
        /// <returns>int</returns>
        internal override int PMSetVariBright2(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL VariBrightLevel)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL_INPUT input_Escape = new Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL_INPUT();
            input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            input_Escape.InputData = new Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL();
            input_Escape.InputData = VariBrightLevel;
            IntPtr escapeOutputData = IntPtr.Zero;
            escapeOutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582946u, input_Escape, escapeOutputData, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        #region for Panel, BDF version

        /// <summary>
        /// Gets a feature status(enbaled in driver, available for driver, default feature state in driver) of a Panel Display.
        /// </summary>
        /// <param name="adapterIndex">AdapterIndex.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="featureID">FeatureID.</param>
        /// <param name="featureStatus">featureStatus will be returned.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetFeature(int adapterIndex, string displayName, BDFDataStruct BDF, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus)
        {
            // The panel overload routes the call through the given BDF so the request targets that
            // specific device.
            return PMGetFeatureBase(adapterIndex, displayName, BDF, true, featureID, ref featureStatus);
        }

        private int PMGetFeatureBase(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, int featureID, ref Gdi32APIPM.CWDDEPM_GETFEATURESTATUS featureStatus)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_FEATURE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_FEATURE_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_FEATURE();
            Input_Escape.InAndOut.ulFeature = (UInt32)featureID;

            // The BDF overload of the driver call is used only when requested, so the default BDF
            // from the non-panel overload is never sent.
            if (useBDF)
            {
                featureStatus = (Gdi32APIPM.CWDDEPM_GETFEATURESTATUS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582913u, Input_Escape, featureStatus, ref returnValue, BDF);
            }
            else
            {
                featureStatus = (Gdi32APIPM.CWDDEPM_GETFEATURESTATUS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582913u, Input_Escape, featureStatus, ref returnValue);
            }
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Gets the version id of PM.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="version">PM version.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns> 
        internal override int PMGetVersion(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_VERSION version)
        {
            int returnValue = 0;
            // The version query is always sent with the BDF.
            version = (Gdi32APIPM.CWDDEPM_VERSION)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582912u, new Gdi32APIPM.CWDDECMD(), version, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets adapter fan speed features such as internal key, percent min, RPM min, percent max etc.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="fanSpeedInfo">Info of fan</param> 
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMGetFanSpeedInfo(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_FANSPEEDINFO fanSpeedInfo)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER();
            // Fan calls here always address thermal controller index 0.
            Input_Escape.InAndOut.ulThermalControllerIndex = 0;
            fanSpeedInfo = (Gdi32APIPM.CWDDEPM_FANSPEEDINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582930u,
                                                                                         Input_Escape, fanSpeedInfo, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets  Adapter Fan speed.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="speedType">Speed type.</param>
        /// <param name="fanSpeed">fanSpeed to return</param> 
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMGetFanSpeed(int adapterIndex, string displayName, BDFDataStruct BDF, int speedType, ref Gdi32APIPM.CWDDEPM_FANSPEEDVALUE fanSpeed)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_FANSPEEDQUERY_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_FANSPEEDQUERY_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_FANSPEEDQUERY();
            Input_Escape.InAndOut.ulSpeedType = (UInt32)speedType;
            Input_Escape.InAndOut.ulThermalControllerIndex = 0;

            fanSpeed = (Gdi32APIPM.CWDDEPM_FANSPEEDVALUE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582931u,
                                                                                      Input_Escape, fanSpeed, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Sets adapter fan speed.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="speedType">Speed type.</param>
        /// <param name="fanSpeed">fanSpeed to set</param> 
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMSetFanSpeed(int adapterIndex, string displayName, BDFDataStruct BDF, int speedType, int fanSpeed)
        {
            int returnValue = 0;

            Gdi32APIPM.CWDDEPM_FANSPEEDSETTING_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_FANSPEEDSETTING_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_FANSPEEDSETTING();
            Input_Escape.InAndOut.ulSpeedType = (UInt32)speedType;
            Input_Escape.InAndOut.ulThermalControllerIndex = 0;
            // The speed is cast to unsigned, so a negative value reaches the driver as a large
            // number.
            Input_Escape.InAndOut.ulFanSpeed = (UInt32)fanSpeed;
            IntPtr OutputData = IntPtr.Zero;
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582932u, Input_Escape, OutputData, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Resets the adapters fan speed to its default state.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMSResetFanSpeedToDefault(int adapterIndex, string displayName, BDFDataStruct BDF)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER();
            Input_Escape.InAndOut.ulThermalControllerIndex = 0;
            IntPtr OutputData = IntPtr.Zero;
            // Resets controller index 0 only; no output data is expected.
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582933u, Input_Escape, OutputData, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets VDDC and core clock ranges.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="OD5Parameters">OD5Parameters.</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMGetOD5Parameters(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_ODPARAMETERS OD5Parameters)
        {
            int returnValue = 0;
            OD5Parameters = (Gdi32APIPM.CWDDEPM_ODPARAMETERS)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582934u, new Gdi32APIPM.CWDDECMD(), OD5Parameters, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets current performance levels.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="numberOfLevels">Number of Performance Level.</param>
        /// <param name="OD5PerformanceLevels">Performance Level</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMGetOD5PerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels)
        {
            // Current and default levels share one helper and differ only in the call code passed.
            return PMGetOD5CurrentOrDefaultPerformanceLevels(
               adapterIndex,
               displayName,
               BDF,
               12582935u,
               numberOfLevels,
               ref OD5PerformanceLevels);
        }

        /// <summary>
        ///   Gets default performance Default levels.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="numberOfLevels">Number of Performance Level.</param>
        /// <param name="OD5DefaultPerformanceLevels">Performance Level</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMGetOD5DefaultPerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5DefaultPerformanceLevels)
        {
            return PMGetOD5CurrentOrDefaultPerformanceLevels(
               adapterIndex,
               displayName,
               BDF,
               12582936u,
               numberOfLevels,
               ref OD5DefaultPerformanceLevels);
        }

        /// <summary>
        /// Gets OD5 Current Or Default Performance Levels.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="PMCallNumber">Current or default performance</param>
        /// <param name="numberOfLevels">Number of Performance Level.</param>
        /// <param name="OD5PerformanceLevels">Performance Level</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        private int PMGetOD5CurrentOrDefaultPerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, uint PMCallNumber, int numberOfLevels, ref List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels)
        {
            int returnValue = 0;

            // A device context is created only to check that the display can be opened; if it
            // cannot, the driver is never called and returnValue stays 0, so the method reports
            // success with no levels added.
            IntPtr dc = CreateHDC(displayName);

            if (IntPtr.Zero != dc)
            {
                // Prepare input buffer.
                Gdi32APIPM.CWDDEPM_ODGETCLOCKSINPUT_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_ODGETCLOCKSINPUT_INPUT();
                Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
                Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_ODGETCLOCKSINPUT();
                // The inner struct records its own marshalled size, separate from the header size
                // set below.
                Input_Escape.InAndOut.ulSize = (UInt32)Marshal.SizeOf(Input_Escape.InAndOut);
                int inputBufferSize = Marshal.SizeOf(Input_Escape);

                // Prepare output buffer.
                Gdi32APIPM.CWDDEPM_ODGETCLOCKSOUTPUT outputData = new Gdi32APIPM.CWDDEPM_ODGETCLOCKSOUTPUT();
                // The output size is one size field plus one level per requested level, not the
                // full struct, so the driver is told to fill only as many levels as the caller
                // asked for. With a 4-byte size field and, for instance, a 16-byte level, two
                // levels give 4 + 16 * 2 = 36 bytes.
                int outputBufferSize = Marshal.SizeOf(outputData.ulSize) + Marshal.SizeOf(outputData.level0) * numberOfLevels;
                // The command header carries the input size just computed, which must be set
                // before the call because the driver reads it to know how much input follows.
                Input_Escape.cmd.ulSize = (UInt32)inputBufferSize;

                // Call OD5 method.
                outputData = (Gdi32APIPM.CWDDEPM_ODGETCLOCKSOUTPUT)EscapeCall.DoOneDriverCall(adapterIndex, displayName, PMCallNumber, inputBufferSize,
                   outputBufferSize, Input_Escape, outputData, ref returnValue, BDF);


                // Convert level parameters to list.
                if (GetPMCallResult(returnValue) == 0)
                {
                    // Only counts 1 to 3 are copied out; any other count adds nothing to the list
                    // even when the call succeeded, so the caller gets an empty or unchanged list
                    // with a success result.
                    switch (numberOfLevels)
                    {
                        case 3:
                            // Levels are appended, not replacing existing entries, so the caller
                            // should pass an empty list to get exactly numberOfLevels items.
                            OD5PerformanceLevels.Add(outputData.level0);
                            OD5PerformanceLevels.Add(outputData.level1);
                            OD5PerformanceLevels.Add(outputData.level2);
                            break;

                        case 2:
                            OD5PerformanceLevels.Add(outputData.level0);
                            OD5PerformanceLevels.Add(outputData.level1);
                            break;

                        case 1:
                            OD5PerformanceLevels.Add(outputData.level0);
                            break;
                    }
                }
                // The device context is released only inside the non-zero branch, which is the
                // only branch that created one.
                DeleteHDC(dc);
            }
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Sets adapters performance levels.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="numberOfLevels">Number of Performance Level.</param>
        /// <param name="OD5PerformanceLevels">Performance Level</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns>
        internal override int PMSetOD5PerformanceLevels(int adapterIndex, string displayName, BDFDataStruct BDF, int numberOfLevels, List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> OD5PerformanceLevels)
        {
            int returnValue = 0;

            // Prepare input buffer.
            Gdi32APIPM.CWDDEPM_ODSETCLOCKS_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_ODSETCLOCKS_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_ODSETCLOCKS();
            Input_Escape.InAndOut.ulSize = (UInt32)Marshal.SizeOf(Input_Escape.InAndOut);

            // The input size is the command header, two size fields and one level per requested
            // level, so the trailing unused levels of the struct are left out of the buffer the
            // driver reads. numberOfLevels must match the count the driver expects, or the driver
            // sees a truncated or padded request.
            int inputBufferSize = Marshal.SizeOf(Input_Escape.cmd) + Marshal.SizeOf(Input_Escape.InAndOut.ulSize) * 2 + Marshal.SizeOf(Input_Escape.InAndOut.level0) * numberOfLevels;

            // List to performance levels.
            switch (numberOfLevels)
            {
                // The cases fall through from the highest level down, so level2, level1 and level0
                // are all filled for 3 levels. The list must hold at least numberOfLevels entries
                // or indexing throws; any count outside 1 to 3 leaves every level at its default
                // while the buffer size still scales with that count.
                case 3:
                    Input_Escape.InAndOut.level2 = OD5PerformanceLevels[2];
                    goto case 2;
                case 2:
                    Input_Escape.InAndOut.level1 = OD5PerformanceLevels[1];
                    goto case 1;
                case 1:
                    Input_Escape.InAndOut.level0 = OD5PerformanceLevels[0];
                    break;
            }

            // Prepare output buffer.
            int outputBufferSize = 0;
            // Set after the levels are filled, but the size depends only on numberOfLevels, so the
            // order here does not change the value.
            Input_Escape.cmd.ulSize = (UInt32)inputBufferSize;
            IntPtr OutputData = IntPtr.Zero;

            // Call OD5 method.
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582937u, inputBufferSize,
               outputBufferSize, Input_Escape, OutputData, ref returnValue, BDF);

            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets Overdrive current activity value.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="OD5CurrentActivity">,current adapter.</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns>
        internal override int PMGetOD5CurrentActivity(int adapterIndex, string displayName, BDFDataStruct BDF, ref Gdi32APIPM.CWDDEPM_ACTIVITY OD5CurrentActivity)
        {
            int returnValue = 0;
            OD5CurrentActivity = (Gdi32APIPM.CWDDEPM_ACTIVITY)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582938u,
                                                                                           new Gdi32APIPM.CWDDECMD(), OD5CurrentActivity, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets current chip temperature.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="temperature">Current temperature.</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns> 
        internal override int PMGetTemperature(int adapterIndex, string displayName, BDFDataStruct BDF, ref int temperature)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT input_Escape = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER_INPUT();
            Gdi32APIPM.CWDDEPM_THERMALCONTROLLER tempThermalController = new Gdi32APIPM.CWDDEPM_THERMALCONTROLLER();
            tempThermalController.ulSize = (UInt32)Marshal.SizeOf(tempThermalController);
            tempThermalController.ulThermalControllerIndex = 0;
            input_Escape.InAndOut = tempThermalController;

            Gdi32APIPM.CWDDEPM_TEMPERATURE outputData = new Gdi32APIPM.CWDDEPM_TEMPERATURE();
            outputData = (Gdi32APIPM.CWDDEPM_TEMPERATURE)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582928u,
                                                                                      input_Escape, outputData, ref returnValue, BDF);

            temperature = (int)outputData.ulTemperature;
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Gets amount of time each performance level has been active since last call to this function.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="eventCounter">Parameter will be sent.</param>
        /// <param name="eventCount">Event count to be changed.</param>
        /// <returns>Possible values:0 for Success; other values as Failure.</returns>
        internal override int PMGetCountOfEvent(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_EVENTCOUNTER eventCounter, ref Gdi32APIPM.CWDDEPM_EVENTCOUNT eventCount)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_EVENTCOUNTER_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_EVENTCOUNTER_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_EVENTCOUNTER();
            Input_Escape.InAndOut = eventCounter;

            // The caller's counter struct is sent as is and the returned count replaces the
            // caller's value.
            eventCount = (Gdi32APIPM.CWDDEPM_EVENTCOUNT)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582929u,                                                                               Input_Escape, eventCount, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Sets feature status(enable/disbled).
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="BDF">BDF.</param>
        /// <param name="setFeatureStatus">setFeatureStatus parameter.</param> 
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetFeature(int adapterIndex, string displayName, BDFDataStruct BDF, Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeatureStatus)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();
            Input_Escape.InAndOut = setFeatureStatus;
            IntPtr OutputData = IntPtr.Zero;
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582914u, Input_Escape, OutputData, ref returnValue, BDF);
            return GetPMCallResult(returnValue);
        }
        #endregion for Panel, BDF version.

        #region PowerXpress

        /// <summary>
        /// Gets the id of the current active graphics adapter.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="currentActiveAdapter">the current active adapter to be returned.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetPowerXpressActiveAdapter(int adapterIndex, string displayName, ref Gdi32APIPM.CWDDEPM_POWERXPRESS_GETACTIVEADAPTER currentActiveAdapter)
        {
            int returnValue = 0;
            currentActiveAdapter = (Gdi32APIPM.CWDDEPM_POWERXPRESS_GETACTIVEADAPTER)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582939u,
                                                                                                                   new Gdi32APIPM.CWDDECMD(), currentActiveAdapter, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Sets the current active graphics adapter.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="currentActiveAdapter">the current active adapter to be set.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetPowerXpressActiveAdapter(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_EVENT currentActiveAdapter)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_EVENT_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_EVENT_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_EVENT();
            Input_Escape.InAndOut = currentActiveAdapter;
            IntPtr OutputData = IntPtr.Zero;

            // Setting the active adapter uses its own call code, separate from the one used to
            // read it.
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582926u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Retrieves the PowerXpress power source to adapter mapping as it was saved in the past or automatically created by the control panel in the absence of an existing one.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="powerSource">power source value.</param>
        /// <param name="defaultPwrSourceMapping">Storage variable for power source config value.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetPXDefaultUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERSOURCE powerSource, ref Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING defaultPwrSourceMapping)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
            // The caller's power source struct replaces the empty one, so the query uses whatever
            // source the caller filled in.
            Input_Escape.InAndOut = powerSource;

            defaultPwrSourceMapping = (Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582940u,
                                                                                                                       Input_Escape, defaultPwrSourceMapping, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Retrieves the current user preference for a specific power source.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="powerSource">power source value.</param>
        /// <param name="currentPwrSourceMapping">Storage variable for power source config value.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMGetPXUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERSOURCE powerSource, ref Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING currentPwrSourceMapping)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_POWERSOURCE_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
            Input_Escape.InAndOut = powerSource;

            currentPwrSourceMapping = (Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582941u,
                                                                                                                      Input_Escape, currentPwrSourceMapping, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        /// Sets the user preference for a specific power source.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <param name="newPwrSourceMapping">Storage variable for power source config value.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMSetPXUserPreference(int adapterIndex, string displayName, Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING newPwrSourceMapping)
        {
            int returnValue = 0;
            Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT Input_Escape = new Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING_INPUT();
            Input_Escape.cmd = new Gdi32APIPM.CWDDECMD();
            Input_Escape.InAndOut = new Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING();
            Input_Escape.InAndOut = newPwrSourceMapping;
            IntPtr OutputData = IntPtr.Zero;

            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582942u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }

        /// <summary>
        ///   Restores the default PowerXpress adapter.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="displayName">wszDisplayName.</param>
        /// <returns>Possible values:0 for Success; other values as Failure;</returns>
        internal override int PMRestorePowerXpressDefaultAdapter(int adapterIndex, string displayName)
        {
            int returnValue = 0;
            // This call sends a header of the Gdi32APICI type, unlike the other calls here, and
            // needs no output data.
            Gdi32APICI.CWDDECMD Input_Escape = new Gdi32APICI.CWDDECMD();
            IntPtr OutputData = IntPtr.Zero;
            OutputData = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex, displayName, 12582943u, Input_Escape, OutputData, ref returnValue);
            return GetPMCallResult(returnValue);
        }
        #endregion

        /// <summary>
        ///   Maps the driver success code to 0.
        /// </summary>
        /// <param name="returnValue">Returned by DoOneDriverCall.</param>
        /// <returns>0 for success, otherwise returnValue unchanged.</returns>
        private int GetPMCallResult(int returnValue)
        {
            // The driver reports success as this value rather than zero, so it is folded to 0
            // here; every other code, including a literal 0 from the driver, passes through
            // unchanged, which means callers testing for 0 see success only when the driver
            // returned this exact value or returned 0 itself.
            if (12582912 == returnValue) return 0;
            return returnValue;
        }
        #endregion
    }

}
