using System;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from DemBase and implements methods defined in IDEMGraphicsVideoCaps_0906.
    /// </summary>
    public sealed class GraphicsVideoCaps_0906 : DemBase, IDEMGraphicsVideoCaps_0906
    {
      /// <summary>
      /// Constructor of GraphicsVideoCaps_0906
      /// </summary>
      /// <param name="demDITemp">Object of DemDriverDI. </param>
      /// <param name="demCITemp">Object of DemDriverCI. </param>
      /// <param name="demVATemp">Object of DemDriverVA.</param>
      /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
      public GraphicsVideoCaps_0906(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, demVATemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Get video quality settings from driver.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="controllerIndex">target controller index on specified adapter.</param>
        /// <param name="displayIndex">target display index on specified adapter and controller.</param>
        /// <param name="sdVideoCaps">Feature Handler returned data structure(SD).</param>
        /// <param name="hdVideoCaps">Feature Handler returned data structure(HD).</param>
        /// <param name="genericCaps">Base capability of general use.</param>
        /// <returns>whether get properly.</returns>
        public int GetVideoCapability(int demAdapterIndex, int controllerIndex, int displayIndex,
            ref MMVideoCapsStruct sdVideoCaps, ref MMVideoCapsStruct hdVideoCaps, ref MMVideoGenericCapsStruct genericCaps)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;

            try
            {
                Gdi32APIVA.VIDEOCAPSDATA VideoCapsData;
                VideoCapsData = new Gdi32APIVA.VIDEOCAPSDATA();
                // ulSize must be set to the marshalled size before the call so the driver knows
                // the struct layout it was given.
                VideoCapsData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(VideoCapsData);
                iRetVal = DemVA.VAGetVideoCapability(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref VideoCapsData);

                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR)
                {
                    // On failure none of the three ref outputs is modified, so callers should
                    // check the return code before using them.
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
    }
}
