/*
 * Reads and writes display settings through the DemDI driver interface: image expansion, DVI
 * reduced blanking and DVI alternate mode. DDC, analog-connection, audio and HDMI queries are
 * forwarded to other helpers. For image expansion, a probe first checks whether a controller
 * config can be read for the controller. If it can, the value lives in the config's lExpansion
 * field; otherwise it is read or written as display option 3. Reduced blanking reads the display
 * caps first and picks adjustment type 1 or 4, then shares GetDVIInfo and SetDVIData with
 * alternate mode, which act on adapter adjustment data. Methods return the driver status, with 0
 * treated as success throughout.
 */
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// The class keeps no fields of its own, so every call fetches the current state from the
    /// driver rather than from a cache.
    /// </summary>
    public class DeviceDFPSettings_0601 : DemDeviceBase, IDEMDeviceDFPSettings_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        public DeviceDFPSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation) { }
        /// <summary>
        /// The ref flags are written only when the chosen driver read succeeds, so on a nonzero
        /// return the caller still sees the values it passed in.
        /// </summary>
        public int GetDFPImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref bool imageExpansionSupport, ref bool imageExpansionEnable)
        {
            int retVal = 0;
            try
            {
                // Valid controller indexes are 0, 1 and 2. For example, -1 or 3 is replaced by the
                // index GetControllerIndex gives for the adapter before anything else uses it.
                if (controllerIndex < 0 || controllerIndex > 2)
                {
                    controllerIndex = this.GetControllerIndex(demAdapterIndex);
                }
                // The probe does its own DIGetControllerConfig, so on the controller-config path
                // the config is read twice per call: once to decide and once for the value.
                if (IsControllerConfigGetSupported(demAdapterIndex, controllerIndex))
                {
                    retVal = GetimageExpansionFromControllerConfig(demAdapterIndex, controllerIndex, ref imageExpansionSupport, ref imageExpansionEnable);
                }
                else
                {
                    retVal = GetimageExpansionFromDisplayOption(demAdapterIndex, displayIndex, ref imageExpansionSupport, ref imageExpansionEnable);
                }
            }
            catch (System.Exception Ex)
            {
                // Wrapping in a new System.Exception keeps only the message, so callers lose the
                // original exception type, inner exception and stack trace. The same pattern
                // recurs in the methods below.
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Uses the same controller-index fallback and the same probe as GetDFPImageExpansion, so a
        /// get and a set with the same arguments address the same storage. displayIndex matters
        /// only on the display-option path.
        /// </summary>
        public int SetDFPImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, bool imageExpansionEnable)
        {
            int retVal = 0;
            try
            {
                if (controllerIndex < 0 || controllerIndex > 2)
                {
                    controllerIndex = this.GetControllerIndex(demAdapterIndex);
                }
                if (IsControllerConfigGetSupported(demAdapterIndex, controllerIndex))
                {
                    retVal = SetimageExpansionUsingControllerConfig(demAdapterIndex, controllerIndex, imageExpansionEnable);
                }
                else
                {
                    retVal = SetimageExpansionUsingDisplayOption(demAdapterIndex, displayIndex, controllerIndex, imageExpansionEnable);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }

            return retVal;
        }
        /// <summary>
        /// Queries option 3 on the given display, with ulSize carrying the marshalled struct size.
        /// On success, support is reported true and enabled is true only when ulValue is exactly 1,
        /// so a value of 2 would read as disabled.
        /// </summary>
        private int GetimageExpansionFromDisplayOption(int demAdapterIndex, int displayIndex, ref bool imageExpansionSupport, ref bool imageExpansionEnable)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(displayOption));
                displayOption.ulOption = 3/* DI_DISPLAYOPTION_IMAGE_EXPANSION*/;
                retVal = DemDI.DIGetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayOption);
                if (retVal == 0)
                {
                    imageExpansionSupport = true;
                    imageExpansionEnable = (1 == displayOption.ulValue) ? (true) : (false);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }

            return retVal;
        }
        /// <summary>
        /// On a successful config read, support is always reported true, and enabled is true only
        /// when lExpansion equals 1; any other value, e.g. 0 or 2, reads as disabled.
        /// </summary>
        private int GetimageExpansionFromControllerConfig(int demAdapterIndex, int controllerIndex, ref bool imageExpansionSupport, ref bool imageExpansionEnable)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.CONTROLLERCONFIG controlerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                controlerConfig.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(controlerConfig));
                retVal = DemDI.DIGetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref controlerConfig);
                if (retVal == 0)
                {
                    imageExpansionSupport = true;
                    imageExpansionEnable = (1 == controlerConfig.lExpansion) ? (true) : (false);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }

            return retVal;
        }
        /// <summary>
        /// Read-modify-write: the current config is fetched first so that fields not touched here
        /// go back to the driver with their existing values. If that read fails, its status is
        /// returned and nothing is written.
        /// </summary>
        private int SetimageExpansionUsingControllerConfig(int demAdapterIndex, int controllerIndex, bool imageExpansionEnable)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.CONTROLLERCONFIG controlerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                controlerConfig.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(controlerConfig));
                retVal = DemDI.DIGetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref controlerConfig);
                if (retVal == 0)
                {
                    // Only the expansion field, the change flag and one config flag bit are
                    // altered before the whole struct is sent back.
                    controlerConfig.lExpansion = (imageExpansionEnable == true) ? 1 : 0;
                    controlerConfig.ulChangeFlag = 512;
                    // The OR keeps any flag bits the driver already reported; for example, 0x4
                    // becomes 0x6 and 0x2 stays 0x2.
                    controlerConfig.ulControllerConfigflag = controlerConfig.ulControllerConfigflag | 2;
                    string displayDeviceName = AdapterInformation.GetDeviceName(demAdapterIndex);
                    retVal = DemDI.DISetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, controlerConfig);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Writes option 3 with ulValue 1 or 0 to the display. Only after that write succeeds does
        /// it read the current controller mode. If that read also succeeds, the mode is sent back
        /// with ulFlags set to 1 and the literal 1 as the controller argument. The mode write's
        /// status is discarded, so the returned value reflects only the display-option write.
        /// </summary>
        private int SetimageExpansionUsingDisplayOption(int demAdapterIndex, int displayIndex, int controllerIndex, bool imageExpansionEnable)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(displayOption));
                displayOption.ulOption = 3/* DI_DISPLAYOPTION_IMAGE_EXPANSION*/;
                displayOption.ulValue = (UInt32)(imageExpansionEnable == true ? 1 : 0);
                retVal = DemDI.DISetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayOption);
                if (retVal == 0)
                {
                    Gdi32APIDI.CONTROLLERMODE currentControllerMode = new Gdi32APIDI.CONTROLLERMODE();
                    currentControllerMode.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(currentControllerMode));
                    if (DemDI.DIGetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref currentControllerMode) == 0)
                    {
                        // Plain assignment replaces every flag bit read from the driver, unlike
                        // the OR used on the controller-config path.
                        currentControllerMode.ulFlags = 1;
                        DemDI.DISetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, currentControllerMode);
                    }
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Extended type 2 selects adjustment type 4, and any other value selects type 1; e.g.
        /// ulExtendedType 0 gives 1. If the caps read fails, both ref flags are left as passed in
        /// and that status is returned.
        /// </summary>
        public int GetDFPDVIReduceBlankingInfo(int demAdapterIndex, int displayIndex, ref bool dviReduceBlankingSupported, ref bool dviReduceBlankingEnabled)
        {
            int retVal = 0;
            try
            {
                uint infoType = 0;
                Gdi32APIDI.DISPLAYCAPS displayCap = new Gdi32APIDI.DISPLAYCAPS();
                displayCap.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(displayCap));
                retVal = DemDI.DIGetDisplayCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayCap);
                if (retVal == 0)
                {
                    infoType = (UInt32)((displayCap.ulExtendedType != 2/* DI_DISPLAYOPTION_DVI_ALTERNATE_MODE*/) ? 1 : 4);
                    retVal = this.GetDVIInfo(demAdapterIndex, infoType, ref dviReduceBlankingSupported, ref dviReduceBlankingEnabled);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Both flags are cleared first, so they read false whenever the caps read fails or the
        /// display's extended type is 2. Adjustment type 2 is queried only for other extended
        /// types.
        /// </summary>
        public int GetDFPDVIAlternateModeInfo(int demAdapterIndex, int displayIndex, ref bool dviAlternateModeSupported, ref bool dviAlternateModeEnabled)
        {
            int retVal = 0;
            dviAlternateModeSupported = false;
            dviAlternateModeEnabled = false;
            try
            {
                Gdi32APIDI.DISPLAYCAPS displayCap = new Gdi32APIDI.DISPLAYCAPS();
                displayCap.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(displayCap));
                retVal = DemDI.DIGetDisplayCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayCap);
                if (retVal == 0)
                {
                    if (2/* DI_DISPLAYOPTION_DVI_ALTERNATE_MODE*/ != displayCap.ulExtendedType)
                    {
                        retVal = GetDVIInfo(demAdapterIndex, 2/* DI_DISPLAYOPTION_DVI_ALTERNATE_MODE*/, ref dviAlternateModeSupported, ref dviAlternateModeEnabled);
                    }
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Applies the same extended-type rule as GetDFPDVIReduceBlankingInfo, so the setter writes
        /// the same adjustment (1 or 4) that the getter reads for that display.
        /// </summary>
        public int SetDFPDVIReduceBlankingData(int demAdapterIndex, int displayIndex, bool dviReduceBlankingEnabled)
        {
            int retVal = 0;
            try
            {
                if (retVal == 0)
                {
                    uint infoType = 0;
                    Gdi32APIDI.DISPLAYCAPS displayCap = new Gdi32APIDI.DISPLAYCAPS();
                    displayCap.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(displayCap));
                    retVal = DemDI.DIGetDisplayCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayCap);
                    if (retVal == 0)
                    {
                        infoType = (UInt32)((2/* DI_DISPLAYOPTION_DVI_ALTERNATE_MODE*/ != displayCap.ulExtendedType) ? (1) : (4));
                        retVal = this.SetDVIData(demAdapterIndex, infoType, dviReduceBlankingEnabled);
                    }
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Writes adjustment type 2 without reading display caps, whereas the getter skips its
        /// query when the display's extended type is 2.
        /// </summary>
        public int SetDFPDVIAlternateModeData(int demAdapterIndex, bool dviAlternateModeEnabled)
        {
            int retVal = 0;
            try
            {
                if (retVal == 0)
                {
                    retVal = this.SetDVIData(demAdapterIndex, 2/* DI_DISPLAYOPTION_DVI_ALTERNATE_MODE*/, dviAlternateModeEnabled);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// dviSupported comes from the adapter's adjustment-caps bitmask and dviEnabled from the
        /// current adjustment data. Types 1 and 4 test caps bits 1 and 8. Any other type is used
        /// directly as the mask, e.g. type 2 tests bit value 2. The data query runs even when the
        /// caps query fails, and its status replaces the caps status, so the returned value is that
        /// of the second call.
        /// </summary>
        private int GetDVIInfo(int demAdapterIndex, uint infoType, ref bool dviSupported, ref bool dviEnabled)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.DI_ADAPTERADJUSTCAPS di_adaptercaps = new Gdi32APIDI.DI_ADAPTERADJUSTCAPS();
                di_adaptercaps.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(di_adaptercaps));
                retVal = DemDI.DIGetAdapterAdjustCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref di_adaptercaps);
                if (retVal == 0)
                {
                    if (infoType == 1)
                    {
                        dviSupported = ((di_adaptercaps.ulCaps & 1) > 0) ? (true) : (false);
                    }
                    else if (infoType == 4)
                    {
                        dviSupported = ((di_adaptercaps.ulCaps & 8) > 0) ? (true) : (false);
                    }
                    else
                    {
                        dviSupported = ((di_adaptercaps.ulCaps & infoType) > 0) ? (true) : (false);
                    }
                }

                // ulAdjustType carries the same infoType used for the caps check, so the supported
                // and enabled answers describe the same adjustment.
                Gdi32APIDI.DI_ADAPTERADJUSTINPUT di_adapteradjustinput = new Gdi32APIDI.DI_ADAPTERADJUSTINPUT();
                di_adapteradjustinput.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(di_adapteradjustinput));
                di_adapteradjustinput.ulAdjustType = infoType;
                Gdi32APIDI.OUTPUTLONG outLongData = new Gdi32APIDI.OUTPUTLONG();
                outLongData.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(outLongData));
                retVal = DemDI.DIGetAdapterAdjustData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), di_adapteradjustinput, ref outLongData);
                if (retVal == 0)
                {
                    // Enabled only when lValue is exactly 1; any other value leaves dviEnabled
                    // false.
                    dviEnabled = (1 == outLongData.lValue) ? (true) : (false);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Sends one adjustment: ulAdjustType is the infoType passed in, and lValue is 1 for true
        /// or 0 for false. The driver status from DISetAdapterAdjustData is returned directly.
        /// </summary>
        private int SetDVIData(int demAdapterIndex, uint infoType, bool dviData)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.DI_ADAPTERADJUSTINPUT di_adapteradjustinput = new Gdi32APIDI.DI_ADAPTERADJUSTINPUT();
                di_adapteradjustinput.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(di_adapteradjustinput));
                di_adapteradjustinput.ulAdjustType = infoType;
                di_adapteradjustinput.lValue = dviData == true ? 1 : 0;
                retVal = DemDI.DISetAdapterAdjustData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), di_adapteradjustinput);
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// retStruct is filled only when GetDDCInfo returns 0, and any nonzero ulSupportsDDC counts
        /// as supported. There is no try/catch here, so exceptions from GetDDCInfo reach the caller
        /// as thrown.
        /// </summary>
        public int GetDFPDDCInfo(int demAdapterIndex, int displayIndex, ref DFPDDCStruct retStruct)
        {
            Gdi32APIDI.DISPLAYDDCINFO displayDDCInfo = new Gdi32APIDI.DISPLAYDDCINFO();
            int retVal = GetDDCInfo(demAdapterIndex, displayIndex, ref displayDDCInfo);
            if (retVal == 0)
            {
                // Any nonzero value, not just 1, marks DDC as supported.
                retStruct.Supported = ((displayDDCInfo.ulSupportsDDC == 0) ? false : true);
                retStruct.DisplayName = displayDDCInfo.cDisplayName;
                retStruct.MaxResolutionX = (int)displayDDCInfo.ulMaxHResolution;
                retStruct.MaxResolutionY = (int)displayDDCInfo.ulMaxVResolution;
                retStruct.MaxRefreshRate = (int)displayDDCInfo.ulMaxRefresh;
            }
            return retVal;
        }
        /// <summary>
        /// This and the next two queries forward their arguments unchanged and return the helper's
        /// status without adding any logic.
        /// </summary>
        public int GetDFPMVPUAnalogConnected(int demAdapterIndex, int displayIndex, ref bool isMVPUAnalogConneted)
        {
            return GetMVPUAnalogConnectedInfo(demAdapterIndex, displayIndex, ref isMVPUAnalogConneted);
        }
        public int GetDFPBaseAudioDeviceSupport(int demAdapterIndex, int displayIndex, ref bool baseAudioDeviceSupport)
        {
            return GetBaseAudioDeviceSupportFromDriver(demAdapterIndex, displayIndex, ref baseAudioDeviceSupport);
        }

        public int GetDFPHDMIConnectType(int demAdapterIndex, int displayIndex, ref bool isHDMIConnectType)
        {
            return GetHDMIConnectType(demAdapterIndex, displayIndex, ref isHDMIConnectType);
        }

        /// <summary>
        /// Answers true exactly when DIGetControllerConfig returns 0 for this controller; the
        /// config that was read is discarded. The image-expansion methods use this answer to choose
        /// between the controller-config and display-option paths.
        /// </summary>
        private bool IsControllerConfigGetSupported(int demAdapterIndex, int controllerIndex)
        {
            int retVal = 0;
            try
            {
                Gdi32APIDI.CONTROLLERCONFIG cc = new Gdi32APIDI.CONTROLLERCONFIG();
                cc.ulSize = (UInt32)(System.Runtime.InteropServices.Marshal.SizeOf(cc));
                retVal = DemDI.DIGetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref cc);
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            if (retVal != 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
}
