/*
 * Reads and changes PowerXpress GPU selection and per-power-source preferences for one adapter
 * through the DemPM power-management wrapper. Every call looks up the adapter's device name from
 * AdapterInformation. Both getters first ask whether the PowerXpress feature is supported, and
 * they query further only when it is. A null-data-pointer reply from a later query is reported as
 * unsupported, with a return code of 0. The setters skip the support check and pass the request
 * straight to the driver, and each method rethrows any exception as a plain Exception that carries
 * only the original message.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is PowerXpress Settings Class. It implements <see cref="IDEMPowerXpressSettings_0702"/>.
    /// </summary>
    public class PowerXpressSettings_0702 : DemMainAspectBase , IDEMPowerXpressSettings_0702
    {
        /// <summary>
        /// Holds no state of its own; all four driver and adapter objects go to DemMainAspectBase.
        /// </summary>
        public PowerXpressSettings_0702(DemDriverDI demDITemp, DemDriverCI demCITemp,
                                        DemDriverPM DemPMTemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, DemPMTemp, adapterInformation)
        {

        }

        /// <summary>
        /// Returns 0 when the feature is unsupported, because the return value of PMGetFeature is
        /// not kept. Otherwise it returns the code from the active-adapter query. currentGPUValue
        /// is written only on ADL_PM_OK, so on any other code it keeps the caller's value.
        /// </summary>
        public int GetPowerXpressGPUConfig(int demAdapterIndex, ref bool featureSupported, ref int currentGPUValue)
        {
            int retCode = 0;

            try
            {
                int featureNo = (int)ADL_PM_FEATURE.ADL_FEATURE_POWERXPRESS;
                Gdi32APIPM.CWDDEPM_GETFEATURESTATUS getFeatureStatus = new Gdi32APIPM.CWDDEPM_GETFEATURESTATUS();
                // Marshal.SizeOf gives the unmanaged size of the struct, which is stored in ulSize
                // before the struct is handed to the driver call.
                getFeatureStatus.ulSize = (uint)Marshal.SizeOf(getFeatureStatus);

                DemPM.PMGetFeature(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), featureNo, ref getFeatureStatus);
                featureSupported = getFeatureStatus.bFeatureSupported;

                if (featureSupported.Equals(true))
                {
                    Gdi32APIPM.CWDDEPM_POWERXPRESS_GETACTIVEADAPTER activeGpuInfo = new Gdi32APIPM.CWDDEPM_POWERXPRESS_GETACTIVEADAPTER();
                    activeGpuInfo.ulSize = (uint)Marshal.SizeOf(activeGpuInfo);

                    retCode = DemPM.PMGetPowerXpressActiveAdapter(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), ref activeGpuInfo);

                    if (retCode == (int)ADL_PM_ERRORS.ADL_PM_OK)
                    {
                        featureSupported = true;
                        currentGPUValue = (int)activeGpuInfo.ulState;
                    }

                    // A null-data-pointer reply becomes unsupported plus a return of 0, so callers
                    // see no error code for it.
                    if (retCode == (int)ADL_PM_ERRORS.ADL_PM_NULL_DATA_PTR)
                    {
                        featureSupported = false;
                        retCode = 0;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Sends a PowerXpress request event whose data is the wanted GPU value. The value is cast
        /// to uint, so -1 would arrive as 4294967295.
        /// </summary>
        public int SetPowerXpressGPUConfig(int demAdapterIndex, int newGPUValue)
        {
            int retCode = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_EVENT eventInfo = new Gdi32APIPM.CWDDEPM_EVENT();
                eventInfo.ulSize = (uint)Marshal.SizeOf(eventInfo);
                eventInfo.ulEvent = (uint)ADL_EVENT.ADL_PM_EVENT_POWERXPRESS_REQUEST;
                eventInfo.ulEventData = (uint)newGPUValue;

                retCode = DemPM.PMSetPowerXpressActiveAdapter(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), eventInfo);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return retCode;
        }
        /// <summary>
        /// Fills the Default values from the default-preference query and then the Current values
        /// from the user-preference query, both for the same power source. One mapping struct is
        /// reused for both queries. Each half is written only when its own query returns ADL_PM_OK.
        /// </summary>
        public int GetPowerXpressPowerConfig(int demAdapterIndex, int powerSource, ref bool featureSupported, ref PXPowerAssignment powerAssignment, ref PXPowerTransition powerTransition)
        {
            int retCode = 0;

            try
            {
                int featureNo = (int)ADL_PM_FEATURE.ADL_FEATURE_POWERXPRESS;
                Gdi32APIPM.CWDDEPM_GETFEATURESTATUS getFeatureStatus = new Gdi32APIPM.CWDDEPM_GETFEATURESTATUS();
                getFeatureStatus.ulSize = (uint)Marshal.SizeOf(getFeatureStatus);

                DemPM.PMGetFeature(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), featureNo, ref getFeatureStatus);
                featureSupported = getFeatureStatus.bFeatureSupported;

                if (featureSupported.Equals(true))
                {
                    Gdi32APIPM.CWDDEPM_POWERSOURCE powerSourceInput = new Gdi32APIPM.CWDDEPM_POWERSOURCE();
                    // The size is taken from the struct, so ulSize holds the size of the
                    // power-source struct.
                    powerSourceInput.ulSize = (uint)Marshal.SizeOf(powerSourceInput);
                    powerSourceInput.ulPowerSource = (uint)powerSource;

                    Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING powerSourceMapping = new Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING();
                    powerSourceMapping.ulSize = (uint)Marshal.SizeOf(powerSourceMapping);

                    retCode = DemPM.PMGetPXDefaultUserPreference(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), powerSourceInput, ref powerSourceMapping);

                    if (retCode == (int)ADL_PM_ERRORS.ADL_PM_OK)
                    {
                        powerAssignment.DefaultValue = (int)powerSourceMapping.ulAdapterChoice;
                        powerTransition.DefaultValue = powerSourceMapping.bAutoSwitchOnTransition;
                    }

                    if (retCode == (int)ADL_PM_ERRORS.ADL_PM_NULL_DATA_PTR)
                    {
                        featureSupported = false;
                        retCode = 0;
                    }

                    // retCode is overwritten here, so the method returns only this second call's
                    // result, and a failure of the default query alone does not reach the caller.
                    retCode = DemPM.PMGetPXUserPreference(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), powerSourceInput, ref powerSourceMapping);

                    if (retCode == (int)ADL_PM_ERRORS.ADL_PM_OK)
                    {
                        powerAssignment.CurrentValue = (int)powerSourceMapping.ulAdapterChoice;
                        powerTransition.CurrentValue = powerSourceMapping.bAutoSwitchOnTransition;
                    }
                    if (retCode == (int)ADL_PM_ERRORS.ADL_PM_NULL_DATA_PTR)
                    {
                        featureSupported = false;
                        retCode = 0;
                    }

                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return retCode;
        }
        /// <summary>
        /// Only CurrentValue of each argument is sent, and DefaultValue is not read. The power
        /// source, adapter choice and auto-switch flag travel together in one mapping struct.
        /// </summary>
        public int SetPowerXpressPowerConfig(int demAdapterIndex, int powerSource, PXPowerAssignment powerAssignment, PXPowerTransition powerTransition)
        {
            int retCode = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING powerSourceMapping = new Gdi32APIPM.CWDDEPM_POWERXPRESSPOWERSOURCEMAPPING();
                powerSourceMapping.ulSize = (uint)Marshal.SizeOf(powerSourceMapping);
                powerSourceMapping.ulPowerSource = (uint)powerSource;
                powerSourceMapping.ulAdapterChoice = (uint)powerAssignment.CurrentValue;
                powerSourceMapping.bAutoSwitchOnTransition = powerTransition.CurrentValue;

                retCode = DemPM.PMSetPXUserPreference(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), powerSourceMapping);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return retCode;
        }
    }
}
