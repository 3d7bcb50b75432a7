/*
 * Reads and writes CRT monitor adjustments through the DemDI driver interface for one adapter and
 * display. Reading loads the display info, then the display config, then the display caps, and
 * merges them per setting: ranges come from the info, the current value from the config, and
 * adjustability from a caps bit. Writing reads the current config, overwrites the seven CRT fields
 * and writes the whole struct back. The class also reads DDC data, reads and writes display
 * limits, and lists the resolutions a controller reports. Each public method returns an int status
 * where 0 means success, and turns any exception into a plain System.Exception that keeps only the
 * message.
 */
using System;
using System.Collections.Generic;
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
    public class DeviceCRTSettings_0601 : DemDeviceBase, IDEMDeviceCRTSettings_0601
    {
        /// <summary>
        /// DeviceCRTSettings_0601 constructor
        /// This constructor will create DemDriverDI/DemDriverCI objects
        /// </summary>
        /// <param name="demDITemp">ref DemDriverDI object</param> 
        /// <param name="demCITemp">ref DemDriverCI object</param> 
        /// <param name="adapterInformation">reference to adpater information</param> 
        public DeviceCRTSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)         
        {            
        }

        /// <summary>
        /// Get CRT Display Data And Info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter index</param>
        /// <param name="displayIndex">Display index of a adapter</param>
        /// <param name="crtInfo">output: CRTInfo</param>       
        /// <returns>0/1</returns>
        [CLSCompliant(false)]
        public int GetCRTDisplayDataAndInfo(int demAdapterIndex, 
                                            int displayIndex,
                                            ref CRTInfoStruct crtInfo)          //out
        {
            // Each later step runs only while nRet is still 0, so the first nonzero driver status
            // is the one returned and the remaining steps are skipped.
            int nRet = 0;
            // crtInfo is replaced with a default struct first, so when any driver call fails the
            // caller gets zeroed fields rather than the values it passed in.
            crtInfo = new CRTInfoStruct();

            //
            // get display info, config and caps from driver
            //
            Gdi32APIDI.DISPLAYINFO displayInfo = new Gdi32APIDI.DISPLAYINFO();
            Gdi32APIDI.DISPLAYCONFIG displayConfig = new Gdi32APIDI.DISPLAYCONFIG();  
            Gdi32APIDI.DISPLAYCAPS displayCaps = new Gdi32APIDI.DISPLAYCAPS();
            // demAdapterIndex is passed by value to the private overload, so adapterId still holds
            // the same value when the caps query uses it.
            int adapterId = demAdapterIndex;    // backup demAdapterIndex
            try
            {
                // Because this call passes ref DISPLAYINFO and ref DISPLAYCONFIG, it resolves to
                // the private overload below, which fills both structs and stops after the info
                // read if that read fails.
                nRet = GetCRTDisplayDataAndInfo(demAdapterIndex,
                                                displayIndex,
                                                ref displayInfo,
                                                ref displayConfig);

                // Caps are queried only after info and config both succeeded. Each item below then
                // masks caps.ulConfig with its own flag: any nonzero result marks the item
                // adjustable, and 0 marks it fixed. The four size and position items use the int
                // overload of GetOneSingleItem, and the three sync items use the bool overload.
                if (nRet == 0)
                    nRet = GetDisplayCaps(adapterId,
                                          displayIndex,
                                          ref displayCaps);
                //
                // save display info into CRT info
                //
                if (nRet == 0)
                {                                                                            
                    // ScreenSizeVertical
                    GetOneSingleItem(ref crtInfo.ScreenSizeVertical,
                                       displayInfo.ScreenSizeVertical,
                                       displayConfig.lScreenSizeVertical,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTVerticalSize);

                    // ScreenSizeHorizontal
                    GetOneSingleItem(ref crtInfo.ScreenSizeHorizontal,
                                       displayInfo.ScreenSizeHorizontal,
                                       displayConfig.lScreenSizeHorizontal,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTHorizontalSize);

                    // ScreenPosVertical
                    GetOneSingleItem(ref crtInfo.ScreenPosVertical,
                                       displayInfo.ScreenPosVertical,
                                       displayConfig.lScreenPosVertical,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTVerticalPosition);

                    // ScreenPosHorizontal
                    GetOneSingleItem(ref crtInfo.ScreenPosHorizontal,
                                       displayInfo.ScreenPosHorizontal,
                                       displayConfig.lScreenPosHorizontal,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTHorzontalPosition);
                } //-------// if (nRet == 0)           

                //
                // save display config into CRT info
                //
                if (nRet == 0)
                {                                        
                    // HorizontalSync
                    GetOneSingleItem(ref crtInfo.HorizontalSync,
                                       displayInfo.HorizontalSync,
                                       displayConfig.lHorizontalSync,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTHorzontalSync);

                    // VerticalSync
                    GetOneSingleItem(ref crtInfo.VerticalSync,
                                       displayInfo.VerticalSync,
                                       displayConfig.lVerticalSync,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTVerticalSync);

                    // CompositeSync
                    GetOneSingleItem(ref crtInfo.CompositeSync,
                                       displayInfo.CompositeSync,
                                       displayConfig.lCompositeSync,
                                       displayCaps.ulConfig & (uint)Gdi32APIDI.DISPLAYCAPS_CONFIG.ConfigCRTCompositeSync);
                } //-------// if (nRet == 0)
            } //-----// try
            catch (System.Exception ex)
            {
                // The rethrown exception is always the base System.Exception type, so callers
                // cannot catch the original exception type, and only its message text is carried
                // over.
                throw new System.Exception(ex.Message);
            } //-------// catch
            
            // This is 0 only when the info, config and caps reads all succeeded; in every other
            // case crtInfo keeps its default contents.
            return nRet;
        } //-----// GetCRTDisplayDataAndInfo()

        /// <summary>
        /// Set CRT Display Data And Info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter index</param>
        /// <param name="displayIndex">Display index of a adapter</param>
        /// <param name="crtInfo">input: CRTInfo</param>       
        /// <returns>0/1</returns>
        [CLSCompliant(false)]
        public int SetCRTDisplayDataAndInfo(int demAdapterIndex, 
                                            int displayIndex,
                                            CRTInfoStruct crtInfo)
        {
            // nRet carries the status of the config read and, when that succeeds, the status of
            // the write that follows.
            int nRet = 0;

            try
            {
                //
                // get currect display config from DI
                //
                Gdi32APIDI.DISPLAYCONFIG displayConfig = new Gdi32APIDI.DISPLAYCONFIG();  
                // The current config is read first so that any DISPLAYCONFIG fields this method
                // does not assign are written back with the values the driver reported. This is a
                // read-modify-write.
                nRet = GetCRTDisplayConfig(demAdapterIndex, 
                                           displayIndex, 
                                           ref displayConfig);    
                // ulSize is set to the marshaled size of the managed struct before the write,
                // whatever value the read left in it.
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig);
                //
                // set adjustable/modified display config settings to DI
                //
                if (nRet == 0)
                {
                    // Only CurrentValue is taken from each item. Min, Max, Step, Default and
                    // Adjustable in crtInfo are ignored here, and no range check is made before
                    // the values reach the driver.
                    displayConfig.lScreenSizeVertical = crtInfo.ScreenSizeVertical.CurrentValue;
                    displayConfig.lScreenSizeHorizontal = crtInfo.ScreenSizeHorizontal.CurrentValue;
                    displayConfig.lScreenPosVertical = crtInfo.ScreenPosVertical.CurrentValue;
                    displayConfig.lScreenPosHorizontal = crtInfo.ScreenPosHorizontal.CurrentValue;

                    // Sync booleans become exactly 1 or 0. The read path treats any value above 0
                    // as true, so a driver value of 2 reads back as true and is written back as 1.
                    displayConfig.lHorizontalSync = crtInfo.HorizontalSync.CurrentValue ? 1 : 0;
                    displayConfig.lVerticalSync = crtInfo.VerticalSync.CurrentValue ? 1 : 0;
                    displayConfig.lCompositeSync = crtInfo.CompositeSync.CurrentValue ? 1 : 0;

                    // Passing DISPLAYCONFIG by value selects the private overload, which sizes the
                    // struct again and calls DISetDisplayConfig. It is reached only when the
                    // config read succeeded.
                    nRet = SetCRTDisplayDataAndInfo(demAdapterIndex, 
                                                    displayIndex, 
                                                    displayConfig);
                } // if (nRet == 0)
            }  //-------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //---------// catch

            // When the read fails, no write is attempted and the read status is returned.
            return nRet;
        } //-----// SetCRTDisplayDataAndInfo()

        /// <summary>
        /// Get CRT DDC info
        /// </summary>
        /// <param name="demAdapterIndex">Dem AdapterIndex</param>
        /// <param name="displayIndex">Display Index</param>
        /// <param name="retStruct">output</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public int GetCRTDDCInfo(int demAdapterIndex, 
                                 int displayIndex, 
                                 ref CRTDDCStruct retStruct)
        {
            Gdi32APIDI.DISPLAYDDCINFO displayDDCInfo = new Gdi32APIDI.DISPLAYDDCINFO();
            
            // GetDDCInfo is a base-class helper; it fills displayDDCInfo and returns the driver
            // status.
            int nRet = GetDDCInfo(demAdapterIndex, displayIndex, ref displayDDCInfo);

            // retStruct is a ref parameter and is left exactly as the caller passed it when the
            // DDC read fails.
            if (nRet == 0)
            {
                // Any nonzero ulSupportsDDC counts as supported.
                retStruct.Supported = (displayDDCInfo.ulSupportsDDC == 0) ? false : true;
                retStruct.DisplayName = displayDDCInfo.cDisplayName;
                // The uint values are cast to int; in an unchecked context a value above
                // int.MaxValue becomes negative.
                retStruct.MaxResolutionX = (int)displayDDCInfo.ulMaxHResolution;
                retStruct.MaxResolutionY = (int)displayDDCInfo.ulMaxVResolution;
                retStruct.MaxRefreshRate = (int)displayDDCInfo.ulMaxRefresh;
            }

            return nRet;
        } //------// GetCRTDDCInfo()
        
        /// <summary>
        /// Get CRT Display Limits Info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter index</param>
        /// <param name="displayIndex">Display index of a adapter</param>
        /// <param name="displayLimitsInfo">output infor</param>              
        /// <returns>0/1:ok/fail</returns>
        [CLSCompliant(false)]
        public int GetCRTDisplayLimitsInfo(int demAdapterIndex, 
                                           int displayIndex,
                                           out CRTDisplayLimitsInfoStruct displayLimitsInfo)
        {
            int nRet = 0;
            // An out parameter must be assigned on every path, and the fresh struct means a failed
            // read returns all fields as zero.
            displayLimitsInfo = new CRTDisplayLimitsInfoStruct();                        
            //
            // 1) get limited resolutions/refresh rate from DI
            //
            Gdi32APIDI.DISPLAYLIMITS DisplayLimitsInfo = new Gdi32APIDI.DISPLAYLIMITS();            
            // The driver struct is sized before the call; the same pattern is used before every
            // direct DemDI call in this file.
            DisplayLimitsInfo.ulSize = (uint)Marshal.SizeOf(DisplayLimitsInfo);
            try
            {
                // The device name is looked up from AdapterInformation for the same adapter index
                // on each call rather than cached.
                nRet = DemDI.DIGetDisplayLimits(demAdapterIndex, 
                                                AdapterInformation.GetDeviceName(demAdapterIndex), 
                                                displayIndex, 
                                                ref DisplayLimitsInfo);
                //
                // 2) update device data with data retrieved from DI
                //
                if (nRet == 0)
                {                    
                    displayLimitsInfo.MaxResolutionX = (int)DisplayLimitsInfo.ulMaxHResolution;
                    displayLimitsInfo.MaxResolutionY = (int)DisplayLimitsInfo.ulMaxVResolution;
                    displayLimitsInfo.MaxRefreshRate = (int)DisplayLimitsInfo.ulMaxRefresh;
                    
                    // The override flag is copied as an int without being reduced to 0 or 1.
                    displayLimitsInfo.UsePRIRETIAOverride = (int)DisplayLimitsInfo.ulUsePRIRETIAOverride;
                }//-------// if (nRet == 0)
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }//-----// catch            
            
            // 0 means displayLimitsInfo holds the driver values; any other value leaves it zeroed.
            return nRet;
        } //-----// GetCRTDisplayLimitsInfo()

        /// <summary>
        /// Set CRT Display Limits Info
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter index</param>
        /// <param name="displayIndex">Display index of a adapter</param>
        /// <param name="displayLimitsInfo">input info</param>              
        /// <returns>0/1:ok/fail</returns>
        [CLSCompliant(false)]
        public int SetCRTDisplayLimitsInfo(int demAdapterIndex, 
                                           int displayIndex,
                                           CRTDisplayLimitsInfoStruct displayLimitsInfo)
        {
            int nRet = 0;
            //
            // update device data
            //
            Gdi32APIDI.DISPLAYLIMITS displayLimits = new Gdi32APIDI.DISPLAYLIMITS();                                    
            displayLimits.ulSize = (uint)Marshal.SizeOf(displayLimits);
            // The int to uint casts are unchecked, so a negative input such as -1 reaches the
            // driver as 4294967295.
            displayLimits.ulMaxHResolution = (uint)displayLimitsInfo.MaxResolutionX;
            displayLimits.ulMaxVResolution = (uint)displayLimitsInfo.MaxResolutionY;                    
            displayLimits.ulMaxRefresh = (uint)displayLimitsInfo.MaxRefreshRate;
            displayLimits.ulUsePRIRETIAOverride = (uint)displayLimitsInfo.UsePRIRETIAOverride;
            
            // set data to DI
            try
            {
                // The limits struct is passed by value, so nothing the driver writes into it comes
                // back here.
                nRet = DemDI.DISetDisplayLimits(demAdapterIndex, 
                                                AdapterInformation.GetDeviceName(demAdapterIndex), 
                                                displayIndex, 
                                                displayLimits);
            } //------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } // -----// catch

            // The status from DISetDisplayLimits is returned unchanged; nothing is read back to
            // confirm the new limits.
            return nRet;
        } //-----// SetCRTDisplayLimitsInfo()

        /// <summary>
        /// Get CRT controller Supported Resolution
        /// the resolution in UnsupportedModeInfoList in ControllerSupportedResolution when controllerIndex == 0
        /// </summary>
        /// <param name="demAdapterIndex">Dem Adapter index</param>
        /// <param name="controllerIndex">controller Index</param>
        /// <param name="displayIndexList">display index list</param>        
        /// <param name="resolutionInfo">out supported resolution info</param>              
        /// <returns>0(ok)/other(fail)</returns>
        [CLSCompliant(false)]
        public int GetCRTControllerSupportedResolution(int demAdapterIndex,
                                                       int controllerIndex,
                                                       int[] displayIndexList,
                                                       out CRTControllerResolutionInfoStruct[] resolutionInfo) //ControllerSupportedResolution
        {
            // resolutionInfo stays null on the early error returns below; it becomes an array only
            // once enumeration has run.
            resolutionInfo = null;
            int nRet = 0;
            // displayFlag stays 0 when the list starts with -1 or when IsTheSameElementInArray
            // returns true; otherwise GetSumOfPowerTwo supplies it.
            int displayFlag = 0;
            int mode_index = 0;
            
            resolutionInfo = null;

            // check input and set up flags for DI API call
            if (controllerIndex < -1)
                nRet = -6; // ADL_ERR_INVALID_CONTROLLER_INDEX
            else if (displayIndexList[0] == -1)
                displayFlag = 0;
            else if (!IsTheSameElementInArray(displayIndexList))
                displayFlag = GetSumOfPowerTwo(displayIndexList);

            // A negative flag from GetSumOfPowerTwo is reported as -7. The list checks above sit
            // outside the try block, so a null or empty displayIndexList throws its original
            // exception. When controllerIndex is below -1, the list is never read.
            if (nRet == 0 && displayFlag < 0)
                nRet = -7;  // ADL_ERR_INVALID_DISPLAY_INDEX
            // if something wrong then return the error code
            if (nRet != 0)
                return nRet;

            // check list length and if valid then continue
            Gdi32APIDI.CONTROLLERVIEW controllerView = new Gdi32APIDI.CONTROLLERVIEW();
            // The same CONTROLLERVIEW struct is sized once and reused for every mode index, and
            // each copy is stored in the list.
            controllerView.ulSize = (uint)Marshal.SizeOf(controllerView);
            
            //
            // 3) get supported resolution info for all views related to controller
            //
            List<Gdi32APIDI.CONTROLLERVIEW> controllerViewList = new List<Gdi32APIDI.CONTROLLERVIEW>();
            try
            {
                // Modes are requested from index 0 upward until the driver returns a nonzero
                // status or a view fails the sanity test.
                while (nRet == 0)
                {
                    nRet = DemDI.DIGetControllerView(demAdapterIndex, 
                                                     AdapterInformation.GetDeviceName(demAdapterIndex), 
                                                     controllerIndex, 
                                                     mode_index, 
                                                     displayFlag,
                                                     ref controllerView);
                    if (nRet == 0)
                    {
                        // The view is added before it is tested, so the entry that ends
                        // enumeration is still kept. For example, 1024x768 at 60 followed by 0x0
                        // at 0 gives a list of two entries.
                        controllerViewList.Add(controllerView);
                        // A width or height of 30 or less, or a refresh rate of 0 or 1, sets nRet
                        // to -1 and ends the loop after this entry.
                        if (controllerView.lViewResolutionCx <= 30 || controllerView.lViewResolutionCy <= 30 ||controllerView.ulRefreshRate <= 1)
                            nRet = -1;

                        // The break happens after index 1001 has been added, so the list holds at
                        // most 1002 views.
                        if (mode_index > 1000) { break; }
                    }
                    // The index also advances after a failed call, but the loop condition then
                    // ends enumeration.
                    mode_index++;
                } //---------// while (nRet == 0)

                // return only valid resolution settings
                resolutionInfo = new CRTControllerResolutionInfoStruct[controllerViewList.Count];
                // The array is sized from the list and can have length 0; each entry copies only
                // width, height and refresh rate.
                for (int index = 0; index < controllerViewList.Count; index++ )
                {
                    resolutionInfo[index].ResolutionX = controllerViewList[index].lViewResolutionCx;
                    resolutionInfo[index].ResolutionY = controllerViewList[index].lViewResolutionCy;
                    resolutionInfo[index].RefreshRate = (int)controllerViewList[index].ulRefreshRate;                    
                } // for index
            } //----------// try
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            } //--------// catch

            // An empty list returns -1 with resolutionInfo set to an empty array rather than null.
            if (controllerViewList.Count <= 0)
                return -1;   // failt to read resolution list

            // The status that ended enumeration is discarded; any non-empty list counts as
            // success.
            return 0;
        } //-----// GetCRTControllerSupportedResolution()
       
        #region Private methods
        //
        // Private methods
        //
        private int GetCRTDisplayDataAndInfo(int demAdapterIndex,
                                             int displayIndex,
                                             ref Gdi32APIDI.DISPLAYINFO displayInfo,
                                             ref Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            int nRet = 0;

            try
            {
                //
                // Load display info from DI
                //
                displayInfo = new Gdi32APIDI.DISPLAYINFO();
                // displayInfo is rebuilt and sized here, so the struct the caller passes in is
                // never sent to the driver.
                displayInfo.ulSize = (uint)Marshal.SizeOf(displayInfo);
                nRet = DemDI.DIGetDisplayInfo(demAdapterIndex, 
                                              AdapterInformation.GetDeviceName(demAdapterIndex), 
                                              displayIndex, 
                                              ref displayInfo);
                //
                // Load display config from DI if display info is loaded
                //
                displayConfig = new Gdi32APIDI.DISPLAYCONFIG();  
                // The config struct is reset and sized even when the info read failed, so the
                // caller's ref always receives a fresh struct.
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig);
                // Config is loaded only after info succeeds, so the caller can trust both structs
                // only when the returned value is 0.
                if (nRet == 0)                
                    nRet = DemDI.DIGetDisplayConfig(demAdapterIndex, 
                                                    AdapterInformation.GetDeviceName(demAdapterIndex), 
                                                    displayIndex, 
                                                    ref displayConfig);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

            return nRet;
        } //-------// GetCRTDisplayDataAndInfo()

        /// <summary>
        /// Reads only DISPLAYCONFIG. The write path uses it because it needs neither the info
        /// ranges nor the caps.
        /// </summary>
        private int GetCRTDisplayConfig(int demAdapterIndex, 
                                        int displayIndex,
                                        ref Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            int nRet = 0;

            try
            {
                displayConfig = new Gdi32APIDI.DISPLAYCONFIG();  
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig);
                nRet = DemDI.DIGetDisplayConfig(demAdapterIndex, 
                                                AdapterInformation.GetDeviceName(demAdapterIndex), 
                                                displayIndex, 
                                                ref displayConfig);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            return nRet;            
        } //-----// GetCRTDisplayConfig()

        /// <summary>
        /// Receives its own copy of the config, sizes it and hands it to DISetDisplayConfig; the
        /// driver status is returned unchanged.
        /// </summary>
        private int SetCRTDisplayDataAndInfo(int demAdapterIndex, 
                                             int displayIndex,
                                             Gdi32APIDI.DISPLAYCONFIG displayConfig)
        {
            int nRet = 0;
            
            try
            {
                // The copy passed in is sized again, so the method works even if a caller left
                // ulSize unset.
                displayConfig.ulSize = (uint)Marshal.SizeOf(displayConfig); 
                nRet = DemDI.DISetDisplayConfig(demAdapterIndex, 
                                                AdapterInformation.GetDeviceName(demAdapterIndex), 
                                                displayIndex, 
                                                displayConfig);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

            return nRet;
        } // -----// SetCRTDisplayDataAndInfo()

        /// <summary>
        /// Fills DISPLAYCAPS, whose ulConfig bit mask the public read method tests with one flag
        /// per CRT setting.
        /// </summary>
        private int GetDisplayCaps(int demAdapterIndex, 
                                   int displayIndex,
                                   ref Gdi32APIDI.DISPLAYCAPS displayCaps)
        {
            int nRet = 0;
            try
            {
                displayCaps = new Gdi32APIDI.DISPLAYCAPS();
                displayCaps.ulSize = (uint)Marshal.SizeOf(displayCaps);
                nRet = DemDI.DIGetDisplayCaps(demAdapterIndex, 
                                              AdapterInformation.GetDeviceName(demAdapterIndex), 
                                              displayIndex, 
                                              ref displayCaps);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

            return nRet;
        } //-----// GetDisplayCaps()
        
        /// <summary>
        /// Fills a numeric item. Default, Min, Max and Step come from the ADJUSTMENTINFO range
        /// record, the current value comes from the config, and adjustable is the caps mask result.
        /// </summary>
        private void GetOneSingleItem(ref CRTSingleItemGenStruct destAll, 
                                       Gdi32APIDI.ADJUSTMENTINFO sourceInfo,  
                                       int currentValue,
                                       uint adjustable)                                 //DisplayCaps-config                                                               
        {
            destAll.DefaultValue = sourceInfo.lDefault;
            destAll.MinValue = sourceInfo.lMin;
            destAll.MaxValue = sourceInfo.lMax;
            destAll.CurrentValue = currentValue;
            destAll.Step = sourceInfo.lStep;
            // For a uint, "less than 1" means exactly 0, so any nonzero mask result gives true.
            destAll.Adjustable = (adjustable < 1) ? false : true;
        } //-----// GetOneSingleItem()

        /// <summary>
        /// Fills a boolean item. Only Default, Current and Adjustable are set, and the range fields
        /// of ADJUSTMENTINFO are not used.
        /// </summary>
        private void GetOneSingleItem(ref CRTSingleItemBoolStruct destAll, 
                                      Gdi32APIDI.ADJUSTMENTINFO sourceInfo, 
                                      int currentValue,
                                      uint adjustable)                                 //DisplayCaps-config                                                               
        {
            // Values above 0 are true, while 0 and any negative value are false; this matches the
            // 1 or 0 written by the set path.
            destAll.DefaultValue = (sourceInfo.lDefault > 0) ? true : false;
            destAll.CurrentValue = (currentValue > 0) ? true : false;
            destAll.Adjustable = (adjustable < 1) ? false : true;
        } //-----// GetOneSingleItem()
        #endregion
    } //-----// DeviceCRTSettings_0601    
}
