/*
 * Reads and writes LCD panel settings for one display through the DemDI driver calls: image
 * expansion, preserved aspect ratio and the display's resolution and refresh limits. The image
 * expansion Get and Set first replace an out-of-range controller index with GetControllerIndex.
 * They then probe with IsControllerConfigGetSupported and take the controller config path when
 * that read succeeds, otherwise the display option path. Every method returns the driver's int
 * code, and output values are filled only when it is 0. Caught exceptions are rethrown as a plain
 * Exception carrying only the original message.
 */
using System;
using System.Runtime.InteropServices;


namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Holds no state of its own; each call looks up the device name from AdapterInformation by
    /// adapter index rather than keeping it.
    /// </summary>
    public class DeviceLCDSettings_0601 : DemDeviceBase, IDEMDeviceLCDSettings_0601
    {
        public DeviceLCDSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        { }

        #region  IDEMDeviceLCDSettings_0601 methods

        /// <summary>
        /// Overload for callers that do not need the default flag; the default is written into a
        /// local and dropped.
        /// </summary>
        public int GetLCDImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref Boolean imageExpansionSupport, ref Boolean imageExpansionEnable)
        {
            bool imageExpansionEnableDefault = false;

            return GetLCDImageExpansion(demAdapterIndex, controllerIndex, displayIndex, ref imageExpansionSupport, ref imageExpansionEnable, ref imageExpansionEnableDefault);
        }

        /// <summary>
        /// Picks the read path the same way SetLCDImageExpansion picks its write path, so a value
        /// set through one path is read back through it while the probe result stays the same. On a
        /// nonzero return code, support and enable keep whatever the caller passed in.
        /// </summary>
        public int GetLCDImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, ref Boolean imageExpansionSupport, ref Boolean imageExpansionEnable, ref Boolean imageExpansionEnableDefault)
        {
            int retCode = 0;

            try
            {
                // Valid indexes are 0 through ControllerMax inclusive; for example, -1 or
                // ControllerMax + 1 is replaced by the adapter's controller index.
                if ((controllerIndex < 0) || (controllerIndex > (int)Gdi32APIDI.DI_CONTROLLERMODE.ControllerMax))
                {
                    controllerIndex = GetControllerIndex(demAdapterIndex);
                }

                //use ControllerConfig for DT/mobility product which support ControllerConfig and LVDS is detected
                if (IsControllerConfigGetSupported(demAdapterIndex, controllerIndex))
                {
                    // The controller config read fills no default, so this path always reports the
                    // default as enabled.
                    imageExpansionEnableDefault = true;
                    retCode = GetimageExpansionFromControllerConfig(demAdapterIndex, controllerIndex, ref imageExpansionSupport, ref imageExpansionEnable);
                }
                else
                {
                    retCode = GetimageExpansionFromDisplayOption(demAdapterIndex, displayIndex, ref imageExpansionSupport, ref imageExpansionEnable, ref imageExpansionEnableDefault);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Uses the same index normalization and path choice as the Get overload with six
        /// arguments, so the setting is written where it will later be read.
        /// </summary>
        public int SetLCDImageExpansion(int demAdapterIndex, int controllerIndex, int displayIndex, Boolean imageExpansionEnable)
        {
            int retCode = 0;

            try
            {
                if ((controllerIndex < 0) || (controllerIndex > (int)Gdi32APIDI.DI_CONTROLLERMODE.ControllerMax))
                {
                    controllerIndex = GetControllerIndex(demAdapterIndex);;
                }

                //for DT/mobility, use ControllerConfig which is recommended by Catalyst
                if (IsControllerConfigGetSupported(demAdapterIndex, controllerIndex))
                {
                    retCode = SetimageExpansionUsingControllerConfig(demAdapterIndex, controllerIndex, imageExpansionEnable);
                }
                else
                {
                    retCode = SetimageExpansionUsingDisplayOption(demAdapterIndex, controllerIndex, displayIndex, imageExpansionEnable);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Reads the DISPLAYOPTION_LCD_EXPANSION_EX option for the display. Support becomes true
        /// only on code 0. Enabled and default are true only when the driver value is exactly 1;
        /// any other value, such as 2, gives false.
        /// </summary>
        int GetimageExpansionFromDisplayOption(int demAdapterIndex, int displayIndex, ref bool imageExpansionSupport, ref Boolean imageExpansionEnable, ref Boolean imageExpansionEnableDefault)
        {
            int retCode = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION di_DisplayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                // Every request struct in this class gets its size field filled from the
                // marshalled layout before it goes to the driver.
                di_DisplayOption.ulSize = (uint)Marshal.SizeOf(di_DisplayOption);
                di_DisplayOption.ulOption = (uint)Gdi32APIDI.DI_DISPLAYOPTIONENUM.DISPLAYOPTION_LCD_EXPANSION_EX;

                retCode = DemDI.DIGetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref di_DisplayOption);

                if (0 == retCode)
                {
                    imageExpansionSupport = true;
                    imageExpansionEnable = (1 == di_DisplayOption.ulValue) ? true : false;
                    imageExpansionEnableDefault = (1 == di_DisplayOption.ulDefault) ? true : false;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Reads the controller config and reports expansion as enabled only when lExpansion is
        /// exactly 1; the struct is discarded after that.
        /// </summary>
        int GetimageExpansionFromControllerConfig(int demAdapterIndex, int controllerIndex, ref bool imageExpansionSupport, ref Boolean imageExpansionEnable)
        {
            int retCode = 0;

            try
            {
                Gdi32APIDI.CONTROLLERCONFIG di_ControllerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                di_ControllerConfig.ulSize = (uint)Marshal.SizeOf(di_ControllerConfig);

                retCode = DemDI.DIGetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref di_ControllerConfig);

                if (0 == retCode)
                {
                    imageExpansionSupport = true;
                    imageExpansionEnable = (1 == di_ControllerConfig.lExpansion) ? true : false;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Does a read-modify-write so the config fields other than expansion go back with the
        /// driver's current values. If the read fails, nothing is written and the read's code is
        /// returned.
        /// </summary>
        int SetimageExpansionUsingControllerConfig(int demAdapterIndex, int controllerIndex, Boolean imageExpansionEnable)
        {
            int retCode = 0;

            try
            {
                Gdi32APIDI.CONTROLLERCONFIG di_ControllerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                di_ControllerConfig.ulSize = (uint)Marshal.SizeOf(di_ControllerConfig);

                retCode = DemDI.DIGetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref di_ControllerConfig);

                if (0 == retCode)
                {
                    di_ControllerConfig.lExpansion = (imageExpansionEnable ? 1 : 0);
                    // The change flag names only expansion as the field being changed.
                    di_ControllerConfig.ulChangeFlag = (uint)Gdi32APIDI.DI_CONTROLLERCONFIGENUM.CONTROLLERCONFIG_EXPANSION;
                    // ORs in the apply-now bit so flag bits already set by the read are kept.
                    di_ControllerConfig.ulControllerConfigflag =
                        di_ControllerConfig.ulControllerConfigflag | (uint)Gdi32APIDI.DI_CONTROLLERCONFIGENUM.CONTROLLERCONFIG_APPLY_NOW;

                    string deviceName = AdapterInformation.GetDeviceName(demAdapterIndex);
                    retCode = DemDI.DISetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, di_ControllerConfig);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the display option first. Only when that write returns 0 does it read the
        /// controller mode and write it back. The mode calls do not change the returned code, so a
        /// failure there is not reported.
        /// </summary>
        int SetimageExpansionUsingDisplayOption(int demAdapterIndex, int controllerIndex, int displayIndex, bool imageExpansionEnable)
        {
            int retCode = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION di_DisplayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                di_DisplayOption.ulSize = (uint)Marshal.SizeOf(di_DisplayOption);
                di_DisplayOption.ulOption = (uint)Gdi32APIDI.DI_DISPLAYOPTIONENUM.DISPLAYOPTION_LCD_EXPANSION_EX;
                di_DisplayOption.ulValue = (uint)(imageExpansionEnable ? 1 : 0);

                retCode = DemDI.DISetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, di_DisplayOption);

                if (0 == retCode)
                {
                    // we need to update controller mode also
                    Gdi32APIDI.CONTROLLERMODE Controller = new Gdi32APIDI.CONTROLLERMODE();
                    Controller.ulSize = (uint)Marshal.SizeOf(Controller);

                    if (0 == DemDI.DIGetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref Controller))
                    {
                        // Assigns the modify flag outright, replacing whatever flags the read
                        // returned.
                        Controller.ulFlags = (uint)Gdi32APIDI.DI_CONTROLLERMODEENUM.CONTROLLERMODE_MODIFY;
                        DemDI.DISetControllerMode(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, Controller);
                    }
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return retCode;
        }

        public int GetLCDPerservedAspectRatio(int demAdapterIndex, int displayIndex, ref Boolean perservedAspectRatioSupport, ref int perservedAspectRatio)
        {
#pragma warning disable 219
            int perservedAspectRatioDefault = 0;
#pragma warning restore 219
            return GetLCDPerservedAspectRatio(demAdapterIndex, displayIndex, ref perservedAspectRatioSupport, ref perservedAspectRatio, ref perservedAspectRatioDefault);
        }

        /// <summary>
        /// Forwards to the base class helper unchanged.
        /// </summary>
        public int GetLCDPerservedAspectRatio(int demAdapterIndex, int displayIndex, ref Boolean perservedAspectRatioSupport, ref int perservedAspectRatio, ref int perservedAspectRatioDefault)
        {
            return GetPerservedAspectRatio(demAdapterIndex, displayIndex, ref perservedAspectRatioSupport, ref perservedAspectRatio, ref perservedAspectRatioDefault);
        }

        /// <summary>
        /// Forwards to the base class helper; no controller index normalization is done here,
        /// unlike SetLCDImageExpansion.
        /// </summary>
        public int SetLCDPerservedAspectRatio(int demAdapterIndex, int controllerIndex, int displayIndex, int perservedAspectRatio)
        {
            return SetPerservedAspectRatio(demAdapterIndex, controllerIndex, displayIndex, perservedAspectRatio);
        }

        /// <summary>
        /// Fills the maximum horizontal and vertical resolution and the maximum refresh from the
        /// display limits; on a nonzero code retStruct is left untouched. There is no try/catch
        /// here, so exceptions reach the caller with their own type.
        /// </summary>
        public int GetLCDDDCInfo(int demAdapterIndex, int displayIndex, ref LCDDDCStruct retStruct)
        {
            int retCode = 0;
            Gdi32APIDI.DISPLAYLIMITS displayInfo = new Gdi32APIDI.DISPLAYLIMITS();
            displayInfo.ulSize = (uint)Marshal.SizeOf(displayInfo);
            retCode = DemDI.DIGetDisplayLimits(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayInfo);
            if (0 == retCode)
            {
                // The unsigned values are cast to int, so a value above int.MaxValue would come
                // out negative in an unchecked context.
                retStruct.MaxResolutionX = (int)displayInfo.ulMaxHResolution;
                retStruct.MaxResolutionY = (int)displayInfo.ulMaxVResolution;
                retStruct.MaxRefreshRate = (int)displayInfo.ulMaxRefresh;
            }

            return retCode;
        }

        /// <summary>
        /// Treats a successful controller config read as proof of support and discards the data
        /// read. Because of this, each expansion Get or Set that takes the config path reads the
        /// config twice.
        /// </summary>
        bool IsControllerConfigGetSupported(int demAdapterIndex, int controllerIndex)
        {
            int retCode = 0;
            try
            {
                Gdi32APIDI.CONTROLLERCONFIG di_ControllerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                di_ControllerConfig.ulSize = (uint)Marshal.SizeOf(di_ControllerConfig);

                retCode = DemDI.DIGetControllerConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref di_ControllerConfig);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            // Any nonzero driver code means not supported, which sends callers to the display
            // option path.
            if (0 != retCode)
                return false;

            return true;
        }
        #endregion
    }
}
