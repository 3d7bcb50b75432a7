/*
 * Reads and sets the multi-VPU configuration of a master adapter and its slave adapters through
 * the DemCI driver wrapper. The public methods take adapter indexes, but the driver calls use PCI
 * bus/device/function (BDF) values. GetMasterBDF, GetCombinationFromAdapterIndex and
 * GetAdapterIndex translate between the two through AdapterInformation. GetQuadVPUInfo lists every
 * slave combination the driver reports and picks the active one as current, GetQuadVPUStateInfo
 * asks about one caller-chosen combination, and SetQuadVPU applies one. Failures come back as
 * return codes, and NullReferenceException and ArgumentOutOfRangeException are turned into -100.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PRIRETIA.ACE.DEM.Graphics;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is Quad VPU Settings Class. It implements <see cref="IDEMQuadVPUSettings_0709"/>.
    /// </summary>
    public sealed class QuadVPUSettings_0709 : DemBase, IDEMQuadVPUSettings_0709
    {
        /// <summary>
        /// Created in the constructor from the same DI, CI and adapter-info objects that are given
        /// to the base class.
        /// </summary>
        private PRIRETIAAdapterInfo_0601 priretiaAdapterInfo;
        
        public QuadVPUSettings_0709(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
            this.priretiaAdapterInfo = new PRIRETIAAdapterInfo_0601(demDITemp, demCITemp, adapterInformation);
        }

        /// <summary>
        /// Requires the driver to support the extended admin-info escape, otherwise it returns
        /// DEM_NOT_SUPPORTED. PossibleSlaveCombinations is replaced with a new list only after the
        /// master BDF lookup succeeds. On a -14 return it keeps whatever the caller passed in.
        /// </summary>
        public int GetQuadVPUInfo(int demAdapterIndex, string masterUDID, ref QuadVPUInfoStruct quadVPUInfo)
        {
            int retCode = (int)QUADVPUERRORS.QUADVPUERROR;

            try
            {
                string displayDeviceName = this.AdapterInformation.GetDeviceName(demAdapterIndex);
                if (this.DemCI.CIGetDriveEscapeCallSupported(demAdapterIndex, displayDeviceName, (uint)CI_DRIVER_ESCAPE.CI_DRIVER_ESCAPE_GET_ADMIN_INFO_EXT))
                {
                    //Get master card bdf data
                    BDFDataStruct masterBDF = new BDFDataStruct();
                    retCode = this.GetMasterBDF(demAdapterIndex, masterUDID, out masterBDF);
                    if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                    {
                        //Get base info like how many combinations available and current state.
                        Gdi32APICI.CIMULTIVPUQUADCAPS infoTrinity = new Gdi32APICI.CIMULTIVPUQUADCAPS();
                        infoTrinity.ulSize = (uint)Marshal.SizeOf(infoTrinity);
                        // The caps struct lists combinations, each with its own slave BDFs and
                        // state bits, plus one ulMVPUState shared by all of them.
                        retCode = this.DemCI.CIGetMultiVPUQuadCaps(demAdapterIndex, displayDeviceName, masterBDF, ref infoTrinity);

                        quadVPUInfo.PossibleSlaveCombinations = new List<SlaveComboStruct>();
                        if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                        {
                            int validSlaveCombinationIndex = 0;
                            // Each combination's slave BDFs are mapped back to adapter indexes. If
                            // any slave has no index (a negative result), retCode becomes -13 and
                            // the inner loop stops.
                            for (int i = 0; i < infoTrinity.ulNumofCombo; i++)
                            {
                                SlaveComboStruct slaveCombStruct = new SlaveComboStruct();
                                slaveCombStruct.AdapterIndexList = new List<int>();
                                for (int j = 0; j < infoTrinity.Combination[i].ulNumofSlave; j++)
                                {
                                    //Get the adapter index for the slave BDF info
                                    int slaveIndex = this.GetAdapterIndex(infoTrinity.Combination[i].AdapterSlave[j].ulBus, infoTrinity.Combination[i].AdapterSlave[j].ulDevice, infoTrinity.Combination[i].AdapterSlave[j].ulFunction);
                                    if (slaveIndex >= 0)
                                    {
                                        slaveCombStruct.AdapterIndexList.Add(slaveIndex);
                                    }
                                    else
                                    {
                                        retCode = -13;
                                        break;
                                    }
                                }
                                // Ends the outer loop as soon as a slave lookup has failed, so -13
                                // is what the method returns and only the combinations added so
                                // far are listed.
                                if (retCode != (int)QUADVPUERRORS.QUADVPUOK)
                                {
                                    break;
                                }

                                //Get the information for each slave combination
                                slaveCombStruct.SubErrorCode = (int)(infoTrinity.Combination[i].ulCombState | infoTrinity.ulMVPUState);

                                //Get the state
                                slaveCombStruct.SubState = ((infoTrinity.Combination[i].ulCombState & (uint)QUADVPUSTATUS.QUADVPUSTATUS_ACTIVE) == (uint)QUADVPUSTATUS.QUADVPUSTATUS_ACTIVE);

                                //get the support flag
                                slaveCombStruct.SubSupported = ((slaveCombStruct.SubErrorCode & (int)QUADVPUERRORS.QUADVPUNOSLAVEATTACHED) != (int)QUADVPUERRORS.QUADVPUNOSLAVEATTACHED) &&
                                                            ((slaveCombStruct.SubErrorCode & (int)QUADVPUERRORS.QUADVPUQUADTOPOFAILED) != (int)QUADVPUERRORS.QUADVPUQUADTOPOFAILED) &&
                                                            ((slaveCombStruct.SubErrorCode & (int)QUADVPUERRORS.QUADVPUINCONSISTENTCONFIG) != (int)QUADVPUERRORS.QUADVPUINCONSISTENTCONFIG) &&
                                                            ((slaveCombStruct.SubErrorCode & (int)QUADVPUERRORS.QUADVPUSLAVEFAILURE) != (int)QUADVPUERRORS.QUADVPUSLAVEFAILURE) &&
                                                            ((slaveCombStruct.SubErrorCode & (int)QUADVPUERRORS.QUADVPUOTHERFAILURE) != (int)QUADVPUERRORS.QUADVPUOTHERFAILURE) &&
                                                            ((slaveCombStruct.SubErrorCode & (int)QUADVPUERRORS.QUADVPUMISSINGDONGLE) != (int)QUADVPUERRORS.QUADVPUMISSINGDONGLE);
                                // Before this add, SubErrorCode ORs the combination's state with
                                // the shared ulMVPUState, so a master-wide error bit appears in
                                // every combination. SubSupported is true only when none of the
                                // six listed error bits is set in that merged value.
                                quadVPUInfo.PossibleSlaveCombinations.Add(slaveCombStruct);
                                // A later active combination overwrites an earlier one, so the
                                // last active index wins. If none is active, the index stays 0 and
                                // the first combination is reported as current.
                                if (slaveCombStruct.SubState)
                                {
                                    validSlaveCombinationIndex = i;
                                }
                            }
                            //
                            // Current setting will be encapsulated in this structure, which is associated with
                            // the master Display Adapter UDID
                            //
                            if (infoTrinity.ulNumofCombo > 0)
                            {
                                // Copies the chosen combination's state, error bits, support flag
                                // and a fresh copy of its slave index list into the top-level
                                // fields. If the loop stopped at the very first combination, the
                                // list is empty, this lookup throws ArgumentOutOfRangeException,
                                // and the method returns -100.
                                quadVPUInfo.CurrentState = quadVPUInfo.PossibleSlaveCombinations[validSlaveCombinationIndex].SubState;
                                quadVPUInfo.ErrorCode = quadVPUInfo.PossibleSlaveCombinations[validSlaveCombinationIndex].SubErrorCode;
                                quadVPUInfo.Supported = quadVPUInfo.PossibleSlaveCombinations[validSlaveCombinationIndex].SubSupported;
                                quadVPUInfo.CurrentSlaveIndexList = new List<int>(quadVPUInfo.PossibleSlaveCombinations[validSlaveCombinationIndex].AdapterIndexList);
                            }
                        }
                    }
                    else
                    {
                        retCode = -14;
                    }
                }
                else
                {
                    retCode = (int)DEM_ERRORS.DEM_NOT_SUPPORTED;
                }
            }
            catch (NullReferenceException)
            {
                // Only these two exception types are caught here and in the other public methods;
                // any other exception from the driver calls propagates to the caller.
                retCode = -100;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                retCode = -100;
            }
            return retCode;
        }

        /// <summary>
        /// Method to Get Verbose Quad VPU info.
        /// </summary>
        /// <param name="demAdapterIndex">The adapter index.</param>
        /// <param name="masterUDID">masterUDID.</param>
        /// <param name="slaveIndexList">The desired Quad VPU Slave index list</param>
        ///<param name="oneSlaveCombInfo"></param>
        /// <returns> DEM RetCode. </returns>
        public int GetQuadVPUStateInfo(int demAdapterIndex,
                                             string masterUDID,
                                             List<Int32> slaveIndexList,
                                             ref SlaveComboStruct oneSlaveCombInfo)
        {
            int retCode = (int)QUADVPUERRORS.QUADVPUERROR;

            try
            {
                string displayDeviceName = this.AdapterInformation.GetDeviceName(demAdapterIndex);
                if (this.DemCI.CIGetDriveEscapeCallSupported(demAdapterIndex, displayDeviceName, (uint)CI_DRIVER_ESCAPE.CI_DRIVER_ESCAPE_GET_ADMIN_INFO_EXT))
                {
                    //Get master card bdf data
                    BDFDataStruct masterBDF = new BDFDataStruct();
                    retCode = this.GetMasterBDF(demAdapterIndex, masterUDID, out masterBDF);
                    if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                    {
                        // Stays empty unless a slave list is given, in which case
                        // GetCombinationFromAdapterIndex replaces it.
                        Gdi32APICI.MVPUComb combination = new Gdi32APICI.MVPUComb();
                        
                        Gdi32APICI.CIMULTIVPUSTATUS2 state = new Gdi32APICI.CIMULTIVPUSTATUS2();
                        state.ulSize = (uint)Marshal.SizeOf(state);

                        // Get master state information
                        retCode = this.DemCI.CIGetMultiVPUQuad(demAdapterIndex, displayDeviceName, masterBDF, ref state);
                        // With no slave list, the master-only query result stands. With a slave
                        // list, the master's state bits are saved (only if that query succeeded)
                        // and later ORed into the slave-combination result, so errors from both
                        // end up in SubErrorCode.
                        if (slaveIndexList != null && slaveIndexList.Count > 0)
                        {
                            UInt32 tempError = 0;
                            if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                            {
                                //check for master only error
                                tempError = state.ulMVPUState;
                            }

                            // Convert the slave index list into a valid bdf list
                            retCode = this.GetCombinationFromAdapterIndex(slaveIndexList, masterBDF, out combination);
                            // If the master-only query failed, its code has already been
                            // overwritten by the combination build and tempError stays 0. The
                            // returned code then comes from the build or from the combination
                            // query.
                            if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                            {
                                // Use the above combination to get the MVPUStatus
                                retCode = this.DemCI.CIGetMultiVPUQuadWithSlaveCombination(demAdapterIndex, displayDeviceName, masterBDF, combination, ref state);
                                if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                                {
                                    // master and slave error merge
                                    state.ulMVPUState = state.ulMVPUState | tempError;
                                }
                            }
                        }

                        // oneSlaveCombInfo is written only on success, using the same six-bit
                        // support rule as GetQuadVPUInfo. AdapterIndexList is not set here, so it
                        // keeps the caller's list.
                        if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                        {
                            //Get the information for each slave combination
                            oneSlaveCombInfo.SubErrorCode = (int)(state.ulMVPUState);

                            //Get the state
                            oneSlaveCombInfo.SubState = ((state.ulMVPUState & (uint)QUADVPUSTATUS.QUADVPUSTATUS_ACTIVE) == (uint)QUADVPUSTATUS.QUADVPUSTATUS_ACTIVE);

                            //get the support flag
                            oneSlaveCombInfo.SubSupported = ((state.ulMVPUState & (uint)QUADVPUERRORS.QUADVPUNOSLAVEATTACHED) != (uint)QUADVPUERRORS.QUADVPUNOSLAVEATTACHED) &&
                                ((state.ulMVPUState & (uint)QUADVPUERRORS.QUADVPUQUADTOPOFAILED) != (uint)QUADVPUERRORS.QUADVPUQUADTOPOFAILED) &&
                                ((state.ulMVPUState & (uint)QUADVPUERRORS.QUADVPUINCONSISTENTCONFIG) != (uint)QUADVPUERRORS.QUADVPUINCONSISTENTCONFIG) &&
                                ((state.ulMVPUState & (uint)QUADVPUERRORS.QUADVPUSLAVEFAILURE) != (uint)QUADVPUERRORS.QUADVPUSLAVEFAILURE) &&
                                ((state.ulMVPUState & (uint)QUADVPUERRORS.QUADVPUOTHERFAILURE) != (uint)QUADVPUERRORS.QUADVPUOTHERFAILURE) &&
                                ((state.ulMVPUState & (uint)QUADVPUERRORS.QUADVPUMISSINGDONGLE) != (uint)QUADVPUERRORS.QUADVPUMISSINGDONGLE);
                        }
                    }
                    else
                    {
                        retCode = -14;
                    }
                }
                else
                {
                    retCode = (int)DEM_ERRORS.DEM_NOT_SUPPORTED;
                }
            }
            catch (NullReferenceException)
            {
                retCode = -100;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                retCode = -100;
            }
            return retCode;
        }

        /// <summary>
        /// Unlike the getters, this method does not check escape support first. Enabling with a
        /// null or empty slave list returns -15 without calling the driver. Disabling sends a
        /// combination with zero slaves and no slave array.
        /// </summary>
        public int SetQuadVPU(int demAdapterIndex,string masterUDID, bool enableMVPU, List<int> demSlaveIndexList)
        {
            int retCode = (int)QUADVPUERRORS.QUADVPUERROR;
            try
            {
                if (enableMVPU && (demSlaveIndexList == null || demSlaveIndexList.Count == 0))
                {
                    // MVPU is enabled but slave list is null or empty, error 
                    retCode = -15;
                }
                else
                {
                    string displayDeviceName = this.AdapterInformation.GetDeviceName(demAdapterIndex);
                    //Get master card bdf data
                    BDFDataStruct masterBDF = new BDFDataStruct();
                    retCode = this.GetMasterBDF(demAdapterIndex, masterUDID, out masterBDF);
                    if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                    {
                        Gdi32APICI.MVPUComb combination = new Gdi32APICI.MVPUComb();
                        combination.ulNumofSlave = 0;
                        Gdi32APICI.CIMULTIVPUSTATUS2 state = new Gdi32APICI.CIMULTIVPUSTATUS2();
                        //if trying to enable MVPU then get the right SlaveCombination
                        if (enableMVPU) 
                        {
                            // Only enabling builds the slave BDF list. If that build fails, for
                            // example with more than seven slaves, the driver call is skipped and
                            // the build's code is returned.
                            retCode = this.GetCombinationFromAdapterIndex(demSlaveIndexList, masterBDF, out combination);
                        }
                        if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
                        {
                            retCode = this.DemCI.CISetMultiVPUQuad(demAdapterIndex, displayDeviceName, masterBDF, combination, ref state);
                        }
                    }
                    else
                    {
                        // A failed master BDF lookup (-12 from GetMasterBDF) is reported as -14.
                        retCode = -14;
                    }
                }
            }
            catch (NullReferenceException)
            {
                retCode = -100;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                retCode = -100;
            }
            return retCode;
        }
        /// <summary>
        /// Builds the driver's combination from the master BDF and the slave adapter indexes. The
        /// slave array has seven entries, so a list of 8 or more returns -14 and leaves the
        /// combination with no master BDF and zero slaves. A null list throws
        /// NullReferenceException, which the callers turn into -100.
        /// </summary>
        private int GetCombinationFromAdapterIndex(List<int> slaveAdapterIndexList, BDFDataStruct masterBDF,
            out Gdi32APICI.MVPUComb combination)
        {
            int retCode = (int)QUADVPUERRORS.QUADVPUOK;
            combination = new Gdi32APICI.MVPUComb();
            //one of the function parameters sign whether MVPU is enabled or disabled, in case enabled
            //then this check will eliminate ArrayOutOfBoundException and garbage.
            if (slaveAdapterIndexList.Count > 7)
            {
                retCode = -14;
            }
            if (retCode == (int)QUADVPUERRORS.QUADVPUOK)
            {
                // The master's DriverNo goes into ulDevice. Its FunctionNo is always 0 here
                // because GetMasterBDF clears it.
                combination.AdapterMaster.ulBus = (uint)masterBDF.BusNo;
                combination.AdapterMaster.ulDevice = (uint)masterBDF.DriverNo;
                combination.AdapterMaster.ulFunction = (uint)masterBDF.FunctionNo;

                combination.AdapterSlave = new Gdi32APICI.ACTIVE_VPU2[7];
                // ulNumofSlave is set from the list count before any conversion, so after a
                // mid-loop -14 it still counts entries that were never filled.
                combination.ulNumofSlave = (uint)slaveAdapterIndexList.Count;

                //Convert from adapter Indexes to BDF
                for (int i = 0; i < slaveAdapterIndexList.Count; i++)
                {
                    // A slave whose bus, device and function are all 0 is rejected with -14, as is
                    // any slave with a negative value. The loop stops at the first bad slave.
                    BDFDataStruct slaveBDF = this.AdapterInformation.GetBDF(slaveAdapterIndexList[i]);
                    //check for null return
                    if (slaveBDF.BusNo == 0 && slaveBDF.DriverNo == 0 && slaveBDF.FunctionNo == 0)
                    {
                        //should not happen
                        retCode = -14;
                        break;
                    }
                    //check that the BDF values are valid before copying them
                    if (slaveBDF.BusNo >= 0 && slaveBDF.DriverNo >= 0 && slaveBDF.FunctionNo >= 0 && combination.AdapterSlave != null)
                    {
                        combination.AdapterSlave[i].ulBus = (uint)slaveBDF.BusNo;
                        combination.AdapterSlave[i].ulDevice = (uint)slaveBDF.DriverNo;
                        combination.AdapterSlave[i].ulFunction = (uint)slaveBDF.FunctionNo;
                    }
                    else
                    {
                        retCode = -14;
                        break;
                    }
                }
            }
            return retCode;
        }
        // return index from BDF by calling interface AdapterInformation
        private int GetAdapterIndex(uint busNo, uint deviceID, uint functionNo)
        {
            // Casts the driver's uint BDF to int for the lookup. GetQuadVPUInfo treats a negative
            // result as no adapter for that BDF.
            return this.AdapterInformation.GetAdapterIndexFromBDF((int)busNo, (int)deviceID, (int)functionNo);
        }
        /// <summary>
        /// Looks the master up by adapter index when masterUDID is empty, otherwise by UDID.
        /// FunctionNo is then forced to 0, and a negative bus number returns -12; otherwise the
        /// method returns 0.
        /// </summary>
        private int GetMasterBDF(int demAdapterIndex, string masterUDID, out BDFDataStruct BDF)
        {
            int retCode = 0;

            if (masterUDID == string.Empty)
            {
                BDF = this.AdapterInformation.GetBDF(demAdapterIndex);
            }
            else
            {
                BDF = this.AdapterInformation.GetBDF(masterUDID);
            }
            BDF.FunctionNo = 0; // function number is not known

            if (BDF.BusNo < 0)
            {
                retCode = -12;
            }
            return retCode;
        }       
    }
}
