/*
 * Wraps driver calls for one display on one adapter, reached through DemDI, and looks up the
 * adapter's device name through AdapterInformation for each call. The troubleshooting methods read
 * the display's device configuration and turn capability and override bits into force-mode flags.
 * The setters read the current configuration first, so only the chosen override bits change before
 * the value is written back. The customized-mode methods list, add, validate and delete a
 * display's customized modes, and the XDTV method unpacks a fixed buffer of eight-word records.
 * Every public method returns the driver's error code, where 0 is success, and rethrows any
 * exception as a plain Exception that keeps only the message.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Handles device common related in DEM.
    /// </summary>
    public class DeviceCommonSettings_0601 : DemBase, IDEMDeviceCommonSettings_0601
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the DeviceCommonSettings_0601 class.
        /// </summary>
        /// <param name="demDITemp">The DI driver</param>
        /// <param name="demCITemp">The CI driver</param>
        /// <param name="adapterInformation">The adapter information</param>
        public DeviceCommonSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
        {
        }
        #endregion

        #region IDEMDeviceCommonSettings_0601 Members
        #region Troubleshooting

        /// <summary>
        /// Get current device's troubleshoot info.
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="troubleShootStruct">The troubleshooting structure</param>
        /// <returns>An error code</returns>
        public int GetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, ref DeviceTroubleShootInfoStruct troubleShootStruct)
        {
            int errorCode = 0; /// the function error code
            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG deviceConfigData = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                // ulSize is set to the marshaled size of the structure before it goes to the
                // driver, as is done before every driver call in this class.
                deviceConfigData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfigData);
                errorCode = this.DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfigData);
                if (errorCode == 0)
                {
                    // The four flags are cleared only after a successful read, so a caller's stale
                    // true values cannot survive it; on a failed read the ref struct keeps
                    // whatever the caller passed in.
                    troubleShootStruct.Force720Enabled = false;
                    troubleShootStruct.Force1080Enabled = false;
                    troubleShootStruct.Force720 = false;
                    troubleShootStruct.Force1080 = false;
                    // Bit 0x20 of ulDeviceConfigCapEx gates the whole block, so when it is clear
                    // all four flags stay false even if the other bits are set.
                    if (0x20 == (deviceConfigData.ulDeviceConfigCapEx & 0x20))
                    {
                        // Bit 1 marks 720 forcing as available, and Force720 is reported only when
                        // that bit is set. For example, cap 3 with override 2 gives
                        // Force720Enabled true, Force720 false, Force1080Enabled true and
                        // Force1080 true.
                        if (1u == (deviceConfigData.ulDeviceConfigCap & 1u))
                        {
                            troubleShootStruct.Force720Enabled = true;

                            if (1u == (deviceConfigData.ulOverrideDeviceData & 1u))
                            {
                                troubleShootStruct.Force720 = true;
                            }
                        }

                        if (2u == (deviceConfigData.ulDeviceConfigCap & 2u))
                        {
                            troubleShootStruct.Force1080Enabled = true;

                            if (2u == (deviceConfigData.ulOverrideDeviceData & 2u))
                            {
                                troubleShootStruct.Force1080 = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The new Exception keeps the message but not the original exception type or stack
                // trace, so callers can only catch System.Exception.
                throw new Exception(exc.Message);
            }

            // A nonzero code means the read failed and the flags were not touched.
            return errorCode;
        }

        /// <summary>
        /// set device's troubleshoot info.
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="troubleShootInfo">The troubleshooting information</param>
        /// <returns>An error code</returns>
        public int SetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, DeviceTroubleShootInfoStruct troubleShootInfo)
        {
            int errorCode = 0; /// the function error code
            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG deviceConfigData = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                deviceConfigData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfigData);
                // The current configuration is read first, so override bits other than 1 and 2 are
                // kept. If this read fails, nothing is written and the read's error code is
                // returned.
                errorCode = this.DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfigData);
                if (errorCode == 0)
                {
                    if (troubleShootInfo.Force720)
                    {
                        // Each flag sets or clears only its own bit, whatever the capability bits
                        // say. For example, override 5 with Force720 false and Force1080 true
                        // gives 5 & ~1 = 4, then 4 | 2 = 6.
                        deviceConfigData.ulOverrideDeviceData = deviceConfigData.ulOverrideDeviceData | 1u;
                    }
                    else
                    {
                        deviceConfigData.ulOverrideDeviceData = deviceConfigData.ulOverrideDeviceData & ~1u;
                    }

                    if (troubleShootInfo.Force1080)
                    {
                        deviceConfigData.ulOverrideDeviceData = deviceConfigData.ulOverrideDeviceData | 2u;
                    }
                    else
                    {
                        deviceConfigData.ulOverrideDeviceData = deviceConfigData.ulOverrideDeviceData & ~2u;
                    }

                    Gdi32APIDI.DISPLAYSETDEVICECONFIG deviceConfigSettings = new Gdi32APIDI.DISPLAYSETDEVICECONFIG();
                    deviceConfigSettings.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfigSettings);
                    // The whole override word is sent, not only the two bits changed above, so
                    // bits this method does not manage are written back as they were read.
                    deviceConfigSettings.ulDeviceData = deviceConfigData.ulOverrideDeviceData;
                    deviceConfigSettings.ulDeviceConfigOption = 0x07;
                    errorCode = this.DemDI.DISetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfigSettings);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Get current device's troubleshoot info
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="troubleShootStruct">The troubleshooting structure</param>
        /// <returns>An error code</returns>
        public int GetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, ref ForceModeInfoStruct troubleShootStruct)
        {
            int errorCode = 0; /// the function error code

            // The struct is reset before the call, so every Supported and Enabled flag is false
            // when the read fails or bit 0x20 is clear, unlike the DeviceTroubleShootInfoStruct
            // overload, which keeps the caller's values on failure.
            troubleShootStruct = new ForceModeInfoStruct();

            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG deviceConfigData = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                deviceConfigData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfigData);
                errorCode = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfigData);
                if ((errorCode == 0) && (0x20 == (deviceConfigData.ulDeviceConfigCapEx & 0x20)))
                {
                    // Bits 1, 2 and 4 stand for 720p, 1080i and 1080p. Enabled is read from the
                    // override bits whether or not the matching capability bit is set. For
                    // example, cap 1 with override 4 gives 720p Supported true and Enabled false,
                    // and 1080p Supported false and Enabled true.
                    GetOneForceModeInfo(ref troubleShootStruct.Force720p.Supported, ref troubleShootStruct.Force720p.Enabled, (deviceConfigData.ulDeviceConfigCap & 1u), (deviceConfigData.ulOverrideDeviceData & 1u));
                    GetOneForceModeInfo(ref troubleShootStruct.Force1080i.Supported, ref troubleShootStruct.Force1080i.Enabled, (deviceConfigData.ulDeviceConfigCap & 2u), (deviceConfigData.ulOverrideDeviceData & 2u));
                    GetOneForceModeInfo(ref troubleShootStruct.Force1080p.Supported, ref troubleShootStruct.Force1080p.Enabled, (deviceConfigData.ulDeviceConfigCap & 4u), (deviceConfigData.ulOverrideDeviceData & 4u));
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Set device's troubleshoot info.
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="troubleShootInfo">The troubleshooting information</param>
        /// <returns>An error code</returns>
        public int SetDeviceTroubleShootInfo(int demAdapterIndex, int displayIndex, ForceModeInfoStruct troubleShootInfo)
        {
            int errorCode = 0; /// the function error code

            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG deviceConfigData = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                deviceConfigData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfigData);
                // The configuration is read before writing, so bits outside 1, 2 and 4 in
                // ulOverrideDeviceData are kept when the new value is sent.
                errorCode = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfigData);
                if (errorCode == 0)
                {
                    // Each call sets or clears one bit in place. For example, override 3 with only
                    // 1080p enabled becomes 3 & ~1 = 2, then 2 & ~2 = 0, then 0 | 4 = 4.
                    SetOneOverrideDeviceData(ref deviceConfigData.ulOverrideDeviceData, troubleShootInfo.Force720p.Enabled, 1u);
                    SetOneOverrideDeviceData(ref deviceConfigData.ulOverrideDeviceData, troubleShootInfo.Force1080i.Enabled, 2u);
                    SetOneOverrideDeviceData(ref deviceConfigData.ulOverrideDeviceData, troubleShootInfo.Force1080p.Enabled, 4u);

                    Gdi32APIDI.DISPLAYSETDEVICECONFIG deviceConfigSettings = new Gdi32APIDI.DISPLAYSETDEVICECONFIG();
                    deviceConfigSettings.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfigSettings);
                    deviceConfigSettings.ulDeviceData = deviceConfigData.ulOverrideDeviceData;
                    deviceConfigSettings.ulDeviceConfigOption = 0x07;
                    errorCode = this.DemDI.DISetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfigSettings);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Takes values already masked by the caller, so any nonzero value, not only 1, becomes
        /// true.
        /// </summary>
        private void GetOneForceModeInfo(ref bool support, ref bool enabled, uint supportBit, uint enabledBit)
        {
            support = supportBit > 0;

            enabled = enabledBit > 0;
        }

        /// <summary>
        /// Changes only the bits in enabledBit, through the ref parameter, and leaves every other
        /// bit of overrideData as it was.
        /// </summary>
        private void SetOneOverrideDeviceData(ref uint overrideData, bool enabled, uint enabledBit)
        {
            if (enabled)
            {
                overrideData |= enabledBit;
            }
            else
            {
                overrideData &= ~enabledBit;
            }
        }
        #endregion

        #region Customized Mode

        /// <summary>
        /// Gets the customized mode support
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="customizedModeSupport">Returns whether customized mode support?</param>
        /// <returns>An error code</returns>
        public int GetCustomizedModeSupport(int demAdapterIndex, int displayIndex, ref bool customizedModeSupport)
        {
            int errorCode = 0; /// the function error code
            try
            {
                Gdi32APIDI.DISPLAYCAPS displayCaps = new Gdi32APIDI.DISPLAYCAPS();
                displayCaps.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(displayCaps);
                errorCode = this.DemDI.DIGetDisplayCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayCaps);
                if (errorCode == 0)
                {
                    // Bit 0x20 of ulExtendedCaps gives the result. When the driver call fails,
                    // customizedModeSupport keeps the value the caller passed in.
                    customizedModeSupport = 0 < (displayCaps.ulExtendedCaps & 0x20);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Gets the display customized modes
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="customizedMode">Returns the customized modes</param>
        /// <returns>An error code</returns>
        public int GetDisplayCustomizedMode(int demAdapterIndex, int displayIndex, out DisplayCustomizedModeStruct[] customizedMode)
        {
            int errorCode = 0; /// the function error code
            customizedMode = null;

            try
            {
                // Modes are fetched one index at a time. The index asked for is always count,
                // which rises only when a mode is kept, so the driver is asked for indexes 0, 1, 2
                // and so on in order.
                List<Gdi32APIDI.DISPLAYCUSTOMIZEDMODE> displayCustomizedMode = new List<Gdi32APIDI.DISPLAYCUSTOMIZEDMODE>();
                int count = 0;
                while (errorCode == 0)
                {
                    Gdi32APIDI.DISPLAYCUSTOMIZEDMODE modeData = new Gdi32APIDI.DISPLAYCUSTOMIZEDMODE();
                    modeData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(modeData);
                    errorCode = this.DemDI.DIGetDisplayCustomizedMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, count, ref modeData);
                    if (errorCode == 0)
                    {
                        // A mode with zero height, width or refresh rate is taken as the end of
                        // the list and turned into error -1, which stops the loop.
                        if ((modeData.ulModeHeight <= 0) || (modeData.ulModeWidth <= 0) || (modeData.ulRefreshRate <= 0))
                        {
                            errorCode = -1;
                        }
                        else
                        {
                            // At most 100 modes are kept. When count reaches 100, the mode just
                            // read at index 100 is dropped and the loop breaks with errorCode
                            // still 0.
                            if (100 <= count)
                            {
                                break;
                            }
                            else
                            {
                                displayCustomizedMode.Add(modeData);
                                count++;
                            }
                        }
                    }
                }

                // Any kept mode turns the code that ended the loop into success. With no modes,
                // the driver's error or -1 is returned.
                if (0 < count)
                {
                    errorCode = 0;
                }

                // The array is allocated even when count is 0, so once the try completes the
                // caller gets an empty array rather than null.
                customizedMode = new DisplayCustomizedModeStruct[count];
                // count is reused here as the write index into the result array.
                count = 0;
                foreach (Gdi32APIDI.DISPLAYCUSTOMIZEDMODE customizedModeData in displayCustomizedMode)
                {
                    customizedMode[count].BaseModeHeight = customizedModeData.ulBaseModeHeight;
                    customizedMode[count].BaseModeWidth = customizedModeData.ulBaseModeWidth;
                    customizedMode[count].ModeHeight = customizedModeData.ulModeHeight;
                    customizedMode[count].ModeWidth = customizedModeData.ulModeWidth;
                    customizedMode[count].RefreshRate = customizedModeData.ulRefreshRate;
                    customizedMode[count].ModeFlag = customizedModeData.ulFlags;
                    count++;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Adds a display customized mode
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="customizedModeInput">The customized mode</param>
        /// <returns>An error code</returns>
        public int AddDisplayCustomizedMode(int demAdapterIndex, int displayIndex, DisplayCustomizedModeStruct customizedModeInput)
        {
            int errorCode = 0; /// the function error code
            try
            {
                Gdi32APIDI.DISPLAYCUSTOMIZEDMODE modeData = new Gdi32APIDI.DISPLAYCUSTOMIZEDMODE();
                modeData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(modeData);

                modeData.ulModeHeight = customizedModeInput.ModeHeight;
                modeData.ulModeWidth = customizedModeInput.ModeWidth;
                modeData.ulBaseModeHeight = customizedModeInput.BaseModeHeight;
                modeData.ulBaseModeWidth = customizedModeInput.BaseModeWidth;
                modeData.ulRefreshRate = customizedModeInput.RefreshRate;
                modeData.ulFlags = customizedModeInput.ModeFlag;

                // All six fields of the input are copied into the driver structure, and nothing in
                // them is checked here before the call.
                errorCode = this.DemDI.DIAddDisplayCustomizedMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, modeData);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Valid a display customized mode
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="customizedModeInput">The customized mode</param>
        /// <returns>An error code</returns>
        public int ValidDisplayCustomizedMode(int demAdapterIndex, int displayIndex, DisplayCustomizedModeStruct customizedModeInput)
        {
            int errorCode = 0; /// the function error code
            try
            {
                Gdi32APIDI.DISPLAYCUSTOMIZEDMODE modeData = new Gdi32APIDI.DISPLAYCUSTOMIZEDMODE();
                modeData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(modeData);
                modeData.ulFlags = customizedModeInput.ModeFlag;
                modeData.ulModeHeight = customizedModeInput.ModeHeight;
                modeData.ulModeWidth = customizedModeInput.ModeWidth;
                modeData.ulBaseModeHeight = customizedModeInput.BaseModeHeight;
                modeData.ulBaseModeWidth = customizedModeInput.BaseModeWidth;
                modeData.ulRefreshRate = customizedModeInput.RefreshRate;

                // The same six fields as in AddDisplayCustomizedMode are passed, just in a
                // different order of assignment, to the driver's validate call.
                errorCode = this.DemDI.DIValidateDisplayCustomizedMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, modeData);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Deletes a display customized mode
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="modeIndexNumber">The mode index number</param>
        /// <returns>An error code</returns>
        public int DeleteDisplayCustomizedMode(int demAdapterIndex, int displayIndex, int modeIndexNumber)
        {
            int errorCode = 0; /// the function error code
            try
            {
                // modeIndexNumber is passed through as is, with no range check in this method.
                errorCode = this.DemDI.DIDeleteDisplayCustomizedMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, modeIndexNumber);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return errorCode;
        }

        /// <summary>
        /// Gets the XDTV mode list information.
        /// </summary>
        /// <param name="demAdapterIndex">demAdapterIndex The adapter index.</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="modeList">Returns the XDTV mode list</param>
        /// <returns>An error code</returns>
        public int GetXDTVModeListInfo(int demAdapterIndex, int displayIndex, out DisplayXDTVModeDataStruct[] modeList)
        {
            modeList = null;

            int errorCode = 0; /// the function error code

            try
            {
                Gdi32APIDI.DI_DISPLAYSUPPORTEDXDTVMODES_TMP XDTVModeList = new Gdi32APIDI.DI_DISPLAYSUPPORTEDXDTVMODES_TMP();
                XDTVModeList.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(XDTVModeList);
                // The buffer holds 80 words, and each mode takes 8 of them, so the buffer has room
                // for 10 mode records.
                XDTVModeList.sModes = new uint[80];
                errorCode = DemDI.DIGetXDTVMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref XDTVModeList);

                if (errorCode == 0)
                {
                    // The result has exactly as many entries as the ulNumOfXDTVModes count the
                    // driver reports.
                    DisplayXDTVModeDataStruct[] modeListPrivate = new DisplayXDTVModeDataStruct[XDTVModeList.ulNumOfXDTVModes];
                    int modeCount = 0;
                    for (int index = 0; index < XDTVModeList.ulNumOfXDTVModes; index++)
                    {
                        // Each record starts at word index * 8. Word 0 is the scan mode, words 2,
                        // 3 and 4 are XRes, YRes and RefreshRate, and words 1 and 5 to 7 are not
                        // read. For example, index 2 reads words 16, 18, 19 and 20.
                        modeListPrivate[modeCount].ScanMode = (int)XDTVModeList.sModes[index * 8];
                        modeListPrivate[modeCount].XRes = (int)XDTVModeList.sModes[(index * 8) + 2];
                        modeListPrivate[modeCount].YRes = (int)XDTVModeList.sModes[(index * 8) + 3];
                        modeListPrivate[modeCount].RefreshRate = (int)XDTVModeList.sModes[(index * 8) + 4];
                        modeCount++;
                    }

                    // modeCount always ends equal to ulNumOfXDTVModes, so the copy gives an array
                    // of the same length. On a driver error modeList stays null.
                    modeList = new DisplayXDTVModeDataStruct[modeCount];
                    Array.Copy(modeListPrivate, 0, modeList, 0, modeCount);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorCode;
        }
        #endregion
        #endregion
    }
}
