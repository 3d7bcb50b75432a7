using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from the DemBase and implements methods defined in IDEMMMOverlaySettings_0601.
    /// </summary>
    public class MMOverlaySettings_0601 : DemBase, IDEMMMOverlaySettings_0601
    {
      /// <summary>
      /// Constructor of MMOverlaySettings_0601.
      /// </summary>
      /// <param name="demDITemp">Object of DemDriverDI.</param>
      /// <param name="demCITemp">Object of DemDriverCI.</param>
      /// <param name="demVATemp">Object of DemDriverVA.</param>
      /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
      public MMOverlaySettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, demVATemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Get mm overlay's adjust info from driver.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="mMOverlayData">Feature Handler returned data structure.</param>
        /// <param name="letApplicationDecide">whether need to let application make a decision.</param>
        /// <returns>whether get properly.</returns>
        public int GetMMOverlayAdjustInfo(int demAdapterIndex, out MMOverlayDataStruct[] mMOverlayData, ref bool letApplicationDecide)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            Gdi32APIVA.ADJUSTINFOALL adjustInfoAll = new Gdi32APIVA.ADJUSTINFOALL();
            try
            {
                iRetVal
                    = DemVA.VAGetAdjustInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref adjustInfoAll);

                // Because of the OR, a failed call with ulNumOfAdjustment equal to 0 still takes
                // this branch: six converted entries come back alongside the failure code.
                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR || adjustInfoAll.ulNumOfAdjustment == 0)
                {
                    // All six adjustment entries are converted whatever ulNumOfAdjustment says.
                    mMOverlayData = new MMOverlayDataStruct[6];
                    // The driver's adjust-enable flag is inverted: disabled adjustment is reported
                    // as letting the application decide.
                    letApplicationDecide = !adjustInfoAll.boAdjustEnable;

                    ConvertVADataToACE(ref mMOverlayData[0], adjustInfoAll.Adjustment1);
                    ConvertVADataToACE(ref mMOverlayData[1], adjustInfoAll.Adjustment2);
                    ConvertVADataToACE(ref mMOverlayData[2], adjustInfoAll.Adjustment3);
                    ConvertVADataToACE(ref mMOverlayData[3], adjustInfoAll.Adjustment4);
                    ConvertVADataToACE(ref mMOverlayData[4], adjustInfoAll.Adjustment5);
                    ConvertVADataToACE(ref mMOverlayData[5], adjustInfoAll.Adjustment6);
                }
                else
                {
                    // An empty array, not null, is returned on failure, so callers can check
                    // Length.
                    mMOverlayData = new MMOverlayDataStruct[0];
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return iRetVal;
        }
        
        /// <summary>
        /// Enable let application decide for Overlay adjust.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index</param>
        public int EnableLetApplicationDecideForOverlayAdjust(int demAdapterIndex)
        {
            // The single entry is left at default values, so the count of 1 sent to the driver
            // carries a default-initialised adjustment.
            MMOverlaySetDataStruct[] mMOverlaySetData = new MMOverlaySetDataStruct[1];

            return SetMMOverlayAdjustDataBase(demAdapterIndex, mMOverlaySetData, true, true);
        }

        /// <summary>
        /// Set up Overlay Adjust settings.
        /// If commited is true, the data will be written to the DCP registry value in a manner similar to the Catalyst Control Center.
        /// If the commit is false, then the data will be set but will not be written to the DCP registry and will go away when the driver is reinitialized.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index</param>
        /// <param name="mMOverlaySetData">Provide the mmOverlay info.</param>
        /// <param name="commitedFlag">whether need to commit to DCP.</param>
        public int SetMMOverlayAdjustData(int demAdapterIndex, MMOverlaySetDataStruct[] mMOverlaySetData, bool commitedFlag)
        {

            return SetMMOverlayAdjustDataBase(demAdapterIndex, mMOverlaySetData, false, commitedFlag);
        }

        /// <summary>
        /// Set up Overlay Adjust settings.
        /// If commited is true, the data will be written to the DCP registry value in a manner similar to the Catalyst Control Center.
        /// If the commit is false, then the data will be set but will not be written to the DCP registry and will go away when the driver is reinitialized.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index</param>
        /// <param name="mMOverlaySetData">Provide the mmOverlay info.</param>
        /// <param name="letApplicationDecide">Whether need to let application decide the settings.</param>
        /// <param name="commitedFlag">whether need to commit to DCP.</param>
        public int SetMMOverlayAdjustData(int demAdapterIndex, MMOverlaySetDataStruct[] mMOverlaySetData, bool commitedFlag, bool letApplicationDecide)
        {
            return SetMMOverlayAdjustDataBase(demAdapterIndex, mMOverlaySetData, letApplicationDecide, commitedFlag);
        }


        /// <summary>
        /// Set mm overlay's adjust data to driver.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="mMOverlaySetData">Provide the mmOverlay info.</param>
        /// <param name="letApplicationDecide">whether need to let application make a decision.</param>
        /// <param name="commitedFlag">whether need to commit to DCP.</param>
        /// <returns>whether set properly.</returns>
        private int SetMMOverlayAdjustDataBase(int demAdapterIndex, MMOverlaySetDataStruct[] mMOverlaySetData, bool letApplicationDecide, bool commitedFlag)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            Gdi32APIVA.ADJUSTINPUTALL adjustInputAll = new Gdi32APIVA.ADJUSTINPUTALL();
            // This throws NullReferenceException for a null array before the try block.
            int iSetDataCount = mMOverlaySetData.GetLength(0);

            try
            {
                // Entries map by position, so entry i goes to AdjustInput(i+1). Arrays longer than
                // 6 fill nothing, but their full length is still passed to the driver as the
                // count.
                switch (iSetDataCount)
                {
                    case 6:
                        {
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput6, mMOverlaySetData[5], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput5, mMOverlaySetData[4], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput4, mMOverlaySetData[3], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput3, mMOverlaySetData[2], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput2, mMOverlaySetData[1], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput1, mMOverlaySetData[0], commitedFlag);
                            break;
                        }

                    case 5:
                        {
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput5, mMOverlaySetData[4], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput4, mMOverlaySetData[3], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput3, mMOverlaySetData[2], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput2, mMOverlaySetData[1], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput1, mMOverlaySetData[0], commitedFlag);
                            break;
                        }

                    case 4:
                        {
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput4, mMOverlaySetData[3], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput3, mMOverlaySetData[2], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput2, mMOverlaySetData[1], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput1, mMOverlaySetData[0], commitedFlag);
                            break;
                        }

                    case 3:
                        {
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput3, mMOverlaySetData[2], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput2, mMOverlaySetData[1], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput1, mMOverlaySetData[0], commitedFlag);
                            break;
                        }

                    case 2:
                        {
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput2, mMOverlaySetData[1], commitedFlag);
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput1, mMOverlaySetData[0], commitedFlag);
                            break;
                        }

                    case 1:
                        {
                            ConvertACEDataToVA(ref adjustInputAll.AdjustInput1, mMOverlaySetData[0], commitedFlag);
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }

                // iSetDataCount is sent unchanged, so it must agree with how many inputs were
                // filled.
                iRetVal
                    = DemVA.VASetAdjustData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), adjustInputAll, iSetDataCount, letApplicationDecide);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Convert VA's struct to ACE used struct.
        /// </summary>
        /// <param name="mMOverlayDataOne">ACE used struct.</param>
        /// <param name="adjustInfoOne">VA structs</param>
        private void ConvertVADataToACE(ref MMOverlayDataStruct mMOverlayDataOne, Gdi32APIVA.ADJUSTMENT adjustInfoOne)
        {
            mMOverlayDataOne.TemporaryValue = adjustInfoOne.fTempValue;
            mMOverlayDataOne.CurrentValue = adjustInfoOne.fValue;
            mMOverlayDataOne.DefaultValue = adjustInfoOne.fDefault;
            mMOverlayDataOne.MaxValue = adjustInfoOne.fMax;
            mMOverlayDataOne.MinValue = adjustInfoOne.fMin;
            mMOverlayDataOne.OverlayAdjustable = adjustInfoOne.boSupport;
            mMOverlayDataOne.OverlayItemIndex = (int)adjustInfoOne.adjustProperty;
            mMOverlayDataOne.Step = adjustInfoOne.fStep;
        }
        
        /// <summary>
        /// convert Ace used struct to VA struct.
        /// </summary>
        /// <param name="adjustInputOne">VA struct.</param>
        /// <param name="mMOverlaySetDataOne">ACE Struct.</param>
        /// <param name="commitedFlag">Whether need to commit the settings.</param>
        private void ConvertACEDataToVA(ref Gdi32APIVA.ADJUSTINPUT adjustInputOne, MMOverlaySetDataStruct mMOverlaySetDataOne, bool commitedFlag)
        {
            adjustInputOne.adjustProperty = (Gdi32APIVA.ADJUSTPROPERTY)mMOverlaySetDataOne.OverlayItemIndex;
            adjustInputOne.boCommit = commitedFlag;
            adjustInputOne.fValue = mMOverlaySetDataOne.CurrentValue;
            // The reserved field is given a four-element array before its size is measured.
            adjustInputOne.ulReserved = new uint[4];
            // ulSize is computed after the other fields are set; the driver uses it to know the
            // struct size.
            adjustInputOne.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(adjustInputOne);
        }
    }
}
