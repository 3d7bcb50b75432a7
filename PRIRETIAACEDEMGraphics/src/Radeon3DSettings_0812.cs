/*
 * Reports whether the driver can force high 3D clocks on one adapter and turns that mode on or
 * off, both through the DemCI driver wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is Radeon 3D Settings Class. It implements <see cref="IDEMRadeon3DSettings_0812"/>.
    /// </summary>
    public sealed class Radeon3DSettings_0812 : DemBase, IDEMRadeon3DSettings_0812
    {
        public Radeon3DSettings_0812(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {
        }

        public int GetForceHigh3DClockFeatureSupport(int demAdapterIndex, ref bool enabled, ref bool supported)
        {
            int retCode;
            // Both flags start false, so a failed caps query or a missing capability bit reports
            // unsupported. enabled is not changed again in this method.
            supported = false;
            enabled = false;
            try
            {
                Gdi32APICI.CIDRIVERCAPS sCapsInfo = new Gdi32APICI.CIDRIVERCAPS();
                sCapsInfo.ulSize = (uint)Marshal.SizeOf(sCapsInfo);

                retCode =
                    DemCI.CIGetDriverCaps(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex),
                                          ref sCapsInfo);

                if (retCode == 0)
                {
                    // Any set bit of the CI_DV_FORCE_HIGH_PERFORMANCE_3DCLOCKS mask in
                    // ulDriverCaps1 counts as supported.
                    if ((sCapsInfo.ulDriverCaps1 & (uint)ENUM_DRIVER_SYSTEM_CAPS.CI_DV_FORCE_HIGH_PERFORMANCE_3DCLOCKS)>0)
                    {
                        supported = true;
                    }
                }
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
            return retCode;

        }

        public int SetForceHigh3DClockFeatureEnabled(int demAdapterIndex, bool enable)
        {
            int retCode;
            try
            {
                // Passes the flag straight to CISetAdapterSpeed and returns its code. Exceptions
                // are rethrown as a plain Exception, unlike the getter's ApplicationException.
                retCode =
                    DemCI.CISetAdapterSpeed(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex),
                                         enable);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            return retCode;
        }

    }
}
