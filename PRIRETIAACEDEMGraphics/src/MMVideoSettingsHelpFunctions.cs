/*
 * Reads and writes a set of video adjustment properties for one display adapter by translating
 * between the caller's per-property records and the fixed 64-slot blocks the video driver layer
 * expects. Reading fills a 64-entry block through the VA driver handle and converts every slot
 * into a caller record. Writing converts up to 23 caller records into the block, sends it with the
 * caller's entry count, and then, unless DemShare.IsLHOS is true, also stores each record whose
 * property index is above 5 as string values under "UMD\\DXVA" through the CI handle. Both paths
 * look up the adapter's device name by index and pass the bus/device/function values together with
 * a flag saying whether they are usable.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
   using System;
   using System.Runtime.InteropServices;
   using PRIRETIA.ACE.DEM.Graphics.Common;

   /// <summary>
   /// Provides common and private MMVideoSettings related functionality.
   /// </summary>
   internal class MMVideoSettingsHelpFunctions
   {
      /// <summary>
      /// The DEM DI handle.
      /// </summary>
      private DemDriverDI demDIhelp;

      /// <summary>
      /// The DEM CI handle.
      /// </summary>
      private DemDriverCI demCIhelp;

      /// <summary>
      /// The DEM VA handle.
      /// </summary>
      private DemDriverVA demVAhelp;

      /// <summary>
      /// The os adapter information handle.
      /// </summary>
      private OSAdapterInfo adapterInfoHelp;

      /// <summary>
      /// Initializes a new instance of the <see cref="MMVideoSettingsHelpFunctions" /> class.
      /// </summary>
      /// <param name="demDITemp">Holding variable for the demDI instance handle.</param>
      /// <param name="demCITemp">Holding variable for the demCI instance handle.</param>
      /// <param name="demVATemp">Holding variable for the demVA instance handle.</param>
      /// <param name="adapterInformation">Holding variable for the os adapter information instance handle.</param>
      internal MMVideoSettingsHelpFunctions(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
      {
         // The handles are kept for the life of this object and shared by all methods: demVAhelp
         // serves the get and set driver calls, demCIhelp the registry writes, and adapterInfoHelp
         // turns each adapter index into the device name those calls take.
         this.demDIhelp = demDITemp;
         this.demCIhelp = demCITemp;
         this.demVAhelp = demVATemp;
         this.adapterInfoHelp = adapterInformation;
      }

      /// <summary>
      /// Are the Device BDF values valid.
      /// </summary>
      /// <param name="BDF">The Device BDF values.</param>
      /// <returns>Valid test result.</returns>
      internal bool IsVaildBDF(BDFDataStruct BDF)
      {
         // The values count as valid only when all three numbers are zero or more. For example, a
         // BusNo of -1 makes the whole set invalid even if the other two are 0.
         bool result = false;
         if ((BDF.BusNo >= 0) && (BDF.DriverNo >= 0) && (BDF.FunctionNo >= 0))
         {
            result = true;
         }

         return result;
      }

      /// <summary>
      /// Get Video Adjustment Information for Across All Ports.
      /// </summary>
      /// <param name="demAdapterIndex">DEM level adapter index.</param>
      /// <param name="mMVideoData">Video parameter's current information.</param>
      /// <param name="BDF">The Device BDF values.</param>
      /// <param name="letApplicationDecide">TRUE indicates the adjustment should and will be made by OS, otherwise, FALSE.</param>
      /// <returns>Function's status (e.g. 0 = successful; otherwise, failure).</returns>
      internal int GetMMVideoAdjustInfo(int demAdapterIndex, BDFDataStruct BDF, out MMVideoDataStruct[] mMVideoData, ref bool letApplicationDecide)
      {
         int result = 0;
         // The block starts out empty and is filled in place by the driver call, which takes it by
         // reference.
         Gdi32APIVA.ADJUSTINFOALL_VIDEO adjustInformation = new Gdi32APIVA.ADJUSTINFOALL_VIDEO();

         try
         {
            // The flag is passed next to the BDF values themselves, so the driver layer receives
            // the values even when they are invalid and decides from the flag how to use them.
            bool bdfValid = this.IsVaildBDF(BDF);
            // The device name is looked up again on each call rather than cached, so it follows
            // whatever adapterInfoHelp reports for this index at that moment.
            result = this.demVAhelp.VAGetVideoAdjustInfo(demAdapterIndex, this.adapterInfoHelp.GetDeviceName(demAdapterIndex), ref adjustInformation, BDF, bdfValid);

            // The 64 entries are converted only when the call returns 0. A failing call yields an
            // empty array.
            if (result == 0)
            {
               mMVideoData = new MMVideoDataStruct[64];
               // The driver reports whether adjustment is enabled, and the caller's flag is its
               // inverse. For example, boAdjustEnable true gives letApplicationDecide false. The
               // flag is written only on success.
               letApplicationDecide = !adjustInformation.boAdjustEnable;
               for (int i = 0; i < 64; i++)
               {
                  // Each array element is passed by reference so the converter writes straight
                  // into the new array slot; slot i of the result always comes from Adjustment[i].
                  this.ConvertVAVideoDataToACE(ref mMVideoData[i], adjustInformation.Adjustment[i]);
               }
            }
            else
            {
               // On failure letApplicationDecide is left as the caller passed it, so the caller
               // must check the returned status before trusting either output.
               mMVideoData = new MMVideoDataStruct[0];
            }
         }
         catch (Exception exception)
         {
            // Only the message is carried into the new exception, so callers see a plain
            // System.Exception without the original exception type or stack trace.
            throw new Exception(exception.Message);
         }

         return result;
      }

      /// <summary>
      /// Set Video Adjustment Data for Specific Port.
      /// </summary>
      /// <param name="demAdapterIndex">DEM level adapter index.</param>
      /// <param name="BDF">The Device BDF values.</param>
      /// <param name="mMVideoSetData">Video parameter's set information.</param>
      /// <param name="letApplicationDecide">TRUE indicates the adjustment should and will be made by OS, otherwise, FALSE.</param>
      /// <param name="commitedFlag">Committed Flag.</param>
      /// <returns>Function's status (e.g. 0 = successful; otherwise, failure).</returns>
      internal int SetMMVideoAdjustDataBase(int demAdapterIndex, BDFDataStruct BDF, MMVideoSetDataStruct[] mMVideoSetData, bool letApplicationDecide, bool commitedFlag)
      {
         int result = 0;
         // One input block holds 64 slots, of which this method can fill at most the first 23.
         Gdi32APIVA.ADJUSTINPUTALL_VIDEO adjustInputAll = new Gdi32APIVA.ADJUSTINPUTALL_VIDEO();
         // The array length is the number of entries the caller wants applied, and it is also the
         // count later sent to the driver.
         int adjsutPropertyCount = mMVideoSetData.GetLength(0);

         // Every slot is first marked UNKNOWN_TYPE so that any slot not filled below, including
         // slots 23 to 63, does not look like a real property; the other fields of those slots
         // keep their default values.
         adjustInputAll.AdjustInput0.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput1.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput2.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput3.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput4.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput5.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput6.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput7.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput8.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput9.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput10.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput11.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput12.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput13.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput14.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput15.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput16.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput17.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput18.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput19.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput20.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput21.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput22.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput23.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput24.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput25.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput26.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput27.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput28.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput29.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput30.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput31.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput32.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput33.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput34.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput35.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput36.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput37.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput38.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput39.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput40.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput41.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput42.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput43.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput44.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput45.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput46.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput47.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput48.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput49.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput50.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput51.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput52.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput53.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput54.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput55.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput56.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput57.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput58.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput59.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput60.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput61.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput62.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         adjustInputAll.AdjustInput63.adjustProperty = Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;

         try
         {
            bool bdfValid;

            // The cases fall through from the highest index down, so a count of N fills
            // AdjustInput(N-1) through AdjustInput0 from mMVideoSetData[N-1] through
            // mMVideoSetData[0]. For example, a count of 3 converts entries 2, 1 and 0. A count of
            // 0 matches the default case and converts nothing, so every slot keeps UNKNOWN_TYPE.
            // A count above 23, one entry per video property, is refused with -1 before anything
            // is sent or written to the registry.
            switch (adjsutPropertyCount)
            {
               case 23:
                  // Every converted entry gets the same commitedFlag, so one call either commits
                  // all of its entries or none of them.
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput22, mMVideoSetData[22], commitedFlag);
                  goto case 22;
               case 22:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput21, mMVideoSetData[21], commitedFlag);
                  goto case 21;
               case 21:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput20, mMVideoSetData[20], commitedFlag);
                  goto case 20;
               case 20:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput19, mMVideoSetData[19], commitedFlag);
                  goto case 19;
               case 19:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput18, mMVideoSetData[18], commitedFlag);
                  goto case 18;
               case 18:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput17, mMVideoSetData[17], commitedFlag);
                  goto case 17;
               case 17:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput16, mMVideoSetData[16], commitedFlag);
                  goto case 16;
               case 16:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput15, mMVideoSetData[15], commitedFlag);
                  goto case 15;
               case 15:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput14, mMVideoSetData[14], commitedFlag);
                  goto case 14;
               case 14:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput13, mMVideoSetData[13], commitedFlag);
                  goto case 13;
               case 13:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput12, mMVideoSetData[12], commitedFlag);
                  goto case 12;
               case 12:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput11, mMVideoSetData[11], commitedFlag);
                  goto case 11;
               case 11:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput10, mMVideoSetData[10], commitedFlag);
                  goto case 10;
               case 10:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput9, mMVideoSetData[9], commitedFlag);
                  goto case 9;
               case 9:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput8, mMVideoSetData[8], commitedFlag);
                  goto case 8;
               case 8:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput7, mMVideoSetData[7], commitedFlag);
                  goto case 7;
               case 7:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput6, mMVideoSetData[6], commitedFlag);
                  goto case 6;
               case 6:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput5, mMVideoSetData[5], commitedFlag);
                  goto case 5;
               case 5:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput4, mMVideoSetData[4], commitedFlag);
                  goto case 4;
               case 4:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput3, mMVideoSetData[3], commitedFlag);
                  goto case 3;
               case 3:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput2, mMVideoSetData[2], commitedFlag);
                  goto case 2;
               case 2:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput1, mMVideoSetData[1], commitedFlag);
                  goto case 1;
               case 1:
                  this.ConvertACEVideoDataToVA(ref adjustInputAll.AdjustInput0, mMVideoSetData[0], commitedFlag);
                  break;
               default:
                  // The length of an array is never negative, so only counts of 0 or above 23
                  // reach this branch. A count of 0 falls out of the switch, and the driver call
                  // and registry loop still run, the loop doing nothing.
                  if (adjsutPropertyCount > 23)
                  {
                     return -1;
                  }
                  break;
            }

            // The BDF check is repeated here rather than shared with the read path, so each method
            // judges the BDF values it is given.
            bdfValid = this.IsVaildBDF(BDF);
            // The entry count goes to the driver as it is.
            result = this.demVAhelp.VASetVideoAdjustData(demAdapterIndex, this.adapterInfoHelp.GetDeviceName(demAdapterIndex), adjustInputAll, adjsutPropertyCount, letApplicationDecide, BDF, bdfValid);

            /* Save the adjustment data in the registry */
            if (!DemShare.IsLHOS)
            {
               // These locals are reused across loop iterations; each case sets the name it writes
               // before writing, so a value left from an earlier entry is never written under the
               // wrong property.
               string strRegistryName = string.Empty;
               string strEnableName = string.Empty;
               int value = 0;
               int enableValue = 0;
               int intRegistryName = 0;

               // The loop walks the caller's entries in their given order rather than the
               // converted slots.
               for (int readBackIndex = 0; readBackIndex < adjsutPropertyCount; readBackIndex++)
               {
                  // The property is identified by the caller's VideoItemIndex, not by the entry's
                  // position, so entries may come in any order and each is saved under its own
                  // name.
                  intRegistryName = mMVideoSetData[readBackIndex].VideoItemIndex;

                  // CurrentValue and Enabled flag
                  if (intRegistryName > 5)
                  {
                     // CurrentValue is cast to int before it is saved, and Enabled becomes 1 or 0.
                     // For example, a current value of 45 with Enabled true is written as "45" and
                     // "1".
                     value = (int)mMVideoSetData[readBackIndex].CurrentValue;
                     enableValue = mMVideoSetData[readBackIndex].Enabled ? 1 : 0;
                     switch (intRegistryName)
                     {
                        // For this property only the enable state is saved; the current value is
                        // not written.
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_3_2_PULLDOWN:
                           strEnableName = "3to2Pulldown";
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        // Most properties write a pair of values, the current value under the
                        // plain name and the enable state under a name ending in _ENABLE, in that
                        // order.
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_NOISE_REDUCTION:
                           strRegistryName = "Denoise";
                           strEnableName = "Denoise_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_SHARPNESS:
                           strRegistryName = "Detail";
                           strEnableName = "Detail_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_SATURATION:
                           strRegistryName = "ColorVibrance";
                           strEnableName = "ColorVibrance_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_AV_PLAYBACK:
                           strRegistryName = "Fleshtone";
                           strEnableName = "Fleshtone_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_CONTRAST_ENHANCEMENT:
                           strEnableName = "DynamicContrast_ENABLE";
                           // This recomputes the same 1 or 0 already set for this entry above, and
                           // only that enable state is saved for this property.
                           enableValue = mMVideoSetData[readBackIndex].Enabled ? 1 : 0;
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_LIVE_REAL_TIME_COLOR:
                           strRegistryName = "LRTCCoef";
                           strEnableName = "LRTCEnable";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_BLUE_STRETCH:
                           // For this property only the current value is saved, with no enable
                           // value.
                           strRegistryName = "BlueStretch";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_STATIC_GAMMA:
                           strRegistryName = "StaticGamma";
                           strEnableName = "StaticGamma_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_DYNAMIC_RANGE:
                           strRegistryName = "DynamicRange";
                           strEnableName = "DynamicRange_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_OVERRIDE_PA:
                           // As with BlueStretch, only the current value is saved, under
                           // "OverridePA".
                           strRegistryName = "OverridePA";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_DEMO_MODE:
                           strRegistryName = "DemoMode";
                           strEnableName = "DemoMode_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_DEBLOCKING:
                           strRegistryName = "Deblocking";
                           strEnableName = "Deblocking_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        case (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.VA_ADJUST_MOSQUITO_NOISE_REMOVAL:
                           strRegistryName = "MosquitoNoiseRemoval";
                           strEnableName = "MosquitoNoiseRemoval_ENABLE";
                           this.SetOneIntToRegistry(demAdapterIndex, strRegistryName, value);
                           this.SetOneIntToRegistry(demAdapterIndex, strEnableName, enableValue);
                           break;
                        // Property indices above 5 that are not listed here, and all indices of 5
                        // or below, are sent to the driver but not saved in the registry.
                        default:
                           break;
                     }
                  }
               }
            }
         }
         catch (Exception exception)
         {
            // As in the read path, only the message survives, and a registry write failure after a
            // successful driver call also ends up here, so the caller gets an exception rather
            // than the driver's status.
            throw new Exception(exception.Message);
         }

         // The returned status comes from the driver call alone. The registry writes run whatever
         // that call returned, and their own status values do not change it.
         return result;
      }

      /// <summary>
      /// Convert Video Information between ACE and VA.
      /// </summary>
      /// <param name="mMVideoDataOne">Video parameter's current information.</param>
      /// <param name="adjustInfoOne">Adjust information.</param>
      private void ConvertVAVideoDataToACE(ref MMVideoDataStruct mMVideoDataOne, Gdi32APIVA.ADJUSTMENT_VIDEO adjustInfoOne)
      {
         // Each field is copied one to one from the driver slot into the caller's record,
         // including the temporary value, step and raw enable word.
         mMVideoDataOne.TemporaryValue = adjustInfoOne.fTempValue;
         mMVideoDataOne.CurrentValue = adjustInfoOne.fValue;
         mMVideoDataOne.DefaultValue = adjustInfoOne.fDefault;
         mMVideoDataOne.MaxValue = adjustInfoOne.fMax;
         mMVideoDataOne.MinValue = adjustInfoOne.fMin;
         mMVideoDataOne.VideoAdjustable = adjustInfoOne.boSupport;
         mMVideoDataOne.VideoItemIndex = (int)adjustInfoOne.adjustProperty;
         mMVideoDataOne.Step = adjustInfoOne.fStep;
         mMVideoDataOne.Enable = adjustInfoOne.ulEnable;

         // For a property the driver marks as unsupported, the index is replaced by UNKNOWN_TYPE,
         // while the range and value fields copied above stay in place; callers should check the
         // index or VideoAdjustable before using them.
         if (!adjustInfoOne.boSupport)
         {
            mMVideoDataOne.VideoItemIndex = (int)Common.Gdi32APIVA.ADJUSTPROPERTY_VIDEO.UNKNOWN_TYPE;
         }
      }

      /// <summary>
      /// Convert Video Information between ACE and VA.
      /// </summary>
      /// <param name="adjustInputOne">Adjust input.</param>
      /// <param name="mMVideoSetDataOne">Video parameter's set information.</param>
      /// <param name="commitedFlag">Registry refresh flag.</param>
      private void ConvertACEVideoDataToVA(ref Gdi32APIVA.ADJUSTINPUT_VIDEO adjustInputOne, MMVideoSetDataStruct mMVideoSetDataOne, bool commitedFlag)
      {
         // The caller's integer index is cast straight to the property enum, so it must already
         // hold a value the driver understands; no range check is made here.
         adjustInputOne.adjustProperty = (Gdi32APIVA.ADJUSTPROPERTY_VIDEO)mMVideoSetDataOne.VideoItemIndex;
         // The same commit flag is stamped on each slot this method fills.
         adjustInputOne.boCommit = commitedFlag;
         adjustInputOne.fValue = mMVideoSetDataOne.CurrentValue;
         adjustInputOne.boEnable = mMVideoSetDataOne.Enabled;
         // A fresh three-element reserved array is created on each call, so the reserved words are
         // always zero when sent.
         adjustInputOne.ulReserved = new uint[3];
         // The size is set last, after all other fields, from the unmanaged size of the input
         // structure, so the driver receives the byte size of the layout it reads.
         adjustInputOne.ulSize = (uint)Marshal.SizeOf<Gdi32APIVA.ADJUSTINPUT_VIDEO>(adjustInputOne);
      }

      /// <summary>
      /// Set one int type value to registry.
      /// </summary>
      /// <param name="demAdapterIndex">DEM level adapter index.</param>
      /// <param name="keyName">Registry key name.</param>
      /// <param name="keyValue">Registry key value.</param>
      /// <returns>Function's status (e.g. 0 = successful; otherwise, failure).</returns>
      private int SetOneIntToRegistry(int demAdapterIndex, string keyName, int keyValue)
      {
         // The starting -1 is returned only if nothing replaces it; since an exception from the
         // call is rethrown, in practice the call's own status is returned.
         int result = -1;
         // The integer is stored as its decimal text, because the value is written through a
         // string registry call. For example, 1 becomes "1" and -3 becomes "-3".
         string valueString = keyValue.ToString();
         try
         {
            // Each value is written for the adapter's device name under the "UMD\\DXVA" subkey,
            // with keyName as the value name and the text as its data.
            result = this.demCIhelp.CISetRegistryStringValue(
               demAdapterIndex,
               this.adapterInfoHelp.GetDeviceName(demAdapterIndex),
               1,
               "UMD\\DXVA",
               keyName,
               valueString);
         }
         catch (Exception exception)
         {
            // As in the other methods, only the exception message is kept, and the error travels
            // up through SetMMVideoAdjustDataBase to its own catch block.
            throw new Exception(exception.Message);
         }

         return result;
      }
   }
}
