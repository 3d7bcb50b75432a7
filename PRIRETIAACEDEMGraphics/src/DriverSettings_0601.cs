using PRIRETIA.ACE.DEM.Foundation;
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class DriverSettings_0601 : DemBase, IDEMDriverSettings_0601
    {
        /// <summary>
        /// This fixed buffer length, in characters, is preallocated for every string registry read.
        /// </summary>
        private readonly int STRING_MAX_LEN = 1024;

        /// <summary>
        /// Constructor
        /// </summary>
        public DriverSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, adapterInformation) { }

        /// <summary>
        /// To get values of registry keys from driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="aspectInfo">aspect setting table</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Get(int demAdapterIndex, AspectSetting[] aspectInfo)
        {
            return Get(demAdapterIndex, 1, aspectInfo);
        }

        /// <summary>
        /// To get values of registry keys from driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="driverPathOption">can be current or INF or current after c-boot settings</param>
        /// <param name="aspectInfo">Aspect setting table containing driver defined registry keys as input with desired key values returned at output</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Get(int demAdapterIndex, int driverPathOption, AspectSetting[] aspectInfo)
        {
            int statusCode = 0;

            // The accepted option range for reads is 0 to 50. Writes accept 0 to 65535. Both
            // return -8 when out of range.
            if (driverPathOption < 0 || driverPathOption > 50)
            {
                return -8;
            }
            try
            {
                // The status returned here is always 0 unless an exception is thrown, because
                // Get3D ignores each per-key result.
                statusCode = Get3D(demAdapterIndex, driverPathOption, aspectInfo);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To set values of registry keys from driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="aspectInfo">aspect setting table containing keys and the values in each element</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Set(int demAdapterIndex, AspectSetting[] aspectInfo)
        {
            return Set(demAdapterIndex, 1, aspectInfo);
        }

        /// <summary>
        /// To set values of registry keys from driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="driverPathOption">can be current or INF or C-BOOT or C-BOOT+current</param>
        /// <param name="aspectInfo">aspect setting table containing keys and the values in each element</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Set(int demAdapterIndex, int driverPathOption, AspectSetting[] aspectInfo)
        {
            int statusCode = 0;
            if (driverPathOption < 0 || driverPathOption > 65535)
            {
                return -8;
            }
            try
            {
                statusCode = Set3D(demAdapterIndex, driverPathOption, aspectInfo);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To get registry integer key values from driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="keyName">Key names from INF</param>
        /// <param name="keyValue">integer key value</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Get(int demAdapterIndex, string keyName, ref int keyValue)
        {
            return Get(demAdapterIndex, 1, 
                keyName, 
                ref keyValue);
        }

        /// <summary>
        /// To get registry integer key values from driver
        /// </summary>
        public int Get(int demAdapterIndex, int driverPathOption, 
            string keyName, 
            ref int keyValue)
        {
            // An empty subKey is passed down in place of a missing subkey.
            return Get(demAdapterIndex, driverPathOption, "", 
                keyName, 
                ref keyValue);
        }

        /// <summary>
        /// To get registry integer key values from driver
        /// </summary>
        public int Get(int demAdapterIndex, string subKey, 
            string keyName, 
            ref int keyValue)
        {
            return Get(demAdapterIndex, 1, subKey, 
                keyName, 
                ref keyValue);
        }

        /// <summary>
        /// To get registry integer key values from driver
        /// </summary>
        public int Get(int demAdapterIndex, int driverPathOption, string subKey, 
            string keyName, 
            ref int keyValue)
        {
            int statusCode = 0;
            if (driverPathOption < 0 || driverPathOption > 50)
            {
                return -8;
            }
            try
            {
                statusCode = DemCI.CIGetRegistryDWordValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), driverPathOption,
                    subKey, 
                    keyName, 
                    ref keyValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To set registry integer key values in driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="keyName">Key names from INF</param>
        /// <param name="keyValue">integer key value</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Set(int demAdapterIndex, string keyName, int keyValue)
        {
            return Set(demAdapterIndex, 1, 
                keyName, 
                keyValue);
        }

        /// <summary>
        /// To set registry integer key values in driver
        /// </summary>
        public int Set(int demAdapterIndex, int driverPathOption, string keyName, int keyValue)
        {
            return Set(demAdapterIndex, driverPathOption, "", 
                keyName, 
                keyValue);
        }

        /// <summary>
        /// To set registry integer key values in driver
        /// </summary>
        public int Set(int demAdapterIndex, string subKey, 
            string keyName, 
            int keyValue)
        {
            return Set(demAdapterIndex, 1, subKey, 
                keyName, 
                keyValue);
        }

        /// <summary>
        /// To set registry integer key values in driver
        /// </summary>
        public int Set(int demAdapterIndex, int driverPathOption, string subKey, 
            string keyName, 
            int keyValue)
        {
            int statusCode = 0;
            if (driverPathOption < 0 || driverPathOption > 65535)
            {
                return -8;
            }
            try
            {
                statusCode = DemCI.CISetRegistryDWordValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), driverPathOption, 
                    subKey, 
                    keyName, 
                    keyValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To get registry string key values from driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="keyName">Key names are defined from INF</param>
        /// <param name="keyValue">string key value</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Get(int demAdapterIndex, string keyName, 
            ref string keyValue)
        {
            return Get(demAdapterIndex, 1,
                keyName, 
                ref keyValue);
        }

        /// <summary>
        /// To get registry string key values from driver
        /// </summary>
        public int Get(int demAdapterIndex, int driverPathOption,
            string keyName, 
            ref string keyValue)
        {
            return Get(demAdapterIndex, driverPathOption, "",
                keyName, 
                ref keyValue);
        }

        /// <summary>
        /// To get registry string key values from driver
        /// </summary>
        public int Get(int demAdapterIndex, string subKey,
            string keyName, 
            ref string keyValue)
        {
            return Get(demAdapterIndex, 1, subKey,
                keyName, 
                ref keyValue);
        }

        /// <summary>
        /// To get registry string key values from driver
        /// </summary>
        public int Get(int demAdapterIndex, int driverPathOption, string subKey,
            string keyName, 
            ref string keyValue)
        {
            int statusCode = 0;
            if (driverPathOption < 0 || driverPathOption > 50)
            {
                return -8;
            }
            try
            {
                // The buffer is preallocated with null characters before the driver fills it. Any
                // unused tail may remain in the returned string.
                keyValue = new string('\0', STRING_MAX_LEN);
                statusCode = GetOne3D(demAdapterIndex, driverPathOption, subKey,
                    keyName, 
                    ref keyValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To set registry string key values in driver
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <param name="keyName">Key names are defined from INF</param>
        /// <param name="keyValue">string key value</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error.</returns>
        public int Set(int demAdapterIndex, string keyName, string keyValue)
        {
            return Set(demAdapterIndex, 1,
                keyName, 
                keyValue);
        }

        /// <summary>
        /// To set registry string key values in driver
        /// </summary>
        public int Set(int demAdapterIndex, int driverPathOption, string keyName, string keyValue)
        {
            return Set(demAdapterIndex, driverPathOption, "",
                keyName, 
                keyValue);
        }

        /// <summary>
        /// To set registry string key values in driver
        /// </summary>
        public int Set(int demAdapterIndex, string subKey,
            string keyName, 
            string keyValue)
        {
            return Set(demAdapterIndex, 1, subKey,
                keyName, 
                keyValue);
        }

        /// <summary>
        /// To set registry string key values in driver
        /// </summary>
        public int Set(int demAdapterIndex, int driverPathOption, string subKey, 
            string keyName, 
            string keyValue)
        {
            int statusCode = 0;
            if (driverPathOption < 0 || driverPathOption > 65535)
            {
                return -8;
            }
            try
            {
                statusCode = SetOne3D(demAdapterIndex, driverPathOption, subKey,
                    keyName, 
                    keyValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// To flush all the keys for the driver from memory to registry
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        public void FlushDALKey(int demAdapterIndex)
        {
            try
            {
                // Variable Declaration
                int limit = 0;

                Gdi32APIDI.SAVEDATA saveKeyData = new Gdi32APIDI.SAVEDATA();
                // Save records are pulled one at a time until the driver stops returning success.
                while (DemDI.DIAdapterFlushSaveData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), ref saveKeyData) == ADLConstants.SUCCESS)
                {
                    int byteLen = (int)saveKeyData.ulReturnSize;
                    // The buffer holds packed 32-bit words. A 10-byte record, for example, copies
                    // 2 whole words and then 2 trailing bytes from the third word.
                    int dwordLen = (int)saveKeyData.ulReturnSize / 4;
                    byte[] decodeArray = new byte[byteLen];
                    // check if buffer length 
                    // is out of bounds
                    int i = 0;

                    // The counter rises for every record, including oversized ones that are
                    // skipped. The break at more than 200 only triggers on a record that passes
                    // the size check.
                    limit++;

                    // Records whose word count is larger than the buffer are skipped without a
                    // write, and the loop moves on.
                    if (dwordLen <= saveKeyData.ulBuffer.Length)
                    {
                        for (i = 0; i < dwordLen; i++)
                        {
                            byte[] temp = BitConverter.GetBytes(saveKeyData.ulBuffer[i]);
                            Array.Copy(temp, 0, decodeArray, (4 * i), 4);
                        }
                        // The trailing bytes are taken low byte first from the partial word. This
                        // index must exist in ulBuffer, or the read throws.
                        if (byteLen % 4 >= 1)
                        {
                            decodeArray[(i * 4)] = (byte)(saveKeyData.ulBuffer[i]);
                        }
                        if (byteLen % 4 >= 2)
                        {
                            decodeArray[(i * 4) + 1] = (byte)(saveKeyData.ulBuffer[i] >> 8);
                        }
                        if (byteLen % 4 >= 3)
                        {
                            decodeArray[(i * 4) + 2] = (byte)(saveKeyData.ulBuffer[i] >> 16);
                        }
                        // The write status is ignored. A failed registry write does not stop the
                        // flush.
                        DemCI.CISetRegistryBinaryValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 0, "", saveKeyData.cStrName, 3,
                            decodeArray, byteLen);
                        if (limit > 200)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// To restore all registry keys and the corresponding values to default
        /// </summary>
        /// <param name="demAdapterIndex">driver adapter index</param>
        /// <returns>returns 0 (ADL_OK) if the call is successful</returns>
        public int RestoreACEDefaults(int demAdapterIndex)
        {
            int statusCode = 0;

            // When this API is invoked and if there are keys 
            // that are modified in the saved profile, they 
            // are set back to default. It is possible to 
            // give Bus # in the pAdapterInfo and driver will 
            // call its update after restore ACE defaults so 
            // that even the applied setting are reverted back.
            BDFDataStruct aceInfo = new BDFDataStruct();
            // Bus number -1 is passed for the restore call instead of a specific bus.
            aceInfo.BusNo = -1;
            try
            {
                statusCode = DemCI.CIRestoreACEDefault(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), aceInfo, false);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            // Flushing runs only after a successful restore, so the driver's in-memory keys reach
            // the registry.
            if (statusCode == ADLConstants.SUCCESS)
            {
                // Adapter Flush Data
                FlushDALKey(demAdapterIndex);
            }
            return statusCode;
        }

        /// <summary>
        /// To register an event
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <param name="eventID">example ADLConstants.CI_EVENT_BRIGHTSLIDER</param>
        /// <param name="eventHandle">instance or window handle -example this.Handle (C#)</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error</returns>
        public int RegisterEvent(int demAdapterIndex, int eventID, System.IntPtr eventHandle)
        {
            // Register, unregister and trigger differ only in the operation code passed to
            // EventProcess.
            return EventProcess(demAdapterIndex, eventID, eventHandle, 4194581u);
        }

        /// <summary>
        /// To unregister an event
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <param name="eventID">example ADLConstants.CI_EVENT_BRIGHTSLIDER</param>
        /// <param name="eventHandle">instance or window handle -example this.Handle (C#)</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error</returns>
        public int UnRegisterEvent(int demAdapterIndex, int eventID, System.IntPtr eventHandle)
        {
            return EventProcess(demAdapterIndex, eventID, eventHandle, 4194608u);
        }

        /// <summary>
        /// To trigger an event
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <param name="eventID">example ADLConstants.CI_EVENT_BRIGHTSLIDER</param>
        /// <param name="eventHandle">instance or window handle -example this.Handle (C#)</param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error</returns>
        public int TriggerEvent(int demAdapterIndex, int eventID, System.IntPtr eventHandle)
        {
            return EventProcess(demAdapterIndex, eventID, eventHandle, 4194607u);
        }

        /// <summary>
        /// To register/unregister/trigger(supported only in this version)
        /// </summary>
        /// <param name="demAdapterIndex">adapter index</param>
        /// <param name="eventID">example ADLConstants.CI_EVENT_BRIGHTSLIDER</param>
        /// <param name="eventHanlde">instance or window handle -example this.Handle (C#)</param>
        /// <param name="operationType">triggerevent or register or unregister </param>
        /// <returns>returns 0 if the call is successful and it will throw an execption in case of error</returns>
        private int EventProcess(int demAdapterIndex, int eventID, System.IntPtr eventHanlde, uint operationType)
        {
            int statusCode = 0;
            try
            {
                Gdi32APICI.CIREGISTEREVENT regEvent = new Gdi32APICI.CIREGISTEREVENT();
                regEvent.ulSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(regEvent);
                regEvent.ulEventId = (uint)eventID;
                regEvent.ulEventHandle = eventHanlde;
                // The same options value is sent for all three event operations.
                regEvent.ulOptions = 65536u;
                // Events always go to the primary adapter. demAdapterIndex is not used.
                int primary = AdapterInformation.GetPrimary();
                statusCode = DemCI.CIEventHandleProcess(primary, AdapterInformation.GetDeviceName(primary), regEvent, operationType);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// Walks aspects, then features, then properties, and writes every WriteRead entry that has
        /// a name. A null value is written as a single space. Writing continues past per-key
        /// failures, and the first failure status is returned, or 0 when all succeed.
        /// </summary>
        internal int Set3D(int demAdapterIndex, int driverPathOption, AspectSetting[] aspectInfo)
        {
            int nAspects = 0;
            int nFeatures = 0;
            int nProperties = 0;
            string propertyName, subKey, propertyValue;
            int i, j, k;
            int statusCode = 0;

            try
            {
                nAspects = GetNoOfAspects(aspectInfo);

                for (i = 0; i < nAspects; i++)
                {
                    nFeatures = GetNoOfFeatures(i, aspectInfo);
                    for (j = 0; j < nFeatures; j++)
                    {
                        nProperties = GetNoOfProperties(i, j, aspectInfo);
                        for (k = 0; k < nProperties; k++)
                        {
                            // Null feature or property lists give a count of 0 from the helpers,
                            // so those levels are skipped.
                            if (aspectInfo[i].FeatureList[j].PropertyList != null)
                            {
                                if (aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyName != null)
                                {
                                    propertyName = aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyName;
                                    subKey = aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.SubKeyName;
                                    propertyValue = aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyValue != null ? aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyValue : " ";

                                    int keyStatus = SetOne3D(demAdapterIndex, driverPathOption, subKey,
                                        propertyName, 
                                        propertyValue);
                                    if (statusCode == 0)
                                    {
                                        statusCode = keyStatus;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        // Get all the keys in the property sheet
        private int Get3D(int demAdapterIndex, int driverPathOption, AspectSetting[] aspectInfo)
        {
            int nAspects = 0;
            int nFeatures = 0;
            int nProperties = 0;
            string propertyName, subKey, propertyValue;

            int i, j, k;

            propertyName = " ";
            subKey = " ";
            propertyValue = "          ";
            int type = -1;
            try
            {
                nAspects = GetNoOfAspects(aspectInfo);

                for (i = 0; i < nAspects; i++)
                {
                    nFeatures = GetNoOfFeatures(i, aspectInfo);

                    for (j = 0; j < nFeatures; j++)
                    {
                        nProperties = GetNoOfProperties(i, j, aspectInfo);

                        for (k = 0; k < nProperties; k++)
                        {
                            // The type is reset for each property, so an entry with no name is
                            // neither read nor overwritten.
                            type = -1;
                            if (aspectInfo[i].FeatureList[j].PropertyList != null)
                            {
                                // When an entry has both a ReadOnly and a WriteRead name, only the
                                // ReadOnly one is filled.
                                if (aspectInfo[i].FeatureList[j].PropertyList[k].ReadOnly.PropertyName != null)
                                {
                                    propertyName = aspectInfo[i].FeatureList[j].PropertyList[k].ReadOnly.PropertyName;
                                    subKey = aspectInfo[i].FeatureList[j].PropertyList[k].ReadOnly.SubKeyName;
                                    // A fresh buffer is used for each key, so one value cannot
                                    // leak into the next.
                                    propertyValue = new string('\0', STRING_MAX_LEN);
                                    type = 0;
                                }
                                else if (aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyName != null)
                                {
                                    propertyName = aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyName;
                                    subKey = aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.SubKeyName;
                                    propertyValue = new string('\0', STRING_MAX_LEN);
                                    type = 1;
                                }

                                if (-1 != type)
                                {
                                    GetOne3D(demAdapterIndex, driverPathOption, subKey, propertyName, ref propertyValue);
                                }

                                if (0 == type)
                                {
                                    aspectInfo[i].FeatureList[j].PropertyList[k].ReadOnly.PropertyValue = propertyValue;
                                }
                                else if (1 == type)
                                {
                                    aspectInfo[i].FeatureList[j].PropertyList[k].WriteRead.PropertyValue = propertyValue;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return 0;
        }

        private int SetOne3D(int demAdapterIndex, int driverPathOption, string subKey, string propertyName, string propertyValue)
        {
            int statusCode = 0;
            try
            {
                statusCode = DemCI.CISetRegistryStringValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), driverPathOption, subKey, propertyName, propertyValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        private int GetOne3D(int demAdapterIndex, int driverPathOption, string subKey, string propertyName, ref string propertyValue)
        {
            // A null name or buffer returns 0 without a driver call, which looks the same as a
            // successful read.
            if (propertyName == null || propertyValue == null)
            {
                return 0;
            }
            int statusCode = 0;
            try
            {
                statusCode = DemCI.CIGetRegistryStringValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), driverPathOption, subKey, propertyName, ref propertyValue);
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return statusCode;
        }

        /// <summary>
        /// A null table gives 0, which makes every walk over the table a no-op.
        /// </summary>
        private int GetNoOfAspects(AspectSetting[] aspectInfo)
        {
            int nAspect = 0;

            try
            {
                if (aspectInfo != null)
                {
                    nAspect = aspectInfo.GetLength(0);
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return nAspect;
        }

        private int GetNoOfFeatures(int aspectIndex, AspectSetting[] aspectInfo)
        {
            int nFeature = 0;

            try
            {
                if (aspectInfo != null)
                {
                    if (aspectInfo[aspectIndex].FeatureList != null)
                    {
                        nFeature = aspectInfo[aspectIndex].FeatureList.GetLength(0);
                    }
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return nFeature;
        }

        private int GetNoOfProperties(int aspectIndex, int featureIndex, AspectSetting[] aspectInfo)
        {
            int nProperty = 0;

            try
            {
                if (aspectInfo != null)
                {
                    if (aspectInfo[aspectIndex].FeatureList != null)
                    {
                        if (aspectInfo[aspectIndex].FeatureList[featureIndex].PropertyList != null)
                        {
                            nProperty = aspectInfo[aspectIndex].FeatureList[featureIndex].PropertyList.GetLength(0);
                        }
                    }
                }
            }
            catch (Exception e) // Unexpected Error Handling
            {
                throw new Exception(e.Message);
            }
            return nProperty;
        }
    }
}
