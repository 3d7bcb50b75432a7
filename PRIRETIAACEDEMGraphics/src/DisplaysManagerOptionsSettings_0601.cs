using PRIRETIA.ACE.DEM.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class DisplaysManagerOptionsSettings_0601 : DemBase, IDEMDisplaysManagerOptionsSettings_0601
    {
        public DisplaysManagerOptionsSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation) { }

        #region Properties

        #region Mouse Orientation (PIV - 3D component)
        /// <summary>
        /// To check whether mouse track is supported
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <returns>true mousetrack is supported and false if not</returns>
        public bool GetMouseTrackSupport(int demAdapterIndex)
        {
            // Variable Declaration
            int statusCode = 0;
            Gdi32APICI.CIMOUSEORIENTATION mouseTrack = new Gdi32APICI.CIMOUSEORIENTATION();
            // Initialize structure
            mouseTrack.ulSize = (uint)Marshal.SizeOf(mouseTrack);
            try
            {
                statusCode = DemCI.CIGetMouseTrack(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref mouseTrack);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            // Any non-success status, including an unsupported adapter, is reported as false. The
            // status code itself is discarded.
            if (statusCode != ADLConstants.SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// To Get mouse track status;
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <param name="mouseTrackEnabled">true if enabled and false if disabled</param>
        /// <returns>Returns 0 if the call is successful and it will throw an exception in case of any error</returns>
        public int GetMouseTrackStatus(int demAdapterIndex, ref bool mouseTrackEnabled)
        {
            int statusCode = 0;
            Gdi32APICI.CIMOUSEORIENTATION mouseTrack = new Gdi32APICI.CIMOUSEORIENTATION();
            mouseTrack.ulSize = (uint)Marshal.SizeOf(mouseTrack);
            try
            {
                statusCode = DemCI.CIGetMouseTrack(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref mouseTrack);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    // Only ulTrackRotation == 1 counts as enabled. Every other value reads as
                    // disabled.
                    mouseTrackEnabled = (mouseTrack.ulTrackRotation == 1) ? true : false;
                }
                else
                {
                    mouseTrackEnabled = false;
                }
            }
            catch (Exception e)// Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }
           
        /// <summary>
        /// To enable/disable mouse track
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <param name="mouseTrackEnabled">input parameter, true to enable and false to disable</param>
        /// <returns>Returns 0 if the call is successful and it will throw an exception in case of any error</returns>
        public int SetMouseTrackStatus(int demAdapterIndex, bool mouseTrackEnabled)
        {
            int statusCode = 0;
            Gdi32APICI.CIMOUSEORIENTATION mouseTrack = new Gdi32APICI.CIMOUSEORIENTATION();
            mouseTrack.ulSize = (uint)Marshal.SizeOf(mouseTrack);
            mouseTrack.ulTrackRotation = (uint)(mouseTrackEnabled ? 1 : 0);
            try
            {
                statusCode = DemCI.CISetMouseTrack(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), mouseTrack);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }
        #endregion

        /// <summary>
        /// To get controller supported refresh rate. 
        /// </summary>
        /// <param name="demAdapterIndex">Driver adapter index</param>
        /// <param name="controllerIndex">controller index</param>
        /// <param name="displayIndexList">display index list</param>
        /// <param name="controllerRefreshRate">controller refresh rate array --out param</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int GetControllerSupportedRefreshRate(int demAdapterIndex, int controllerIndex, int[] displayIndexList, out int[] controllerRefreshRate)
        {
            int statusCode = 0;
            int displayMapTemp = 0;
            int modeIndexTemp = 0;
            controllerRefreshRate = null;
            // Status -6 is returned for a negative controller index. A null or
            // duplicate-containing display list leaves the display map at 0.
            if (controllerIndex < 0)
            {
                statusCode = -6;
            }
            else if (!(IsTheSameElementInArray(displayIndexList)))
            {
                // The display map is a bit mask with one bit per display index. For example,
                // indexes 0 and 2 give 1 + 4 = 5.
                displayMapTemp = GetSumOfPowerTwo(displayIndexList);
            }

            // A negative map from GetSumOfPowerTwo is rejected with -7 before any driver call is
            // made.
            if (statusCode == ADLConstants.SUCCESS && displayMapTemp < 0)
            {
                statusCode = -7;
            }
            if (statusCode != ADLConstants.SUCCESS)
            {
                return statusCode;
            }

            Gdi32APIDI.CONTROLLERVIEW controlView = new Gdi32APIDI.CONTROLLERVIEW();
            controlView.ulSize = (uint)Marshal.SizeOf(controlView);
            List<uint> refreshRateList = new List<uint>();
            try
            {
                // Mode indexes are walked from 0 until the driver fails or reports a refresh rate
                // of 0.
                while (statusCode == ADLConstants.SUCCESS)
                {
                    statusCode = DemDI.DIGetControllerView(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, modeIndexTemp, displayMapTemp, ref controlView);

                    if (controlView.ulRefreshRate <= 0)
                    {
                        statusCode = -1;
                    }
                    else
                    {
                        // Mode indexes are capped at 1000, which bounds the loop if the driver
                        // keeps succeeding.
                        if (modeIndexTemp >= 1000)
                        {
                            break;
                        }
                        // Only distinct rates are kept, in the order they were first seen.
                        if (!(refreshRateList.Contains(controlView.ulRefreshRate)))
                        {
                            refreshRateList.Add(controlView.ulRefreshRate);
                        }
                        modeIndexTemp++;
                    }
                }
                controllerRefreshRate = new int[refreshRateList.Count];
                for (int loopIndex = 0; loopIndex < refreshRateList.Count; loopIndex++)
                {
                    controllerRefreshRate[loopIndex] = Convert.ToInt32(refreshRateList[loopIndex]);
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            // An empty result returns -1 even when the driver calls succeeded.
            // controllerRefreshRate is then an empty array, not null.
            if (refreshRateList.Count <= 0)
            {
                return -1;
            }
            return ADLConstants.SUCCESS;
        }

        /// <summary>
        /// To get force device connection setting
        /// </summary>
        /// <param name="demAdapterIndex">Driver adapter index</param>
        /// <param name="displayIndex">display index</param>
        /// <param name="forceDeviceConnectionSupport"> for the display is supported or not (out)</param>
        /// <param name="forceDeviceConnection">force device connection value for the display-(out)</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int GetForceDeviceConnection(int demAdapterIndex, int displayIndex, ref bool forceDeviceConnectionSupport, ref bool forceDeviceConnection)
        {
            int statusCode = 0;
            Gdi32APIDI.DISPLAYGETDEVICECONFIG getConfig = new Gdi32APIDI.DISPLAYGETDEVICECONFIG();
            getConfig.ulSize = (uint)Marshal.SizeOf(getConfig);
            try
            {
                statusCode = DemDI.DIGetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref getConfig);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    // Bit value 4 is tested with "> 1". Because the masked value can only be 0 or
                    // 4, this works as a plain bit test.
                    forceDeviceConnectionSupport = ((getConfig.ulDeviceConfigCapEx & 4u) > 1) ? true : false;
                    forceDeviceConnection = ((getConfig.ulDeviceFlags & 4u) > 1) ? true : false;
                }
            }
            catch (Exception e)
            {
                // Unexpected Error Handling                
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To set force device connection setting
        /// </summary>
        /// <param name="demAdapterIndex">Driver adapter index</param>
        /// <param name="displayIndex">display index</param>
        /// <param name="forceDeviceConnection">force device connection value for the display</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int SetForceDeviceConnection(int demAdapterIndex, int displayIndex, bool forceDeviceConnection)
        {
            int statusCode = 0;
            Gdi32APIDI.DISPLAYSETDEVICECONFIG setConfig = new Gdi32APIDI.DISPLAYSETDEVICECONFIG();
            setConfig.ulSize = (uint)Marshal.SizeOf(setConfig);
            // Option 5 selects the force-connection setting. ulDeviceData is 1 to force and 0 to
            // clear.
            setConfig.ulDeviceConfigOption = 5u;
            setConfig.ulDeviceData = (uint)(forceDeviceConnection ? 1 : 0);
            try
            {
                statusCode = DemDI.DISetDisplayDeviceConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), displayIndex, ref setConfig);
            }
            catch (Exception e)
            {
                // Unexpected Error Handling    
                throw new Exception(e.Message);
            }
            return statusCode;
        }



        // DVI interface toggle 
        // This function gets the DVI support status and status (enabled or disabled) for Single Link/Dual Link/4K Support for a given Adapter
        private int GetDVIInfo(int demAdapterIndex, uint infoType, ref bool dviSupported, ref bool dviEnabled)
        {
            int statusCode = 0;
            try
            {
                Gdi32APIDI.DI_ADAPTERADJUSTCAPS adapterCaps = new Gdi32APIDI.DI_ADAPTERADJUSTCAPS();
                adapterCaps.ulSize = (uint)Marshal.SizeOf(adapterCaps);
                // Both driver calls run even if the caps query fails. The returned status comes
                // only from the second call.
                statusCode = DemDI.DIGetAdapterAdjustCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterCaps);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    // infoType is used both as the caps bit mask and as the adjust type, so it
                    // must be a single flag value valid for both.
                    dviSupported = (adapterCaps.ulCaps & infoType) > 0 ? true : false;
                }
                Gdi32APIDI.DI_ADAPTERADJUSTINPUT adjustInput = new Gdi32APIDI.DI_ADAPTERADJUSTINPUT();
                adjustInput.ulSize = (uint)Marshal.SizeOf(adjustInput);
                adjustInput.ulAdjustType = infoType;
                Gdi32APIDI.OUTPUTLONG valueOut = new Gdi32APIDI.OUTPUTLONG();
                valueOut.ulSize = (uint)Marshal.SizeOf(valueOut);
                statusCode = DemDI.DIGetAdapterAdjustData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), adjustInput, ref valueOut);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    // dviEnabled is true only when the driver returns exactly 1. On failure, the
                    // ref flags keep their incoming values.
                    dviEnabled = valueOut.lValue == 1 ? true : false;
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        // This function toggles the DVI Single Link/Dual Link/4K Support for a given Adapter
        private int SetDVIData(int demAdapterIndex, uint infoType, bool dviData)
        {
            int statusCode = 0;
            try
            {
                Gdi32APIDI.DI_ADAPTERADJUSTINPUT adjustInput = new Gdi32APIDI.DI_ADAPTERADJUSTINPUT();
                adjustInput.ulSize = (uint)Marshal.SizeOf(adjustInput);
                adjustInput.ulAdjustType = infoType;
                adjustInput.lValue = dviData ? 1 : 0;
                statusCode = DemDI.DISetAdapterAdjustData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), adjustInput);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }
        #endregion
    }
}
