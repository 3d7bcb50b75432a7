/*
 * Queries and sets Overdrive 3 clock control for an adapter through the DI driver interface,
 * turning driver structures and flag bits into this program's clock and mode structures.
 * GetOverDrive3Support picks a support level of 0, 1 or 2 from the adapter power caps, falling
 * back to an OD clock query. GetOverdrive3AdapterODClock and SetOverdrive3AdapterODClock read and
 * write the OD clock settings, and the temperature call is handed to the base class. Each method
 * returns the driver status, 0 on success, and rethrows any exception as a plain Exception with
 * only its message.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class Overdrive3Settings_0601 : DemMainAspectBase, IDEMOverdrive3Settings_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public Overdrive3Settings_0601(Graphics.DemDriverDI demDITemp, Graphics.DemDriverCI demCITemp,
                                     Graphics.OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// overdrive3Support is reset to 0 first. It therefore stays 0 whenever no branch sets it,
        /// including a failed caps query, clear flag bits or an unlisted version value.
        /// </summary>
        public int GetOverDrive3Support(int demAdapterIndex, ref int overdrive3Support)
        {
            int panelErrors = 0;
            overdrive3Support = 0;
            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS powerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                powerCaps.ulSize = (uint)Marshal.SizeOf(powerCaps);

                panelErrors = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerCaps);
                if (0 == panelErrors)
                {
                    // When flag 64 is set, the version byte decides: 3 gives 1, 255 gives 2 and 0
                    // gives 0. Any other version leaves 0 and returns success.
                    if (0 < (powerCaps.ulFlags & 64u))
                    {
                        if (3 == powerCaps.ucOverdriveVersion)
                        {
                            overdrive3Support = 1;
                        }
                        else if (255 == powerCaps.ucOverdriveVersion)
                        {
                            overdrive3Support = 2;
                        }
                        else if (0 == powerCaps.ucOverdriveVersion)
                        {
                            overdrive3Support = 0;
                        }
                    }
                    // Now check if DI supports OD3 with previous EP value
                    else if (0 < (powerCaps.ulFlags & 16u))
                    {
                        // Here the OD clock query's own status decides. Success gives 1, status 7
                        // gives 2 and status 2 gives 0, with both of those cleared to success. Any
                        // other status is returned, with overdrive3Support left at 0.
                        Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo = new Gdi32APIDI.DI_ADAPTERCLOCK_INFO();
                        adapterClockInfo.ulSize = (uint)Marshal.SizeOf(adapterClockInfo);

                        panelErrors = DemDI.DIGetAdapterODClockInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterClockInfo);
                        if (0 == panelErrors)
                        {
                            overdrive3Support = 1;
                        }
                        else if (7 == panelErrors)
                        {
                            overdrive3Support = 2;
                            panelErrors = 0;
                            
                        }
                        else if (2 == panelErrors)
                        {
                            overdrive3Support = 0;
                           panelErrors = 0;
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
        /// Fills both clock structures and overdriveMode only on success; on failure they keep the
        /// caller's values and the driver status is returned.
        /// </summary>
        public int GetOverdrive3AdapterODClock(int demAdapterIndex, ref Overdrive3ClockInfo adapterCoreClock, ref Overdrive3ClockInfo adapterMeoryClock, ref Overdrive3StateStruct overdriveMode)
        {
            int panelErrors = 0;
            try
            {
                if (0 == panelErrors)
                {
                    Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo = new Gdi32APIDI.DI_ADAPTERCLOCK_INFO();
                    adapterClockInfo.ulSize = (uint)Marshal.SizeOf(adapterClockInfo);

                    panelErrors = DemDI.DIGetAdapterODClockInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterClockInfo);
                    if (0 == panelErrors)
                    {
                        adapterMeoryClock.DefaultClock = adapterClockInfo.sMemoryClk.ulDefaultClk;
                        adapterMeoryClock.CurrentClock = adapterClockInfo.sMemoryClk.ulCurrentClk;
                        adapterMeoryClock.MaxClock = adapterClockInfo.sMemoryClk.ulMaxSetClk;
                        adapterMeoryClock.MinClock = adapterClockInfo.sMemoryClk.ulMinSetClk;
                        adapterMeoryClock.Step = adapterClockInfo.sMemoryClk.ulStepClk;
                        adapterMeoryClock.RequestedClock = adapterClockInfo.sMemoryClk.ulRequestedClk;

                        adapterCoreClock.DefaultClock = adapterClockInfo.sCoreClk.ulDefaultClk;
                        adapterCoreClock.CurrentClock = adapterClockInfo.sCoreClk.ulCurrentClk;
                        adapterCoreClock.MaxClock = adapterClockInfo.sCoreClk.ulMaxSetClk;
                        adapterCoreClock.MinClock = adapterClockInfo.sCoreClk.ulMinSetClk;
                        adapterCoreClock.Step = adapterClockInfo.sCoreClk.ulStepClk;
                        adapterCoreClock.RequestedClock = adapterClockInfo.sCoreClk.ulRequestedClk;

                        overdriveMode.For3DOnly = ((adapterClockInfo.ulFlag & 32u) > 0) ? true : false;
                        overdriveMode.VPURecovery = ((adapterClockInfo.ulFlag & 4u) > 0) ? true : false;
                        overdriveMode.TheremalProtection = ((adapterClockInfo.ulFlag & 8u) > 0) ? true : false;
                        // This is true when either bit 1 or bit 2 is set, not only when both are.
                        overdriveMode.CanChangeMemAndCoreClock = ((adapterClockInfo.ulFlag & (1u | 2u)) > 0) ? true : false;
                        overdriveMode.For3DOnlyFixed = ((adapterClockInfo.ulFlag & 64u) > 0) ? true : false;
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
        /// The requested clocks are cast straight to uint, so a negative value such as -1 reaches
        /// the driver as 4294967295. ulFlag gets 32 for 3D-only and has 16 added for testing, so
        /// both set gives 48; with neither, the flag keeps the value the new structure was created
        /// with.
        /// </summary>
        public int SetOverdrive3AdapterODClock(int demAdapterIndex, bool for3DOnly, bool isTestingOverdrive, int requestedMemoryClock, int requestedCoreClock)
        {
            int panelErrors = 0;
            try
            {
                // Set overdrive 3.0 memory and/or core adapter clock
                if (0 == panelErrors)
                {
                    Gdi32APIDI.DI_ADAPTERCLOCK_CONFIG adapterClockConfig = new Gdi32APIDI.DI_ADAPTERCLOCK_CONFIG();
                    adapterClockConfig.ulSize = (uint)Marshal.SizeOf(adapterClockConfig);

                    adapterClockConfig.ulMemClk = (uint)requestedMemoryClock;
                    adapterClockConfig.ulCoreClk = (uint)requestedCoreClock;

                    if (for3DOnly)
                    {
                        adapterClockConfig.ulFlag = 32u;
                    }

                    if (isTestingOverdrive)
                    {
                        adapterClockConfig.ulFlag |= 16u;
                    }

                    panelErrors = DemDI.DISetAdapterODClockConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterClockConfig);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return panelErrors;
        }

        /// <summary>
        /// Passes a fixed first argument of 0 to the base-class GetTemperatureAndOffset and returns
        /// its result unchanged; no adapter index is involved.
        /// </summary>
        public int GetRemoteTemperatureAndOffsetForOD(ref int temperature, ref int temperatureOffset)
        {
            return GetTemperatureAndOffset(0, ref temperature, ref temperatureOffset);
        }

        #endregion
    }
}
