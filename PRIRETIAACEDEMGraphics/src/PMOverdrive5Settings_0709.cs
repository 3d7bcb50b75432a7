using System;
using System.Collections.Generic;
using PRIRETIA.ACE.DEM.Graphics.OD8;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics.XML;
using System.Runtime.InteropServices;
using ADL_SDK;



namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// DEM OD5 for API 0709
    /// </summary>
    public class PMOverdrive5Settings_0709 :DemBase, IDEMPMOverdrive5Settings_0709
    {
        /// <summary>
        /// Adds the event-counter query and feature switching for the 0709 interface.
        /// </summary>
        public PMOverdrive5Settings_0709(DemDriverDI DemDITemp, DemDriverCI DemCITemp, DemDriverPM DemPMTemp, OSAdapterInfo AdapterInformation)
            : base(DemDITemp, DemCITemp, DemPMTemp, AdapterInformation)
        { 
           
        }

        /// <summary>
        /// Gets the OD5EventCount.
        /// </summary>
        /// <param name="adapterIndex">adapter index.</param>
        /// <param name="adapterUDID">Adapter UDID.</param>
        /// <param name="eventcounterType">Event Counter Type to average all the VddcInfo's Counters for Core or Memory</param>
        /// <param name="eventCount">List of Event Count </param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int GetOD5CountOfEvent(int demAdapterIndex, string adapterUDID, int eventcounterType, ref int eventCount)
        {
            int rtnCMD = -1;
            try
            {
                BDFDataStruct bdfData = AdapterInformation.GetBDF(adapterUDID);
                string driverName = AdapterInformation.GetDeviceName(demAdapterIndex);
                Gdi32APIPM.CWDDEPM_EVENTCOUNTER driverEventCounter = new Gdi32APIPM.CWDDEPM_EVENTCOUNTER();
                driverEventCounter.ulSize = (uint)Marshal.SizeOf(driverEventCounter);
                driverEventCounter.ulEventCounterType = (uint)eventcounterType;

                Gdi32APIPM.CWDDEPM_EVENTCOUNT driverEventCount = new Gdi32APIPM.CWDDEPM_EVENTCOUNT();
                driverEventCount.ulSize = (uint)Marshal.SizeOf(driverEventCount);

                rtnCMD = DemPM.PMGetCountOfEvent(demAdapterIndex, driverName, bdfData, driverEventCounter, ref driverEventCount);
                if (rtnCMD == 0)
                {
                    eventCount = (int)driverEventCount.ulEventCount;
                }

            }
            catch(System.NullReferenceException)
            {
                // -100 marks a local failure from these two exception types. Other exceptions
                // propagate to the caller.
                rtnCMD = -100;
            }
            catch(System.ArgumentOutOfRangeException)
            {
                rtnCMD = -100;
            }

            return rtnCMD;
        }

        /// <summary>
        /// Sets the OD5Feature Settings
        /// </summary>
        /// <param name="adapterIndex">adapter Index</param>
        /// <param name="adapterUDID">Adapter UDID</param>
        /// <param name="featureID">Passed feature id to set</param>
        /// <param name="featureEnabled">State of the Feature to Set</param>
        /// <returns>
        /// Zero: system function call success
        /// Non-zero: system function call fail and the return value stands for the error code define in winerror.h
        /// </returns>
        public int PMSetFeatureSettings(int demAdapterIndex, string adapterUDID, int featureID, bool featureEnabled)
        {
            // Any exception is rethrown as a plain Exception that keeps only the message. The
            // original type and stack trace are lost.
            int rtnCMD = 0;

            try
            {
                BDFDataStruct bdfData = AdapterInformation.GetBDF(adapterUDID);
                string driverName = AdapterInformation.GetDeviceName(demAdapterIndex);
                Gdi32APIPM.CWDDEPM_SETFEATURESTATUS setFeature = new Gdi32APIPM.CWDDEPM_SETFEATURESTATUS();
                setFeature.ulSize = (uint)Marshal.SizeOf(setFeature);
                setFeature.ulFeature = (uint)featureID;
                setFeature.bFeatureEnabled = featureEnabled;

                // Only the device name and the structure reach the driver. bdfData is resolved but
                // not passed on.
                rtnCMD = DemPM.PMSetFeature(demAdapterIndex, AdapterInformation.GetDeviceName (demAdapterIndex), setFeature);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return rtnCMD;
        }
    }
}
