using System;
using System.Runtime.InteropServices; 
using System.Security.Permissions;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.GraphicsDI;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Define a Device Class for DEM/ADL
    /// </summary>
    [PermissionSetAttribute(SecurityAction.LinkDemand, Name="FullTrust")]
    public class DeviceDFP2Settings_0601 : DemDeviceBase, IDEMDeviceDFP2Settings_0601
    {
        /// <summary>
        /// DeviceDFP2Settings_0601 constructor
        /// This constructor will create DemDriverDI/DemDriverCI objects
        /// </summary>
        /// <param name="demDITemp">ref DemDriverDI object</param> 
        /// <param name="demCITemp">ref DemDriverCI object</param> 
        /// <param name="adapterInformation">reference to adpater information</param> 
        public DeviceDFP2Settings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)           
        {            
        }

        /// <summary>
        /// Get DFP2 DVI Image Expansion Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="controllerIndex">Controller Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="imageExpansionSupport">[out] whether Image Expansion is supported</param>
        /// <param name="imageExpansionEnable">[out] whether Image Expansion is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        public int GetDFP2ImageExpansion(int demAdapterIndex,
                                         int controllerIndex,
                                         int displayIndex,
                                         ref bool imageExpansionSupport, 
                                         ref bool imageExpansionEnable)
        {
            int nRet = 0;
            
            try
            {
                // Controller indices outside 0..2 are replaced with one looked up from the
                // adapter.
                if (controllerIndex < 0 || controllerIndex > 2)
                    controllerIndex = GetControllerIndex(demAdapterIndex);
                
                // The controller index is not passed on; the read uses only the adapter and
                // display.
                nRet = GetimageExpansionFromDisplayOption(demAdapterIndex,
                                                        displayIndex,
                                                        ref imageExpansionSupport,
                                                        ref imageExpansionEnable);
            } //----// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //----// catch

            return nRet;
        } //----// GetDFP2ImageExpansion()

        /// <summary>
        /// Set DFP2 DVI Image Expansion Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="controllerIndex">Controller Index.</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="imageExpansionEnable">[in] whether Image Expansion is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        public int SetDFP2ImageExpansion(int demAdapterIndex,
                                         int controllerIndex,
                                         int displayIndex,
                                         bool imageExpansionEnable)
        {
            int nRet = 0;
            try
            {
                if (controllerIndex < 0 || controllerIndex > 2)
                    controllerIndex = GetControllerIndex(demAdapterIndex);
                
                
                nRet = SetimageExpansionUsingDisplayOption(demAdapterIndex,
                                                           displayIndex,
                                                           controllerIndex,
                                                           imageExpansionEnable);
            } //------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //------// catch

            return nRet;
        } //---// SetDFP2ImageExpansion()

        /// <summary>
        /// GetimageExpansionFromDisplayOption.
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="imageExpansionSupport">[out] whether Image Expansion is supported</param>
        /// <param name="imageExpansionEnable">[out] whether Image Expansion is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        private int GetimageExpansionFromDisplayOption(int demAdapterIndex,
                                                       int displayIndex,
                                                       ref bool imageExpansionSupport,
                                                       ref bool imageExpansionEnable)
        {
            int nRet = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (uint)Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Gdi32APIDI.ADJUSTMENTINFO_INDEX.ImageExpansion;
                nRet = DemDI.DIGetDisplayOption(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                displayIndex,
                                                ref displayOption);
                // A successful option read is the only support test: any zero return marks
                // expansion as supported, and only a value of exactly 1 counts as enabled.
                if (nRet == 0)      // current is not supported, could not rely on the return value of DI API call
                {
                    // On failure both ref flags keep whatever the caller passed in.
                    imageExpansionSupport = true;
                    imageExpansionEnable = (displayOption.ulValue == 1) ? true : false;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

            return nRet;
        }//------// GetimageExpansionFromDisplayOption()

        /// <summary>
        /// SetimageExpansionUsingDisplayOption.
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="controllerIndex">Controller Index.</param>
        /// <param name="imageExpansionEnable">[in] whether Image Expansion is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        private int SetimageExpansionUsingDisplayOption(int demAdapterIndex,
                                                        int displayIndex,
                                                        int controllerIndex,
                                                        bool imageExpansionEnable)
        {
            int nRet = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (uint)Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Gdi32APIDI.ADJUSTMENTINFO_INDEX.ImageExpansion;
                displayOption.ulValue = (uint)(imageExpansionEnable ? 1:0);
                nRet = DemDI.DISetDisplayOption(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                displayIndex,
                                                displayOption);
                // The controller mode is re-applied with the force flag so the new expansion takes
                // effect; this is done only after the option write succeeds.
                if (nRet == 0)
                {
                    //
                    // refresh
                    //
                    Gdi32APIDI.CONTROLLERMODE controllerMode = new Gdi32APIDI.CONTROLLERMODE();
                    controllerMode.ulSize = (uint)Marshal.SizeOf(controllerMode);
                    // If reading the mode fails, the refresh is skipped and the option write's
                    // success code is still returned.
                    if (0 == DemDI.DIGetControllerMode(demAdapterIndex,
                                                      AdapterInformation.GetDeviceName(demAdapterIndex),
                                                      controllerIndex,
                                                      ref controllerMode))
                    {
                        controllerMode.ulFlags = 1;   // DI_CONTROLLERMODE_FORCEMODE
                        // The mode is written to controller 1, not to the controllerIndex that was
                        // read.
                        nRet = DemDI.DISetControllerMode(demAdapterIndex,
                                                         AdapterInformation.GetDeviceName(demAdapterIndex),
                                                         1,
                                                         controllerMode); 
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            
            return nRet;
        }//------// SetimageExpansionUsingDisplayOption()

        /// <summary>
        /// Get ControllerConfig.
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="controllerIndex">Controller Index.</param>
        /// <returns>false(fail)/other(ok)</returns>
        private bool IsControllerConfigGetSupported(int demAdapterIndex, int controllerIndex)
        {
            // Reports only whether the config read succeeds; the config contents are discarded.
            int nRet = 0;

            try
            {
                Gdi32APIDI.CONTROLLERCONFIG controllerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                controllerConfig.ulSize = (uint)Marshal.SizeOf(controllerConfig);
                nRet = DemDI.DIGetControllerConfig(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                controllerIndex,
                                                ref controllerConfig);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

            if (nRet != 0)
                return false;

            return true;
        } //--- IsControllerConfigGetSupported()

        /// <summary>
        /// Get DFP2 DVI Alternate Mode Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dviAlternateModeSupported">ref Flag if it is supported</param>
        /// <param name="dviAlternateModeEnabled">ref Flag if it is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        public int GetDFP2DVIAlternateModeInfo(int demAdapterIndex, 
                                               int displayIndex,
                                               ref bool dviAlternateModeSupported,
                                               ref bool dviAlternateModeEnabled)
        {
            // Alternate mode is the override-mode-set adjustment, read through the shared DVI
            // adjustment path.
            return GetOneDFPDVIInfo(demAdapterIndex, 
                              displayIndex,
                              (int)Gdi32APIDI.DISPLAYOPTION_INDEX.OverrideModeSet,
                              ref dviAlternateModeSupported,
                              ref dviAlternateModeEnabled);
        }

        /// <summary>
        /// Set DFP2 DVI Alternate Mode Data.
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dviAlternateModeEnabled">ref Flag if it is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        public int SetDFP2DVIAlternateModeData(int demAdapterIndex, 
                                               int displayIndex,
                                               bool dviAlternateModeEnabled)
        {
            return SetOneDFPDVIInfo(demAdapterIndex, 
                              displayIndex,
                              (int)Gdi32APIDI.DISPLAYOPTION_INDEX.OverrideModeSet,
                              dviAlternateModeEnabled);

        }

        /// <summary>
        /// Get DFP2 DVI Reduce Blanking Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dviReduceBlankingSupported">ref Flag if it is supported</param>
        /// <param name="dviReduceBlankingEnabled">ref Flag if it is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        public int GetDFP2DVIReduceBlankingInfo(int demAdapterIndex, 
                                                int displayIndex,
                                                ref bool dviReduceBlankingSupported,
                                                ref bool dviReduceBlankingEnabled)
        {
            return GetOneDFPDVIInfo(demAdapterIndex, 
                              displayIndex,
                              (int)Gdi32APIDI.DISPLAYOPTION_INDEX.reducedBlankingMode,
                              ref dviReduceBlankingSupported,
                              ref dviReduceBlankingEnabled);
        }

        /// <summary>
        /// Get DFP2 DVI Reduce Blanking Info.
        /// this verion also return the flag to tell the application if the new setting can be updated without mode setting
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dviReduceBlankingSupported">ref Flag if it is supported</param>
        /// <param name="dviReduceBlankingEnabled">ref Flag if it is enabled</param>
        /// <param name="needModeSwitch">ref Flag if it need mode setting to make the setting take effect</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        public int GetDFP2DVIReduceBlankingInfo(int demAdapterIndex,
                                                int displayIndex,
                                                ref bool dviReduceBlankingSupported,
                                                ref bool dviReduceBlankingEnabled,
                                                ref bool needModeSwitch)
        {
            return GetOneDFPDVIInfoWithModeSettingFlag(demAdapterIndex,
                                                       displayIndex,
                                                       (int)Gdi32APIDI.DISPLAYOPTION_INDEX.reducedBlankingMode,
                                                       ref dviReduceBlankingSupported,
                                                       ref dviReduceBlankingEnabled,
                                                       ref needModeSwitch);
        }

        /// <summary>
        /// Set DFP2 DVI Reduce Blanking Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dviReduceBlankingEnabled">ref Flag if it is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        public int SetDFP2DVIReduceBlankingData(int demAdapterIndex, 
                                                int displayIndex,
                                                bool dviReduceBlankingEnabled)
        {
            return SetOneDFPDVIInfo(demAdapterIndex, 
                              displayIndex,
                              (int)Gdi32APIDI.DISPLAYOPTION_INDEX.reducedBlankingMode,
                              dviReduceBlankingEnabled);
        }

        /// <summary>
        /// Get One DFP DVI Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dvitype">DVI Type</param>
        /// <param name="dviSupported">ref Flag if it is supported</param>
        /// <param name="dviEnabled">ref Flag if it is enabled</param>
        /// <param name="needModeSwitch">ref Flag if it need mode setting to make the setting take effect</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        private int GetOneDFPDVIInfoWithModeSettingFlag(int demAdapterIndex,
                                                        int displayIndex,
                                                        int dvitype,
                                                        ref bool dviSupported,
                                                        ref bool dviEnabled,
                                                        ref bool needModeSwitch)
        {
            int nRet = 0;
            Gdi32APIDI.ADJUSTMENTINFO displayOption = new Gdi32APIDI.ADJUSTMENTINFO();
            int nValue = 0;
            // All outputs are cleared first so a failed read reports not supported, disabled, and
            // no mode switch needed.
            dviSupported = false;
            dviEnabled = false;
            needModeSwitch = false;

            try
            {
                nRet = GetOneDisplayAdjustmentItemFromDI(demAdapterIndex,
                                                         displayIndex,
                                                         dvitype,
                                                         ref displayOption,
                                                         ref nValue,
                                                         ref dviSupported,
                                                         ref needModeSwitch);
                // Any nonzero adjustment value counts as enabled; this runs even if the read
                // failed, in which case nValue is still 0.
                dviEnabled = (nValue == 0) ? false : true;
            } //---------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //------// catch

            return nRet;
        } //--------// GetOneDFPDVIInfoWithModeSettingFlag()

        /// <summary>
        /// Get One DFP DVI Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dvitype">DVI Type</param>
        /// <param name="dviSupported">ref Flag if it is supported</param>
        /// <param name="dviEnabled">ref Flag if it is enabled</param>
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        private int GetOneDFPDVIInfo(int demAdapterIndex,
                                     int displayIndex,
                               int dvitype,
                               ref bool dviSupported,
                               ref bool dviEnabled)
        {
            // Wrapper for callers that don't need the mode-switch flag; the value is read and then
            // discarded.
            bool needModeSwitch = false;

            return GetOneDFPDVIInfoWithModeSettingFlag(demAdapterIndex,
                                                       displayIndex,
                                                       dvitype,
                                                       ref dviSupported,
                                                       ref dviEnabled,
                                                       ref needModeSwitch);
        } //--------// GetOneDFPDVIInfo()
        
        /// <summary>
        /// Set One DFP DVI Info.
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dviType">DVI Type</param>
        /// <param name="dviEnabled">Flag if it is enabled</param>        
        /// <returns>0(OK)/other(fail)</returns>
        [CLSCompliant(false)]
        private int SetOneDFPDVIInfo(int demAdapterIndex,
                                     int displayIndex,
                                     int dviType,
                                     bool dviEnabled)
        {
            int nRet = 0;
            try
            {
                // Booleans are sent to the driver as 1 or 0.
                int nValue = (dviEnabled)? 1: 0;
                
                nRet = DemDI.DISetDisplayAdjustmentData(demAdapterIndex,
                                                        AdapterInformation.GetDeviceName(demAdapterIndex),
                                                        displayIndex,
                                                        dviType,
                                                        nValue);
            } //--------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //----// catch

            return nRet;
        } //------// SetOneDFPDVIInfo()

        /// <summary>
        /// Get DFP2 DDC info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="retStruct">Info struct</param>
        /// <returns>0/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2DDCInfo(int demAdapterIndex,
                                  int displayIndex,
                                  ref DFP2DDCStruct retStruct)
        {
            int nRet = 0;

            Gdi32APIDI.DISPLAYDDCINFO displayDDCInfo = new Gdi32APIDI.DISPLAYDDCINFO();

            nRet = GetDDCInfo(demAdapterIndex, displayIndex, ref displayDDCInfo);
            if (nRet == 0)
            {
                // Same mapping as the CRT DDC read: any nonzero support value means DDC is
                // supported.
                retStruct.Supported = (displayDDCInfo.ulSupportsDDC == 0) ? false : true;
                retStruct.DisplayName = displayDDCInfo.cDisplayName;
                retStruct.MaxResolutionX = (int)displayDDCInfo.ulMaxHResolution;
                retStruct.MaxResolutionY = (int)displayDDCInfo.ulMaxVResolution;
                retStruct.MaxRefreshRate = (int)displayDDCInfo.ulMaxRefresh;
            }

            return nRet;            
        } //--------// GetDFP2DDCInfo()

        /// <summary>
        /// Get DFP2 MVPU analog connect
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="isMVPUAnalogConneted">RET isMVPUAnalogConneted</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2MVPUAnalogConnected(int demAdapterIndex,
                                              int displayIndex,
                                              ref bool isMVPUAnalogConneted)
        {
            return GetMVPUAnalogConnectedInfo(demAdapterIndex, displayIndex, ref isMVPUAnalogConneted);
        } //---------// GetDFP2MVPUAnalogConnected

        /// <summary>
        /// GetDFP2BaseAudioDeviceSupport
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="baseAudioDeviceSupport">RET baseAudioDeviceSupport</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2BaseAudioDeviceSupport(int demAdapterIndex, 
                                                 int displayIndex,
                                                 ref bool baseAudioDeviceSupport)
        {
            return GetBaseAudioDeviceSupportFromDriver(demAdapterIndex, 
                                                       displayIndex,
                                                       ref baseAudioDeviceSupport);
        } //-----// GetDFP2BaseAudioDeviceSupport()

        /// <summary>
        /// Get DFP2 HDMI connection type info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="isHDMIConnectType">RET isHDMIConnectType</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2HDMIConnectType(int demAdapterIndex,
                                          int displayIndex,
                                          ref bool isHDMIConnectType)
        {
            return GetHDMIConnectType(demAdapterIndex, displayIndex, ref isHDMIConnectType);
        } //---------// GetDFP2HDMIConnectType()

        /// <summary>
        /// Check if DFP2 support under scan info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="supportUnderScan">RET supportUnderScan</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int IsDFP2DisplaySupportUnderScan(int demAdapterIndex,
                                          int displayIndex,
                                          ref bool supportUnderScan)
        {
            return IsDevice2DisplaySupportUnderScan(demAdapterIndex, 
                                                    displayIndex,
                                                    ref supportUnderScan);
        } //---------// IsDFP2DisplaySupportUnderScan()

        /// <summary>
        /// Get DFP2 display size and position
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dfp2InfoSizeAndPos">output: device object</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2DisplaySizeAndPosition(int demAdapterIndex,
                                                 int displayIndex,
                                                 ref DFP2InfoSizeAndPosStruct dfp2InfoSizeAndPos)  //I/O
        {
            int nRet = 0;
            bool underScanSupported = false;

            try
            {
                Gdi32APIDI.UNDERSCANINFO underScanInfo = new Gdi32APIDI.UNDERSCANINFO();
                Gdi32APIDI.UNDERSCANDESC underScanDesc =new  Gdi32APIDI.UNDERSCANDESC();

                nRet = GetDevice2DisplaySizeAndPosition(demAdapterIndex, displayIndex, 
                                                        ref underScanInfo,
                                                        ref underScanDesc,
                                                        ref underScanSupported);
                if (nRet == 0)
                {
                    // The support flag from the driver sets Adjustable for the whole struct and
                    // for each of its four items.
                    dfp2InfoSizeAndPos.Adjustable = underScanSupported;
                    // screen data from driver
                    dfp2InfoSizeAndPos.ScreenSizeVertical.Adjustable = underScanSupported;
                    dfp2InfoSizeAndPos.ScreenSizeVertical.MinValue = (int)underScanInfo.ulMinHeight;
                    dfp2InfoSizeAndPos.ScreenSizeVertical.MaxValue = (int)underScanInfo.ulMaxHeight;
                    // The vertical size takes its step from ulHStep and the horizontal size from
                    // ulVStep, a crossed mapping that callers see as is.
                    dfp2InfoSizeAndPos.ScreenSizeVertical.Step = (int)underScanInfo.ulHStep;
                    dfp2InfoSizeAndPos.ScreenSizeVertical.DefaultValue = (int)underScanInfo.ulDefaultHeight;
                    dfp2InfoSizeAndPos.ScreenSizeVertical.CurrentValue = (int)underScanDesc.ulHeight;

                    
                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.Adjustable = underScanSupported;
                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.MinValue = (int)underScanInfo.ulMinWidth;
                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.MaxValue = (int)underScanInfo.ulMaxWidth;
                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.Step = (int)underScanInfo.ulVStep;
                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.DefaultValue = (int)underScanInfo.ulDefaultWidth;
                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.CurrentValue = (int)underScanDesc.ulWidth;

                    
                    dfp2InfoSizeAndPos.ScreenPosVertical.Adjustable = underScanSupported;
                    // Position items get only default and current values; their min, max and step
                    // are left unchanged.
                    dfp2InfoSizeAndPos.ScreenPosVertical.DefaultValue = (int)underScanInfo.ulDefaultPositionY;
                    dfp2InfoSizeAndPos.ScreenPosVertical.CurrentValue = (int)underScanDesc.ulPositionY;

                    
                    dfp2InfoSizeAndPos.ScreenPosHorizontal.Adjustable = underScanSupported;
                    dfp2InfoSizeAndPos.ScreenPosHorizontal.DefaultValue = (int)underScanInfo.ulDefaultPositionX;
                    dfp2InfoSizeAndPos.ScreenPosHorizontal.CurrentValue = (int)underScanDesc.ulPositionX;
                }                 
            } //-------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //---------// catch            

            return nRet;
        } //--------// GetDFP2DisplaySizeAndPosition()

        /// <summary>
        /// Set DFP2 display size and position
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="dfp2InfoSizeAndPos">input: device object</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int SetDFP2DisplaySizeAndPosition(int demAdapterIndex,
                                                 int displayIndex,
                                                 DFP2InfoSizeAndPosStruct dfp2InfoSizeAndPos)
        {  
            // Only the current values are sent, in width, height, x, y order.
            return SetDevice2DisplaySizeAndPosition(demAdapterIndex, displayIndex, 
                                                    dfp2InfoSizeAndPos.ScreenSizeHorizontal.CurrentValue,
                                                    dfp2InfoSizeAndPos.ScreenSizeVertical.CurrentValue,
                                                    dfp2InfoSizeAndPos.ScreenPosHorizontal.CurrentValue ,
                                                    dfp2InfoSizeAndPos.ScreenPosVertical.CurrentValue);
        } //------// SetDFP2DisplaySizeAndPosition()

        /// <summary>
        /// True only when the connector type equals DisplayPort; the flag is set even when the
        /// descriptor read failed, so check the return code.
        /// </summary>
        [CLSCompliant(false)]
        public int GetDFP2DisplayPortSupport (int demAdapterIndex,
                                      int displayIndex,
                                      ref bool displayPortSupport)          //output: display port support information
        {            
            Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR stOutputDescriptor = new Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR();
            
            int nRet = GetDisplayOutputDescriptor(demAdapterIndex, displayIndex, ref stOutputDescriptor);

            displayPortSupport = (stOutputDescriptor.ulConnectorType == (uint) ConnectorTypes.DisplayPort);
            return nRet;
        } //---------// GetDFP2DisplayPortSupport()
    } //----// class DeviceDFP2Settings_0601  
}
