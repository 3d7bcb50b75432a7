using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Diagnostics;
using PRIRETIA.ACE.DEM.Graphics;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// 
    /// </summary>
    public class DemDriverBase
    {
        #region Constants

        // Usefull in handling the special DEM return value.
        internal const int DRIVER_INDEX_ERROR = (-1);
        /// <summary>
        /// Driver-specific failure codes that are negative, apart from the DEM_OK and DEM_FAILED
        /// values.
        /// </summary>
        internal const int DATA_TOO_LONG_ERROR = (-21);

        #endregion Constants

        #region Members

        private string traceSourceName = String.Empty;

        // Tracing
        protected TraceSource traceSource = null;
        /// <summary>
        /// The file listener is static and shared by every driver instance; the reference count
        /// decides when it is closed.
        /// </summary>
        private static TextWriterTraceListener fileListener = null;
        private static int fileListenerRefCount = 0;

        protected IntPtr hDC = IntPtr.Zero;

        #endregion Members

        #region Properities

        /// <summary>
        /// 
        /// </summary>
        protected string TraceSourceName
        {
            set
            {
                traceSourceName = value;
            }
        }

        #endregion Properities

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="enable"></param>
        private static void EnableFileListener(bool enable)
        {
            try
            {
                if (enable)
                {
                    // Only the first enable opens the file. FileMode.Create truncates any trace
                    // left from an earlier run.
                    if (fileListener == null)
                    {
                        // User Application Data is guaranteed write access by any user on
                        // domain, local or mobile
                        string strFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                        // The log goes in a subfolder of local application data; if creating it is
                        // refused, the data folder itself is used.
                        string strPRIRETIAFolder = strFolder + @"\PRIRETIA\ACE";
                        if (!System.IO.Directory.Exists(strPRIRETIAFolder))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(strPRIRETIAFolder);
                            }
                            catch (System.UnauthorizedAccessException)
                            {
                                // Already exists and somebody else has rights or we do not, either way use this folder
                                strPRIRETIAFolder = strFolder;
                            }
                        }
                        // FileShare.Read lets the trace be viewed while the file is still being
                        // written.
                        System.IO.Stream io = new System.IO.FileStream(strPRIRETIAFolder + @"\DemTrace.txt",
                            System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                        fileListener = new TextWriterTraceListener(io, "file");
                    }
                    // The count goes up even when an existing listener is reused, so each enable
                    // must be matched by one disable.
                    fileListenerRefCount++;
                }
                else
                {
                    // A disable without a matching enable drives the count negative; it then never
                    // returns to zero and the file stays open.
                    fileListenerRefCount--;
                    if (fileListenerRefCount == 0)
                    {
                        if (fileListener != null)
                        {
                            fileListener.Flush();
                            fileListener.Close();
                            fileListener.Dispose();
                            fileListener = null;
                        }
                    }
                }
            }
            catch
            {
                // Not tracing not that important
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="enable"></param>
        internal void EnableTracing(bool enable)
        {
            try
            {
                if (enable)
                {
                    if (traceSource == null)
                    {
                        // The trace source name must be set through TraceSourceName before tracing
                        // is enabled.
                        traceSource = new TraceSource(traceSourceName, SourceLevels.Information);

                        // This is noted before the listener is created, so only the instance that
                        // opens the file writes the clock-resolution header.
                        bool bFirst = null == fileListener;
                        DemDriverBase.EnableFileListener(true);

                        if (fileListener != null)
                        {
                            // Add file logging
                            traceSource.Listeners.Add(fileListener);
                        }

                        // Ticks in the duration lines are Stopwatch ticks, so this frequency is
                        // needed to turn them into seconds.
                        if (bFirst)
                        {
                            // The first time use, log the Stopwatch frequency as the 'clock resolution'
                            traceSource.TraceInformation(String.Format("{0} Ticks per Second", Stopwatch.Frequency));
                            traceSource.Flush();
                        }

                        // Implementation call to toggle internal logging
                        DoEnableTracing(true);
                    }
                }
                else
                {
                    // Removing the shared listener before releasing the count keeps the source
                    // from writing to a file that has been closed.
                    if (traceSource != null)
                    {
                        // Implementation call to toggle internal logging
                        DoEnableTracing(false);
                        if (fileListener != null)
                        {
                            traceSource.Listeners.Remove(fileListener);

                        }
                        DemDriverBase.EnableFileListener(false);

                        traceSource.Flush();
                        traceSource.Close();
                        traceSource = null;
                    }
                }
            }
            catch
            {
                // Not tracing not that important
            }
        }

        /// <summary>
        /// Hook for derived drivers to turn their own call tracing on or off. It runs after the
        /// source exists on enable and before it is torn down on disable.
        /// </summary>
        internal virtual void DoEnableTracing(bool enable)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="displayDeviceName"></param>
        /// <returns></returns>
        protected IntPtr CreateHDC(string displayDeviceName)
        {
            // Returns IntPtr.Zero when CreateDC fails; the caller must check for it and release a
            // valid handle with DeleteHDC.
            IntPtr temphDC = IntPtr.Zero;
            try
            {
                User32API.DEVMODE devmData = new User32API.DEVMODE();
                temphDC = Gdi32API.CreateDC(null, displayDeviceName, null, ref devmData);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return temphDC;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="hDC"></param>
        /// <returns></returns>
        protected int DeleteHDC(IntPtr hDC)
        {
            // A zero handle returns 0 without calling DeleteDC.
            int status = 0;
            if (hDC != IntPtr.Zero)
            {
                status = Gdi32API.DeleteDC(hDC) ? (int)RETURN_VALUES.DEM_OK : (int)RETURN_VALUES.DEM_FAILED;
                // Set hDC to Zero to provide safety in case there are any namings 
                // conflicts in the code for the variable
                hDC = new IntPtr(0);
            }
            return status;
        }

        #endregion Methods

        /// <summary>
        /// Update the ADAPTERPARAM.ulAdapterIndex to be the real Adapter index for Graphics Driver.
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="BDF"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal int UpdateIndexField(string displayName, BDFDataStruct BDF, ref uint index)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            uint temUsPhysicalAdapterIndex = 0;
            int retValue = (int)RETURN_VALUES.DEM_FAILED;
            // A negative bus number means no BDF is given; the index is left unchanged and
            // DEM_FAILED is returned.
            if (BDF.BusNo >= 0)
            {
                retValue = GetAdapterIndexFromCI(displayName, BDF, ref temUsPhysicalAdapterIndex);
                if (retValue == (int)RETURN_VALUES.DEM_OK)
                {
                    // Only the low 10 bits of the original index are kept, the physical adapter
                    // index goes in from bit 20 up, and the top bit is set. For example, index 3
                    // with physical adapter 2 gives 0x80200003.
                    index &= 1023u;
                    index = index | (temUsPhysicalAdapterIndex << 20);
                    index = index | 0x80000000u;
                }
            }

            return retValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="adapterParam"></param>
        /// <returns></returns>
        internal int GetAdapterIndexFromCI(string displayName, BDFDataStruct BDF,
            ref uint adapterParam)
        {
            // Do not initilize the retintValue here. defined to specify the return type.
            int status;
            // A device context on the named display is needed to send the driver escape.
            IntPtr hDC = CreateHDC(displayName);

            if (IntPtr.Zero != hDC)
            {
                Gdi32APICI.CWDDECMD_CIGETADAPTERINDEX cwddeCMDCIGETADAPTERINDEX = new Gdi32APICI.CWDDECMD_CIGETADAPTERINDEX();
                cwddeCMDCIGETADAPTERINDEX.cmd = new Gdi32APICI.CWDDECMD();
                cwddeCMDCIGETADAPTERINDEX.InAndOut = new Gdi32APICI.CIGETADAPTERINDEX();

                int cDDECommand = Marshal.SizeOf(cwddeCMDCIGETADAPTERINDEX);
                int nDataSize = Marshal.SizeOf(cwddeCMDCIGETADAPTERINDEX.InAndOut);

                cwddeCMDCIGETADAPTERINDEX.cmd.ulSize = (uint)(cDDECommand);
                // This command code selects the adapter-index lookup inside the driver escape.
                cwddeCMDCIGETADAPTERINDEX.cmd.ulEscape32 = 0x00400145u;
                cwddeCMDCIGETADAPTERINDEX.InAndOut.ulBus = (uint)BDF.BusNo;
                cwddeCMDCIGETADAPTERINDEX.InAndOut.ulDevice = (uint)BDF.DriverNo;
                cwddeCMDCIGETADAPTERINDEX.InAndOut.ulFunction = (uint)BDF.FunctionNo;
                // Both sizes come from Marshal.SizeOf so the driver can check them against the
                // layouts it expects.
                cwddeCMDCIGETADAPTERINDEX.InAndOut.ulSize = (uint)nDataSize;
                cwddeCMDCIGETADAPTERINDEX.InAndOut.ulFlags = 1u; // Beware: This is set, Bus-Device-Function processing is enabled
                // The padding array is allocated so the marshalled struct has its full fixed size.
                cwddeCMDCIGETADAPTERINDEX.InAndOut.ulPadding = new uint[2];     // default padding
                // Using Param out for output. Do not need input but the parameter cannot be null.

                Gdi32APICI.CIGETADAPTERINDEX outDataS = new Gdi32APICI.CIGETADAPTERINDEX();
                // The output buffer starts as a copy of the input data; the driver writes the
                // adapter index into it.
                outDataS = cwddeCMDCIGETADAPTERINDEX.InAndOut;
                // 0x7306 is the escape function id passed to ExtEscape for this command.
                status = Gdi32APICI.ExtEscapeX(hDC,
                    0x7306,
                    cDDECommand, ref cwddeCMDCIGETADAPTERINDEX, nDataSize, ref outDataS);

                if (status == (int)RETURN_VALUES.DEM_OK)
                {
                    // The adapter index is only written back when the escape succeeds; otherwise
                    // the caller's value is left as it was.
                    adapterParam = outDataS.ulAdapterIndex;
                }

                // The DC is released on both success and failure paths once it was created.
                DeleteHDC(hDC);
            }
            else
            {
                status = (int)RETURN_VALUES.DEM_FAILED;
            }
            return status;
        }
    }
}
