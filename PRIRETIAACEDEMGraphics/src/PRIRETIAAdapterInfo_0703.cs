namespace PRIRETIA.ACE.DEM.Graphics
{
    using System.Collections.Generic;

    /// <summary>
    /// GetLinkedAdapter and GetBDFSupportedAdapter query nothing. They always hand back an empty
    /// list with status 0.
    /// </summary>
    public class PRIRETIAAdapterInfo_0703 : DemBase, IDEMPRIRETIAAdapterInfo_0703, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="demDITemp"></param>
        /// <param name="demCITemp"></param>
        public PRIRETIAAdapterInfo_0703(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation):
            base(demDITemp, demCITemp, adapterInformation) { }
       
        /// <summary>
        /// Retrieve linked adapter udid string
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <param name="adapterUDID">list of adapter UDID</param>
        /// <returns>status</returns>
        public int GetLinkedAdapter(int demAdapterIndex, out List<string> adapterUDID)
        {
            adapterUDID = new List<string>();
            return 0;
        }

        public int GetBDFSupportedAdapter(int demAdapterIndex, out List<string> adapterUDID)
        {
            adapterUDID = new List<string>();
            return 0;
        }
      
    }
}
