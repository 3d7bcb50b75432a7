/*
 * Reads and writes a bit-vector display mode for two MVPU feature IDs through DemDI. The getter
 * requires the driver to report the bit-vector info type and then unpacks the range slots into
 * mode fields. The setter writes the new mode and, if the caller asks and the
 * ADL.ADL.ADL_Adapter_ModeSwitch delegate is non-null, calls it for the adapter.
 */
using System;

using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.ADL;

namespace PRIRETIA.ACE.DEM.Graphics
{
    //Derived Class inside PRIRETIA.ACE.DEM.Graphics for class with _0706
    public class DeviceCommon3Settings_0706 : DemDeviceBase, IDEMDeviceCommon3Settings_0706, IDEMI
    {
        public DeviceCommon3Settings_0706(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInfomationTemp)
            : base(demDITemp, demCITemp, adapterInfomationTemp)
        {
        }

        /// <summary>
        /// displayModeData is written only when both the info read and the data read succeed;
        /// otherwise it keeps the caller's values. IDs outside the two MVPU features return
        /// DEM_E_FAIL.
        /// </summary>
        public int GetDisplayAdjustmentBitVectorSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayModeDataStruct displayModeData)
        {
            int retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
            //V899--471002323(EISO) -Get the  adjustment info, including whether it in the support mode 
            if ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUVPUDISPLAYMODEENABLE == featureID
                || (int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUDISPLAYMODEENABLE == featureID)
            {
                try
                {
                    Gdi32APIDI.DI_ADJUSTMENTINFOEX di_adjInfo = new Gdi32APIDI.DI_ADJUSTMENTINFOEX();
                    retVal = DemDI.DIGetDisplayAdjustmentInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex),
                        displayIndex, featureID, ref di_adjInfo);
                    // The bit-vector info type is required here, unlike the range type used by the
                    // other adjustment getters.
                    if ((retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK) && ((int)Constants.DEMDI_ADJUSTINFOTYPE.DI_BITVECTOR) == di_adjInfo.ulInfoType)
                    {
                        //92--472575- For the featureid is DEMDI_ADJUSTMENTINFOEXINFORANGE of DI_BITVECTOR, get the data via DIGetDisplayAdjustmentData.
                        int curValue = 0;
                        retVal = DemDI.DIGetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, featureID, ref curValue);
                        if (retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK)
                        {
                            displayModeData.ModeCurrent = curValue;
                            displayModeData.ModeChangeRequired = ((di_adjInfo.ulFlags & (uint)Constants.DEMDI_ADJUSTMENTINFOEXFLAGS.AdjDITypeModeChange) != 0);
                            // The range slots are reused for the bit vector: lDefault becomes
                            // ModesSupported, lMin becomes ModesSupportedTemp, and lMax becomes
                            // ModeDefault.
                            displayModeData.ModesSupported = di_adjInfo.sRangeInfo.lDefault;
                            displayModeData.ModesSupportedTemp = di_adjInfo.sRangeInfo.lMin;
                            displayModeData.ModeDefault = di_adjInfo.sRangeInfo.lMax;
                        }
                    }
                    else if (di_adjInfo.ulInfoType != (uint)Constants.DEMDI_ADJUSTINFOTYPE.DI_BITVECTOR)
                    {
                        // This branch tests only the info type and not retVal, so a failed info
                        // call whose struct is not marked as a bit vector also returns
                        // DEM_E_DI_INFORANGE instead of its own code.
                        retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_DI_INFORANGE;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            // end V899 --471002323(EISO) -Get the adjustment info, including whether it in the support mode
            return retVal;
        }

        /// <summary>
        /// Writes featureMode for the two MVPU features and returns the write's code, or the mode
        /// switch's code when a switch runs. Other IDs return DEM_E_FAIL.
        /// </summary>
        public int SetDisplayAdjustmentBitVectorSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureMode, bool internalModeChangeRequired)
        {
            int retVal = (int)Constants.DEMReturnedErrorCode.DEM_E_FAIL;
            //V899--471002323(EISO) -Set the  adjustment info
            if (((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUVPUDISPLAYMODEENABLE == featureID)
                || ((int)Constants.DEMDI_ADJUSTMENTINFOEX.DI_MVPUDISPLAYMODEENABLE == featureID))
            {
                try
                {
                    retVal = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, featureID, featureMode);
                    if (retVal == (int)Constants.ADLReturnedErrorCode.ADL_OK)
                    {
                        // The null check skips the switch when the delegate is not assigned, and
                        // the OK from the data write is then returned.
                        if ((internalModeChangeRequired == true) && (ADL.ADL.ADL_Adapter_ModeSwitch != null))
                        {
                            // The adapter index is passed to ADL as-is, and retVal becomes the
                            // switch's return code.
                            retVal = ADL.ADL.ADL_Adapter_ModeSwitch(demAdapterIndex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            // end V899 --471002323(EISO) -Set the  adjustment info
            return retVal;
        }
    }
}
