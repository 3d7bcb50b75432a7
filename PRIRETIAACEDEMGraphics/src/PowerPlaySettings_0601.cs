/*
 * Reads and changes a display adapter's power settings through the DemDI driver interface: power
 * capabilities and states, power-state options, refresh-rate reduction, the VAR_BRIGHT_STATE
 * feature and per-event power modes. Each public method builds a native struct, sets its ulSize
 * with Marshal.SizeOf and resolves the adapter's device name through AdapterInformation. It then
 * makes one or two DemDI calls and copies fields out only when a call returns 0. Values go back
 * through ref or out parameters, and the int return carries the driver status. The event
 * power-mode read and write paths both use GetEventPowerModeCaps to decide how many of the three
 * native slots are in use, and two private converters move data between those slots and
 * EventPowerModeStruct. Caught exceptions are rethrown as a plain Exception that carries only the
 * original message.
 */
using System;
using System.Runtime.InteropServices;

using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Stateless wrapper: every call starts from freshly built structs and keeps nothing between
    /// calls except what DemBase holds (DemDI and AdapterInformation). Callers pass the same
    /// demAdapterIndex both as the driver index and as the key for the device-name lookup.
    /// </summary>
    public class PowerPlaySettings_0601 : DemBase, IDEMPowerPlaySettings_0601
    {
        #region Constants

        private const int MAX_POWER_STATE = 6;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public PowerPlaySettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// Reports support only when the adapter power-caps query succeeds and its flags and API
        /// version all match. The return value is the driver status; the bool is the answer.
        /// </summary>
        public int GetPowerPlaySupport(int demAdapterIndex, ref bool powerPlaySupport)
        {
            int retVal = 0;
            // Preset to false so that a failed driver call, or flags that do not match, leaves the
            // caller with "not supported" rather than whatever value was passed in.
            powerPlaySupport = false;

            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                // The size field is filled before the call so the callee knows how large a struct
                // it was given; the same pattern is repeated before every DemDI call in this
                // class.
                adapterPowerCaps.ulSize = (uint)Marshal.SizeOf(adapterPowerCaps);

                retVal = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterPowerCaps);
                if (retVal == 0)
                {
                    // All three tests must pass. For example, the colour-depth-reduction bit set
                    // and the page-removed bit clear, but ulAPIVersion different from
                    // Adapter_Power_API_Version, still yields false.
                    if ((adapterPowerCaps.ulFlags & (uint)Gdi32APIDI.Flag.ADAPTER_POWER_CAPPING_COLOR_DEPTH_REDUCTION) > 0 &&
                        (adapterPowerCaps.ulFlags & (uint)Gdi32APIDI.Flag.ADAPTER_POWER_POWERPLAYPAGE_REMOVED) == 0 &&
                        (uint)Gdi32APIDI.Version.Adapter_Power_API_Version == adapterPowerCaps.ulAPIVersion)
                    {
                        powerPlaySupport = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the number of power states from the same power-caps query that
        /// GetPowerPlaySupport uses, without checking any flags.
        /// </summary>
        public int GetNoOfPowerState(int demAdapterIndex, ref int noOfPowerState)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                adapterPowerCaps.ulSize = (uint)Marshal.SizeOf(adapterPowerCaps);

                retVal = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterPowerCaps);
                if (retVal == 0)
                {
                    // Written only on success, so on a nonzero status noOfPowerState keeps the
                    // caller's value.
                    noOfPowerState = (int)adapterPowerCaps.ulNumberofPowerStates;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// One power-caps query that fills three outputs at once, so callers get a consistent
        /// snapshot instead of making separate calls.
        /// </summary>
        public int GetPowerStateCaps(int demAdapterIndex, ref int noOfPowerState,
                                            ref bool powerPlayPageRemoved, ref bool powerPlayPageDisabled)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                adapterPowerCaps.ulSize = (uint)Marshal.SizeOf(adapterPowerCaps);

                retVal = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterPowerCaps);
                if (retVal == 0)
                {
                    noOfPowerState = (int)adapterPowerCaps.ulNumberofPowerStates;
                    // Each bool is true only when every bit of its flag is present in ulFlags, and
                    // the two flags are tested independently of each other.
                    powerPlayPageRemoved = (adapterPowerCaps.ulFlags & (uint)Gdi32APIDI.Flag.ADAPTER_POWER_POWERPLAYPAGE_REMOVED) == (uint)Gdi32APIDI.Flag.ADAPTER_POWER_POWERPLAYPAGE_REMOVED;
                    powerPlayPageDisabled = (adapterPowerCaps.ulFlags & (uint)Gdi32APIDI.Flag.ADAPTER_POWER_CAPPING_DISABLED) == (uint)Gdi32APIDI.Flag.ADAPTER_POWER_CAPPING_DISABLED;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Reads the requested and current power-state numbers from a single POWERSETTING query;
        /// both outputs are written together and only on status 0.
        /// </summary>
        public int GetPowerState(int demAdapterIndex, ref int requestedPowerState, ref int currentPowerState)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.POWERSETTING powerSetting = new Gdi32APIDI.POWERSETTING();
                powerSetting.ulSize = (uint)Marshal.SizeOf(powerSetting);
                // Unlike the capability queries, this uses DIGetAdapterPowerState and a
                // POWERSETTING struct, but it follows the same size-then-call pattern.
                retVal = DemDI.DIGetAdapterPowerState(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerSetting);
                if (retVal == 0)
                {
                    requestedPowerState = (int)powerSetting.ulRequestedPowerState;
                    currentPowerState = (int)powerSetting.ulCurrentPowerState;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Two-stage read: the adapter-wide power-state options come first, then the per-display
        /// refresh-rate caps for displayIndex, and the current refresh-rate option only if
        /// reduction is supported. A failure in the first stage skips every later stage and leaves
        /// all outputs untouched.
        /// </summary>
        public int GetPowerPlayEnable(int demAdapterIndex, int displayIndex,
                                        ref bool powerPlayEnabled, ref bool colourDepthReduce,
                                        ref bool refreshRateReduceSupport, ref bool refreshRateReduce,
                                        ref bool powerPlayEnabledDefault)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.DI_POWERSTATEOPTIONS powerStateOptions = new Gdi32APIDI.DI_POWERSTATEOPTIONS();
                powerStateOptions.ulSize = (uint)Marshal.SizeOf(powerStateOptions);
                retVal = DemDI.DIGetAdapterPowerStateOptions(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerStateOptions);
                if (retVal == 0)
                {
                    // Compared with ==, not masked, so powerPlayEnabled is true only when
                    // ulFeature holds exactly the enable value and no other bits.
                    powerPlayEnabled = powerStateOptions.ulFeature == (uint)Gdi32APIDI.Feature.DI_POWERSTATE_FEATURE_POWERPLAY_ENABLE;
                    // Also an exact comparison: any ulOptions value other than the
                    // colour-depth-reduction option gives false.
                    colourDepthReduce = powerStateOptions.ulOptions == (uint)Gdi32APIDI.Option.POWER_OPTIONS_COLOR_DEPTH_REDUCTION;
                    powerPlayEnabledDefault = ((powerStateOptions.ulDefaults & (uint)Gdi32APIDI.Default.POWER_OPTIONS_POWERPLAY_DEFAULT) > 0) ? false : true;

                    // The refresh-rate caps are per display, which is why displayIndex is passed
                    // only from this point on.
                    Gdi32APIDI.DISPLAYREFRESHRATECAPS refreshRateCaps = new Gdi32APIDI.DISPLAYREFRESHRATECAPS();
                    refreshRateCaps.ulSize = (uint)Marshal.SizeOf(refreshRateCaps);

                    retVal = DemDI.DIGetAdapterRefreshRateCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref refreshRateCaps);
                    if (retVal == 0)
                    {
                        // Uses a bit test, so any other capability bits in ulCapsFlag do not
                        // affect the result.
                        refreshRateReduceSupport = (refreshRateCaps.ulCapsFlag & (uint)Gdi32APIDI.Flag.DISPLAY_POWER_REFRESHRATE_CAPS_AUTO_REDUCE) > 0 ? true : false;
                    }
                    else if ((int)Gdi32APIDI.ReturnType.ERROR_DISPLAY_WINDOW_NOT_FOUND == retVal) // This case may happen if user connects the secondary display,
                                                                                                  // and by default system selects the "Extend these desktops" option.
                    {
                        // Turning this status into success lets the method still return the
                        // adapter-wide results gathered above when the display window cannot be
                        // found.
                        retVal = (int)Gdi32APIDI.ReturnType.DI_OK;
                        refreshRateReduceSupport = false;
                    }

                    // The current refresh-rate option is read only when reduction is reported as
                    // supported; otherwise refreshRateReduce keeps the caller's value.
                    if (refreshRateReduceSupport)
                    {
                        Gdi32APIDI.DISPLAYREFRESHRATE refreshRate = new Gdi32APIDI.DISPLAYREFRESHRATE();
                        refreshRate.ulSize = (uint)Marshal.SizeOf(refreshRate.ulSize);      //Make sure the ulSize is 4-byte boundary

                        // This call's status replaces retVal, so a failure here is what the caller
                        // sees even though the earlier stages succeeded.
                        retVal = DemDI.DIGetAdapterRefreshRateOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref refreshRate);
                        if (retVal == 0)
                        {
                            refreshRateReduce = (refreshRate.ulCapsFlag & (uint)Gdi32APIDI.Flag.DISPLAY_POWER_REFRESHRATE_AUTO_REDUCE_ENABLE) > 0 ? false : true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Convenience overload for callers that do not need the default-enabled flag; it passes a
        /// local and discards whatever the full overload writes into it.
        /// </summary>
        public int GetPowerPlayEnable(int demAdapterIndex, int displayIndex, ref bool powerPlayEnabled,
                                        ref bool colourDepthReduce, ref bool refreshRateReduceSupport, ref bool refreshRateReduce)
        {
            bool powerPlayEnabledDefault = true;
            return GetPowerPlayEnable(demAdapterIndex, displayIndex, ref powerPlayEnabled, ref colourDepthReduce, ref refreshRateReduceSupport, ref refreshRateReduce, ref powerPlayEnabledDefault);
        }

        /// <summary>
        /// Writes the enable state and the colour-depth option in one DISetAdapterPowerStateOptions
        /// call, so both values are always sent together.
        /// </summary>
        public int SetPowerPlayEnableAndColourDepthReduce(int demAdapterIndex, int displayIndex,
                                        bool powerPlayEnabled, bool colourDepthReduce)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.DI_POWERSTATEOPTIONS powerStateOptions = new Gdi32APIDI.DI_POWERSTATEOPTIONS();
                powerStateOptions.ulSize = (uint)Marshal.SizeOf(powerStateOptions);
                // true maps to the enable feature value, false to the disable value; there is no
                // third state.
                powerStateOptions.ulFeature = (powerPlayEnabled == true) ? (uint)Gdi32APIDI.Feature.DI_POWERSTATE_FEATURE_POWERPLAY_ENABLE : (uint)Gdi32APIDI.Feature.DI_POWERSTATE_FEATURE_DISABLE;
                // When colourDepthReduce is false the option is reset to
                // DI_POWERSTATE_OPTION_DEFAULT rather than left blank.
                powerStateOptions.ulOptions = (colourDepthReduce == true) ? (uint)Gdi32APIDI.Option.POWER_OPTIONS_COLOR_DEPTH_REDUCTION : (uint)Gdi32APIDI.Option.DI_POWERSTATE_OPTION_DEFAULT;
                retVal = DemDI.DISetAdapterPowerStateOptions(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), powerStateOptions);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Sets the refresh-rate option for one display by choosing between two flag values and
        /// sending them through DISetAdapterRefreshRateOption.
        /// </summary>
        public int SetPowerPlayRefreshRateReduce(int demAdapterIndex, int displayIndex, bool refreshRateReduce)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.DISPLAYREFRESHRATE refreshRate = new Gdi32APIDI.DISPLAYREFRESHRATE();
                refreshRate.ulSize = (uint)Marshal.SizeOf(refreshRate);

                // true writes DI_DISPLAYREFRESHRATE_DEFAULT and false writes
                // DISPLAY_POWER_CAPPING_REFRESHRATE_DISABLE, so enabling means returning the
                // display to its default flag.
                refreshRate.ulCapsFlag = refreshRateReduce == true ?  (uint)Gdi32APIDI.Flag.DI_DISPLAYREFRESHRATE_DEFAULT : (uint)Gdi32APIDI.Flag.DISPLAY_POWER_CAPPING_REFRESHRATE_DISABLE;
                retVal = DemDI.DISetAdapterRefreshRateOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, refreshRate);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Reads support, current state and default state for the VAR_BRIGHT_STATE feature; all
        /// three outputs start as false so that any failure reads as off.
        /// </summary>
        public int GetVariBrightInfo(int demAdapterIndex, ref bool variBrightSupport, ref bool variBrightCurrentValue, ref bool variBrightDefaultValue)
        {
            int retVal = 0;

            variBrightSupport = false;
            variBrightCurrentValue = false;
            variBrightDefaultValue = false;

            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                adapterPowerCaps.ulSize = (uint)Marshal.SizeOf(adapterPowerCaps);
                retVal = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterPowerCaps);
                if (retVal == 0)
                {
                    // Support here means only that the power-caps query succeeded; no flag in the
                    // caps is checked.
                    variBrightSupport = true;
                }

                // When the caps query fails, the power-feature query is skipped and its status is
                // returned unchanged.
                if (variBrightSupport == true)
                {
                    Gdi32APIDI.DI_POWERFEATURE powerFeature = new Gdi32APIDI.DI_POWERFEATURE();
                    powerFeature.ulSize = (uint)Marshal.SizeOf(powerFeature);
                    // The feature id goes in before the call so the driver knows which feature to
                    // report on.
                    powerFeature.ulFeature = (uint)Gdi32APIDI.VAR_BRIGHT_STATE;

                    retVal = DemDI.DIGetAdapterPowerFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref powerFeature);
                    if (retVal == 0)
                    {
                        // Both values are true only when the state equals POWER_FEATURE_ENABLE
                        // exactly; any other state reads as false.
                        variBrightCurrentValue = ((uint)Gdi32APIDI.POWER_FEATURE_ENABLE == powerFeature.ulState) ? true : false;
                        variBrightDefaultValue = ((uint)Gdi32APIDI.POWER_FEATURE_ENABLE == powerFeature.ulDefaultState) ? true : false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Counterpart to GetVariBrightInfo: one DISetAdapterPowerFeature call for
        /// VAR_BRIGHT_STATE, with the state chosen from the bool.
        /// </summary>
        public int SetVariBright(int demAdapterIndex, bool variBright)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.DI_POWERFEATURE powerFeature = new Gdi32APIDI.DI_POWERFEATURE();
                powerFeature.ulSize = (uint)Marshal.SizeOf(powerFeature);
                powerFeature.ulFeature = (uint)Gdi32APIDI.VAR_BRIGHT_STATE;
                powerFeature.ulState = variBright == true ? (uint)Gdi32APIDI.POWER_FEATURE_ENABLE : (uint)Gdi32APIDI.POWER_FEATURE_DISABLE;

                retVal = DemDI.DISetAdapterPowerFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), powerFeature);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the raw event caps value from GetEventPowerModeCaps without applying the
        /// EventEnableWithMode mask that the event power-mode paths apply.
        /// </summary>
        public int GetPowerSourceEnabled(int demAdapterIndex, ref int powerPlayMode)
        {
            int retVal = 0;
            retVal = GetEventPowerModeCaps(demAdapterIndex, ref powerPlayMode);

            return retVal;
        }

        /// <summary>
        /// Overload for callers that do not need the per-state flag mask; the value computed by the
        /// full overload is discarded.
        /// </summary>
        public int GetEventPowerModeEverything(int demAdapterIndex, out EventPowerModeEverythingStruct eventPowerModeEverythingOut)
        {
            int overlockFlag = 0;
            return GetEventPowerModeEverything(demAdapterIndex, ref overlockFlag, out eventPowerModeEverythingOut);
        }

        /// <summary>
        /// Reads the power mode for each power-source event the adapter supports. First the event
        /// caps choose which event ids to request and how many slots to size, then one driver call
        /// fills up to three slots, and finally each slot is copied into an EventPowerModeStruct
        /// array whose length equals the number of events.
        /// </summary>
        public int GetEventPowerModeEverything(int demAdapterIndex, ref int overlockFlag, out EventPowerModeEverythingStruct eventPowerModeEverythingOut)
        {
            int retVal = 0;
            int indexCount = 0;
            int powerPlayMode = 0;

            try
            {
                // Filled before anything else, so the mask is returned even when the event caps
                // later turn out to be unsupported.
                overlockFlag = GetPowerplayOverlockFlag(demAdapterIndex);
                eventPowerModeEverythingOut = new EventPowerModeEverythingStruct();
                // Assigned up front so the out parameter is always set, even on the early returns
                // below; in those cases it holds a default-filled array of DI_EVENTPOWERMODE_INDEX
                // entries.
                eventPowerModeEverythingOut.EventPowerMode = new EventPowerModeStruct[EventPowerModeStruct.DI_EVENTPOWERMODE_INDEX];

                Gdi32APIDI.DI_EVENTSPOWERMODEINDEX eventPowerModeIndex = new Gdi32APIDI.DI_EVENTSPOWERMODEINDEX();
                Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything = new Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING();
                // Room for every slot is allocated, but only the first indexCount entries are
                // filled and passed to the driver.
                eventPowerModeIndex.ulIndex = new uint[EventPowerModeStruct.DI_EVENTPOWERMODE_INDEX];

                retVal = GetEventPowerModeCaps(demAdapterIndex, ref powerPlayMode);
                // Masking keeps only the mode bits, so other bits in the caps value cannot push a
                // supported combination into the default branch.
                powerPlayMode &= Gdi32APIDI.EventEnableWithMode;

                // A failed caps query ends the method here and passes the driver's status through
                // to the caller.
                if (retVal != (uint)Gdi32APIDI.ReturnType.DI_OK)
                {
                    return retVal;
                }

                Gdi32APIDI.DI_EVENTPOWERMODE powerMode = new Gdi32APIDI.DI_EVENTPOWERMODE();
                // Each supported combination writes the requested event ids into ulIndex in the
                // order they will come back in sEventPowerMode0, 1 and 2, and gives a size only to
                // the slots in use. The conversion switch below relies on this same order.
                switch (powerPlayMode)
                {
                    case (int)Gdi32APIDI.EventEnable.DischargeAndSleep:// Discharge and Sleep
                        {
                            eventPowerModeIndex.ulIndex[0] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;  //Discharge
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            indexCount = 1;
                        }
                        break;

                    case (int)Gdi32APIDI.EventEnable.ACAndDischargeOnly:       // AC and Discharge
                        {
                            eventPowerModeIndex.ulIndex[0] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_AC; //AC
                            eventPowerModeIndex.ulIndex[1] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;  //Discharge
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode1.ulSize = (uint)Marshal.SizeOf(powerMode);
                            indexCount = 2;
                        }
                        break;

                    // The ids asked for here are discharge and dock, not AC, so slot 0 returns
                    // discharge and slot 1 returns dock.
                    case (int)Gdi32APIDI.EventEnable.ACAndDischargeAndDock: // Discharge and Dock
                        {
                            eventPowerModeIndex.ulIndex[0] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;    //Discharge
                            eventPowerModeIndex.ulIndex[1] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DOCK;   //Dock
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode1.ulSize = (uint)Marshal.SizeOf(powerMode);
                            indexCount = 2;
                        }
                        break;

                    case (int)Gdi32APIDI.EventEnable.ACAndDischargeAndSleepAndDock: // AC, Discharge, Sleep and Dock
                        {
                            eventPowerModeIndex.ulIndex[0] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_AC;    //AC
                            eventPowerModeIndex.ulIndex[1] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;  //Discharge
                            eventPowerModeIndex.ulIndex[2] = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DOCK;    //Dock
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode1.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode2.ulSize = (uint)Marshal.SizeOf(powerMode);
                            indexCount = 3;
                        }
                        break;

                    default:
                        // Any masked mode outside the four combinations is reported as not
                        // supported, and no driver call is made.
                        return (int)Gdi32APIDI.ReturnType.ERROR_NOT_SUPPORTED;
                }

                // Shrinks the declared struct size by the unused slots. For example, with
                // indexCount 2 and room for three slots, ulSize is the full struct size minus one
                // DI_EVENTPOWERMODE size, so the driver sees only slots 0 and 1.
                eventPowerModeEverything.ulSize = (uint)(Marshal.SizeOf(eventPowerModeEverything) - Marshal.SizeOf(powerMode) * (EventPowerModeStruct.DI_EVENTPOWERMODE_INDEX - indexCount));
                if (retVal == 0)
                {
                    // indexCount and eventPowerModeIndex must agree: the driver is told how many
                    // ids to read from ulIndex and fills the matching number of leading slots.
                    retVal = DemDI.DIGetAdapterPowerModeEverything(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), indexCount, eventPowerModeIndex, ref eventPowerModeEverything);
                    // The output array is replaced with one of exactly indexCount entries, so
                    // callers can use its Length as the number of events returned.
                    switch (powerPlayMode)
                    {
                        case (int)Gdi32APIDI.EventEnable.DischargeAndSleep:// Discharge and Sleep
                            {
                                // Discharge/Sleep Power Mode
                                eventPowerModeEverythingOut.EventPowerMode = new EventPowerModeStruct[1];
                                ConvertOneEventPowerModeInfoFromDAL(0, ref eventPowerModeEverythingOut.EventPowerMode[0], eventPowerModeEverything);
                            }
                            break;

                        case (int)Gdi32APIDI.EventEnable.ACAndDischargeOnly:       // AC and Discharge
                            {
                                // AC Power Mode
                                eventPowerModeEverythingOut.EventPowerMode = new EventPowerModeStruct[2];
                                ConvertOneEventPowerModeInfoFromDAL(0, ref eventPowerModeEverythingOut.EventPowerMode[0], eventPowerModeEverything);

                                // Discharge/Sleep Power Mode
                                ConvertOneEventPowerModeInfoFromDAL(1, ref eventPowerModeEverythingOut.EventPowerMode[1], eventPowerModeEverything);
                            }
                            break;

                        case (int)Gdi32APIDI.EventEnable.ACAndDischargeAndDock: // Discharge and Dock
                            {
                                // Discharge/Sleep Power Mode
                                eventPowerModeEverythingOut.EventPowerMode = new EventPowerModeStruct[2];
                                ConvertOneEventPowerModeInfoFromDAL(0, ref eventPowerModeEverythingOut.EventPowerMode[0], eventPowerModeEverything);

                                // Dock Power Mode
                                ConvertOneEventPowerModeInfoFromDAL(1, ref eventPowerModeEverythingOut.EventPowerMode[1], eventPowerModeEverything);
                            }
                            break;

                        case (int)Gdi32APIDI.EventEnable.ACAndDischargeAndSleepAndDock: // AC, Discharge, Sleep and Dock
                            {
                                // AC Power Mode
                                eventPowerModeEverythingOut.EventPowerMode = new EventPowerModeStruct[3];
                                ConvertOneEventPowerModeInfoFromDAL(0, ref eventPowerModeEverythingOut.EventPowerMode[0], eventPowerModeEverything);

                                // Discharge/Sleep Power Mode
                                ConvertOneEventPowerModeInfoFromDAL(1, ref eventPowerModeEverythingOut.EventPowerMode[1], eventPowerModeEverything);

                                // Dock Power Mode
                                ConvertOneEventPowerModeInfoFromDAL(2, ref eventPowerModeEverythingOut.EventPowerMode[2], eventPowerModeEverything);
                            }
                            break;
                    }
                    // The id of the event that triggered the current mode is copied for every
                    // supported combination, after the per-slot conversion.
                    eventPowerModeEverythingOut.TriggerPowerSourceID = eventPowerModeEverything.ulTriggerEventID;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Writes the caller's per-event modes as the current settings; SetEventPowerMode does the
        /// work with the default flag off.
        /// </summary>
        public int SetEventPowerModeEverything(int demAdapterIndex, EventPowerModeEverythingStruct eventPowerModeEverythingInput)
        {
            return SetEventPowerMode(demAdapterIndex, eventPowerModeEverythingInput, false);
        }

        /// <summary>
        /// The same write as SetEventPowerModeEverything, except that every written slot is also
        /// marked with DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT.
        /// </summary>
        public int SetEventPowerModeEverythingDefault(int demAdapterIndex, EventPowerModeEverythingStruct eventPowerModeEverythingInput)
        {
            return SetEventPowerMode(demAdapterIndex, eventPowerModeEverythingInput, true);
        }

        /// <summary>
        /// Copies native slot i (0 to 2) into one managed entry, including DefaultPowerModes; any
        /// other index leaves the entry unchanged.
        /// </summary>
        private void ConvertOneEventPowerModeInfoFromDAL(int i, ref EventPowerModeStruct oneEventPowerModeOut, Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything)
        {
            switch (i)
            {
                case 0:
                    oneEventPowerModeOut.PowerSourceID = eventPowerModeEverything.sEventPowerMode0.ulEventID;
                    oneEventPowerModeOut.EventData = eventPowerModeEverything.sEventPowerMode0.ulEventData;
                    oneEventPowerModeOut.PowerMode = eventPowerModeEverything.sEventPowerMode0.ulPowerMode;
                    oneEventPowerModeOut.ValidPowerModes = eventPowerModeEverything.sEventPowerMode0.ulValidPowerModes;
                    oneEventPowerModeOut.DefaultPowerModes = eventPowerModeEverything.sEventPowerMode0.ulDefaultPowerModes;
                    break;
                case 1:
                    oneEventPowerModeOut.PowerSourceID = eventPowerModeEverything.sEventPowerMode1.ulEventID;
                    oneEventPowerModeOut.EventData = eventPowerModeEverything.sEventPowerMode1.ulEventData;
                    oneEventPowerModeOut.PowerMode = eventPowerModeEverything.sEventPowerMode1.ulPowerMode;
                    oneEventPowerModeOut.ValidPowerModes = eventPowerModeEverything.sEventPowerMode1.ulValidPowerModes;
                    oneEventPowerModeOut.DefaultPowerModes = eventPowerModeEverything.sEventPowerMode1.ulDefaultPowerModes;
                    break;
                case 2:
                    oneEventPowerModeOut.PowerSourceID = eventPowerModeEverything.sEventPowerMode2.ulEventID;
                    oneEventPowerModeOut.EventData = eventPowerModeEverything.sEventPowerMode2.ulEventData;
                    oneEventPowerModeOut.PowerMode = eventPowerModeEverything.sEventPowerMode2.ulPowerMode;
                    oneEventPowerModeOut.ValidPowerModes = eventPowerModeEverything.sEventPowerMode2.ulValidPowerModes;
                    oneEventPowerModeOut.DefaultPowerModes = eventPowerModeEverything.sEventPowerMode2.ulDefaultPowerModes;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reverse of ConvertOneEventPowerModeInfoFromDAL: copies event id, event data, power mode
        /// and valid modes into slot i. DefaultPowerModes is not carried over, and an index outside
        /// 0 to 2 writes nothing.
        /// </summary>
        private void ConvertOneEventPowerModeInfoToDAL(int i, EventPowerModeStruct oneEventPowerModeOut, ref Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything)
        {
            switch (i)
            {
                case 0:
                    eventPowerModeEverything.sEventPowerMode0.ulEventID = oneEventPowerModeOut.PowerSourceID;
                    eventPowerModeEverything.sEventPowerMode0.ulEventData = oneEventPowerModeOut.EventData;
                    eventPowerModeEverything.sEventPowerMode0.ulPowerMode = oneEventPowerModeOut.PowerMode;
                    eventPowerModeEverything.sEventPowerMode0.ulValidPowerModes = oneEventPowerModeOut.ValidPowerModes;
                    break;
                case 1:
                    eventPowerModeEverything.sEventPowerMode1.ulEventID = oneEventPowerModeOut.PowerSourceID;
                    eventPowerModeEverything.sEventPowerMode1.ulEventData = oneEventPowerModeOut.EventData;
                    eventPowerModeEverything.sEventPowerMode1.ulPowerMode = oneEventPowerModeOut.PowerMode;
                    eventPowerModeEverything.sEventPowerMode1.ulValidPowerModes = oneEventPowerModeOut.ValidPowerModes;
                    break;
                case 2:
                    eventPowerModeEverything.sEventPowerMode2.ulEventID = oneEventPowerModeOut.PowerSourceID;
                    eventPowerModeEverything.sEventPowerMode2.ulEventData = oneEventPowerModeOut.EventData;
                    eventPowerModeEverything.sEventPowerMode2.ulPowerMode = oneEventPowerModeOut.PowerMode;
                    eventPowerModeEverything.sEventPowerMode2.ulValidPowerModes = oneEventPowerModeOut.ValidPowerModes;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared write path for the current and default event power modes. The event caps decide
        /// how many input entries are read and which event id each slot gets. Each used slot is
        /// then stamped with its size, valid-field mask and, for defaults, the default flag before
        /// a single DISetAdapterPowerModeEverything call.
        /// </summary>
        private int SetEventPowerMode(int demAdapterIndex, EventPowerModeEverythingStruct eventPowerModeEverythingInput, bool isDefaultSet)
        {
            int retVal = 0;
            int indexCount = 0;
            int powerPlayMode = 0;

            try
            {
                // This caps query decides which branch runs and therefore how many entries of the
                // input array are read. The input must hold at least that many entries, otherwise
                // the index fails and the error is rethrown as an Exception.
                GetEventPowerModeCaps(demAdapterIndex, ref powerPlayMode);
                powerPlayMode &= Gdi32APIDI.EventEnableWithMode;

                Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING eventPowerModeEverything = new Gdi32APIDI.DI_EVENTSPOWERMODEINFOEVERYTHING();
                Gdi32APIDI.DI_EVENTPOWERMODE powerMode = new Gdi32APIDI.DI_EVENTPOWERMODE();

                // The slot order matches the one GetEventPowerModeEverything asks for, so an array
                // read from that method and written back lands in the same slots.
                switch (powerPlayMode)
                {
                    case (int)Gdi32APIDI.EventEnable.DischargeAndSleep:// Discharge and Sleep
                        {
                            //Discharge/Sleep Power Mode
                            ConvertOneEventPowerModeInfoToDAL(0, eventPowerModeEverythingInput.EventPowerMode[0], ref eventPowerModeEverything);
                            // Set after the converter runs, so the id for this slot comes from the
                            // mode combination and any PowerSourceID supplied by the caller is
                            // ignored.
                            eventPowerModeEverything.sEventPowerMode0.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;           // Discharge
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            // This mask lists the fields the driver should take from the slot:
                            // event id, size, event data, power mode and valid power modes.
                            eventPowerModeEverything.sEventPowerMode0.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            // Without this flag the slot is written as the current setting; with
                            // it, as the default. The flag field is otherwise left at zero.
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode0.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            indexCount = 1;
                        }
                        break;

                    case (int)Gdi32APIDI.EventEnable.ACAndDischargeOnly:       // AC and Discharge
                        {
                            //AC Power Mode
                            ConvertOneEventPowerModeInfoToDAL(0, eventPowerModeEverythingInput.EventPowerMode[0], ref eventPowerModeEverything);
                            //Discharge/Sleep Power Mode
                            ConvertOneEventPowerModeInfoToDAL(1, eventPowerModeEverythingInput.EventPowerMode[1], ref eventPowerModeEverything);

                            // For the AC and discharge combination, slot 0 is forced to AC and
                            // slot 1 to discharge, matching the order the read path requests.
                            eventPowerModeEverything.sEventPowerMode0.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_AC;       // AC
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode0.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode0.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            eventPowerModeEverything.sEventPowerMode1.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;           // Discharge
                            eventPowerModeEverything.sEventPowerMode1.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode1.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode1.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            indexCount = 2;
                        }
                        break;

                    case (int)Gdi32APIDI.EventEnable.ACAndDischargeAndDock: // Discharge and Dock
                        {
                            //Discharge/Sleep Power Mode
                            ConvertOneEventPowerModeInfoToDAL(0, eventPowerModeEverythingInput.EventPowerMode[0], ref eventPowerModeEverything);
                            //Dock Power Mode
                            ConvertOneEventPowerModeInfoToDAL(1, eventPowerModeEverythingInput.EventPowerMode[1], ref eventPowerModeEverything);

                            // As in the read path, this combination uses discharge in slot 0 and
                            // dock in slot 1, not AC.
                            eventPowerModeEverything.sEventPowerMode0.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;       // Discharge
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode0.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode0.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            eventPowerModeEverything.sEventPowerMode1.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DOCK;     // Dock
                            eventPowerModeEverything.sEventPowerMode1.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode1.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode1.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            indexCount = 2;
                        }
                        break;

                    case (int)Gdi32APIDI.EventEnable.ACAndDischargeAndSleepAndDock: // AC, Discharge, Sleep and Dock
                        {
                            //AC Power Mode
                            ConvertOneEventPowerModeInfoToDAL(0, eventPowerModeEverythingInput.EventPowerMode[0], ref eventPowerModeEverything);
                            //Discharge/Sleep Power Mode
                            ConvertOneEventPowerModeInfoToDAL(1, eventPowerModeEverythingInput.EventPowerMode[1], ref eventPowerModeEverything);
                            //Dock Power Mode
                            ConvertOneEventPowerModeInfoToDAL(2, eventPowerModeEverythingInput.EventPowerMode[2], ref eventPowerModeEverything);

                            // With three events, the slots are AC, discharge and dock in that
                            // order; each gets the same size, mask and optional default flag.
                            eventPowerModeEverything.sEventPowerMode0.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_AC;       // AC
                            eventPowerModeEverything.sEventPowerMode0.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode0.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode0.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            eventPowerModeEverything.sEventPowerMode1.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DISCHARGE;        // Discharge
                            eventPowerModeEverything.sEventPowerMode1.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode1.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode1.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            eventPowerModeEverything.sEventPowerMode2.ulEventID = (uint)Gdi32APIDI.EventID.DI_EVENTPOWERMODE_ID_DOCK;       // Dock
                            eventPowerModeEverything.sEventPowerMode2.ulSize = (uint)Marshal.SizeOf(powerMode);
                            eventPowerModeEverything.sEventPowerMode2.ulValidFields = (uint)(Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTID |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_SIZE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_EVENTDATA |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_POWERMODE |
                                                                                         Gdi32APIDI.Options.DI_EVENTPOWERMODE_OPTION_VALIDPOWERMODES);
                            if (isDefaultSet == true)
                                eventPowerModeEverything.sEventPowerMode2.ulEventFlag = (uint)Gdi32APIDI.EventFlag.DI_EVENTPOWERMODE_EVENT_FLAG_DEFAULT;

                            indexCount = 3;
                        }
                        break;

                    default:
                        // For an unknown mode no slot is filled and indexCount stays 0.
                        break;
                }

                // Same trimming as the read path. With indexCount 0, every slot's size is removed
                // and only the fixed header part of the struct is declared.
                eventPowerModeEverything.ulSize = (uint)(Marshal.SizeOf(eventPowerModeEverything) - Marshal.SizeOf(powerMode) * (EventPowerModeStruct.DI_EVENTPOWERMODE_INDEX - indexCount));
                if (retVal == 0)
                {
                    // The struct is passed by value, and the driver's status becomes the method's
                    // return value.
                    retVal = DemDI.DISetAdapterPowerModeEverything(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), indexCount, eventPowerModeEverything);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Builds a bit mask over the adapter's power states, with bit i set when state i carries
        /// the POWERXPRESS module flag. A failed caps query gives 0, and its status is not passed
        /// on.
        /// </summary>
        private int GetPowerplayOverlockFlag(int demAdapterIndex)
        {
            int retVal = 0;
            int overlockFlag = 0;

            try
            {
                Gdi32APIDI.ADAPTERPOWERCAPS adapterPowerCaps = new Gdi32APIDI.ADAPTERPOWERCAPS();
                adapterPowerCaps.ulSize = (uint)Marshal.SizeOf(adapterPowerCaps);

                retVal = DemDI.DIGetAdapterPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterPowerCaps);
                if (retVal == 0)
                {
                    // The loop bound comes from the driver, and each step reads element i * 8 of
                    // sPowerState.
                    for (int i = 0; i < adapterPowerCaps.ulNumberofPowerStates; i++)
                    {
                        // With 8 entries per state, state 0 is read at element 0, state 1 at
                        // element 8 and state 2 at element 16; only the first entry of each group
                        // is tested.
                        uint offset = 8;        //Each power state info takes 8 entries in the sPowerState array
                        if ((adapterPowerCaps.sPowerState[i * offset] & 
                            (uint)Gdi32APIDI.POWER_STATE_SET_MODULE_CAPS.POWER_STATE_SET_MOD_FLAGS_POWERXPRESS) > 0)
                        {
                            // For example, if states 0 and 2 have the flag and state 1 does not,
                            // the mask becomes 1 | 4 = 5.
                            overlockFlag |= 1 << i;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return overlockFlag;
        }

        /// <summary>
        /// Shared by GetPowerSourceEnabled and both event power-mode paths; it returns the raw
        /// ulEventCaps value, and the callers do any masking.
        /// </summary>
        private int GetEventPowerModeCaps(int demAdapterIndex, ref int powerPlayMode)
        {
            int retVal = 0;

            try
            {
                Gdi32APIDI.DI_EVENTSPOWERMODECAPS eventPowerMode = new Gdi32APIDI.DI_EVENTSPOWERMODECAPS();
                eventPowerMode.ulSize = (uint)Marshal.SizeOf(eventPowerMode);

                retVal = DemDI.DIGetAdapterEventsPowerCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref eventPowerMode);
                if (retVal == 0)
                {
                    // Written only when the query succeeds, so on failure powerPlayMode keeps
                    // whatever the caller passed in.
                    powerPlayMode = (int)eventPowerMode.ulEventCaps;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        public int GetCurrentDCPowerUsage(ref int percent)
        {
            int retVal = -1;

            return retVal;
        }
    }
}
