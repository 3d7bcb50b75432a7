using ADL_SDK;
using PRIRETIA.ACE.DEM.Foundation;
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// DEM Main for API 0601 (WDM22)
    /// </summary>
    public class PMOverdriveSettings_0601 : DemMainAspectBase, IDEMPMOverdriveSettings_0601
    {
        #region Constructor
        /// <summary>
        /// Overdrive clock and feature wrappers for the 0601 interface. Exceptions are rethrown as
        /// plain Exception with only the message kept.
        /// </summary>
        public PMOverdriveSettings_0601(DemDriverDI DemDITemp, DemDriverCI DemCITemp, DemDriverPM DemPMTemp, OSAdapterInfo AdapterInformation)
            : base(DemDITemp, DemCITemp, DemPMTemp, AdapterInformation)
        {
        }

        #endregion  //Constructor

        #region Mehthods
        /// <summary>
        /// To get supported and enable features
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="featureID">Feature ID</param>
        /// <param name="featureSupported">Return value: Is it supported or not.  true for is supported and false for is not supported</param>
        /// <param name="featureEnabled">State of Feature.  true for features enabled and false for disabled</param>
        /// <param name="featureEnabledDefault">State of feature  default.  true for features enable default and false for disable default</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int GetPMFeatureSettings(int demAdapterIndex, int featureID, ref bool featureSupported, ref bool featureEnabled, ref bool featureEnabledDefault)
        {
            int rtnCMD = 0;
            try
            {
                Gdi32APIPM.CWDDEPM_GETFEATURESTATUS getFeature = new Gdi32APIPM.CWDDEPM_GETFEATURESTATUS();
                getFeature.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(getFeature);
                rtnCMD = DemPM.PMGetFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), featureID, ref getFeature);
                // The ref outputs change only when the driver call succeeds.
                if (rtnCMD == 0)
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

            return rtnCMD;
        }

        /// <summary>
        /// Sets Feature ON/OFF
        /// </summary>
        /// <param name="adapterIndex">Adapter Index</param>
        /// <param name="featureID">Feature ID</param>
        /// <param name="featureEnabled">
        /// True - Enable this feature
        /// False - Disable this feature
        ///</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns> 
        public int SetPMFeatureSettings(int demAdapterIndex, int featureID, bool featureEnabled)
        {
            int rtnCMD = 0;
            try
            {
                Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeature = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();

                setFeature.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(setFeature);
                setFeature.ulFeature = (uint)featureID;
                setFeature.bFeatureEnabled = featureEnabled;

                rtnCMD = DemPM.PMSetFeature(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), setFeature);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return rtnCMD;
        }

        /// <summary>
        /// Gets the Adapter Overdrive Clock.
        /// </summary>
        /// <param name="demAdapterIndex">Adapter Index.</param>
        /// <param name="userStateType">Performance Mode Request</param>
        /// <param name="adapterCoreClock">Adapter Core Clock</param>
        /// <param name="adapterMeoryClock">Adapter Memory Clock</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetPMOverdriveAdapterODClock(int demAdapterIndex, int userStateType, ref PMOverdriveClockInfo adapterCoreClock, ref PMOverdriveClockInfo adapterMeoryClock)
        {
            int rtnCMD = 0;
            try
            {
                Gdi32APIPM.CWDDEPM_USERSTATEPARAMETERS userStateParameters = new Gdi32APIPM.CWDDEPM_USERSTATEPARAMETERS();
                userStateParameters.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(userStateParameters);
                rtnCMD = DemPM.PMGetUserStatesInfo(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), userStateType, ref userStateParameters);
                if (rtnCMD == 0)
                {
                    // The driver's current clock is exposed as RequestedClock. The actual running
                    // clock is filled in separately below.
                    adapterMeoryClock.DefaultClock = userStateParameters.memory.ulDefaultClock;
                    adapterMeoryClock.RequestedClock = userStateParameters.memory.ulCurrentClock;
                    adapterMeoryClock.MaxClock = userStateParameters.memory.ulMaxClock;
                    adapterMeoryClock.MinClock = userStateParameters.memory.ulMinClock;
                    adapterMeoryClock.Step = userStateParameters.memory.ulClockStep;
                    adapterMeoryClock.RequestedClock = userStateParameters.memory.ulCurrentClock;

                    adapterCoreClock.DefaultClock = userStateParameters.engine.ulDefaultClock;
                    adapterCoreClock.RequestedClock = userStateParameters.engine.ulCurrentClock;
                    adapterCoreClock.MaxClock = userStateParameters.engine.ulMaxClock;
                    adapterCoreClock.MinClock = userStateParameters.engine.ulMinClock;
                    adapterCoreClock.Step = userStateParameters.engine.ulClockStep;
                    adapterCoreClock.RequestedClock = userStateParameters.engine.ulCurrentClock;

                    // Falls back to the requested clocks when the live clock query fails, so
                    // CurrentClock always holds a value after a successful user-state read.
                    if (0 != GetPMCurrentClock(demAdapterIndex, ref adapterCoreClock.CurrentClock, ref adapterMeoryClock.CurrentClock))
                    {
                        //CWDDE_GetCurrentClock not returning adapters Current Memory, Engine clocks correctly.
                        adapterMeoryClock.CurrentClock = adapterMeoryClock.RequestedClock;
                        adapterCoreClock.CurrentClock = adapterCoreClock.RequestedClock;
                    }
                }
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }

            return rtnCMD;
        }

        /// <summary>
        /// Sets the Adapter Overdrive Clocks.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <param name="userStateType">Performance Mode Request</param>
        /// <param name="requestedMemoryClock">Requested Adapter Memory Clock</param>
        /// <param name="requestedCoreClock">Requested Adapters Core Clock</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int SetPMOverdriveAdapterODClock(int demAdapterIndex, int userStateType, int requestedMemoryClock, int requestedCoreClock)
        {
            int rtnCMD = 0;
            try
            {
                Gdi32APIPM.CWDDEPM_SETUSERSTATE setUserState = new Gdi32APIPM.CWDDEPM_SETUSERSTATE();
                setUserState.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(setUserState);
                setUserState.ulUserState = (uint)userStateType;
                setUserState.ulMemoryClock = (uint)requestedMemoryClock;
                setUserState.ulEngineClock = (uint)requestedCoreClock;
                // The driver result is captured and returned to the caller.
                rtnCMD = DemPM.PMSetUserStates(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), setUserState);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
            return rtnCMD;
        }

        /// <summary>
        /// Forwards to the base class temperature helper.
        /// </summary>
        public int GetPMRemoteTemperatureAndOffsetForODPM(int demAdapterIndex, ref int temperature, ref int temperatureOffset)
        {
           return GetTemperatureAndOffset (demAdapterIndex, ref temperature, ref temperatureOffset);
        }

        #endregion  //Methods


        #region ModuleMethods
        /// <summary>
        /// Gets the applied Core Clock.
        /// </summary>
        /// <param name="adapterIndex">Adapter Index.</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        private int GetPMCurrentClock(int demAdapterIndex, ref uint currentEnginnerClock, ref uint currentMemoryClock)
        {
            int rtnCMD = 0;
            Gdi32APIPM.CWDDEPM_CLOCKINFO currentClock = new Gdi32APIPM.CWDDEPM_CLOCKINFO();
            rtnCMD = DemPM.PMGetCurrentClock(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), ref currentClock);
            if (rtnCMD == 0)
            {
                // The maximum engine and memory values from the clock info are reported as the
                // current clocks.
                currentEnginnerClock = currentClock.ulMaxEngineClock;
                currentMemoryClock = currentClock.ulMaxMemoryClock;
            }
            return rtnCMD;
        }
        #endregion  //ModuleMethods


    }
}
