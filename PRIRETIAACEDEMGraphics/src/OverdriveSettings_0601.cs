/*
 * Queries and sets the Overdrive feature of an adapter through the DI driver interface: whether it
 * is supported, whether it is on, the power states and power caps, and the core and memory clocks.
 * Each method builds a driver structure, sets its ulSize to the marshalled size and calls the
 * driver, copying results into the caller's ref arguments only on success. GetOverDriveSupport is
 * the one method that may make up to three calls. Every method returns the driver status, 0 on
 * success, and turns any exception into a plain Exception carrying only its message.
 */
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class OverdriveSettings_0601 : DemMainAspectBase, IDEMOverdriveSettings_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public OverdriveSettings_0601(Graphics.DemDriverDI demDITemp, Graphics.DemDriverCI demCITemp,
                                     Graphics.OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
        {
        }
        #endregion

        #region Interface Functions
        /// <summary>
        /// Tries the power caps check first: a successful caps query with flag 64 gives support
        /// only for version byte 2. If the query fails or flag 64 is clear, it falls back to
        /// adapter config 10 and a second caps query that scans the power states. The returned
        /// status is always that of the first caps query, so it can be nonzero while
        /// overdriveSupport is true from the fallback.
        /// </summary>
        public int GetOverDriveSupport(int demAdapterIndex, ref bool overdriveSupport)
        {
            overdriveSupport = false;
            int panelErrors = 0;
            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS powerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                powerCaps.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(powerCaps);

                panelErrors = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerCaps);
                // With flag 64 set but a version other than 2, support stays false and the
                // fallback is not tried.
                if (0 == panelErrors && 0 < (powerCaps.ulFlags & 64u))
                {
                    if (2 == powerCaps.ucOverdriveVersion)
                    {
                        overdriveSupport = true;
                    }
                }
                //For older driver, check POWER_FEATURE_PALLADIUM_PERFORMANCE_ADJUST_EXISTS
                else
                {
                    Gdi32APIDI.ADAPTERCONFIG adapterConfiguration = new Gdi32APIDI.ADAPTERCONFIG();
                    adapterConfiguration.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(adapterConfiguration);
                    adapterConfiguration.ulConfig = 10u;

                    // The fallback runs only if the config query succeeds and bit 1 of its value
                    // is set; failures along this path are not reported in the returned status.
                    if (0 == DemDI.DIGetAdapterConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterConfiguration) &&
                        (0 < (adapterConfiguration.ulValue & 1u)))
                    {
                        powerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                        powerCaps.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(powerCaps);
                        if (0 == DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerCaps))
                        {
                            // Check Overdrive is Enabled in One of the Power States
                            for (int index = 0; index < (int)powerCaps.ulNumberofPowerStates; index++)
                            {
                                // sPowerState holds eight words per power state with the flags
                                // word first, so state 2 is tested at index 16. The first state
                                // with bit 16 set is enough to report support.
                                if (0 < (powerCaps.sPowerState[index * 8] & 16u))
                                {
                                    overdriveSupport = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// overdriverEnabled is set only on success, to true when the state of feature 1 is exactly
        /// 1. On failure it keeps the caller's value, unlike GetOverDriveSupport, which resets its
        /// flag first.
        /// </summary>
        public int GetOverdrive(int demAdapterIndex, ref bool overdriverEnabled)
        {
            int panelErrors = 0;
            try
            {
                if (0 == panelErrors)
                {
                    Gdi32APIDI.DI_POWERFEATURE powerFeature = new Gdi32APIDI.DI_POWERFEATURE();
                    powerFeature.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(powerFeature);
                    powerFeature.ulFeature = 1u;

                    panelErrors = DemDI.DIGetAdapterPowerFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerFeature);
                    if (0 == panelErrors)
                    {
                        overdriverEnabled = (powerFeature.ulState == 1u ? true : false);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// Writes feature 1 with state 1 for enabled and 0 for disabled. powerFeature is passed
        /// without ref, and only the returned status is used.
        /// </summary>
        public int SetOverdrive(int demAdapterIndex, bool overdriverEnabled)
        {
            int panelErrors = 0;
            try
            {
                if (0 == panelErrors)
                {
                    Gdi32APIDI.DI_POWERFEATURE powerFeature = new Gdi32APIDI.DI_POWERFEATURE();
                    powerFeature.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(powerFeature);
                    powerFeature.ulFeature = 1u;
                    powerFeature.ulState = (uint)(overdriverEnabled ? 1 : 0);

                    panelErrors = DemDI.DISetAdapterPowerFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), powerFeature);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// Copies the requested and current power states only on success; both are left unchanged
        /// on failure.
        /// </summary>
        public int GetOverdrivePowerState(int demAdapterIndex, ref uint requestedPowerState, ref uint currentPowerState)
        {
            int panelErrors = 0;
            try
            {
                if (0 == panelErrors)
                {
                    Gdi32APIDI.POWERSETTING powerSetting = new Gdi32APIDI.POWERSETTING();
                    powerSetting.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(powerSetting);

                    panelErrors = DemDI.DIGetAdapterPowerState(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerSetting);
                    if (0 == panelErrors)
                    {
                        requestedPowerState = powerSetting.ulRequestedPowerState;
                        currentPowerState = powerSetting.ulCurrentPowerState;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// Always builds six power-state entries, whatever NumberOfPowerStates says. It reads the
        /// first four words of each eight-word group of sPowerState: entry 2 takes flags, memory
        /// clock, core clock and refresh rate from indexes 16, 17, 18 and 19. sPowerState therefore
        /// needs at least 44 elements.
        /// </summary>
        public int GetOverdrivePowerCaps(int demAdapterIndex, ref OverdriveAdapterPowerCapsStruct overdriverAdapterPowerCaps)
        {
            int panelErrors = 0;
            try
            {
                if (0 == panelErrors)
                {
                    Gdi32APIDI.ADAPTERPOWERCAPS powerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                    powerCaps.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(powerCaps);

                    panelErrors = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerCaps);
                    if (0 == panelErrors)
                    {
                        overdriverAdapterPowerCaps.PowerState = new OverdrivePowerState[6];
                        overdriverAdapterPowerCaps.APIVersion = powerCaps.ulAPIVersion;
                        overdriverAdapterPowerCaps.NumberOfPowerStates = powerCaps.ulNumberofPowerStates;
                        for (int index = 0; index < 6; index++)
                        {
                            overdriverAdapterPowerCaps.PowerState[index].Flags = powerCaps.sPowerState[index * 8];
                            overdriverAdapterPowerCaps.PowerState[index].MemoryClock = powerCaps.sPowerState[1 +
                                                                 index * 8];
                            overdriverAdapterPowerCaps.PowerState[index].CoreClock = powerCaps.sPowerState[2 +
                                                                 index * 8];
                            overdriverAdapterPowerCaps.PowerState[index].RefreshRate = powerCaps.sPowerState[3 +
                                                                 index * 8];
                        }
                        overdriverAdapterPowerCaps.Flags = powerCaps.ulFlags;
                        overdriverAdapterPowerCaps.OverdriveThermalController = powerCaps.ulOverdriveThermalController;
                        overdriverAdapterPowerCaps.OverdriveInterruptBitmap = powerCaps.ulOverdriveInterruptBitmap;
                        overdriverAdapterPowerCaps.Reserved = powerCaps.ulReserved;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// Uses DIGetAdapterClockInfo rather than the OD clock call, and copies only default,
        /// current, max and min for each clock. The other fields of the clock structures keep the
        /// caller's values, and all of them do on failure.
        /// </summary>
        public int GetOverdriveAdapterClock(int demAdapterIndex, ref OverdriveClockInfo adapterCoreClock, ref OverdriveClockInfo adapterMeoryClock)
        {
            int panelErrors = 0;
            try
            {
                if (0 == panelErrors)
                {
                    Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo = new Gdi32APIDI.DI_ADAPTERCLOCK_INFO();
                    adapterClockInfo.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(adapterClockInfo);

                    //Get Memory and Core Clock
                    panelErrors = DemDI.DIGetAdapterClockInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterClockInfo);
                    if (0 == panelErrors)
                    {
                        adapterMeoryClock.DefaultClock = adapterClockInfo.sMemoryClk.ulDefaultClk;
                        adapterMeoryClock.CurrentClock = adapterClockInfo.sMemoryClk.ulCurrentClk;
                        adapterMeoryClock.MaxClock = adapterClockInfo.sMemoryClk.ulMaxSetClk;
                        adapterMeoryClock.MinClock = adapterClockInfo.sMemoryClk.ulMinSetClk;

                        adapterCoreClock.DefaultClock = adapterClockInfo.sCoreClk.ulDefaultClk;
                        adapterCoreClock.CurrentClock = adapterClockInfo.sCoreClk.ulCurrentClk;
                        adapterCoreClock.MaxClock = adapterClockInfo.sCoreClk.ulMaxSetClk;
                        adapterCoreClock.MinClock = adapterClockInfo.sCoreClk.ulMinSetClk;
                        
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// Passes a fixed first argument of 0 to the base-class GetTemperatureAndOffset, the same
        /// call GetRemoteTemperatureAndOffsetForOD makes, and returns its result unchanged.
        /// </summary>
        public int GetRemoteTemperatureAndOffset(ref int temperature, ref int temperatureOffset)
        {
            return GetTemperatureAndOffset(0, ref temperature, ref temperatureOffset);
        }
        #endregion
    }
}
