/*
 * Reads and changes Windows display modes through the User32API and Kernel32API wrappers, with
 * small helpers for OS version, a log file and the registry. The main path is
 * OSChangeDisplaySetting. It snapshots a device's current DEVMODE and lets GetNewMode copy the
 * requested resolution, position, refresh, colour depth and rotation into it, choosing which
 * dmFields bits to send. It then tests, stages or applies the change, falls back to the nearest
 * listed mode through FindAValidMode, and re-applies the mode of the other attached devices.
 * Rotation uses two numbering schemes, DEVMODE Orientation values and the Angle values of
 * DisplayModeInfoDataStruct. The mapping between them swaps 90 and 270 whenever the static IsLHOS
 * flag is set, so that flag must be set before any mode change.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using PRIRETIA.ACE.ACE.Graphics.DisplaysManager.Shared;

namespace PRIRETIA.ACE.DEM.Graphics 
{
	/// <summary>
	/// Instances carry no state of their own; every method works directly on the live display
	/// configuration and the registry, so calls made through different instances affect the same
	/// devices.
	/// </summary>
	public sealed class DemShare 
	{
        #region variables 

        /// <summary>
        /// Backing store for IsLHOS; being static, one value governs all instances and stays false
        /// until a caller sets it.
        /// </summary>
        static bool _IsLHOS;

        #endregion

        #region Constructor 
        public DemShare()
        {
        }
        #endregion
        #region Static properties 
        /// <summary>
        /// When true, DEVMODE orientation 90 maps to Angle 270 and the reverse, GetNewMode copies
        /// ModeFlag into dmDisplayFlags, and OSChangeDisplaySetting applies the pre-change snapshot
        /// again after a successful attach or save-to-registry change.
        /// </summary>
        public static bool IsLHOS
        {
            get { return _IsLHOS; }
            set { _IsLHOS = value; }
        }
        #endregion
        #region Public methods
        //Do a device mode switch
        public int OSChangeDisplaySetting(string deviceName, DisplayModeInfoDataStruct modeInfo
            , int purpose, bool angleChanged)
        {
            // Stays DISP_CHANGE_SUCCESSFUL and is returned unchanged when GetNewMode leaves
            // dmFields at zero, in which case no ChangeDisplaySettingsEx call is made at all.
            int changeReturnStatus = (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL;
            // Walks every mode of every device before anything is changed; the same walk runs
            // again once the change and the refresh of the other devices are done.
            EnumAllOSMode();

            bool isPrimary = false;
            try
            {
                User32API.DEVMODE devMode = new User32API.DEVMODE();
                // dmSize must hold the structure size before EnumDisplaySettings fills it; index
                // I_CURRENT_SETTINGS then reads the mode in use now.
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                User32API.EnumDisplaySettings(deviceName, (int)User32API.Constants.I_CURRENT_SETTINGS, ref devMode);
                // DEVMODE is a struct, so this is a full copy of the pre-change mode, kept for the
                // LHOS re-apply step below.
                User32API.DEVMODE orgDevMode = devMode;
                // Clearing dmFields lets GetNewMode mark only what it decides to send; a zero mask
                // afterwards means the whole change block is skipped.
                devMode.dmFields = 0;

                // Primary status makes GetNewMode force the target position to 0,0 and makes
                // ForceOtherDevicesDoModeChange refresh the others even when only one other device
                // is attached.
                isPrimary = IsPrimary(deviceName);
                GetNewMode(ref devMode, modeInfo, purpose, isPrimary, angleChanged);
                //Force primary device's position in registry to 0.
                ForcePrimaryDevicePositionInRegToZero();
                // Worked path: an attach or mode-change request always ends with at least
                // DM_DISPLAYFLAGS and DM_DISPLAYFREQUENCY set, so this block runs; a purpose
                // GetNewMode does not list, with all values equal to the current mode, leaves the
                // mask at zero and skips it.
                if (devMode.dmFields != 0)
                {
                    IntPtr pActiveDesktopRect = new IntPtr();

                    //Try test change first that to see if we can change settings
                    changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName, ref devMode, pActiveDesktopRect, (int)User32API.DisplayModeFlags.CDS_TEST, pActiveDesktopRect);

                    // CDS_TEST only validates; if the selective mask is rejected, the same values
                    // are tested once more with the full DM_COMMON_FIELDS mask before deciding how
                    // to proceed.
                    if (changeReturnStatus != (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL)
                    {
                        devMode.dmFields = (int)User32API.DisplayFieldFlags.DM_COMMON_FIELDS;
                        changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName, ref devMode, pActiveDesktopRect, (int)User32API.DisplayModeFlags.CDS_TEST, pActiveDesktopRect);

                    }

                    // Init and detach only stage settings in the registry with CDS_NORESET and
                    // then apply everything at once; every other purpose changes the device
                    // immediately with CDS_RESET.
                    if (purpose == (int)ModeChangePurpose.FOR_INIT_SYSTEM || purpose == (int)ModeChangePurpose.FOR_DETACH_DEVICES)
                    {
                        if (purpose == (int)ModeChangePurpose.FOR_INIT_SYSTEM)
                        {
                            // Zeroed modes are staged for detached devices that still report a
                            // DeviceID; they take effect through the global apply call below,
                            // which runs only if both the test and the registry write succeed.
                            CleanAllFailedAttachedDevices();
                        }

                        // Runs only if a test passed; a failed test status is returned as is, with
                        // nothing written to the registry.
                        if (changeReturnStatus == (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL)
                        {
                            //Save new settings to the specified registry key.
                            changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName, ref devMode, pActiveDesktopRect, (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY | (int)User32API.DisplayModeFlags.CDS_NORESET, pActiveDesktopRect);
                        }
                        // A null device name with no DEVMODE and zero flags makes Windows apply
                        // every setting staged in the registry, including the zeroed modes from
                        // CleanAllFailedAttachedDevices.
                        if (changeReturnStatus == (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL)
                        {
                            //Request to system a redundant mode switch
                            changeReturnStatus = User32API.ChangeDisplaySettingsEx(null, pActiveDesktopRect, pActiveDesktopRect, 0, pActiveDesktopRect);
                        }
                    }
                    else
                    {
                        // A failed test skips the dynamic change, so a BADMODE result from the
                        // test still reaches the nearest-mode fallback below.
                        if (changeReturnStatus == (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL)
                        {
                            //Change the setting dynamically.
                            changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName, ref devMode, pActiveDesktopRect, (int)User32API.DisplayModeFlags.CDS_RESET | (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY, pActiveDesktopRect);
                        }
                        // On LHOS, after an attach or save-to-registry change succeeds, the
                        // snapshot taken before GetNewMode is applied again with reset and
                        // registry update, and the status of that second call replaces the first.
                        if (changeReturnStatus == (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL && IsLHOS && (purpose == (int)ModeChangePurpose.FOR_ATTACH_OR_MODE_CHANGE_DEVICE || purpose == (int)ModeChangePurpose.FOR_SAVE_MODE_TO_REGISTRY))  //need this line for LHOS
                        {
                            changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName, ref orgDevMode, pActiveDesktopRect, (int)User32API.DisplayModeFlags.CDS_RESET | (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY, pActiveDesktopRect);
                        }
                        //When an invalid mode is selected, try the closest valid one.
                        if (changeReturnStatus == (int)User32API.DispChangeReturnStatus.DISP_CHANGE_BADMODE && FindAValidMode(deviceName, ref devMode))
                        {
                            // FindAValidMode replaced only size, refresh, display flags and depth
                            // in devMode, so position, orientation and the dmFields mask chosen
                            // earlier are kept for this retry.
                            changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName, ref devMode, pActiveDesktopRect, (int)User32API.DisplayModeFlags.CDS_RESET | (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY, pActiveDesktopRect);
                        }
                    }

                    //Here for multiple monitors to set the mode!
                    ForceOtherDevicesDoModeChange(deviceName, isPrimary);
                    // Second walk over all devices' modes, after both the target change and the
                    // refresh of the other devices.
                    EnumAllOSMode();
                }
            }
            catch (System.Exception exc) 
            {
                changeReturnStatus = (int)User32API.DispChangeReturnStatus.DISP_CHANGE_FAILED;
                // Callers receive a new Exception carrying only the original message; the status
                // assigned just above is never returned.
                throw new Exception(exc.Message);
            }

            // Holds the DISP_CHANGE code of the last API call made, e.g. DISP_CHANGE_BADMODE when
            // the test failed and FindAValidMode found no mode.
            return changeReturnStatus;
        }

        /// <summary>
        /// Visits every device index until EnumDisplayDevices returns false and cleans those that
        /// are not attached yet still report a non-empty DeviceID; it only stages registry values
        /// and depends on a later global apply to take effect.
        /// </summary>
        public void CleanAllFailedAttachedDevices()
        {
            int i = 0;
            User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
            displayDevice.cb = Marshal.SizeOf(displayDevice);
            while (User32API.EnumDisplayDevices(null, i, ref displayDevice, 0))
            {
                int flag = (int)displayDevice.StateFlags;
                // Bitwise test: a result below 1 means the ATTACHED bit is clear.
                if ((flag & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_ATTACHED) < 1
                    && displayDevice.DeviceID.Length > 0)
                {
                    CleanOneFailedAttachedDevice(displayDevice.DeviceName);
                }

                i++;
            }
        }

        /// <summary>
        /// update the old setting into registry again.
        /// </summary>
        /// <param name="deviceName"></param>
        public int OSUpdateDisplaySettingRegistry(string deviceName)
        {
            // Returns the status of the single registry write; because of CDS_NORESET, nothing on
            // screen changes.
            int changeReturnStatus = (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL;
            EnumAllOSMode();
            try
            {
                IntPtr pIntTo0 = new IntPtr();
                User32API.DEVMODE devMode = new User32API.DEVMODE();
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                // The current mode, with the dmFields mask the API returned, is written back
                // unchanged, so the stored registry mode is the one reported as active.
                User32API.EnumDisplaySettings(deviceName, (int)User32API.Constants.I_CURRENT_SETTINGS, ref devMode);


                changeReturnStatus = User32API.ChangeDisplaySettingsEx(deviceName,
                    //Save new settings.
                    ref devMode,
                    //Use default monitor.
                    pIntTo0,
                    (Int32)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY | (int)User32API.DisplayModeFlags.CDS_NORESET,
                    pIntTo0);

                EnumAllOSMode();
            }
            catch (System.Exception e)
            {
                changeReturnStatus = (int)User32API.DispChangeReturnStatus.DISP_CHANGE_FAILED;
                throw new Exception(e.Message);
            }

            return changeReturnStatus;
        }

        /// <summary>
        /// Gathers up to ten attached devices other than the named one. If the named device is
        /// primary or at least two others exist, it re-applies each one's current mode at once with
        /// its attached-to-desktop flag bit flipped. Example: changing a secondary beside one
        /// primary finds a single other device, so nothing is re-applied; changing the primary
        /// beside one secondary re-applies that secondary.
        /// </summary>
        private void ForceOtherDevicesDoModeChange(string exclusiveDeviceName, bool isPrimary)
        {
            // Fixed capacity of ten; collection stops at ten entries, so any further devices are
            // left as they are.
            string[] otherDevices = new string[10];
            User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
            displayDevice.cb = Marshal.SizeOf(displayDevice);
            int n = 0;
            int allDevicesCount = 0;
            while (User32API.EnumDisplayDevices(null, n, ref displayDevice, 0))
            {
                int flag = (int)displayDevice.StateFlags;
                // Only attached devices are candidates; the target is excluded by an exact,
                // case-sensitive name match.
                if ((flag & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_ATTACHED) >= 1
                    && !displayDevice.DeviceName.Equals(exclusiveDeviceName))
                {
                    otherDevices[allDevicesCount] = displayDevice.DeviceName;

                    allDevicesCount++;

                    if (allDevicesCount >= 10)
                    {
                        break;
                    }
                }

                n++;
            }

            if (isPrimary || allDevicesCount >= 2)
            {
                IntPtr pInt0 = new IntPtr();
                //Force all other attached devices to do mode change.
                string otherDeviceName;
                for (int i = 0; i < allDevicesCount; i++)
                {
                    otherDeviceName = otherDevices[i];
                    User32API.DEVMODE devMode = new User32API.DEVMODE();
                    devMode.dmSize = (short)Marshal.SizeOf(devMode);
                    // Each device starts from its own current mode, so only the flipped flag bit
                    // differs from what is already set.
                    User32API.EnumDisplaySettings(otherDeviceName, (int)User32API.Constants.I_CURRENT_SETTINGS, ref devMode);
                    //Inverse DISPLAY_DEVICE_ATTACHED_TO_DESKTOP bit.
                    devMode.dmDisplayFlags ^= (int)User32API.DisplayModeFlags.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP;
                    // The full common mask is sent rather than the flags field alone, so the whole
                    // current mode is re-applied; the returned status is not checked.
                    devMode.dmFields = (int)User32API.DisplayFieldFlags.DM_COMMON_FIELDS;

                    User32API.ChangeDisplaySettingsEx(otherDeviceName,
                        ref devMode,
                        pInt0,
                        (Int32)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY | (int)User32API.DisplayModeFlags.CDS_RESET,
                        pInt0);
                }
            }
        }

        /// <summary>
        /// For every device index, walks mode indexes 0, 1, 2… until EnumDisplaySettings returns 0
        /// and discards each DEVMODE. If index 0 fails on an attached device, count becomes -1 so
        /// the increment retries index 0, and s_ok allows three such retries before the while
        /// condition ends the walk. A failure at any later index, or on a device that is not
        /// attached, ends it at once.
        /// </summary>
        public void EnumAllOSMode()
        {
            User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
            displayDevice.cb = Marshal.SizeOf(displayDevice);
            for (uint deviceNumber = 0; User32API.EnumDisplayDevices(null, (int)deviceNumber, ref displayDevice, 0); deviceNumber++)
            {
                User32API.DEVMODE testmode;
                uint s_ok = 3;
                int count = 0;
                while (s_ok > 0)
                {
                    // A fresh DEVMODE per call, with dmSize set, so no field from the previous
                    // mode carries into the next query.
                    testmode = new User32API.DEVMODE();
                    testmode.dmSize = (short)Marshal.SizeOf(testmode);
                    if (User32API.EnumDisplaySettings(displayDevice.DeviceName, count, ref testmode) == 0)
                    {
                        if ((displayDevice.StateFlags & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_ATTACHED) <= 0
                            || count != 0
                            || s_ok <= 0)
                        {
                            break;
                        }
                        else
                        {
                            count = -1;
                            s_ok--;
                        }
                    }

                    count += 1;
                }

                // Reset before the next index so stale fields are not handed back to
                // EnumDisplayDevices.
                displayDevice = new User32API.DISPLAY_DEVICE();
                displayDevice.cb = Marshal.SizeOf(displayDevice);
            }
        }

        /// <summary>
        /// A null device name makes Windows query the display the calling thread runs on. The
        /// method returns true at the first listed mode with a non-zero orientation and the
        /// DM_DISPLAYORIENTATION bit set, and false when no such mode is listed, including an empty
        /// list.
        /// </summary>
        public bool IsGDIRotationSupport()
        {
            bool supported = false;
            User32API.DEVMODE tempDevmode = new User32API.DEVMODE();
            tempDevmode.dmSize = (short)Marshal.SizeOf(tempDevmode);

            int count = 0;
            while (User32API.EnumDisplaySettings(null, count, ref tempDevmode) != 0)
            {
                if (tempDevmode.dmDisplayOrientation != 0 && (tempDevmode.dmFields & (int)User32API.DisplayFieldFlags.DM_DISPLAYORIENTATION) > 0)
                {
                    supported = true;
                    break;
                }

                count += 1;
            }

            return supported;
        }

        //change a display mode
        public int DoNormalModeSwitch(string deviceName)
        {
            int changeReturnStatus = (int)User32API.DispChangeReturnStatus.DISP_CHANGE_SUCCESSFUL;

            // Builds a DisplayModeInfoDataStruct from the current mode so that
            // OSChangeDisplaySetting re-applies that same mode as an attach or mode change.
            User32API.DEVMODE currentDisplayMode = new User32API.DEVMODE();
            currentDisplayMode.dmSize = (short)Marshal.SizeOf(currentDisplayMode);
            User32API.EnumDisplaySettings(deviceName, (int)User32API.Constants.I_CURRENT_SETTINGS, ref currentDisplayMode);
            DisplayModeInfoDataStruct modeInfo = new DisplayModeInfoDataStruct();
            modeInfo.XPos = currentDisplayMode.dmPositionX;
            modeInfo.YPos = currentDisplayMode.dmPositionY;
            modeInfo.ColourDepth = currentDisplayMode.dmBitsPerPel;
            modeInfo.RefreshRate = currentDisplayMode.dmDisplayFrequency;
            modeInfo.ModeFlag = currentDisplayMode.dmDisplayFlags;

            //Get orientation info and render last mode to it
            switch (currentDisplayMode.dmDisplayOrientation)
            {
                // Worked case: a portrait panel reported as 1080 wide and 1920 high at Rotate90
                // becomes XRes 1920 and YRes 1080. GetNewMode swaps these back for a 90 or 270
                // setting, so the request matches the current size.
                case (int)Orientation.Rotate90:
                    modeInfo.XRes = currentDisplayMode.dmPelsHeight;
                    modeInfo.YRes = currentDisplayMode.dmPelsWidth;
                    // Same LHOS swap of 90 and 270 that OSOrientationAndAngleConversion uses, so
                    // GetNewMode sees no orientation difference and leaves dmDisplayOrientation as
                    // it is.
                    if (IsLHOS)
                    {
                        modeInfo.Orientation = (int)Angle.Rotate270;
                    }
                    else
                    {
                        modeInfo.Orientation = (int)Angle.Rotate90;
                    }
                    break;
                case (int)Orientation.Rotate180:
                    modeInfo.XRes = currentDisplayMode.dmPelsWidth;
                    modeInfo.YRes = currentDisplayMode.dmPelsHeight;
                    modeInfo.Orientation = (int)Angle.Rotate180;
                    break;
                case (int)Orientation.Rotate270:
                    modeInfo.XRes = currentDisplayMode.dmPelsHeight;
                    modeInfo.YRes = currentDisplayMode.dmPelsWidth;

                    if (IsLHOS)
                    {
                        modeInfo.Orientation = (int)Angle.Rotate90;
                    }
                    else
                    {
                        modeInfo.Orientation = (int)Angle.Rotate270;
                    }
                    break;
                case (int)Orientation.Rotate0:
                // Any orientation value not listed is treated as no rotation.
                default:
                    modeInfo.XRes = currentDisplayMode.dmPelsWidth;
                    modeInfo.YRes = currentDisplayMode.dmPelsHeight;
                    modeInfo.Orientation = (int)Angle.Rotate0;
                    break;
            }

            // angleChanged is false, so GetNewMode sends only the display-flags and frequency
            // fields and flips the attached-to-desktop bit.
            changeReturnStatus = OSChangeDisplaySetting(deviceName, modeInfo, (int)ModeChangePurpose.FOR_ATTACH_OR_MODE_CHANGE_DEVICE, false);

            return changeReturnStatus;
        }
        #endregion


        #region OS methods
        //Get Operating System Type
        public void GetOsAndBinaryType(ref int osType, ref int binaryType)
        {
            // These defaults are what the caller gets when the OS ranks below L32BIT or when any
            // call in the try block throws.
            osType = (int)OSType.LXBIT32;
            binaryType = (int)BinaryType.BXBIT32;
            
            try
            {
                // Relies on the numeric order of OSType: only values at or above L32BIT go on to
                // the architecture check.
                if (GetOSType() >= (int)OSType.L32BIT)
                {                
                    Kernel32API.SYSTEM_INFO sysInfo = new Kernel32API.SYSTEM_INFO();
                    // GetNativeSystemInfo reports the machine's real architecture even to a 32-bit
                    // process under WOW64, so OS bitness and process bitness are judged
                    // separately.
                    Kernel32API.GetNativeSystemInfo(ref sysInfo);
                    if (Kernel32API.Constants.I_OS_ARCHITECTURE_AMD64 == sysInfo.wProcessorArchitecture
                    || Kernel32API.Constants.I_OS_ARCHITECTURE_IA64 == sysInfo.wProcessorArchitecture)
                    {
                        osType = (int)OSType.LXBIT64;
                    }

                    // A pointer size of 8 bytes means this process itself runs as 64-bit.
                    if (IntPtr.Size == 8)
                    {
                        binaryType = (int)BinaryType.BXBIT64;
                    }
                }
            }
            catch
            {
                //Don't throw exception.
            }
        }

        /// <summary>
        /// True only when GetOSType yields L32BIT, that is, a major version equal to I_OS_MAJOR_XP
        /// and a minor version above I_OS_MINOR_2K.
        /// </summary>
        public bool IsOSTypeXP()
        {
            if (GetOSType() != (int)OSType.L32BIT)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the process is 64-bit; the OS type from the same call is not
        /// consulted. On OS versions ranked below L32BIT, binaryType keeps its 32-bit default, so
        /// the result is false.
        /// </summary>
        public bool GetIsOSandApplication64()
        {
            int osType = 0;
            int binaryType = 0;

            GetOsAndBinaryType(ref osType, ref binaryType);

            if (binaryType != (int)BinaryType.BXBIT64)
            {
                return false;
            }

            return true;
        }

        public int GetOSType()
        {
            // Stays LXUNKNOWN for non-Windows platforms, for versions no branch below matches, and
            // when reading the version throws.
            int winOSType = (int)OSType.LXUNKNOWN;

            try
            {
                if (PlatformID.Win32NT == Environment.OSVersion.Platform
                    || PlatformID.Win32Windows == Environment.OSVersion.Platform)
                {
                    int majorVersion = Environment.OSVersion.Version.Major;
                    int minorVersion = Environment.OSVersion.Version.Minor;

                    // Branch order matters: any major version at or above I_OS_MAJOR_VISTA matches
                    // first, and only after that are the minor numbers under the XP major version
                    // compared.
                    if (Kernel32API.Constants.I_OS_MAJOR_VISTA <= majorVersion)
                    {
                        winOSType = (int)OSType.L64BIT;
                    }
                    else if (Kernel32API.Constants.I_OS_MAJOR_XP == majorVersion
                        && Kernel32API.Constants.I_OS_MINOR_2K < minorVersion)
                    {
                        winOSType = (int)OSType.L32BIT;
                    }
                    else if (Kernel32API.Constants.I_OS_MAJOR_XP == majorVersion
                        && Kernel32API.Constants.I_OS_MINOR_2K == minorVersion)
                    {
                        winOSType = (int)OSType.LXBIT32;
                    }
                    else
                    {
                        //Other OSTypes are no relevant.
                    }
                }
            }
            catch
            {
                winOSType = (int)OSType.LXUNKNOWN;
            }

            return winOSType;
        }

        #endregion

        #region Private methods
        //Get a newer display mode info according to orgDevMod and ModeInfo
        private void GetNewMode(ref User32API.DEVMODE DevMode, DisplayModeInfoDataStruct ModeInfo
            , int purpose, bool isPrimary, bool angleChanged)
        {
            // Local copies hold the size to write into DevMode; they are swapped below for
            // portrait settings without altering ModeInfo's own resolution.
            int modifedXRes = ModeInfo.XRes;
            int modifedYRes = ModeInfo.YRes;

            //Set interlaced.
            if (ModeInfo.ModeFlag != DevMode.dmDisplayFlags && IsLHOS)
            {
                // Interlace and other display flags are taken from ModeInfo only on LHOS;
                // otherwise dmDisplayFlags keeps its current value.
                DevMode.dmDisplayFlags = ModeInfo.ModeFlag;
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_DISPLAYFLAGS;
            }

            //Swap YRes and PelsHeight when rotating
            if (((int)Orientation.Rotate270 == ModeInfo.Orientation) || ((int)Orientation.Rotate90 == ModeInfo.Orientation) 
                || ((int)Angle.Rotate270 == ModeInfo.Orientation) || ((int)Angle.Rotate90 == ModeInfo.Orientation))
            {
                // Accepts the 90 and 270 values of either enum, so callers may pass Orientation or
                // Angle numbers. Example: XRes 1920 and YRes 1080 with a 90 setting give width
                // 1080 and height 1920.
                modifedXRes = ModeInfo.YRes;
                modifedYRes = ModeInfo.XRes;
            }

            //Set rotation orientation.
            if (OSOrientationAndAngleConversion(DevMode.dmDisplayOrientation, (int)ConvertType.CT_OSandPRIRETIA) != ModeInfo.Orientation)
            {
                // The current orientation is converted to Angle form for the comparison, and the
                // requested angle is converted back to DEVMODE form; this second call takes the
                // else branch because its type is not CT_OSandPRIRETIA.
                DevMode.dmDisplayOrientation = OSOrientationAndAngleConversion((int)ModeInfo.Orientation, (int)ConvertType.CT_ATIandOS);
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_DISPLAYORIENTATION;
            }

			// A primary device is always placed at 0,0, whatever position was requested.
			if(isPrimary)
			{
				ModeInfo.XPos = 0;
				ModeInfo.YPos = 0;
			}

            // Each block from here writes a value and sets its dmFields bit only when the value
            // differs from the current mode; these bits reach the API only when the purpose checks
            // below leave the mask as it is.
            if (DevMode.dmPositionX != ModeInfo.XPos
                || DevMode.dmPositionY != ModeInfo.YPos)
            {
                DevMode.dmPositionX = ModeInfo.XPos;
                DevMode.dmPositionY = ModeInfo.YPos;
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_POSITION;
            }
            if (DevMode.dmPelsWidth != modifedXRes)
            {
                DevMode.dmPelsWidth = modifedXRes;
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_PELSWIDTH;
            }
            if (DevMode.dmPelsHeight != modifedYRes)
            {
                DevMode.dmPelsHeight = modifedYRes;
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_PELSHEIGHT;
            }
            if (DevMode.dmDisplayFrequency != ModeInfo.RefreshRate)
            {
                DevMode.dmDisplayFrequency = ModeInfo.RefreshRate;
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_DISPLAYFREQUENCY;
            }
            // Colour depth is narrowed to short to match dmBitsPerPel before it is compared.
            if (DevMode.dmBitsPerPel != (short)ModeInfo.ColourDepth)
            {
                DevMode.dmBitsPerPel = (short)ModeInfo.ColourDepth;
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_BITSPERPEL;
            }

            // Init, detach, save-to-registry or an angle change discard the per-field bits and
            // send the full common mask, so every value is applied whether it changed or not. An
            // attach or mode change sends only display flags and frequency, so size, position and
            // orientation are not sent; any other purpose keeps the per-field bits.
            if (((int)ModeChangePurpose.FOR_INIT_SYSTEM == purpose)
                || ((int)ModeChangePurpose.FOR_DETACH_DEVICES == purpose) 
                || ((int)ModeChangePurpose.FOR_SAVE_MODE_TO_REGISTRY == purpose)
                || angleChanged)
            {
                //Do mode change with the new settings when initiating system or look up to detach devices.
                DevMode.dmFields = (int)User32API.DisplayFieldFlags.DM_COMMON_FIELDS;
            }
            else if ((int)ModeChangePurpose.FOR_ATTACH_OR_MODE_CHANGE_DEVICE == purpose)
            {
                //In this time we assume new display mode is valid already.
                //Do not update pel height and width.
                DevMode.dmFields = (int)(User32API.DisplayFieldFlags.DM_DISPLAYFLAGS | User32API.DisplayFieldFlags.DM_DISPLAYFREQUENCY);
            }

            // Frequency is added to every non-empty mask, while a zero mask stays zero so that
            // OSChangeDisplaySetting makes no call.
            if (0 != DevMode.dmFields)
            {
                //Add DEVMODE update frequenency to dmFields always.
                DevMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_DISPLAYFREQUENCY;
            }

            // XOR flips the attached-to-desktop bit of dmDisplayFlags for attach, save-to-registry
            // or angle changes, so a mode that already carries the bit loses it.
            if ((int)ModeChangePurpose.FOR_ATTACH_OR_MODE_CHANGE_DEVICE == purpose 
                || (int)ModeChangePurpose.FOR_SAVE_MODE_TO_REGISTRY == purpose
                || angleChanged)
            {
                DevMode.dmDisplayFlags = DevMode.dmDisplayFlags ^ (int)User32API.DisplayModeFlags.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP;
            }
        }

        //Rotation on OS and PRIRETIA is converse.
        private int OSOrientationAndAngleConversion(int orientation, int dataType)
        {
            // Maps between DEVMODE Orientation and Angle numbers: CT_OSandPRIRETIA converts
            // Orientation to Angle, and any other type converts the other way. 0 and 180 map
            // straight across and unknown input maps to 0. Under IsLHOS, 90 and 270 trade places
            // in both directions, so for 0, 90, 180 and 270 converting there and back returns the
            // original value.
            int convertedValue = 0;
            if (dataType == (int)ConvertType.CT_OSandPRIRETIA)
            {
                switch (orientation)
                {
                    case (int)Orientation.Rotate90:
                        if (IsLHOS)
                        {
                            convertedValue = (int)Angle.Rotate270;
                        }
                        else
                        {
                            convertedValue = (int)Angle.Rotate90;
                        }
                        break;
                    case (int)Orientation.Rotate180:
                        convertedValue = (int)Angle.Rotate180;
                        break;
                    case (int)Orientation.Rotate270:
                        if (IsLHOS)
                        {
                            convertedValue = (int)Angle.Rotate90;
                        }
                        else
                        {
                            convertedValue = (int)Angle.Rotate270;
                        }
                        break;
                    case (int)Orientation.Rotate0:
                    default:
                        convertedValue = (int)Angle.Rotate0;
                        break;
                }
            }
            else
            {
                switch ((Angle)orientation)
                {
                    case Angle.Rotate90:
                        if (IsLHOS)
                        {
                            convertedValue = (int)Orientation.Rotate270;
                        }
                        else
                        {
                            convertedValue = (int)Orientation.Rotate90;
                        }
                        break;
                    case Angle.Rotate180:
                        convertedValue = (int)Orientation.Rotate180;
                        break;
                    case Angle.Rotate270:
                        if (IsLHOS)
                        {
                            convertedValue = (int)Orientation.Rotate90;
                        }
                        else
                        {
                            convertedValue = (int)Orientation.Rotate270;
                        }
                        break;
                    case Angle.Rotate0:
                    default:
                        convertedValue = (int)Orientation.Rotate0;
                        break;
                }
            }
            return convertedValue;
        }

        /// <summary>
        /// Check whether the device is primary device.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        private bool IsPrimary(string deviceName)
        {
            // Matches only a device that is attached, flagged primary and named exactly as given;
            // an unknown name yields false.
            int deviceNumber = 0;
            bool isPrimary = false;

            try
            {
                User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
                displayDevice.cb = Marshal.SizeOf(displayDevice);
                while (User32API.EnumDisplayDevices(null, deviceNumber, ref displayDevice, 0))
                {
                    int flag = (int)displayDevice.StateFlags;
                    if ((flag & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_ATTACHED) >= 1
                        && (flag & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_PRIMARY_DEVICE) >= 1
                        && deviceName == displayDevice.DeviceName)
                    {
                        isPrimary = true;
                        break;
                    }

                    deviceNumber++;
                }
            }
            catch(System.Exception e)
            {
                // Rethrown with only the message, the same way OSChangeDisplaySetting does.
                throw new Exception(e.Message);
            }


            return isPrimary;
        }

        /// <summary>
        /// Handles only the first attached primary device found. Its registry-stored mode
        /// (ENUM_REGISTRY_SETTINGS, not the live one) is rewritten at position 0,0 with
        /// CDS_NORESET, so the screen changes only at a later apply. If the stored position is
        /// already 0,0, nothing is written.
        /// </summary>
        private void ForcePrimaryDevicePositionInRegToZero()
        {
            User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
            displayDevice.cb = Marshal.SizeOf(displayDevice);
            for (int deviceNumber = 0; User32API.EnumDisplayDevices(null, deviceNumber, ref displayDevice, 0); deviceNumber++)
            {
                int flag = (int)displayDevice.StateFlags;
                if ((flag & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_ATTACHED) >= 1
                    && (flag & (int)User32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_PRIMARY_DEVICE) >= 1)
                {
                    User32API.DEVMODE devMode = new User32API.DEVMODE();
                    devMode.dmSize = (short)Marshal.SizeOf(devMode);
                    User32API.EnumDisplaySettings(displayDevice.DeviceName,
                        (int)User32API.DisplayConstants.ENUM_REGISTRY_SETTINGS, ref devMode);

                    if (devMode.dmPositionX == 0 && devMode.dmPositionY == 0)
                    {
                        break;
                    }

                    devMode.dmPositionX = 0;
                    devMode.dmPositionY = 0;
                    //Add position bit to DEVMODE fields.
                    devMode.dmFields |= (int)User32API.DisplayFieldFlags.DM_POSITION;

                    IntPtr pInt0 = IntPtr.Zero;
                    User32API.ChangeDisplaySettingsEx(displayDevice.DeviceName, ref devMode, pInt0,
                        (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY | (int)User32API.DisplayModeFlags.CDS_NORESET,
                        pInt0);

                    break;
                }
            }
        }

        /// <summary>
        /// Zeroes the size, depth and frequency of the device's current mode and stages it in the
        /// registry without applying it; OSChangeDisplaySetting's null-device apply call is what
        /// makes it take effect.
        /// </summary>
        private void CleanOneFailedAttachedDevice(string deviceName)
        {
            IntPtr pInt0 = IntPtr.Zero;
            User32API.DEVMODE devMode = new User32API.DEVMODE();
            devMode.dmSize = (short)Marshal.SizeOf(devMode);
            User32API.EnumDisplaySettings(deviceName,
                (int)User32API.Constants.I_CURRENT_SETTINGS, ref devMode);

            devMode.dmBitsPerPel = 0;
            devMode.dmDisplayFrequency = 0;
            devMode.dmPelsHeight = 0;
            devMode.dmPelsWidth = 0;
            devMode.dmFields = (int)User32API.DisplayFieldFlags.DM_COMMON_FIELDS;

            User32API.ChangeDisplaySettingsEx(deviceName,
                ref devMode,
                pInt0,
                (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY | (int)User32API.DisplayModeFlags.CDS_NORESET,
                pInt0);
        }

        /// <summary>
        /// Scores every listed mode against devMode and copies the lowest-scoring one into it.
        /// Width and height differences weigh 100 per pixel, refresh and depth 1 per unit. Example:
        /// asking for 1366x768 at 60 Hz and 32 bits, a 1360x768 60 Hz 32-bit mode scores 600 and
        /// 1280x720 scores 13400, so 1360x768 wins. Ties keep the earlier mode because the test is
        /// strict. False means no mode was listed and devMode is left untouched.
        /// </summary>
        public bool FindAValidMode(string deviceName, ref User32API.DEVMODE devMode)
        {
            User32API.DEVMODE currentDevMode = new User32API.DEVMODE();
            currentDevMode.dmSize = (short)Marshal.SizeOf(currentDevMode);
            DisplayModeInfoDataStruct modeInfo = new DisplayModeInfoDataStruct();
            int closeMode = Int32.MaxValue;
            int modeNumber = 0;
            bool find = false;
            while (User32API.EnumDisplaySettings(deviceName, modeNumber, ref currentDevMode) > 0)
            {
                int offset = Math.Abs(currentDevMode.dmPelsWidth - devMode.dmPelsWidth) * 100
                    + Math.Abs(currentDevMode.dmPelsHeight - devMode.dmPelsHeight) * 100
                    + Math.Abs(currentDevMode.dmDisplayFrequency - devMode.dmDisplayFrequency)
                    + Math.Abs(currentDevMode.dmBitsPerPel - devMode.dmBitsPerPel);

                if (offset < closeMode)
                {
                    find = true;
                    modeInfo.XRes = currentDevMode.dmPelsWidth;
                    modeInfo.YRes = currentDevMode.dmPelsHeight;
                    modeInfo.RefreshRate = currentDevMode.dmDisplayFrequency;
                    modeInfo.ColourDepth = currentDevMode.dmBitsPerPel;
                    //Set interlaced.
                    modeInfo.ModeFlag = currentDevMode.dmDisplayFlags;
                    closeMode = offset;
                }

                modeNumber++;
                // A new DEVMODE per index so fields from one mode do not leak into the next query.
                currentDevMode = new User32API.DEVMODE();
                currentDevMode.dmSize = (short)Marshal.SizeOf(currentDevMode);
            }

            if (find)
            {
                // Only width, height, frequency, display flags and depth are replaced; position,
                // orientation and dmFields keep the caller's values.
                devMode.dmPelsWidth = modeInfo.XRes;
                devMode.dmPelsHeight = modeInfo.YRes;
                devMode.dmDisplayFrequency = modeInfo.RefreshRate;
                devMode.dmDisplayFlags = modeInfo.ModeFlag;
                devMode.dmBitsPerPel = (short)modeInfo.ColourDepth;
            }

            return find;
        }

        //Save messages to the specified file.
        public static void WriteLog(string str)
        {
            // Every failure inside the try block, such as an unwritable directory, is swallowed,
            // so logging never throws to the caller.
            try
            {
                // A relative name, so the file is placed in the process's current working
                // directory.
                string strTempPath = "xwz_gr.txt";
                StreamWriter sw;
                if (File.Exists(strTempPath))
                {
                    sw = File.AppendText(strTempPath);
                }
                else
                {
                    sw = File.CreateText(strTempPath);
                }
                //Add the values
                sw.WriteLine(str);
                //close file
                sw.Close();
            }
            catch
            {
                //Don't do anything.
            }
        }

        /// <summary>
        /// Get corresponding DEMShare key from registry.
        /// </summary>
        /// <param name="keyType"></param>
        /// <param name="location"></param>
        /// <param name="Name">"" indicate (Default) key.</param>
        /// <returns></returns>
        public static string ReadRegistry(int keyType, string location, string Name)
        {
            // Returns null when the key or value is missing, when the value is not a string, or on
            // any error. This includes an invalid keyType, whose ApplicationException is caught by
            // the empty catch below.
            string value = null;
            RegistryKey regKey = null;
            object lockAccess = new object();

            try
            {
                switch (keyType)
                {
                    case (int)RegistryAccessType.atLocalMachine:
                        regKey = Registry.LocalMachine.OpenSubKey(location);
                        break;
                    case (int)RegistryAccessType.atCurrentUser:
                        regKey = Registry.CurrentUser.OpenSubKey(location);
                        break;
                    default:
                        throw new ApplicationException("Invalid HKEY Type");
                }

                if (regKey != null)
                {
                    value = regKey.GetValue(Name) as string;
                    // An empty name targets the default value; if that is unset, an empty string
                    // is returned, so an existing key with no default gives an empty string while
                    // a missing key gives null.
                    if (value == null && String.Equals(Name, String.Empty))
                    {
                        value = String.Empty;
                    }              
                }
            }
            catch
            { }
            finally
            {
                if (regKey != null)
                {
                    // Closed in finally, so the key handle is released even after an exception.
                    regKey.Close();
                }
            }
               
            return value;
        }

            public static void WriteRegistry(int keyType, string location, string name, string value)
            {
                // Errors of any kind, including an invalid keyType, are swallowed, and the caller
                // gets no sign of whether anything was written.
                RegistryKey writeRegKey = null;
                object lockAccess = new object();
                try
                {
                    switch (keyType)
                    {
                        case (int)RegistryAccessType.atLocalMachine:
                            // Under LocalMachine the key is only opened for writing, so a missing
                            // key gives null and nothing is written; under CurrentUser,
                            // CreateSubKey creates the path when it is absent.
                            writeRegKey = Registry.LocalMachine.OpenSubKey(location, true);
                            break;
                        case (int)RegistryAccessType.atCurrentUser:
                            writeRegKey = Registry.CurrentUser.CreateSubKey(location);
                            break;
                        default:
                            throw new ApplicationException("Invalid HKEY Type");
                    }

                    if (writeRegKey != null)
                    {
                        // A string argument is stored as a registry string value.
                        writeRegKey.SetValue(name, value);
                    }
                }
                catch
                { }
                finally
                {
                    if (writeRegKey != null)
                    {
                        writeRegKey.Close();
                    }
                }
            }
            /// <summary>
            /// Flips the colour depth of the default display between 16 and 32 bits, with any depth
            /// other than 16 becoming 16. It applies the result at once with a registry update;
            /// other fields and the dmFields mask come from the current mode, and the returned
            /// status is ignored.
            /// </summary>
            public static void ModeSwitch()
            {
                User32API.DEVMODE currentDisplayMode = new User32API.DEVMODE();
                currentDisplayMode.dmSize = (short)Marshal.SizeOf(currentDisplayMode);
                User32API.EnumDisplaySettings(null, (int)User32API.Constants.I_CURRENT_SETTINGS, ref currentDisplayMode);
                currentDisplayMode.dmBitsPerPel = currentDisplayMode.dmBitsPerPel == 16 ? (short)32 : (short)16;
                User32API.ChangeDisplaySettings(ref currentDisplayMode, (int)User32API.DisplayModeFlags.CDS_UPDATEREGISTRY | (int)User32API.DisplayModeFlags.CDS_RESET);
            }
        #endregion

        }
    /// <summary>
    /// This custom attribute names the formatting method to use for a field.
    /// </summary>
    // This class inherits from Attribute to allow the attribute mechanism to work.
    [AttributeUsage(AttributeTargets.Field)]
    internal class CustomFormatter : Attribute
    {
        private string methodName;
        /// <summary>
        /// Read-only access to the formatting method name given to the constructor.
        /// </summary>
        internal string MethodName
        {
            get
            {
                return methodName;
            }
        }
        // The constructor is called when the attribute is set.
        internal CustomFormatter(string formatter)
        {
            // A null argument is stored as an empty string, so MethodName never returns null.
            methodName = formatter ?? string.Empty;
        }
    }
}
