/*
 * Restores the PowerXpress adapter choice to its factory default for one adapter with a single
 * DemPM call, returning the driver's code unchanged and rethrowing any exception as a plain
 * Exception with only the original message.
 */
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is PowerXpress Settings Class. It implements <see cref="IDEMPowerXpressSettings_0901"/>.
    /// </summary>
    public class PowerXpressSettings_0901 : DemMainAspectBase , IDEMPowerXpressSettings_0901
    {
        public PowerXpressSettings_0901(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverPM DemPMTemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, DemPMTemp, adapterInformation)
        {
        }
        
        public int RestoreFactoryDefaultState(int demAdapterIndex)
        {
            int retCode = 0;
            try
            {
                retCode = DemPM.PMRestorePowerXpressDefaultAdapter(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return retCode;
        }
    }
}
