/*
 * Reads and writes component-video settings for one display on one adapter: colour controls,
 * centre timing, controller timing, dongle and override device configuration, and underscan size
 * and position. Each method gets the adapter's device name from AdapterInformation.GetDeviceName,
 * fills an interop struct stamped with its marshalled size, calls a DemDI query or setter, and
 * returns that call's status code. Caller-visible outputs are filled only when the status equals
 * Gdi32APIDI.DI_SUCCESS. Colour setters read both DISPLAYINFO and DISPLAYCONFIG, change only the
 * requested fields, and write the whole config back, so fields they don't touch keep their current
 * values.
 */
using System;
using System.Runtime.InteropServices;
using PRIRETIA.ACE.Logger;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics.ADLAPI;
using PRIRETIA.ACE.DEM.Graphics.Gdi32API_I0601;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Holds no state of its own; every call goes to the driver again, so results always show the
    /// display's live configuration rather than a cached copy.
    /// </summary>
    public class DeviceComponentVideoSettings_0601 : DemDeviceBase, IDEMDeviceComponentVideoSettings_0601
    {
        #region Constructor
        /// <summary>
        /// Passes the driver interfaces and adapter information straight to DemDeviceBase; the
        /// methods below rely on them through DemDI and AdapterInformation.
        /// </summary>
        public DeviceComponentVideoSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : 
            base(demDITemp, demCITemp, adapterInformation)
        {
        }
        #endregion

        #region IDEMDevice_0601 Members

        /// <summary>
        /// Returns a collection of component video colour data values which describe the information that determines what colours are 
        /// displayed for a given display.
        /// </summary>
        public int GetComponentVideoColourDataAndInfo(
            int demAdapterIndex,
            int displayIndex,
            out ComponentVideoDisplayColourDataStruct[] colourData)
        {
            // Starts at success so that the returned status is whatever the last driver call
            // reported.
            int demStatus = Gdi32APIDI.DI_SUCCESS;
            // The three-slot array is allocated before any driver call, so on a failed status the
            // caller still gets an array of three default entries, not a null reference.
            colourData = new ComponentVideoDisplayColourDataStruct[3];

            try
            {
                Gdi32APIDI.DISPLAYINFO displayInfo = new Gdi32APIDI.DISPLAYINFO();
                // Stamps the struct with its marshalled size before the call; every struct handed
                // to DemDI in this class is prepared this way.
                displayInfo.ulSize = (uint)Marshal.SizeOf(displayInfo);

                // DISPLAYINFO supplies the ranges (default, min, max, step) for each colour
                // control; DISPLAYCONFIG, read next, supplies the current values.
                demStatus = DemDI.DIGetDisplayInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayInfo);

                Gdi32APIDI.DISPLAYCONFIG displayConfig = new Gdi32APIDI.DISPLAYCONFIG();
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig);

                // The config is read only if the info call succeeded, so the returned status is
                // the first failure of the two calls.
                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                    demStatus = DemDI.DIGetDisplayConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayConfig);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                {
                    // Slot order is fixed: index 1 is brightness, 2 is contrast, and 3 is colour
                    // control or saturation. The setters below use the same ColourItemIndex
                    // numbers, so the two must change together.
                    colourData[0] = new ComponentVideoDisplayColourDataStruct();
                    colourData[0].ColourItemIndex = 1;
                    colourData[0].DefaultValue = displayInfo.Brightness.lDefault;
                    colourData[0].MinValue = displayInfo.Brightness.lMin;
                    colourData[0].MaxValue = displayInfo.Brightness.lMax;
                    colourData[0].CurrentValue = displayConfig.lBrightness;
                    colourData[0].Step = displayInfo.Brightness.lStep;

                    colourData[1] = new ComponentVideoDisplayColourDataStruct();
                    colourData[1].ColourItemIndex = 2;
                    colourData[1].DefaultValue = displayInfo.Contrast.lDefault;
                    colourData[1].MinValue = displayInfo.Contrast.lMin;
                    colourData[1].MaxValue = displayInfo.Contrast.lMax;
                    colourData[1].CurrentValue = displayConfig.lContrast;
                    colourData[1].Step = displayInfo.Contrast.lStep;

                    colourData[2] = new ComponentVideoDisplayColourDataStruct();
                    colourData[2].ColourItemIndex = 3;
                    colourData[2].DefaultValue = displayInfo.ColourControl.lDefault;
                    colourData[2].MinValue = displayInfo.ColourControl.lMin;
                    colourData[2].MaxValue = displayInfo.ColourControl.lMax;
                    colourData[2].CurrentValue = displayConfig.lColourControl;
                    colourData[2].Step = displayInfo.ColourControl.lStep;

                    // A ColourControl range of min 0 and max 0 makes slot 3 report saturation. For
                    // example, ColourControl {min 0, max 0} with Saturation {min 0, max 200} gives
                    // slot 3 the range 0..200 and CurrentValue lSaturation. The setters use the
                    // same test to decide which field index 3 writes.
                    if (displayInfo.ColourControl.lMin == 0 && displayInfo.ColourControl.lMax == 0)
                    {
                        colourData[2] = new ComponentVideoDisplayColourDataStruct();
                        colourData[2].ColourItemIndex = 3;
                        colourData[2].DefaultValue = displayInfo.Saturation.lDefault;
                        colourData[2].MinValue = displayInfo.Saturation.lMin;
                        colourData[2].MaxValue = displayInfo.Saturation.lMax;
                        colourData[2].CurrentValue = displayConfig.lSaturation;
                        colourData[2].Step = displayInfo.Saturation.lStep;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Callers receive a base Exception that carries only the original message, so they
                // can't catch by the original exception type.
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Sets the values for the provided component video colour data parameters.
        /// </summary>
        public int SetComponentVideoColourData(
            int demAdapterIndex,
            int displayIndex,
            ComponentVideoDisplayColourDataStruct[] colourData)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DISPLAYINFO displayInfo = new Gdi32APIDI.DISPLAYINFO();
                displayInfo.ulSize = (uint)Marshal.SizeOf(displayInfo);

                // The info struct is read here only for its ColourControl range, which decides
                // where item 3 is written.
                demStatus = DemDI.DIGetDisplayInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayInfo);

                Gdi32APIDI.DISPLAYCONFIG displayConfig = new Gdi32APIDI.DISPLAYCONFIG();
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig);
                // Both reads must succeed before anything is written, so a failed read leaves the
                // display unchanged.
                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                    demStatus = DemDI.DIGetDisplayConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayConfig);

                // A null array skips the write and returns the read status. An empty array still
                // reaches DISetDisplayConfig, which writes back the config just read, unchanged.
                if (demStatus == Gdi32APIDI.DI_SUCCESS && colourData != null)
                {
                    foreach (ComponentVideoDisplayColourDataStruct dataItem in colourData)
                    {
                        // Each item overwrites one field of the local config, so when an index
                        // appears twice the later item wins. Unknown indices are ignored without
                        // an error.
                        switch (dataItem.ColourItemIndex)
                        {
                            case 1:
                                displayConfig.lBrightness = dataItem.CurrentValue;
                                break;
                            case 2:
                                displayConfig.lContrast = dataItem.CurrentValue;
                                break;
                            case 3:
                                {
                                    // Mirrors the getter's rule: with a ColourControl range of min
                                    // 0 and max 0, item 3 goes to lSaturation, otherwise to
                                    // lColourControl.
                                    if (displayInfo.ColourControl.lMin == 0 && displayInfo.ColourControl.lMax == 0)
                                        displayConfig.lSaturation = dataItem.CurrentValue;
                                    else
                                        displayConfig.lColourControl = dataItem.CurrentValue;
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // Sends the whole config struct in a single call, so all items in the array
                    // take effect together or the status reports failure.
                    demStatus = DemDI.DISetDisplayConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayConfig);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            // The status comes from the write when the reads succeeded, otherwise from the first
            // read that failed.
            return demStatus;
        }

        /// <summary>
        /// Sets the value for the specified component video colour data parameter.
        /// </summary>
        public int SetComponentVideoColourData(
            int demAdapterIndex,
            int displayIndex,
            int colourItemNumber,
            int colourValue)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DISPLAYINFO displayInfo = new Gdi32APIDI.DISPLAYINFO();
                displayInfo.ulSize = (uint)Marshal.SizeOf(displayInfo);

                demStatus = DemDI.DIGetDisplayInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayInfo);

                Gdi32APIDI.DISPLAYCONFIG displayConfig = new Gdi32APIDI.DISPLAYCONFIG();
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig);
                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                    demStatus = DemDI.DIGetDisplayConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayConfig);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                {
                    // An unknown colourItemNumber changes nothing, but the unchanged config is
                    // still written back and that status is returned.
                    switch (colourItemNumber)
                    {
                        case 1:
                            displayConfig.lBrightness = colourValue;
                            break;
                        case 2:
                            displayConfig.lContrast = colourValue;
                            break;
                        case 3:
                            {
                                // Same saturation or colour-control choice as the getter, so item
                                // 3 always targets the field the getter reported for slot 3.
                                if (displayInfo.ColourControl.lMin == 0 && displayInfo.ColourControl.lMax == 0)
                                    displayConfig.lSaturation = colourValue;
                                else
                                    displayConfig.lColourControl = colourValue;
                            }
                            break;
                        default:
                            break;
                    }

                    demStatus = DemDI.DISetDisplayConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayConfig);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Retrieves whether or not the specified display supports centre timing.
        /// </summary>
        public int GetComponentVideoCentreTimingSupport(int demAdapterIndex, int displayIndex, ref bool centreTimingSupport)
        {
            // centreTimingSupport is passed by ref and keeps the caller's value unless the caps
            // query succeeds.
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DISPLAYCAPS displayCaps = new Gdi32APIDI.DISPLAYCAPS();
                displayCaps.ulSize = (uint)Marshal.SizeOf(displayCaps);

                // Only DISPLAYCAPS is queried here; support is read from its extended-capability
                // bit mask.
                demStatus = DemDI.DIGetDisplayCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayCaps);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                    centreTimingSupport = Convert.ToBoolean((displayCaps.ulExtendedCaps & 16u) > 0 ? 1 : 0 );
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Retrieves a value that states whether or not centre timing is enabled for a given display.
        /// </summary>
        public int GetComponentVideoCentreTiming(int demAdapterIndex, int displayIndex, ref bool centreTimingEnabled)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (uint)Marshal.SizeOf(displayOption);
                // Option identifier 2 selects the display option to read;
                // SetComponentVideoCentreTiming writes the same identifier, so the two must stay
                // in step.
                displayOption.ulOption = 2u;

                demStatus = DemDI.DIGetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayOption);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                    centreTimingEnabled = Convert.ToBoolean(displayOption.ulValue > 0 ? 1 : 0);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Enables or disables centre timing for the specified display.
        /// </summary>
        public int SetComponentVideoCentreTiming(int demAdapterIndex, int displayIndex, bool centreTimingEnabled)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (uint)Marshal.SizeOf(displayOption);
                displayOption.ulOption = 2u;
                // Encodes the flag as 1 for true and 0 for false. The getter treats any nonzero
                // value as enabled, so these round-trip.
                displayOption.ulValue = (uint)(centreTimingEnabled ? (1) : (0));

                // No read happens first; the option struct is built from scratch and sent
                // directly, unlike the colour setters.
                demStatus = DemDI.DISetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayOption);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Retrieves the detailed timing values of the controller used by the provided adapter.
        /// </summary>
        public int GetComponentVideoControllerTimingData(int demAdapterIndex, out ComponentVideoControllerTimingDataStruct controllerTimingDataOut)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;
            // Placeholder until GetControllerIndex returns; it is only used after that assignment,
            // and an exception from the lookup is rethrown like any other.
            int controllerIndex = -1;

            // The out struct is created before the try block, so the caller gets default timing
            // values whenever the driver reports failure.
            controllerTimingDataOut = new ComponentVideoControllerTimingDataStruct();

            try
            {
                // Timing is read per controller, not per display, so this method takes no display
                // index and maps the adapter to its controller first.
                controllerIndex = GetControllerIndex(demAdapterIndex);

                Gdi32APIDI.CONTROLLERTIMINGDATA controllerTimingData = new Gdi32APIDI.CONTROLLERTIMINGDATA();
                controllerTimingData.ulSize = (uint)Marshal.SizeOf(controllerTimingData);

                demStatus = DemDI.DIGetControllerTimingData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref controllerTimingData);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                {
                    // Narrows the driver's unsigned fields to int, and the overscan fields below
                    // to short. In the default unchecked context, a value above the signed maximum
                    // wraps to a negative number.
                    controllerTimingDataOut.HDisp = (int)controllerTimingData.ulHDisp;
                    controllerTimingDataOut.HSyncStart = (int)controllerTimingData.ulHSyncStart;
                    controllerTimingDataOut.HSyncWidth = (int)controllerTimingData.ulHSyncWidth;
                    controllerTimingDataOut.HTotal = (int)controllerTimingData.ulHTotal;
                    controllerTimingDataOut.ProgClockRate = (int)controllerTimingData.ulProgClockRate;
                    controllerTimingDataOut.VActiveStart = (int)controllerTimingData.ulVActiveStart;
                    controllerTimingDataOut.VDisp = (int)controllerTimingData.ulVDisp;
                    controllerTimingDataOut.VSyncStart = (int)controllerTimingData.ulVSyncStart;
                    controllerTimingDataOut.VSyncWidth = (int)controllerTimingData.ulVSyncWidth;
                    controllerTimingDataOut.VTotal = (int)controllerTimingData.ulVTotal;
                    controllerTimingDataOut.HOverscanLeft = (short)controllerTimingData.usHOverscanLeft;
                    controllerTimingDataOut.HOverscanRight = (short)controllerTimingData.usHOverscanRight;
                    controllerTimingDataOut.VOverscanBottom = (short)controllerTimingData.usVOverscanBottom;
                    controllerTimingDataOut.VOverscanTop = (short)controllerTimingData.usVOverscanTop;
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Reports format-change support from the device configuration's extended capability mask.
        /// </summary>
        public int GetComponentVideoFormatChangeSupport(int demAdapterIndex, int displayIndex, ref bool formatchangeSupport)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG displayDeviceConfig = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                displayDeviceConfig.ulSize = (uint)Marshal.SizeOf(displayDeviceConfig);

                // Fills DISPLAYGETDEVICECONFIG; the dongle-settings getter below reads the same
                // struct for different fields.
                demStatus = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayDeviceConfig);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                    formatchangeSupport = Convert.ToBoolean((displayDeviceConfig.ulDeviceConfigCapEx & 8u) > 0 ? 0 : 1);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        /// <summary>
        /// Returns four raw values from one device-config query; none of them is interpreted here.
        /// </summary>
        public int GetComponentVideoDongleSettings(int demAdapterIndex, int displayIndex, ref int connectType, ref uint dongleSetting, ref uint customSettingSupport, ref uint customSetting)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG displayDeviceConfig = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                displayDeviceConfig.ulSize = (uint)Marshal.SizeOf(displayDeviceConfig);

                demStatus = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayDeviceConfig);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                {
                    // Only the connector type is converted, to int. The dongle setting, capability
                    // mask and override data are copied as unsigned values. All four refs are left
                    // unchanged on failure.
                    connectType = (int)displayDeviceConfig.ulConnectorType;
                    dongleSetting = displayDeviceConfig.ulDeviceData;
                    customSettingSupport = displayDeviceConfig.ulDeviceConfigCap;
                    customSetting = displayDeviceConfig.ulOverrideDeviceData;
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        public int SetComponentVideoUseDongleSetting(int demAdapterIndex, int displayIndex)
        {
            // Sends configuration option 2 with zero data through the shared helper below.
            return SetDisplayDeviceConfig(demAdapterIndex, displayIndex, 2, 0u);
        }

        public int SetComponentVideoUseOverrideSetting(int demAdapterIndex, int displayIndex, uint overrideSetting)
        {
            // Sends configuration option 1 with the caller's override value through the same
            // helper; this class doesn't check the value against customSettingSupport.
            return SetDisplayDeviceConfig(demAdapterIndex, displayIndex, 1, overrideSetting);
        }

        public int IsCV2DisplaySupportUnderScan(int demAdapterIndex, int displayIndex, ref bool supportUnderScan)
        {
            // Pure delegation to IsDevice2DisplaySupportUnderScan with the same arguments and
            // status.
            return IsDevice2DisplaySupportUnderScan(demAdapterIndex, displayIndex, ref supportUnderScan);
        }

        public int GetCV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, ref CV2InfoSizeAndPosStruct cv2InfoSizeAndPos)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;
            // Holds the underscan support flag filled by the helper call; it is copied into every
            // Adjustable field below.
            bool supportUnderScan = false;

            try
            {
                Gdi32APIDI.UNDERSCANINFO underScanInfo = new Gdi32APIDI.UNDERSCANINFO();
                Gdi32APIDI.UNDERSCANDESC currentScreenSizeAndPos = new Gdi32APIDI.UNDERSCANDESC();

                // One helper call fills the range struct, the current size and position, and the
                // support flag, so all four output groups come from the same reading.
                demStatus = GetDevice2DisplaySizeAndPosition(demAdapterIndex, displayIndex, ref underScanInfo, ref currentScreenSizeAndPos, ref supportUnderScan);

                if (demStatus == Gdi32APIDI.DI_SUCCESS)
                {
                    // cv2InfoSizeAndPos is passed by ref and changed only on success; otherwise it
                    // keeps what the caller passed in.
                    cv2InfoSizeAndPos.Adjustable = supportUnderScan;

                    cv2InfoSizeAndPos.ScreenSizeVertical.Adjustable = supportUnderScan;
                    cv2InfoSizeAndPos.ScreenSizeVertical.MinValue = (int)underScanInfo.ulMinHeight;
                    cv2InfoSizeAndPos.ScreenSizeVertical.MaxValue = (int)underScanInfo.ulMaxHeight;
                    cv2InfoSizeAndPos.ScreenSizeVertical.Step = (int)underScanInfo.ulHStep;
                    cv2InfoSizeAndPos.ScreenSizeVertical.DefaultValue = (int)underScanInfo.ulDefaultHeight;
                    cv2InfoSizeAndPos.ScreenSizeVertical.CurrentValue = (int)currentScreenSizeAndPos.ulHeight;

                    cv2InfoSizeAndPos.ScreenSizeHorizontal.Adjustable = supportUnderScan;
                    cv2InfoSizeAndPos.ScreenSizeHorizontal.MinValue = (int)underScanInfo.ulMinWidth;
                    cv2InfoSizeAndPos.ScreenSizeHorizontal.MaxValue = (int)underScanInfo.ulMaxWidth;
                    cv2InfoSizeAndPos.ScreenSizeHorizontal.Step = (int)underScanInfo.ulVStep;
                    cv2InfoSizeAndPos.ScreenSizeHorizontal.DefaultValue = (int)underScanInfo.ulDefaultWidth;
                    cv2InfoSizeAndPos.ScreenSizeHorizontal.CurrentValue = (int)currentScreenSizeAndPos.ulWidth;

                    // The position entries set only Adjustable, DefaultValue and CurrentValue.
                    // Their MinValue, MaxValue and Step keep whatever the caller's struct already
                    // held.
                    cv2InfoSizeAndPos.ScreenPosVertical.Adjustable = supportUnderScan;
                    cv2InfoSizeAndPos.ScreenPosVertical.DefaultValue = (int)underScanInfo.ulDefaultPositionY;
                    cv2InfoSizeAndPos.ScreenPosVertical.CurrentValue = (int)currentScreenSizeAndPos.ulPositionY;

                    cv2InfoSizeAndPos.ScreenPosHorizontal.Adjustable = supportUnderScan;
                    cv2InfoSizeAndPos.ScreenPosHorizontal.DefaultValue = (int)underScanInfo.ulDefaultPositionX;
                    cv2InfoSizeAndPos.ScreenPosHorizontal.CurrentValue = (int)currentScreenSizeAndPos.ulPositionX;
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        public int SetCV2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, CV2InfoSizeAndPosStruct cv2InfoSizeAndPos)
        {
            // Only the four CurrentValue fields are sent, in the order horizontal size, vertical
            // size, horizontal position, vertical position. Ranges, defaults and Adjustable in the
            // argument are ignored.
            return SetDevice2DisplaySizeAndPosition(demAdapterIndex, displayIndex,
                  cv2InfoSizeAndPos.ScreenSizeHorizontal.CurrentValue, cv2InfoSizeAndPos.ScreenSizeVertical.CurrentValue,
                  cv2InfoSizeAndPos.ScreenPosHorizontal.CurrentValue, cv2InfoSizeAndPos.ScreenPosVertical.CurrentValue);
        }
        #endregion

        #region Extra Methods


        /// <summary>
        /// Shared by both dongle setters: it builds DISPLAYSETDEVICECONFIG from an option number
        /// and its data and sends it without reading the current config first.
        /// </summary>
        private int SetDisplayDeviceConfig(int demAdapterIndex, int displayIndex, int deviceConfigOption, uint deviceConfigData)
        {
            int demStatus = Gdi32APIDI.DI_SUCCESS;

            try
            {
                Gdi32APIDI.DISPLAYSETDEVICECONFIG displayDeviceConfigData = new Gdi32APIDI.DISPLAYSETDEVICECONFIG();
                displayDeviceConfigData.ulSize = (uint)Marshal.SizeOf(displayDeviceConfigData);
                displayDeviceConfigData.ulDeviceConfigOption = (uint)deviceConfigOption;
                displayDeviceConfigData.ulDeviceData = deviceConfigData;

                // The struct goes by ref here, whereas DISetDisplayConfig above takes its struct
                // by value. Its contents after the call are not used; only the status is returned.
                demStatus = DemDI.DISetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayDeviceConfigData);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }

            return demStatus;
        }

        #endregion
    }
}
