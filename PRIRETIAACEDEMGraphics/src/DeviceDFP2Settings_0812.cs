using System;
using System.Runtime.InteropServices; 
using System.Security.Permissions;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.GraphicsDI;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Define a Device Class for DEM/ADL
    /// </summary>
    [PermissionSetAttribute(SecurityAction.LinkDemand, Name="FullTrust")]
    public class DeviceDFP2Settings_0812 : DemDeviceBase, IDEMDeviceDFP2Settings_0812
    {
        /// <summary>
        /// DeviceDFP2Settings_0812 constructor
        /// This constructor will create DemDriverDI/DemDriverCI objects
        /// </summary>
        /// <param name="demDITemp">ref DemDriverDI object</param> 
        /// <param name="demCITemp">ref DemDriverCI object</param> 
        /// <param name="adapterInformation">reference to adpater information</param> 
        public DeviceDFP2Settings_0812(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)           
        {            
        }

        /// <summary>
        /// Get DFP2 ITCFlag  info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="itcFlagSupport">RET itcFlagSupport</param>
        /// <param name="itcFlag">RET itcFlag</param>
        /// <param name="itcFlagDefault">RET itcFlagDefault</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2ITCFlag(int demAdapterIndex,
                                  int displayIndex,
                                  ref bool itcFlagSupport,
                                  ref int itcFlag,
                                  ref int itcFlagDefault)
        {
            int nRet = 0;
            // Support starts false; the value and default refs are written only when the read
            // succeeds.
            itcFlagSupport = false;

            try
            {
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (uint)Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Gdi32APIDI.ADJUSTMENTINFO_INDEX.ITCFlag;
                nRet = DemDI.DIGetDisplayOption(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                displayIndex,
                                                ref displayOption);
                if (nRet == 0)      // current is not supported, could not rely on the return value of DI API call
                {
                    // A successful option read is the only support test; the value and default are
                    // copied as raw integers.
                    itcFlagSupport = true;
                    itcFlag = (int)displayOption.ulValue;
                    itcFlagDefault = (int)displayOption.ulDefault;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

            return nRet;
        } //--------// GetDFP2ITCFlag()

        /// <summary>
        /// Set DFP2 ITCFlag info 
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="controllerIndex">Controller Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="itcFlag">IN itcFlag</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int SetDFP2ITCFlag(int demAdapterIndex,
                                  int controllerIndex,
                                  int displayIndex,
                                  int itcFlag)
        {
            int nRet = 0;

            try
            {
                // Unlike the image-expansion setter, this write is not followed by a controller
                // mode refresh.
                Gdi32APIDI.DI_DISPLAYOPTION displayOption = new Gdi32APIDI.DI_DISPLAYOPTION();
                displayOption.ulSize = (uint)Marshal.SizeOf(displayOption);
                displayOption.ulOption = (uint)Gdi32APIDI.ADJUSTMENTINFO_INDEX.ITCFlag;
                // A negative itcFlag is cast to a large unsigned value.
                displayOption.ulValue = (uint)itcFlag;
                nRet = DemDI.DISetDisplayOption(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                displayIndex,
                                                displayOption);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            
            return nRet;
        } //---- // SetDFP2ITCFlag()
    } //----// class DeviceDFP2Settings_0812  
}
