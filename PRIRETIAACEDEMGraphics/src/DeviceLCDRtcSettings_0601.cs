/*
 * Reads and writes video adjustment features, chosen by feature ID 1 to 6, whose range, default
 * and current values are kept as strings under the UMD\\DXVA registry location for the adapter. A
 * get builds a DisplayVADataStruct from those values. Feature 1 has a fixed range with fallback
 * values, while features 2 to 6 read every value from their own keys and mark the feature
 * unsupported when any key is missing. A set sends a VIDEO_CONTROL_DATA holding one field and its
 * valid-fields bit through DemVA, then stores the same value in the registry key the getter reads
 * as current.
 */
using System;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class DeviceLCDRtcSettings_0601 : DemBase, IDEMDeviceLCDRtcSettings_0601, PRIRETIA.ACE.DEM.Foundation.IDEMI
    {
        public DeviceLCDRtcSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, DemDriverVA demVATemp, OSAdapterInfo adapterInformation) : base(demDITemp, demCITemp, demVATemp, adapterInformation) { }
        /// <summary>
        /// IDs outside 1 to 6 (e.g. 0 or 7) return -1 and leave displayAdjustData untouched. Both
        /// private overloads always return 0, so a known ID yields 0 whatever the registry holds.
        /// </summary>
        public int GetDisplayVAFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, ref DisplayVADataStruct displayAdjustData)
        {
            int retVal = -1;

            if (featureID == 1)
            {
                retVal = GetDisplayVAFeatureSettings(demAdapterIndex, controllerIndex, displayIndex, ref displayAdjustData);
            }
            else if (2 == featureID) // Denoise
            {
                retVal = GetDisplayVAFeatureSettings(demAdapterIndex, "Denoise_NA",
                    "Denoise_DE_MIN", "Denoise_DE_MAX",
                    "Denoise_DEF", "Denoise", ref displayAdjustData);
            }
            else if (3 == featureID) // Detail
            {
                retVal = GetDisplayVAFeatureSettings(demAdapterIndex, "Detail_NA",
                     "Detail_DE_MIN", "Detail_DE_MAX",
                     "Detail_DEF", "Detail", ref displayAdjustData);
            }
            else if (4 == featureID) // Color Vibrance
            {
                retVal = GetDisplayVAFeatureSettings(demAdapterIndex, "ColorVibrance_NA",
                     "ColorVibrance_DE_MIN", "ColorVibrance_DE_MAX",
                     "ColorVibrance_DEF", "ColorVibrance", ref displayAdjustData);
            }
            else if (5 == featureID) // Skin Tone
            {
                retVal = GetDisplayVAFeatureSettings(demAdapterIndex, "Fleshtone_NA",
                     "Fleshtone_DE_MIN", "Fleshtone_DE_MAX",
                     "Fleshtone_DEF", "Fleshtone", ref displayAdjustData);
            }
            else if (6 == featureID) // TrueWhite
            {
                retVal = GetDisplayVAFeatureSettings(demAdapterIndex, "TrueWhite_NA",
                     "TrueWhite_DE_MIN", "TrueWhite_DE_MAX",
                     "TrueWhite_DEF", "TrueWhite", ref displayAdjustData);
            }

            return retVal;
        }

        /// <summary>
        /// Support starts true and is cleared by any missing min, max, default or current key, by
        /// min greater than max, or by an NA value of exactly 1. A missing NA key does not clear
        /// it. FeatureTemporyNotFunction is set here but never cleared, so it keeps the caller's
        /// value unless current falls outside min..max. For example, min 0, max 100 and current 120
        /// set it while Support stays true.
        /// </summary>
        private int GetDisplayVAFeatureSettings(int demAdapterIndex, string regKeyNA, string regKeyMin, string regKeyMax, string regKeyDef, string regKeyCrt, ref DisplayVADataStruct displayAdjustData)
        {
            displayAdjustData.Support = true;
            displayAdjustData.Step = 1;

            // MAX && MIN
            if (!GetOneIntFromRegistry(demAdapterIndex, regKeyMin, ref displayAdjustData.MinValue))
                displayAdjustData.Support = false;

            if (!GetOneIntFromRegistry(demAdapterIndex, regKeyMax, ref displayAdjustData.MaxValue))
                displayAdjustData.Support = false;

            // If a read above failed, this compares whatever the field held before the call, since
            // a failed read leaves it unchanged.
            if (displayAdjustData.MinValue > displayAdjustData.MaxValue)
                displayAdjustData.Support = false;

            // N/A
            int tmpNA = 0;
            if (GetOneIntFromRegistry(demAdapterIndex, regKeyNA, ref tmpNA))
            {
                if (1 == tmpNA)
                    displayAdjustData.Support = false;
            }

            // Default Value
            if (!GetOneIntFromRegistry(demAdapterIndex, regKeyDef, ref displayAdjustData.DefaultValue))
                displayAdjustData.Support = false;

            // Current Value
            if (!GetOneIntFromRegistry(demAdapterIndex, regKeyCrt, ref displayAdjustData.CurrentValue))
                displayAdjustData.Support = false;

            if ((displayAdjustData.CurrentValue > displayAdjustData.MaxValue) || (displayAdjustData.CurrentValue < displayAdjustData.MinValue))
                displayAdjustData.FeatureTemporyNotFunction = true;
            return 0;
        }

        /// <summary>
        /// Feature 1 has a fixed range of 100 to 200 in steps of 1, and a missing default or
        /// current value falls back to 150. Support is false when NA is equal to 1 and true
        /// otherwise, including when NA is absent.
        /// </summary>
        private int GetDisplayVAFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, ref DisplayVADataStruct displayAdjustData)
        {
            displayAdjustData.MaxValue = 200;
            displayAdjustData.MinValue = 100;
            displayAdjustData.Step = 1;

            // Cleared up front, unlike the per-key overload, so a flag left over from an earlier
            // call cannot carry through.
            displayAdjustData.FeatureTemporyNotFunction = false;

            int tmp = 0;
            if (GetOneIntFromRegistry(demAdapterIndex, "LRTCEnable_NA", ref tmp))
            {
                displayAdjustData.Support = (1 != tmp);
            }
            else
                displayAdjustData.Support = true;

            // Default Value
            if (!GetOneIntFromRegistry(demAdapterIndex, "LRTCCoef_def", ref displayAdjustData.DefaultValue))
                displayAdjustData.DefaultValue = 150;

            // Current Value
            if (!GetOneIntFromRegistry(demAdapterIndex, "LRTCCoef", ref displayAdjustData.CurrentValue))
                displayAdjustData.CurrentValue = 150;

            // A fallback current value of 150 lies inside 100..200 and leaves the flag false; a
            // stored 250 or 50 sets it.
            if ((displayAdjustData.CurrentValue > displayAdjustData.MaxValue) || (displayAdjustData.CurrentValue < displayAdjustData.MinValue))
                displayAdjustData.FeatureTemporyNotFunction = true;
            return 0;
        }

        /// <summary>
        /// Returns true whenever the registry read returns 0, even if the text does not parse. In
        /// that case TryParse stores 0, so an entry such as "abc" reads as 0 and counts as present.
        /// On a failed read, keyValue keeps the caller's value and false is returned.
        /// </summary>
        private bool GetOneIntFromRegistry(int demAdapterIndex, string keyName, ref int keyValue)
        {
            int retVal = -1;
            try
            {
                string valueStr = string.Empty;
                retVal = DemCI.CIGetRegistryStringValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, "UMD\\DXVA", keyName, ref valueStr);
                if (retVal == 0)
                {
                    int.TryParse(valueStr, out keyValue);
                }
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            if (retVal != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the number as its decimal string at the same UMD\\DXVA location that
        /// GetOneIntFromRegistry reads, and returns the driver status.
        /// </summary>
        private int SetOneIntToRegistry(int demAdapterIndex, string keyName, int keyValue)
        {
            int retVal = -1;
            string valueStr = keyValue.ToString();
            try
            {
                retVal = DemCI.CISetRegistryStringValue(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), 1, "UMD\\DXVA", keyName, valueStr);
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Each known ID fills its own field and a single valid-fields bit; e.g. ID 3 sets ulDetail
        /// and ulValidFields 16. For an unknown ID, no field or bit is set before the driver call.
        /// </summary>
        public int SetDisplayVAFeatureSettings(int demAdapterIndex, int controllerIndex, int displayIndex, int featureID, int featureValue, bool internalModeChangeRequired)
        {
            int retVal = -1;

            Gdi32APIVA.VIDEO_CONTROL_DATA videoControlData = new Gdi32APIVA.VIDEO_CONTROL_DATA();
            videoControlData.ulSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(videoControlData);

            string regKeyTemp = "";
            if (featureID == 1)
            {
                // The cast wraps a negative featureValue in an unchecked context; e.g. -1 becomes
                // 4294967295.
                videoControlData.ulLRTCCoef = (UInt32)featureValue;
                videoControlData.ulValidFields = 512;
                regKeyTemp = "LRTCCoef";
            }
            else if (2 == featureID) // Denoise
            {
                videoControlData.ulDenoise = (UInt32)featureValue;
                videoControlData.ulValidFields = 8;
                regKeyTemp = "Denoise";
            }
            else if (3 == featureID) // Detail
            {
                videoControlData.ulDetail = (UInt32)featureValue;
                videoControlData.ulValidFields = 16;
                regKeyTemp = "Detail";
            }
            else if (4 == featureID) // Color Vibrance
            {
                videoControlData.ulColorVibrance = (UInt32)featureValue;
                videoControlData.ulValidFields = 32;
                regKeyTemp = "ColorVibrance";
            }
            else if (5 == featureID) // Skin Tone
            {
                videoControlData.ulFleshtone = (UInt32)featureValue;
                videoControlData.ulValidFields = 64;
                regKeyTemp = "Fleshtone";
            }
            else if (6 == featureID) // TrueWhite
            {
                videoControlData.ulTrueWhite = (UInt32)featureValue;
                videoControlData.ulValidFields = 4;
                regKeyTemp = "TrueWhite";
            }

            try
            {
                retVal = DemVA.VASetVideoData(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), videoControlData);
                // Runs even when VASetVideoData fails, and its own status is ignored, so the
                // method returns only the video-data status while the getters then report
                // featureValue as current.
                SetOneIntToRegistry(demAdapterIndex, regKeyTemp, featureValue);
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception(Ex.Message);
            }
            return retVal;
        }
    }
}
