using PRIRETIA.ACE.DEM.Foundation;
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class DisplaysColourSettings_0601 : DemBase, IDEMDisplaysColourSettings_0601
    {
        public DisplaysColourSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation) { }

        #region Properties

        #region Gamma
        /// <summary>
        /// To get the current gamma values for the controller
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="gammaValue">You need to instantiate all structures and you will get the output in the parameters of the structure</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int GetGamma(int demAdapterIndex, ref ControllerGamma16Data gammaValue)
        {
            // If GetControllerIndex throws, the error is rethrown as a plain Exception carrying
            // only its message.
            int statusCode = 0;
            int controllerIndex = -1;
            try
            {
                controllerIndex = GetControllerIndex(demAdapterIndex);
                statusCode = GetGamma(demAdapterIndex, controllerIndex, ref gammaValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To set and apply Gamma values for the concerned controller
        /// </summary>
        /// <param name="demAdapterIndex">Driver adapter index</param>
        /// <param name="gammaValue">RGB Gamma support upto 16 bit resolution</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int SetGamma(int demAdapterIndex, ControllerGamma16Data gammaValue)
        {
            int statusCode = -1;
            int controllerIndex = -1;
            try
            {
                controllerIndex = GetControllerIndex(demAdapterIndex);
                statusCode = SetGamma(demAdapterIndex, controllerIndex, gammaValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }
        #endregion

        #region Controller Gamma
        /// <summary>
        /// To get the controller gamma data into a three dimensional RGB color structure
        /// </summary>
        /// <param name="demAdapterIndex">adapter index </param>
        /// <param name="controllerIndex">controller index </param>
        /// <param name="gammaValue">RGB gamma values for the controller will be returned</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int GetGamma(int demAdapterIndex, int controllerIndex, ref ControllerGamma16Data gammaValue)
        {
            // On any non-success status, gammaValue is still replaced with a fresh 256-entry table
            // of zeros. The caller's earlier contents are lost.
            int statusCode = 0;
            try
            {
                Gdi32APIDI.CONTROLLERGAMMA16 controllerGammaTemp = new Gdi32APIDI.CONTROLLERGAMMA16();
                gammaValue = new ControllerGamma16Data();
                gammaValue.TriGamma16 = new RGBTRPL16[256];
                statusCode = DemDI.DIGetGamma16(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, ref controllerGammaTemp);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    gammaValue.UlFlags = controllerGammaTemp.ulFlags;
                    // The driver holds the ramp as 1024 ushorts interleaved per entry as red,
                    // green, blue and reserved. For example, entry 10 reads indexes 40, 41, 42 and
                    // 43.
                    for (int loopIndex = 0; loopIndex < 256; loopIndex++)
                    {
                        gammaValue.TriGamma16[loopIndex].RgbtRed = controllerGammaTemp.triGamma16[(loopIndex * 4)];
                        gammaValue.TriGamma16[loopIndex].RgbtGreen = controllerGammaTemp.triGamma16[(loopIndex * 4) + 1];
                        gammaValue.TriGamma16[loopIndex].RgbtBlue = controllerGammaTemp.triGamma16[(loopIndex * 4) + 2];
                        gammaValue.TriGamma16[loopIndex].Reserved = controllerGammaTemp.triGamma16[(loopIndex * 4) + 3];
                    }
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To set gamma for the controller
        /// </summary>
        /// <param name="demAdapterIndex">adapter index </param>
        /// <param name="controllerIndex">controller index </param>
        /// <param name="gammaValue">RGB gamma values to be set</param>
        /// <returns>Returns 0 if the interface is successful and it will throw an exception in case of error.</returns>
        public int SetGamma(int demAdapterIndex, int controllerIndex, ControllerGamma16Data gammaValue)
        {
            int statusCode = 0;
            try
            {
                Gdi32APIDI.CONTROLLERGAMMA16 controllerGammaTemp = new Gdi32APIDI.CONTROLLERGAMMA16();
                // The table is 1024 ushorts, which is 256 entries of 4 channels each.
                // gammaValue.TriGamma16 must hold at least 256 entries, or the loop throws.
                controllerGammaTemp.triGamma16 = new ushort[1024];
                controllerGammaTemp.ulFlags = gammaValue.UlFlags;
                for (int loopIndex = 0; loopIndex < 256; loopIndex++)
                {
                    controllerGammaTemp.triGamma16[(loopIndex * 4)] = gammaValue.TriGamma16[loopIndex].RgbtRed;
                    controllerGammaTemp.triGamma16[(loopIndex * 4) + 1] = gammaValue.TriGamma16[loopIndex].RgbtGreen;
                    controllerGammaTemp.triGamma16[(loopIndex * 4) + 2] = gammaValue.TriGamma16[loopIndex].RgbtBlue;
                    controllerGammaTemp.triGamma16[(loopIndex * 4) + 3] = gammaValue.TriGamma16[loopIndex].Reserved;
                }
                // A flag value of 1 sends the table through the 3D gamma call. Any other flag
                // value uses the plain gamma call.
                if (1 == controllerGammaTemp.ulFlags)
                {
                    statusCode = DemDI.DISet3DGamma16(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, controllerGammaTemp);
                }
                else
                {
                    statusCode = DemDI.DISetGamma16(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), controllerIndex, controllerGammaTemp);
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }
        #endregion
        #region Black and White Level Adjustment
        /// <summary>
        /// Get Black and White Level Support Status. This is used for the vendor specific black and white levels(CVTV only).
        /// This will return the black level and white level support status for a specific Adapter.
        /// </summary>
        /// <param name="demAdapterIndex">Driver Adapter Index.</param>
        /// <param name="balckAndWhiteLevelSupport">Black and White Level Support status.</param>
        public int GetBlackAndWhiteLevelSupport(int demAdapterIndex, ref bool balckAndWhiteLevelSupport)
        {
            int statusCode = 0;
            // Support is reported only by a successful config query. Any failure status leaves the
            // flag false.
            balckAndWhiteLevelSupport = false;
            try
            {
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                // Config selector 20 is used by the support query, the get and the set alike. Keep
                // all three in step.
                adapterConfig.ulConfig = 20;
                statusCode = DemDI.DIGetAdapterConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterConfig);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    balckAndWhiteLevelSupport = true;
                }
            }
            catch (Exception exception) // Unexpected Error Handling
            {
                throw new Exception(exception.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// Get Black And White Level. This is used for the vendor specific black and white levels(CVTV only).
        /// </summary>
        /// <param name="demAdapterIndex">Driver Adapter Index.</param>
        /// <param name="balckAndWhiteLevel">Black and White Level.</param>
        public int GetBlackAndWhiteLevel(int demAdapterIndex, ref int balckAndWhiteLevel)
        {
            int statusCode = 0;
            try
            {
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                adapterConfig.ulConfig = 20;
                statusCode = DemDI.DIGetAdapterConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adapterConfig);
                if (statusCode == ADLConstants.SUCCESS)
                {
                    // On failure, balckAndWhiteLevel is left untouched, so the caller must check
                    // the status code.
                    balckAndWhiteLevel = (int)adapterConfig.ulValue;
                }
            }
            catch (Exception exception) // Unexpected Error Handling
            {
                throw new Exception(exception.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// Set Black And White Level.
        /// This is used for black and white level adjustment(CVTV only).
        /// </summary>
        /// <param name="demAdapterIndex">Driver Adapter Index.</param>
        /// <param name="balckAndWhiteLevel">Black and White Level to Set.</param>
        public int SetBlackAndWhiteLevel(int demAdapterIndex, int balckAndWhiteLevel)
        {
            int statusCode = 0;
            try
            {
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                adapterConfig.ulConfig = 20;
                // A negative level is reinterpreted as a large unsigned value when cast to uint.
                adapterConfig.ulValue = (uint)balckAndWhiteLevel;
                statusCode = DemDI.DISetAdapterConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), adapterConfig);
            }
            catch (Exception exception) // Unexpected Error Handling
            {
                throw new Exception(exception.Message);
            }
            return statusCode;
        }
        #endregion
        #endregion
    }
}
