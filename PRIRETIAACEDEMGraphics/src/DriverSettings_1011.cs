namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from the DemBase and implements methods defined in IDEMDriversSettings_1011.
    /// </summary>
    public class DriverSettings_1011 : DemBase, IDEMDriverSettings_1011
    {
        /// <summary>
        /// Constructor of DriverSettings_1011
        /// </summary>
        /// <param name="demDITemp">Object of DemDriverDI. </param>
        /// <param name="demCITemp">Object of DemDriverCI. </param>
        /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
        public DriverSettings_1011(
            DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Restore ACE default Settings.
        /// </summary>
        public int RestoreACEDefaults(int demAdapterIndex, BDFDataStruct BDF)
        {
            int iRetVal;

            try
            {
                // The returned code comes from the registry layer unchanged, and the true argument
                // matches the 3D registry DWORD calls.
                iRetVal = DemCI.CIRestoreACEDefault(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), BDF, true);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }
    }
}
