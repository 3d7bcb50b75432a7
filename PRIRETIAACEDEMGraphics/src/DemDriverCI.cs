/*
 * Declares the CI operations a concrete driver must supply, on top of DemDriverBase, which already
 * provides device-context creation and the adapter-index escape. Each operation names its target
 * by an adapter index and a display name. Outputs come back through ref parameters, and all but
 * one member return an int status. A second group of overloads adds a BDFDataStruct, most with a
 * bool flag beside it, while the multi-VPU quad calls take a BDFDataStruct with no such flag. The
 * only state is the two static size limits shared by every subclass.
 */
using System;


using PRIRETIA.ACE.DEM.Graphics;

using IntPtr = System.IntPtr;
using FILE = System.UInt32;
using HBITMAP = System.IntPtr;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class DemDriverCI : DemDriverBase
    {
        /// <summary>
        /// 
        /// </summary>
        internal static readonly int MaxBufferSize = 4096;
        /// <summary>
        /// 
        /// </summary>
        internal static readonly int MaxRegistryNameLength = 1024;

        /// <summary>
        /// The ref parameter lets the implementation hand back a filled structure alongside the int
        /// status. A BDF overload near the end of the class shares this name.
        /// </summary>
        internal abstract int CIGetChipSetID(int adapterIndex, String displayName,
            ref Gdi32APICI.CICHIPSETID chipSetID);

        internal abstract int CIGetAsicID(int adapterIndex, String displayName,
            ref Gdi32APICI.CIASICID asicID);

        internal abstract int CIGetAsicIDExt(int adapterIndex, String displayName,
            ref Gdi32APICI.CIASICID_EXT asicIDExt);

        /// <summary>
        /// This overload and the next differ only in the BDFDataStruct. That overload has no bool
        /// deciding whether the BDF is used, unlike the overloads further down.
        /// </summary>
        internal abstract int CIGetRegistryStringValue(int adapterIndex, String displayName,
            int driverPathOption, String subKey, String registryKey, ref String registryValue);

        internal abstract int CIGetRegistryStringValue(int adapterIndex, String displayName,
            BDFDataStruct BDF, int driverPathOption, String subKey, String registryKey, 
            ref String registryValue);

        /// <summary>
        /// Reads a DWORD into a ref int. The overload taking a BDF and a use flag has the same
        /// remaining parameters.
        /// </summary>
        internal abstract int CIGetRegistryDWordValue(int adapterIndex, String displayName,
            int driverPathOption, String subKey, String registryKey, ref int registryValue);

        /// <summary>
        /// Setters take the value itself, not by ref, and report only through the int status.
        /// </summary>
        internal abstract int CISetRegistryStringValue(int adapterIndex, String displayName,
            int driverPathOption, String subKey, String registryKey, String registryValue);

        internal abstract int CISetRegistryStringValue(int adapterIndex, String displayName,
            BDFDataStruct BDF, int driverPathOption, String subKey, String registryKey, 
            String registryValue);

        internal abstract int CISetRegistryDWordValue(int adapterIndex, String displayName,
            int driverPathOption, String subKey, String registryKey, int registryValue);

        /// <summary>
        /// Both the byte array and its length are ref, so an implementation can hand back a new
        /// array and report a length with it. registryKeyType travels as a plain int.
        /// </summary>
        internal abstract int CIGetRegistryBinaryValue(int adapterIndex, String displayName,
            int driverPathOption, String subKey, String registryKey, int registryKeyType,
            ref byte[] registryValue, ref int binaryLength);

        /// <summary>
        /// The setter takes the length as a separate argument from the array.
        /// </summary>
        internal abstract int CISetRegistryBinaryValue(int adapterIndex, String displayName,
            int driverPathOption, String subKey, String registryKey, int registryKeyType,
            byte[] registryValue, int binaryLength);

        /// <summary>
        /// Takes only a bool and has no output beyond the int status.
        /// </summary>
        internal abstract int CIHideModeChange(int adapterIndex, String displayName, bool hidden);

        internal abstract int CIGetWorkstationFlag(int adapterIndex, String displayName,
            ref Gdi32APICI.CIWSINFO Workstation);

        internal abstract int CIGetDriverCaps(int adapterIndex, String displayName,
            ref Gdi32APICI.CIDRIVERCAPS driverCaps);

        internal abstract int CIGetTheaterMode(int adapterIndex, String displayName,
            ref Gdi32APICI.CIOVLTHEATERMODE theaterMode);

        internal abstract int CISetTheaterMode(int adapterIndex, String displayName,
            Gdi32APICI.CIOVLTHEATERMODE theaterMode);

        internal abstract int CIGetUserSelections(int adapterIndex, String displayName,
            ref Gdi32APICI.CIUSERSELECTIONS userSelections);

        internal abstract int CISetUserSelections(int adapterIndex, String displayName,
            Gdi32APICI.CIUSERSELECTIONS userSelections);

        internal abstract int CIGetRotation(int adapterIndex, String displayName,
            ref Gdi32APICI.CIROTATION rotation);

        /// <summary>
        /// Rotation goes in by value and the support result comes back through the ref CIULONG.
        /// CIValidationRotation below has the same shape.
        /// </summary>
        internal abstract int CISetRotation(int adapterIndex, String displayName,
            Gdi32APICI.CIROTATION rotation, ref Gdi32APICI.CIULONG rotationSupport);

        internal abstract int CIValidationRotation(int adapterIndex, String displayName,
            Gdi32APICI.CIROTATION rotation, ref Gdi32APICI.CIULONG rotationSupport);

        internal abstract int CIGetMouseTrack(int adapterIndex, String displayName,
            ref Gdi32APICI.CIMOUSEORIENTATION mouseOrientation);

        internal abstract int CISetMouseTrack(int adapterIndex, String displayName,
            Gdi32APICI.CIMOUSEORIENTATION mouseOrientation);

        internal abstract int CIGetACEAspect(int adapterIndex, String displayName,
            ref Gdi32APICI.CIACEASPECT aspect);

        /// <summary>
        /// There is no overload of this operation without a BDF. Here the flag is named usingBDF,
        /// where other members call it useBDF.
        /// </summary>
        internal abstract int CIRestoreACEDefault(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool usingBDF);

        internal abstract int CIGetVideoBiosInfo(int adapterIndex, String displayName,
            ref Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfo);

        internal abstract int CIGetMultiVPU(int adapterIndex, String displayName,
            ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus);

        /// <summary>
        /// The uint argument goes in by value and the status structure comes back by ref.
        /// CISetMultiVPU below has the same shape.
        /// </summary>
        internal abstract int CIGetMultiVPUSelectedSlave(int adapterIndex, String displayName,
            uint slaveBit, ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus);

        internal abstract int CISetMultiVPU(int adapterIndex, String displayName,
            uint enableBit, ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus);

        internal abstract int CIGetMultiVPUCaps(int adapterIndex, String displayName,
            ref Gdi32APICI.CIMULTIVPUCAPS multiVPUCaps);

        /// <summary>
        /// Device key data goes in by value and the answer comes back through the ref bool.
        /// </summary>
        internal abstract int CIGetTwodevicesInOneAdapter(int adapterIndex, String displayName,
            Gdi32APICI.CI2DEVICESIN1ADAPTER deviceKeyData, ref bool isInTheOneAdapter);

        internal abstract int CIGetDumpData(int adapterIndex, String displayName,
            ref Gdi32APICI.CIDRIVERDUMP dumpData);

        internal abstract int CIGetVeryLargeDesktop(int adapterIndex, String displayName,
            ref Gdi32APICI.CIVLDMODEGET vldmodeget);

        /// <summary>
        /// Takes the mode to set as a CIVLDMODESET and returns a CIVLDMODEGET through ref, the same
        /// type CIGetVeryLargeDesktop fills.
        /// </summary>
        internal abstract int CISetVeryLargeDesktop(int adapterIndex, String displayName,
            Gdi32APICI.CIVLDMODESET vldmodeset, ref Gdi32APICI.CIVLDMODEGET vldmodeget);

        /// <summary>
        /// The event structure and an operation code both go in by value, and there is no output
        /// beyond the status.
        /// </summary>
        internal abstract int CIEventHandleProcess(int adapterIndex, String displayName, 
            Gdi32APICI.CIREGISTEREVENT registerEvent, uint eventOperationType);

        /// <summary>
        /// The support answer comes back through the ref bool, not through the int status.
        /// </summary>
        internal abstract int CIGetCalSupported(int adapterIndex, String displayName,ref bool supported);

        internal abstract int CIGetCalStatus(int adapterIndex, String displayName,
            ref Gdi32APICI.CICALSTATUS calStatus);

        internal abstract int CISetCalStatus(int adapterIndex, String displayName,
            bool enable, ref Gdi32APICI.CICALSTATUS calStatus);

        internal abstract int CISetAdapterSpeed(int adapterIndex, String displayName,
            bool enable);

        /// <summary>
        /// The only member that returns bool instead of an int status, so it cannot report a
        /// separate failure code.
        /// </summary>
        internal abstract bool CIGetDriveEscapeCallSupported(int adapterIndex, String displayName,
            uint esacpeID);

        // Below there are same function calls as above. The differences is that those function
        // calls are used for multiple VPU boards.

        internal abstract int CIGetAsicID(int adapterIndex, String displayName, BDFDataStruct BDF,
            bool useBDF, ref Gdi32APICI.CIASICID asicID);

        /// <summary>
        /// Each BDF overload adds useBDF ahead of the output and otherwise matches its counterpart
        /// above.
        /// </summary>
        internal abstract int CIGetAsicIDExt(int adapterIndex, String displayName, BDFDataStruct BDF,
            bool useBDF, ref Gdi32APICI.CIASICID_EXT asicIDExt);

        internal abstract int CIGetWorkstationFlag(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIWSINFO Workstation);

        internal abstract int CIGetUserSelections(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIUSERSELECTIONS userSelections);

        internal abstract int CIGetChipSetID(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CICHIPSETID chipSetID);

        internal abstract int CIGetRegistryDWordValue(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, int driverPathOption, String subKey, String registryKey,
            ref int registryValue);

        internal abstract int CIGetRegistryBinaryValue(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, int driverPathOption, String subKey, String registryKey,
            int registryKeyType, ref byte[] registryValue, ref int binaryLength);

        internal abstract int CIGetVideoBiosInfo(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfo);

        internal abstract int CISetRegistryDWordValue(int adapterIndex, String displayName,
            BDFDataStruct BDF, bool useBDF, int driverPathOption, String subKey, String registryKey,
            int registryValue);

        /// <summary>
        /// The quad calls take a BDFDataStruct with no use flag. They work with CIMULTIVPUSTATUS2
        /// rather than the CIMULTIVPUSTATUS of the earlier multi-VPU calls.
        /// </summary>
        internal abstract int CISetMultiVPUQuad(int adapterIndex, String displayName,
            BDFDataStruct BDF, Gdi32APICI.MVPUComb combination,
            ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus);

        /// <summary>
        /// Same parameters as CISetMultiVPUQuad: the combination goes in by value and the status
        /// comes back by ref.
        /// </summary>
        internal abstract int CIGetMultiVPUQuadWithSlaveCombination(int adapterIndex, String displayName,
            BDFDataStruct BDF, Gdi32APICI.MVPUComb combination,
            ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus);

        internal abstract int CIGetMultiVPUQuad(int adapterIndex, String displayName,
            BDFDataStruct BDF, ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus);

        /// <summary>
        /// Capabilities for the quad calls come back in their own CIMULTIVPUQUADCAPS type.
        /// </summary>
        internal abstract int CIGetMultiVPUQuadCaps(int adapterIndex, String displayName,
            BDFDataStruct BDF, ref Gdi32APICI.CIMULTIVPUQUADCAPS multiVPUQuadCaps);
    }
}
