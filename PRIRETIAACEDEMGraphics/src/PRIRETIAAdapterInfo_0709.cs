namespace PRIRETIA.ACE.DEM.Graphics
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides driver maintenance methods
    /// </summary>
    public class PRIRETIAAdapterInfo_0709 : DemBase, IDEMPRIRETIAAdapterInfo_0709, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="demDITemp"></param>
        /// <param name="demCITemp"></param>
        public PRIRETIAAdapterInfo_0709 (DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation):
            base(demDITemp, demCITemp, adapterInformation) { }

        /// <summary>
        /// notifies if adapter is ghost
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <param name="ghostAdapter">true = ghost adapter, false = non-ghost adapter</param>
        /// <returns>status</returns>
        public int IsGhostAdapter(int demAdapterIndex, out bool ghostAdapter)
        {
            ghostAdapter = false;
            return 7;
        }

        /// <summary>
        /// retrieve all ghost adapters found on system
        /// </summary>
        /// <param name="adapterIndexes">list of ghost adapter indexes</param>
        /// <returns>status</returns>
        public int GetGhostAdapters(out List<int> adapterIndexes)
        {
            adapterIndexes = new List<int>();
            return 7;
        }

    }
}
