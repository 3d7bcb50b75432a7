/*
 * Reads and sets multi-VPU state for a display adapter through the CI driver interface,
 * translating between the driver's slave bit masks and this program's adapter indexes. The
 * driver's caps structure lists up to four partner adapters as path strings, and
 * GetMultiVPUDEMAdapterIndex matches each path against the paths AdapterInformation reports,
 * giving an adapter index or -1. ConvertToDriverBit and GetMultiVPUEnableBit turn a slave adapter
 * index into one of the bits 1, 2, 4 or 8. GetMultiVPUInfoFromDriver goes the other way to find
 * the current slave, and GetPossibles builds the candidate slave and master lists. Every
 * driver-facing method returns the driver status, with 0 treated as success, and turns any
 * exception into a plain Exception carrying only its message.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Keeps one PRIRETIAAdapterInfo_0601 helper, built from the same driver and adapter objects as
    /// the base class, and holds no other state between calls, so each public call queries the
    /// driver afresh.
    /// </summary>
    public sealed class MultiVPUSettings_0601 : DemBase, IDEMMultiVPUSettings_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        #region Member Variables

        /// <summary>
        /// Used only by GetPossibles to drop candidates that sit on the same physical adapter as
        /// the queried one; it is set once in the constructor.
        /// </summary>
        PRIRETIAAdapterInfo_0601 priretiaAdapterInfo = null;
        /// <summary>
        /// Matches the four adapter path fields in the caps structure (cAdapterPath0 to
        /// cAdapterPath3). It sizes the index lists and bounds the loop in ConvertToDriverBit, so
        /// it has to agree with the four-case switches that read those fields.
        /// </summary>
        private readonly int MaxAdapters = 4;
        /// <summary>
        /// GetMultiVPUDEMAdapterIndex accepts only paths strictly longer than this. A string of
        /// exactly 38 characters, such as a bare braced GUID, therefore yields -1.
        /// </summary>
        private readonly int MinLenOfGUID = 38; // len of GUID.

        #endregion

        #region Constructor
        public MultiVPUSettings_0601(Graphics.DemDriverDI demDITemp, Graphics.DemDriverCI demCITemp,
                            Graphics.OSAdapterInfo adapterInformation)
            : base (demDITemp, demCITemp, adapterInformation)
        {
            priretiaAdapterInfo = new PRIRETIAAdapterInfo_0601(demDITemp, demCITemp, adapterInformation);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads the master's multi-VPU state alone, passing a slave bit of 0 so that
        /// GetMultiVPUInfoFromDriver skips the selected-slave query.
        /// </summary>
        public int GetMultiVPUInfo(int demAdapterIndex, ref MultiVPUInfoStruct multiVPUInfo)
        {
            return GetMultiVPUInfoFromDriver(demAdapterIndex, 0, ref multiVPUInfo);
        }

        /// <summary>
        /// Resolves demSlaveIndex to its driver bit first. When the slave cannot be matched the bit
        /// is 0, and the call then behaves like the two-argument overload.
        /// </summary>
        public int GetMultiVPUInfo(int demAdapterIndex, ref MultiVPUInfoStruct multiVPUInfo, int demSlaveIndex)
        {
            int slaveBit = ConvertToDriverBit(demAdapterIndex, demSlaveIndex);
            return GetMultiVPUInfoFromDriver(demAdapterIndex, slaveBit, ref multiVPUInfo);
        }

        /// <summary>
        /// When CurrentStatus is true, the chosen slave is resolved to its driver bit. When it is
        /// false, a bit of 0 is sent. Supported is cleared on entry and never set again here, and
        /// the status structure the driver fills is not copied back into multiVPUInfo. Returns 1
        /// without calling the driver when the slave cannot be resolved, otherwise the
        /// CISetMultiVPU result.
        /// </summary>
        public int SetMultiVPUInfo(int demAdapterIndex, ref MultiVPUInfoStruct multiVPUInfo)
        {
            int panelErrors = 0;
            multiVPUInfo.Supported = false;
            try
            {
                uint slaveBit = 0;
                if (multiVPUInfo.CurrentStatus)
                {
                    slaveBit = (uint)ConvertToDriverBit(demAdapterIndex, multiVPUInfo.CurrentSlaveIndex);
                    // An unresolved slave is reported as an error and is not passed to the
                    // driver.
                    if (0 == slaveBit)   // selected slave null
                    {
                        panelErrors = 1;
                        return panelErrors;
                    }
                }

                Graphics.Gdi32APICI.CIMULTIVPUSTATUS sMultivpuStatus = new Graphics.Gdi32APICI.CIMULTIVPUSTATUS();
                // Like every structure handed to the driver in this class, ulSize carries the
                // marshalled size of the structure before the call.
                sMultivpuStatus.ulSize = (uint)Marshal.SizeOf(sMultivpuStatus);
                panelErrors = DemCI.CISetMultiVPU(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), slaveBit, ref sMultivpuStatus);
            }
            catch (Exception exc)
            {
                // Only the message survives here: the original exception type, inner exception and
                // stack trace are not carried into the new Exception. The same pattern is used in
                // every catch of this class.
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns the driver bit (1, 2, 4 or 8) for the adapter at slaveIndex. It returns 0 when
        /// the caps query fails, when slaveIndex is negative, or when no driver path resolves to
        /// that index. The caps are fetched anew on every call rather than reused.
        /// </summary>
        private int ConvertToDriverBit(int demAdapterIndex, int slaveIndex)
        {
            int slaveBit = 0;

            // Get the driver bit from the GetMultiVPUCaps call (required by DriverUI ADL call)
            Gdi32APICI.CIMULTIVPUCAPS sMultivpuCaps = new Gdi32APICI.CIMULTIVPUCAPS();
            // Each path starts as an empty string, so a path the driver leaves untouched fails the
            // length check in GetMultiVPUDEMAdapterIndex and maps to -1 rather than being null.
            sMultivpuCaps.cAdapterPath0 = "";
            sMultivpuCaps.cAdapterPath1 = "";
            sMultivpuCaps.cAdapterPath2 = "";
            sMultivpuCaps.cAdapterPath3 = "";
            int driveEscapeStatus = DemCI.CIGetMultiVPUCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref sMultivpuCaps);
            // A negative slaveIndex skips the lookup. That also keeps it from matching the -1
            // entries that unresolved paths leave in multiVPUList.
            if (0 == driveEscapeStatus && slaveIndex >= 0)
            {
                // Position i in multiVPUList corresponds to path field i and so to driver bit 1 <<
                // i; an entry is -1 when that path matches no adapter.
                int[] multiVPUList = new int[MaxAdapters];
                for (int i = 0; i < MaxAdapters; i++)
                {
                    switch (i)
                    {
                        case 0:
                            {
                                multiVPUList[i] = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath0);
                            }
                            break;
                        case 1:
                            {
                                multiVPUList[i] = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath1);
                            }
                            break;
                        case 2:
                            {
                                multiVPUList[i] = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath2);
                            }
                            break;
                        case 3:
                            {
                                multiVPUList[i] = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath3);
                            }
                            break;
                    }
                }

                // Example: paths resolving to {3, -1, 1, -1} with slaveIndex 1 match position 2,
                // which gives bit 4.
                slaveBit = (int)GetMultiVPUEnableBit(multiVPUList, slaveIndex);
            }

            return slaveBit;
        }

        /// <summary>
        /// Fills multiVPUInfo from the master's status and, when slaveBit is nonzero, from the
        /// selected slave as well, then decides support from the caps. Supported starts false and
        /// DeviceIndex starts at -1; both change only when at least one possible slave and one
        /// possible master are found. Returns the CIGetMultiVPU result, or the CIGetMultiVPUCaps
        /// result once that call is made, or 2 when CIGetDriveEscapeCallSupported returns false.
        /// </summary>
        private int GetMultiVPUInfoFromDriver(int demAdapterIndex, int slaveBit, 
                                              ref MultiVPUInfoStruct multiVPUInfo)
        {
            int panelErrors = 0;
            multiVPUInfo.Supported = false;
            multiVPUInfo.DeviceIndex = -1;
            try
            {
                Gdi32APICI.CIMULTIVPUSTATUS multivpuStatus = new Gdi32APICI.CIMULTIVPUSTATUS();
                multivpuStatus.ulSize = (uint)Marshal.SizeOf(multivpuStatus);
                panelErrors = DemCI.CIGetMultiVPU(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref multivpuStatus);

                // The slave query runs only after the master read succeeded. Its state bits are
                // ORed into the master's, while the four size and count limits are taken from the
                // slave alone.
                if (0 != slaveBit && 0 == panelErrors)
                {
                    Gdi32APICI.CIMULTIVPUSTATUS slaveMultivpuStatus = new Gdi32APICI.CIMULTIVPUSTATUS();
                    slaveMultivpuStatus.ulSize = (uint)Marshal.SizeOf(slaveMultivpuStatus);
                    DemCI.CIGetMultiVPUSelectedSlave(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), (uint)slaveBit, ref slaveMultivpuStatus);
                    multivpuStatus.ulMVPUState = multivpuStatus.ulMVPUState | slaveMultivpuStatus.ulMVPUState;
                    multivpuStatus.ulMVPUMaxFBSize = slaveMultivpuStatus.ulMVPUMaxFBSize;
                    multivpuStatus.ulMVPUMaxVisFBSize = slaveMultivpuStatus.ulMVPUMaxVisFBSize;
                    multivpuStatus.ulMVPUMaxPipes = slaveMultivpuStatus.ulMVPUMaxPipes;
                    multivpuStatus.ulMVPUMaxBanks = slaveMultivpuStatus.ulMVPUMaxBanks;
                }

                // These fields are copied whether or not CIGetMultiVPU succeeded, so on failure
                // they hold whatever the status structure contains after the call.
                multiVPUInfo.State = (int)multivpuStatus.ulMVPUState;
                multiVPUInfo.MaxFBSize = (int)multivpuStatus.ulMVPUMaxFBSize;
                multiVPUInfo.MaxVisFBSize = (int)multivpuStatus.ulMVPUMaxVisFBSize;
                multiVPUInfo.MaxPipes = (int)multivpuStatus.ulMVPUMaxPipes;
                multiVPUInfo.MaxBanks = (int)multivpuStatus.ulMVPUMaxBanks;

                if (0 == panelErrors)
                {
                    //Set the default values
                    //- When playing back old logs, for which the required DriverUI version is not present, 
                    //  the GetMultiVPUCaps ADL call will hang on the analysis machine.  To avoid this check
                    //  for the DriverUI version first.
                    if (DemCI.CIGetDriveEscapeCallSupported(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 4194613u))
                    {
                        Gdi32APICI.CIMULTIVPUCAPS sMultivpuCaps = new Gdi32APICI.CIMULTIVPUCAPS();
                        sMultivpuCaps.cAdapterPath0 = "";
                        sMultivpuCaps.cAdapterPath1 = "";
                        sMultivpuCaps.cAdapterPath2 = "";
                        sMultivpuCaps.cAdapterPath3 = "";
                        // panelErrors now takes the caps result, so a failed caps call is what the
                        // method returns.
                        panelErrors = DemCI.CIGetMultiVPUCaps(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref sMultivpuCaps);
                        if (0 == panelErrors)
                        {
                            int[] possibleSlaveList;
                            int[] possibleMasterList;
                            // Slaves and masters are gathered separately from the same caps. If
                            // either list is empty, Supported stays false, yet the method still
                            // returns 0.
                            int slavesCount = GetPossibles(demAdapterIndex, sMultivpuCaps, out possibleSlaveList, true);
                            int mastersCount = GetPossibles(demAdapterIndex, sMultivpuCaps, out possibleMasterList, false);

                            if ((0 < slavesCount) && (0 < mastersCount))
                            {
                                multiVPUInfo.Supported = true;
                                multiVPUInfo.PossibleSlaves = new int[slavesCount];
                                multiVPUInfo.PossibleMasters = new int[mastersCount];
                                // DeviceIndex comes from the master's status, since the slave
                                // query does not overwrite ulDongleDisplayIndex.
                                multiVPUInfo.DeviceIndex = (int)multivpuStatus.ulDongleDisplayIndex;

                                for (int i = 0; i < slavesCount; i++)
                                {
                                    multiVPUInfo.PossibleSlaves[i] = possibleSlaveList[i];
                                }
                                for (int i = 0; i < mastersCount; i++)
                                {
                                    multiVPUInfo.PossibleMasters[i] = possibleMasterList[i];
                                }

                                // When this fixed bit of the combined state is set, CurrentStatus
                                // becomes true and the current slave is taken from
                                // ulCurrentSlaves.
                                if (0 < (multivpuStatus.ulMVPUState & 262144u))
                                {
                                    multiVPUInfo.CurrentStatus = true;
                                    // Only the lowest set bit of ulCurrentSlaves counts. For
                                    // example, a mask of 6 picks bit 2 and so cAdapterPath1,
                                    // ignoring path 2. The chosen path may still resolve to -1.
                                    if (0 < (multivpuStatus.ulCurrentSlaves & 1u))
                                    {
                                        multiVPUInfo.CurrentSlaveIndex = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath0);
                                    }
                                    else if (0 < (multivpuStatus.ulCurrentSlaves & 2u))
                                    {
                                        multiVPUInfo.CurrentSlaveIndex = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath1);
                                    }
                                    else if (0 < (multivpuStatus.ulCurrentSlaves & 4u))
                                    {
                                        multiVPUInfo.CurrentSlaveIndex = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath2);
                                    }
                                    else if (0 < (multivpuStatus.ulCurrentSlaves & 8u))
                                    {
                                        multiVPUInfo.CurrentSlaveIndex = GetMultiVPUDEMAdapterIndex(sMultivpuCaps.cAdapterPath3);
                                    }
                                    else
                                    {
                                        // With no slave bit set, CurrentSlaveIndex is -1 while
                                        // CurrentStatus stays true.
                                        multiVPUInfo.Supported = true;
                                        multiVPUInfo.CurrentSlaveIndex = -1;
                                    }
                                }
                                else
                                {
                                    multiVPUInfo.CurrentStatus = false;
                                    multiVPUInfo.CurrentSlaveIndex = -1;
                                }

                                // DefaultStatus is written only on this path; otherwise it keeps
                                // the caller's value.
                                multiVPUInfo.DefaultStatus = false;
                            }
                        }
                    }
                    else
                    {
                        // Driver does not support the escape function call.
                        panelErrors = 2;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return panelErrors;
        }

        /// <summary>
        /// Fills possiblesList with adapter indexes for either the slave or the master mask in the
        /// caps and returns how many it filled. The array always has MaxAdapters slots and slots
        /// from count onward stay 0, so callers must read only the first count entries.
        /// </summary>
        private int GetPossibles(int demAdapterIndex, Gdi32APICI.CIMULTIVPUCAPS multiVPUCaps, out int[] possiblesList, bool getSlaves)
        {
            int count = 0;
            possiblesList = new int[MaxAdapters];

            int adapterIndex = -1;
            bool isSamePhysicalAdapter = false;
            uint type = multiVPUCaps.ulPossibleMVPUSlaves;
            if (!getSlaves)
            {
                type = multiVPUCaps.ulPossibleMVPUMasters;
            }

            try
            {
                int numPossibleVals = 0;
                // This counts the values 1 through 32 whose bits all lie within type, not the set
                // bits themselves. Type 1 gives 1 (value 1), type 3 gives 3 (values 1, 2, 3), and
                // type 0 gives 0. The count is 1 exactly when a single one of the low six bits is
                // set.
                for (int bits = 1; bits <= 32; bits++)
                {
                    if (((long)type & bits) == bits)
                    {
                        numPossibleVals++;
                    }
                }

                // With a single candidate, the first path whose bit is set is taken as it is. It
                // skips the checks against demAdapterIndex and the same physical adapter that the
                // other branch applies.
                if (1 == numPossibleVals) //If master is slave or vice versa.
                {
                    adapterIndex = GetAdapterIndex(type, 1, multiVPUCaps.cAdapterPath0);
                    if (-1 == adapterIndex)
                    {
                        adapterIndex = GetAdapterIndex(type, 2, multiVPUCaps.cAdapterPath1);
                    }
                    if (-1 == adapterIndex)
                    {
                        adapterIndex = GetAdapterIndex(type, 4, multiVPUCaps.cAdapterPath2);
                    }
                    if (-1 == adapterIndex)
                    {
                        adapterIndex = GetAdapterIndex(type, 8, multiVPUCaps.cAdapterPath3);
                    }

                    if (-1 != adapterIndex)
                    {
                        possiblesList[0] = adapterIndex;
                        count = 1;
                    }
                }
                else
                {
                    // Each of the four bits is checked in turn. A path is kept only when it
                    // resolves, differs from demAdapterIndex, IsSamePhysicalAdapter returns 0, and
                    // that call reports a different physical adapter. Kept indexes are packed from
                    // slot 0 in path order.
                    if (0 < ((int)type & 1))
                    {
                        adapterIndex = GetMultiVPUDEMAdapterIndex(multiVPUCaps.cAdapterPath0);
                        if ((-1 != adapterIndex) &&
                            (demAdapterIndex != adapterIndex))
                        {
                            isSamePhysicalAdapter = false;
                            if (0 == priretiaAdapterInfo.IsSamePhysicalAdapter(demAdapterIndex, adapterIndex, ref isSamePhysicalAdapter) &&
                                (!isSamePhysicalAdapter))
                            {
                                possiblesList[count] = adapterIndex;
                                count++;
                            }
                        }
                    }
                    if (0 < ((int)type & 2))
                    {
                        adapterIndex = GetMultiVPUDEMAdapterIndex(multiVPUCaps.cAdapterPath1);
                        if ((-1 != adapterIndex) &&
                            (demAdapterIndex != adapterIndex))
                        {
                            isSamePhysicalAdapter = false;
                            if (0 == priretiaAdapterInfo.IsSamePhysicalAdapter(demAdapterIndex, adapterIndex, ref isSamePhysicalAdapter) &&
                                (!isSamePhysicalAdapter))
                            {
                                possiblesList[count] = adapterIndex;
                                count++;
                            }
                        }
                    }
                    if (0 < ((int)type & 4))
                    {
                        adapterIndex = GetMultiVPUDEMAdapterIndex(multiVPUCaps.cAdapterPath2);
                        if ((-1 != adapterIndex) &&
                            (demAdapterIndex != adapterIndex))
                        {
                            isSamePhysicalAdapter = false;
                            if (0 == priretiaAdapterInfo.IsSamePhysicalAdapter(demAdapterIndex, adapterIndex, ref isSamePhysicalAdapter) &&
                                (!isSamePhysicalAdapter))
                            {
                                possiblesList[count] = adapterIndex;
                                count++;
                            }
                        }
                    }
                    if (0 < ((int)type & 8))
                    {
                        adapterIndex = GetMultiVPUDEMAdapterIndex(multiVPUCaps.cAdapterPath3);
                        if ((-1 != adapterIndex) &&
                            (demAdapterIndex != adapterIndex))
                        {
                            isSamePhysicalAdapter = false;
                            if (0 == priretiaAdapterInfo.IsSamePhysicalAdapter(demAdapterIndex, adapterIndex, ref isSamePhysicalAdapter) &&
                                (!isSamePhysicalAdapter))
                            {
                                possiblesList[count] = adapterIndex;
                                count++;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return count;
        }

        /// <summary>
        /// Resolves pathGuid only when nBit is set in adapterIndexBits; otherwise it returns -1
        /// without reading the path.
        /// </summary>
        private int GetAdapterIndex(uint adapterIndexBits, uint nBit, string pathGuid)
        {
            int adapterIndex = -1;

            if (0 < (adapterIndexBits & nBit))
            {
                adapterIndex = GetMultiVPUDEMAdapterIndex(pathGuid);
            }
            return adapterIndex;
        }

        /// <summary>
        /// Maps the first position in mvpuList that holds slaveDEMAdapterIndex to bit 1 &lt;&lt;
        /// position for positions 0 to 3. It returns 0 when nothing matches.
        /// </summary>
        private uint GetMultiVPUEnableBit(int[] mvpuList, int slaveDEMAdapterIndex)
        {
            uint slaveEnableBit = 0;

            try
            {
                int DEMAdapterIndex = -1;

                // The break stops at the first match, so if two paths resolve to the same adapter
                // the lower bit wins.
                for (int i = 0; i < mvpuList.Length; i++)   //match in this TDR env or current env
                {
                    if (mvpuList[i] == slaveDEMAdapterIndex)
                    {
                        DEMAdapterIndex = i;
                    }
                    if ((-1 != DEMAdapterIndex))
                    {
                        break;
                    }
                }
                if ((-1 != DEMAdapterIndex))
                {
                    switch (DEMAdapterIndex)
                    {
                        case 0:
                        {
                                slaveEnableBit |= 1u;
                        }
                        break;
                        case 1:
                        {
                                slaveEnableBit |= 2u;
                        }
                        break;
                        case 2:
                        {
                                slaveEnableBit |= 4u;
                        }
                        break;
                        case 3:
                        {
                                slaveEnableBit |= 8u;
                        }
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

            return slaveEnableBit;
        }

        /// <summary>
        /// Returns the DEM adapter index matching the adapter path
        /// </summary>
        /// <param name="guid">Adapter path string</param>
        /// <returns>DEM adapter index, or -1 if not found</returns>
        private int GetMultiVPUDEMAdapterIndex(string guid)
        {
            // A null guid throws on the Length check and comes back as a plain Exception. A path
            // of 38 characters or fewer returns -1 at once.
            int index = -1;
            try
            {
                if (guid.Length > this.MinLenOfGUID)
                {
                    string compGUID = guid.ToLower(CultureInfo.InvariantCulture); // convert to lower case
                    string devGUID;
                    int startIndex;


                    // Adapters are scanned in index order and the loop stops at the first match,
                    // so the result is the lowest matching adapter index.
                    for (int count = 0; count < AdapterInformation.GetAdapterCount(); count++)
                    {
                        // In this branch the device path is compared after dropping any text
                        // before the first "system", but only when that word is not already at
                        // position 0. The incoming guid is not cut the same way, so it must
                        // already begin at that point to match.
                        if (!DemShare.IsLHOS)
                        {
                            devGUID = this.AdapterInformation.GetDeviceIDPath(count);
                            if (devGUID != null)
                            { 
                            if (!devGUID.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase))
                            {
                                devGUID = devGUID.ToLower(CultureInfo.InvariantCulture);
                                startIndex = devGUID.IndexOf("system");
                                if (0 < startIndex)
                                {
                                    devGUID = devGUID.Substring(startIndex);
                                }

                                    if (compGUID.Trim() != devGUID.Trim())
                                        continue;
                                    
                                    index = count;
                                    break;
                                }
                            }
                             else
                                continue;
                        }
                        else  // LHOS.
                        {
                            devGUID = this.AdapterInformation.GetDeviceIDPathExt(count);
                            if (devGUID != null && !devGUID.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase))
                            {
                                devGUID = devGUID.ToLower(CultureInfo.InvariantCulture);
                                startIndex = devGUID.IndexOf("{");    // Skip the 'root\' or other unwanted text in the beginning.
                                if (startIndex >= 0)
                                {
                                    devGUID = devGUID.Substring(startIndex);
                                    // Both strings are cut to start at their first '{'. compGUID
                                    // is cut in place, which is harmless on later passes because
                                    // its '{' is then at position 0. A compGUID with no '{' makes
                                    // Substring throw, which the catch turns into a plain
                                    // Exception, while a device path with no '{' is simply
                                    // skipped.
                                    compGUID = compGUID.Substring(compGUID.IndexOf("{"));
                                    if (compGUID.Trim() != devGUID.Trim())
                                        continue;
                                    index = count;
                                    break;
                                }
                            }
                        }
                        
                    }

                }
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
            return index;
        }
        #endregion
    }
}
