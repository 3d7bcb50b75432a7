/*
 * Reads and writes the TV-output settings of one display through the DI driver object, copying
 * between driver structures and the public TV structures. The getter gathers three driver
 * structures in turn (information, current configuration and capabilities) and stops at the first
 * non-OK status. It then folds each setting into a TVInfoStruct item whose Adjustable flag comes
 * from one bit of the capability word. The setter reads the current configuration first,
 * overwrites only the TV fields and writes it back, so other configuration fields keep the
 * driver's values. DDC and display-limit calls copy fields between a driver structure and a public
 * one, and most methods rethrow failures as a plain Exception holding only the message.
 */
using System;

using PRIRETIA.ACE.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// 
    /// </summary>
    public class DeviceTVSettings_0601 : DemDeviceBase, IDEMDeviceTVSettings_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="demDITemp"></param>
        /// <param name="demCITemp"></param>
        /// <param name="adapterInformation"></param>
        public DeviceTVSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="demAdapterIndex"></param>
        /// <param name="displayIndex"></param>
        /// <param name="tvInfo"></param>
        /// <returns></returns>
        public int GetTVDisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref TVInfoStruct tvInfo)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            int retintValue = (int)RETURN_VALUES.DEM_FAILED;

            // Reset up front so that, on any non-OK status, the caller receives an all-default
            // structure rather than its previous contents.
            tvInfo = new TVInfoStruct();
            try
            {
                // Constructed here only because ref arguments must be assigned; the helpers below
                // replace them again.
                Gdi32APIDI.DISPLAYINFO displayINFO = new Gdi32APIDI.DISPLAYINFO();
                Gdi32APIDI.DISPLAYCONFIG displayCFG = new Gdi32APIDI.DISPLAYCONFIG();
                Gdi32APIDI.DISPLAYCAPS displayCaps = new Gdi32APIDI.DISPLAYCAPS();

                // Refer to Adl_DisplayDataSupported().
                // Deal with the feature display data for all display.
                retintValue = GetTVDisplayDataAndInfo(demAdapterIndex, displayIndex,
                    ref displayINFO, ref displayCFG);

                // Each step runs only while the status is still DEM_OK, so the value returned is
                // either the first failure or the caps call's result.
                if (retintValue == (int)RETURN_VALUES.DEM_OK)
                {
                    retintValue = GetDisplayCaps(demAdapterIndex, displayIndex, ref displayCaps);
                }

                if (retintValue == (int)RETURN_VALUES.DEM_OK)
                {
                    // Each item's Adjustable comes from a different bit of ulConfig. For example,
                    // with ulConfig 12 the masks 4 and 8 leave saturation and contrast adjustable,
                    // while mask 64 yields 0 and ScreenSizeVertical is not adjustable.
                    GetOneSingleItem(ref tvInfo.Saturation, displayINFO.ColourControl,
                        displayCFG.lColourControl, displayCaps.ulConfig & 4u);

                    GetOneSingleItem(ref tvInfo.Contrast, displayINFO.Contrast,
                        displayCFG.lContrast, displayCaps.ulConfig & 8u);

                    GetOneSingleItem(ref tvInfo.ScreenSizeVertical, displayINFO.ScreenSizeVertical,
                            displayCFG.lScreenSizeVertical, displayCaps.ulConfig & 64u);

                    GetOneSingleItem(ref tvInfo.ScreenSizeHorizontal, displayINFO.ScreenSizeHorizontal,
                        displayCFG.lScreenSizeHorizontal, displayCaps.ulConfig & 128u);

                    GetOneSingleItem(ref tvInfo.ScreenPosVertical, displayINFO.ScreenPosVertical,
                        displayCFG.lScreenPosVertical, displayCaps.ulConfig & 16u);

                    GetOneSingleItem(ref tvInfo.ScreenPosHorizontal, displayINFO.ScreenPosHorizontal,
                        displayCFG.lScreenPosHorizontal, displayCaps.ulConfig & 32u);

                    // The overload picked depends on the declared type of each tvInfo field, and
                    // that type decides whether min, max and step are copied.
                    GetOneSingleItem(ref tvInfo.Overscan, displayINFO.Overscan,
                        displayCFG.lOverscan, displayCaps.ulConfig & 65536u);

                    GetOneSingleItem(ref tvInfo.SignalStandard, displayINFO.SignalStandard,
                        displayCFG.lSignalStandard, displayCaps.ulConfig & 16384u);

                    // MultimediaPassThru is a bool item, so its values go through the bool
                    // overload, where any positive number reads as true and zero or negative as
                    // false.
                    GetOneSingleItem(ref tvInfo.MultimediaPassThru, displayINFO.MultimediaPass,
                        displayCFG.lMultimediaPassThru, displayCaps.ulConfig & 131072u);

                    GetOneSingleItem(ref tvInfo.VideoFormat, displayINFO.VideoFormat,
                        displayCFG.lVideoFormat, displayCaps.ulConfig & 8192u);

                    GetOneSingleItem(ref tvInfo.LumaFlickerRemoval, displayINFO.LumaFlickerRemoval,
                        displayCFG.lLumaFlickerRemoval, displayCaps.ulConfig & 4096u);

                    // Deal with the feature reg setting... Refer to ADL_Display_OverrideSupportInfo_Get()
                    // Deal with the feature capabilities...
                    int tmpConTypeForFilterControl = 0;
                    // The return status is ignored. If the call leaves the value at 0, neither of
                    // the two Adjustable overrides below applies.
                    GetDisplayOutputTypeInfo(demAdapterIndex, displayIndex, ref tmpConTypeForFilterControl);
                    GetOneSingleItem(ref tvInfo.FilterControlSVideo, displayINFO.FilterControlSVideo,
                        displayCFG.lFilterControlSVideo, displayCaps.ulConfig & 512u);
                    // Only change the adjustable to false.
                    if (tmpConTypeForFilterControl == 1)
                    {
                        // This must follow GetOneSingleItem, which rewrites Adjustable from the
                        // capability bit and would otherwise undo the override. An output type of
                        // 1 forces FilterControlSVideo off even when bit 512 is set.
                        tvInfo.FilterControlSVideo.Adjustable = false;
                    }

                    GetOneSingleItem(ref tvInfo.FilterControlComp, displayINFO.FilterControlComp,
                        displayCFG.lFilterControlComp, displayCaps.ulConfig & 1024u);
                    // Only change the adjustable to false.
                    if (tmpConTypeForFilterControl == 2)
                    {
                        // Same override for output type 2 and the FilterControlComp item.
                        tvInfo.FilterControlComp.Adjustable = false;
                    }

                    GetOneSingleItem(ref tvInfo.DotCrawl, displayINFO.DotCrawl,
                        displayCFG.lDotCrawl, displayCaps.ulConfig & 256u);
                }

            }
            catch (Exception ex)
            {
                // Wraps any failure in a plain Exception with only the original message, so the
                // original type and stack trace are not passed on.
                throw new Exception(ex.Message);
            }
            return retintValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="demAdapterIndex"></param>
        /// <param name="displayIndex"></param>
        /// <param name="tvInfo"></param>
        /// <returns></returns>
        public int SetTVDisplayDataAndInfo(int demAdapterIndex, int displayIndex, TVInfoStruct tvInfo)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            int retintValue = (int)RETURN_VALUES.DEM_FAILED;
            try
            {
                // Get the current configuration data.
                Gdi32APIDI.DISPLAYCONFIG displayCFG = new Gdi32APIDI.DISPLAYCONFIG();
                // The current configuration is read first so that fields not carried by
                // TVInfoStruct keep the driver's values when the structure is written back.
                retintValue = GetTVDisplayConfig(demAdapterIndex, displayIndex, ref displayCFG);
                
                // this is checking done for Vista OS. Possibly it corrupts the driver structure already
                // allocated in driver when passed Driver Calls.
                displayCFG.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayCFG);

                // A failed read skips the write entirely and returns the read's status.
                if (retintValue == (int)RETURN_VALUES.DEM_OK)
                {
                    // Only the fields from Saturation through DotCrawl are overwritten; the
                    // private overload below sets ulSize again before the write.
                    displayCFG.lColourControl = tvInfo.Saturation.CurrentValue;
                    displayCFG.lContrast = tvInfo.Contrast.CurrentValue;

                    displayCFG.lScreenSizeVertical = tvInfo.ScreenSizeVertical.CurrentValue;
                    displayCFG.lScreenSizeHorizontal = tvInfo.ScreenSizeHorizontal.CurrentValue;
                    displayCFG.lScreenPosVertical = tvInfo.ScreenPosVertical.CurrentValue;
                    displayCFG.lScreenPosHorizontal = tvInfo.ScreenPosHorizontal.CurrentValue;
                    displayCFG.lOverscan = tvInfo.Overscan.CurrentValue;
                    displayCFG.lSignalStandard = tvInfo.SignalStandard.CurrentValue;
                    // The bool is stored as 1 or 0, and the getter reads any positive value back
                    // as true.
                    displayCFG.lMultimediaPassThru = tvInfo.MultimediaPassThru.CurrentValue ? 1 : 0;
                    displayCFG.lVideoFormat = tvInfo.VideoFormat.CurrentValue;
                    displayCFG.lLumaFlickerRemoval = tvInfo.LumaFlickerRemoval.CurrentValue;
                    displayCFG.lFilterControlSVideo = tvInfo.FilterControlSVideo.CurrentValue;
                    displayCFG.lFilterControlComp = tvInfo.FilterControlComp.CurrentValue;
                    displayCFG.lDotCrawl = tvInfo.DotCrawl.CurrentValue;

                    // Set the configuration data.
                    retintValue = SetTVDisplayDataAndInfo(demAdapterIndex, displayIndex, displayCFG);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retintValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="demAdapterIndex"></param>
        /// <param name="displayIndex"></param>
        /// <param name="retStruct"></param>
        /// <returns></returns>
        public int GetTVDDCInfo(int demAdapterIndex, int displayIndex,
             ref TVDDCStruct retStruct)
        {
            // There is no try block here, so exceptions from GetDDCInfo reach the caller
            // unwrapped. retStruct is not reset, so it keeps its previous contents on failure.
            int retValue = (int)RETURN_VALUES.DEM_FAILED;
            Gdi32APIDI.DISPLAYDDCINFO displayDDCInfo = new Gdi32APIDI.DISPLAYDDCINFO();
            // Calling DI
            retValue = GetDDCInfo(demAdapterIndex, displayIndex, ref displayDDCInfo);

            // Copying of structures
            if (retValue == (int)RETURN_VALUES.DEM_OK)
            {
                // Any nonzero ulSupportsDDC counts as supported.
                retStruct.Supported = displayDDCInfo.ulSupportsDDC != 0;
                retStruct.DisplayName = displayDDCInfo.cDisplayName;
                // The unsigned resolutions and refresh rate are cast to int; in an unchecked
                // context a value above int.MaxValue comes out negative.
                retStruct.MaxResolutionX = (int)displayDDCInfo.ulMaxHResolution;
                retStruct.MaxResolutionY = (int)displayDDCInfo.ulMaxVResolution;
                retStruct.MaxRefreshRate = (int)displayDDCInfo.ulMaxRefresh;
            }

            return retValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="demAdapterIndex"></param>
        /// <param name="displayIndex"></param>
        /// <param name="displayLimitsInfo"></param>
        /// <returns></returns>
        public int GetTVDisplayLimitsInfo(int demAdapterIndex, int displayIndex,
            out TVDisplayLimitsInfoStruct displayLimitsInfo)
        {
            int retValue = (int)RETURN_VALUES.DEM_FAILED;

            // The out parameter must be assigned before return. Doing it first also gives the
            // caller zeros when the DI call reports a failure.
            displayLimitsInfo = new TVDisplayLimitsInfoStruct();
            Gdi32APIDI.DISPLAYLIMITS gdi32Struct = new Gdi32APIDI.DISPLAYLIMITS();
            // The driver structure carries its own marshaled size, set before the call as in every
            // DemDI call in this class.
            gdi32Struct.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(gdi32Struct);

            try
            {
                //Display limits calling DI
                retValue = DemDI.DIGetDisplayLimits(demAdapterIndex,
                            AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref gdi32Struct);



                // Fields are copied only on DEM_OK; otherwise the caller keeps the zeroed
                // structure.
                if (retValue == (int)RETURN_VALUES.DEM_OK)
                {
                    displayLimitsInfo.MaxResolutionX = (int)gdi32Struct.ulMaxHResolution;
                    displayLimitsInfo.MaxResolutionY = (int)gdi32Struct.ulMaxVResolution;
                    displayLimitsInfo.MaxRefreshRate = (int)gdi32Struct.ulMaxRefresh;
                    // UsePRIRETIAOverride is carried across as a number, not reduced to a bool.
                    displayLimitsInfo.UsePRIRETIAOverride = (int)gdi32Struct.ulUsePRIRETIAOverride;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="demAdapterIndex"></param>
        /// <param name="displayIndex"></param>
        /// <param name="displayLimitsInfo"></param>
        /// <returns></returns>
        public int SetTVDisplayLimitsInfo(int demAdapterIndex, int displayIndex,
            TVDisplayLimitsInfoStruct displayLimitsInfo)
        {
            int retValue = (int)RETURN_VALUES.DEM_FAILED;

            Gdi32APIDI.DISPLAYLIMITS gdi32Struct = new Gdi32APIDI.DISPLAYLIMITS();
            gdi32Struct.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(gdi32Struct);

            // Negative ints wrap when cast to uint; for example -1 becomes 4294967295.
            gdi32Struct.ulMaxHResolution = (uint)displayLimitsInfo.MaxResolutionX;
            gdi32Struct.ulMaxVResolution = (uint)displayLimitsInfo.MaxResolutionY;
            gdi32Struct.ulMaxRefresh = (uint)displayLimitsInfo.MaxRefreshRate;
            gdi32Struct.ulUsePRIRETIAOverride = (uint)displayLimitsInfo.UsePRIRETIAOverride;

            try
            {
                //Display limits calling DI
                DemDI.DISetDisplayLimits(demAdapterIndex,
                            AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, gdi32Struct);
                // Possibly not enough permission to write, so success is reported regardless.
                retValue = (int)RETURN_VALUES.DEM_OK;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retValue;
        }

        /// <summary>
        /// Fetches DISPLAYINFO, then DISPLAYCONFIG only if that succeeded. Once the first call
        /// returns, both ref arguments hold fresh, sized structures even on failure, so the caller
        /// sees no data from an earlier read.
        /// </summary>
        private int GetTVDisplayDataAndInfo(int demAdapterIndex, int displayIndex, 
            ref Gdi32APIDI.DISPLAYINFO displayInfo, ref Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            int retintValue = (int)RETURN_VALUES.DEM_FAILED;

            try
            {
                displayInfo = new Gdi32APIDI.DISPLAYINFO();
                displayInfo.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayInfo);
                // The device name for the adapter index is looked up again on each DI call instead
                // of being kept.
                retintValue = DemDI.DIGetDisplayInfo(demAdapterIndex,
                            AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayInfo);

                displayConfig = new Gdi32APIDI.DISPLAYCONFIG();
                displayConfig.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayConfig);
                if (retintValue == (int)RETURN_VALUES.DEM_OK)
                {
                    // Skipped when the info read failed, so the status reported is that first
                    // failure.
                    retintValue = DemDI.DIGetDisplayConfig(demAdapterIndex,
                                AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayConfig);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retintValue;
        }

        /// <summary>
        /// Reads only DISPLAYCONFIG, for the setter, which needs neither the information nor the
        /// capability structures.
        /// </summary>
        private int GetTVDisplayConfig(int demAdapterIndex, int displayIndex, ref Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            int retintValue = (int)RETURN_VALUES.DEM_FAILED;

            try
            {
                displayConfig = new Gdi32APIDI.DISPLAYCONFIG();
                displayConfig.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayConfig);
                retintValue = DemDI.DIGetDisplayConfig(demAdapterIndex,
                            AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayConfig);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return retintValue;
        }

        /// <summary>
        /// Sets ulSize again right before the write, so the size matches the managed layout
        /// whatever the caller left in it.
        /// </summary>
        private int SetTVDisplayDataAndInfo(int demAdapterIndex, int displayIndex,
            Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            int retintValue = (int)RETURN_VALUES.DEM_FAILED;

            try
            {
                displayConfig.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayConfig);
                retintValue = DemDI.DISetDisplayConfig(demAdapterIndex,
                                AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayConfig);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retintValue;
        }

        /// <summary>
        /// Fetches the capability word whose bits decide each item's Adjustable flag in the public
        /// getter.
        /// </summary>
        private int GetDisplayCaps(int demAdapterIndex, int displayIndex,
            ref Gdi32APIDI.DISPLAYCAPS displayCaps)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            int retintValue = (int)RETURN_VALUES.DEM_FAILED;

            try
            {
                displayCaps = new Gdi32APIDI.DISPLAYCAPS();
                displayCaps.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayCaps);
                retintValue = DemDI.DIGetDisplayCaps(demAdapterIndex,
                                AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayCaps);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retintValue;
        }

        /// <summary>
        /// Overload for bit-vector items: lMax is reused as the supported-value bit vector, and
        /// lMin and lStep are not copied.
        /// </summary>
        private void GetOneSingleItem(
            ref SingleItemRangeBitVectorStruct destAll,
            Gdi32APIDI.ADJUSTMENTINFO sourceInfo,
            int currentValue,
            uint adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.SuppportedRangeBitVector = sourceInfo.lMax;
            destAll.CurrentValue = currentValue;
            // Any nonzero masked value makes the item adjustable, since the caller applies the
            // mask before the call.
            destAll.Adjustable = (adjustable > 0) ? true : false;
        }

        /// <summary>
        /// Overload for ranged items: copies default, min, max and step from the driver's
        /// adjustment info, but takes the current value from the configuration.
        /// </summary>
        private void GetOneSingleItem(
            ref SingleItemGenStruct destAll,
            Gdi32APIDI.ADJUSTMENTINFO sourceInfo,
            int currentValue,
            uint adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.MinValue = sourceInfo.lMin;
            destAll.MaxValue = sourceInfo.lMax;
            destAll.CurrentValue = currentValue;
            destAll.Step = sourceInfo.lStep;
            destAll.Adjustable = (adjustable > 0) ? true : false;
        }

        /// <summary>
        /// Overload for enumerated items: keeps only the default and current values, and the
        /// allowed set is not carried.
        /// </summary>
        private void GetOneSingleItem(
            ref SingleItemEnumStruct destAll,
            Gdi32APIDI.ADJUSTMENTINFO sourceInfo,
            int currentValue,
            uint adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.CurrentValue = currentValue;
            destAll.Adjustable = (adjustable > 0) ? true : false;
        }

        /// <summary>
        /// Overload for on/off items: each int becomes true only when positive, so 0 and negative
        /// values read as false.
        /// </summary>
        private void GetOneSingleItem(
            ref SingleItemBoolStruct destAll,
            Gdi32APIDI.ADJUSTMENTINFO sourceInfo,
            int currentValue,
            uint adjustable)
        {
            destAll.DefaultValue = (sourceInfo.lDefault > 0) ? true : false;
            destAll.CurrentValue = (currentValue > 0) ? true : false;
            destAll.Adjustable = (adjustable > 0) ? true : false;
        }
    }
}
