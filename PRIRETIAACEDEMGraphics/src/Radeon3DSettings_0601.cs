/*
 * Reports whether CAL is available on one adapter and switches it on or off through the DemCI
 * driver wrapper. Support needs both the driver's CAL-supported flag and a match between this
 * adapter's device path and one of the device paths in the CAL status. Exceptions are rethrown as
 * ApplicationException with only the original message.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// This is Radeon 3D Settings Class. It implements <see cref="IDEMRadeon3DSettings_0601"/>.
    /// </summary>
    public sealed class Radeon3DSettings_0601 : DemBase, IDEMRadeon3DSettings_0601
    {
        public Radeon3DSettings_0601(DemDriverDI demDITemp, DemDriverCI demCITemp, OSAdapterInfo adapterInformation)
            : base(demDITemp, demCITemp, adapterInformation)
        {

        }

        /// <summary>
        /// The returned code comes from CIGetCalSupported alone. A failed status query or a missing
        /// path match only leaves supported false.
        /// </summary>
        public int GetCALSupported(int demAdapterIndex, ref bool supported)
        {
            supported = false;
            int retCode = 0;
            try
            {
                string displayDeviceName = this.AdapterInformation.GetDeviceName(demAdapterIndex);
                retCode = DemCI.CIGetCalSupported(demAdapterIndex, displayDeviceName, ref supported);

                if (supported)
                {
                    supported = false;
                    Gdi32APICI.CICALSTATUS calStatus = new Gdi32APICI.CICALSTATUS();
                    calStatus.ulSize = (uint)Marshal.SizeOf(calStatus);

                    if (0 == DemCI.CIGetCalStatus(demAdapterIndex, displayDeviceName, ref calStatus))
                    {
                        string deviceIDPath;
                        // The path comes from GetDeviceIDPath or GetDeviceIDPathExt depending on
                        // DemShare.IsLHOS. It is then cut to start at "system" or at the first "{"
                        // respectively. If that marker is missing, IndexOf gives -1, Substring
                        // throws, and the caller gets an ApplicationException.
                        if (!DemShare.IsLHOS)
                        {
                            deviceIDPath = this.AdapterInformation.GetDeviceIDPath(demAdapterIndex).ToLower(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            deviceIDPath = this.AdapterInformation.GetDeviceIDPathExt(demAdapterIndex).ToLower(CultureInfo.InvariantCulture);
                        }
                        if (!DemShare.IsLHOS)
                        {
                            deviceIDPath = deviceIDPath.Substring(deviceIDPath.IndexOf("system"));
                        }
                        else
                        {
                            int startIndex = deviceIDPath.IndexOf("{");
                            deviceIDPath = deviceIDPath.Substring(startIndex);
                        }
                        deviceIDPath = deviceIDPath.Trim();

                        // Both sides are lowercased and trimmed before a case-insensitive compare.
                        // Only the first ulAdapterCount entries are checked, and the first match
                        // sets supported and ends the search.
                        for (int i = 0; i < calStatus.ulAdapterCount; i++)
                        {
                            string tmpPathName = calStatus.sCALDevInfo[i].ucDevicePath;

                            tmpPathName = tmpPathName.ToLower(CultureInfo.InvariantCulture);
                            tmpPathName = tmpPathName.Trim();

                            if (tmpPathName.Equals(deviceIDPath, StringComparison.InvariantCultureIgnoreCase))
                            {
                                supported = true;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
            return retCode;
        }

        public int SetCALEnabled(int demAdapterIndex, bool enable)
        {
            int retCode = 0;
            try
            {
                Gdi32APICI.CICALSTATUS calStatus = new Gdi32APICI.CICALSTATUS();
                calStatus.ulSize = (uint)Marshal.SizeOf(calStatus);

                // The status struct is sent with only its size set, and enable decides the
                // requested state.
                retCode =DemCI.CISetCalStatus(demAdapterIndex, this.AdapterInformation.GetDeviceName(demAdapterIndex), enable, ref calStatus);
            }
            catch (Exception e)
            {

                throw new ApplicationException(e.Message);
            }
            return retCode;
        }
    }
}
