namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Class derived from the DemBase and implements methods defined in IDEMDriversSettings_1010.
    /// </summary>
    public class DriverSettings_1010 : DemBase, IDEMDriverSettings_1010
    {
        /// <summary>
        /// Length in characters of the null-filled buffer handed to the registry string reads, so a
        /// read value is bounded by this many characters.
        /// </summary>
        private readonly int STRING_MAX_LEN = 1024;

        /// <summary>
        /// Constructor of DriverSettings_1010.
        /// </summary>
        /// <param name="demDITemp">Object of DemDriverDI. </param>
        /// <param name="demCITemp">Object of DemDriverCI.</param>
        /// <param name="adapterInformation">Object of OSWrapper.OSAdapterInfo</param>
        public DriverSettings_1010(
            DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
            //Nothing here.
        }

        /// <summary>
        /// Get the data from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        /// <returns>whether get properly.</returns>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, AspectSetting[] aspectInfo)
        {
            // Overloads without a driver path option use path 1, and every one of them ends in the
            // six-argument variant that does the range check.
            return Get(demAdapterIndex, BDF, 1, aspectInfo);
        }

        /// <summary>
        /// Get the data from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, AspectSetting[] aspectInfo)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            // Getters accept only 0 to 50, while the setters below accept 0 to 65535, so a path
            // that can be written above 50 cannot be read back through these methods.
            if ((50 < driverPathOption) || (0 > driverPathOption))
            {
                // -8 is returned for an out-of-range path before any registry access, and
                // aspectInfo is left untouched.
                return -8;
            }
            try
            {
                iRetVal = Get3D(demAdapterIndex, BDF, driverPathOption, aspectInfo);
            }
            catch (System.Exception exception)
            {
                // The rethrow keeps only the message, so the caller loses the original exception
                // type, stack trace and inner exception.
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Set the data from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, AspectSetting[] aspectInfo)
        {
            return Set(demAdapterIndex, BDF, 1, aspectInfo);
        }

        /// <summary>
        /// Set the data from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, AspectSetting[] aspectInfo)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            //The valid driverPath range is from 0000 to FFFF.
            //So, the driverPath number must not be greater than 65535
            if ((65535 < driverPathOption) || (0 > driverPathOption))
            {
                return -8;
            }
            try
            {
                iRetVal = Set3D(demAdapterIndex, BDF, driverPathOption, aspectInfo);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Get the integer value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, string keyName, ref int keyValue)
        {
            return Get(demAdapterIndex, BDF, 1, keyName, ref keyValue);
        }

        /// <summary>
        /// Get the integer value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, ref int keyValue)
        {
            // An empty subKey is passed through to the registry layer as the sub key name when the
            // caller gives none.
            return Get(demAdapterIndex, BDF, driverPathOption, "", keyName, ref keyValue);
        }

        /// <summary>
        /// Get the integer value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, ref int keyValue)
        {
            return Get(demAdapterIndex, BDF, 1, subKey, keyName, ref keyValue);
        }

        /// <summary>
        /// Get the integer value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, ref int keyValue)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            // Same 0 to 50 read bound as the array getter, so -8 here means the path was rejected,
            // not that the value is missing.
            if ((50 < driverPathOption) || (0 > driverPathOption))
            {
                return -8;
            }

            try
            { 
                // The true argument is passed the same way on both the DWORD read and the DWORD
                // write; keyValue is only changed by the callee.
                iRetVal
                    = DemCI.CIGetRegistryDWordValue(demAdapterIndex, 
                    AdapterInformation.GetDeviceName(demAdapterIndex), 
                    BDF, true, driverPathOption, subKey, keyName, ref keyValue);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Set the integer value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, string keyName, int keyValue)
        {
            return Set(demAdapterIndex, BDF, 1, keyName, keyValue);
        }

        /// <summary>
        /// Set the integer value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, int keyValue)
        {
            return Set(demAdapterIndex, BDF, driverPathOption, "", keyName, keyValue);
        }

        /// <summary>
        /// Set the integer value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, int keyValue)
        {
            return Set(demAdapterIndex, BDF, 1, subKey, keyName, keyValue);
        }

        /// <summary>
        /// Set the integer value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, int keyValue)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            //The valid driverPath range is from 0000 to FFFF.
            //So, the driverPath number must not be greater than 65535
            if ((65535 < driverPathOption) || (0 > driverPathOption))
            {
                return -8;
            }

            try
            { 
                // The DWORD value is written through the registry layer directly and does not go
                // through SetOne3D.
                iRetVal
                    = DemCI.CISetRegistryDWordValue(demAdapterIndex, 
                    AdapterInformation.GetDeviceName(demAdapterIndex), 
                    BDF, true, driverPathOption, subKey, keyName, keyValue);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Get the string value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, string keyName, ref string keyValue)
        {
            return Get(demAdapterIndex, BDF, 1, keyName, ref keyValue);
        }

        /// <summary>
        /// Get the string value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, ref string keyValue)
        {
            return Get(demAdapterIndex, BDF, driverPathOption, "", keyName, ref keyValue);
        }

        /// <summary>
        /// Get the string value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, ref string keyValue)
        {
            return Get(demAdapterIndex, BDF, 1, subKey, keyName, ref keyValue);
        }

        /// <summary>
        /// Get the string value from 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Get(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, ref string keyValue)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            if ((50 < driverPathOption) || (0 > driverPathOption))
            {
                return -8;
            }

            try
            {
                // Any value the caller put in keyValue is overwritten with a 1024-character
                // null-filled buffer before the read, so it never acts as a default or input.
                keyValue = new string('\0', STRING_MAX_LEN);
                // The return value reflects GetOne3D, which passes on the result of the registry
                // read, so a failed registry read is shown in iRetVal.
                iRetVal = GetOne3D(demAdapterIndex, BDF, driverPathOption, subKey, keyName, ref keyValue);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Set the string value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, string keyName, string keyValue)
        {
            return Set(demAdapterIndex, BDF, 1, keyName, keyValue);
        }

        /// <summary>
        /// Set the string value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="keyName">Key Name </param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string keyName, string keyValue)
        {
            return Set(demAdapterIndex, BDF, driverPathOption, "", keyName, keyValue);
        }

        /// <summary>
        /// Set the string value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, string subKey, string keyName, string keyValue)
        {
            return Set(demAdapterIndex, BDF, 1, subKey, keyName, keyValue);
        }

        /// <summary>
        /// Set the string value to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="keyValue">Key Value</param>
        public int Set(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string keyName, string keyValue)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            //The valid driverPath range is from 0000 to FFFF.
            //So, the driverPath number must not be greater than 65535
            if ((65535 < driverPathOption) || (0 > driverPathOption))
            {
                return -8;
            }

            try
            {
                // The result of SetOne3D is the result of the registry write.
                iRetVal = SetOne3D(demAdapterIndex, BDF, driverPathOption, subKey, keyName, keyValue);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        #region Internal functions
        /// <summary>
        /// Set 3d settings.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        /// <returns> whether set properly. </returns>
        internal int Set3D(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, AspectSetting[] aspectInfo)
        {
            // Writes every property that has a WriteRead name across all aspects and features.
            // Entries with only a ReadOnly name are skipped, and a null value is written as a
            // single space.
            int iNoOfAspects = 0;
            int iNoOfFeatures = 0;
            int iNoOfProperties = 0;
            int iRetVal = (int)DemEnums.DemDriverReturnValues.NOERROR;

            try
            {
                //Get number of aspects.
                iNoOfAspects = GetNoOfAspects(aspectInfo);
                //loop till aspect count
                for (int iAspectCount = 0; iAspectCount < iNoOfAspects; iAspectCount++)
                {
                    //Get total number of features
                    iNoOfFeatures = GetNoOfFeatures(iAspectCount, aspectInfo);
                    //loop till total number of features supported.
                    for (int iFeatureCount = 0; iFeatureCount < iNoOfFeatures; iFeatureCount++)
                    {
                        //Get total number of properties in  the Feature.
                        iNoOfProperties = GetNoOfProperties(iAspectCount, iFeatureCount, aspectInfo);
                        // The counts are zero when the array or any list along the path is null,
                        // so a null aspectInfo writes nothing and still returns NOERROR.
                        for (int iPropertyCount = 0; iPropertyCount < iNoOfProperties; iPropertyCount++)
                        {
                            //Check for NULL for codescan error
                            if ((null != aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList)&&
                                (null != aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.PropertyName))
                            {
                                string propertyName =
                                    aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.PropertyName;
                                string subKeyName =
                                    aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.SubKeyName;
                                // A null value becomes " " instead of null, so the registry write
                                // always receives a string.
                                string propertyValue =
                                    aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.PropertyValue ?? " ";

                                //set One Property; the first failure is kept.
                                int iKeyRetVal = SetOne3D(demAdapterIndex, BDF, driverPathOption, subKeyName, propertyName, propertyValue);
                                if (iRetVal == (int)DemEnums.DemDriverReturnValues.NOERROR)
                                {
                                    iRetVal = iKeyRetVal;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Get 3d settings.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        /// <returns> whether get properly. </returns>
        int Get3D(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, AspectSetting[] aspectInfo)
        {
            // Reads every named property back into aspectInfo in place. A ReadOnly name takes
            // priority over a WriteRead name on the same entry, and only the matching
            // PropertyValue is filled.
            int iNoOfAspects = 0;
            int iNoOfFeatures = 0;
            int iNoOfProperties = 0;
            string strPropertyName = " ";
            string strSubKeyName = " ";
            string strValue = "          ";
            int bReadOnly = -1;
            try
            {
                //Get number of aspects.
                iNoOfAspects = GetNoOfAspects(aspectInfo);
                //loop till aspect count
                for (int iAspectCount = 0; iAspectCount < iNoOfAspects; iAspectCount++)
                {
                    //Get total number of features
                    iNoOfFeatures = GetNoOfFeatures(iAspectCount, aspectInfo);
                    //loop till total number of features supported.
                    for (int iFeatureCount = 0; iFeatureCount < iNoOfFeatures; iFeatureCount++)
                    {
                        //Get total properties in the Feature count.
                        iNoOfProperties = GetNoOfProperties(iAspectCount, iFeatureCount, aspectInfo);
                        for (int iPropertyCount = 0; iPropertyCount < iNoOfProperties; iPropertyCount++)
                        {
                            // This is reset for each property so a name found on an earlier entry
                            // is not reused for an entry that has neither name.
                            bReadOnly = -1;

                            //Check for NULL for codescan error
                            if (null != aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList)
                            {
                                if (null != aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].ReadOnly.PropertyName)
                                {
                                    strPropertyName =
                                        aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].ReadOnly.PropertyName;
                                    strSubKeyName =
                                        aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].ReadOnly.SubKeyName;
                                    // A fresh null-filled buffer is created for each read so
                                    // GetOne3D never gets a null value, which it would skip
                                    // silently.
                                    strValue = new string('\0', STRING_MAX_LEN);
                                    bReadOnly = 0;
                                }
                                else if (null != aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.PropertyName)
                                {
                                    strPropertyName =
                                        aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.PropertyName;
                                    strSubKeyName =
                                        aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.SubKeyName;
                                    strValue = new string('\0', STRING_MAX_LEN);
                                    bReadOnly = 1;
                                }

                                // Entries with neither name are neither read nor written, and
                                // their PropertyValue keeps whatever it held before.
                                if (-1 != bReadOnly)
                                {
                                    GetOne3D(demAdapterIndex, BDF, driverPathOption, strSubKeyName, strPropertyName, ref strValue);
                                }

                                // 0 marks the ReadOnly slot and 1 marks the WriteRead slot,
                                // matching the branches above.
                                if (bReadOnly == 0)
                                {
                                    aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].ReadOnly.PropertyValue =
                                        strValue;
                                }
                                else if (1 == bReadOnly)
                                {
                                    aspectInfo[iAspectCount].FeatureList[iFeatureCount].PropertyList[iPropertyCount].WriteRead.PropertyValue =
                                        strValue;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return (int)DemEnums.DemDriverReturnValues.NOERROR;
        }

        /// <summary>
        /// Set one property to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="propertyName">Key</param>
        /// <param name="propertyValue">Key value</param>
        /// <returns> whether set properly. </returns>
        int SetOne3D(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string propertyName, string propertyValue)
        {
            int iRetVal = DemConstUtillFunctions.IntInitData;

            try
            {
                iRetVal = DemCI.CISetRegistryStringValue(demAdapterIndex,
                    AdapterInformation.GetDeviceName(demAdapterIndex), 
                    BDF, driverPathOption, subKey, propertyName, propertyValue);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Get one property to 3d section.
        /// </summary>
        /// <param name="demAdapterIndex">Index of the adapter</param>
        /// <param name="BDF">Target adapter's BusNo, DriverNo, FunctionNo</param>
        /// <param name="driverPathOption">DriverPathOption is a 16-bit unsigned integer, which presents which driver path we should use</param>
        /// <param name="subKey">Sub key name</param>
        /// <param name="propertyName">Key</param>
        /// <param name="propertyValue">Key value</param>
        /// <returns> whether get properly. </returns>
        int GetOne3D(int demAdapterIndex, BDFDataStruct BDF, int driverPathOption, string subKey, string propertyName, ref string propertyValue)
        {
            // A null name or buffer is treated as nothing to read and reports NOERROR without
            // touching the registry.
            if (null == propertyName || null == propertyValue)
            {
                return (int)DemEnums.DemDriverReturnValues.NOERROR;
            }

            int iRetVal = DemConstUtillFunctions.IntInitData;

            try
            {
                // The result of the registry read is returned, so a missing value or failed
                // read is reported to the caller.
                iRetVal = DemCI.CIGetRegistryStringValue(demAdapterIndex,
                    AdapterInformation.GetDeviceName(demAdapterIndex), 
                    BDF, driverPathOption, subKey, propertyName, ref propertyValue);
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iRetVal;
        }

        /// <summary>
        /// Get the number of the aspects we need to handle.
        /// </summary>
        /// <param name="aspectInfo">Settings Structure.</param>
        /// <returns>number of aspects.</returns>
        int GetNoOfAspects(AspectSetting[] aspectInfo)
        {
            int iAspectNumber = 0;
            try
            {
                if (aspectInfo != null)
                {
                    // IntInitData is used here as the dimension argument, so this counts correctly
                    // only while that constant is 0.
                    iAspectNumber = aspectInfo.GetLength(DemConstUtillFunctions.IntInitData);
                }
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iAspectNumber;
        }

        /// <summary>
        /// Get the number of the features we need to handle.
        /// </summary>
        /// <param name="aspectIndex">Aspect index.</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        /// <returns>number of features.</returns>
        int GetNoOfFeatures(int aspectIndex, AspectSetting[] aspectInfo)
        {
            int iNoOfFeatures = 0;

            try
            {
                // A null aspectInfo or a null FeatureList gives a count of 0, so the calling loops
                // skip that aspect instead of throwing.
                if (aspectInfo != null && aspectInfo[aspectIndex].FeatureList != null)
                {
                    iNoOfFeatures = aspectInfo[aspectIndex].FeatureList.GetLength(DemConstUtillFunctions.IntInitData);
                }
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iNoOfFeatures;
        }

        /// <summary>
        /// Get the number of the properties we need to handle.
        /// </summary>
        /// <param name="aspectIndex">Aspect index.</param>
        /// <param name="featureIndex">Feature index.</param>
        /// <param name="aspectInfo">Settings Structure.</param>
        /// <returns>number of properties.</returns>
        int GetNoOfProperties(int aspectIndex, int featureIndex, AspectSetting[] aspectInfo)
        {
            int iNoOfProperties = 0;

            try
            {
                // A null list anywhere along the path gives 0 properties, and the caller's loop
                // body then never runs.
                if (aspectInfo != null && 
                    aspectInfo[aspectIndex].FeatureList != null && 
                    aspectInfo[aspectIndex].FeatureList[featureIndex].PropertyList != null)
                {
                    iNoOfProperties = 
                        aspectInfo[aspectIndex].FeatureList[featureIndex].PropertyList.GetLength(DemConstUtillFunctions.IntInitData);
                }
            }
            catch (System.Exception exception)
            {
                throw new System.Exception(exception.Message);
            }

            return iNoOfProperties;
        }
        #endregion
    }
}
