/*
 * Lists a display's customized modes by asking the driver for index 0, 1, 2 and so on. It stops at
 * a driver error, at a mode with a zero dimension or refresh rate, or after 100 modes. Along with
 * the modes, it returns the driver's ulModeListVacancy value as the number of allowed customized
 * modes.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Handles device common related in DEM.
    /// </summary>
    public class DeviceCommonSettings_0805 : DemBase, IDEMDeviceCommonSettings_0805
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the DeviceCommonSettings_0805 class.
        /// </summary>
        /// <param name="demDITemp">The DI driver</param>
        /// <param name="demCITemp">The CI driver</param>
        /// <param name="adapterInformation">The adapter information</param>
        public DeviceCommonSettings_0805(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation)
        {
        }
        #endregion

        #region IDEMDeviceCommonSettings_0805 Members

        /// <summary>
        /// Gets the display customized modes.
        /// </summary>
        /// <param name="demAdapterIndex">The adapter index</param>
        /// <param name="displayIndex">The display index</param>
        /// <param name="customizedMode">Returns the customized mode</param>
        /// <param name="numOfAllowedCustomModes">The number of allowed customized modes</param>
        /// <returns>An error code</returns>
        public int GetDisplayCustomizedMode(int demAdapterIndex, int displayIndex, out DisplayCustomizedModeStruct[] customizedMode, out int numOfAllowedCustomModes)
        {
            int errorCode = 0; /// the function error code
            customizedMode = null;

            try
            {
                List<Gdi32APIDI.DISPLAYCUSTOMIZEDMODE> displayCustomizedMode = new List<Gdi32APIDI.DISPLAYCUSTOMIZEDMODE>();
                int count = 0;
                while (errorCode == 0)
                {
                    Gdi32APIDI.DISPLAYCUSTOMIZEDMODE modeData = new Gdi32APIDI.DISPLAYCUSTOMIZEDMODE();
                    modeData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(modeData);
                    errorCode = this.DemDI.DIGetDisplayCustomizedMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, count, ref modeData);
                    if (errorCode == 0)
                    {
                        // A mode with zero height, width or refresh rate marks the end of the list
                        // and becomes error -1, which ends the loop.
                        if ((modeData.ulModeHeight <= 0) || (modeData.ulModeWidth <= 0) || (modeData.ulRefreshRate <= 0))
                        {
                            errorCode = -1;
                        }
                        else
                        {
                            // When count reaches 100, the mode just fetched is dropped and the
                            // loop exits with errorCode still 0.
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

                // The out value is set before the count check, so it is assigned on every path
                // that returns normally.
                numOfAllowedCustomModes = 0;

                // With no modes kept, customizedMode stays null and the loop's error code is
                // returned. With at least one mode, the result is success.
                if (0 < count)
                {
                    errorCode = 0;
                    customizedMode = new DisplayCustomizedModeStruct[count];
                    count = 0;
                    // The vacancy is read only from the first mode; the values carried by later
                    // modes are ignored.
                    numOfAllowedCustomModes = (int)displayCustomizedMode[0].ulModeListVacancy;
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
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return errorCode;
        }
        #endregion
    }
}
