using System;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from DemBase and implements methods defined in IDEMGraphicsVideoCaps_1010.
    /// </summary>
    public sealed class GraphicsVideoCaps_1010 : DemBase, IDEMGraphicsVideoCaps_1010
    {
      /// <summary>
      /// Constructor of GraphicsVideoCaps_1010
      /// </summary>
      /// <param name="demDITemp">Object of DemDriverDI. </param>
      /// <param name="demCITemp">Object of DemDriverCI.</param>
      /// <param name="demVATemp">Object of DemDriverVA.</param>
      /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
      public GraphicsVideoCaps_1010(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, demVATemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Get video quality settings from driver.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="BDF">Target adapter.</param>
        /// <param name="controllerIndex">target controller index on specified adapter.</param>
        /// <param name="displayIndex">target display index on specified adapter and controller.</param>
        /// <param name="sdVideoCaps">Feature Handler returned data structure(SD).</param>
        /// <param name="hdVideoCaps">Feature Handler returned data structure(HD).</param>
        /// <param name="genericCaps">Base capability of general use.</param>
        /// <returns>whether get properly.</returns>
        public int GetVideoCapability(int demAdapterIndex, BDFDataStruct BDF, int controllerIndex, int displayIndex,
            ref MMVideoCapsStruct sdVideoCaps, ref MMVideoCapsStruct hdVideoCaps, ref MMVideoGenericCapsStruct genericCaps)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;

            try
            {
                // A negative BusNo, DriverNo or FunctionNo only clears the flag; the call is still
                // made with that BDF.
                bool bBDFIsValid = IsVaildBDF(BDF);
                Gdi32APIVA.VIDEOCAPSDATA VideoCapsData;
                VideoCapsData = new Gdi32APIVA.VIDEOCAPSDATA();
                // ulSize must hold the marshalled struct size before the driver fills the struct.
                VideoCapsData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(VideoCapsData);
                iRetVal = DemVA.VAGetVideoCapability(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref VideoCapsData, BDF, bBDFIsValid);

                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR)
                {
                    // All three caps are copied only on success, and otherwise the caller's values
                    // stay as they were.
                    sdVideoCaps = VideoCapsData.sdCaps;
                    hdVideoCaps = VideoCapsData.hdCaps;
                    genericCaps = VideoCapsData.generalCaps;
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return iRetVal;
        }
        
        /// <summary>
        /// Judge whether the BDF Strcut is valid.
        /// </summary>
        /// <param name="BDF">Target adapter.</param>
        /// <returns>whether the BDF Strcut is valid.</returns>
        private bool IsVaildBDF(BDFDataStruct BDF)
        {
            bool bRetVal = false;

            // Zero counts as valid, so any non-negative bus, driver and function numbers pass,
            // including all zeros.
            if ((0 <= BDF.BusNo) && (0 <= BDF.DriverNo) && (0 <= BDF.FunctionNo))
            {
                bRetVal = true;
            }

            return bRetVal;
        }
    }
}
