/*
 * Reads the chipset's SmartGART capabilities and AGP speed for one adapter with a single
 * CIGetChipSetID call and unpacks them into a SmartgartDataStruct.
 */
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is Smartgart Settings Class. It implements <see cref="IDEMSmartgartSettings_0601"/>.
    /// </summary>
    public class SmartgartSettings_0601 : DemBase, IDEMSmartgartSettings_0601
    {
        /// <summary>
        /// Highest AGP speed bit index that is checked; the loop below tests bits 0 through 4.
        /// </summary>
        private int MAX_AGP_SPEED_RANGE = 4;

        public SmartgartSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        public int GetSmartgartInfo(int demAdapterIndex, ref SmartgartDataStruct smartgartData)
        {
            int retCode = 0;

            try
            {
                Gdi32APICI.CICHIPSETID chipSetID = new Gdi32APICI.CICHIPSETID();
                // The driver's return code is not checked before the fields are read, so on
                // failure the values come from whatever the struct holds after the call.
                retCode = DemCI.CIGetChipSetID(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), ref chipSetID);

                // Each flag is true when its bit is set in the north-bridge caps word ulNBCaps.
                smartgartData.AGPRead = (chipSetID.ulNBCaps & (uint)CI_CHIPDETAIL.CI_CHP_SMARTGART_READ_SUPPORT) > 0 ? true : false;
                smartgartData.AGPWrite = (chipSetID.ulNBCaps & (uint)CI_CHIPDETAIL.CI_CHP_SMARTGART_WRITE_SUPPORT) > 0 ? true : false;
                smartgartData.FastWrite = (chipSetID.ulNBCaps & (uint)CI_CHIPDETAIL.CI_CHP_SMARTGART_FW_SUPPORT) > 0 ? true : false;
                smartgartData.PCIRead = (chipSetID.ulNBCaps & (uint)CI_CHIPDETAIL.CI_CHP_SMARTGART_PCIREAD_SUPPORT) > 0 ? true : false;
                smartgartData.PCIWrite = (chipSetID.ulNBCaps & (uint)CI_CHIPDETAIL.CI_CHP_SMARTGART_PCIWRITE_SUPPORT) > 0 ? true : false;

                smartgartData.IsFastWriteSupport = (chipSetID.ulNBCaps & (uint)CI_CHIPDETAIL.CI_CHP_SWITCHABLE_FW_CAP_SUPPORT) > 0 ? true : false;

                // The raw supported-speed bitmask is passed through unchanged.
                smartgartData.AGPSpeedSupport = (int)chipSetID.ulSupportedAGPSpeeds;
                // Converts the current speed level into a multiplier, for example level 3 gives
                // 2^2 = 4; level 0 (no AGP) gives 0.
                smartgartData.AGPSpeed = (int)Math.Pow(2, (int)chipSetID.ulCurrentAGPSpeed - 1);

                // AGPSpeedRange ends up as one more than the highest set bit among bits 0 to 4, so
                // a mask of 0b0101 gives 3. With none of those bits set, it keeps the caller's
                // value.
                for(int i=0;i<(MAX_AGP_SPEED_RANGE+1);i++)
                {
                    if(((uint)chipSetID.ulSupportedAGPSpeeds & (1<<i))>0)
                       smartgartData.AGPSpeedRange = i+1;
                }
            }
            catch (Exception e)
            {
                // Any exception is rethrown as a plain Exception carrying only its message.
                throw new Exception(e.Message);
            }


            return retCode;
        }
 
    }
}
