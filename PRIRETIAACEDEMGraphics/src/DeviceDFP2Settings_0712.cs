using System;
using System.Security.Permissions;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.GraphicsDI;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Define a Device Class for DEM/ADL
    /// </summary>
    [PermissionSetAttribute(SecurityAction.LinkDemand, Name="FullTrust")]
    public class DeviceDFP2Settings_0712 : DemDeviceBase, IDEMDeviceDFP2Settings_0712
    {
        /// <summary>
        /// DeviceDFP2Settings_0712 constructor
        /// This constructor will create DemDriverDI/DemDriverCI objects
        /// </summary>
        /// <param name="demDITemp">ref DemDriverDI object</param> 
        /// <param name="demCITemp">ref DemDriverCI object</param> 
        /// <param name="adapterInformation">reference to adpater information</param> 
        public DeviceDFP2Settings_0712(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)           
        {            
        }

        /// <summary>
        /// Get DFP2 PerservedAspectRatio  info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="perservedAspectRatioSupport">RET perservedAspectRatioSupport</param>
        /// <param name="perservedAspectRatio">RET perservedAspectRatio</param>
        /// <param name="perservedAspectRatioDefault">RET perservedAspectRatioDefault</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2PerservedAspectRatio(int demAdapterIndex,
                                               int displayIndex,
                                               ref bool perservedAspectRatioSupport,
                                               ref int perservedAspectRatio,
                                               ref int perservedAspectRatioDefault)
        {
            // Thin pass-through to the shared base implementation.
            return GetPerservedAspectRatio(demAdapterIndex, 
                                           displayIndex,
                                           ref perservedAspectRatioSupport,
                                           ref perservedAspectRatio,
                                           ref perservedAspectRatioDefault);
        }

        /// <summary>
        /// Set DFP2 PerservedAspectRatio info 
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="controllerIndex">Controller Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="perservedAspectRatio">IN perservedAspectRatio</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int SetDFP2PerservedAspectRatio(int demAdapterIndex,
                                               int controllerIndex,
                                               int displayIndex,
                                               int perservedAspectRatio)
        {
            // The controller index is passed through unchanged.
            return SetPerservedAspectRatio(demAdapterIndex, controllerIndex, displayIndex, perservedAspectRatio);
        }

        /// <summary>
        /// Get DFP2 GPUScaling  info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="GPUScalingSupport">RET GPUScalingSupport</param>
        /// <param name="GPUScalingEnable">RET GPUScalingEnable</param>
        /// <param name="GPUScalingEnableDefault">RET GPUScalingEnableDefault</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int GetDFP2GPUScaling(int demAdapterIndex,
                                     int displayIndex,
                                     ref bool GPUScalingSupport,
                                     ref int GPUScalingEnable,
                                     ref int GPUScalingEnableDefault)
        {
            // Thin pass-through to the shared base implementation.
            return GetGPUScaling(demAdapterIndex,
                                 displayIndex,
                                 ref GPUScalingSupport,
                                 ref GPUScalingEnable,
                                 ref GPUScalingEnableDefault);
        }

        /// <summary>
        /// Set DFP2 GPUScaling info 
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter Index</param>
        /// <param name="controllerIndex">Controller Index</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="GPUScaling">IN GPUScaling</param>
        /// <returns>0 Success/other fail</returns>
        [CLSCompliant(false)]
        public int SetDFP2GPUScaling(int demAdapterIndex,
                                     int controllerIndex,
                                     int displayIndex,
                                     int GPUScaling)
        {
            // The controller index is passed through unchanged.
            return SetGPUScaling(demAdapterIndex, controllerIndex, displayIndex, GPUScaling);
        }
    } //----// class DeviceDFP2Settings_0712  
}
