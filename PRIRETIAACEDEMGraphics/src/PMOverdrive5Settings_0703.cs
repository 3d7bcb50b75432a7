using System;
using System.Collections.Generic;
using System.Linq;
using PRIRETIA.ACE.DEM.Graphics.OD8;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics.XML;
using System.Runtime.InteropServices;
using ADL_SDK;



namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// DEM OD5 for API 0703
    /// </summary>
    public class PMOverdrive5Settings_0703 : DemBase, IDEMPMOverdrive5Settings_0703
    {
        /// <summary>
        /// Wraps the driver overdrive calls for the 0703 interface. Each public method resolves the
        /// device name from the adapter index and the bus location from the UDID, fills a driver
        /// structure and passes on the driver's return code.
        /// </summary>
        public PMOverdrive5Settings_0703(DemDriverDI DemDITemp, DemDriverCI DemCITemp, DemDriverPM DemPMTemp, OSAdapterInfo AdapterInformation)
            : base(DemDITemp, DemCITemp, DemPMTemp, AdapterInformation)
        { 

        }

        /// <summary>
        /// Returns the supported features for On Demand Performance
        /// </summary>
        /// <param name="adapterIndex"></param>
        /// <param name="adapterUDID"></param>
        /// <param name="featureID"></param>
        /// <param name="featureSupported"></param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetOD5FeatureSettings(int demAdapterIndex, string adapterUDID, int featureID, ref bool featureSupported)
        {
            // Stays -1 when an exception is swallowed before the driver call returns, so callers
            // see a failure and not a false success.
            int rtnCMD = -1;
            try
            {
                Gdi32APIPM.CWDDEPM_GETFEATURESTATUS getFeature = new Gdi32APIPM.CWDDEPM_GETFEATURESTATUS();
                // The driver reads ulSize to tell which layout it was given. It has to be set from
                // the marshalled size before the call.
                getFeature.ulSize = (uint)Marshal.SizeOf(getFeature);

                rtnCMD = DemPM.PMGetFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), AdapterInformation.GetBDF(adapterUDID), featureID, ref getFeature);
                
                // Reports support only for feature ID 1 at feature version 5. Any other ID or
                // version leaves featureSupported unchanged, even when the driver answers that it
                // is supported.
                if (getFeature.bFeatureSupported && (featureID == 1) && (getFeature.ulFeatureVersion == 5))
                {
                    featureSupported = true;
                }
            }
            catch
            {
            }

            // The return code describes the driver call itself. A zero result can still leave
            // featureSupported false.
            return rtnCMD;
        }

        /// <summary>
        /// Gets the OD parameters and current performance levels. Returns the OD parameters and current performance levels.
        /// </summary>
        /// <param name="adapterIndex">adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="ODRange">OD Parmater Range for Voltage,Core Clock and Memory Clock</param>
        /// <param name="ODCurrentPerformanceLevel">List of current PerformanceLevel States for the device</param>
        /// <param name="ODDefaultPerformanceLevel">List of Default PerformanceLevels for the device</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetOD5ParameterInfo(int demAdapterIndex, string adapterUDID, ref ODParameters ODRange, out List<ODPerformanceLevel> ODCurrentPerformanceLevel, out List<ODPerformanceLevel> ODDefaultPerformanceLevel, ref bool activeReportSupported)
        {
            // Both lists stay null if the parameter read fails or an exception is swallowed.
            // Callers must check for null and not assume empty lists.
            ODCurrentPerformanceLevel = null;
            ODDefaultPerformanceLevel = null;
            int rtnCMD = -1;

            try
            {
                BDFDataStruct bdfData = AdapterInformation.GetBDF(adapterUDID);
                string driverName = AdapterInformation.GetDeviceName(demAdapterIndex);
                Gdi32APIPM.CWDDEPM_ODPARAMETERS odParameters = new Gdi32APIPM.CWDDEPM_ODPARAMETERS();

                odParameters.ulSize = (uint)Marshal.SizeOf(odParameters);
                rtnCMD = DemPM.PMGetOD5Parameters(demAdapterIndex, driverName, bdfData, ref odParameters);

                // Ranges, current levels and the activity flag are filled only after a successful
                // parameter read. On failure ODRange keeps whatever the caller passed in.
                if (rtnCMD == 0)
                {
                    ODRange.CoreClockRange = ConvertDriverODToDemOD(odParameters.coreClock);
                    ODRange.MemoryClockRange = ConvertDriverODToDemOD(odParameters.memoryClock);
                    ODRange.CoreVoltageRange = ConvertDriverODToDemOD(odParameters.vddc);

                    List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> currentODLevels = new List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL>();
                    // The level count comes from the parameter read, so both level queries ask for
                    // exactly the count the driver reported.
                    rtnCMD = DemPM.PMGetOD5PerformanceLevels(demAdapterIndex, driverName, bdfData, (int)odParameters.ulNumberOfPerformanceLevels, ref currentODLevels);
                    // Converted even when the level query fails. The list is then whatever the
                    // driver call left behind and may be empty.
                    ODCurrentPerformanceLevel = ConvertDriverODToDemOD(currentODLevels);

                    activeReportSupported = odParameters.bActivityReportingSupported;
                }

                // Runs only when both earlier calls succeeded, so a failed current-level read also
                // leaves the default list null.
                if (rtnCMD == 0)
                {
                    List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> defaultODLevels = new List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL>();
                    rtnCMD = DemPM.PMGetOD5DefaultPerformanceLevels(demAdapterIndex, driverName, bdfData, (int)odParameters.ulNumberOfPerformanceLevels, ref defaultODLevels);
                    ODDefaultPerformanceLevel = ConvertDriverODToDemOD(defaultODLevels);
                }
            }
            catch
            {
            }

            return rtnCMD;
        }

        /// <summary>
        /// Unsigned driver values are cast to int. A value above int.MaxValue would wrap to a
        /// negative number.
        /// </summary>
        private ODParameterRange ConvertDriverODToDemOD(Gdi32APIPM.CWDDEPM_ODPARAMETERRANGE driverRange)
        {
            ODParameterRange rtnODPerfLevel = new ODParameterRange();

            rtnODPerfLevel.Max = (int)driverRange.ulMax;
            rtnODPerfLevel.Min = (int)driverRange.ulMin;
            rtnODPerfLevel.Step = (int)driverRange.ulStep;

            return rtnODPerfLevel;
        }

        /// <summary>
        /// Keeps the driver's order, so list index N stays performance level N.
        /// </summary>
        private List<ODPerformanceLevel> ConvertDriverODToDemOD(List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> driverODLevels)
        {
            List<ODPerformanceLevel> rtnLst = new List<ODPerformanceLevel>();
            foreach (Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL odLevel in driverODLevels)
            {
                ODPerformanceLevel tempODPerfLevel = new ODPerformanceLevel();

                tempODPerfLevel.CoreClock = (int)odLevel.coreClock;
                tempODPerfLevel.MemoryClock = (int)odLevel.memoryClock;
                tempODPerfLevel.CoreVoltage = (int)odLevel.vddc;

                rtnLst.Add(tempODPerfLevel);
            }

            return rtnLst;
        }

        /// <summary>
        /// On Demand Performance commit changes
        /// </summary>
        /// <param name="adapterIndex">adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="performanceLevel">Desired Performance Levels to set</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int SetOD5PerformanceLevels(int demAdapterIndex, string adapterUDID, List<ODPerformanceLevel> performanceLevel)
        {
            int rtnCMD = -1;
            // This empty list is replaced straight away by the converted list.
            List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> desiredODLevels = new List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL>();

            //Convert user Input OD to DEMLayer od
            desiredODLevels = ConvertDemODToDriverOD(performanceLevel);
            
            // The count sent to the driver is taken from the caller's list. It matches the
            // converted list because the conversion adds one entry per input. A null list throws
            // here, because this method has no catch.
            rtnCMD = DemPM.PMSetOD5PerformanceLevels(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), AdapterInformation.GetBDF(adapterUDID), performanceLevel.Count, desiredODLevels);
            
            return rtnCMD;
        }

        /// <summary>
        /// Negative ints cast to uint wrap to large values; for example, -1 becomes 4294967295.
        /// </summary>
        private List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> ConvertDemODToDriverOD(List<ODPerformanceLevel> DemODLevels)
        {
            List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL> rtnLst = new List<Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL>();
            foreach (ODPerformanceLevel demODPerfLevel in DemODLevels)
            {
                Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL tempODPerfLevel = new Gdi32APIPM.CWDDEPM_ODPERFORMANCELEVEL();

                tempODPerfLevel.coreClock = (uint)demODPerfLevel.CoreClock;
                tempODPerfLevel.memoryClock = (uint)demODPerfLevel.MemoryClock;
                tempODPerfLevel.vddc = (uint)demODPerfLevel.CoreVoltage;
                

                rtnLst.Add(tempODPerfLevel);
            }

            return rtnLst;
        }

        /// <summary>
        /// The function gets the current performance level, current clock and current dynamic clock for the specified display adapter.
        /// </summary>
        /// <param name="adapterIndex">adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="dynamicPeformanceData">True activity value currently tracked</param>
        /// <param name="currentActivityPercent">dynamicPeformanceData.ulActivityPercent is an approximation of current system load. This member can have any value from 0 (0% load) through 100 (100%load). ulActivityPercent is 0 if ADL_OD5_GETCURRENTACTIVITY is not supported</param>
        /// <param name="currentPerformanceLevel">dynamicPeformanceData.ulCurrentPerformanceLevel is the current performance level. ulCurrentPerformanceLevel is 0 if ADL_OD5_GETCURRENTACTIVITY is not supported</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetOD5Activity(int demAdapterIndex, string adapterUDID, ref ODPerformanceLevel dynamicPeformanceData, ref int currentActivityPercent, ref int currentPerformanceLevel)
        {
            int rtnCMD = -1;

            try
            {
                Gdi32APIPM.CWDDEPM_ACTIVITY driverActivity = new Gdi32APIPM.CWDDEPM_ACTIVITY();

                rtnCMD = DemPM.PMGetOD5CurrentActivity(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), AdapterInformation.GetBDF(adapterUDID), ref driverActivity);

                // The caller's ref values change only on success. On failure they keep their
                // previous contents.
                if (rtnCMD == 0)
                {
                    dynamicPeformanceData.CoreClock = (int)driverActivity.ulCoreClock;
                    dynamicPeformanceData.MemoryClock = (int)driverActivity.ulMemoryClock;
                    dynamicPeformanceData.CoreVoltage = (int)driverActivity.ulVDDC;
                    currentActivityPercent = (int)driverActivity.ulActivityPercent;
                    currentPerformanceLevel = (int)driverActivity.ulCurrentPerformanceLevel;
                }
            }
            catch
            {
            }

            return rtnCMD;
        }

        /// <summary>
        /// The function is used to retrieve the current temperature on this adapter.
        /// </summary>
        /// <param name="adapterIndex">adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="temperature">The temperature is reported in millidegree Celsius</param>
        /// <param name="temperatureOffset">temperature offset</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetOD5TemperatureAndOffset(int demAdapterIndex, string adapterUDID, ref int temperature, ref int temperatureOffset)
        {
            int rtnCMD = -1;

            try
            {
                rtnCMD = DemPM.PMGetTemperature(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), AdapterInformation.GetBDF(adapterUDID), ref temperature);
                // The offset is always reported as 0; only the temperature comes from the driver.
                temperatureOffset = 0;
            }
            catch
            {
            }

            return rtnCMD;
        }

        /// <summary>
        /// Gets the Fan Speed Info for the Adapter. 
        /// </summary>
        /// <param name="demAdapterIndex">dem adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="FanSpeedInfoData">List of Fan Readings</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetFanSpeedInfo(int demAdapterIndex, string adapterUDID, out List<FanSpeedInfo> FanSpeedInfoData)
        {
            // Starts at 0, unlike the other methods, so "no fan flags at all" still returns
            // success with an empty list.
            int rtnCMD = 0;
            bool anyFanSensorDetected = false;
            FanSpeedInfoData = new List<FanSpeedInfo>();
            BDFDataStruct bdfData = AdapterInformation.GetBDF(adapterUDID);
            string driverName = AdapterInformation.GetDeviceName (demAdapterIndex);

            Gdi32APIPM.CWDDEPM_FANSPEEDINFO driverFanSpeedInfo = new Gdi32APIPM.CWDDEPM_FANSPEEDINFO();
            driverFanSpeedInfo.ulSize = (uint)Marshal.SizeOf(driverFanSpeedInfo);
            rtnCMD = DemPM.PMGetFanSpeedInfo(demAdapterIndex, driverName, bdfData, ref driverFanSpeedInfo);

            if (rtnCMD == 0)
            {
                //Fan speed read or written in percent
                if (((driverFanSpeedInfo.ulFlags & 1u) == 1u) || ((driverFanSpeedInfo.ulFlags & 2u) == 2u))
                {
                    anyFanSensorDetected = true;
                    FanSpeedInfo myfan = new FanSpeedInfo();
                    // speedType 1 means percent and 2 means RPM. The same numbers are passed to
                    // PMGetFanSpeed.
                    myfan.speedType = 1;
                    myfan.ReadSupport = (((driverFanSpeedInfo.ulFlags & 1u) == 1u) ? true : false);
                    myfan.WriteSupport = (((driverFanSpeedInfo.ulFlags & 2u) == 2u) ? true : false); ;

                    myfan.MaxSpeed = (int)driverFanSpeedInfo.ulMaxPercent;
                    myfan.MinSpeed = (int)driverFanSpeedInfo.ulMinPercent;
                    Gdi32APIPM.CWDDEPM_FANSPEEDVALUE driverFanCurrentData = new Gdi32APIPM.CWDDEPM_FANSPEEDVALUE();
                    driverFanCurrentData.ulSize = (uint)Marshal.SizeOf(driverFanCurrentData);

                    // An entry is added only when its current speed can be read. If the read
                    // fails, the fan is dropped from the list.
                    if (DemPM.PMGetFanSpeed(demAdapterIndex, driverName, bdfData, 1, ref driverFanCurrentData) == 0)
                    {
                        myfan.CurrentSpeed = (int)driverFanCurrentData.ulFanSpeed;
                        // The default speed is set to the current reading, not to any separate
                        // driver default.
                        myfan.DefaultSpeed = (int)driverFanCurrentData.ulFanSpeed;
                        // Bit 1 of the value flags selects SpeedControlMode 2; otherwise the mode
                        // is 1.
                        if ((driverFanCurrentData.ulFlags & 1u) == 1u)
                        {
                            myfan.SpeedControlMode = 2;
                        }
                        else
                        {
                            myfan.SpeedControlMode = 1;
                        }


                        FanSpeedInfoData.Add(myfan);
                    }
                }


                //Fan speed read or written in RPM
                if (((driverFanSpeedInfo.ulFlags & 4u) == 4u) || ((driverFanSpeedInfo.ulFlags & 8u) == 8u))
                {
                    anyFanSensorDetected = true;
                    FanSpeedInfo myfan = new FanSpeedInfo();
                    myfan.speedType = 2;
                    myfan.ReadSupport = (((driverFanSpeedInfo.ulFlags & 4u) == 4u) ? true : false);
                    myfan.WriteSupport = (((driverFanSpeedInfo.ulFlags & 8u) == 8u) ? true : false); ;

                    myfan.MaxSpeed = (int)driverFanSpeedInfo.ulMaxRPM;
                    myfan.MinSpeed = (int)driverFanSpeedInfo.ulMinRPM;

                    Gdi32APIPM.CWDDEPM_FANSPEEDVALUE driverFanCurrentData = new Gdi32APIPM.CWDDEPM_FANSPEEDVALUE();
                    driverFanCurrentData.ulSize = (uint)Marshal.SizeOf(driverFanCurrentData);
                    if (DemPM.PMGetFanSpeed(demAdapterIndex, driverName, bdfData, 2, ref driverFanCurrentData) == 0)
                    {
                        myfan.CurrentSpeed = (int)driverFanCurrentData.ulFanSpeed;
                        myfan.DefaultSpeed = (int)driverFanCurrentData.ulFanSpeed;
                        if ((driverFanCurrentData.ulFlags & 1u) == 1u)
                        {
                            myfan.SpeedControlMode = 2;
                        }
                        else
                        {
                            myfan.SpeedControlMode = 1;
                        }

                        FanSpeedInfoData.Add(myfan);
                    }

                }
            }

            // A fan was advertised but no reading succeeded. The method turns that into -1 so it
            // is not mistaken for success.
            if (anyFanSensorDetected && FanSpeedInfoData.Count == 0)
            {
                rtnCMD = -1;
            }

            return rtnCMD;

        }

        /// <summary>
        /// Sets the fan speed with up to 8 Fans that might have speed control capability.
        /// </summary>
        /// <param name="demAdapterIndex">dem adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="speedType">supported speed reading type</param>
        /// <param name="speedValue">new target speed value</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h 
        /// </returns>
        public int SetFanSpeed(int demAdapterIndex, string adapterUDID, int speedType, int speedValue)
        {
            int rtnCMD = -1;
            try
            {
                rtnCMD = DemPM.PMSetFanSpeed(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), AdapterInformation.GetBDF(adapterUDID), speedType, speedValue);
            }
            catch
            {
            }

            return rtnCMD;
        }

        /// <summary>
        /// Resets the fan speed to default settings
        /// </summary>
        /// <param name="demAdapterIndex">dem adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int ResetDefaultFanSpeed(int demAdapterIndex, string adapterUDID)
        {
            int rtnCMD = -1;

            try
            {
                rtnCMD = DemPM.PMSResetFanSpeedToDefault(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), AdapterInformation.GetBDF(adapterUDID));
            }
            catch
            {
            }

            return rtnCMD;
        }

    }
}
