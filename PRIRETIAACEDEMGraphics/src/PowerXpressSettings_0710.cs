/*
 * Confirms or cancels a pending PowerXpress graphics switch for one adapter by sending a PM event
 * through the same PMSetPowerXpressActiveAdapter call that requests a switch.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is PowerXpress Settings Class. It implements <see cref="IDEMPowerXpressSettings_0710"/>.
    /// </summary>
    public class PowerXpressSettings_0710 : DemMainAspectBase , IDEMPowerXpressSettings_0710
    {
        public PowerXpressSettings_0710(DemDriverDI demDITemp, DemDriverCI demCITemp,
                                        DemDriverPM DemPMTemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, DemPMTemp, adapterInformation)
        {
        }
        public int ConfirmPowerXpressGPUSwitch(int demAdapterIndex, bool confirmSwitch)
        {
            int retCode = 0;

            try
            {
                Gdi32APIPM.CWDDEPM_EVENT eventInfo = new Gdi32APIPM.CWDDEPM_EVENT();
                eventInfo.ulSize = (uint)Marshal.SizeOf(eventInfo);
                // The bool picks the event: true sends the confirm event and false the cancel
                // event. Neither event carries data, so ulEventData is 0.
                eventInfo.ulEvent = (uint)(confirmSwitch ? ADL_EVENT.ADL_PM_EVENT_POWERXPRESS_GRAPHICS_SWITCH_CONFIRM : ADL_EVENT.ADL_PM_EVENT_POWERXPRESS_GRAPHICS_SWITCH_CANCEL);
                eventInfo.ulEventData = 0;

                retCode = DemPM.PMSetPowerXpressActiveAdapter(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), eventInfo);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return retCode;
        }
    }
}
