/*
 * Wraps display-level driver queries and settings for one display on a graphics adapter. Each
 * method prepares a driver struct and calls the inherited DemDI with the adapter index and the
 * device name AdapterInformation returns for that index. It then passes back the driver's integer
 * status, where 0 means success. Some methods build on others and reduce the filled struct to one
 * value: audio support reads a flag from GetDDCInfoEx, analog MVPU connection and output type come
 * from GetDisplayDeviceInfo, and MVPU capability comes from GetDisplayOutputDescriptor. Output
 * values are generally written only when the status is 0, and most methods first reset them to a
 * default.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using PRIRETIA.ACE.DEM.Graphics.I1011;
using static PRIRETIA.ACE.DEM.Graphics.DemStructsI0811;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Declaration of <see cref="PRIRETIA.ACE.DEM.Graphics.DemDeviceBase"/> class.
    /// </summary>
    public class DemDeviceBase : DemBase
    {
        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="PRIRETIA.ACE.DEM.Graphics.DemDeviceBase"/> class, with initial instances of the Playback methods.
        /// </summary>
        /// <param name="demDITemp">The <see cref="PRIRETIA.ACE.DEM.Graphics.DemDriverDI"/> instance.</param>
        /// <param name="demCITemp">The <see cref="PRIRETIA.ACE.DEM.Graphics.DemDriverCI"/> instance.</param>
        /// <param name="adapterInformationTemp"><see cref="PRIRETIA.ACE.DEM.Graphics.OSAdapterInfo"/> instance holding details of the "base adapter" for this OS adapter object.</param>
        public DemDeviceBase(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformationTemp)
            : base(demDITemp, demCITemp, adapterInformationTemp)
        {
            // nothing else to do
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PRIRETIA.ACE.DEM.Graphics.DemDeviceBase"/> class, with initial instances of the Playback methods.
        /// </summary>
        /// <param name="demDITemp">The <see cref="PRIRETIA.ACE.DEM.Graphics.DemDriverDI"/> instance.</param>
        /// <param name="demCITemp">The <see cref="PRIRETIA.ACE.DEM.Graphics.DemDriverCI"/> instance.</param>
        /// <param name="demVATemp">The <see cref="PRIRETIA.ACE.DEM.Graphics.DemDriverVA"/> instance.</param>
        /// <param name="adapterInformationTemp"><see cref="PRIRETIA.ACE.DEM.Graphics.OSAdapterInfo"/> instance holding details of the "base adapter" for this OS adapter object.</param>
        public DemDeviceBase(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformationTemp)
            : base(demDITemp, demCITemp, demVATemp, adapterInformationTemp)
        {
            // Nothing else to do
        }
        #endregion

        #region DI Methods

        /// <summary>
        /// Fills the caller's DDC info struct for one display and returns the driver status
        /// unchanged. Any exception is rethrown as a plain Exception that carries only the original
        /// message, so callers see neither the original exception type nor its stack.
        /// </summary>
        internal int GetDDCInfo(int demAdapterIndex, int displayIndex, ref Gdi32APIDI.DISPLAYDDCINFO ddcInfo)
        {
            int errorStatus = 0;

            try
            {
                // The struct's unmanaged byte size, as Marshal.SizeOf measures it, goes into
                // ulSize before the call, so the callee receives the size of the layout being
                // passed.
                ddcInfo.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(ddcInfo);
                errorStatus = DemDI.DIGetDDCInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref ddcInfo);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// Gets the Base audio driver status
        /// </summary>
        public int GetBaseAudioDeviceSupportFromDriver(int demAdapterIndex, int displayIndex, ref bool baseAudioDeviceSupport)
        {
            int errorStatus = 0;
            try
            {
                // Cleared first, so a non-zero status or an exception before the flag test leaves
                // the answer as no audio support.
                baseAudioDeviceSupport = false;
                Gdi32APIDI.DISPLAYDDCINFOEX ddcInfoEx = new Gdi32APIDI.DISPLAYDDCINFOEX();

                // GetDDCInfoEx sets the struct size and calls the driver, and its status becomes
                // this method's result.
                errorStatus = GetDDCInfoEx(demAdapterIndex, displayIndex, ref ddcInfoEx);
                if (0 == errorStatus)
                {
                    // True only when the HDMI audio device bit is set in ulDDCInfoFlag; other bits
                    // in that field play no part.
                    baseAudioDeviceSupport = ((ddcInfoEx.ulDDCInfoFlag & (uint)Graphics.I1011.Gdi32APIDI.DISPLAYDDCINFOEX_FLAG.DISPLAYDDCINFOEX_FLAG_HDMIAUDIODEVICE) > 0) ? true : false;
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// Extended counterpart of GetDDCInfo with the same size-then-call pattern;
        /// GetBaseAudioDeviceSupportFromDriver reads its result.
        /// </summary>
        internal int GetDDCInfoEx(int demAdapterIndex, int displayIndex, ref Gdi32APIDI.DISPLAYDDCINFOEX ddcInfoEx)
        {
            int errorStatus = 0;

            try
            {
                ddcInfoEx.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(ddcInfoEx);
                errorStatus = DemDI.DIGetDDCInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref ddcInfoEx);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// Reads the range description and the current value of the adjustment item chosen by
        /// displayParameterItem, using two driver calls. Unlike most methods here it has no
        /// try/catch, so exceptions from DemDI reach the caller unwrapped.
        /// </summary>
        internal int GetOneDisplayAdjustmentItemFromDI(int demAdapterIndex, int displayIndex, int displayParameterItem, ref Gdi32APIDI.ADJUSTMENTINFO displayInfo, ref Int32 displayData, ref bool adjustable, ref bool needModeSwitch)
        {
            int errorStatus = 0;
            // All four outputs are reset before the driver is called, so a failed first call hands
            // back an empty info struct, 0, false and false rather than whatever the caller passed
            // in.
            displayInfo = new Gdi32APIDI.ADJUSTMENTINFO();
            displayData = 0;
            adjustable = false;
            needModeSwitch = false;

            var demDisplayAdjustmentInfoEx = new Gdi32APIDI.DI_ADJUSTMENTINFOEX();

            errorStatus = DemDI.DIGetDisplayAdjustmentInfoEx(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref demDisplayAdjustmentInfoEx);
            if (0 == errorStatus)
            {
                displayInfo = demDisplayAdjustmentInfoEx.sRangeInfo;
                // Any info type other than NONE counts as adjustable.
                adjustable = (demDisplayAdjustmentInfoEx.ulInfoType == (uint)Gdi32API.DisplayAdjInfoType.DI_ADJUSTMENTINFO_TYPE_NONE) ? false : true;
                // needModeSwitch mirrors the MODESWITCH bit of ulFlags.
                needModeSwitch = ((demDisplayAdjustmentInfoEx.ulFlags & (uint)Gdi32API.DisplayAdjInfoFlags.DI_ADJUSTMENTINFO_FLAG_MODESWITCH) > 0) ? true : false;

                // The value is requested only after the info call succeeded, and the returned
                // status is then this second call's. A non-zero result can therefore arrive with
                // displayInfo, adjustable and needModeSwitch already filled in.
                errorStatus = DemDI.DIGetDisplayAdjustmentData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayParameterItem, ref displayData);
            }

            return errorStatus;
        }

        /// <summary>
        /// Sizes and fills the display device info struct; GetMVPUAnalogConnectedInfo and
        /// GetDisplayOutputTypeInfo both read single fields from it.
        /// </summary>
        internal int GetDisplayDeviceInfo(int demAdapterIndex, int displayIndex, ref Gdi32APIDI.DISPLAYDEVICEINFO displayDeviceInfo)
        {
            int errorStatus = 0;
            try
            {
                displayDeviceInfo.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(displayDeviceInfo);
                errorStatus = DemDI.DIGetDisplayDeviceInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayDeviceInfo);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return errorStatus;
        }

        /// <summary>
        /// Fills the output descriptor struct that GetDisplayMVPUSupported tests for the
        /// MVPU-capable flag.
        /// </summary>
        internal int GetDisplayOutputDescriptor(int demAdapterIndex, int displayIndex, ref Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR displayOutputDescriptor)
        {
            int errorStatus = 0;
            try
            {
                errorStatus = DemDI.DIGetDisplayOutputDescriptor(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayOutputDescriptor);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return errorStatus;
        }

        internal int GetMVPUAnalogConnectedInfo(int demAdapterIndex, int displayIndex, ref bool isMVPUAnalogConnected)
        {
            // Starts false and becomes true only on success when the MVPU analog connected bit is
            // set in ulTypeInfo, which is tested as a 64-bit mask.
            isMVPUAnalogConnected = false;
            int errorStatus = 0;
            Gdi32APIDI.DISPLAYDEVICEINFO DisplayDeviceInfo = new Gdi32APIDI.DISPLAYDEVICEINFO();

            errorStatus = GetDisplayDeviceInfo(demAdapterIndex, displayIndex, ref DisplayDeviceInfo);

            if (0 == errorStatus)
            {
                isMVPUAnalogConnected = ((DisplayDeviceInfo.ulTypeInfo & (Int64)Graphics.I1011.Gdi32APIDI.DISPLAYTYPEINFO.DISPLAYTYPEINFO_MVPU_ANALOG_CONNECTED) > 0) ? true : false;
            }

            return errorStatus;
        }

        internal int GetDisplayOutputTypeInfo(int demAdapterIndex, int displayIndex, ref Int32 outputType)
        {
            // Reset to 0; on success ulOutputType is copied as is, with no translation.
            outputType = 0;
            int errorStatus = 0;
            Gdi32APIDI.DISPLAYDEVICEINFO DisplayDeviceInfo = new Gdi32APIDI.DISPLAYDEVICEINFO();

            errorStatus = GetDisplayDeviceInfo(demAdapterIndex, displayIndex, ref DisplayDeviceInfo);

            if (0 == errorStatus)
                outputType = DisplayDeviceInfo.ulOutputType;

            return errorStatus;
        }

        internal int GetDisplayMVPUSupported(int demAdapterIndex, int displayIndex, ref bool mvpuSupportedDisplay)
        {
            // Starts true rather than false, so when the descriptor query fails the display is
            // reported MVPU-capable alongside the non-zero status.
            mvpuSupportedDisplay = true;
            int errorStatus = 0;
            Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR displayOutputDescriptor = new Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR();

            errorStatus = GetDisplayOutputDescriptor(demAdapterIndex, displayIndex, ref displayOutputDescriptor);

            if (0 == errorStatus)
            {
                // On success only the MVPU_CAPABLE flag decides; for example, a flags value with
                // that bit clear yields false.
                mvpuSupportedDisplay = ((displayOutputDescriptor.ulDisplayOutputDescriptorFlags & (uint)Graphics.I1011.Gdi32APIDI.DISPLAYOUTPUTDESCRIPTOR.DISPLAYOUTPUTDESCRIPTOR_FLAG_MVPU_CAPABLE) > 0) ? true : false;
            }

            return errorStatus;
        }

        internal int GetHDMIConnectType(int demAdapterIndex, int displayIndex, ref bool isHDMIConnectType)
        {
            int errorStatus = 0;
            // Only HDMI type A or type B connectors set this to true; any other connector type, or
            // a failed query, leaves it false.
            isHDMIConnectType = false;
            try
            {
                Gdi32APIDI.DISPLAYGETDEVICECONFIG deviceConfig = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
                deviceConfig.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(deviceConfig);
                errorStatus = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref deviceConfig);

                if (0 == errorStatus)
                {
                    if (deviceConfig.ulConnectorType == (uint)Gdi32APIDI.DI_CONNECTOR_TYPE.DI_CONNECTOR_TYPE_HDMI_TYPE_A ||
                        deviceConfig.ulConnectorType == (uint)Gdi32APIDI.DI_CONNECTOR_TYPE.DI_CONNECTOR_TYPE_HDMI_TYPE_B)
                    {
                        isHDMIConnectType = true;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        internal int IsDevice2DisplaySupportUnderScan(int demAdapterIndex, int displayIndex, ref bool supportUnderScan)
        {
            int errorStatus = 0;
            supportUnderScan = false;
            try
            {
                Gdi32APIDI.UNDERSCANINFO underScanInfo = new Gdi32APIDI.UNDERSCANINFO();
                errorStatus = DemDI.DIGetUnderScanInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref underScanInfo);

                // The driver's ADL_INVALID_FEATURE status is turned into success with
                // supportUnderScan false, so it reads as a plain "not supported". Any other
                // non-zero status is returned as an error, still with false.
                if ((int)Look.ADL_INVALID_FEATURE == errorStatus)
                {
                    supportUnderScan = false;
                    errorStatus = 0;
                }
                else if (0 == errorStatus)
                {
                    // A successful query alone means support; the contents of underScanInfo are
                    // not examined.
                    supportUnderScan = true;
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        internal int SetDevice2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, int horizontalSize, int verticalSize, int horizontalPosition, int verticalPosition)
        {
            int errorStatus = 0;
            try
            {
                Gdi32APIDI.UNDERSCANDESC underScanModeInfo = new Gdi32APIDI.UNDERSCANDESC();

                // Sizes and positions are cast from int to uint unchecked, so for example -1
                // reaches the driver as 4294967295.
                underScanModeInfo.ulWidth = (uint)horizontalSize;
                underScanModeInfo.ulHeight = (uint)verticalSize;

                underScanModeInfo.ulPositionX = (uint)horizontalPosition;
                underScanModeInfo.ulPositionY = (uint)verticalPosition;

                // The descriptor is passed by value, so nothing is read back from the driver.
                errorStatus = DemDI.DISetUnderScanModeInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, underScanModeInfo);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return errorStatus;
        }

        internal int GetDevice2DisplaySizeAndPosition(int demAdapterIndex, int displayIndex, ref Gdi32APIDI.UNDERSCANINFO underScanInfo, ref Gdi32APIDI.UNDERSCANDESC underScanModeInfo, ref bool adjustable)
        {
            int errorStatus = 0;
            // Starts false, so a failed range query reports the display as not adjustable.
            adjustable = false;
            try
            {
                errorStatus = DemDI.DIGetUnderScanInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref underScanInfo);

                if (0 == errorStatus)
                {
                    // Adjustable unless all seven listed range fields sum to zero. For example,
                    // all zero gives false, while ulMaxWidth of 1920 with the rest zero gives
                    // true.
                    if (underScanInfo.ulDefaultHeight +
                        underScanInfo.ulDefaultWidth +
                        underScanInfo.ulHStep +
                        underScanInfo.ulMaxHeight +
                        underScanInfo.ulMaxWidth +
                        underScanInfo.ulMinHeight +
                        underScanInfo.ulMinWidth == 0)
                    {
                        adjustable = false;
                    }
                    else
                    {
                        adjustable = true;
                    }

                    // The current size and position are read only after the range query succeeded,
                    // and this call's status becomes the result.
                    errorStatus = DemDI.DIGetUnderScanModeInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref underScanModeInfo);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// Reads the preserve-aspect-ratio display option: the request names the option in
        /// ulOption, and on success ulValue and ulDefault supply the current and default settings.
        /// On failure the three ref outputs keep whatever the caller passed in.
        /// </summary>
        public int GetPerservedAspectRatio(int demAdapterIndex, int displayIndex, ref bool perservedAspectRatioSupport,
                                           ref Int32 perservedAspectRatio, ref Int32 perservedAspectRatioDefault)
        {
            int errorStatus = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Graphics.I1011.Gdi32API.DI_DISPLAYOPTION_TYPE.DISPLAYOPTION_PRESERVE_ASPECT_RATIO;

                errorStatus = DemDI.DIGetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayOption);

                if (0 == errorStatus)
                {
                    perservedAspectRatioSupport = true;
                    perservedAspectRatio = (Int32)displayOption.ulValue;
                    perservedAspectRatioDefault = (Int32)displayOption.ulDefault;
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// Writes the preserve-aspect-ratio option: the new setting travels in ulValue, and the
        /// struct goes to DISetDisplayOption by value.
        /// </summary>
        public int SetPerservedAspectRatio(int demAdapterIndex, int controllerIndex, int displayIndex, int perservedAspectRatio)
        {
            int errorStatus = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Graphics.I1011.Gdi32API.DI_DISPLAYOPTION_TYPE.DISPLAYOPTION_PRESERVE_ASPECT_RATIO;
                displayOption.ulValue = (uint)perservedAspectRatio;

                errorStatus = DemDI.DISetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayOption);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// GPU scaling is read through the CURRENTUNDERSCAN display option, following the same
        /// pattern as GetPerservedAspectRatio, including outputs left untouched on failure.
        /// </summary>
        public int GetGPUScaling(int demAdapterIndex, int displayIndex, ref bool GPUScalingSupport, ref Int32 GPUScalingEnable, ref Int32 GPUScalingEnableDefault)
        {
            int errorStatus = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Gdi32API.DI_DISPLAYOPTION_TYPE.DI_DISPLAYOPTION_CURRENTUNDERSCAN;

                errorStatus = DemDI.DIGetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref displayOption);

                if (0 == errorStatus)
                {
                    GPUScalingSupport = true;
                    GPUScalingEnable = (Int32)displayOption.ulValue;
                    GPUScalingEnableDefault = (Int32)displayOption.ulDefault;
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        /// <summary>
        /// Writes the CURRENTUNDERSCAN option with GPUScalingEnable cast to uint as its value.
        /// </summary>
        public int SetGPUScaling(int demAdapterIndex, int controllerIndex, int displayIndex, int GPUScalingEnable)
        {
            int errorStatus = 0;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Gdi32API.DI_DISPLAYOPTION_TYPE.DI_DISPLAYOPTION_CURRENTUNDERSCAN;
                displayOption.ulValue = (uint)GPUScalingEnable;

                errorStatus = DemDI.DISetDisplayOption(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, displayOption);
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return errorStatus;
        }

        #endregion
    }
}
