/*
 * Gathers hardware details for an adapter through a long series of driver queries and caches the
 * assembled record by adapter index. It also answers narrower questions such as driver status,
 * aspect list, exclusive mode, headless state and native LCD resolution. Every query goes through
 * the base-class DemDI and DemCI wrappers, with the adapter named by its OS device name. An
 * adapter without an active display of its own is reached through its active adapter plus its BDF
 * address. GetPRIRETIAAdapterInfo must have run for an index before GetPRIRETIAControllerCount
 * reads that index from the cache.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ADL.Foundation;

    /// <summary>
    /// Provides PRIRETIA Adapter Specific Information
    /// </summary>
    public class PRIRETIAAdapterInfo_0601 : DemBase, IDEMPRIRETIAAdapterInfo_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        /// <summary>
        /// Static, so all instances share it, and the last registration replaces any earlier one.
        /// </summary>
        private static DEMRegisterEventCallBack _GDAEMCallBack;

        /// <summary>
        /// Display type value that GetLCDDisplayNativeRes compares with each display's reported
        /// type.
        /// </summary>
        internal int LCD_DISPLAY_TYPE = 2;

        /// <summary>
        /// Values written to driverStatusInfo by GetPRIRETIADriverStatusInfo; Undefined is also its
        /// starting value.
        /// </summary>
        private const int ATIDRIVERSTATUSINFO_PRIRETIAHardwareDetectedAndDriverActive = 0;
        private const int ATIDRIVERSTATUSINFO_PRIRETIAHarewareDetectedNoDriver = 1;
        private const int ATIDRIVERSTATUSINFO_DriverOutOfReach = 2;
        private const int ATIDRIVERSTATUSINFO_RemoteDesktopSession = 3;
        private const int ATIDRIVERSTATUSINFO_NonPRIRETIAHardwareDetected = 4;
        private const int ATIDRIVERSTATUSINFO_Undefined = 6;

        /// <summary>
        /// Index passed to GetSystemMetrics; a nonzero result means the process runs in a remote
        /// desktop session.
        /// </summary>
        private const int SM_REMOTESESSION = 0x1000;

        /// <summary>
        /// PRIRETIA adapter info data
        /// </summary>
        private List<PRIRETIAAdapterInfoDataStruct> PRIRETIAAdapterInfoData = new List<PRIRETIAAdapterInfoDataStruct>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="demDITemp"></param>
        /// <param name="demCITemp"></param>
        public PRIRETIAAdapterInfo_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) :
            base(demDITemp, demCITemp, adapterInformation) { }

        /// <summary>
        /// Get and store specific PRIRETIA adapter information
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <param name="onePRIRETIAAdapterInfoData">returned adapter info</param>
        /// <returns>status</returns>
        public int GetPRIRETIAAdapterInfo(int demAdapterIndex, ref PRIRETIAAdapterInfoDataStruct onePRIRETIAAdapterInfoData)
        {
            int res = DEM_GENERAL_FAIL;
            try
            {
                // if 2D adapter, the Active return same index, 
                // if 3D adapter, the Active return other valid index or -1 if cannot find a valid active adapter
                int activeAdapterIndex = AdapterInformation.GetActive(demAdapterIndex);

                // 2D adapter or an Active adapter
                if (activeAdapterIndex == demAdapterIndex)
                {
                    // A visible adapter is both queried and stored under its own index, with a
                    // blank BDF that is not used.
                    res = GetPRIRETIAAdapterInfo(demAdapterIndex, demAdapterIndex, new BDFDataStruct(), false, ref onePRIRETIAAdapterInfoData);
                }
                else
                {
                    // No active adapter could be found, so no driver call is made, the error code
                    // is returned and the caller's struct is left as passed.
                    if (DRIVER_INDEX_ERROR == activeAdapterIndex)
                    {
                        res = DRIVER_INDEX_ERROR;
                    }
                    else
                    {
                        // Since, one GPU on OS is mapping to one device context which is a monitor. 
                        // So, even if it is 2D/3D crossfire on board, there will be 2 monitors being detected,
                        // then 2 GPUs will appear. => there is windows limitation.
                        // To get the correct ASIC ID, memory size for 3D which is an invisible or non-functional 
                        // or non-presentable etc. GPU, which dose not has a corresponding monitor,
                        // must use BDF to system call.
                        BDFDataStruct BDF = AdapterInformation.GetBDF(demAdapterIndex);
                        // Driver calls go to the active adapter, while the result is stored under
                        // the requested index.
                        res = GetPRIRETIAAdapterInfo(activeAdapterIndex, demAdapterIndex, BDF, true, ref onePRIRETIAAdapterInfoData);
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Get and store specific PRIRETIA adapter information
		/// Call system API based on full BDFs information
        /// </summary>
        /// <param name="demHostAdapterIndex"> DEM adapter index for calling OS API</param>
        /// <param name="demTargetAdapterIndex"> DEM adapter index the info is stored for</param>
        /// <param name="BDF">Bus/Device/Function</param>
        /// <param name="useBDF">true - when accroding to BDF to search physical adapter
		///                      no - Search Adapter Index based on Display Device Name
		/// </param>
        /// <returns>status</returns>
        private int GetPRIRETIAAdapterInfo(int demHostAdapterIndex, int demTargetAdapterIndex,
                                      BDFDataStruct BDF, bool useBDF,
                                      ref PRIRETIAAdapterInfoDataStruct onePRIRETIAAdapterInfoData)
        {
            // Holds the status of the most recent assigned driver call, so the returned value is
            // the status of the video BIOS query at the end. Earlier failures only leave their own
            // fields unset.
            int res = 0;
            try
            {
                // To fill the onePRIRETIAAdapterInfoData
                PRIRETIAAdapterInfoDataStruct tmpPRIRETIAAdapterInfoData = new PRIRETIAAdapterInfoDataStruct();
                //==============================================
                // 1   __stdcall CIGetAsicID(OUT PCI_ASICID);
                Gdi32APICI.CIASICID ciAsicID = new Gdi32APICI.CIASICID();
                // The ASIC record supplies ID, revision, family, memory sizes and type, clocks,
                // subsystem and the headless flag; if this call fails, all of those stay unset.
                res = DemCI.CIGetAsicID(demHostAdapterIndex,
                                        AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                        BDF,
                                        useBDF,
                                        ref ciAsicID);
                //OS API return value = 0 fine, =1 Can't find the enumerated device
                // It is OK to have different value being returned.
                // The application can decide which return value needs be handled.
                if (0 == res)
                {
                    // Chip ID and emulated revision are cast to 16 bits, so any higher bits are
                    // dropped.
                    tmpPRIRETIAAdapterInfoData.DeviceID = (ushort)ciAsicID.ulChipID;
                    tmpPRIRETIAAdapterInfoData.Revision = (ushort)ciAsicID.ulEmulatedRevision;
                    tmpPRIRETIAAdapterInfoData.FamilyID = ciAsicID.ulFamily;
                    // Frame buffer size is installed plus invisible VRAM, and MemorySize starts as
                    // that same total.
                    tmpPRIRETIAAdapterInfoData.FbMemorySize = ciAsicID.ulVramInstalled + ciAsicID.ulVramInvisible;
                    tmpPRIRETIAAdapterInfoData.MemorySize = tmpPRIRETIAAdapterInfoData.FbMemorySize;
                    // When DemShare.IsLHOS is false, MemorySize is replaced by the registry value
                    // if that read succeeds; the read's status is ignored and does not change res.
                    if (!DemShare.IsLHOS)
                    {
                        GetTotalVideoMemorySize(demHostAdapterIndex, BDF, useBDF, ref tmpPRIRETIAAdapterInfoData.MemorySize);
                    }
                    tmpPRIRETIAAdapterInfoData.MemoryType = ciAsicID.ulVramType;
                    // A name from the base-class table, which the video BIOS query further down
                    // can replace.
                    tmpPRIRETIAAdapterInfoData.MemoryTypeString = GetMemoryTypeString((int)ciAsicID.ulVramType);
                    // Flag bit 128 selects the Mhz field times 100 instead of the raw clock field;
                    // flag bit 256 does the same for the memory clock.
                    if ((ciAsicID.ulFlags & 128u) > 0)
                        tmpPRIRETIAAdapterInfoData.CoreClock = ciAsicID.usXClockMhz * 100;
                    else
                        tmpPRIRETIAAdapterInfoData.CoreClock = ciAsicID.usXClock;
                    if ((ciAsicID.ulFlags & 256u) > 0)
                        tmpPRIRETIAAdapterInfoData.MemoryClock = ciAsicID.usMClockMhz * 100;
                    else
                        tmpPRIRETIAAdapterInfoData.MemoryClock = ciAsicID.usMClock;
                    tmpPRIRETIAAdapterInfoData.SubsystemID = ciAsicID.ulSubsystemID;
                    tmpPRIRETIAAdapterInfoData.Headless = ((ciAsicID.ulFlags & 512u) == 512u) ? true : false;
                }
                //==============================================
                //	__stdcall DIGetAdapterClockInfo(OUT PDI_ADAPTERCLOCK_INFO)
                Gdi32APIDI.DI_ADAPTERCLOCK_INFO adapterClockInfo = new Gdi32APIDI.DI_ADAPTERCLOCK_INFO();
                adapterClockInfo.ulSize = (uint)Marshal.SizeOf(adapterClockInfo);
                res = DemDI.DIGetAdapterClockInfo(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF,
                                                useBDF,
                                                ref adapterClockInfo);
                if (res == 0)
                {
                    // A successful clock query overwrites the clocks taken from the ASIC record,
                    // whichever way those were chosen.
                    tmpPRIRETIAAdapterInfoData.CoreClock = (int)adapterClockInfo.sCoreClk.ulCurrentClk;
                    tmpPRIRETIAAdapterInfoData.MemoryClock = (int)adapterClockInfo.sMemoryClk.ulCurrentClk;
                }
                //====================================
                // __stdcall DIGetSavedPath(...)
                DemDI.DIGetSavedPath(demHostAdapterIndex,
                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                BDF,
                                useBDF,
                                ref tmpPRIRETIAAdapterInfoData.DriverPath);
                //===========================
                // __stdcall  DIGetAdapterCaps(OUT PADAPTERCAPS);
                Gdi32APIDI.ADAPTERCAPS adapterCaps = new Gdi32APIDI.ADAPTERCAPS();
                res = DemDI.DIGetAdapterCaps(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF,
                                                useBDF,
                                                ref adapterCaps);
                if (0 == res)
                {
                    // AdapterID and the controller count come from the capabilities query;
                    // GetPRIRETIAControllerCount later reads this cached count.
                    tmpPRIRETIAAdapterInfoData.AdapterID = adapterCaps.ulAdapterID;
                    tmpPRIRETIAAdapterInfoData.NoOfControllers = (int)adapterCaps.ulNumControllers;
                }
                // Associated adapters are looked up for the target index rather than the host, so
                // an adapter reached by BDF reports its own associations.
                tmpPRIRETIAAdapterInfoData.NoOfAssociatedAdapters = AdapterInformation.GetAssociatedAdapters(demTargetAdapterIndex, out tmpPRIRETIAAdapterInfoData.AssociatedAdapters);
                // ASICPlatform is always stored as 0 here.
                tmpPRIRETIAAdapterInfoData.ASICPlatform = 0;
                // __stdcall CIGetWorkstationFlag(out PCI_WSINFO)
                Gdi32APICI.CIWSINFO ciWsInfo = new Gdi32APICI.CIWSINFO();
                // The status of this call is not checked; the two capability bits below are read
                // from the structure either way.
                DemCI.CIGetWorkstationFlag(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF,
                                                useBDF,
                                                ref ciWsInfo);
                //==============================================
                if ((ciWsInfo.ulWSCaps1 & 1u) == 1u)
                {
                    tmpPRIRETIAAdapterInfoData.IsWorkstation = true;
                }
                else
                {
                    tmpPRIRETIAAdapterInfoData.IsWorkstation = false;
                }
                //==============================================
                if ((ciWsInfo.ulWSCaps1 & 2u) == 2u)
                {
                    tmpPRIRETIAAdapterInfoData.IsFireMV = true;
                }
                else
                {
                    tmpPRIRETIAAdapterInfoData.IsFireMV = false;
                }
                //===============================================
                // __stdcall DIGetAdapterConfig(...)
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                // Config item 11 feeds IsMultifunction: a returned value of exactly 1 means true,
                // and any other value or a failed call means false.
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                adapterConfig.ulConfig = 11u;
                adapterConfig.ulReserved = new uint[5];
                res = DemDI.DIGetAdapterConfig(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF,
                                                useBDF,
                                                ref adapterConfig);
                if (res == 0)
                {
                    if (1 == adapterConfig.ulValue)
                    {
                        tmpPRIRETIAAdapterInfoData.IsMultifunction = true;
                    }
                    else
                    {
                        tmpPRIRETIAAdapterInfoData.IsMultifunction = false;
                    }
                }
                else
                {
                    tmpPRIRETIAAdapterInfoData.IsMultifunction = false;
                }
                //===============================================
                // __stdcall DIGetAdapterConfig(...)
                adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                // A fresh structure is built for the second query so nothing from the item 11
                // result carries into it. Item 4 feeds IsPseudoLargeDesktopSupport by the same
                // exactly-1 rule, and this status does not change res.
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                adapterConfig.ulReserved = new uint[5];
                adapterConfig.ulConfig = 4u;
                if (DemDI.DIGetAdapterConfig(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF,
                                                useBDF,
                                                ref adapterConfig) == 0)
                {
                    if (1 == adapterConfig.ulValue)
                    {
                        tmpPRIRETIAAdapterInfoData.IsPseudoLargeDesktopSupport = true;
                    }
                    else
                    {
                        tmpPRIRETIAAdapterInfoData.IsPseudoLargeDesktopSupport = false;
                    }
                }
                else
                {
                    tmpPRIRETIAAdapterInfoData.IsPseudoLargeDesktopSupport = false;
                }
                //===============================================
                // __stdcall CIGetUserSelections()
                Gdi32APICI.CIUSERSELECTIONS ciUserSelection = new Gdi32APICI.CIUSERSELECTIONS();
                // Selection 1 is queried, but only the call's return code is used: a return of 2
                // marks no UMA frame buffer support. A return of 0 or any other code marks
                // support, and the structure's contents are not read.
                ciUserSelection.ulSize = (uint)Marshal.SizeOf(ciUserSelection);
                ciUserSelection.ulSelectionId = 1u;

                if (2 ==
                        (DemCI.CIGetUserSelections(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF, useBDF, ref ciUserSelection)))
                {
                    tmpPRIRETIAAdapterInfoData.IsUMAFrameBufferSupport = false;
                }
                else
                {
                    tmpPRIRETIAAdapterInfoData.IsUMAFrameBufferSupport = true;
                }
                Gdi32APICI.CICHIPSETID ciChipSetId = new Gdi32APICI.CICHIPSETID();
                // __stdcall CIGetChipSetID(OUT PCI_CHIPSETID);
                res = DemCI.CIGetChipSetID(demHostAdapterIndex,
                                                AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                BDF,
                                                useBDF,
                                                ref ciChipSetId);
                // Bus type is chosen by the first match: ulCurrentPCIECaps bit 1, then ulNBCaps
                // bit 64, then ulNBCaps bit 2048, else PCI. Lane widths are stored only for the
                // two PCIe types, and AGP fields only for AGP.
                if (res == 0)
                {
                    if ((ciChipSetId.ulCurrentPCIECaps & 1u) > 0)
                    {
                        tmpPRIRETIAAdapterInfoData.BusType = BUSTYPE_PCI_E2;
                        tmpPRIRETIAAdapterInfoData.CurrentPCIELaneWidth = ciChipSetId.ulCurrentPCIELaneWidth;
                        tmpPRIRETIAAdapterInfoData.MaxPCIELaneWidth = ciChipSetId.ulMaxPCIELaneWidth;
                    }
                    else if ((ciChipSetId.ulNBCaps & 64u) > 0)
                    {
                        tmpPRIRETIAAdapterInfoData.BusType = BUSTYPE_PCI_E;
                        tmpPRIRETIAAdapterInfoData.CurrentPCIELaneWidth = ciChipSetId.ulCurrentPCIELaneWidth;
                        tmpPRIRETIAAdapterInfoData.MaxPCIELaneWidth = ciChipSetId.ulMaxPCIELaneWidth;
                    }
                    else if ((ciChipSetId.ulNBCaps & 2048u) > 0)
                    {
                        // For AGP, CurrentAGPSpeed becomes 2 raised to the reported value minus
                        // one, so a reported 3 stores 4.
                        tmpPRIRETIAAdapterInfoData.BusType = BUSTYPE_AGP;
                        // AGP Speed
                        tmpPRIRETIAAdapterInfoData.CurrentAGPSpeed = (uint)Math.Pow(2, ciChipSetId.ulCurrentAGPSpeed - 1);
                        tmpPRIRETIAAdapterInfoData.SupportedAGPSpeed = ciChipSetId.ulSupportedAGPSpeeds;
                        // AGPSpeedRange ends as one more than the highest set bit among the low
                        // four bits of the supported mask, so 0b0101 gives 3; if none of those
                        // bits is set, the field is not written here.
                        for (int i = 0; i < 4; i++)
                        {
                            if ((ciChipSetId.ulSupportedAGPSpeeds & (uint)Math.Pow(2, i)) > 0)
                            {
                                tmpPRIRETIAAdapterInfoData.AGPSpeedRange = (uint)(i + 1);
                            }
                        }
                        // =======================
                        // is Smartgart installed
                        int movingData = -1;
                        // Only whether the RequestedBusCaps registry read succeeds matters; the
                        // value read into movingData is never used.
                        if (DemCI.CIGetRegistryDWordValue(demHostAdapterIndex,
                                                        AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                                        BDF,
                                                        useBDF,
                                                        1,
                                                        @"",
                                                        @"RequestedBusCaps",
                                                        ref movingData) == 0)
                        {
                            tmpPRIRETIAAdapterInfoData.IsSmartgartInstalled = true;
                        }
                        else
                        {
                            tmpPRIRETIAAdapterInfoData.IsSmartgartInstalled = false;
                        }
                    }
                    else
                    {
                        tmpPRIRETIAAdapterInfoData.BusType = BUSTYPE_PCI; // Default
                    }
                    // Bridge vendor and device IDs are copied whenever the chipset query succeeds,
                    // whatever bus type was chosen.
                    tmpPRIRETIAAdapterInfoData.NBVendorID = ciChipSetId.usNBVendorID;
                    tmpPRIRETIAAdapterInfoData.NBDeviceID = ciChipSetId.usNBDeviceID;
                    tmpPRIRETIAAdapterInfoData.SBVendorID = ciChipSetId.usSBVendorID;
                    tmpPRIRETIAAdapterInfoData.SBDeviceID = ciChipSetId.usSBDeviceID;
                }
                // __stdcall CIGetVideoBiosInfo(OUT PCI_VIDEO_BIOS_INFO)
                Gdi32APICI.CIVIDEOBIOSINFO ciVideoBiosInfo = new Gdi32APICI.CIVIDEOBIOSINFO();
                ciVideoBiosInfo.ulSize = (uint)Marshal.SizeOf(ciVideoBiosInfo);
                res = DemCI.CIGetVideoBiosInfo(demHostAdapterIndex,
                                               AdapterInformation.GetDeviceName(demHostAdapterIndex),
                                               BDF,
                                               useBDF,
                                               ref ciVideoBiosInfo);

                // The BIOS strings start empty so they are not left null when the query fails or a
                // flag is clear.
                tmpPRIRETIAAdapterInfoData.VideoBIOSVersion = "";
                tmpPRIRETIAAdapterInfoData.VideoBIOSPartNumber = "";
                tmpPRIRETIAAdapterInfoData.VideoBIOSDate = "";
                if (res == 0)
                {
                    // Flags 2, 4 and 8 gate version, part number and date; flag 16 replaces the
                    // table-based memory type name with the BIOS-reported string.
                    if ((ciVideoBiosInfo.ulFlags & 2u) == 2u)
                    {
                        tmpPRIRETIAAdapterInfoData.VideoBIOSVersion = ciVideoBiosInfo.ucVersion;
                    }
                    if ((ciVideoBiosInfo.ulFlags & 4u) == 4u)
                    {
                        tmpPRIRETIAAdapterInfoData.VideoBIOSPartNumber = ciVideoBiosInfo.ucPartNumber;
                    }
                    if ((ciVideoBiosInfo.ulFlags & 8u) == 8u)
                    {
                        tmpPRIRETIAAdapterInfoData.VideoBIOSDate = ciVideoBiosInfo.ucDate;
                    }
                    if ((ciVideoBiosInfo.ulFlags & 16u) == 16u)
                    {
                        tmpPRIRETIAAdapterInfoData.MemoryTypeString = ciVideoBiosInfo.ucVramTypeString;
                    }
                }

                // The caller's output is set before the cache is updated; both receive the record
                // assembled above.
                onePRIRETIAAdapterInfoData = tmpPRIRETIAAdapterInfoData;
                // The list is padded with default entries up to the index, so each value is
                // stored at its own index even when indexes arrive out of order.
                while (PRIRETIAAdapterInfoData.Count <= demTargetAdapterIndex)
                {
                    PRIRETIAAdapterInfoData.Add(new PRIRETIAAdapterInfoDataStruct());
                }
                // A repeated call for the same index replaces the earlier entry.
                PRIRETIAAdapterInfoData[demTargetAdapterIndex] = tmpPRIRETIAAdapterInfoData;
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Returns a list delimited by semicolons of supported PRIRETIA aspect ratios
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <param name="aspectList">delimited aspect list string</param>
        /// <returns>true (supported) or false (not supported)</returns>
        public bool InitAspectList(int demAdapterIndex, ref string aspectList)
        {
            bool bProceed = false;
            int res = 0;
            // Cleared first so that a failed query returns an empty string, never the caller's old
            // value.
            aspectList = "";
            // Before proceeding, need to check two cases
            bProceed = GetPRIRETIADriverActive(demAdapterIndex)
                     && IsDEMSuportedLANLETRADriver(demAdapterIndex);

            //#####################
            //  __stdcall CIGetACEAspect(OUT PCI_ACEASPECT)
            Gdi32APICI.CIACEASPECT aceAspect = new Gdi32APICI.CIACEASPECT();
            aceAspect.ulSize = (uint)Marshal.SizeOf(aceAspect);
            try
            {
                // The aspect query runs whatever bProceed turned out to be.
                res = DemCI.CIGetACEAspect(demAdapterIndex,
                                        AdapterInformation.GetDeviceName(demAdapterIndex),
                                        ref aceAspect);
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }

            if (0 == res)
            {
                aspectList = aceAspect.aspectString;
            }

            // A non-empty aspect string returns true even when the driver checks failed, and a
            // failed query returns false. A successful but empty string returns bProceed, which is
            // true only when the driver is active and the support check passes.
            if (aspectList.Length > 0)
                return true;
            else if (0 != res)
                return false;
            else
                return bProceed;
        }

        /// <summary>
        /// Return driver status information based on PRIRETIA and adapter state
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <param name="driverStatusInfo">driver status information</param>
        /// <returns>status</returns>
        public int GetPRIRETIADriverStatusInfo(int demAdapterIndex, ref int driverStatusInfo)
        {
            bool bPRIRETIADriver = false;
            bool bHasAdapters = false;
            bool bPRIRETIAAdapter = false;
            int res = 0;
            // The classification lands in driverStatusInfo; the return value is a separate status
            // code.
            driverStatusInfo = ATIDRIVERSTATUSINFO_Undefined;

            // Check if there are adapters
            bHasAdapters = (AdapterInformation.GetPresentAdapterCount() > 0) ? true : false;
            // The vendor and driver-active checks run only when at least one adapter is present;
            // otherwise both flags stay false. Example: adapters present and the adapter
            // recognised, but a driver version other than 1.7, gives status 1.
            if (bHasAdapters)
            {
                // Check if PRIRETIA Adapter
                bPRIRETIAAdapter = AdapterInformation.IsPRIRETIAAdapter(demAdapterIndex);

                // If PRIRETIA adapter check driver active status
                if (bPRIRETIAAdapter)
                    bPRIRETIADriver = GetPRIRETIADriverActive(demAdapterIndex);
            }

            // Determine status value
            if (bHasAdapters && bPRIRETIAAdapter != false && bPRIRETIADriver != false)
            {
                // Valid PRIRETIA adapter recognized and active
                driverStatusInfo = ATIDRIVERSTATUSINFO_PRIRETIAHardwareDetectedAndDriverActive;
            }
            else if (bHasAdapters && bPRIRETIAAdapter != false && bPRIRETIADriver == false)
            {
                // Valid PRIRETIA adapter recognized but driver not active
                driverStatusInfo = ATIDRIVERSTATUSINFO_PRIRETIAHarewareDetectedNoDriver;
            }
            else if (!bHasAdapters)
            {
                // No adapters in system
                if (global::User32API.GetSystemMetrics(SM_REMOTESESSION) > 0)
                    driverStatusInfo = ATIDRIVERSTATUSINFO_RemoteDesktopSession;
                else
                    driverStatusInfo = ATIDRIVERSTATUSINFO_DriverOutOfReach;
            }
            else if (bHasAdapters && !bPRIRETIAAdapter)
            {
                // Has adapters but no PRIRETIA adapters
                driverStatusInfo = ATIDRIVERSTATUSINFO_NonPRIRETIAHardwareDetected;
            }
            else
            {
                driverStatusInfo = ATIDRIVERSTATUSINFO_Undefined;
                res = DEM_GENERAL_FAIL;
            }

            return (res);
        }

        /// <summary>
        /// Return active driver status based on version numbering
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <returns>driver state</returns>
        public bool GetPRIRETIADriverActive(int demAdapterIndex)
        {
            bool bActive = false;
            int res = 0;
            int driverVersion = 0;
            try
            {
                // The driver counts as active only when the version reads major 1 and minor 7,
                // with major in the upper 16 bits and minor in the lower 16. So 0x00010007 gives
                // true and 0x00010008 gives false; a failed version query returns false.
                res = DemDI.DIGetDriverVersion(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                ref driverVersion);
                if (res == 0)
                {
                    int major = (int)(driverVersion >> 16) & 0xFFFF;
                    int minor = (int)(driverVersion & 0xFFFF);
                    bActive = major == 1 && minor == 7 ? true : false;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return bActive;
        }

        /// <summary>
        /// Returns the number of PRIRETIA controllers associated with given adapter index
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <returns>number of controllers</returns>
        public int GetPRIRETIAControllerCount(int demAdapterIndex)
        {
            int res = DRIVER_INDEX_ERROR;
            try
            {
                // Reads the cache filled by GetPRIRETIAAdapterInfo. An index past the end of the
                // list throws and is rethrown as a plain Exception, and a padded entry never
                // filled returns a freshly constructed entry's count.
                res = PRIRETIAAdapterInfoData[demAdapterIndex].NoOfControllers;
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Returns true if graphics driver is in Display Mirroring/exclusive mode
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <returns>true or false</returns>
        public bool IsExclusiveMode(int demAdapterIndex)
        {
            bool ret = false;
            try
            {
                Gdi32APIDI.DRIVERINFO driverInfo = new Gdi32APIDI.DRIVERINFO();
                driverInfo.ulSize = (uint)Marshal.SizeOf(driverInfo);
                // The call's status is ignored. The result is true when flags 1 and 2 are both set
                // or flag 8 is set, so flags of 3 or 8 give true while 1 alone gives false.
                DemDI.DIGetAdapterDriverInfo(demAdapterIndex,
                                            AdapterInformation.GetDeviceName(demAdapterIndex),
                                            ref driverInfo);
                if ((((driverInfo.ulFlags & 1u) > 0) &&
                      (driverInfo.ulFlags & 2u) > 0) ||
                     ((driverInfo.ulFlags & 8u) > 0))
                {
                    ret = true;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return ret;
        }

        /// <summary>
        /// This function returns whether the 2 devices passed are from the same physical adapter.
        /// </summary>
        /// <param name="demAdapterIndex">1st DEM adapter index</param>
        /// <param name="searchAdapterIndex">2nd DEM adapter index to search with</param>
        /// <param name="isTheSame">true (same) or false (different) return value</param>
        /// <returns>status</returns>
        public int IsSamePhysicalAdapter(int demAdapterIndex, int searchAdapterIndex, ref bool isTheSame)
        {
            int res = 0;
            // Starts false so that an exception before the call, or a call that does not write it,
            // leaves false.
            isTheSame = false;

            try
            {
                string deviceIDPath = AdapterInformation.GetDeviceIDPath(demAdapterIndex);
                string searchDeviceIDPath = AdapterInformation.GetDeviceIDPath(searchAdapterIndex);

                //  __stdcall CIGetTwodevicesInOneAdapter()
                Gdi32APICI.CI2DEVICESIN1ADAPTER twoDevInOneAdapter = new Gdi32APICI.CI2DEVICESIN1ADAPTER();

                twoDevInOneAdapter.ulSize = (uint)Marshal.SizeOf(twoDevInOneAdapter);
                twoDevInOneAdapter.ucDevice_1_RegistryPath = deviceIDPath;
                twoDevInOneAdapter.ucDevice_2_RegistryPath = searchDeviceIDPath;
                twoDevInOneAdapter.ulPadding = new uint[14];
                twoDevInOneAdapter.ulFlags = 3u;

                // Both adapters are named by their device ID paths, the driver writes its answer
                // into isTheSame, and the comparison call's status is returned as is.
                res = DemCI.CIGetTwodevicesInOneAdapter(demAdapterIndex,
                                                        AdapterInformation.GetDeviceName(demAdapterIndex),
                                                        twoDevInOneAdapter,
                                                        ref isTheSame);
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Gets the native LCD resolution.
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        /// <param name="displaYResX">return LCD resolution width</param>
        /// <param name="displaYResY">return LCD resolution height</param>
        /// <returns>status</returns>
        public int GetLCDDisplayNativeRes(int demAdapterIndex,
                                          ref int displaYResX, ref int displaYResY)
        {
            int res = 0;
            bool bLCDFound = false;

            try
            {
                // The capabilities supply how many displays the loop below scans.
                Gdi32APIDI.ADAPTERCAPS pAdapterCaps = new Gdi32APIDI.ADAPTERCAPS();
                pAdapterCaps.ulSize = (uint)Marshal.SizeOf(pAdapterCaps);
                // Fills in this adapter's capabilities into PADAPTERCAPS pAdapterCaps
                DemDI.DIGetAdapterCaps(demAdapterIndex,
                                        AdapterInformation.GetDeviceName(demAdapterIndex),
                                        ref pAdapterCaps);

                int noOfDisplays = 0;
                if (0 == res)
                {
                    noOfDisplays = (int)pAdapterCaps.ulNumDisplays;
                }
                //  just for obtaining the display caps, so no need to allocate memory
                //  __stdcall DIGetDisplayedCaps(OUT PDISPLAYCAPS)
                //          so output is a structure type is DISPLAYCAPS
                Gdi32APIDI.DISPLAYCAPS displayCaps = new Gdi32APIDI.DISPLAYCAPS();
                displayCaps.ulSize = (uint)Marshal.SizeOf(displayCaps);
                // Displays are checked in order, and the first whose type equals LCD_DISPLAY_TYPE
                // supplies its maximum resolution; later displays are not queried. res keeps the
                // status of the last display queried.
                for (int i = 0; i < noOfDisplays; i++)
                {
                    res = DemDI.DIGetDisplayCaps(demAdapterIndex,
                                                 AdapterInformation.GetDeviceName(demAdapterIndex),
                                                 i,
                                                 ref displayCaps);
                    // if this display is an LCD, then return its resolution
                    if (displayCaps.ulDisplayType == LCD_DISPLAY_TYPE)
                    {
                        displaYResX = displayCaps.lMaxResolutionCx;
                        displaYResY = displayCaps.lMaxResolutionCy;
                        bLCDFound = true;
                        break;
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            // With no LCD found and a successful last query, or zero displays,
            // NO_LCD_SUPPORT_ERROR (-10) is returned and the outputs keep the caller's values. A
            // failed last query returns that call's status instead.
            if (res == 0 && !bLCDFound)
            {
                res = NO_LCD_SUPPORT_ERROR;
            }
            return res;
        }

        /// <summary>
        /// Raise event to execute caller CallBack function    
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index</param>
        public void NofityDEMAdapterEnabled(int demAdapterIndex)
        {
            // so that exception is not thrown on unmanaged layer
            if (_GDAEMCallBack != null)
            {
                // Runs the registered callback synchronously on the caller's thread with the
                // adapter index.
                _GDAEMCallBack(demAdapterIndex);
            }
        }

        public void GDAEMRegisterAdapterEnabledEvent(DEMRegisterEventCallBack gdAEMCallBack)
        {
            // Passing null clears the registration, after which notifications are skipped.
            _GDAEMCallBack = gdAEMCallBack;
        }

        /// <summary>
        /// Refresh OS adapter info.
        /// </summary>
        public void RefreshOSAdapterInfoInDEMGX()
        {
            // Only the OS adapter list is refreshed; entries cached by GetPRIRETIAAdapterInfo stay
            // as they were until that method runs again.
            AdapterInformation.RefreshAdapterInfo(true);
        }

        /// <summary>
        /// Determine if the given adapter is headless.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter to check.</param>
        /// <returns>True if the adapter is headless, False if not.</returns>
        public bool IsHeadless(int demAdapterIndex)
        {
            // BDF and useBDF default to a blank address and false, which is how a visible adapter
            // is queried.
            bool bIsHeadless = false;

            int res = DRIVER_INDEX_ERROR;
            BDFDataStruct BDF = new BDFDataStruct();
            bool useBDF = false;

            try
            {
                // Is this an adapter with an active side.
                int activeAdapterIndex = AdapterInformation.GetActive(demAdapterIndex);
                // Same host/BDF choice as GetPRIRETIAAdapterInfo: an adapter without an active
                // side of its own is queried through its active adapter using its BDF. A missing
                // active adapter returns false with no driver call.
                if (activeAdapterIndex != demAdapterIndex)
                {
                    if (DRIVER_INDEX_ERROR == activeAdapterIndex)
                    {
                        return bIsHeadless;
                    }
                    else
                    {
                        BDF = AdapterInformation.GetBDF(demAdapterIndex);
                        useBDF = true;
                    }
                }

                // Determine the active adapters chipset id.
                Gdi32APICI.CIASICID ciAsicId = new Gdi32APICI.CIASICID();
                res = DemCI.CIGetAsicID(activeAdapterIndex,
                                        AdapterInformation.GetDeviceName(activeAdapterIndex),
                                        BDF,
                                        useBDF,
                                        ref ciAsicId);

                // A failed ASIC query leaves the result false.
                if (0 == res)
                {
                    // Flag 512 marks the adapter as headless, the same bit GetPRIRETIAAdapterInfo
                    // uses.
                    bIsHeadless = (((ciAsicId.ulFlags & 512u) == 512u) ? true : false);
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }

            return bIsHeadless;
        }

        /// <summary>
        /// Registry value name read by IsDEMSuportedLANLETRADriver.
        /// </summary>
        private readonly static string DriverVersion_Name = "DriverVersion";

        /// <summary>
        /// Check whether this LANLETRA driver is supported by DEM
        /// </summary>
        private bool IsDEMSuportedLANLETRADriver(int demAdapterIndex)
        {
            // Defaults to supported. Only when the OS type is 2 or higher is the DriverVersion
            // registry string read. Only a successful read whose text starts with "7", such as
            // "7.1", makes the result false; a failed read or null string keeps true.
            bool bRet = true;

            int length = 256;
            string s = new string('\0', length);
            DemShare shareObj = new DemShare();
            if (shareObj.GetOSType() >= 2)
            {
                int res = DemCI.CIGetRegistryStringValue(demAdapterIndex,
                                                AdapterInformation.GetDeviceName(demAdapterIndex),
                                                1,
                                                @"",
                                                DriverVersion_Name,
                                                ref s);
                if ((0 == res) && s != null && s.StartsWith("7"))
                {
                    bRet = false;
                }
            }

            return bRet;
        }             
    }
}
