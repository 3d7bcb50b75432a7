using ADL_SDK;
using PRIRETIA.ACE.DEM.Foundation;
using System;
using System.Linq;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// DEM Main for API 0601 (WDM22)
    /// </summary>
    public class PMPowerPlaySettings_0601 : DemBase, IDEMPMPowerPlaySettings_0601
    {
        #region Constructor
        /// <summary>
        /// PowerPlay feature, power-source and battery wrappers for the 0601 interface. Every
        /// result goes through GetPMCallResult, so the driver's success code is mapped to 0.
        /// </summary>
        public PMPowerPlaySettings_0601(DemDriverDI DemDITemp, DemDriverCI DemCITemp, DemDriverPM DemPMTemp, OSAdapterInfo AdapterInformation)
            : base(DemDITemp, DemCITemp, DemPMTemp, AdapterInformation)
        { }
        /// <summary>
        /// Not referenced by any method in this class.
        /// </summary>
        private const int MAX_POWER_STATE = 6;

        /// <summary>
        /// Matches the ACLineStatus byte of SYSTEM_POWER_STATUS: 0 is offline, 1 is online and 255
        /// is unknown.
        /// </summary>
        private enum ACLineStatus : byte
        {
            Offline = 0,
            Online = 1,
            Unknown = 255
        }
        #endregion  //Constructor

        #region Mehthods
        /// <summary>
        /// Get Features Settings
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="featureID">Feature ID</param>
        /// <param name="featureSupported">Return value: Is it is supported or not.  True for is supported and false for is not supported</param>
        /// <param name="featureEnabled">State of Feature. true for features enabled and false for disabled</param>
        /// <param name="featureEnabledDefault">Default state of feature.  True for features enable default and false for disable default</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 

        public int GetPowerplayFeatureSettings(int demAdapterIndex, int featureID, ref bool featureSupported, ref bool featureEnabled, ref bool featureEnabledDefault)
        {
            int temp = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_GETFEATURESTATUS getFeature = new Gdi32APIPM.CWDDEPM_GETFEATURESTATUS();
                getFeature.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(getFeature);


                temp = DemPM.PMGetFeature(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), featureID, ref getFeature);


                if (temp == 0)
                {
                    featureSupported = getFeature.bFeatureSupported;
                    featureEnabled = getFeature.bFeatureEnabled;
                    featureEnabledDefault = getFeature.bFeatureEnabledByDefault;
                }
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// SetFeature
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="featureID">Feature ID</param>
        /// <param name="featureEnabled">True - Enable this feature, FALSE - Disable this feature</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 

        public int SetPowerplayFeatureSettings(int demAdapterIndex, int featureID, bool featureEnabled)
        {

            int temp = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeature = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();
                setFeature.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(setFeature);
                setFeature.ulFeature = (uint)featureID;
                setFeature.bFeatureEnabled = featureEnabled;

                temp = DemPM.PMSetFeature(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), setFeature);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Retrieves the current configuration of the powersources on this adapter
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="availablePowerStates">Available Power States for this adapter</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetPowerSourceConfiguration(int demAdapterIndex, out int[] availablePowerStates)
        {
            int temp = 0;
            availablePowerStates = null;
            try
            {
                Gdi32APIPM.CWDDEPM_POWERSOURCE_CONFIGURATION psConfiguration = new Gdi32APIPM.CWDDEPM_POWERSOURCE_CONFIGURATION();
                psConfiguration.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(psConfiguration);
                temp = DemPM.PMGetPowerSourceConfiguration(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), ref psConfiguration);

                if (temp == 0)
                {
                    // The array length follows the fixed-size array in the driver structure, not a
                    // count reported by the driver.
                    availablePowerStates = new int[psConfiguration.ulAvailablePowerStates.Length];
                    for (int i = 0; i < psConfiguration.ulAvailablePowerStates.Length; i++)
                    {
                        availablePowerStates[i] = (int)psConfiguration.ulAvailablePowerStates[i];
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Gets a power source mapping
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="powerSourceID">PowerSource ID</param>
        /// <param name="powerState">Current PowerState</param>
        /// <param name="defaultPowerState">Default PowerState</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetPowerSourceMapping(int demAdapterIndex, int powerSourceID, ref int powerState, ref int defaultPowerState)
        {
            int temp = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_GETPOWERSOURCEMAPPING getPowerSourceState = new Gdi32APIPM.CWDDEPM_GETPOWERSOURCEMAPPING();
                getPowerSourceState.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(getPowerSourceState);
                temp = DemPM.PMGetPowerSourceMapping(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), powerSourceID, ref getPowerSourceState);

                if (temp == 0)
                {
                    powerState = (int)getPowerSourceState.ulPowerState;
                    defaultPowerState = (int)getPowerSourceState.ulDefaultPowerState;
                }
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Sets the power source mapping
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="powerSourceID">PowerSourceID</param>
        /// <param name="powerState">PowerState</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int SetPowerSourceMapping(int demAdapterIndex, int powerSourceID, int powerState)
        {
            int temp = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING setPowerSourceState = new Gdi32APIPM.CWDDEPM_SETPOWERSOURCEMAPPING();
                setPowerSourceState.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(setPowerSourceState);
                setPowerSourceState.ulPowerSource = (uint)powerSourceID;
                setPowerSourceState.ulPowerState = (uint)powerState;

                temp = DemPM.PMSetPowerSourceMapping(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), setPowerSourceState);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Gets info using the DrvGetBatteryLevel to get battery information
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="batteryLevel">batteryLevel</param>
        /// <param name="defaultBatteryLevel">defaultBatteryLevel</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetBatteryLevel(int demAdapterIndex, ref int batteryLevel, ref int defaultBatteryLevel)
        {
            int temp = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_GETBATTERYLEVEL getBatteryLevel = new Gdi32APIPM.CWDDEPM_GETBATTERYLEVEL();
                getBatteryLevel.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(getBatteryLevel);
                temp = DemPM.PMGetBatteryLevel(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), ref getBatteryLevel);

                if (temp == 0)
                {
                    batteryLevel = (int)getBatteryLevel.ulBatteryPercent;
                    defaultBatteryLevel = (int)getBatteryLevel.ulDefaultBatteryPercent;
                }
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Sets the battery level
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="batteryLevel">BatteryLevel</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int SeBatteryLevel(int demAdapterIndex, int batteryLevel)
        {
            int temp = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL setBatteryLevel = new Gdi32APIPM.CWDDEPM_SETBATTERYLEVEL();
                setBatteryLevel.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(setBatteryLevel);
                // Power source 2 is hard-coded, so this only sets the battery threshold for that
                // source.
                setBatteryLevel.ulPowerSource = 2u;
                setBatteryLevel.ulBatteryPercent = (uint)batteryLevel;

                temp = DemPM.PMSetBatteryLevel(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), setBatteryLevel);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Gets the Power saving state
        /// </summary>
        /// <param name="demAdapterIndex">Adapter Index</param>
        /// <param name="powerSavingState">PowerPlayStatus 0=Off 1=Enabled</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetPowerSavingState(int demAdapterIndex, ref int powerSavingState)
        {

            int temp = 0;
            try
            {
                temp = DemPM.PMGetPowerSavingState(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), ref powerSavingState);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Use this value to update PowerPlay status bar to display the PowerPlay state.
        /// </summary>
        /// <param name="percent">Power Usage in percent</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetPMCurrentDCPowerUsage(ref int percent)
        {
            // Always returns -1; percent is never written.
            int temp = -1;


            return GetPMCallResult(temp);
        }

        /// <summary>
        /// Gets and caches the current power source
        /// </summary>
        /// <param name="isACOnline">The power source. If ac power= true, otherwise false</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetPMCurrentPowerSource(ref bool isACOnline)
        {
            // Starts non-zero so the Windows power-status query below always runs.
            int temp = -1;

            try
            {
                if (temp != 0)
                {
                    global::Kernel32API.SYSTEM_POWER_STATUS powerStatus = new global::Kernel32API.SYSTEM_POWER_STATUS();
                    if (global::Kernel32API.GetSystemPowerStatus(ref powerStatus))
                    {
                        // An unknown (255) AC status is reported as not on AC.
                        if (powerStatus.ACLineStatus == (byte)ACLineStatus.Online)
                        {
                            isACOnline = true;
                        }
                        else
                        {
                            isACOnline = false;
                        }

                        temp = 0;
                    }
                    else
                    {
                        // -11 marks a failure of GetSystemPowerStatus and is kept distinct from
                        // driver codes.
                        temp = -11;
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return GetPMCallResult(temp);
        }

        #endregion  //Methods

        /// <summary>
        /// Grabs return value and converts it to DTS2 style which uses zero for success.
        /// </summary>
        /// <param name="returnValue_">return value from currently called DTS1 function</param>
        /// <returns>DTS2 style return value</returns>
        private int GetPMCallResult(int returnValue_)
        {
            // This driver value means success and maps to 0. Every other value, including 0,
            // passes through unchanged.
            if (returnValue_ == 12582912)
            {
                return 0;
            }
            return returnValue_;
        }
    }
}
