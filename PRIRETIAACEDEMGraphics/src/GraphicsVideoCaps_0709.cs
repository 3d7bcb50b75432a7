using System;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from DemBase and implements methods defined in IDEMGraphicsVideoCaps_0709.
    /// </summary>
    public sealed class GraphicsVideoCaps_0709 : DemBase, IDEMGraphicsVideoCaps_0709
    {
      /// <summary>
      /// Constructor of GraphicsVideoCaps_0709
      /// </summary>
      /// <param name="demDITemp">Object of DemDriverDI. </param>
      /// <param name="demCITemp">Object of DemDriverCI. </param>
      /// <param name="demVATemp">Object of DemDriverVA.</param>
      /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
      public GraphicsVideoCaps_0709(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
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
        /// <returns>whether get properly.</returns>
        public int GetVideoCapability(int demAdapterIndex, int controllerIndex, int displayIndex, 
            ref MMVideoCapsStruct sdVideoCaps, ref MMVideoCapsStruct hdVideoCaps)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            
            try
            {
                Gdi32APIVA.VIDEOCAPSDATA VideoCapsData;
                VideoCapsData = new Gdi32APIVA.VIDEOCAPSDATA();
                // The driver reads ulSize to learn the struct size, so it must be set before the
                // call.
                VideoCapsData.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(VideoCapsData);
                iRetVal = DemVA.VAGetVideoCapability(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref VideoCapsData);
                
                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR)
                {
                    // The SD and HD caps are copied only on success; otherwise the caller's ref
                    // values are left unchanged.
                    sdVideoCaps = VideoCapsData.sdCaps;
                    hdVideoCaps = VideoCapsData.hdCaps;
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
