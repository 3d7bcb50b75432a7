/*
 * Reads and writes two groups of per-display settings through the driver interface exposed as
 * DemDI: the saturation, temperature and hue adjustments, and the set of forced HDTV output modes.
 * Each feature read takes two driver calls, range information first and then the current value,
 * and feeds a private helper that copies both into the caller's struct. Across each multi-feature
 * call, a shared accumulator keeps the first nonzero return code. HDTV modes are reported as nine
 * fixed entries, each pairing a mode name with a refresh string, and are written back by matching
 * those same strings to override bits. The write is a read-modify-write of one mask, so bits the
 * caller does not name keep their current state.
 */
using System;
using System.Runtime.InteropServices;

using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    //Derived Class inside PRIRETIA.ACE.DEM.Graphics for class with _0601
    public class DeviceCommon2Settings_0601 : DemBase, IDEMDeviceCommon2Settings_0601, IDEMI
    {
        /// <summary>
        /// Passes the driver interfaces and adapter information straight to the base class, which
        /// exposes them as DemDI and AdapterInformation; this class keeps no state of its own.
        /// </summary>
        public DeviceCommon2Settings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// Reads saturation, temperature and hue for one display. A feature whose range read fails
        /// keeps the zeroed defaults from the fresh struct. The result is the first nonzero code among
        /// the three reads, in that order.
        /// </summary>
        public int GetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, ref DeviceCommon2InfoStruct deviceCommon2Info)
        {
            // retCode gathers the result of all three features, while retCodeSingle holds only the
            // most recent feature's code.
            int retCode = 0;
            int retCodeSingle = 0;
            // The out struct is replaced before any read, so a feature that is not filled reads
            // back as all zeros and never as the caller's old values.
            deviceCommon2Info = new DeviceCommon2InfoStruct();
            // These three locals are scratch space shared by all three features. GetOneItemFromDI
            // clears them at the start of each call, so saturation values cannot carry over into
            // temperature or hue.
            Gdi32APIDI.ADJUSTMENTINFO displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            int displayData = 0;
            bool adjustable = false;
            try
            {
                //Saturation
                retCodeSingle = GetOneItemFromDI(demAdapterIndex, displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Saturation, ref displayInfo, ref displayData, ref adjustable);
                // The fields are filled on success or a missing current value, so a feature whose
                // range read failed reports Adjustable false and all values as zero.
                if (retCodeSingle == 0 || retCodeSingle == (int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA)
                {
                    GenerateOneSingleItem(ref deviceCommon2Info.Saturation, displayInfo, displayData, adjustable);
                }
                // Folds this feature's code into retCode. A saturation failure is not overwritten
                // by later successes, and the temperature and hue reads still run after it.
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
                    // The Hue field is filled from the feature ID named Tint, and the Set method
                    // writes Hue back under that same ID.
                    GenerateOneSingleItem(ref deviceCommon2Info.Hue, displayInfo, displayData, adjustable);
                }
                GetErrorCode(ref retCode, retCodeSingle);
            }
            catch (Exception ex)
            {
                // Any exception is thrown again as a plain Exception that carries only the
                // message, so the caller loses the original exception type and stack trace.
                throw new Exception(ex.Message);
            }
            // A missing current value is not treated as an error for the caller. It only counts if
            // it is the first error recorded.
            if (((int)Constants.DEMReturnedErrorCode.DEM_E_DI_CURRENTDATA_NA) == retCode)
            {
                retCode = 0;
            }
            return retCode;
        }

        /// <summary>
        /// Reads one feature with two driver calls. The range and adjustable flag come from the
        /// adjustment info call, and the current value comes from a second call made only if the
        /// first one succeeds. The return is the first call's code if it fails, otherwise the
        /// second call's code.
        /// </summary>
        private int GetOneItemFromDI(int demAdapterIndex,
            int displayIndex,
            int displayParameterItem,
            ref Gdi32APIDI.ADJUSTMENTINFO displayInfo,
            ref int displayData,
            ref bool adjustable)
        {
            // The out values are cleared on entry, so a failed info read leaves a zero range, zero
            // data and adjustable false.
            int retCode = 0;
            displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            displayData = 0;
            adjustable = false;

            Gdi32APIDI.DI_ADJUSTMENTINFOEX di_adjustmentinfoex = new Gdi32APIDI.DI_ADJUSTMENTINFOEX();
            // The device name is looked up from the adapter index on each driver call rather than
            // being cached.
            retCode = DemDI.DIGetDisplayAdjustmentInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref di_adjustmentinfoex);
            if (retCode == 0)
            {
                displayInfo = di_adjustmentinfoex.sRangeInfo;
                // Any nonzero info type counts as adjustable, whatever the specific type value is.
                adjustable = di_adjustmentinfoex.ulInfoType != 0 ? true : false;
                // If this data read fails, displayInfo and adjustable are already set. The caller
                // still copies them when the code is DEM_E_DI_CURRENTDATA_NA.
                retCode = DemDI.DIGetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref displayData);
            }
            return retCode;
        }

        /// <summary>
        /// Copies range fields and the current value into one feature entry field by field. The
        /// default comes from lDefault, the bounds from lMin and lMax, and the step from lStep.
        /// </summary>
        private void GenerateOneSingleItem(ref DeviceCommon2SingleItemGenStruct destAll, Gdi32APIDI.ADJUSTMENTINFO sourceInfo, int currentValue, bool adjustable)
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.MinValue = sourceInfo.lMin;
            destAll.MaxValue = sourceInfo.lMax;
            destAll.CurrentValue = currentValue;
            destAll.Step = sourceInfo.lStep;
            destAll.Adjustable = adjustable;
        }

        /// <summary>
        /// Keeps the first nonzero code it is given. For example, codes 0, then -5, then -3 leave
        /// retCode at -5, and all-zero input leaves it at 0.
        /// </summary>
        private void GetErrorCode(ref int retCode, int retCodeSingleCall)
        {
            retCode = retCode != 0 ? retCode : retCodeSingleCall;
        }

        /// <summary>
        /// Writes only the CurrentValue of each feature whose Adjustable flag is true, in the order
        /// saturation, temperature, hue. Range fields in the struct are ignored. The return is the
        /// first nonzero code from the writes that ran.
        /// </summary>
        public int SetDeviceCommon2DisplayDataAndInfo(int demAdapterIndex, int displayIndex, DeviceCommon2InfoStruct deviceCommon2Info)
        {
            int retCode = 0;
            int retCodeSingle = 0;
            try
            {
                // A feature that is not adjustable makes no driver call, so passing back a struct
                // from GetDeviceCommon2DisplayDataAndInfo skips any feature that reported a failed
                // range read.
                if (deviceCommon2Info.Saturation.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Saturation, deviceCommon2Info.Saturation.CurrentValue);
                }
                // retCodeSingle is not cleared between features, so a skipped feature passes the
                // previous feature's code on again. Because retCode already holds the first
                // nonzero code, the result is unchanged.
                GetErrorCode(ref retCode, retCodeSingle);

                if (deviceCommon2Info.Temperature.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Temperature, deviceCommon2Info.Temperature.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);

                if (deviceCommon2Info.Hue.Adjustable)
                {
                    retCodeSingle = DemDI.DISetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, (int)Constants.DEMDeviceCommon2FeatureID.Tint, deviceCommon2Info.Hue.CurrentValue);
                }
                GetErrorCode(ref retCode, retCodeSingle);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retCode;
        }

        /// <summary>
        /// Mode names used both as labels on entries from GetDeviceHDTVForceModeInfo and as the
        /// match keys in SetDeviceHDTVForceModeInfo. Changing a value changes both the label and
        /// what the setter accepts.
        /// </summary>
        private static readonly string force720p = "force720p";
        private static readonly string force1080p = "force1080p";
        private static readonly string force1080i = "force1080i";

        /// <summary>
        /// Refresh labels compared by value in the setter. All five differ, so at most one refresh
        /// branch matches an entry.
        /// </summary>
        private static readonly string refresh24 = "24";
        private static readonly string refresh25 = "25";
        private static readonly string refresh30 = "30";
        private static readonly string refresh50 = "50";
        private static readonly string refresh60 = "60";

        /// <summary>
        /// Reports up to nine forced HDTV modes. If the config read fails or the device lacks
        /// ForceModeSupported, the array still has nine entries, all with null names and false
        /// flags. A failed read returns its code, and a device without force-mode support returns
        /// 0.
        /// </summary>
        public int GetDeviceHDTVForceModeInfo(int demAdapterIndex, int displayIndex, out DeviceCommon2HDTVModeInfoStruct[] forceMode)
        {
            int retCode = 0;
            // The nine slots match the nine GetOneForceModeInfo calls below. The slot order is
            // part of what callers see.
            forceMode = new DeviceCommon2HDTVModeInfoStruct[9];
            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG displayGetDeviceConfig = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                // ulSize is set to the marshalled struct size before the call, since the struct is
                // passed to the driver as-is.
                displayGetDeviceConfig.ulSize = (uint)Marshal.SizeOf(displayGetDeviceConfig);
                retCode = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayGetDeviceConfig);
                if (retCode == 0)
                {
                    // Both the mask and the test use the same constant, so every bit of
                    // ForceModeSupported must be set in ulDeviceConfigCapEx.
                    if ((displayGetDeviceConfig.ulDeviceConfigCapEx & (uint)Constants.OverrideDeviceConfigCapEx.ForceModeSupported) == (uint)Constants.OverrideDeviceConfigCapEx.ForceModeSupported)
                    {
                        // Each entry takes its Supported flag from the capability mask and its
                        // Enabled flag from the override mask, using the same bit. For example, if
                        // FD720p is set in ulDeviceConfigCap but clear in ulOverrideDeviceData,
                        // entry 0 becomes force720p, "60", Supported true, Enabled false.
                        GetOneForceModeInfo(ref forceMode[0], force720p, refresh60,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD720p,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD720p);
                        GetOneForceModeInfo(ref forceMode[1], force1080i, refresh30,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080i,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080i);
                        GetOneForceModeInfo(ref forceMode[2], force1080p, refresh60,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080p,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080p);
                        // The FD720p50 bit is labelled with the "50" refresh string, and the
                        // setter maps force720p with "50" back to the same bit.
                        GetOneForceModeInfo(ref forceMode[3], force720p, refresh50,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD720p50,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD720p50);
                        // FD1080i50 is labelled "25" here, and the setter maps force1080i with
                        // "25" to FD1080i50, so a read-then-write round trip hits the same bit.
                        GetOneForceModeInfo(ref forceMode[4], force1080i, refresh25,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080i50,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080i50);
                        GetOneForceModeInfo(ref forceMode[5], force1080p, refresh24,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080p24,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080p24);
                        GetOneForceModeInfo(ref forceMode[6], force1080p, refresh25,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080p25,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080p25);
                        GetOneForceModeInfo(ref forceMode[7], force1080p, refresh30,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080p30,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080p30);
                        GetOneForceModeInfo(ref forceMode[8], force1080p, refresh50,
                            displayGetDeviceConfig.ulDeviceConfigCap & (uint)Constants.OverrideDeviceConfigCap.FD1080p50,
                            displayGetDeviceConfig.ulOverrideDeviceData & (uint)Constants.OverrideDeviceConfigCap.FD1080p50);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retCode;
        }

        /// <summary>
        /// Applies Enabled flags from the array to the current override mask and writes the whole
        /// mask back. Entries with Supported false, or with a name and refresh pair that matches no
        /// bit, leave the mask unchanged. A failed config read returns its code without writing
        /// anything.
        /// </summary>
        public int SetDeviceHDTVForceModeInfo(int demAdapterIndex, int displayIndex, DeviceCommon2HDTVModeInfoStruct[] forceMode)
        {
            int retCode = 0;
            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG displayGetDeviceConfig = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                displayGetDeviceConfig.ulSize = (uint)Marshal.SizeOf(displayGetDeviceConfig);
                // The current override mask is read first, so bits for modes the array omits are
                // written back unchanged.
                retCode = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayGetDeviceConfig);
                if (retCode == 0)
                {
                    // The array may be any length, and the entries are applied in order. If two
                    // entries name the same bit, the later one decides it.
                    for (int i = 0; i < forceMode.Length; ++i)
                    {
                        // OverrideDeviceConfigCap is assigned from OverrideDeviceConfigData in adladapter.cpp
                        if (forceMode[i].Supported)
                        {
                            // String == compares by value in C#, so the entries match whether or
                            // not they come from these exact fields.
                            if (force720p == forceMode[i].ForceModeName)
                            {
                                if (refresh60 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD720p);
                                }
                                else if (refresh50 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD720p50);
                                }
                            }
                            else if (force1080i == forceMode[i].ForceModeName)
                            {
                                if (refresh30 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080i);
                                }
                                else if (refresh25 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080i50);
                                }
                            }
                            else if (force1080p == forceMode[i].ForceModeName)
                            {
                                if (refresh60 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080p);
                                }
                                // These are separate if statements rather than else-if, but the
                                // refresh strings all differ, so only one can match a given entry.
                                if (refresh24 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080p24);
                                }
                                if (refresh25 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080p25);
                                }
                                if (refresh30 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080p30);
                                }
                                if (refresh50 == forceMode[i].RefreshRateName)
                                {
                                    SetOneOverrideDeviceData(ref displayGetDeviceConfig.ulOverrideDeviceData, forceMode[i].Enabled, (uint)Constants.OverrideDeviceConfigCap.FD1080p50);
                                }
                            }
                        }
                    }
                    // The set call runs only when the config read succeeded. If the read fails,
                    // nothing is written and the read's error code is returned.
                    Gdi32APIDI.DISPLAYSETDEVICECONFIG displaySetDeviceConfig = new Gdi32APIDI.DISPLAYSETDEVICECONFIG();
                    displaySetDeviceConfig.ulSize = (uint)Marshal.SizeOf(displaySetDeviceConfig);
                    // The full 32-bit override mask is sent, so this one call sets or clears every
                    // force-mode bit.
                    displaySetDeviceConfig.ulDeviceData = displayGetDeviceConfig.ulOverrideDeviceData;
                    // The Mode option value is written into ulDeviceConfigOption before the set
                    // call.
                    displaySetDeviceConfig.ulDeviceConfigOption = (uint)Constants.OverrideDeviceConfigOption.Mode;
                    retCode = DemDI.DISetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displaySetDeviceConfig);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return retCode;
        }

        /// <summary>
        /// Fills one array entry. Any nonzero masked value counts as true, so supportBit and
        /// enabledBit may be passed still masked rather than shifted down to 1.
        /// </summary>
        private void GetOneForceModeInfo(ref DeviceCommon2HDTVModeInfoStruct modeInfo, string modeName, string refreshName, uint supportBit, uint enabledBit)
        {
            modeInfo.ForceModeName = modeName;
            modeInfo.RefreshRateName = refreshName;
            modeInfo.Supported = supportBit > 0 ? true : false;
            modeInfo.Enabled = enabledBit > 0 ? true : false;
        }

        /// <summary>
        /// Sets or clears the given bits and leaves all other bits alone. For example, mask 0b0101
        /// with enabledBit 0b0100 and enabled false gives 0b0001; with enabled true it gives 0b0101
        /// again.
        /// </summary>
        private void SetOneOverrideDeviceData(ref uint overrideData, bool enabled, uint enabledBit)
        {
            if (enabled)
            {
                overrideData = overrideData | enabledBit;
            }
            else
            {
                overrideData = overrideData & ~enabledBit;
            }
        }
    }
}
