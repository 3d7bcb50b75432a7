namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from the DemBase and implements methods defined in IDEMMMDeIntLacingSettings_1010.
    /// </summary>
    public class MMDeIntLacingSettings_1010 : DemBase, IDEMMMDeIntLacingSettings_1010
    {
      /// <summary>
      /// Constructor of MMDeIntLacingSettings_1010
      /// </summary>
      /// <param name="demDITemp">Object of DemDriverDI. </param>
      /// <param name="demCITemp">Object of DemDriverCI. </param>
      /// <param name="demVATemp">Object of DemDriverVA.</param>
      /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
      public MMDeIntLacingSettings_1010(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, demVATemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Get DeIntlacing info from driver.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="BDF">Target adapter.</param>
        /// <param name="MMDeIntLacingData">Feature Handler returned data structure.</param>
        /// <param name="letApplicationDecide">whether need to let application make a decision.</param>
        /// <returns>whether get properly.</returns>
        public int GetMMDeIntLacingInfo(int demAdapterIndex, BDFDataStruct BDF, out MMDeIntLacingDataStruct MMDeIntLacingData, ref bool letApplicationDecide)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            // The out parameter is assigned before the driver call, so callers get an object even
            // if the call throws or fails.
            MMDeIntLacingData = new MMDeIntLacingDataStruct();
            Gdi32APIVA.DEINTINFOALL deIntInfoAll = new Gdi32APIVA.DEINTINFOALL();

            // Six slots always match the six DEINTINFOALL properties. Unused slots keep default
            // values.
            MMDeIntLacingData.DeIntLacingProperties = new MMDeIntLacingPropertyStruct[6];

            try
            {
                // A BDF with any negative field is passed along with the flag set to false, and
                // that flag decides how the VA layer uses the BDF.
                bool bBDFIsValid = IsVaildBDF(BDF);
                iRetVal
                    = DemVA.VAGetDeIntlacingInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref deIntInfoAll, BDF, bBDFIsValid);

                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR)
                {
                    MMDeIntLacingData.CurrentMethod = (int)deIntInfoAll.currentMethod;
                    MMDeIntLacingData.TemporaryMethod = (int)deIntInfoAll.tempMethod;
                    MMDeIntLacingData.NoOfProperties = (int)deIntInfoAll.ulNumOfProperty;

                    // Counts outside 1 to 6 fill no slots, while NoOfProperties keeps the driver's
                    // raw count.
                    switch (MMDeIntLacingData.NoOfProperties)
                    {
                        case 1:
                            {
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[0], deIntInfoAll.DeIntProperty1);
                                break;
                            }

                        case 2:
                            {
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[0], deIntInfoAll.DeIntProperty1);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[1], deIntInfoAll.DeIntProperty2);
                                break;
                            }

                        case 3:
                            {
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[0], deIntInfoAll.DeIntProperty1);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[1], deIntInfoAll.DeIntProperty2);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[2], deIntInfoAll.DeIntProperty3);
                                break;
                            }

                        case 4:
                            {
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[0], deIntInfoAll.DeIntProperty1);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[1], deIntInfoAll.DeIntProperty2);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[2], deIntInfoAll.DeIntProperty3);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[3], deIntInfoAll.DeIntProperty4);
                                break;
                            }

                        case 5:
                            {
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[0], deIntInfoAll.DeIntProperty1);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[1], deIntInfoAll.DeIntProperty2);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[2], deIntInfoAll.DeIntProperty3);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[3], deIntInfoAll.DeIntProperty4);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[4], deIntInfoAll.DeIntProperty5);
                                break;
                            }

                        case 6:
                            {
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[0], deIntInfoAll.DeIntProperty1);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[1], deIntInfoAll.DeIntProperty2);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[2], deIntInfoAll.DeIntProperty3);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[3], deIntInfoAll.DeIntProperty4);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[4], deIntInfoAll.DeIntProperty5);
                                ConvertVADataToACE(ref MMDeIntLacingData.DeIntLacingProperties[5], deIntInfoAll.DeIntProperty6);
                                break;
                            }

                        default:
                            {
                                break;
                            }
                    }
                }
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            // letApplicationDecide is always returned as false, including when the driver call
            // fails.
            letApplicationDecide = false;
            return iRetVal;
        }
        
        /// <summary>
        /// Convert VA's struct to ACE general used struct.
        /// </summary>
        /// <param name="mMDeIntLacingPropertyOne">ACE general struct.</param>
        /// <param name="deIntPropertyOne">VA's struct.</param>
        private void ConvertVADataToACE(ref MMDeIntLacingPropertyStruct mMDeIntLacingPropertyOne, Gdi32APIVA.DEINTPROPERTY deIntPropertyOne)
        {
            mMDeIntLacingPropertyOne.DeIntMethod = (int)deIntPropertyOne.deIntMethod;
            mMDeIntLacingPropertyOne.PreferenceOrder = (int)deIntPropertyOne.ulPreferenceOrder;
            mMDeIntLacingPropertyOne.Supported = deIntPropertyOne.boSupport;
        }
        
        /// <summary>
        /// Set DeIntLacing method to driver.
        /// If commited is true, the data will be written to the DCP registry value in a manner similar to the Catalyst Control Center.
        /// If the commit is false, then the data will be set but will not be written to the DCP registry and will go away when the driver is reinitialized.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="BDF">Target adapter.</param>
        /// <param name="deIntLacingMethod">ACE defined value of DeIntlacing method.</param>
        /// <param name="commited">whether need to commit to DCP.</param>
        public int SetMMDeIntLacingData(int demAdapterIndex, BDFDataStruct BDF, int deIntLacingMethod, bool commited)
        {
            return SetMMDeIntLacingDataBase(demAdapterIndex, BDF, deIntLacingMethod, false, commited);
        }

        /// <summary>
        /// Enable let application decide for DeIntLacing.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        public int EnableLetApplicationDecideForDeIntLacing(int demAdapterIndex, BDFDataStruct BDF)
        {
            // -1 is the method sent with the let-application-decide request, and this request is
            // always committed.
            return SetMMDeIntLacingDataBase(demAdapterIndex, BDF, -1, true, true);
        }

        /// <summary>
        /// Base function.
        /// Set DeIntLacing method to driver.
        /// If commited is true, the data will be written to the DCP registry value in a manner similar to the Catalyst Control Center.
        /// If the commit is false, then the data will be set but will not be written to the DCP registry and will go away when the driver is reinitialized.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="BDF">Target adapter.</param>
        /// <param name="deIntLacingMethod">ACE defined value of DeIntlacing method.</param>
        /// <param name="letApplicationDecide">Whether need to let application decide the settings.</param>
        /// <param name="commited">whether need to commit to DCP.</param>
        private int SetMMDeIntLacingDataBase(int demAdapterIndex, BDFDataStruct BDF, int deIntLacingMethod, bool letApplicationDecide, bool commited)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            Gdi32APIVA.DEINTINPUTALL deIntInputAll = new Gdi32APIVA.DEINTINPUTALL();

            try
            {
                // The validity flag travels with the BDF, so a negative field does not stop the
                // call from being made.
                bool bBDFIsValid = IsVaildBDF(BDF);
                // Only DeIntInput1 is filled, which matches the input count of 1 passed to the
                // driver.
                deIntInputAll.DeIntInput1.deIntMethod = (Gdi32APIVA.DEINTMETHOD)deIntLacingMethod;
                deIntInputAll.DeIntInput1.boCommit = commited;
                iRetVal
                    = DemVA.VASetDeIntLacingData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), deIntInputAll, 1, letApplicationDecide, BDF, bBDFIsValid);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }
        
        /// <summary>
        /// Judge whether the BDF Strcut is valid.
        /// </summary>
        /// <param name="BDF">Target adapter.</param>
        /// <returns>whether the BDF Strcut is valid.</returns>
        private bool IsVaildBDF(BDFDataStruct BDF)
        {
            bool bRetVal = false;

            // Zero is valid in each field, so only negative values mark a BDF as invalid, for
            // example BusNo = -1.
            if ((0 <= BDF.BusNo) && (0 <= BDF.DriverNo) && (0 <= BDF.FunctionNo))
            {
                bRetVal = true;
            }

            return bRetVal;
        }
    }
}
