/*
 * Translates TV output settings between the DemDI driver calls and the TV2 structs that callers
 * hold. The read path calls GetOneItemFromDI once per adjustment item. It turns the driver's range
 * info and current value into the matching TV2 item struct through a GenerateOneSingleItem
 * overload, then folds each item's code into one result with GetErrorCode. The write path sends
 * back the current value of every item the caller marks adjustable, using the same item ids. Size
 * and position, DDC data, underscan support and display limits go through inherited helpers or
 * single driver calls. The class keeps no state of its own, and the device name is looked up again
 * from AdapterInformation for each driver call.
 */
using System;

using PRIRETIA.ACE.DEM.Foundation;
using System.Runtime.InteropServices;
using PRIRETIA.ADL;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Reads and writes TV output adjustments, size and position, DDC data and display limits. Each
    /// adjustment is handled as a separate driver item.
    /// </summary>
    public class DeviceTV2Settings_0601 : DemDeviceBase, IDEMDeviceTV2Settings_0601
    {
        /// <summary>
        /// DemDI and AdapterInformation, used by the driver calls below, are inherited members.
        /// This constructor only forwards its arguments to the base.
        /// </summary>
        public DeviceTV2Settings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) 
            : base(demDITemp, demCITemp, adapterInformation)
        {

        }

        /// <summary>
        /// tv2Info is reset first, so any item whose read fails stays at its zero or default value.
        /// The returned code is the first nonzero code seen across all items. If that first error
        /// is ADL_NOT_SUPPORTED, it is reported as success.
        /// </summary>
        public int GetTV2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref TV2InfoStruct tv2Info)
        {
            // Running result for the whole read. It stays 0 until the first item fails and then
            // keeps that first code.
            int retCodeADL = 0;
            // Code of the item just read. Every GetOneItemFromDI call overwrites it before it is
            // folded into retCodeADL.
            int retCodeADLSingleCall = 0;

            // Because tv2Info is a ref parameter, the caller sees this fresh struct at once, so an
            // exception partway leaves only the items read before it filled.
            tv2Info = new TV2InfoStruct();
            // These three buffers are shared by all items in turn. GetOneItemFromDI resets them on
            // entry, so no value carries over from the item read before.
            Gdi32APIDI.ADJUSTMENTINFO displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            Int32 displayData = 0;
            Boolean adjustable = false;

            try
            {
                // Saturation is read from the COLOR item id. The setter writes the same id, so the
                // pair must change together.
                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_COLOR, ref displayInfo, ref displayData, ref adjustable);
                // The GenerateOneSingleItem overload is chosen at compile time by the declared
                // type of the tv2Info field passed. That type decides whether range, mask, enum or
                // bool conversion is applied.
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.Saturation, displayInfo, displayData, adjustable);

                // Keeps the first error while later items are still read. One failing item does
                // not stop the others from being filled.
                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_CONTRAST, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.Contrast, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                // Like every item here, a failed overscan read leaves tv2Info.Overscan at its
                // zeroed value while the later items still run.
                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_OVERSCAN, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.Overscan, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_SIGNAL_STANDARD, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.SingalStandard, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                // The setter sends this field's CurrentValue as a bool, so it is filled by the
                // bool overload. For example, a driver value of 2 reads as true, and 0 or -1 read
                // as false.
                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_MULTIMEDIA_PASSTHRU, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.MultimediaPassThru, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_CX_VIDEO_FORMAT, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.VideoFormat, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_CX_FLICKERFILTER, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.LumaFlickerRemoval, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                // The return code from this call is ignored. If it fails, displayOutputType stays
                // 0 and neither filter override below applies.
                int displayOutputType = 0;
                // Read once, just before the two filter items, because only those two items depend
                // on the output type.
                GetDisplayOutputTypeInfo(demAdapterIndex, displayIndex, ref displayOutputType);

                // The forced false below is applied after the read but before the success check.
                // It reaches tv2Info only when the item read itself succeeded.
                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_XVYCC_COLOR_SVIDEO, ref displayInfo, ref displayData, ref adjustable);
                // On an S-Video output, the S-Video filter control is reported as not adjustable,
                // whatever the driver says.
                if (displayOutputType == (int)DisplayOutputType.SVideo)
                    adjustable = false;
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.FilterControlSVideo, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_XVYCC_COLOR_COMPONENT, ref displayInfo, ref displayData, ref adjustable);
                // Same rule for Component outputs: the Component filter control is forced to not
                // adjustable.
                if (displayOutputType == (int)DisplayOutputType.Component)
                    adjustable = false;
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.FilterControlComp, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                // DotCrawl is the last item. Its code is folded in like the rest before the
                // unsupported check below.
                retCodeADLSingleCall = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_DOT_CRAWL, ref displayInfo, ref displayData, ref adjustable);
                if (0 == retCodeADLSingleCall)
                    GenerateOneSingleItem(ref tv2Info.DotCrawl, displayInfo, displayData, adjustable);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);
            }
            catch (Exception exception)
            {
                // Any exception from a driver call ends the read here, so no item after the
                // failing call is filled.
                throw new Exception(exception.Message);
            }

            // Only the first error is tested here. An unsupported code that comes after some other
            // error is still returned.
            if (((int)ADLEngine.ADLRetCode.ADL_NOT_SUPPORTED) == retCodeADL)
                retCodeADL = 0;

            // Example: the first failing item returns ADL_NOT_SUPPORTED and a later item returns
            // another code. GetErrorCode keeps the first code, the check above turns it into 0,
            // and 0 is returned.
            return retCodeADL;
        }

        //This method can handle repeated call. 
        int GetOneItemFromDI(int demAdapterIndex, int displayIndex, int displayParameterItem, ref Gdi32APIDI.ADJUSTMENTINFO displayInfo, ref Int32 displayData, ref Boolean adjustable)
        {
            // Overwritten by the info query before it is tested, so the initial 0 never reaches
            // the caller on its own.
            int retCode = 0;
            // Clears the three outputs so a failed query hands back zeros and false instead of the
            // previous item's data. This is what lets the caller reuse one set of buffers for
            // every item.
            displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            displayData = (int)0;
            adjustable = false;

            // Only sRangeInfo and ulInfoType of this extended info are passed on. The rest is
            // dropped when the method returns.
            Gdi32APIDI.DI_ADJUSTMENTINFOEX tempAdjustmentInfoEx = new Gdi32APIDI.DI_ADJUSTMENTINFOEX();

            // The same item id goes to both driver calls, so range info and current data always
            // describe one item.
            retCode = DemDI.DIGetDisplayAdjustmentInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref tempAdjustmentInfoEx);
            if (0 == retCode)
            {
                // The range block is copied before the data read, so it is already set when the
                // data read fails.
                displayInfo = tempAdjustmentInfoEx.sRangeInfo;

                // The item counts as adjustable unless the driver reports the NONE info type.
                adjustable = ((uint)Gdi32APIDI.DI_ADJUSTMENT_INFOTYPE.ADJUSTMENT_INFOTYPE_NONE == tempAdjustmentInfoEx.ulInfoType) ? false : true;

                // Current data is read only after the info query succeeds. If the data read fails,
                // displayInfo and adjustable are already filled but retCode is nonzero, so the
                // caller skips the item.
                retCode = DemDI.DIGetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref displayData);
            }

            // Returns the code of the last driver call made: the info query's code if it failed,
            // otherwise the data read's code.
            return retCode;
        }

        /// <summary>
        /// For bit-vector items, lMax carries the supported-value mask rather than an upper bound.
        /// Min and step are not used.
        /// </summary>
        void GenerateOneSingleItem(ref TV2SingleItemRangeBitVectorStruct destAll, Gdi32APIDI.ADJUSTMENTINFO sourceInfo, Int32 currentValue, Boolean adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.SuppportedRangeBitVector = sourceInfo.lMax;

            destAll.CurrentValue = currentValue;
            destAll.Adjustable = adjustable;
        }

        /// <summary>
        /// The setter sends CurrentValue without checking it against these bounds. MinValue,
        /// MaxValue and Step are the only range data a caller has to keep a new value in range.
        /// </summary>
        void GenerateOneSingleItem(ref TV2SingleItemGenStruct destAll, Gdi32APIDI.ADJUSTMENTINFO sourceInfo, Int32 currentValue, Boolean adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.MinValue = sourceInfo.lMin;
            destAll.MaxValue = sourceInfo.lMax;

            destAll.CurrentValue = currentValue;
            destAll.Step = sourceInfo.lStep;
            destAll.Adjustable = adjustable;
        }

        /// <summary>
        /// Only the default and the current value are kept. The driver's min, max and step are
        /// dropped, so the valid choices are not reported through this struct.
        /// </summary>
        void GenerateOneSingleItem(ref TV2SingleItemEnumStruct destAll, Gdi32APIDI.ADJUSTMENTINFO sourceInfo, Int32 currentValue, Boolean adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.CurrentValue = currentValue;
            destAll.Adjustable = adjustable;
        }

        /// <summary>
        /// Any positive value reads as true. Zero and negative values read as false.
        /// </summary>
        void GenerateOneSingleItem(ref TV2SingleItemBoolStruct destAll, Gdi32APIDI.ADJUSTMENTINFO sourceInfo, Int32 currentValue, Boolean adjustable)
        {
            // use 0 < for int->bolean transition
            destAll.DefaultValue = (sourceInfo.lDefault > 0) ? true : false;
            // The conversion loses the exact number. A driver value of 3 reads as true, and if the
            // caller writes it back the setter sends 1.
            destAll.CurrentValue = (currentValue > 0) ? true : false;
            destAll.Adjustable = adjustable;
        }

        /// <summary>
        /// Sticky error: once retCode is nonzero it is kept. For example, codes 0, 5, 7 give a
        /// result of 5.
        /// </summary>
        void GetErrorCode(ref int retCode, int retCodeSingleCall)
        {
            // Called after every item, including skipped writes, so the order of the calls decides
            // which code wins.
            retCode = (0 != retCode) ? retCode : retCodeSingleCall;
        }

        /// <summary>
        /// Only items marked Adjustable are written. A skipped item leaves retCodeADLSingleCall at
        /// its previous value, so an earlier failure can be counted again. The bool passthrough
        /// item is sent as 1 or 0.
        /// </summary>
        public int SetTV2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, TV2InfoStruct tv2Info)
        {
            // Uses the same first-error rule as the getter but without the ADL_NOT_SUPPORTED
            // mapping, so an unsupported write is returned as it is.
            int retCodeADL = 0;
            // Starts at 0, so items skipped before any write has been made add nothing to the
            // result.
            int retCodeADLSingleCall = 0;

            try
            {
                // Each write sends only CurrentValue for one item id. The ids match those read in
                // GetTV2DisplayDataAndInfo, so a struct from the getter can be edited and passed
                // straight back.
                if (tv2Info.Saturation.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_COLOR, tv2Info.Saturation.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.Contrast.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_CONTRAST, tv2Info.Contrast.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.Overscan.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_OVERSCAN, tv2Info.Overscan.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.SingalStandard.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_SIGNAL_STANDARD, tv2Info.SingalStandard.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                // Converts the bool to the driver's int: true is sent as 1 and false as 0.
                if (tv2Info.MultimediaPassThru.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_MULTIMEDIA_PASSTHRU, tv2Info.MultimediaPassThru.CurrentValue ? 1 : 0);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.VideoFormat.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_CX_VIDEO_FORMAT, tv2Info.VideoFormat.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.LumaFlickerRemoval.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_CX_FLICKERFILTER, tv2Info.LumaFlickerRemoval.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                // Adjustable here is the value the getter reported, including the forced false for
                // the active output type. The filter that matches an S-Video or Component output
                // is skipped unless the caller sets Adjustable itself.
                if (tv2Info.FilterControlSVideo.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_XVYCC_COLOR_SVIDEO, tv2Info.FilterControlSVideo.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.FilterControlComp.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_XVYCC_COLOR_COMPONENT, tv2Info.FilterControlComp.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);

                if (tv2Info.DotCrawl.Adjustable)
                    retCodeADLSingleCall = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)ADL_DI_DISPLAY_ADJUSTMENT.ADL_DISPLAY_ADJUST_DOT_CRAWL, tv2Info.DotCrawl.CurrentValue);

                this.GetErrorCode(ref retCodeADL, retCodeADLSingleCall);
            }
            catch (Exception exception)
            {
                // Writes made before the exception stay applied. Nothing here rolls them back.
                throw new Exception(exception.Message);
            }

            // Returns 0 only when every write that was made returned 0, or when no item was
            // adjustable.
            return retCodeADL;
        }

        public int IsTV2DisplaySupportUnderScan(int demAdapterIndex, int displayIndex, ref bool supportUnderScan)
        {
            // Forwards unchanged to the inherited helper. Both the code and supportUnderScan come
            // from there.
            return IsDevice2DisplaySupportUnderScan(demAdapterIndex, displayIndex, ref supportUnderScan);
        }

        /// <summary>
        /// On failure tv2InfoSizeAndPos is not reset, so callers keep their own values.
        /// </summary>
        public int GetTV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, ref TV2InfoSizeAndPosStruct tv2InfoSizeAndPos)
        {
            int retCode = 0;
            // Filled by the helper and then copied to every item, so all four items share one
            // adjustable state.
            Boolean adjustable = false;

            // no need to clear
            try
            {
                // Capability block holding the min, max, step and default values.
                Gdi32APIDI.UNDERSCANINFO ulUnderscanCap = new Gdi32APIDI.UNDERSCANINFO();

                // Current descriptor holding the width, height and position. The helper fills both
                // structs in one call.
                Gdi32APIDI.UNDERSCANDESC ulUnderscanDesc = new Gdi32APIDI.UNDERSCANDESC();

                retCode = GetDevice2DisplaySizeAndPosition(demAdapterIndex, displayIndex, ref ulUnderscanCap, ref ulUnderscanDesc, ref adjustable);

                if (0 == retCode)
                {
                    // After a successful read, the top-level flag and each item's flag always hold
                    // the same value.
                    tv2InfoSizeAndPos.Adjustable = adjustable;

                    // Vertical size takes its step from ulHStep, and horizontal size from ulVStep.
                    tv2InfoSizeAndPos.ScreenSizeVertical.Adjustable = adjustable;
                    // The unsigned driver values are cast to int. In the default unchecked
                    // context, 3000000000 would become -1294967296.
                    tv2InfoSizeAndPos.ScreenSizeVertical.MinValue = (int)ulUnderscanCap.ulMinHeight;
                    tv2InfoSizeAndPos.ScreenSizeVertical.MaxValue = (int)ulUnderscanCap.ulMaxHeight;
                    tv2InfoSizeAndPos.ScreenSizeVertical.Step = (int)ulUnderscanCap.ulHStep;
                    tv2InfoSizeAndPos.ScreenSizeVertical.DefaultValue = (int)ulUnderscanCap.ulDefaultHeight;
                    tv2InfoSizeAndPos.ScreenSizeVertical.CurrentValue = (int)ulUnderscanDesc.ulHeight;

                    tv2InfoSizeAndPos.ScreenSizeHorizontal.Adjustable = adjustable;
                    tv2InfoSizeAndPos.ScreenSizeHorizontal.MinValue = (int)ulUnderscanCap.ulMinWidth;
                    tv2InfoSizeAndPos.ScreenSizeHorizontal.MaxValue = (int)ulUnderscanCap.ulMaxWidth;
                    tv2InfoSizeAndPos.ScreenSizeHorizontal.Step = (int)ulUnderscanCap.ulVStep;
                    tv2InfoSizeAndPos.ScreenSizeHorizontal.DefaultValue = (int)ulUnderscanCap.ulDefaultWidth;
                    tv2InfoSizeAndPos.ScreenSizeHorizontal.CurrentValue = (int)ulUnderscanDesc.ulWidth;

                    // Position items get only a default and a current value. Min, max and step are
                    // not filled in.
                    tv2InfoSizeAndPos.ScreenPosVertical.Adjustable = adjustable;
                    tv2InfoSizeAndPos.ScreenPosVertical.DefaultValue = (int)ulUnderscanCap.ulDefaultPositionY;
                    tv2InfoSizeAndPos.ScreenPosVertical.CurrentValue = (int)ulUnderscanDesc.ulPositionY;

                    tv2InfoSizeAndPos.ScreenPosHorizontal.Adjustable = adjustable;
                    tv2InfoSizeAndPos.ScreenPosHorizontal.DefaultValue = (int)ulUnderscanCap.ulDefaultPositionX;
                    tv2InfoSizeAndPos.ScreenPosHorizontal.CurrentValue = (int)ulUnderscanDesc.ulPositionX;
                }
            }
            catch (Exception except)
            {
                throw new Exception(except.Message);
            }


            return retCode;
        }

        /// <summary>
        /// Sends only the four current values. Adjustable, ranges and defaults in the struct are
        /// ignored.
        /// </summary>
        public int SetTV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, TV2InfoSizeAndPosStruct tv2InfoSizeAndPos)
        {
            // Values are passed as horizontal size, vertical size, horizontal position, then
            // vertical position. Keep this order if the struct or the helper changes.
            return SetDevice2DisplaySizeAndPosition(demAdapterIndex, displayIndex,
                                                                         tv2InfoSizeAndPos.ScreenSizeHorizontal.CurrentValue,
                                                                         tv2InfoSizeAndPos.ScreenSizeVertical.CurrentValue,
                                                                         tv2InfoSizeAndPos.ScreenPosHorizontal.CurrentValue,
                                                                         tv2InfoSizeAndPos.ScreenPosVertical.CurrentValue);
        }

        /// <summary>
        /// Unlike the other getters in this class, there is no try/catch here, so an exception from
        /// GetDDCInfo reaches the caller unwrapped.
        /// </summary>
        public int GetTV2DDCInfo(int demAdapterIndex, int displayIndex, ref TV2DDCStruct retStruct)
        {
            int retCode = 0;

            // Filled by the inherited GetDDCInfo helper. retStruct is not reset, so on failure it
            // keeps the caller's values.
            Gdi32APIDI.DISPLAYDDCINFO tempDDCInfo = new Gdi32APIDI.DISPLAYDDCINFO();

            retCode = GetDDCInfo(demAdapterIndex, displayIndex, ref tempDDCInfo);

            if (0 == retCode)
            {
                // Any nonzero DDC flag counts as supported.
                retStruct.Supported = ((uint)0 == tempDDCInfo.ulSupportsDDC) ? false : true;

                retStruct.DisplayName = tempDDCInfo.cDisplayName;
                retStruct.MaxResolutionX = (int)tempDDCInfo.ulMaxHResolution;
                retStruct.MaxResolutionY = (int)tempDDCInfo.ulMaxVResolution;
                retStruct.MaxRefreshRate = (int)tempDDCInfo.ulMaxRefresh;
            }

            return retCode;
        }

        /// <summary>
        /// displayLimitsInfo is reset first, so on failure the caller sees zeros.
        /// </summary>
        public int GetTV2DisplayLimitsInfo(int demAdapterIndex, int displayIndex, ref TV2DisplayLimitsInfoStruct displayLimitsInfo)
        {
            int retCode = 0;
            displayLimitsInfo = new TV2DisplayLimitsInfoStruct();

            Gdi32APIDI.DISPLAYLIMITS tempDisplayLimitsInfo = new Gdi32APIDI.DISPLAYLIMITS();
            // The size is set before the call so the driver can check the layout it receives, as
            // in the other DISPLAYLIMITS calls.
            tempDisplayLimitsInfo.ulSize = (uint)Marshal.SizeOf(tempDisplayLimitsInfo);

            try
            {
                retCode = DemDI.DIGetDisplayLimits(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref tempDisplayLimitsInfo);

                if (0 == retCode)
                {
                    // Uses the same unsigned-to-int casts as the size reads above.
                    displayLimitsInfo.MaxResolutionX = (int)tempDisplayLimitsInfo.ulMaxHResolution;
                    displayLimitsInfo.MaxResolutionY = (int)tempDisplayLimitsInfo.ulMaxVResolution;
                    displayLimitsInfo.MaxRefreshRate = (int)tempDisplayLimitsInfo.ulMaxRefresh;
                    // The override flag is kept as an int, not a bool. Any non-negative value the
                    // driver reports is written back unchanged by SetTV2DisplayLimitsInfo.
                    displayLimitsInfo.UsePRIRETIAOverride = (int)tempDisplayLimitsInfo.ulUsePRIRETIAOverride;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        /// <summary>
        /// The unsigned casts turn negative inputs into large values. The result of the driver call
        /// is returned to the caller.
        /// </summary>
        public int SetTV2DisplayLimitsInfo(int demAdapterIndex, int displayIndex, TV2DisplayLimitsInfoStruct displayLimitsInfo)
        {
            // Every field comes from the caller's struct and nothing is read from the driver
            // first, so this replaces all limits instead of merging them with the current ones.
            Gdi32APIDI.DISPLAYLIMITS tempDisplayLimitsInfo = new Gdi32APIDI.DISPLAYLIMITS();
            tempDisplayLimitsInfo.ulSize = (uint)Marshal.SizeOf(tempDisplayLimitsInfo);
            // Example: a MaxResolutionX of -1 becomes 4294967295 under the default unchecked cast.
            tempDisplayLimitsInfo.ulMaxHResolution = (uint)displayLimitsInfo.MaxResolutionX;
            tempDisplayLimitsInfo.ulMaxVResolution = (uint)displayLimitsInfo.MaxResolutionY;
            tempDisplayLimitsInfo.ulMaxRefresh = (uint)displayLimitsInfo.MaxRefreshRate;
            tempDisplayLimitsInfo.ulUsePRIRETIAOverride = (uint)displayLimitsInfo.UsePRIRETIAOverride;
            int retCode = 0;
            try
            {
              // The limits are built before the try, so the catch only wraps exceptions from the
              // driver call itself.
              retCode = DemDI.DISetDisplayLimits(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, tempDisplayLimitsInfo);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }
    }
}
