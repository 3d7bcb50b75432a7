/*
 * Implements the DeviceCommon3Settings_0703 interface with two methods that return 0 without
 * calling the driver.
 */
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    //Derived Class inside PRIRETIA.ACE.DEM.Graphics for class with _0703
    public class DeviceCommon3Settings_0703 : DemDeviceBase, IDEMDeviceCommon3Settings_0703, IDEMI
    {
        public DeviceCommon3Settings_0703(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        /// <summary>
        /// Returns 0 and leaves displayOptionData exactly as the caller passed it.
        /// </summary>
        public int GetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayOptionIntDataStruct displayOptionData)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 without writing featureValue or changing any mode.
        /// </summary>
        public int SetDisplayOptionFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureValue, bool internalModeChangeRequired)
        {
            return 0;
        }
    }
}
