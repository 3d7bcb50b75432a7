/*
 * Reads and writes two kinds of display features through DemDI, each limited to a fixed list of
 * feature IDs: numeric adjustments such as underscan, dither depth, vibrance and flesh tone, and
 * on/off display options. Any other ID makes no driver call and returns DEM_E_FAIL. Getters turn
 * driver return codes into support and mode-change flags in the caller's struct. Setters write one
 * value and, if the caller asks, then read the controller mode and write it back with its flags
 * field set to 1.
 */
using System;
using System.Runtime.InteropServices;

using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    //Derived Class inside PRIRETIA.ACE.DEM.Graphics for class with _0601
    public class DeviceCommon3Settings_0601 : DemDeviceBase, IDEMDeviceCommon3Settings_0601, IDEMI
    {
        public DeviceCommon3Settings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// Fills displayAdjustData for a range-type adjustment. On the range path, the return is
        /// the current-value read's code. For a non-support info type, the return is the info
        /// call's code with Support false. For any other info type, or when the info call fails,
        /// the return is the info call's code and only Support is written.
        /// </summary>
        public int GetDisplayAdjustFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayAdjustDataStruct displayAdjustData)
        {
            // DEM_E_FAIL is what a feature ID outside the list returns.
            int retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
            // Support is cleared before the ID check, so even a rejected ID reports unsupported.
            // The other struct fields are written only on the range path.
            displayAdjustData.Support = false;
            if (((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_UNDERSCANLR == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_UNDERSCANUD == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_DITHERDEPTH == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_COLORVIBRANCE == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_COLORFLESHTONE == featureID))
            {
                try
                {
                    Gdi32APIDI.DI_ADJUSTMENTINFOEX di_adjInfo = new Gdi32APIDI.DI_ADJUSTMENTINFOEX();
                    retVal = DemDI.DIGetDisplayAdjustmentInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex),
                        displayIndex, featureID, ref di_adjInfo);
                    // Both the call's success and the range info type are needed before any range
                    // field is trusted.
                    if ((retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK) && ((int)Constants.DEMDI_ADJUSTINFOTYPE.DI_RANGEVALUE) == di_adjInfo.ulInfoType)
                    {
                        // Only the AdjDITypeModeChange bit of ulFlags is tested.
                        displayAdjustData.ModeChangeRequired = (di_adjInfo.ulFlags & ((uint)Constants.DEMDI_ADJUSTMENTINFOEXFLAGS.AdjDITypeModeChange)) != 0;
                        displayAdjustData.MinValue = di_adjInfo.sRangeInfo.lMin;
                        displayAdjustData.MaxValue = di_adjInfo.sRangeInfo.lMax;
                        displayAdjustData.Step = di_adjInfo.sRangeInfo.lStep;
                        displayAdjustData.DefaultValue = di_adjInfo.sRangeInfo.lDefault;

                        // Do not support if min max values shows the feature is not supported
                        displayAdjustData.FeatureTemporyNotFunction = displayAdjustData.MaxValue <= displayAdjustData.MinValue;

                        int curValue = 0;
                        retVal = DemDI.DIGetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, featureID, ref curValue);
                        // Support depends only on the current-value read, so a feature with a
                        // valid range but an unreadable value reports unsupported.
                        displayAdjustData.Support = ((retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK));
                        // curValue is copied even when the read failed, so CurrentValue may then
                        // be 0 or whatever the call left in it.
                        displayAdjustData.CurrentValue = curValue;
                    }
                    else if ((retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK) && (di_adjInfo.ulInfoType == (int)Constants.DEMDI_ADJUSTINFOTYPE.DI_NONSUPPORTVALUE))
                    {
                        displayAdjustData.Support = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return retVal;
        }

        // inernalModeChangeRequired  was displayAdjustData.ModeChangeRequired save to XML file while Setting Profile Setting Data, it produced flickers on video display. the replacement implementation is the internalModeChangeRequired                        
        public int SetDisplayAdjustFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureValue, bool internalModeChangeRequired)
        {
            // DEM_E_FAIL is returned unchanged for IDs outside the same five features the getter
            // accepts.
            int retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
            if (((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_UNDERSCANLR == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_DITHERDEPTH == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_COLORVIBRANCE == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_UNDERSCANUD == featureID) ||
                ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_COLORFLESHTONE == featureID))
            {
                try
                {
                    // featureValue goes to the driver without any check against the range the
                    // getter reports.
                    retVal = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, featureID, featureValue);
                    if (retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK)
                    {
                        // Modify the API to check for this since this will break the performance on the PRIRETIA.ACE.ADL.Display
                        // (which has already been optimized to skip this) and by 150ms at least on Salsa/BeMa/Decade.
                        if (internalModeChangeRequired == true)
                        {
                            // The controller mode is read back before it is written, so every
                            // field except ulFlags keeps the driver's current values.
                            Gdi32APIDI.CONTROLLERMODE controller_Mode_New = new Gdi32APIDI.CONTROLLERMODE();
                            controller_Mode_New.ulSize = (uint)Marshal.SizeOf(controller_Mode_New);
                            if (DemDI.DIGetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref controller_Mode_New) == (int)Constants.ADLReturnedErrorCode.ADL_OK)
                            {
                                //New data are from GUI, force to reset controller mode
                                controller_Mode_New.ulFlags = 1; //no UEFI
                                // retVal becomes this call's code. If DIGetControllerMode fails,
                                // no mode write happens and the OK from the data write is
                                // returned.
                                retVal = DemDI.DISetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, controller_Mode_New);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads one on/off display option and always fills the struct's five flags.
        /// DEM_E_DI_API_FAILURE and DEM_E_DI_MODE_CHANGE_REQUIRED are reported through flags and
        /// turned into an OK return. Other error codes pass through unchanged.
        /// </summary>
        public int GetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayOptionDataStruct displayAdjustData)
        {
            int retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
            if (((int)Constants.DEMDI_DISPLAYOPTION.DI_ADJUSTMENTEXALLOWED == featureID) ||
                ((int)Constants.DEMDI_DISPLAYOPTION.DI_ADJUSTMENTEXPROMOTION == featureID) ||
                ((int)Constants.DEMDI_DISPLAYOPTION.DI_ELDNSUPPORT == featureID))
            {
                try
                {
                    Gdi32APIDI.DI_DISPLAYOPTION di_displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                    // ulSize and ulOption must be set before the call, since the driver reads
                    // which option to fetch from the struct.
                    di_displayOption.ulSize = (uint)Marshal.SizeOf(di_displayOption);
                    di_displayOption.ulOption = (uint)featureID;
                    retVal = DemDI.DIGetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref di_displayOption);
                    // For example, DEM_E_DI_MODE_CHANGE_REQUIRED gives ModeChangeRequired true,
                    // FeatureSupported true and FeatureTemporyNotFunction false.
                    // DEM_E_DI_API_FAILURE gives FeatureTemporyNotFunction true and
                    // FeatureSupported false.
                    displayAdjustData.FeatureTemporyNotFunction = (retVal == ((int)Constants.DEMReturnedErrorCode.DEM_E_DI_API_FAILURE));
                    displayAdjustData.ModeChangeRequired = (retVal == ((int)Constants.DEMReturnedErrorCode.DEM_E_DI_MODE_CHANGE_REQUIRED));
                    displayAdjustData.FeatureSupported = ((retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK) || (retVal == ((int)Constants.DEMReturnedErrorCode.DEM_E_DI_MODE_CHANGE_REQUIRED)));
                    // The enabled flags are read from the struct whatever the return code, so
                    // after a failed call they reflect whatever the struct holds.
                    displayAdjustData.FeatureEnabledDefault = (di_displayOption.ulDefault != 0);
                    displayAdjustData.FeatureEnabled = (di_displayOption.ulValue != 0);
                    if ((retVal == ((int)Constants.DEMReturnedErrorCode.DEM_E_DI_MODE_CHANGE_REQUIRED)) ||
                        (retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK) ||
                        (retVal == ((int)Constants.DEMReturnedErrorCode.DEM_E_DI_API_FAILURE)))
                    {
                        // Callers must read FeatureSupported and FeatureTemporyNotFunction instead
                        // of the return code to tell these three cases apart.
                        retVal = (int)Constants.ADLReturnedErrorCode.ADL_OK;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return retVal;
        }

        // inernalModeChangeRequired  was displayAdjustData.ModeChangeRequired save to XML file while Setting Profile Setting Data, it produced flickers on video display. the replacement implementation is the internalModeChangeRequired                        
        public int SetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, bool featureEnabled, bool internalModeChangeRequired)
        {
            int retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
            if (((int)Constants.DEMDI_DISPLAYOPTION.DI_ADJUSTMENTEXPROMOTION == featureID) ||
                ((int)Constants.DEMDI_DISPLAYOPTION.DI_ADJUSTMENTEXALLOWED == featureID) ||
                ((int)Constants.DEMDI_DISPLAYOPTION.DI_ELDNSUPPORT == featureID))
            {
                try
                {
                    Gdi32APIDI.DI_DISPLAYOPTION di_displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                    di_displayOption.ulSize = (uint)Marshal.SizeOf(di_displayOption);
                    di_displayOption.ulOption = (uint)featureID;
                    // The bool is sent as 1 or 0 in ulValue.
                    di_displayOption.ulValue = (uint)(featureEnabled ? 1 : 0);
                    // Unlike the getter, DEM_E_DI_MODE_CHANGE_REQUIRED is not mapped to OK here,
                    // so it reaches the caller as an error and the controller mode step is
                    // skipped.
                    retVal = DemDI.DISetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, di_displayOption);
                    if (retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK)
                    {
                        // Modify the API to check for this since this will break the performance on the PRIRETIA.ACE.ADL.Display
                        // (which has already been optimized to skip this) and by 150ms at least on Salsa/BeMa/Decade.
                        if (internalModeChangeRequired == true)
                        {
                            Gdi32APIDI.CONTROLLERMODE controller_Mode_New = new Gdi32APIDI.CONTROLLERMODE();
                            controller_Mode_New.ulSize = (uint)Marshal.SizeOf(controller_Mode_New);
                            if (DemDI.DIGetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref controller_Mode_New) == (int)Constants.ADLReturnedErrorCode.ADL_OK)
                            {
                                //New data are from GUI, force to reset controller mode
                                controller_Mode_New.ulFlags = 1; //no UEFI
                                // As in SetDisplayAdjustFeatureSettings, retVal becomes the mode
                                // write's code, and a failed DIGetControllerMode leaves the OK
                                // from the option write.
                                retVal = DemDI.DISetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, controller_Mode_New);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return retVal;
        }
    }
}
