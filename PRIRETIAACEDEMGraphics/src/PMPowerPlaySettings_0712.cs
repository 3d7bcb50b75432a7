using System;
using System.Runtime.InteropServices;
using Displays.DemEscapes;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class PMPowerPlaySettings_0712 : DemBase, IDEMPMPowerPlaySettings_0712
    {
        #region VariBright Version

        private enum VariBrightVersion
        {
            VariBrightVer1 = 0x1,
            VariBrightVer2 = 0x2
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The class implementing the interface for the escape:
        /// ESCAPE_CODE_PM_PowerPlaySettings
        /// </summary>
        /// <param name="DemDITemp">DisplaysDEMDI object</param>
        /// <param name="DemCITemp">DisplaysDEMCI object</param>
        /// <param name="DemPMTemp">DisplaysDEMPM object</param>
        /// <param name="AdapterInformation">OSAdapterInfo object</param>
        public PMPowerPlaySettings_0712(DemDriverDI DemDITemp, DemDriverCI DemCITemp, DemDriverPM DemPMTemp,
            OSAdapterInfo AdapterInformation) :
            base(DemDITemp, DemCITemp, DemPMTemp, AdapterInformation)
        {
        }
        #endregion

        #region IDEMPMPowerPlaySettings_0712 interface

        /// <summary>
        /// Gets feature information for the feature
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index for the view</param>
        /// <param name="featureID">feature id</param>
        /// <param name="featureVersion">returned feature version</param>
        /// <param name="featureSupported">returned supported state</param>
        /// <param name="featureEnabled">returned enabled state</param>
        /// <param name="featureEnabledDefault">returned default enabled state</param>
        /// <param name="level">returned min, max, current and default level and step value</param>
        /// <returns>The escape return code</returns>
        /// <exception cref="System.Exception">Thrown when a .net or DEM error occurs.
        /// </exception>
        public int GetPowerplayFeatureSettings(int demAdapterIndex, int featureID, ref int featureVersion,
            ref bool featureSupported, ref bool featureEnabled, ref bool featureEnabledDefault,
            ref Level level)
        {
            int rc = 0;
            Gdi32APIPM.CWDDEPM_GETFEATURESTATUS getFeature = new Gdi32APIPM.CWDDEPM_GETFEATURESTATUS();
            // The driver checks ulSize against its own struct size, so it must be set from the
            // marshalled size before the call.
            getFeature.ulSize = (uint)Marshal.SizeOf(getFeature);
            rc = DemPM.PMGetFeature(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex), featureID,
                ref getFeature);

            if (rc == 0)
            {
                featureSupported = getFeature.bFeatureSupported;
                featureEnabled = getFeature.bFeatureEnabled;
                featureEnabledDefault = getFeature.bFeatureEnabledByDefault;
                if (featureSupported)
                {
                    // Only version 2 or later is read as supported; an older driver falls through
                    // to the else branch and the feature is reported as unsupported even though
                    // the driver said it was supported.
                    if (getFeature.ulFeatureVersion >= (uint)VariBrightVersion.VariBrightVer2)
                    {
                        Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL getVariBright = new Gdi32APIPM.CWDDEPM_GETVARIBRIGHTLEVEL();
                        getVariBright.ulSize = (uint)Marshal.SizeOf(getVariBright);
                        rc = DemPM.PMGetVariBright2(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex),
                            ref getVariBright);
                        // The enabled and default flags are already set before this point, so a
                        // failed level query still leaves them updated while level stays as the
                        // caller passed it.
                        if (rc == 0)
                        {
                            level.CurLevel = (int)getVariBright.ulCurrentLevel;
                            level.DefLevel = (int)getVariBright.ulDefaultLevel;
                            // The driver reports a level count, and levels run from 0 to count -
                            // 1, so a count of 5 gives Min 0 and Max 4; a count of 0 gives Max -1.
                            level.Max = (int)getVariBright.ulNumberOfLevels - 1;
                            level.Min = 0;
                            level.Step = (int)getVariBright.ulStep;
                            // The version is written back only when the level query succeeds, so
                            // on failure featureVersion keeps the caller's value.
                            featureVersion = (int)getFeature.ulFeatureVersion;
                        }
                    }
                    else
                    {
                        featureSupported = false;
                    }
                }
            }

            // A "feature not available" reply from either query comes back as 0, and the out
            // values are then left as they were, so callers cannot tell it apart from a full read.
            return (GetPMCallResult(rc));
        }

        /// <summary>
        /// Sets the feature to enabled or disabled status 
        /// </summary>
        /// <param name="demAdapterIndex">DEM adapter index for the view</param>
        /// <param name="featureID">feature id</param>
        /// <param name="level">current level</param>
        /// <param name="applyImmediately">Apply the option immediately since other options might 
        /// have been cached</param>
        /// <returns>The escape return code</returns>
        /// <exception cref="System.Exception">Thrown when a .net or DEM error occurs.
        /// </exception>
        public int SetPowerplayFeatureSettings(int demAdapterIndex, int featureID, int level, bool applyImmediately)
        {
            int rc = 0;
            Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL setVariBright = new Gdi32APIPM.CWDDEPM_SETVARIBRIGHTLEVEL();
            setVariBright.ulSize = (uint)Marshal.SizeOf(setVariBright);
            // A negative level wraps to a large unsigned value here, and the range is not checked
            // before it goes to the driver.
            setVariBright.ulLevel = (uint)level;
            setVariBright.bApplyImmediately = applyImmediately;
            rc = DemPM.PMSetVariBright2(demAdapterIndex, AdapterInformation.GetDeviceName(demAdapterIndex),
                setVariBright);
            return (GetPMCallResult(rc));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The driver's "feature not available" code, which GetPMCallResult maps to success so
        /// callers treat a missing feature like a successful call.
        /// </summary>
        private const int FeatureNotAvailable = 0xC00000;

        /// <summary>
        /// Turns FeatureNotAvailable into 0 and passes every other code through unchanged, so a
        /// real failure still reaches the caller.
        /// </summary>
        private int GetPMCallResult(int returnValue_)
        {
            switch (returnValue_)
            {
                case FeatureNotAvailable:
                    return 0;
            }
            return returnValue_;
        }
        #endregion
    }
}
