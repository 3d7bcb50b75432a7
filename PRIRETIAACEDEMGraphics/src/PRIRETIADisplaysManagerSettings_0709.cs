using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class PRIRETIADisplaysManagerSettings_0709 : DemDeviceBase, IDEMPRIRETIADisplaysManagerSettings_0709
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public PRIRETIADisplaysManagerSettings_0709(DemDriverDI demDITemp_, DemDriverCI demCITemp_, OSAdapterInfo adapterInformation_) : base(demDITemp_, demCITemp_, adapterInformation_)
        {
        }

        // Swapping the displays associated with 2 driver indexes is not supported
        public int SwapDrivers(int demAdapterIndexA, int demAdapterIndexB) {
            // Always returns -1, whatever the two indexes are, so callers must treat swapping as
            // unavailable on this settings version.
            return -1;
        }
    }
}
