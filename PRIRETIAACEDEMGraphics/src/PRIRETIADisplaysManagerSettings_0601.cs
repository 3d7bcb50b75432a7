/*
 * Reads and writes the display setup of one graphics adapter by combining driver-interface calls
 * (DemDI), control-interface calls (DemCI) and Win32 display enumeration (User32API).
 * GetPRIRETIADisplaysManagerInfo builds a snapshot of controller configs, supported, unconnected
 * and off displays, and one link manner. SetPRIRETIAControllerToDisplayMapping turns such a
 * snapshot back into a driver adapter config and then issues OS mode changes. Mode lists come from
 * OS enumeration when DemShare.IsLHOS is true, otherwise from a driver possible-mode query in one
 * of two request layouts. Rotation passes through paired angle converters that swap 90 and 270
 * when IsLHOS is true, and most methods rethrow failures as a plain System.Exception that keeps
 * only the message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PRIRETIA.ACE.ACE.Graphics.DisplaysManager.Shared;
using PRIRETIA.ACE.DEM.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    //
    // Manages display settings of an adapter through the driver and control interfaces.
    //
    public class PRIRETIADisplaysManagerSettings_0601 : DemDeviceBase, IDEMPRIRETIADisplaysManagerSettings_0601, IDEMI
    {
        /// <summary>
        /// Each mode in the flat sModes ushort array returned by the driver takes this many
        /// consecutive slots. The XP mode readers compare slot 0 with 1 when the large desktop type
        /// is 1, and copy slots 1 to 5 into XRes, YRes, ColourDepth, RefreshRate and
        /// SupportOrientationBit. For example, mode i = 3 starts at index 24, so its width is read
        /// from index 25 and its frequency from index 28.
        /// </summary>
        private const int NUM_ELEMENT_IN_SMODES = 8;

        //
        // <summary>
        //      Constructor of the class
        // </summary>
        // 
        // <param name="demDITemp_"> Driver interface </param>
        // <param name="demCITemp_"> Control interface </param>
        // <param name="adapterInformation_">Object Of Adapter Information</param>
        public PRIRETIADisplaysManagerSettings_0601(DemDriverDI demDITemp_, DemDriverCI demCITemp_, OSAdapterInfo adapterInformation_)
            : base(demDITemp_, demCITemp_, adapterInformation_)
        {
        }

        /// <summary>
        ///   Method to get all settings information of the adapter.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <param name="forceDetection_">true to force all displays to do detection.</param>
        /// <param name="priretiaDMInfo_">PRIRETIADisplaysManagerInfoDataStruct to be filled</param> 
        /// <returns> DemStatusdata_ Status, 0 if otherwise </returns> 
        public int GetPRIRETIADisplaysManagerInfo(int demAdapterIndex_, bool forceDetection_, ref PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_)
        {
            // Nothing in the body assigns this again, so the method returns 0 on success and
            // reports every failure by throwing from the catch block below.
            int dataStatus = 0;

            // Every driver call below runs inside this block, so any exception from the helpers is
            // caught once more here and rethrown with only its message.
            try
            {
                // get adapter caps
                int numberOfControllersInTheAdapter = GetNumOfControllersInTheAdapter(demAdapterIndex_);
                // Must start at -1. GetNumOfDriversInTheAdapter only overwrites it when another
                // present adapter reports the same adapter ID, and it decides between 1 and 2
                // drivers by comparing against -1.
                int demAdapterIndexAssociated = -1;
                // Besides returning 1 or 2, this call leaves the index of the partner adapter in
                // demAdapterIndexAssociated, and the two-driver branch below queries that index
                // for the second Cd entry.
                int numberOfDriversInTheAdapter = GetNumOfDriversInTheAdapter(demAdapterIndex_, ref demAdapterIndexAssociated);

                // The array length equals the controller count from the adapter caps. Only the
                // three combinations handled below fill it; any other controller count, such as 0
                // or 3, leaves the entries at their default values before the display and link
                // steps run.
                priretiaDMInfo_.Cd = new ControllerDataStruct[numberOfControllersInTheAdapter];
                priretiaDMInfo_.NumControllersInTheAdater = numberOfControllersInTheAdapter;

                //where there are two drivers and two controllers.
                ControllerDataStruct demAdapterIndexAssociatedControllerData0 = new ControllerDataStruct();
                // Two controllers on two drivers: each driver is asked for its own owned
                // controller. Its first result lands in its own Cd slot and its second result goes
                // into the scratch struct, which is overwritten by the second call and then
                // dropped.
                if ((2 == numberOfControllersInTheAdapter) && (2 == numberOfDriversInTheAdapter))
                {
                    // Called with flag 1, GetControllerConfigFromDAL records only controllers this
                    // adapter owns, so Cd[0] describes the controller held by the driver at
                    // demAdapterIndex_.
                    GetControllerConfigFromDAL(demAdapterIndex_, numberOfControllersInTheAdapter, ref priretiaDMInfo_.Cd[0], ref demAdapterIndexAssociatedControllerData0, 1);
                    // Queries the partner adapter found above, so Cd[1] carries the partner's
                    // DEMAdapterIndex and the controller that driver owns, not a second controller
                    // of this adapter.
                    GetControllerConfigFromDAL(demAdapterIndexAssociated, numberOfControllersInTheAdapter, ref priretiaDMInfo_.Cd[1], ref demAdapterIndexAssociatedControllerData0, 2);
                }
                else if (1 == numberOfControllersInTheAdapter)
                {
                    //only one controller single driver
                    GetControllerConfigFromDAL(demAdapterIndex_, numberOfControllersInTheAdapter, ref priretiaDMInfo_.Cd[0], ref demAdapterIndexAssociatedControllerData0, 1);
                }
                else if ((2 == numberOfControllersInTheAdapter) && (1 == numberOfDriversInTheAdapter))
                {
                    //two controllers one driver
                    GetControllerConfigFromDAL(demAdapterIndex_, numberOfControllersInTheAdapter, ref priretiaDMInfo_.Cd[0], ref priretiaDMInfo_.Cd[1], 3);
                }

                // Sets NumSupportedDisplays from the adapter caps and allocates DisplayList and
                // UnConnectedDisplays to that length, then fills the connection state of each
                // display. It must run before the off-display step, which reads both lists.
                GetPRIRETIAAvailableDisplays(demAdapterIndex_, forceDetection_, out priretiaDMInfo_.DisplayList, ref priretiaDMInfo_.NumSupportedDisplays, out priretiaDMInfo_.UnConnectedDisplays,
                                        ref priretiaDMInfo_.NumUnConnectedDisplays);

                // Preset to -1 so that slots past NumOffConnectedDisplays read -1 after
                // GetOffConnectedDisplays fills the array from the front.
                priretiaDMInfo_.OffConnectedDisplays = new int[priretiaDMInfo_.NumSupportedDisplays];
                for (int i = 0; i < priretiaDMInfo_.NumSupportedDisplays; i++)
                {
                    priretiaDMInfo_.OffConnectedDisplays[i] = -1;
                }
                // Needs both the controller mappings and the unconnected list filled above,
                // because a display counts as off only when it is connected but mapped to no
                // controller.
                GetOffConnectedDisplays(ref priretiaDMInfo_);

                // One Links entry is allocated, and GetLinks writes the link manner into Link[0];
                // SetPRIRETIAControllerToDisplayMapping later reads only Link[0].
                priretiaDMInfo_.Link = new PRIRETIA.ACE.ACE.Graphics.DisplaysManager.Shared.Links[1];
                int singelLinkOrNot = 0;
                // Holds a count, not a flag: the number of nonnegative display indexes across all
                // Cd mappings. For example, Cd[0] mapping {0, 2} and Cd[1] mapping {-1} give 2,
                // which GetLinks then checks against 1.
                singelLinkOrNot = GetNoOfMappedDisplays(priretiaDMInfo_);

                int enabledControllers = 0;
                // Counts entries whose ControllerEnabled is true, as set by
                // GetControllerConfigFromDAL from the enabled-displays bitmask of each owned
                // controller.
                foreach (ControllerDataStruct cds in priretiaDMInfo_.Cd)
                {
                    if (cds.ControllerEnabled)
                    {
                        enabledControllers++;
                    }
                }
                GetLinks(demAdapterIndex_, ref priretiaDMInfo_.Link[0], numberOfControllersInTheAdapter, singelLinkOrNot, enabledControllers);
            }
            catch (System.Exception e)
            {
                // Rethrows as a plain System.Exception that carries only the message, so callers
                // cannot catch a more specific exception type and the original stack trace is not
                // attached.
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        /// <summary>
        /// Method to get the list of All Possible Display Mapping by the DAL. 
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <param name="controllerIndex_"> controller Index </param>
        /// <param name="otherControllerDisplaysMapping_"> mapping on other controllers. </param>
        /// <param name="controllerDisplaysMappingList_">All possible controller displays mapping combination list. </param> 
        /// <param name="numberOfPossibleDisplayMappingCombination_">Number of possible display mapping combination. </param> 
        /// <returns> DemStatusdata_ Status, 0 if otherwise </returns> 
        public int GetPRIRETIAAllPossibleControllerToDisplaysMappingListInfo(int demAdapterIndex_, int controllerIndex_,
                                                                            ControllerDisplaysMapping[] otherControllerDisplaysMapping_,
                                                                            out ControllerDisplaysMapping[] controllerDisplaysMappingList_,
                                                                            ref int numberOfPossibleDisplayMappingCombination_)
        {
            // Bitmask of displays already used by the other controller; the driver is asked which
            // display sets remain possible for controllerIndex_ given this mask.
            uint mappedDisplays = 0;

            // Allocates 22 entries, each with a two-slot DisplayIndexList. The loop below indexes
            // this array by position in the driver's aulDispVectors, so that array must not hold
            // more than 22 vectors.
            controllerDisplaysMappingList_ = new ControllerDisplaysMapping[11 * 2];
            for (int i = 0; i < (11 * 2); i++)
            {
                controllerDisplaysMappingList_[i].DisplayIndexList = new int[2];
            }

            // Only element 0 of otherControllerDisplaysMapping_ is turned into a bitmask. For
            // example, DisplayIndexList {0, 2} gives 1 + 4 = 5. This runs before the try block, so
            // an empty array throws its own exception type rather than the rewrapped one.
            mappedDisplays = (uint)(GenerateDALDisplaysVectorFromACEDisplayMapping(otherControllerDisplaysMapping_[0]));

            int dataStatus = 0;
            try
            {
                Gdi32APIDI.DI_POSSIBLEDISPLAYMAPPINGS diPossibleDisplayMappingsValueObject = new Gdi32APIDI.DI_POSSIBLEDISPLAYMAPPINGS();
                diPossibleDisplayMappingsValueObject.ulSize = (uint)Marshal.SizeOf(diPossibleDisplayMappingsValueObject);
                // The ulSize field must be set before the call so the driver receives the struct
                // size; a nonzero status skips the whole fill and the list keeps its preallocated
                // defaults.
                dataStatus = DemDI.DIGetAdapterDisplayMapping(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), controllerIndex_, mappedDisplays, ref diPossibleDisplayMappingsValueObject);

                if (0 == dataStatus)
                {
                    // Only entry 0 is given a controller index here; the other entries keep the
                    // default value from allocation.
                    controllerDisplaysMappingList_[0].ControllerIndex = 0;
                    int controllerVectorLen = diPossibleDisplayMappingsValueObject.aulDispVectors.GetLength(0);
                    // Walks every vector the driver returned, not just the nonzero ones, so each
                    // slot of the output list gets a defined state.
                    for (int i = 0; i < controllerVectorLen; i++)
                    {
                        // Each nonzero vector is a display bitmask, and its first two set bits
                        // become the two display indexes. For example, 0b0101 gives displays 0 and
                        // 2 with NumOfDisplays 2. When the second position comes back negative,
                        // the entry counts one display.
                        if (0 != diPossibleDisplayMappingsValueObject.aulDispVectors[i])
                        {
                            controllerDisplaysMappingList_[i].DisplayIndexList[0] = GetTheFirstTrueBitPositionFromInt((int)diPossibleDisplayMappingsValueObject.aulDispVectors[i]);
                            controllerDisplaysMappingList_[i].DisplayIndexList[1] = GetTheSecondTrueBitPositionFromInt((int)diPossibleDisplayMappingsValueObject.aulDispVectors[i]);
                            if ((controllerDisplaysMappingList_[i].DisplayIndexList[0] >= 0) && (controllerDisplaysMappingList_[i].DisplayIndexList[1] >= 0))
                            {
                                controllerDisplaysMappingList_[i].NumOfDisplays = 2;
                            }
                            else
                            {
                                controllerDisplaysMappingList_[i].NumOfDisplays = 1;
                            }
                            // Becomes the index of the last nonzero vector plus one, so zero
                            // vectors that sit between nonzero ones still fall inside the reported
                            // count. If every vector is zero, the ref parameter keeps whatever
                            // value the caller passed in.
                            numberOfPossibleDisplayMappingCombination_ = i + 1; // array counts from 0, numbers count from 1
                        }
                        else
                        {
                            // Empty vectors are stored as -1, -1 with zero displays, so callers
                            // can tell unused slots from real mappings.
                            controllerDisplaysMappingList_[i].DisplayIndexList[0] = -1;
                            controllerDisplaysMappingList_[i].DisplayIndexList[1] = -1;
                            controllerDisplaysMappingList_[i].NumOfDisplays = 0;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to get the list of All Possible Modes by the DAL under the specified current controller to displays mapping and
        // other controllers to displays mapping.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        public int GetPRIRETIAAllPossibleModeListInfo(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_,
                                                 DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupportedType_, int devicePanningControl_,
                                                 out DisplayModeInfoDataStruct[] modeList_)
        {
            int dataStatus = 0;  // 0 means successful.
            // The LH path enumerates modes through the OS; the other path asks the driver for
            // possible modes under the given controller mappings and the other driver's mode.
            if (DemShare.IsLHOS)
            {
                dataStatus = GetPRIRETIAAllPossibleModeListInfoLH(demAdapterIndex_, currentDriverMapping_, otherDriverMapping_, otherDriverMode_, largeDesktopSupportedType_, devicePanningControl_,
                                                             out modeList_);
                // The LH method returns a mode count, or -1 for a bad adapter index. Any count,
                // including 0, becomes status 0 here, and -1 passes through, so both paths report
                // 0 for success.
                if (dataStatus >= 0)
                {
                    dataStatus = 0;
                }
            }
            else
            {
                // The XP method already returns a driver status, so its result is passed on
                // unchanged.
                dataStatus = GetPRIRETIAAllPossibleModeListInfoXP(demAdapterIndex_, currentDriverMapping_, otherDriverMapping_, otherDriverMode_, largeDesktopSupportedType_, devicePanningControl_,
                                                             out modeList_);
            }
            return dataStatus;
        }

        //
        // Method to get the list of All Possible Modes under the specified current controller to displays mapping and
        // other controllers to displays mapping. This method is for LH.
        // <returns> Number of modes, -1 for an invalid adapter index </returns>
        //
        public int GetPRIRETIAAllPossibleModeListInfoLH(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_,
                                                   DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupported_, int devicePanningControl_,
                                                   out DisplayModeInfoDataStruct[] modeList_)
        {
            modeList_ = null;
            int osModeCount = 0;
            // Returned as-is when the adapter index is out of range, with modeList_ left null; the
            // caller turns it into a failure status.
            int dataStatus = -1;
            modeList_ = null;

            // Collects the distinct OS modes of every orientation before they are sorted and
            // folded into one entry per resolution, depth, flag and refresh rate.
            List<DisplayModeInfoDataStruct> allOrientationsModesResult = new List<DisplayModeInfoDataStruct>();

            DisplayModeInfoDataStruct aOneOSModeInfo = new DisplayModeInfoDataStruct();

            // Valid indexes run from 0 to GetPresentAdapterCount() - 1; anything else returns -1
            // before any OS call.
            if ((demAdapterIndex_ < 0) || (demAdapterIndex_ >= AdapterInformation.GetPresentAdapterCount()))
            {
                return dataStatus;
            }

            try
            {
                // The OS device name of the adapter; it selects the matching entry from
                // EnumDisplayDevices and is then passed to EnumDisplaySettingsEx.
                String displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);

                User32API.DEVMODE adapterDevmode = new User32API.DEVMODE();
                // Win32 requires dmSize to be set before EnumDisplaySettingsEx fills a DEVMODE.
                adapterDevmode.dmSize = (short)Marshal.SizeOf(adapterDevmode);
                User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
                // Win32 requires cb to be set before EnumDisplayDevices fills a DISPLAY_DEVICE.
                displayDevice.cb = Marshal.SizeOf(displayDevice);

                int displayDeviceState;

                //Get pruning key value from registry
                int keyValue = 0;
                // GetPruningModeKey forces keyValue to 1 when the registry read fails, so the
                // rotated-only flag set below is the default.
                GetPruningModeKey(demAdapterIndex_, ref keyValue);
                // With key value 1 only EDS_ROTATEDMODE is passed. Any other value adds
                // EDS_RAWMODE, which makes Win32 also list modes that the OS would otherwise
                // filter out for the monitor, so the list can grow considerably.
                if (1 == keyValue)
                {
                    // EDS_ROTATEDMODE makes Win32 report modes in all orientations, which
                    // GetRotationSupportedBit needs in order to build its orientation masks.
                    displayDeviceState = User32API.EDS_ROTATEDMODE;
                }
                else
                {
                    displayDeviceState = User32API.EDS_ROTATEDMODE | User32API.EDS_RAWMODE;
                }

                // Here osModeCount counts display devices, not modes. The loop stops at the first
                // device whose name matches, or when enumeration runs out; in that case the list
                // stays empty and the method returns 0.
                for (; User32API.EnumDisplayDevices(null, osModeCount, ref displayDevice, 0); osModeCount++)
                {
                    if (displayDevice.DeviceName.Equals(displayName))
                    {
                        int count = 0;
                        // The enumeration index rises until the OS reports no further mode. Each
                        // candidate is kept only if its width, height and frequency reach the
                        // DemBase minimums.
                        while (User32API.EnumDisplaySettingsEx(displayName, count, ref adapterDevmode, displayDeviceState) > 0)
                        {
                            // Modes below DemBase.MinResX, MinResY or MinRefreshrate are skipped
                            // but still advance the index, so the next mode is still reached.
                            if ((adapterDevmode.dmPelsWidth >= DemBase.MinResX) && (adapterDevmode.dmPelsHeight >= DemBase.MinResY) && (adapterDevmode.dmDisplayFrequency >= DemBase.MinRefreshrate))
                            {
                                // output the retrieved mode
                                FetchOneOsMode(adapterDevmode, ref aOneOSModeInfo);

                                // Contains drops exact repeats, for example the same mode listed
                                // once without and once with EDS_RAWMODE, so each mode appears
                                // only once before folding.
                                if (!allOrientationsModesResult.Contains(aOneOSModeInfo))
                                {
                                    allOrientationsModesResult.Add(aOneOSModeInfo);
                                }
                            }

                            count++;

                            // A fresh DEVMODE for every index, so fields the OS does not write for
                            // the next mode cannot carry over from the previous one.
                            adapterDevmode = new User32API.DEVMODE();
                            adapterDevmode.dmSize = (short)Marshal.SizeOf(adapterDevmode);
                        }
                        // Stops after the first matching device; enumeration of other devices is
                        // not needed once its modes are read.
                        break;
                    }
                }

                // Sorting puts modes with the same resolution, depth and refresh rate side by
                // side, ordered by orientation, which the folding step depends on.
                allOrientationsModesResult.Sort(CompareMode);

                List<DisplayModeInfoDataStruct> modeListTmp;
                // Folds each group of up to four orientation variants into one entry whose
                // orientation fields hold a bitmask.
                GetRotationSupportedBit(allOrientationsModesResult, out modeListTmp);
                // Copied into an array sized to the folded count, so modeList_.Length equals the
                // number of folded entries.
                modeList_ = new DisplayModeInfoDataStruct[modeListTmp.Count];
                modeListTmp.CopyTo(modeList_);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            // Returns the folded mode count, which the dispatcher maps to status 0.
            return modeList_.Length;
        }

        /// <summary>
        /// Copies one OS DEVMODE into the mode struct. For 90 and 270 orientations, width and
        /// height are swapped, so a portrait 768x1024 DEVMODE is stored as XRes 1024, YRes 768. On
        /// LH the 90 and 270 labels are exchanged, matching ConvertDriverAngleToACEAngle.
        /// </summary>
        private void FetchOneOsMode(User32API.DEVMODE DevMode, ref DisplayModeInfoDataStruct OneOSModeInfo)
        {
            OneOSModeInfo.XPos = DevMode.dmPositionX;
            OneOSModeInfo.YPos = DevMode.dmPositionY;
            // Unknown orientation values take the default branch and are treated as unrotated.
            switch (DevMode.dmDisplayOrientation)
            {
                case ConstantsDI.DMDO_90:
                    // DMDO_90 becomes 270 degrees on LH and 90 elsewhere, the same exchange the
                    // driver angle converters make.
                    if (DemShare.IsLHOS)
                    {
                        OneOSModeInfo.Orientation = 270;
                    }
                    else
                    {
                        OneOSModeInfo.Orientation = 90;
                    }
                    // Swapped so that both orientations of one panel size share XRes and YRes and
                    // sort into the same group.
                    OneOSModeInfo.XRes = DevMode.dmPelsHeight;
                    OneOSModeInfo.YRes = DevMode.dmPelsWidth;
                    break;
                case ConstantsDI.DMDO_180:
                    OneOSModeInfo.Orientation = 180;
                    OneOSModeInfo.XRes = DevMode.dmPelsWidth;
                    OneOSModeInfo.YRes = DevMode.dmPelsHeight;
                    break;
                case ConstantsDI.DMDO_270:
                    // DMDO_270 becomes 90 degrees on LH and 270 elsewhere.
                    if (DemShare.IsLHOS)
                    {
                        OneOSModeInfo.Orientation = 90;
                    }
                    else
                    {
                        OneOSModeInfo.Orientation = 270;
                    }
                    OneOSModeInfo.XRes = DevMode.dmPelsHeight;
                    OneOSModeInfo.YRes = DevMode.dmPelsWidth;
                    break;
                case ConstantsDI.DMDO_DEFAULT:
                default:
                    OneOSModeInfo.Orientation = 0;
                    OneOSModeInfo.XRes = DevMode.dmPelsWidth;
                    OneOSModeInfo.YRes = DevMode.dmPelsHeight;
                    break;
            }

            // Refresh rate, depth and display flags are copied unchanged; ModeFlag takes part in
            // both grouping and comparing modes.
            OneOSModeInfo.RefreshRate = DevMode.dmDisplayFrequency;
            OneOSModeInfo.ColourDepth = DevMode.dmBitsPerPel;
            OneOSModeInfo.ModeFlag = DevMode.dmDisplayFlags;
        }

        /// <summary>
        /// Requires input sorted by CompareMode. Each run of up to four neighbours with equal XRes,
        /// YRes, ColourDepth, ModeFlag and RefreshRate becomes one output entry. The first entry
        /// always adds 1, and followers add 2 for 90, 4 for 180 and 8 for 270. Example: 1024x768 at
        /// 0, 90, 180 and 270 gives 1 + 2 + 4 + 8 = 15.
        /// </summary>
        private void GetRotationSupportedBit(List<DisplayModeInfoDataStruct> OSModeInfoArrayList, out List<DisplayModeInfoDataStruct> OSModeInfoArrayListNew)
        {
            OSModeInfoArrayListNew = new List<DisplayModeInfoDataStruct>();
            int count;
            int rowHasRotatedModesCount;
            for (int i = 0; i < OSModeInfoArrayList.Count; i++)
            {
                int supportOrientationBit = 1;
                // Window size: the entry itself plus at most three followers, one per other
                // orientation.
                rowHasRotatedModesCount = 4;
                // Near the end the window shrinks so i + count stays in range. With 10 entries, i
                // = 8 gives a window of 2 and i = 7 gives 3; i = 6 keeps 4 because indexes 7 to 9
                // exist.
                if (i > (OSModeInfoArrayList.Count - rowHasRotatedModesCount))
                {
                    rowHasRotatedModesCount = OSModeInfoArrayList.Count - i;
                }

                // Stops at the first follower that differs in any grouping field, so count ends as
                // the number of entries folded into this one.
                for (count = 1; count < rowHasRotatedModesCount; count++)
                {
                    // Orientation is not among the compared fields; that is the field being
                    // folded.
                    if ((OSModeInfoArrayList[i].XRes != OSModeInfoArrayList[i + count].XRes) || (OSModeInfoArrayList[i].YRes != OSModeInfoArrayList[i + count].YRes)
                        || (OSModeInfoArrayList[i].ColourDepth != OSModeInfoArrayList[i + count].ColourDepth) || (OSModeInfoArrayList[i].ModeFlag != OSModeInfoArrayList[i + count].ModeFlag)
                        || (OSModeInfoArrayList[i].RefreshRate != OSModeInfoArrayList[i + count].RefreshRate))
                    {
                        break;
                    }
                    if (90 == OSModeInfoArrayList[i + count].Orientation)
                    {
                        supportOrientationBit = supportOrientationBit + 2;
                    }
                    else if (180 == OSModeInfoArrayList[i + count].Orientation)
                    {
                        supportOrientationBit = supportOrientationBit + 4;
                    }
                    else if (270 == OSModeInfoArrayList[i + count].Orientation)
                    {
                        supportOrientationBit = supportOrientationBit + 8;
                    }
                }

                DisplayModeInfoDataStruct oneOsMode = new DisplayModeInfoDataStruct(); ;
                // Starts from the first entry of the group, so its position and other fields are
                // kept in the output.
                oneOsMode = OSModeInfoArrayList[i];
                oneOsMode.SupportOrientationBit = supportOrientationBit;
                // Orientation receives the same bitmask as SupportOrientationBit, so callers of
                // the LH mode list see a mask such as 15 in Orientation rather than degrees.
                oneOsMode.Orientation = supportOrientationBit;
                // Skips the followers just folded. With count 4 and i = 0, i becomes 3, and the
                // loop increment moves to 4. A single-entry window leaves count at 1, so i
                // advances by one.
                i = i + count - 1;
                OSModeInfoArrayListNew.Add(oneOsMode);
            }
        }

        /// <summary>
        /// Orders modes by the first field that differs, in the order XRes, YRes, ColourDepth,
        /// RefreshRate, then Orientation. For example, 1024x768x32 at 60 against 1024x768x32 at 75
        /// compares refresh rates and returns -1.
        /// </summary>
        private int CompareMode(DisplayModeInfoDataStruct modeA, DisplayModeInfoDataStruct modeB)
        {
            int res = 0;

            if ((modeA.ColourDepth == modeB.ColourDepth) && (modeA.XRes == modeB.XRes) && (modeA.YRes == modeB.YRes)
                && (modeA.RefreshRate == modeB.RefreshRate) && (modeA.Orientation == modeB.Orientation))
            {
                res = CompareInt(modeA.ModeFlag, modeB.ModeFlag);
            }

            // When resolution, depth and refresh rate all match, the orientation decides the
            // order, so 0 sorts before 90, 180 and 270 within a group.
            if ((modeA.ColourDepth == modeB.ColourDepth) && (modeA.XRes == modeB.XRes) && (modeA.YRes == modeB.YRes)
                && (modeA.RefreshRate == modeB.RefreshRate))
            {
                res = CompareInt(modeA.Orientation, modeB.Orientation);
            }
            else if ((modeA.ColourDepth == modeB.ColourDepth) && (modeA.XRes == modeB.XRes) && (modeA.YRes == modeB.YRes))
            {
                res = CompareInt(modeA.RefreshRate, modeB.RefreshRate);
            }
            else if ((modeA.XRes == modeB.XRes) && (modeA.YRes == modeB.YRes))
            {
                res = CompareInt(modeA.ColourDepth, modeB.ColourDepth);
            }
            else if (modeA.XRes == modeB.XRes)
            {
                res = CompareInt(modeA.YRes, modeB.YRes);
            }
            else
            {
                // Different widths decide the order before anything else, so all modes of one
                // width end up together.
                res = CompareInt(modeA.XRes, modeB.XRes);
            }

            return res;
        }

        /// <summary>
        /// Returns 1, -1 or 0 without subtracting, so large values cannot overflow the result.
        /// </summary>
        private int CompareInt(int x, int y)
        {
            int res = x > y ? 1 : -1;
            res = (x == y ? 0 : res);
            return res;
        }


        //
        // Method to get the list of All Possible Modes by the DAL under the specified current controller to displays mapping and
        // other controllers to displays mapping. This method is for XP.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        public int GetPRIRETIAAllPossibleModeListInfoXP(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_,
                                                   DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupportedType_, int devicePanningControl_,
                                                   out DisplayModeInfoDataStruct[] modeList_)
        {
            // Asks the driver whether it supports the given escape code; the answer selects the
            // request layout with uint display maps (XP2) or byte display maps (XP1).
            bool isNewVersion = DemDI.DIGetEscapeSupport(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), 1114186u);
            if (!isNewVersion)
            {
                return GetPRIRETIAAllPossibleModeListInfoXP1(demAdapterIndex_, currentDriverMapping_, otherDriverMapping_, otherDriverMode_, largeDesktopSupportedType_, devicePanningControl_,
                                                        out modeList_);
            }
            else
            {
                return GetPRIRETIAAllPossibleModeListInfoXP2(demAdapterIndex_, currentDriverMapping_, otherDriverMapping_, otherDriverMode_, largeDesktopSupportedType_, devicePanningControl_,
                                                        out modeList_);
            }
        }

        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        private int GetPRIRETIAAllPossibleModeListInfoXP1(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_,
                                                   DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupportedType_, int devicePanningControl_,
                                                   out DisplayModeInfoDataStruct[] modeList_)
        {
            // Stays null when the driver query fails; callers must check the returned status
            // before using the list.
            modeList_ = null;
            int dataStatus = 0;

            try
            {
                // Request carrying the mappings for both drivers, the other driver's mode and
                // flags; ulSize is set right after so the driver receives the struct size.
                Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO diPossibleModeInfoValueObject = new Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO();
                diPossibleModeInfoValueObject.ulSize = (uint)Marshal.SizeOf(diPossibleModeInfoValueObject);
                diPossibleModeInfoValueObject.aDriverMap0 = new Gdi32APIDI.DI_DRIVER_MAP();
                // Each driver map gets a two-slot byte array indexed by controller index;
                // ValidACEMappingInput rejects controller indexes of 2 and above, so writes stay
                // within it.
                diPossibleModeInfoValueObject.aDriverMap0.aucDisplayMap = new byte[2];
                diPossibleModeInfoValueObject.aDriverMap1.aucDisplayMap = new byte[2];

                Gdi32APIDI.DI_POSSIBLEMODES_TMP diPossibleModeValueObject = new Gdi32APIDI.DI_POSSIBLEMODES_TMP();
                diPossibleModeValueObject.ulSize = (uint)Marshal.SizeOf(diPossibleModeValueObject);
                diPossibleModeValueObject.sPreferredMode = new Gdi32APIDI.DI_DRIVERMODE();
                // Output buffer with room for 640 modes of eight slots each, 5120 ushorts in
                // total; the mode count from the driver is read against this layout.
                diPossibleModeValueObject.sModes = new ushort[640 * NUM_ELEMENT_IN_SMODES];

                // Driver 0 configuration
                GenerateDALMappingFromACE(currentDriverMapping_, ref diPossibleModeInfoValueObject.aDriverMap0);
                // When GenerateDALMappingFromACE finds invalid input it leaves the map empty, and
                // the request is still sent with no controllers set in it.
                diPossibleModeInfoValueObject.aDriverMap0.ulSize = (uint)Marshal.SizeOf(diPossibleModeInfoValueObject.aDriverMap0);

                // Driver 1 configuration
                GenerateDALMappingFromACE(otherDriverMapping_, ref diPossibleModeInfoValueObject.aDriverMap1);
                // The second map describes the other driver; a null otherDriverMapping_ passes
                // validation and also leaves the map empty.
                diPossibleModeInfoValueObject.aDriverMap1.ulSize = (uint)Marshal.SizeOf(diPossibleModeInfoValueObject.aDriverMap1);

                // Mode of the other driver
                diPossibleModeInfoValueObject.sOtherDriverMode = new Gdi32APIDI.DI_DRIVERMODE();
                // The other driver's mode is copied field by field; the ushort casts keep only the
                // low 16 bits of each value.
                if (!otherDriverMode_.Equals(null))
                {
                    diPossibleModeInfoValueObject.sOtherDriverMode.usPelsWidth = (ushort)otherDriverMode_.XRes;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usPelsHeight = (ushort)otherDriverMode_.YRes;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usBitsPerPixel = (ushort)otherDriverMode_.ColourDepth;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usDisplayFrequency = (ushort)otherDriverMode_.RefreshRate;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usRotations = (ushort)otherDriverMode_.Orientation;
                }

                // Flags start at zero. Large desktop type 1 adds 3, panning control 1 adds 8, and
                // panning control 2 adds 4; other values add nothing. For example, type 1 with
                // panning 2 gives 3 | 4 = 7.
                diPossibleModeInfoValueObject.ulFlags = 0;
                if (1 == largeDesktopSupportedType_)
                {
                    diPossibleModeInfoValueObject.ulFlags = diPossibleModeInfoValueObject.ulFlags | 3u;
                }
                //enabled set or disabled based on configuration.
                if (1 == devicePanningControl_)
                {
                    diPossibleModeInfoValueObject.ulFlags = diPossibleModeInfoValueObject.ulFlags | 8u;
                }
                else if (2 == devicePanningControl_)
                {
                    diPossibleModeInfoValueObject.ulFlags = diPossibleModeInfoValueObject.ulFlags | 4u;
                }

                //disable or restore the dynamic prun ability on the current adapter
                if (2 == devicePanningControl_)
                {
                    SetDALDyanmicPrunning(demAdapterIndex_, true);
                }
                else
                {
                    // restore dynamic config in case if changed in getAllMode before.
                    SetDALDyanmicPrunning(demAdapterIndex_, false);
                }
                // A zero status means the driver filled ulNumberOfModes, sPreferredMode and
                // sModes.
                dataStatus = DemDI.DIGetAdapterPossibleMode(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), diPossibleModeInfoValueObject, ref diPossibleModeValueObject);

                if (0 == dataStatus)
                {
                    // Sized for every returned mode; only the first wantedModesNum entries are
                    // kept at the end.
                    DisplayModeInfoDataStruct[] tempModeList = new DisplayModeInfoDataStruct[diPossibleModeValueObject.ulNumberOfModes];
                    int wantedModesNum = 0;
                    DemShare shareFunctions = new DemShare();
                    for (int i = 0; i < (long)diPossibleModeValueObject.ulNumberOfModes; i++)
                    {
                        // With large desktop type 1, only modes whose slot 0 equals 1 are kept;
                        // with any other type every mode is kept.
                        if (((1 == largeDesktopSupportedType_) && (1 == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES])) ||
                            (1 != largeDesktopSupportedType_))
                        {
                            //XP driver bug: the current mode always is the first one, wrong order
                            if ((diPossibleModeValueObject.sPreferredMode.usPelsWidth == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 1]) &&
                                (diPossibleModeValueObject.sPreferredMode.usPelsHeight == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 2]) &&
                                (diPossibleModeValueObject.sPreferredMode.usBitsPerPixel == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 3]) &&
                                (diPossibleModeValueObject.sPreferredMode.usDisplayFrequency == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 4]))
                            {
                                // The mode matching sPreferredMode is moved to slot 0, and slot
                                // 0's previous content moves to the current slot. For example,
                                // kept modes [A, B] followed by preferred P give [P, B, A]. If P
                                // comes first, slot 0 is copied onto itself and then overwritten
                                // with P.
                                tempModeList[wantedModesNum].XRes = tempModeList[0].XRes;
                                tempModeList[wantedModesNum].YRes = tempModeList[0].YRes;
                                tempModeList[wantedModesNum].ColourDepth = tempModeList[0].ColourDepth;
                                tempModeList[wantedModesNum].RefreshRate = tempModeList[0].RefreshRate;
                                tempModeList[wantedModesNum].SupportOrientationBit = tempModeList[0].SupportOrientationBit;

                                tempModeList[0].XRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 1];
                                tempModeList[0].YRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 2];
                                tempModeList[0].ColourDepth = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 3];
                                tempModeList[0].RefreshRate = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 4];
                                tempModeList[0].SupportOrientationBit = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 5];
                            }
                            else
                            {
                                // Other modes are appended in driver order; ModeFlag and
                                // Orientation stay at their default values in this list.
                                tempModeList[wantedModesNum].XRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 1];
                                tempModeList[wantedModesNum].YRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 2];
                                tempModeList[wantedModesNum].ColourDepth = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 3];
                                tempModeList[wantedModesNum].RefreshRate = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 4];
                                tempModeList[wantedModesNum].SupportOrientationBit = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 5];
                            }
                            wantedModesNum++;
                        }
                    }
                    // Trims the list to the modes that passed the large desktop filter.
                    modeList_ = new DisplayModeInfoDataStruct[wantedModesNum];
                    System.Array.Copy(tempModeList, 0, modeList_, 0, wantedModesNum);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
            // Returns the driver status; on failure modeList_ stays null.
            return dataStatus;
        }

        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        private int GetPRIRETIAAllPossibleModeListInfoXP2(int demAdapterIndex_, ControllerDisplaysMapping[] currentDriverMapping_, ControllerDisplaysMapping[] otherDriverMapping_,
                                                   DisplayModeInfoDataStruct otherDriverMode_, int largeDesktopSupportedType_, int devicePanningControl_,
                                                   out DisplayModeInfoDataStruct[] modeList_)
        {
            // Stays null when the driver query fails.
            modeList_ = null;
            int dataStatus = 0;

            try
            {

                // Same flow as the XP1 reader, but it uses the request layout whose driver maps
                // hold uint display vectors instead of bytes.
                Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO2 diPossibleModeInfoValueObject = new Gdi32APIDI.DI_POSSIBLEMODEREQUEST_INFO2();
                diPossibleModeInfoValueObject.ulSize = (uint)Marshal.SizeOf(diPossibleModeInfoValueObject);
                diPossibleModeInfoValueObject.aDriverMap0 = new Gdi32APIDI.DI_DRIVER_MAP2();
                // Two uint slots per driver map, indexed by controller 0 or 1 as the mapping
                // validation allows.
                diPossibleModeInfoValueObject.aDriverMap0.aucDisplayMap = new uint[2];
                diPossibleModeInfoValueObject.aDriverMap1.aucDisplayMap = new uint[2];

                Gdi32APIDI.DI_POSSIBLEMODES_TMP diPossibleModeValueObject = new Gdi32APIDI.DI_POSSIBLEMODES_TMP();
                diPossibleModeValueObject.ulSize = (uint)Marshal.SizeOf(diPossibleModeValueObject);
                diPossibleModeValueObject.sPreferredMode = new Gdi32APIDI.DI_DRIVERMODE();
                // Same output buffer shape as XP1: 640 modes of eight ushorts.
                diPossibleModeValueObject.sModes = new ushort[640 * NUM_ELEMENT_IN_SMODES];

                // Driver 0 configuration
                GenerateDALMappingFromACE2(currentDriverMapping_, ref diPossibleModeInfoValueObject.aDriverMap0);
                // The size is written after GenerateDALMappingFromACE2 has filled the map,
                // matching the order used for driver map 0 in XP1.
                diPossibleModeInfoValueObject.aDriverMap0.ulSize = (uint)Marshal.SizeOf(diPossibleModeInfoValueObject.aDriverMap0);

                // Driver 1 configuration
                GenerateDALMappingFromACE2(otherDriverMapping_, ref diPossibleModeInfoValueObject.aDriverMap1);
                diPossibleModeInfoValueObject.aDriverMap1.ulSize = (uint)Marshal.SizeOf(diPossibleModeInfoValueObject.aDriverMap1);

                // Mode of the other driver
                diPossibleModeInfoValueObject.sOtherDriverMode = new Gdi32APIDI.DI_DRIVERMODE();
                // The other driver's mode is copied with ushort casts, exactly as in XP1.
                if (!otherDriverMode_.Equals(null))
                {
                    diPossibleModeInfoValueObject.sOtherDriverMode.usPelsWidth = (ushort)otherDriverMode_.XRes;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usPelsHeight = (ushort)otherDriverMode_.YRes;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usBitsPerPixel = (ushort)otherDriverMode_.ColourDepth;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usDisplayFrequency = (ushort)otherDriverMode_.RefreshRate;
                    diPossibleModeInfoValueObject.sOtherDriverMode.usRotations = (ushort)otherDriverMode_.Orientation;
                }

                // Same flag rules as XP1: 3 for large desktop type 1, then 8 or 4 for panning
                // control 1 or 2.
                diPossibleModeInfoValueObject.ulFlags = 0;
                if (1 == largeDesktopSupportedType_)
                {
                    diPossibleModeInfoValueObject.ulFlags = diPossibleModeInfoValueObject.ulFlags | 3u;
                }
                //enabled set or disabled based on configuration.
                if (1 == devicePanningControl_)
                {
                    diPossibleModeInfoValueObject.ulFlags = diPossibleModeInfoValueObject.ulFlags | 8u;
                }
                else if (2 == devicePanningControl_)
                {
                    diPossibleModeInfoValueObject.ulFlags = diPossibleModeInfoValueObject.ulFlags | 4u;
                }

                //disable or restore the dynamic prun ability on the current adapter
                if (2 == devicePanningControl_)
                {
                    SetDALDyanmicPrunning(demAdapterIndex_, true);
                }
                else
                {
                    // restore dynamic config in case if changed in getAllMode before.
                    SetDALDyanmicPrunning(demAdapterIndex_, false);
                }
                // The second possible-mode call takes the uint-map request; otherwise the result
                // is read exactly as in XP1.
                dataStatus = DemDI.DIGetAdapterPossibleMode2(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), diPossibleModeInfoValueObject, ref diPossibleModeValueObject);

                if (0 == dataStatus)
                {
                    DisplayModeInfoDataStruct[] tempModeList = new DisplayModeInfoDataStruct[diPossibleModeValueObject.ulNumberOfModes];
                    int wantedModesNum = 0;
                    DemShare shareFunctions = new DemShare();
                    for (int i = 0; i < (long)diPossibleModeValueObject.ulNumberOfModes; i++)
                    {
                        // Large desktop type 1 keeps only modes whose slot 0 equals 1; other types
                        // keep all modes.
                        if (((1 == largeDesktopSupportedType_) &&
                            (1 == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES])) ||
                            (1 != largeDesktopSupportedType_))
                        {
                            //XP driver bug: the current mode always is the first one, wrong order
                            if ((diPossibleModeValueObject.sPreferredMode.usPelsWidth == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 1]) &&
                                (diPossibleModeValueObject.sPreferredMode.usPelsHeight == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 2]) &&
                                (diPossibleModeValueObject.sPreferredMode.usBitsPerPixel == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 3]) &&
                                (diPossibleModeValueObject.sPreferredMode.usDisplayFrequency == diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 4]))
                            {
                                // Same reordering as XP1: the preferred mode goes to slot 0, and
                                // the previous slot 0 content moves to the current position.
                                tempModeList[wantedModesNum].XRes = tempModeList[0].XRes;
                                tempModeList[wantedModesNum].YRes = tempModeList[0].YRes;
                                tempModeList[wantedModesNum].ColourDepth = tempModeList[0].ColourDepth;
                                tempModeList[wantedModesNum].RefreshRate = tempModeList[0].RefreshRate;
                                tempModeList[wantedModesNum].SupportOrientationBit = tempModeList[0].SupportOrientationBit;

                                tempModeList[0].XRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 1];
                                tempModeList[0].YRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 2];
                                tempModeList[0].ColourDepth = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 3];
                                tempModeList[0].RefreshRate = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 4];
                                tempModeList[0].SupportOrientationBit = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 5];
                            }
                            else
                            {
                                tempModeList[wantedModesNum].XRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 1];
                                tempModeList[wantedModesNum].YRes = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 2];
                                tempModeList[wantedModesNum].ColourDepth = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 3];
                                tempModeList[wantedModesNum].RefreshRate = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 4];
                                tempModeList[wantedModesNum].SupportOrientationBit = diPossibleModeValueObject.sModes[i * NUM_ELEMENT_IN_SMODES + 5];
                            }
                            wantedModesNum++;
                        }
                    }
                    // Trims to the kept count; on a failed query the method returns the status
                    // with modeList_ still null.
                    modeList_ = new DisplayModeInfoDataStruct[wantedModesNum];
                    System.Array.Copy(tempModeList, 0, modeList_, 0, wantedModesNum);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
            return dataStatus;
        }

        // <returns> Rotation bits for the colour depth, 0 if not found </returns>
        private int GetRotationSupportBitFromOS(int[,] rotationSupportBasedOnColourBit_, int colourBit_)
        {
            // Looks up a colour depth in column 0 of the table and returns column 1 of the first
            // matching row. For example, a table {{16, 1}, {32, 15}} with colour depth 32 returns
            // 15; a depth with no row returns 0.
            int rotationBit = 0;

            int rowCount = rotationSupportBasedOnColourBit_.GetLength(0);
            for (int i = 0; i < rowCount; i++)
            {
                if (rotationSupportBasedOnColourBit_[i, 0] == colourBit_)
                {
                    rotationBit = rotationSupportBasedOnColourBit_[i, 1];
                    break;
                }
            }

            return rotationBit;
        }

        //
        // Method to set OSModeInfo without pruning function or any other special treatment.
        // In master only case, used to set target mode or restore to old mode.
        // <returns> Always -1 </returns>
        public int SetOSModeInfoWithNoPruning(int demAdapterIndex_, DisplayModeInfoDataStruct osModeInfo_)
        {
            // Used as the EnumDisplayDevices index, not as a status.
            int dataStatus = 0;
            // Holds the value that is returned, independent of what the OS calls below report.
            int fm = -1;
            try
            {
                String displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);

                User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
                displayDevice.cb = Marshal.SizeOf(displayDevice);

                // The loop does not stop at a match, so every enumerated device with the adapter's
                // name gets the mode change request.
                for (; User32API.EnumDisplayDevices(null, dataStatus, ref displayDevice, 0); dataStatus++)
                {
                    if (displayDevice.DeviceName.Equals(displayName))
                    {
                        DemShare shareFunctions = new DemShare();
                        // Passes flag value 0 and false to OSChangeDisplaySetting, unlike
                        // SetPRIRETIAModeInfo, which passes 7 and the rotation-changed flag.
                        shareFunctions.OSChangeDisplaySetting(displayName, osModeInfo_, 0, false); //no pruning
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return fm;
        }

        /// <summary>
        ///   Method to get PRIRETIAModeInfo.
        /// </summary> 
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <param name="priretiaModeInfo_">ref to set atimode info.</param> 
        /// <returns> DemStatusdata_ Status, 0 if otherwise </returns>   

        public int GetPRIRETIAModeInfo(int demAdapterIndex_, ref DisplayModeInfoDataStruct priretiaModeInfo_)
        {
            int dataStatus = 0;

            try
            {
                String displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);
                User32API.DEVMODE adapterDevmode = new User32API.DEVMODE();
                adapterDevmode.dmSize = (short)Marshal.SizeOf(adapterDevmode);
                // Reads the OS current settings; refresh rate and position always come from here,
                // and the rest only serves as a fallback.
                User32API.EnumDisplaySettings(displayName, ConstantsDI.ENUM_CURRENT_SETTINGS, ref adapterDevmode);

                // Refresh rate and desktop position are always taken from the OS, whichever source
                // supplies the resolution and angle.
                priretiaModeInfo_.RefreshRate = adapterDevmode.dmDisplayFrequency;
                priretiaModeInfo_.XPos = adapterDevmode.dmPositionX;
                priretiaModeInfo_.YPos = adapterDevmode.dmPositionY;

                Gdi32APICI.CIROTATION rotationInCI = new Gdi32APICI.CIROTATION();
                rotationInCI.ulSize = (uint)Marshal.SizeOf(rotationInCI);
                // The control interface supplies the rotation angle, the desktop resolution and
                // the bits per pixel when it succeeds.
                dataStatus = DemCI.CIGetRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref rotationInCI);

                // If the rotation query fails, angle, resolution and depth come from the OS current
                // settings instead.
                if (0 != dataStatus)
                {
                    // The fallback angle is the DEVMODE orientation index multiplied by
                    // DI_ROTATIONANGLE_90. dataStatus keeps the nonzero value and is returned,
                    // even though the struct has been filled from OS data.
                    rotationInCI.ulRotationAngle = (uint)adapterDevmode.dmDisplayOrientation * ConstantsDI.DI_ROTATIONANGLE_90;
                    rotationInCI.ulDesktopResolutionCx = (uint)adapterDevmode.dmPelsWidth;
                    rotationInCI.ulDesktopResolutionCy = (uint)adapterDevmode.dmPelsHeight;
                    rotationInCI.ulBpp = (uint)adapterDevmode.dmBitsPerPel;
                }

                // For unrotated and 180 degrees, desktop Cx and Cy map straight to XRes and YRes;
                // for other angles they are swapped. For example, angle 90 with Cx 768 and Cy 1024
                // gives XRes 1024, YRes 768. SetPRIRETIAModeInfo applies the reverse swap.
                if ((0 == rotationInCI.ulRotationAngle) || (ConstantsDI.DI_ROTATIONANGLE_180 == rotationInCI.ulRotationAngle))
                {
                    priretiaModeInfo_.XRes = (int)rotationInCI.ulDesktopResolutionCx;
                    priretiaModeInfo_.YRes = (int)rotationInCI.ulDesktopResolutionCy;
                }
                else
                {
                    priretiaModeInfo_.XRes = (int)rotationInCI.ulDesktopResolutionCy;
                    priretiaModeInfo_.YRes = (int)rotationInCI.ulDesktopResolutionCx;
                }
                priretiaModeInfo_.ColourDepth = (int)rotationInCI.ulBpp;
                // Converts the driver angle to degrees with the LH exchange of 90 and 270; unknown
                // angles become 0.
                ConvertDriverAngleToACEAngle(ref priretiaModeInfo_.Orientation, rotationInCI.ulRotationAngle);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to set PRIRETIAModeInfo.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        public int SetPRIRETIAModeInfo(int demAdapterIndex_, int controllerIndex_, DisplayModeInfoDataStruct priretiaModeInfo_)
        {
            int dataStatus = 0;
            // Stays false when the current rotation cannot be read, so the rotation step is
            // skipped and only the OS mode change runs.
            bool isPriretiaRotationAngleChange = false;
            try
            {
                //preprocess to make validation successful
                Gdi32APICI.CIULONG validationOut_ = new Gdi32APICI.CIULONG();
                validationOut_.ulSize = (uint)Marshal.SizeOf(validationOut_);

                Gdi32APICI.CIROTATION modifieRotationInCI = new Gdi32APICI.CIROTATION();
                modifieRotationInCI.ulSize = (uint)Marshal.SizeOf(modifieRotationInCI);

                Gdi32APICI.CIROTATION currentRotationInCI = new Gdi32APICI.CIROTATION();
                currentRotationInCI.ulSize = (uint)Marshal.SizeOf(currentRotationInCI);

                // currentRotationInCI is also kept as the restore point if a later step fails.
                dataStatus = DemCI.CIGetRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref currentRotationInCI);
                if (0 == dataStatus)
                {
                    isPriretiaRotationAngleChange = IsPRIRETIARotatedAngleChanged((int)currentRotationInCI.ulRotationAngle, priretiaModeInfo_.Orientation);
                }

                // Reset so that a failed rotation read does not block the OS mode change below.
                dataStatus = 0;
                if (isPriretiaRotationAngleChange)
                {
                    //if priretia rotation angle do not change, skip the rotation setting, in case to save time
                    ConvertAceAngleToDriverAngle(ref modifieRotationInCI.ulRotationAngle, priretiaModeInfo_.Orientation);
                    // Reverse of the swap in GetPRIRETIAModeInfo: for 90 or 270 degrees, XRes goes
                    // into Cy and YRes into Cx.
                    if ((0 == modifieRotationInCI.ulRotationAngle) || (ConstantsDI.DI_ROTATIONANGLE_180 == modifieRotationInCI.ulRotationAngle))
                    {
                        modifieRotationInCI.ulDesktopResolutionCx = (uint)priretiaModeInfo_.XRes;
                        modifieRotationInCI.ulDesktopResolutionCy = (uint)priretiaModeInfo_.YRes;
                    }
                    else
                    {
                        modifieRotationInCI.ulDesktopResolutionCx = (uint)priretiaModeInfo_.YRes;
                        modifieRotationInCI.ulDesktopResolutionCy = (uint)priretiaModeInfo_.XRes;
                    }

                    modifieRotationInCI.ulBpp = (uint)priretiaModeInfo_.ColourDepth;
                    modifieRotationInCI.ulPadding = new uint[11];

                    // Validation runs before the rotation is set; its result data decides whether
                    // setting is attempted.
                    dataStatus = DemCI.CIValidationRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), modifieRotationInCI, ref validationOut_);

                    // The rotation is set only if validation succeeded and its result data is not
                    // 6. With result data 6, dataStatus stays 0, so the OS mode change still runs
                    // without the rotation.
                    if ((0 == dataStatus) && (6 != validationOut_.ulData))
                    {
                        dataStatus = DemCI.CISetRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), modifieRotationInCI, ref validationOut_);
                        if (0 != dataStatus)
                        {
                            // A failed set writes the previous rotation back; that call's own
                            // status is not kept, so dataStatus keeps the failure and the OS mode
                            // change below is skipped.
                            DemCI.CISetRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), currentRotationInCI, ref validationOut_);
                        }
                    }
                }

                if (0 == dataStatus)
                {
                    String displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);
                    DemShare shareFunctions = new DemShare();
                    // Always perform the OS display change to ensure the display setting really takes effect
                    dataStatus = shareFunctions.OSChangeDisplaySetting(displayName, priretiaModeInfo_, 7, isPriretiaRotationAngleChange);
                    if (0 != dataStatus)
                    {
                        // Restores the rotation read at the start only when it was actually
                        // changed; the OS failure status is still returned.
                        if (isPriretiaRotationAngleChange && (0 != dataStatus))
                        {
                            //if OSsetting fails, not all the setting is successful, so restore the rotation setting.
                            DemCI.CISetRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), currentRotationInCI, ref validationOut_);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        /// <summary>
        ///   Method to set PRIRETIA mapping in DAL.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>   
        /// <param name="priretiaDMInfo_"> DemAdapter's controller and display info. </param>   
        /// <param name="flag_"> 0: before action, 1: after action, 2: cancel.</param>        
        /// <returns> DemStatusdata_ Status, 0 if otherwise </returns>             
        public int SetPRIRETIAControllerToDisplayMapping(int demAdapterIndex_, PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_, int flag_)
        {
            // Only a failed conversion to a driver config or a failed driver call decides this
            // status before the OS mode changes run.
            int dataStatus = 0;

            DemShare shareFunctions = new DemShare();
            String displayName = null;

            try
            {
                displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);
                // Both driver configs get two-slot display vectors before conversion, because
                // GenerateAdapterInfoFromACE indexes ulDisplaysVector by controller index 0 or 1.
                Gdi32APIDI.DI_ADAPTERDRIVERCONFIG masterAdapterConfig = new Gdi32APIDI.DI_ADAPTERDRIVERCONFIG();
                masterAdapterConfig.ulSize = (uint)Marshal.SizeOf(masterAdapterConfig);

                masterAdapterConfig.aDriverConfig0 = new Gdi32APIDI.DI_DRIVERCONFIG();
                masterAdapterConfig.aDriverConfig0.ulSize = (uint)Marshal.SizeOf(masterAdapterConfig.aDriverConfig0);
                masterAdapterConfig.aDriverConfig0.ulDisplaysVector = new uint[2];
                // The ten reserved uints are allocated before the config struct is passed to the
                // driver.
                masterAdapterConfig.aDriverConfig0.ulReserved = new uint[10];

                masterAdapterConfig.aDriverConfig1 = new Gdi32APIDI.DI_DRIVERCONFIG();
                masterAdapterConfig.aDriverConfig1.ulSize = (uint)Marshal.SizeOf(masterAdapterConfig.aDriverConfig1);
                masterAdapterConfig.aDriverConfig1.ulDisplaysVector = new uint[2];
                masterAdapterConfig.aDriverConfig1.ulReserved = new uint[10];

                // Returns 0 without touching the config when Cd is null; otherwise returns -1 for
                // invalid controller or link data.
                dataStatus = GenerateAdapterInfoFromACE(demAdapterIndex_, priretiaDMInfo_, ref masterAdapterConfig);
                // The adapter-level flag is set to 1 after conversion, whatever status the
                // conversion returned.
                masterAdapterConfig.ulAdapterDrvCfgFlags = 1;

                if (0 == dataStatus)
                {
                    // Stays -1 when Link is null. Conversion already rejects a null Link when Cd
                    // is present; if Cd is null, -1 matches no case below, so only the driver
                    // config call runs.
                    int masterLinkMannar = -1;
                    if (priretiaDMInfo_.Link != null)
                    {
                        masterLinkMannar = priretiaDMInfo_.Link[0].Manner;
                    }

                    // Sends the converted controller and display mapping with both driver configs
                    // to the driver.
                    dataStatus = DemDI.DISetAdapterDriverConfig(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), masterAdapterConfig);

                    // OS mode changes follow only when the driver accepted the config and IsLHOS
                    // is false.
                    if ((0 == dataStatus) && (!DemShare.IsLHOS))
                    {
                        // LH OS handles 1+1 swapping via CI, so don't need the action below
                        int demSlaveAdapterIndex;
                        String displayNameAssociated;
                        bool isWSTurnEnhancedLDT;
                        switch (masterLinkMannar)
                        {
                            // Manners 0, 2, 4 and 5 set one mode on this adapter: Cd[0]'s mode if
                            // that controller is enabled, otherwise Cd[1]'s. Conversion has
                            // already required at least two Cd entries, so Cd[1] exists.
                            case 0:
                            case 2:
                            case 4:
                            case 5:
                                if (priretiaDMInfo_.Cd[0].ControllerEnabled)
                                {
                                    dataStatus = shareFunctions.OSChangeDisplaySetting(displayName, priretiaDMInfo_.Cd[0].ModeInfo, User32API.EDS_RAWMODE, false);
                                }
                                else
                                {
                                    dataStatus = shareFunctions.OSChangeDisplaySetting(displayName, priretiaDMInfo_.Cd[1].ModeInfo, User32API.EDS_RAWMODE, false);
                                }
                                break;
                            // Manner 1 uses two adapters: the partner is found by matching adapter
                            // ID, and each one gets the mode of its own Cd entry.
                            case 1:
                                // NOTE THAT DO THE SWAPPING HERE MAY CAUSE SHORT BUT UNAVAILABLE DISPLAY
                                demSlaveAdapterIndex = -1;
                                GetNumOfDriversInTheAdapter(demAdapterIndex_, ref demSlaveAdapterIndex);
                                displayNameAssociated = AdapterInformation.GetDeviceName(demSlaveAdapterIndex);

                                // When rotation must change on either adapter, the full
                                // SetPRIRETIAModeInfo path with rotation is used for both.
                                // Otherwise a plain OS mode change per adapter is enough.
                                isWSTurnEnhancedLDT = GetPRIRETIARotationAngleChanged(demAdapterIndex_, priretiaDMInfo_.Cd[0].ModeInfo.Orientation, demSlaveAdapterIndex, priretiaDMInfo_.Cd[1].ModeInfo.Orientation);

                                // When rotation must change on either adapter, SetPRIRETIAModeInfo
                                // runs for each, including rotation validation and restore.
                                // Otherwise a plain OS mode change per adapter is made.
                                if (isWSTurnEnhancedLDT)
                                {
                                    dataStatus = SetPRIRETIAModeInfo(demAdapterIndex_, -1, priretiaDMInfo_.Cd[0].ModeInfo);
                                    dataStatus = SetPRIRETIAModeInfo(demSlaveAdapterIndex, -1, priretiaDMInfo_.Cd[1].ModeInfo);
                                }
                                else
                                {
                                    dataStatus = shareFunctions.OSChangeDisplaySetting(displayName, priretiaDMInfo_.Cd[0].ModeInfo, User32API.EDS_RAWMODE, false);
                                    dataStatus = shareFunctions.OSChangeDisplaySetting(displayNameAssociated, priretiaDMInfo_.Cd[1].ModeInfo, User32API.EDS_RAWMODE, false);
                                }
                                break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // <summary>
        //      Method to know whether the current adapter support enhanced large
        //      desktop feature.
        // </summary>
        // 
        // <param name="demAdapterIndex_"></param>        
        public bool IsLargeDesktopSupported(int demAdapterIndex_)
        {
            // True only when the config query for type 4 succeeds and reports value 1; a failed
            // query gives false.
            return (CheckAdapterConfig(demAdapterIndex_, 4)); // adapter config type
        }

        //
        // <summary>
        //      Method to know whether the current adapter supports extended mode.
        // </summary>
        // 
        // <param name="demAdapterIndex_"></param>        
        public bool IsExtendedModeSupported(int demAdapterIndex_)
        {
            // Inverted result: true unless config type 15 reports value 1, so a failed query also
            // counts as extended mode supported.
            return !(CheckAdapterConfig(demAdapterIndex_, 15));
        }

        /// <summary>
        ///   Method to trigger Mode Switch GUI via Control Interface.
        /// </summary> 
        /// <param name="demAdapterIndex_"> DEM base adapter index</param>
        /// <returns> Returns DemStatus</returns> 
        public int ModeSwitch(int demAdapterIndex_)
        {
            // Stays 0 when the index is out of range, in which case nothing is done.
            int returnStatus = 0;

            try
            {
                // Valid indexes run from 0 to GetPresentAdapterCount() - 1.
                if ((demAdapterIndex_ >= 0) && (demAdapterIndex_ < AdapterInformation.GetPresentAdapterCount()))
                {
                    // need to hide the mode change notification msg box
                    returnStatus = DoHideModeSwitch(demAdapterIndex_);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return returnStatus;
        }

        //
        // Method to trigger Mode Switch GUI via Control Interface.
        //
        public int ModeSwitch(int demAdapterIndex_, bool hideModeSwitch_)
        {
            // Only the hidden switch sets this; in the visible branch the method returns 0
            // whatever DoNormalModeSwitch reports.
            int dataStatus = 0;

            try
            {
                // Out-of-range indexes skip both branches and return 0.
                if ((demAdapterIndex_ >= 0) && (demAdapterIndex_ < AdapterInformation.GetPresentAdapterCount()))
                {
                    if (hideModeSwitch_)
                    {
                        // need to hide the mode change notification msg box
                        dataStatus = DoHideModeSwitch(demAdapterIndex_);
                    }
                    else
                    {
                        // need to display the mode change notification msg box
                        DoNormalModeSwitch(demAdapterIndex_);
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        /// <summary>
        ///   Method to know whether GDI rotation is supported.
        /// </summary> 
        /// <param name="demAdapterIndex_"> DEM based adapter index </param>
        public bool IsGDIRotationSupported(int demAdapterIndex_)
        {
            // Starts false; one of the two checks below can set it true.
            bool two_Brothers_Combined_EnhancedLDT_GDI_Supported = false;
            try
            {
                DemShare shareFunctions = new DemShare();

                // OS types of 2 and above count as supported without asking the driver.
                if (shareFunctions.GetOSType() >= 2)
                {
                    two_Brothers_Combined_EnhancedLDT_GDI_Supported = true;
                }
                else
                {
                    int dataStatus;
                    Gdi32APICI.CIROTATION rotationInCI = new Gdi32APICI.CIROTATION();
                    rotationInCI.ulSize = (uint)Marshal.SizeOf(rotationInCI);
                    // Validates an unrotated request through the control interface; the answer is
                    // read only from the result data.
                    rotationInCI.ulRotationAngle = 0;

                    Gdi32APICI.CIULONG validationOut_ = new Gdi32APICI.CIULONG();
                    validationOut_.ulSize = (uint)Marshal.SizeOf(validationOut_);

                    dataStatus = DemCI.CIValidationRotation(demAdapterIndex_, 
                                                            AdapterInformation.GetDeviceName(demAdapterIndex_), 
                                                            rotationInCI, 
                                                            ref validationOut_);
                    // Only result data 9 counts as supported; any other value, or a call that does
                    // not set it, leaves false.
                    if (9 == validationOut_.ulData)
                    {
                        two_Brothers_Combined_EnhancedLDT_GDI_Supported = true;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return two_Brothers_Combined_EnhancedLDT_GDI_Supported;
        }

        /// <summary>
        ///  Method to know whether dual cloning supported.
        /// </summary>
        /// <param name="demAdapterIndex_">DEM based adapter index</param>
        public bool IsCloneModeSupported(int demAdapterIndex_)
        {
            // Defaults to true; only the flag below turns it off.
            bool cloneSupported = true;
            try
            {
                Gdi32APIDI.DRIVERINFO driverInfoOfOtherAdapter = new Gdi32APIDI.DRIVERINFO();
                driverInfoOfOtherAdapter.ulSize = (uint)Marshal.SizeOf(driverInfoOfOtherAdapter);

                int dataStatus = DemDI.DIGetAdapterDriverInfo(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref driverInfoOfOtherAdapter);
                // Flag bit 16 in the driver info turns cloning off. The result depends only on the
                // flags value after the call, so if the driver does not write it, clone mode stays
                // supported.
                if ((driverInfoOfOtherAdapter.ulFlags & 16u) > 0)
                {
                    cloneSupported = false;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return cloneSupported;
        }

        public int GetMVPUAnalogConnected(int demAdapterIndex_, int displayIndex_, ref bool isMVPUAnalogConneted_)
        {
            // Passes the status and the ref result straight through from
            // GetMVPUAnalogConnectedInfo.
            int status = GetMVPUAnalogConnectedInfo(demAdapterIndex_, displayIndex_, ref isMVPUAnalogConneted_);

            return status;
        }

        /// <summary>
        /// Method to find out if base audio device is supported.
        /// </summary>
        /// <param name="demAdapterIndex_">DEM based adapter index</param>
        public int GetBaseAudioDeviceSupport(int demAdapterIndex_, int displayIndex_, ref bool baseAudioDeviceSupport_)
        {
            // Passes through GetBaseAudioDeviceSupportFromDriver's status and its ref result
            // unchanged.
            int status = GetBaseAudioDeviceSupportFromDriver(demAdapterIndex_, displayIndex_, ref baseAudioDeviceSupport_);

            return status;
        }

        public int GetDMHDMIConnectType(int demAdapterIndex_, int displayIndex_, ref bool isHDMIConnectType_)
        {
            // Passes through GetHDMIConnectType's status and its ref result unchanged.
            int status = GetHDMIConnectType(demAdapterIndex_, displayIndex_, ref isHDMIConnectType_);

            return status;
        }

        public int GetDisplayPortSupport(int demAdapterIndex, int displayIndex, ref bool displayPortSupport)
        {
            // The descriptor starts zeroed, so if the query fails the connector type reads 0 and
            // the result is false.
            Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR descriptor = new Gdi32APIDI.DI_DISPLAYOUTPUTDESCRIPTOR();

            int dataStatus = GetDisplayOutputDescriptor(demAdapterIndex, displayIndex, ref descriptor);

            // Connector type 15 is the only value treated as DisplayPort; the status is returned
            // so callers can tell a failed query from a plain false.
            displayPortSupport = (descriptor.ulConnectorType == 15u);

            return dataStatus;
        }

        /// <summary>
        /// Method to get the current Controller Mode of the specified controller.
        /// </summary> 
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <param name="controllerIndex_"> Controller Index </param>
        /// <param name="priretiaModeInfo_"> modified PRIRETIA Mode that returns. </param>
        /// <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        public int GetPRIRETIAControllerModeInfo(int demAdapterIndex_, int controllerIndex_, ref DisplayModeInfoDataStruct priretiaModeInfo_)
        {
            int dataStatus = 0;

            try
            {
                Gdi32APIDI.CONTROLLERCONFIG controllerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                controllerConfig.ulSize = (uint)Marshal.SizeOf(controllerConfig);
                // Tries the controller config first and takes the view resolution from it.
                dataStatus = DemDI.DIGetControllerConfig(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), controllerIndex_, ref controllerConfig);

                if (0 == dataStatus)
                {
                    // Only XRes and YRes are written; every other field of the caller's struct
                    // keeps its value.
                    priretiaModeInfo_.XRes = controllerConfig.lViewResolutionCx;
                    priretiaModeInfo_.YRes = controllerConfig.lViewResolutionCy;
                }
                else
                {
                    Gdi32APIDI.CONTROLLERMODE controllerMode = new Gdi32APIDI.CONTROLLERMODE();
                    controllerMode.ulSize = (uint)Marshal.SizeOf(controllerMode);
                    // The fallback is the controller mode; its timing resolution is used instead,
                    // and the status of this second call is what the method returns.
                    dataStatus = DemDI.DIGetControllerMode(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), controllerIndex_, ref controllerMode);

                    if (0 == dataStatus)
                    {
                        priretiaModeInfo_.XRes = (int)controllerMode.ulTimingResolutionCx;
                        priretiaModeInfo_.YRes = (int)controllerMode.ulTimingResolutionCy;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to get all possible view size of specified controller.
        // Always returns 0.
        //
        public int GetPRIRETIAAllPossibleViewSizeListInfo(int demAdapterIndex_, int controllerIndex_, ControllerDisplaysMapping[] currentMapping_, DisplayModeInfoDataStruct currentMode_,
                                                     XY[] viewSizeList_)
        {
            // Returns without filling viewSizeList_, so the caller's array keeps its contents.
            return 0;
        }

        //
        // Method to get all possible timing list.
        // Always returns 0.
        //
        public int GetATIALLPossibleTimingListInfo(int demAdapterIndex_, int controllerIndex_, ControllerDisplaysMapping[] currentMapping_, DisplayModeInfoDataStruct currentMode_,
                                                   XY currentViewSize_, string[] timingList_)
        {
            // Returns without filling timingList_, so the caller's array keeps its contents.
            return 0;
        }

        #region Private methods

        #region NOTE THESE METHODS COME FROM DEMV0601

        /// <summary>
        ///   Method to get all supported displays for the current adapter.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <param name="forceDoDetection_"> TRUE: force displays to do detection,otherwise FALSE. </param>
        /// <param name="displayList_">All support display list of the current adapter.</param>
        /// <param name="numSupportedDisplays_">Number of support displays.</param> 
        /// <param name="unConnectedDisplays_">All unconnected displays list. </param> 
        /// <param name="numUnConnectedDisplays_">Number of unconnected displays.</param> 
        /// <returns> Number of all support displays.</returns>
        private int GetPRIRETIAAvailableDisplays(int demAdapterIndex_, bool forceDoDetection_, out Displays[] displayList_, ref int numSupportedDisplays_,
                                            out int[] unConnectedDisplays_, ref int numUnConnectedDisplays_)
        {
            // The count comes from the adapter caps; both output arrays are sized to it before the
            // try block.
            numSupportedDisplays_ = GetSupportedDisplays(demAdapterIndex_);
            // Initialize
            displayList_ = new Displays[numSupportedDisplays_];
            // Unconnected display indexes are written compacted from the front, and the unused
            // tail stays -1.
            unConnectedDisplays_ = new int[numSupportedDisplays_];
            for (int i = 0; i < numSupportedDisplays_; i++)
            {
                unConnectedDisplays_[i] = -1;
            }

            try
            {
                // get active displays
                Gdi32APIDI.ADAPTERINFO diAdapterInfosValueObject = new Gdi32APIDI.ADAPTERINFO();
                diAdapterInfosValueObject.ulSize = (uint)Marshal.SizeOf(diAdapterInfosValueObject);
                // Passes 0 when detection is forced and 1 otherwise.
                int detectionFlag = forceDoDetection_ ? 0 : 1;
                DemDI.DIGetAdapterInfo(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref diAdapterInfosValueObject, detectionFlag);

                numUnConnectedDisplays_ = 0;
                for (int i = 0; i < numSupportedDisplays_; i++)
                {
                    // fill display type
                    Gdi32APIDI.DISPLAYCAPS diDisplayCapsValueObject = new Gdi32APIDI.DISPLAYCAPS();
                    // Queried per display index from 0 up to the supported count, to read that
                    // display's type.
                    DemDI.DIGetDisplayCaps(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), i, ref diDisplayCapsValueObject);

                    displayList_[i].DisplayIndex = i;
                    displayList_[i].DisplayType = (int)diDisplayCapsValueObject.ulDisplayType;

                    // Bit i of ulDisplaysHaveLoad marks display i as connected. For example,
                    // 0b0101 marks displays 0 and 2.
                    displayList_[i].DisplayStatus = (((long)diAdapterInfosValueObject.ulDisplaysHaveLoad & (1 << i)) > 0) ? true : false;

                    // fill display MVPU support info
                    GetDisplayMVPUSupported(demAdapterIndex_, i, ref displayList_[i].MVPUSupportedType);
                    // Only connected displays get a DDC name and output type; unconnected ones get
                    // output type 0 and are appended to the unconnected list.
                    if (displayList_[i].DisplayStatus)
                    {
                        // Falls back to the name "Default" when the DDC query fails or the display
                        // reports no DDC support.
                        GetDisplayDeviceNameFromDDCInfo(demAdapterIndex_, i, out displayList_[i].DisplayName);
                        GetDisplayOutputTypeInfo(demAdapterIndex_, i, ref displayList_[i].DisplayOutputType);
                    }
                    else
                    {
                        // Compacted at the current count, so for unconnected displays 1 and 3 the
                        // list reads [1, 3, -1, -1].
                        unConnectedDisplays_[numUnConnectedDisplays_] = i;
                        displayList_[i].DisplayOutputType = 0;
                        numUnConnectedDisplays_++;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            // The return value equals numSupportedDisplays_; callers use the ref value instead.
            return numSupportedDisplays_;
        }

        /// <summary>
        ///   Method to get all support displays count for the current adapter.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <returns> Number of all support displays count.</returns>
        private int GetSupportedDisplays(int demAdapterIndex_)
        {
            // Stays 0 if the caps call leaves ulNumDisplays unset, which produces empty display
            // lists.
            int numAllDisplays = 0;
            try
            {
                Gdi32APIDI.ADAPTERCAPS diAdapterCapsValueObject = new Gdi32APIDI.ADAPTERCAPS();
                // The caps struct is passed without ulSize being set, unlike most driver calls in
                // this class.
                DemDI.DIGetAdapterCaps(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref diAdapterCapsValueObject);

                numAllDisplays = (int)diAdapterCapsValueObject.ulNumDisplays;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return numAllDisplays;
        }

        /// <summary>
        ///   Method to get all off connected displays after some displays associate with some controllers.
        /// </summary>
        /// <param name="priretiaDMInfo_"> PRIRETIADisplaysManagerInfoDataStruct. </param>
        private void GetOffConnectedDisplays(ref PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_)
        {
            // True when the display is in the unconnected list.
            bool result = false;
            // Set true when the display is mapped to some controller.
            bool unConnected = false;
            try
            {
                priretiaDMInfo_.NumOffConnectedDisplays = 0;
                // A display is off when it is connected but mapped to no controller. For example,
                // with 4 displays, unconnected {3} and Cd[0] mapping {0}, the off list is {1, 2}.
                for (int i = 0; i < priretiaDMInfo_.NumSupportedDisplays; i++)
                {
                    result = false;
                    for (int j = 0; j < priretiaDMInfo_.NumUnConnectedDisplays; j++)
                    {
                        if (priretiaDMInfo_.UnConnectedDisplays[j] == i)
                        {
                            result = true;
                            break;
                        }
                    }
                    unConnected = false;
                    if (!result)
                    {
                        // Controllers whose MappedDisplay is null are skipped, since they map no
                        // displays.
                        for (int j = 0; j < priretiaDMInfo_.Cd.GetLength(0); j++)
                        {
                            if (priretiaDMInfo_.Cd[j].MappedDisplay != null)
                            {
                                for (int num = 0; num < priretiaDMInfo_.Cd[j].MappedDisplay.GetLength(0); num++)
                                {
                                    if (priretiaDMInfo_.Cd[j].MappedDisplay[num] == i)
                                    {
                                        unConnected = true;
                                        break;
                                    }
                                }
                            }
                            if (unConnected)
                            {
                                break;
                            }
                        }
                    }
                    if (!result && !unConnected)
                    {
                        // Written compacted from the front into the array the caller preallocated
                        // with NumSupportedDisplays slots set to -1.
                        priretiaDMInfo_.OffConnectedDisplays[priretiaDMInfo_.NumOffConnectedDisplays] = i;
                        priretiaDMInfo_.NumOffConnectedDisplays++;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }
        }

        #endregion

        /// <summary>
        ///   Method to get the number of controllers on one adapter.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <returns> How many controllers on this adapter.</returns>
        private int GetNumOfControllersInTheAdapter(int demAdapterIndex_)
        {
            // Stays 0 if the caps call leaves ulNumControllers unset; the info builder then
            // allocates an empty controller array.
            int numberOfControllersInTheAdapter = 0;
            try
            {
                Gdi32APIDI.ADAPTERCAPS diAdapterCapsValueObject = new Gdi32APIDI.ADAPTERCAPS();
                // The caps struct is passed without ulSize being set.
                DemDI.DIGetAdapterCaps(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref diAdapterCapsValueObject);
                numberOfControllersInTheAdapter = (int)diAdapterCapsValueObject.ulNumControllers;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return numberOfControllersInTheAdapter;
        }

        /// <summary>
        ///   get total number of drivers in the adapter.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM based adapter index </param>
        /// <param name="demAdapterIndexAssociated_"> demAdapterIndexAssociated </param>
        /// <returns> Number of all drivers in the adapter.</returns>
        private int GetNumOfDriversInTheAdapter(int demAdapterIndex_, ref int demAdapterIndexAssociated_)
        {
            // The ref argument is never reset to -1 here, so callers must pass -1; any other
            // starting value would be read as a partner and yield 2.
            int dataStatus = 0;
            int adapterCount = 0;
            // Holds this adapter's caps; its ulAdapterID is compared with every other present
            // adapter.
            Gdi32APIDI.ADAPTERCAPS diAdapterCapsValueObject = new Gdi32APIDI.ADAPTERCAPS();

            try
            {
                // Always true, since dataStatus is still 0 at this point.
                if (0 == dataStatus)
                {
                    //get adapter id from current adapter
                    DemDI.DIGetAdapterCaps(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref diAdapterCapsValueObject);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            try
            {
                // Every present adapter except this one is checked for a matching adapter ID.
                adapterCount = AdapterInformation.GetPresentAdapterCount();

                Gdi32APIDI.ADAPTERCAPS diAdapterCapsValueTmpObject = new Gdi32APIDI.ADAPTERCAPS();
                for (int i = 0; i < adapterCount; i++)
                {
                    // The current adapter is skipped, so it never counts as its own partner.
                    if (i != demAdapterIndex_)
                    {
                        // Only a successful caps call can mark a partner; a failing adapter is
                        // passed over.
                        dataStatus = DemDI.DIGetAdapterCaps(i, AdapterInformation.GetDeviceName(i), ref diAdapterCapsValueTmpObject);

                        // find the other card adapterIndex
                        if ((0 == dataStatus) && (diAdapterCapsValueTmpObject.ulAdapterID == diAdapterCapsValueObject.ulAdapterID))
                        {
                            // If several adapters share the ID, the last one found wins.
                            demAdapterIndexAssociated_ = i;
                        }
                    }

                    // object value should be cleared before next iteration
                    diAdapterCapsValueTmpObject = new Gdi32APIDI.ADAPTERCAPS();
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            // find out how many driver
            if (demAdapterIndexAssociated_ != -1)
            {
                // Two drivers when a partner adapter exists, one otherwise.
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        ///   Method to get whether the special adapter is in Active Desktop.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <returns> Whether the special adapter is in Active Desktop or not.</returns>
        private bool GetActive(int demAdapterIndex_)
        {
            // Used as the EnumDisplayDevices index.
            int dataStatus = 0;
            bool isActive = false;

            try
            {
                // Out-of-range indexes return false without enumerating.
                if ((demAdapterIndex_ >= 0) && (demAdapterIndex_ < AdapterInformation.GetPresentAdapterCount()))
                {
                    String displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);

                    User32API.DISPLAY_DEVICE displayDevice = new User32API.DISPLAY_DEVICE();
                    displayDevice.cb = Marshal.SizeOf(displayDevice);
                    for (; User32API.EnumDisplayDevices(null, dataStatus, ref displayDevice, 0); dataStatus++)
                    {
                        // A device counts as active when its name matches and its
                        // attached-to-desktop bit is set.
                        if (displayDevice.DeviceName.Equals(displayName)
                            && ((displayDevice.StateFlags & User32API.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) >= User32API.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP))
                        {
                            isActive = true;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return isActive;
        }

        /// <summary>
        ///   The link pattern between two adapters.
        /// </summary>
        /// <param name="demAdapterIndex_"> DEM base adapter index </param>
        /// <param name="link_">Link, to be filled</param>
        /// <param name="numControllersInTheAdapter_">numControllersInTheAdapter</param>
        /// <param name="numOfMappedDisplays_">num Of Mapped Displays</param>
        /// <param name="numOfEnabledControllers_">num Of Enabled Controllers</param>
        private void GetLinks(int demAdapterIndex_, ref PRIRETIA.ACE.ACE.Graphics.DisplaysManager.Shared.Links link_, int numControllersInTheAdapter_, int numOfMappedDisplays_, int numOfEnabledControllers_)
        {
            Gdi32APIDI.CRTCOWNED diCrtcOwned = new Gdi32APIDI.CRTCOWNED();
            try
            {
                // The CRTC ownership of this adapter is read here before the link manner is
                // chosen.
                DemDI.DIGetDisplayCrtcOwner(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref diCrtcOwned);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            // Must start at -1 as GetNumOfDriversInTheAdapter requires; it stays -1 when there is
            // no partner adapter.
            int demAdapterIndexAssociated = -1;
            bool isWindowsMode = false;

            GetNumOfDriversInTheAdapter(demAdapterIndex_, ref demAdapterIndexAssociated);

            // Windows mode is possible only with a partner adapter, and only when both adapters
            // are attached to the desktop.
            if (demAdapterIndexAssociated >= 0)
            {
                // windows mode when both adapters are active
                isWindowsMode = ((GetActive(demAdapterIndex_) && GetActive(demAdapterIndexAssociated)) ? true : false);
            }

            int ownedCrtcs = GetNoOfTrueBitFromInt((int)diCrtcOwned.ulOwnedCRTCs);
            int availableDrcs = GetNoOfTrueBitFromInt((int)diCrtcOwned.ulAvailableCRTCs);

            // Both controller index fields are always written as 0.
            link_.ControllerIndexFirst = 0;
            link_.ControllerIndexSecond = 0;

            // Manner is chosen in this order: -1 for a controller count outside 1 to 2, then 1 for
            // windows mode, 0 for exactly one mapped display, 4 or 5 when the driver reports
            // pseudo large desktop, and 2 otherwise. For example, two controllers, no partner, two
            // mapped displays and the driver flag clear give 2.
            if ((numControllersInTheAdapter_ < 1) || (numControllersInTheAdapter_ > 2))
            {
                link_.Manner = -1;
            }
            else if (isWindowsMode)//most important is windows mode
            {
                link_.Manner = 1;
            }
            else if (1 == numOfMappedDisplays_)
            {
                // cloned or single
                link_.Manner = 0;
            }
            else
            {
                int checkResult = -1;
                // Returns 4 or 5 when driver info flag 4 is set, otherwise -1, which falls through
                // to manner 2.
                checkResult = GetPseudoLargeDesktop(demAdapterIndex_, numOfMappedDisplays_);

                if (-1 != checkResult)
                {
                    link_.Manner = checkResult;
                }
                else
                {
                    link_.Manner = 2;
                }
            }
        }

        //
        // Method to add the DAL adapter information to ACE data structure.
        // <returns>Controller status, 0 if otherwise </returns>
        // 
        private int GetControllerConfigFromDAL(int demAdapterIndex_, int numControllersInTheAdapter_, ref ControllerDataStruct controllerData0_, ref ControllerDataStruct controllerData1_, int flag_)
        {
            int dataStatus = 0;

            try
            {
                ControllerDataStruct[] controllerDataStructTmp = new ControllerDataStruct[2];

                Gdi32APIDI.CRTCOWNED diCrtcOwned = new Gdi32APIDI.CRTCOWNED();
                // The owned-CRTC bitmask decides which controllers this driver reports; an owned
                // value of 0b10 means only controller 1.
                DemDI.DIGetDisplayCrtcOwner(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref diCrtcOwned);

                int numOfOwnedCRTCs = GetNoOfTrueBitFromInt((int)diCrtcOwned.ulOwnedCRTCs);
                int numOfAvailableCRTCs = GetNoOfTrueBitFromInt((int)diCrtcOwned.ulAvailableCRTCs);

                // One slot per set bit; GetTrueBitPositionFromInt fills in the owned controller
                // indexes.
                int[] positionOfOwnedCRTCs = new int[numOfOwnedCRTCs];
                GetTrueBitPositionFromInt((int)diCrtcOwned.ulOwnedCRTCs, ref positionOfOwnedCRTCs); //get mutilple controller index in driver

                Gdi32APIDI.CONTROLLERCONFIG controllerConfig = new Gdi32APIDI.CONTROLLERCONFIG();
                Gdi32APIDI.CONTROLLERMODE controllerMode = new Gdi32APIDI.CONTROLLERMODE();
                // Output position in the two-slot scratch array; callers pass at most two
                // controllers, which keeps it within range.
                int count = 0;
                int enabledDisplays = 0;
                // Each controller index is checked against the owned positions.
                for (int i = 0; i < numControllersInTheAdapter_; i++)
                {
                    bool found = false;
                    for (int j = 0; j < numOfOwnedCRTCs; j++)
                    {
                        if (i == positionOfOwnedCRTCs[j])
                        {
                            found = true;
                            break;
                        }
                    }

                    // Owned controllers are always recorded. With flag 3, unowned controllers are
                    // recorded too, as disabled with DEMAdapterIndex -1, so both Cd slots get
                    // filled.
                    if (found || (3 == flag_))
                    {
                        if (found)
                        {
                            // The controller config is tried first, then the controller mode, to
                            // get the enabled-displays bitmask.
                            if (0 == DemDI.DIGetControllerConfig(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), i, ref controllerConfig))
                            {
                                enabledDisplays = (int)(controllerConfig.ulEnabledDisplays);
                            }
                            else if (0 == DemDI.DIGetControllerMode(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), i, ref controllerMode))
                            {
                                enabledDisplays = (int)(controllerMode.ulEnabledDisplays);
                            }

                            controllerDataStructTmp[count].ControllerIndex = i;
                            // A controller counts as enabled when its enabled-displays bitmask is
                            // nonzero.
                            controllerDataStructTmp[count].ControllerEnabled = (enabledDisplays > 0 ? true : false);
                            int numOfMapped = 0;
                            numOfMapped = GetNoOfTrueBitFromInt(enabledDisplays);
                            // MappedDisplay and DEMAdapterIndex are set only when at least one
                            // display is enabled; otherwise MappedDisplay stays null, which later
                            // loops treat as no mapping. For example, bitmask 0b0110 gives
                            // MappedDisplay {1, 2}.
                            if (0 != numOfMapped)
                            {
                                controllerDataStructTmp[count].MappedDisplay = new int[numOfMapped];
                                controllerDataStructTmp[count].NumOfMappedDisplays = numOfMapped;
                                GetTrueBitPositionFromInt(enabledDisplays, ref controllerDataStructTmp[count].MappedDisplay);
                                controllerDataStructTmp[count].DEMAdapterIndex = demAdapterIndex_;
                            }
                        }
                        else
                        {
                            controllerDataStructTmp[count].ControllerIndex = i;
                            controllerDataStructTmp[count].ControllerEnabled = false; // if no bit on that bit, it is off.
                            controllerDataStructTmp[count].DEMAdapterIndex = -1;
                        }
                        count++;
                        // The config struct is reset so the next controller's query starts from
                        // empty fields.
                        controllerConfig = new Gdi32APIDI.CONTROLLERCONFIG(); // reset before next iteration
                    }
                }

                // Slots never written keep default values, including ControllerIndex 0.
                controllerData0_ = controllerDataStructTmp[0];
                controllerData1_ = controllerDataStructTmp[1];

                // GetControllerModeInfoFromDAL fills its first argument with controller 0's mode
                // and its second with controller 1's. So if data0 holds controller 1, the
                // arguments are swapped: data1 receives controller 0's mode and data0 receives
                // controller 1's.
                if (0 == controllerData0_.ControllerIndex)
                {
                    GetControllerModeInfoFromDAL(demAdapterIndex_, ref controllerData0_.ModeInfo, ref controllerData1_.ModeInfo);
                }
                else
                {
                    GetControllerModeInfoFromDAL(demAdapterIndex_, ref controllerData1_.ModeInfo, ref controllerData0_.ModeInfo);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to get controller mode info.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        private int GetControllerModeInfoFromDAL(int demAdapterIndex_, ref DisplayModeInfoDataStruct theFirstControllerMode_, ref DisplayModeInfoDataStruct theSecondControllerMode_)
        {
            int dataStatus = 0;

            try
            {
                Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverInfo = new Gdi32APIDI.DI_ADAPTERDRIVERCONFIG();
                adapterDriverInfo.ulSize = (uint)Marshal.SizeOf(adapterDriverInfo);

                adapterDriverInfo.aDriverConfig0 = new Gdi32APIDI.DI_DRIVERCONFIG();
                adapterDriverInfo.aDriverConfig0.ulSize = (uint)Marshal.SizeOf(adapterDriverInfo.aDriverConfig0);

                adapterDriverInfo.aDriverConfig1 = new Gdi32APIDI.DI_DRIVERCONFIG();
                adapterDriverInfo.aDriverConfig1.ulSize = (uint)Marshal.SizeOf(adapterDriverInfo.aDriverConfig1);

                // Reads both driver configs; when the call fails, neither mode struct is touched.
                dataStatus = DemDI.DIGetAdapterDriverConfig(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref adapterDriverInfo);
                if (0 == dataStatus)
                {
                    // Controller 0 is bit 1 of a controllers vector; driver 0 is checked first.
                    // For example, vectors 1 and 2 take the first mode from driver 0 and the
                    // second from driver 1, while vector 3 on driver 0 gives both from driver 0.
                    if ((adapterDriverInfo.aDriverConfig0.ulControllersVector & 1) > 0)
                    {
                        GetModeFromDALMode(adapterDriverInfo.aDriverConfig0.sDriverMode, ref theFirstControllerMode_);
                    }
                    else if ((adapterDriverInfo.aDriverConfig1.ulControllersVector & 1) > 0)
                    {
                        GetModeFromDALMode(adapterDriverInfo.aDriverConfig1.sDriverMode, ref theFirstControllerMode_);
                    }

                    // Controller 1 is bit 2; if neither driver has it, the second mode struct
                    // keeps its previous content.
                    if ((adapterDriverInfo.aDriverConfig0.ulControllersVector & 2) > 0)
                    {
                        GetModeFromDALMode(adapterDriverInfo.aDriverConfig0.sDriverMode, ref theSecondControllerMode_);
                    }
                    else if ((adapterDriverInfo.aDriverConfig1.ulControllersVector & 2) > 0)
                    {
                        GetModeFromDALMode(adapterDriverInfo.aDriverConfig1.sDriverMode, ref theSecondControllerMode_);
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to fill the mode with DAL fetched Data.
        // 
        private void GetModeFromDALMode(Gdi32APIDI.DI_DEVMODE_INFO sourceStruct_, ref DisplayModeInfoDataStruct destStruct_)
        {
            // Orientation and position are not set here; the width, height, depth, frequency and
            // flags come straight from the driver mode with uint-to-int casts.
            destStruct_.XRes = (int)sourceStruct_.ulPelsWidth;
            destStruct_.YRes = (int)sourceStruct_.ulPelsHeight;
            destStruct_.ColourDepth = (int)sourceStruct_.ulBitsPerPixel;
            destStruct_.RefreshRate = (int)sourceStruct_.ulDisplayFrequency;
            destStruct_.ModeFlag = (int)sourceStruct_.ulModeFlags;
        }


        //
        // Method to convert the ACE mapping information to DAL adapter information.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        private int GenerateAdapterInfoFromACE(int demAdapterIndex_, PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_, ref Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverInfo_)
        {
            // Conditions below set this to -1; any -1 returns before the switch writes anything
            // into the driver config.
            int dataStatus = 0;
            int controllerNum = 0;  // the controllers have been converted to DAL
            // Holds the link manner from Link[0]; it stays -1 when Link is null.
            int singleLinkInfo = -1;
            int enabledControllerCount = 0;
            // Two slots; GenerateEnabledControllerIndexFromACE writes one slot per Cd entry, so a
            // Cd array longer than two throws, and the exception is rewrapped by the catch blocks.
            int[] enabledControllerSerialNo = new int[2];
            int modeContainerIndex = 0;


            try
            {
                // A null Cd skips everything and returns 0 with the config untouched.
                if (priretiaDMInfo_.Cd != null)
                {
                    controllerNum = priretiaDMInfo_.Cd.GetLength(0);
                    // At least two Cd entries are required; manner 1 and the OS step read Cd[1].
                    if (controllerNum <= 1)
                    {
                        dataStatus = -1;
                    }

                    if (priretiaDMInfo_.Link != null)
                    {
                        singleLinkInfo = priretiaDMInfo_.Link[0].Manner;
                    }
                    else
                    {
                        dataStatus = -1;
                    }

                    enabledControllerCount = GenerateEnabledControllerIndexFromACE(priretiaDMInfo_.Cd, ref enabledControllerSerialNo);
                    // Exactly one or two enabled controllers are accepted.
                    if ((enabledControllerCount > 2) || (enabledControllerCount <= 0))
                    {
                        dataStatus = -1;
                    }

                    // Any failure found above or in ValidControllerIndex stops the conversion
                    // here.
                    if (0 == dataStatus)
                    {
                        // Checked only when everything above passed: no controller index of 2 or
                        // more, at least one index in 0 to 1, and Cd[0] and Cd[1] not sharing the
                        // same valid index.
                        dataStatus = ValidControllerIndex(priretiaDMInfo_);
                    }
                    if (dataStatus != 0)
                        return dataStatus;

                    // Manners without a case, such as -1 or 3, leave the config without mappings
                    // and return 0.
                    switch (singleLinkInfo)
                    {
                        case 0:
                            // map the enabled controller to driver 0
                            if (1 != enabledControllerCount)
                            {
                                // Manner 0 requires exactly one enabled controller.
                                dataStatus = -1;
                            }
                            else
                            {
                                GenerateDriver0MappingFromACE(priretiaDMInfo_, ref adapterDriverInfo_);
                                // find out the controller mode, can not active the controller with dummy,otherwise CCC API will return error. 
                                for (int i = 0; i < controllerNum; i++)
                                {
                                    if ((priretiaDMInfo_.Cd[i].ControllerIndex >= 0)
                                        && (priretiaDMInfo_.Cd[i].ControllerEnabled))
                                    {
                                        modeContainerIndex = i;
                                        break;
                                    }
                                }

                                GenerateDALModeDataFromACE(priretiaDMInfo_.Cd[modeContainerIndex].ModeInfo, ref adapterDriverInfo_.aDriverConfig0.sDriverMode, ref adapterDriverInfo_.aDriverConfig0.ulRotationAngle);
                                // Driver 1 gets flag value 1 in every manner that maps only driver
                                // 0.
                                adapterDriverInfo_.aDriverConfig1.ulDrvCfgFlags = 1;
                            }
                            break;

                        case 2:
                            // Manner 2 puts all mapped controllers on driver 0 and always uses
                            // Cd[0]'s mode, whether or not that controller is enabled.
                            GenerateDriver0MappingFromACE(priretiaDMInfo_, ref adapterDriverInfo_);
                            GenerateDALModeDataFromACE(priretiaDMInfo_.Cd[0].ModeInfo, ref adapterDriverInfo_.aDriverConfig0.sDriverMode, ref adapterDriverInfo_.aDriverConfig0.ulRotationAngle);
                            adapterDriverInfo_.aDriverConfig1.ulDrvCfgFlags = 1;
                            break;
                        case 1:
                            // Manner 1 splits the controllers between the two drivers, each with
                            // its own mode and rotation angle.
                            GenerateDriver0And1MappingFromACE(priretiaDMInfo_, ref adapterDriverInfo_);
                            GenerateDALModeDataFromACE(priretiaDMInfo_.Cd[0].ModeInfo, ref adapterDriverInfo_.aDriverConfig0.sDriverMode, ref adapterDriverInfo_.aDriverConfig0.ulRotationAngle);
                            GenerateDALModeDataFromACE(priretiaDMInfo_.Cd[1].ModeInfo, ref adapterDriverInfo_.aDriverConfig1.sDriverMode, ref adapterDriverInfo_.aDriverConfig1.ulRotationAngle);
                            break;

                        case 4:
                        case 5:
                            // Config 3 is set to value 1 on the adapter before the mapping is
                            // built; its status is not part of the result.
                            EnabledPseudoLargeDesktop(demAdapterIndex_);
                            GenerateDriver0MappingFromACE(priretiaDMInfo_, ref adapterDriverInfo_);
                            GenerateDALModeDataFromACE(priretiaDMInfo_.Cd[0].ModeInfo, ref adapterDriverInfo_.aDriverConfig0.sDriverMode, ref adapterDriverInfo_.aDriverConfig0.ulRotationAngle);
                            adapterDriverInfo_.aDriverConfig1.ulDrvCfgFlags = 1;
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to generate the DAL driver0. Generate the setting for the driver0.
        // 
        private void GenerateDriver0MappingFromACE(PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_, ref Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverInfo_)
        {
            // Every Cd entry with a nonnegative index and a non-null mapping goes to driver 0. For
            // example, Cd[0] index 0 mapping {0, 2} and Cd[1] index 1 mapping {1} give a
            // controllers vector of 3 and display vectors [5, 2]. Values are added with +=, so a
            // repeated display index adds its bit twice.
            for (int i = 0, len1 = priretiaDMInfo_.Cd.GetLength(0); i < len1; i++)
            {
                if ((priretiaDMInfo_.Cd[i].ControllerIndex >= 0) && (priretiaDMInfo_.Cd[i].MappedDisplay != null))
                {
                    int controllerIndex = priretiaDMInfo_.Cd[i].ControllerIndex;    // CRTC #
                    // Math.Pow returns a double, which is cast to uint for the bit value.
                    adapterDriverInfo_.aDriverConfig0.ulControllersVector += (uint)(Math.Pow(2, controllerIndex));
                    for (int j = 0, len2 = priretiaDMInfo_.Cd[i].MappedDisplay.GetLength(0); j < len2; j++)
                    {
                        // Negative display indexes mark empty slots and are skipped.
                        if (priretiaDMInfo_.Cd[i].MappedDisplay[j] >= 0)
                        {
                            adapterDriverInfo_.aDriverConfig0.ulDisplaysVector[controllerIndex] += (uint)(Math.Pow(2, priretiaDMInfo_.Cd[i].MappedDisplay[j]));
                        }
                    }
                }
            }
        }

        //
        // Method to generate the DAL driver0 and driver1. It is used in 1+1 mode.
        // 
        private void GenerateDriver0And1MappingFromACE(PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_, ref Gdi32APIDI.DI_ADAPTERDRIVERCONFIG adapterDriverInfo_)
        {
            // Both Cd entries need a nonnegative controller index; otherwise neither driver config
            // is touched.
            if ((priretiaDMInfo_.Cd[0].ControllerIndex >= 0) && (priretiaDMInfo_.Cd[1].ControllerIndex >= 0))
            {
                // Each driver gets exactly one controller bit, Cd[0]'s for driver 0 and Cd[1]'s
                // for driver 1.
                adapterDriverInfo_.aDriverConfig0.ulControllersVector = (uint)(Math.Pow(2, priretiaDMInfo_.Cd[0].ControllerIndex));
                adapterDriverInfo_.aDriverConfig1.ulControllersVector = (uint)(Math.Pow(2, priretiaDMInfo_.Cd[1].ControllerIndex));

                // Display bits are added only when both entries have a mapping; if either is null,
                // the drivers get controllers but no displays.
                if ((priretiaDMInfo_.Cd[0].MappedDisplay != null) && (priretiaDMInfo_.Cd[1].MappedDisplay != null))
                {
                    int tmpLength = priretiaDMInfo_.Cd[0].MappedDisplay.GetLength(0);
                    // Recovers the controller index from the single-bit vector, so it equals
                    // Cd[0].ControllerIndex and selects the display vector slot.
                    int controllerIndex = GetTheFirstTrueBitPositionFromInt((int)adapterDriverInfo_.aDriverConfig0.ulControllersVector);
                    for (int i = 0; i < tmpLength; i++)
                    {
                        if (priretiaDMInfo_.Cd[0].MappedDisplay[i] >= 0)
                        {
                            adapterDriverInfo_.aDriverConfig0.ulDisplaysVector[controllerIndex] += (uint)(Math.Pow(2, priretiaDMInfo_.Cd[0].MappedDisplay[i]));
                        }
                    }

                    tmpLength = priretiaDMInfo_.Cd[1].MappedDisplay.GetLength(0);
                    // Same recovery for driver 1, giving Cd[1].ControllerIndex.
                    controllerIndex = GetTheFirstTrueBitPositionFromInt((int)adapterDriverInfo_.aDriverConfig1.ulControllersVector);
                    for (int i = 0; i < tmpLength; i++)
                    {
                        if (priretiaDMInfo_.Cd[1].MappedDisplay[i] >= 0)
                        {
                            adapterDriverInfo_.aDriverConfig1.ulDisplaysVector[controllerIndex] += (uint)(Math.Pow(2, priretiaDMInfo_.Cd[1].MappedDisplay[i]));
                        }
                    }
                }
            }
        }

        // check if any controller index >= 2 in ACE display
        private int ValidControllerIndex(PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo_)
        {
            // Returns -1 if any index is 2 or more, if no index lies in 0 to 1, or if Cd[0] and
            // Cd[1] share the same valid index. For example, {0, 1} gives 0, {-1, 0} gives 0, {1,
            // 1} gives -1 and {-1, -1} gives -1.
            int controllerNumWithoutNegativeValue = 0;
            int validFlag = 0;
            for (int i = 0, length = priretiaDMInfo_.Cd.GetLength(0); i < length; i++)
            {
                if (priretiaDMInfo_.Cd[i].ControllerIndex >= 2)
                {
                    validFlag = -1;
                }

                // Counts indexes 0 and 1; negative indexes mark unused controllers and are not
                // counted.
                if ((priretiaDMInfo_.Cd[i].ControllerIndex < 2) && (priretiaDMInfo_.Cd[i].ControllerIndex >= 0))
                {
                    controllerNumWithoutNegativeValue++;
                }
            }

            // two controllers with the same index are not valid
            if ((2 == controllerNumWithoutNegativeValue) && (priretiaDMInfo_.Cd[0].ControllerIndex == priretiaDMInfo_.Cd[1].ControllerIndex))
            {
                controllerNumWithoutNegativeValue = 0;
            }

            if (controllerNumWithoutNegativeValue <= 0)
            {
                validFlag = -1;
            }

            return validFlag;
        }

        //
        // Method to collect the indexes of the enabled controllers.
        // <returns> Number of enabled controllers </returns>
        // 
        private int GenerateEnabledControllerIndexFromACE(ControllerDataStruct[] cd_, ref int[] enabledControllerSerialNo_)
        {
            // Returns the number of enabled entries and writes their positions compacted from the
            // front, leaving -1 after them. For example, enabled flags {false, true} give [1, -1]
            // and return 1, while {true, true} give [0, 1] and return 2.
            int isEnabledCount = 0; // the number of controller which are enabled by ACE

            try
            {
                for (int i = 0; i < cd_.GetLength(0); i++)
                {
                    // Each slot is cleared before a possible write, so the tail holds -1.
                    enabledControllerSerialNo_[i] = -1;
                    if (cd_[i].ControllerEnabled)
                    {
                        enabledControllerSerialNo_[isEnabledCount] = i;
                        isEnabledCount++;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return isEnabledCount++;
        }

        //
        // Method to generate the DAL all mode information. 
        // 
        private void GenerateDALModeDataFromACE(DisplayModeInfoDataStruct sourceStruct_, ref Gdi32APIDI.DI_DEVMODE_INFO destStruct_, ref uint destAngle)
        {
            // Width, height, depth and frequency are cast to uint; negative values wrap.
            destStruct_.ulPelsWidth = (uint)sourceStruct_.XRes;
            destStruct_.ulPelsHeight = (uint)sourceStruct_.YRes;
            destStruct_.ulBitsPerPixel = (uint)sourceStruct_.ColourDepth;
            destStruct_.ulDisplayFrequency = (uint)sourceStruct_.RefreshRate;
            // The driver flag becomes 1 only when ModeFlag equals DM_INTERLACED exactly; any other
            // flag value becomes 0.
            destStruct_.ulModeFlags = (uint)((User32API.DM_INTERLACED == sourceStruct_.ModeFlag) ? 1 : 0);

            // Only 0, 90, 180 and 270 set an angle. Other values, such as a bitmask like 15 from
            // the LH mode list, leave destAngle unchanged.
            switch (sourceStruct_.Orientation)
            {
                case 0:
                    destAngle = ConstantsDI.DI_ROTATIONANGLE_UNROTATED;
                    break;
                // On LH, 90 degrees maps to the driver's 270 constant, mirroring
                // ConvertAceAngleToDriverAngle.
                case 90:
                    // windows rotation mode is opposite.
                    if (DemShare.IsLHOS)
                    {
                        destAngle = ConstantsDI.DI_ROTATIONANGLE_270;
                    }
                    else
                    {
                        destAngle = ConstantsDI.DI_ROTATIONANGLE_90;
                    }
                    break;
                case 180:
                    destAngle = ConstantsDI.DI_ROTATIONANGLE_180;
                    break;
                case 270:
                    if (DemShare.IsLHOS)
                    {
                        destAngle = ConstantsDI.DI_ROTATIONANGLE_90;
                    }
                    else
                    {
                        // windows rotation mode is opposite.
                        destAngle = ConstantsDI.DI_ROTATIONANGLE_270;
                    }
                    break;
            }
        }

        //
        // Method to pass the display boolean value to DAL. Convert one controller mapping. 
        // <returns> DAL display Mapping </returns>
        // 
        private int GenerateDALDisplaysVectorFromACEDisplayMapping(ControllerDisplaysMapping controllerDisplaysMapping_)
        {
            // Adds 2 to the power of each nonnegative display index. For example, {1, -1} gives 2
            // and {0, 2} gives 5. A null list gives 0, and a repeated index adds its bit twice.
            int dalDisplayVector = 0;
            try
            {

                if (controllerDisplaysMapping_.DisplayIndexList != null)
                {
                    for (int i = 0, len1 = controllerDisplaysMapping_.DisplayIndexList.GetLength(0); i < len1; i++)
                    {
                        if ((controllerDisplaysMapping_.DisplayIndexList != null) && (controllerDisplaysMapping_.DisplayIndexList[i] >= 0))
                        {
                            dalDisplayVector += (int)(Math.Pow(2, controllerDisplaysMapping_.DisplayIndexList[i]));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dalDisplayVector;
        }

        //
        // Method to pass the display boolean value to DAL. Convert all driverMapping. 
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        private int GenerateDALMappingFromACE(ControllerDisplaysMapping[] currentDriverMapping_, ref Gdi32APIDI.DI_DRIVER_MAP dalDriverMap_)
        {
            // Runs validation first. A failing or null mapping leaves the driver map empty and is
            // reported only through the returned status.
            int dataStatus = 0;

            try
            {
                dataStatus = ValidACEMappingInput(currentDriverMapping_);

                if ((0 == dataStatus) && (currentDriverMapping_ != null))
                {
                    for (int i = 0, len1 = currentDriverMapping_.GetLength(0); i < len1; i++)
                    {
                        if ((currentDriverMapping_[i].DisplayIndexList != null) && (currentDriverMapping_[i].ControllerIndex >= 0))
                        {
                            // Validation keeps the controller index below 2, inside the two-slot
                            // map. The byte cast keeps only displays 0 to 7. For example, entries
                            // controller 0 {0, 1} and controller 1 {2} give map [3, 4] and
                            // ucControllers 3.
                            dalDriverMap_.aucDisplayMap[currentDriverMapping_[i].ControllerIndex] = (byte)(GenerateDALDisplaysVectorFromACEDisplayMapping(currentDriverMapping_[i]));
                            // Controller bits are added, so the same controller index appearing
                            // twice adds its bit twice.
                            dalDriverMap_.ucControllers = (byte)(dalDriverMap_.ucControllers + (byte)(Math.Pow(2, currentDriverMapping_[i].ControllerIndex)));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to pass the display boolean value to DAL. Convert all driverMapping. 
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        private int GenerateDALMappingFromACE2(ControllerDisplaysMapping[] currentDriverMapping_, ref Gdi32APIDI.DI_DRIVER_MAP2 dalDriverMap_)
        {
            // Same rules as GenerateDALMappingFromACE; only the display map element type differs.
            int dataStatus = 0;

            try
            {
                dataStatus = ValidACEMappingInput(currentDriverMapping_);

                if ((0 == dataStatus) && (currentDriverMapping_ != null))
                {
                    for (int i = 0, len1 = currentDriverMapping_.GetLength(0); i < len1; i++)
                    {
                        if ((currentDriverMapping_[i].DisplayIndexList != null) && (currentDriverMapping_[i].ControllerIndex >= 0))
                        {
                            // The uint map receives the full display vector.
                            dalDriverMap_.aucDisplayMap[currentDriverMapping_[i].ControllerIndex] = (uint)(GenerateDALDisplaysVectorFromACEDisplayMapping(currentDriverMapping_[i]));
                            // Controller bits are built exactly as in the byte version.
                            dalDriverMap_.ucControllers = (byte)(dalDriverMap_.ucControllers + (byte)(Math.Pow(2, currentDriverMapping_[i].ControllerIndex)));
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to validate the ACE mapping input. 
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        // 
        private int ValidACEMappingInput(ControllerDisplaysMapping[] currentDriverMapping_)
        {
            // Returns -1 at the first entry with a controller index of 2 or more, or with a
            // display list longer than two; a null array passes with 0.
            int dataStatus = 0;

            try
            {
                if (currentDriverMapping_ != null)
                {
                    for (int i = 0, len1 = currentDriverMapping_.GetLength(0); i < len1; i++)
                    {
                        if (currentDriverMapping_[i].ControllerIndex >= 2)
                        {
                            dataStatus = -1;
                            break;
                        }
                        // A null display list passes here and is skipped by the mapping builders.
                        if ((currentDriverMapping_[i].DisplayIndexList != null) && (currentDriverMapping_[i].DisplayIndexList.GetLength(0) > 2))
                        {
                            dataStatus = -1;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to find if this is a Pseudo large desktop case. Otherwise -1.
        // <returns> Link manner, -1 if not pseudo </returns>
        private int GetPseudoLargeDesktop(int demAdapterIndex_, int numOfMappedDisplays_)
        {
            // Returns -1 unless driver info flag 4 is set. When it is set, a mode taller than it
            // is wide gives 4, and any other shape gives 5. For example, 1280x2048 gives 4,
            // 2560x1024 gives 5, and a square mode gives 5.
            int pseudo = -1;
            try
            {
                Gdi32APIDI.DRIVERINFO driverInfo = new Gdi32APIDI.DRIVERINFO();
                driverInfo.ulSize = (uint)Marshal.SizeOf(driverInfo);
                DemDI.DIGetAdapterDriverInfo(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref driverInfo);

                if ((driverInfo.ulFlags & 4u) > 0)
                {
                    DisplayModeInfoDataStruct modeInfo = new DisplayModeInfoDataStruct();
                    // Uses the current mode from GetPRIRETIAModeInfo, which falls back to OS
                    // settings when the rotation query fails.
                    GetPRIRETIAModeInfo(demAdapterIndex_, ref modeInfo);
                    if (modeInfo.YRes > modeInfo.XRes)
                    {
                        pseudo = 4;
                    }
                    else
                    {
                        pseudo = 5;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return pseudo;
        }

        //
        // Method to enable pseudo large desktop.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        // 
        private int EnabledPseudoLargeDesktop(int demAdapterIndex_)
        {
            int dataStatus = 0;

            try
            {
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                // Writes config 3 with value 1 to the adapter.
                adapterConfig.ulConfig = 3;
                adapterConfig.ulValue = 1;
                dataStatus = DemDI.DISetAdapterConfig(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), adapterConfig);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        /// <summary>
        /// Converts the driver angle to degrees before comparing. Unknown driver angles map to 0,
        /// so a request for 0 degrees then reports no change.
        /// </summary>
        private bool IsPRIRETIARotatedAngleChanged(int currentDriverAngle_, int newACEAngle_)
        {
            int aceCurrentAngle = 0;

            ConvertDriverAngleToACEAngle(ref aceCurrentAngle, (uint)currentDriverAngle_);

            if (aceCurrentAngle == newACEAngle_)
            {
                return false;
            }
            return true;
        }

        // Disables or restores the dynamic pruning of the adapter
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        private int SetDALDyanmicPrunning(int demAdapterIndex, bool disablePrunning)
        {
            int dataStatus = 0;

            try
            {
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                // Config 21 gets value 1 when pruning is to be disabled and 0 to restore it.
                adapterConfig.ulConfig = 21;
                adapterConfig.ulValue = (uint)(disablePrunning ? 1 : 0);

                dataStatus = DemDI.DISetAdapterConfig(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), adapterConfig);
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        // convert the DAL  angle value to ACE angle value
        private void ConvertDriverAngleToACEAngle(ref int aceAngle_, uint driverAngle_)
        {
            // On LH the driver's 90 and 270 constants are exchanged, so DI_ROTATIONANGLE_90
            // becomes 270 degrees. With the inverse converter below, 0, 90, 180 and 270 survive a
            // round trip on both OS kinds, and unknown angles become 0.
            switch (driverAngle_)
            {
                case (ConstantsDI.DI_ROTATIONANGLE_UNROTATED):
                    aceAngle_ = 0;
                    break;
                case (ConstantsDI.DI_ROTATIONANGLE_90):
                    if (DemShare.IsLHOS)
                    {
                        aceAngle_ = 270;
                    }
                    else
                    {
                        aceAngle_ = 90;
                    }
                    break;
                case (ConstantsDI.DI_ROTATIONANGLE_180):
                    aceAngle_ = 180;
                    break;
                case (ConstantsDI.DI_ROTATIONANGLE_270):
                    if (DemShare.IsLHOS)
                    {
                        aceAngle_ = 90;
                    }
                    else
                    {
                        aceAngle_ = 270;
                    }
                    break;
                default:
                    aceAngle_ = 0;
                    break;
            }
        }

        // Convert from ACE angle value to DAL angle value
        private void ConvertAceAngleToDriverAngle(ref uint driverAngle_, int aceAngle_)
        {
            // Inverse of the converter above. Values other than 0, 90, 180 and 270, such as 45 or
            // a bitmask, become unrotated.
            switch (aceAngle_)
            {
                case (0):
                    driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_UNROTATED;
                    break;
                case (90):
                    if (DemShare.IsLHOS)
                    {
                        driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_270;
                    }
                    else
                    {
                        driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_90;
                    }
                    break;
                case (180):
                    driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_180;
                    break;
                case (270):
                    if (DemShare.IsLHOS)
                    {
                        driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_90;
                    }
                    else
                    {
                        driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_270;
                    }
                    break;
                default:
                    driverAngle_ = ConstantsDI.DI_ROTATIONANGLE_UNROTATED;
                    break;
            }
        }

        //
        // Method to trigger a mode switch with the change notification hidden via Control Interface.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        private int DoHideModeSwitch(int demAdapterIndex_)
        {
            int dataStatus = 0;
            try
            {
                User32API.DEVMODE device = new User32API.DEVMODE();
                device.dmSize = (short)Marshal.SizeOf(device);
                AdapterInformation.GetDeviceName(demAdapterIndex_);

                if (0 == dataStatus)
                {
                    // Hides the change notification, runs the normal mode switch, then unhides it.
                    // If hiding fails, the switch still runs and the hide failure is returned; on
                    // success, the unhide status is returned.
                    dataStatus = DemCI.CIHideModeChange(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), true);

                    if (dataStatus != 0)
                    {
                        DoNormalModeSwitch(demAdapterIndex_);
                    }
                    else
                    {
                        // The switch runs while the notification is hidden; its own status is not
                        // part of the result.
                        DoNormalModeSwitch(demAdapterIndex_);
                        dataStatus = DemCI.CIHideModeChange(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), false);
                    }
                }
            }
            catch (System.Exception e)
            {
                dataStatus = -1;
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to trigger Display Mode ChangeNotification GUI.
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        //
        private int DoNormalModeSwitch(int demAdapterIndex_)
        {
            // Delegates to DemShare using the adapter's OS device name.
            DemShare shareFunctions = new DemShare();
            String displayName = AdapterInformation.GetDeviceName(demAdapterIndex_);
            return shareFunctions.DoNormalModeSwitch(displayName);
        }

        //
        // Method to get the display name from original DDC info. 
        // <returns> DemStatusdata_ Status, 0 if otherwise </returns>
        // 
        private int GetDisplayDeviceNameFromDDCInfo(int demAdapterIndex_, int displayIndex_, out string displayDeviceName_)
        {
            int dataStatus = 0;
            // The name stays "Default" when the DDC query fails or the display reports no DDC
            // support.
            displayDeviceName_ = "Default";  // unknown monitor as default.
            try
            {
                Gdi32APIDI.DISPLAYDDCINFO diDisplayDdcInfoValueObject = new Gdi32APIDI.DISPLAYDDCINFO();
                diDisplayDdcInfoValueObject.ulSize = (uint)Marshal.SizeOf(diDisplayDdcInfoValueObject);
                
                dataStatus = DemDI.DIGetDDCInfo(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), displayIndex_, ref diDisplayDdcInfoValueObject);
            
                if ((0 == dataStatus) && (0 != diDisplayDdcInfoValueObject.ulSupportsDDC))
                {
                    displayDeviceName_ = diDisplayDdcInfoValueObject.cDisplayName;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return dataStatus;
        }

        //
        // Method to count the displays mapped to all controllers.
        // <returns> Number of mapped displays </returns>
        //
        private int GetNoOfMappedDisplays(PRIRETIADisplaysManagerInfoDataStruct priretiaDMInfo)
        {
            // Counts nonnegative indexes across all mappings. For example, Cd[0] {0, 2} and Cd[1]
            // {-1} give 2; a null Cd gives 0.
            int numberOfDisplays = 0;

            try
            {
                if (priretiaDMInfo.Cd != null)
                {
                    foreach (ControllerDataStruct cds in priretiaDMInfo.Cd)
                    {
                        if (cds.MappedDisplay != null)
                        {
                            foreach (int i in cds.MappedDisplay)
                            {
                                if (i >= 0)
                                {
                                    numberOfDisplays++;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return numberOfDisplays;
        }

        /// <summary>
        /// Method to check if an adapter capability is supported.
        /// </summary>
        /// <param name="demAdapterIndex_">DEM adapter index</param>
        /// <param name="configType_">Type of configuration to check.</param>
        /// <returns>Returns true if the config is supported; otherwise returns false.</returns>
        public bool CheckAdapterConfig(int demAdapterIndex_, uint configType_)
        {
            // Public so the support checks can reuse it. True only for status 0 with value 1, so
            // any other value, such as 2, also gives false.
            bool result = false;

            try
            {
                Gdi32APIDI.ADAPTERCONFIG adapterConfig = new Gdi32APIDI.ADAPTERCONFIG();
                adapterConfig.ulSize = (uint)Marshal.SizeOf(adapterConfig);
                adapterConfig.ulConfig = configType_;
                // The five reserved uints are allocated before the struct is passed to the driver.
                adapterConfig.ulReserved = new uint[5];

                int dataStatus = DemDI.DIGetAdapterConfig(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref adapterConfig);

                if (0 == dataStatus && 1 == adapterConfig.ulValue)
                {
                    result = true;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(e.Message);
            }

            return result;
        }

        /// <summary>
        /// Checked only when GDI rotation is not supported; otherwise it returns false, and manner
        /// 1 uses plain OS mode changes. The first adapter is checked first; the partner is read
        /// only if the first shows no change or cannot be read.
        /// </summary>
        private bool GetPRIRETIARotationAngleChanged(int demAdapterIndex_, int firstNewAngle_, int demAdapterIndexAssociated_, int secondNewAngle_)
        {
            bool result = false;

            if (!IsGDIRotationSupported(demAdapterIndex_))
            {
                Gdi32APICI.CIROTATION rotationInCI = new Gdi32APICI.CIROTATION();
                rotationInCI.ulSize = (uint)Marshal.SizeOf(rotationInCI);

                int dataStatus = DemCI.CIGetRotation(demAdapterIndex_, AdapterInformation.GetDeviceName(demAdapterIndex_), ref rotationInCI);
                if (0 == dataStatus)
                {
                    result = IsPRIRETIARotatedAngleChanged((int)rotationInCI.ulRotationAngle, firstNewAngle_);
                }

                if (!result)
                {
                    // Reuses the same rotation struct for the partner adapter's query.
                    dataStatus = DemCI.CIGetRotation(demAdapterIndexAssociated_, AdapterInformation.GetDeviceName(demAdapterIndexAssociated_), ref rotationInCI);
                    if (0 == dataStatus)
                    {
                        result = IsPRIRETIARotatedAngleChanged((int)rotationInCI.ulRotationAngle, secondNewAngle_);
                    }
                }
            }
            return result;
        }

        //Get PruningMode registry key value for load optimization in get possible mode list
        private int GetPruningModeKey(int demAdapterIndex, ref int keyValue)
        {
            // Reads the adapter's PruningMode DWORD through the control interface; a failed read
            // forces keyValue to 1. The LH mode reader ignores the returned read status.
            int RegReadState = 0;

            try
            {
                RegReadState = DemCI.CIGetRegistryDWordValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, "", "PruningMode", ref keyValue);
            }
            catch (Exception e)
            {
                throw new System.Exception(e.Message);
            }

            if (0 != RegReadState)
            {
                //Registry read failed, set it to default value(1)
                keyValue = 1;
            }

            return RegReadState;
        }

        #endregion
    }
}
