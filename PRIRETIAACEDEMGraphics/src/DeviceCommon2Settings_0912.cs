/*
 * Reads and writes five per-display color adjustments (saturation, temperature, hue, brightness
 * and contrast) through the driver interface held by the base class. The Get method resets the
 * caller's struct. For each feature it calls GetOneItemFromDI to read the range and then the
 * current value, copies the result into the struct with GenerateOneSingleItem, and folds the
 * return code through GetErrorCode. The Set method sends back the CurrentValue of each feature
 * flagged Adjustable, so a struct from Get can be edited and passed straight back. The class has
 * no fields of its own; between steps it shares only local variables.
 */
using System;

using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    //Derived Class inside PRIRETIA.ACE.DEM.Graphics for class with _0912
    public class DeviceCommon2Settings_0912 : DemBase, IDEMDeviceCommon2Settings_0912, IDEMI
    {
        /// <summary>
        /// Passes the driver interfaces and adapter information to the base class, which supplies
        /// DemDI and AdapterInformation to every method here.
        /// </summary>
        public DeviceCommon2Settings_0912(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// Same rules as the three-feature version, extended to brightness and contrast. The first
        /// nonzero code wins, and a feature whose range read fails stays zeroed.
        /// </summary>
        public int GetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref DeviceCommon2InfoStruct2 deviceCommon2Info)
        {
            int retCode = 0;
            int retCodeSingle = 0;
            // The caller's struct is replaced, not merged.
            deviceCommon2Info = new DeviceCommon2InfoStruct2();
            // These three locals are reused for all five features. Stale values cannot leak from
            // one feature into the next, because GetOneItemFromDI resets them at the start of
            // every call.
            Gdi32APIDI.ADJUSTMENTINFO displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            int displayData = 0;
            bool adjustable = false;
            try
            {
                //Saturation
                retCodeSingle = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Saturation, ref displayInfo, ref displayData, ref adjustable);
                // A missing current value still lets the range from the first read be copied, so
                // the caller sees the limits even when the current value could not be read.
                if (retCodeSingle == 0 || retCodeSingle == (int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA)
                {
                    GenerateOneSingleItem(ref deviceCommon2Info.Saturation, displayInfo, displayData, adjustable);
                }
                // Errors do not stop the sequence, so all five features are still queried after a
                // failure.
                GetErrorCode(ref retCode, retCodeSingle);

                //Temperature
                retCodeSingle = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Temperature, ref displayInfo, ref displayData, ref adjustable);
                if (retCodeSingle == 0 || retCodeSingle == (int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA)
                {
                    GenerateOneSingleItem(ref deviceCommon2Info.Temperature, displayInfo, displayData, adjustable);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                //Tint/Hue
                retCodeSingle = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Tint, ref displayInfo, ref displayData, ref adjustable);
                if (retCodeSingle == 0 || retCodeSingle == (int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA)
                {
                    // The driver's Tint feature is stored in the Hue field; the Set method maps
                    // Hue back to Tint.
                    GenerateOneSingleItem(ref deviceCommon2Info.Hue, displayInfo, displayData, adjustable);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                //Brightness
                retCodeSingle = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Brightness, ref displayInfo, ref displayData, ref adjustable);
                if (retCodeSingle == 0 || retCodeSingle == (int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA)
                {
                    GenerateOneSingleItem(ref deviceCommon2Info.Brightness, displayInfo, displayData, adjustable);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                //Contrast
                retCodeSingle = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Contrast, ref displayInfo, ref displayData, ref adjustable);
                if (retCodeSingle == 0 || retCodeSingle == (int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA)
                {
                    GenerateOneSingleItem(ref deviceCommon2Info.Contrast, displayInfo, displayData, adjustable);
                }
                GetErrorCode(ref retCode, retCodeSingle);
            }
            catch (Exception ex)
            {
                // Only the message is rethrown, so the original exception type, stack trace and
                // inner exception are lost.
                throw new Exception(ex.Message);
            }
            // A missing current value is reported as success, but only when it is the first error
            // recorded.
            if (((int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA) == retCode)
            {
                // For example, feature codes NA, 0, 0, 7, 0 leave retCode as NA, and the method
                // returns 0.
                retCode = 0;
            }
            return retCode;
        }

        /// <summary>
        /// The current value is read only after the range read succeeds. All outputs are reset
        /// first, so a failure leaves them at zero and false.
        /// </summary>
        private int GetOneItemFromDI(int demAdapterIndex,
            int displayIndex,
            int displayParameterItem,
            ref Gdi32APIDI.ADJUSTMENTINFO displayInfo,
            ref int displayData,
            ref bool adjustable)
        {
            int retCode = 0;
            displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            displayData = 0;
            adjustable = false;

            Gdi32APIDI.DI_ADJUSTMENTINFOEX di_adjustmentinfoex = new Gdi32APIDI.DI_ADJUSTMENTINFOEX();
            // The device name is looked up from the adapter index again on each driver call.
            retCode = DemDI.DIGetDisplayAdjustmentInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref di_adjustmentinfoex);
            if (retCode == 0)
            {
                displayInfo = di_adjustmentinfoex.sRangeInfo;
                // Any nonzero info type counts as adjustable; no specific range type is checked.
                adjustable = di_adjustmentinfoex.ulInfoType != 0 ? true : false;
                // The current value is requested with the same feature ID as the range, so both
                // describe one feature.
                retCode = DemDI.DIGetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref displayData);
            }
            return retCode;
        }

        private void GenerateOneSingleItem(ref DeviceCommon2SingleItemGenStruct destAll, Gdi32APIDI.ADJUSTMENTINFO sourceInfo, int currentValue, bool adjustable)
        {
            // Fields are copied as the driver gave them. Step is not validated, and CurrentValue
            // is not checked against MinValue or MaxValue.
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.MinValue = sourceInfo.lMin;
            destAll.MaxValue = sourceInfo.lMax;
            destAll.CurrentValue = currentValue;
            destAll.Step = sourceInfo.lStep;
            destAll.Adjustable = adjustable;
        }

        /// <summary>
        /// Keeps the earliest nonzero code. Later failures are not reported.
        /// </summary>
        private void GetErrorCode(ref int retCode, int retCodeSingleCall)
        {
            // For example, codes 0, 5 and 7 from three calls leave retCode at 5.
            retCode = retCode != 0 ? retCode : retCodeSingleCall;
        }

        /// <summary>
        /// Each feature is written only when marked adjustable. Values are not clamped to the
        /// range.
        /// </summary>
        public int SetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, DeviceCommon2InfoStruct2 deviceCommon2Info)
        {
            int retCode = 0;
            // retCodeSingle is not reset between features. A skipped feature re-folds the previous
            // write's code, which changes nothing: if that code was nonzero, retCode already holds
            // it.
            int retCodeSingle = 0;
            try
            {
                // The Adjustable flag comes from the caller's struct and is not re-read from the
                // driver, so setting it to true on a feature the driver reported as fixed still
                // sends the write.
                if (deviceCommon2Info.Saturation.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Saturation, deviceCommon2Info.Saturation.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                if (deviceCommon2Info.Temperature.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Temperature, deviceCommon2Info.Temperature.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                if (deviceCommon2Info.Hue.Adjustable)
                {
                    // The Hue field is written with the Tint feature ID, mirroring the Get method.
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Tint, deviceCommon2Info.Hue.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                if (deviceCommon2Info.Brightness.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Brightness, deviceCommon2Info.Brightness.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                if (deviceCommon2Info.Contrast.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Contrast, deviceCommon2Info.Contrast.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);
            }
            catch (Exception ex)
            {
                // As in Get, only the message survives the rethrow.
                throw new Exception(ex.Message);
            }
            // Unlike the Get method, no code is mapped to success here; the first nonzero write
            // code is returned as it is.
            return retCode;
        }
    }
}
