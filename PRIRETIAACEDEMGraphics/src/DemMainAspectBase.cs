/*
 * Extends DemBase with a temperature query: GetTemperatureAndOffset reads a remote temperature
 * through DemDI, then reads the offset only if that read returned 1, and reports that 1 to callers
 * as 0.
 */
using PRIRETIA.ACE.DEM.Foundation;
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
	public class DemMainAspectBase : DemBase
	{
		public DemMainAspectBase(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformationTemp) : base(demDITemp, demCITemp, adapterInformationTemp)
		{
		}

		public DemMainAspectBase(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverPM demPMTemp, OSAdapterInfo adapterInformationTemp) : base(demDITemp, demCITemp, demPMTemp, adapterInformationTemp)
		{
		}

        public int GetTemperatureAndOffset(int demAdapterIndex, ref int temperature, ref int temperatureOffset)
        {
            int statusCode = 0;
            uint temperatureTemp = 0;
            uint temperatureOffsetTemp = 0;
            DemShare demShare = new DemShare();
            // Both DemDI reads are made with the driver index mapped from the adapter index.
            int driverIndex = AdapterInformation.GetDriverIndex(demAdapterIndex);
            string deviceName = AdapterInformation.GetDeviceName(0);
            try
            {
                statusCode = DemDI.DIGetRemoteTemperature(driverIndex, ref temperatureTemp);
                if (statusCode == 1)
                {
                    // The offset is read only after the temperature read returned 1; otherwise it
                    // stays 0 when copied out below.
                    DemDI.DIGetTemperatureOffset(driverIndex, ref temperatureOffsetTemp);
                }
                temperature = (int)temperatureTemp;
                temperatureOffset = (int)temperatureOffsetTemp;
            }
            catch (Exception e) // Unexpected Error Handling
            {
                statusCode = -100;
                throw new Exception(e.Message);
            }
            // The driver returns 1 on success, which is passed back as 0; any other status, e.g.
            // 5, is returned unchanged.
            if (statusCode != 1)
            {
                return statusCode;
            }
            return 0;
        }
    }
}
