namespace PRIRETIA.ACE.DEM.Graphics
{

    /// <summary>
    /// Class derived from the DemBase and implements methods defined in IDEMMMDeIntLacingSettings_0601.
    /// </summary>
    public class MMDeIntLacingSettings_0601 : DemBase, IDEMMMDeIntLacingSettings_0601
    {
      /// <summary>
      /// Constructor of MMDeIntLacingSettings_0601
      /// </summary>
      /// <param name="demDITemp">Object of DemDriverDI. </param>
      /// <param name="demCITemp">Object of DemDriverCI. </param>
      /// <param name="demVATemp">Object of DemDriverVA.</param>
      /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
      public MMDeIntLacingSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, demVATemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Get DeIntlacing info from driver.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index.</param>
        /// <param name="MMDeIntLacingData">Feature Handler returned data structure.</param>
        /// <param name="letApplicationDecide">whether need to let application make a decision.</param>
        /// <returns>whether get properly.</returns>
        public int GetMMDeIntLacingInfo(int demAdapterIndex, out MMDeIntLacingDataStruct MMDeIntLacingData, ref bool letApplicationDecide)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            // A new instance is created before the call so the out parameter is assigned even when
            // the driver call fails.
            MMDeIntLacingData = new MMDeIntLacingDataStruct();
            Gdi32APIVA.DEINTINFOALL deIntInfoAll = new Gdi32APIVA.DEINTINFOALL();

            // Six slots always match the six properties in DEINTINFOALL. Slots beyond
            // NoOfProperties keep default values.
            MMDeIntLacingData.DeIntLacingProperties = new MMDeIntLacingPropertyStruct[6];

            try
            {
                iRetVal
                    = DemVA.VAGetDeIntlacingInfo(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref deIntInfoAll);

                // On failure the methods and count stay at their defaults and every property slot
                // is empty.
                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR)
                {
                    MMDeIntLacingData.CurrentMethod = (int)deIntInfoAll.currentMethod;
                    MMDeIntLacingData.TemporaryMethod = (int)deIntInfoAll.tempMethod;
                    MMDeIntLacingData.NoOfProperties = (int)deIntInfoAll.ulNumOfProperty;

                    // Counts outside 1 to 6 fill no slots, but NoOfProperties still reports the
                    // raw value from the driver.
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

            // letApplicationDecide is always reported as false whatever the driver returned, and
            // it is also set on the failure path.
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
        /// <param name="demAdapterIndex">target adapter index</param>
        /// <param name="deIntLacingMethod">ACE defined value of DeIntlacing method.</param>
        /// <param name="commited">whether need to commit to DCP.</param>
        public int SetMMDeIntLacingData(int demAdapterIndex, int deIntLacingMethod, bool commited)
        {
            // false keeps the explicit method in charge, and commited controls only whether the
            // DCP registry value is written.
            return SetMMDeIntLacingDataBase( demAdapterIndex, deIntLacingMethod, false, commited);
        }

        /// <summary>
        /// Enable let application decide for DeIntLacing.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index</param>
        public int EnableLetApplicationDecideForDeIntLacing(int demAdapterIndex)
        {
            // -1 is cast to DEINTMETHOD as the method sent along with the let-application-decide
            // request, and this request is always committed.
            return SetMMDeIntLacingDataBase(demAdapterIndex, -1, true, true);
        }

        /// <summary>
        /// Base function.
        /// Set DeIntLacing method to driver.
        /// If commited is true, the data will be written to the DCP registry value in a manner similar to the Catalyst Control Center.
        /// If the commit is false, then the data will be set but will not be written to the DCP registry and will go away when the driver is reinitialized.
        /// </summary>
        /// <param name="demAdapterIndex">target adapter index</param>
        /// <param name="deIntLacingMethod">ACE defined value of DeIntlacing method.</param>
        /// <param name="letApplicationDecide">Whether need to let application decide the settings.</param>
        /// <param name="commited">whether need to commit to DCP.</param>
        private int SetMMDeIntLacingDataBase(int demAdapterIndex, int deIntLacingMethod, bool letApplicationDecide, bool commited)
        {
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;
            Gdi32APIVA.DEINTINPUTALL deIntInputAll = new Gdi32APIVA.DEINTINPUTALL();

            try
            {
                // Only the first input slot is filled, which matches the count of 1 passed to the
                // driver below.
                deIntInputAll.DeIntInput1.deIntMethod = (Gdi32APIVA.DEINTMETHOD)deIntLacingMethod;
                deIntInputAll.DeIntInput1.boCommit = commited;
                iRetVal
                    = DemVA.VASetDeIntLacingData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), deIntInputAll, 1, letApplicationDecide);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }
    }
}
