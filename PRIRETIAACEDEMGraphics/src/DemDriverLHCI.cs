using System;
using System.Runtime.InteropServices;
using System.Text;
using PRIRETIA.ACE.Gdi32API;

namespace PRIRETIA.ACE.DEM.Graphics
{
    internal sealed class DemDriverLHCI : DemDriverCI
    {
        /// <summary>
        /// Every escape call from this class goes through this one helper. It takes the command, an
        /// output template and the status by reference, and returns the driver's output as an
        /// object.
        /// </summary>
        DEMToADLCall EscapeCall;
        /// <summary>
        /// The three buffers below are owned by this instance. They are allocated in the
        /// constructor and freed only in the finalizer.
        /// </summary>
        IntPtr _registryNameGlobal = IntPtr.Zero;
        IntPtr _registryValueGlobal = IntPtr.Zero;
        IntPtr _registrySubNameGlobal = IntPtr.Zero;

        /// <summary>
        /// This guards the shared registry buffers above. Only registry reads and writes take it;
        /// the other escapes do not use those buffers.
        /// </summary>
        private readonly object LockRegistryDriverCall = new object();

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal DemDriverLHCI()
            : base()
        {
            EscapeCall = new DEMToADLCall();
            // The name buffers use MaxRegistryNameLength and the value buffer uses MaxBufferSize.
            // A registry value written through this class can be at most MaxBufferSize bytes.
            _registryNameGlobal = Marshal.AllocCoTaskMem(MaxRegistryNameLength);
            _registryValueGlobal = Marshal.AllocCoTaskMem(MaxBufferSize);
            _registrySubNameGlobal = Marshal.AllocCoTaskMem(MaxRegistryNameLength);
        }

        /// <summary>
        /// Finalizer only, so the buffers stay allocated until the garbage collector finalizes this
        /// object. The zero checks skip buffers that were never allocated.
        /// </summary>
        ~DemDriverLHCI()
        {
            if (_registryNameGlobal != IntPtr.Zero)
                Marshal.FreeCoTaskMem(_registryNameGlobal);
            if (_registryValueGlobal != IntPtr.Zero)
                Marshal.FreeCoTaskMem(_registryValueGlobal);
            if (_registrySubNameGlobal != IntPtr.Zero)
                Marshal.FreeCoTaskMem(_registrySubNameGlobal);
        }

        /// <summary>
        /// Returns the chip set of the display adapter.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="chipSetID">The chip set ID</param>
        /// <returns>Result status.</returns>
        internal override int CIGetChipSetID(int adapterIndex, string displayName, ref Gdi32APICI.CICHIPSETID chipSetID)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            // The caller's struct is passed as the output template, so the helper knows the type
            // to return. The result replaces chipSetID whatever the status, and retVal carries the
            // driver status.
            Gdi32APICI.CICHIPSETID chipSetIDTemp = chipSetID;
            chipSetID = (Gdi32APICI.CICHIPSETID)EscapeCall.DoOneDriverCall(
                            adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_CHIPSETID,
                            cmd, chipSetIDTemp, ref retVal);

            return retVal;
        }

        /// <summary>
        /// Return the ASIC ID.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="asicID">The display adapter ASIC ID.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetAsicID(int adapterIndex, string displayName, ref Gdi32APICI.CIASICID asicID)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIASICID asicIDTemp = asicID;
            asicID = (Gdi32APICI.CIASICID)EscapeCall.DoOneDriverCall(
                        adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_ASICID,
                        cmd, asicIDTemp, ref retVal);

            return retVal;
        }

        /// <summary>
        /// Return the ASIC extended ID.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="asicIDExt">The display adapter ASIC ID.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetAsicIDExt(int adapterIndex, string displayName,
                                             ref Gdi32APICI.CIASICID_EXT asicIDExt)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIASICID_EXT asicIDTemp = asicIDExt;
            asicIDExt = (Gdi32APICI.CIASICID_EXT)EscapeCall.DoOneDriverCall(adapterIndex,
                                                                displayName,
                                                                (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_ASICID_EXT,
                                                                cmd, asicIDTemp, ref retVal);

            return retVal;
        }

        /// <summary>
        /// Return the registry string value of a brarivia setting
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="driverPathOption">A value indicates the driver data 
        /// retrieving option.</param>
        /// <param name="subKey">The specific registry sub key under Performance for CUS.</param>
        /// <param name="registryKey">The name of the driver setting.</param>
        /// <param name="registryValue">The string value of the setting.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetRegistryStringValue(int adapterIndex, string displayName,
                                                       int driverPathOption, string subKey,
                                                       string registryKey, ref string registryValue)
        {
            Demdrv.BDFDataStruct BDF = new Demdrv.BDFDataStruct();
            BDF.BusNo = -1;
            // A BusNo of -1 marks the BDF data as absent, so the BDF overload uses the plain
            // adapter path.
            return CIGetRegistryStringValue(adapterIndex, displayName, BDF, driverPathOption,
                                            subKey, registryKey, ref registryValue);
        }

        internal override int CIGetRegistryStringValue(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF,
                                                   int driverPathOption, string subKey,
                                                   string registryKey, ref string registryValue)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            // 'registryValue' ma not be null.
            int strLength = 0 == registryValue.Length ? 256 : registryValue.Length;
            byte[] regValueBinary = new byte[strLength];
            // A BusNo of zero or more selects the BDF-addressed read. The overload without BDF
            // sets BusNo to -1, so the plain adapter path is used.
            retVal = CIGetRegistryBinaryValue(adapterIndex, displayName, BDF, 0 <= BDF.BusNo ? true : false, driverPathOption,
                                              subKey, registryKey, (int)CIESCAPEREGTYPE.REG_BINARY,
                                              ref regValueBinary, ref strLength);
            if (0 == retVal)
            {
                IntPtr outStr = Marshal.AllocCoTaskMem(strLength);
                Marshal.Copy(regValueBinary, 0, outStr, strLength);
                // The length is passed, so exactly strLength bytes become characters, embedded
                // zero bytes included. strLength now holds the size the driver reported, not the
                // buffer size.
                registryValue = Marshal.PtrToStringAnsi(outStr, strLength);
                Marshal.FreeCoTaskMem(outStr);

                // Strings of zero or one character are kept as read. Longer ones have every NUL
                // removed, not only the trailing one.
                if (1 < strLength)
                {
                    RemoveSlashZeroFromString(ref registryValue);
                }
            }
            else
            {
                // Else sets a empty string.
                registryValue = "";
            }

            return retVal;
        }

        /// <summary>
        /// Return the registry DWORD value of a brarivia setting
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="subKey">The specific registry sub key under Performance for CUS.</param>
        /// <param name="driverPathOption">A value indicates the driver data 
        /// retrieving option.</param>
        /// <param name="registryKey">The name of the driver setting.</param>
        /// <param name="registryValue">The DWORD value of the setting.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetRegistryDWordValue(int adapterIndex, string displayName,
                                                      int driverPathOption, string subKey,
                                                      string registryKey, ref int registryValue)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_INVALID_VIDEO_PARAMETERS;
            int binaryLength = sizeof(int);
            // A DWORD read uses a 4-byte buffer, so the driver has to report 4 bytes or fewer for
            // the copy to succeed.
            byte[] registryValueTemp = new byte[binaryLength];

            retVal = CIGetRegistryBinaryValue(adapterIndex,
                                              displayName,
                                              driverPathOption, subKey,
                                              registryKey,
                                              (int)CIESCAPEREGTYPE.REG_DWORD,
                                              ref registryValueTemp,
                                              ref binaryLength);
            if (retVal == (int)EDISPLAY.DH_STATUS_OK)
            {
                // The bytes are read in machine byte order, which is little-endian on the
                // platforms where .NET Framework runs. registryValue is left unchanged if the read
                // fails.
                registryValue = BitConverter.ToInt32(registryValueTemp, 0);
            }

            return retVal;
        }

        /// <summary>
        /// Set the registry string value of a brarivia setting
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="driverPathOption">A value indicates the driver data 
        /// retrieving option.</param>
        /// <param name="subKey">The specific registry sub key under Performance for CUS.</param>
        /// <param name="registryKey">The name of the driver setting.</param>
        /// <param name="registryValue">The string value of the setting.</param>
        /// <returns>Result status.</returns>
        internal override int CISetRegistryStringValue(int adapterIndex, string displayName,
                                                       int driverPathOption, string subKey,
                                                       string registryKey, string registryValue)
        {
            Demdrv.BDFDataStruct BDF = new Demdrv.BDFDataStruct();
            BDF.BusNo = -1;
            // A BusNo of -1 makes the BDF overload write through the plain adapter path.
            return CISetRegistryStringValue(adapterIndex, displayName,
                                                      BDF, driverPathOption, subKey, registryKey, registryValue);
        }

        internal override int CISetRegistryStringValue(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF,
                                                   int driverPathOption, string subKey,
                                                   string registryKey, string registryValue)
        {
            // An empty value is rejected with -1, not with an EDISPLAY code, and the driver is
            // never called.
            if (0 == registryValue.Length)
            {
                return -1;
            }

            // This interleaves a NUL after every character, so "AB" becomes "A\0B\0" with a length
            // of 4. After the ANSI conversion below, each character becomes one byte. The data is
            // therefore sent as two bytes per character, low byte first, for characters that map
            // to a single ANSI byte.
            AddedSlashZeroToString(ref registryValue);
            // Sets the registry string value.
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            // The length already counts the added NULs, so "AB" is written as 4 bytes. The
            // terminator that StringToCoTaskMemAnsi appends lies past strLength and is not copied.
            int strLength = registryValue.Length;
            byte[] regValueBinary = new byte[strLength];

            IntPtr outStr = Marshal.StringToCoTaskMemAnsi(registryValue);
            Marshal.Copy(outStr, regValueBinary, 0, strLength);
            Marshal.FreeCoTaskMem(outStr);

            // As with the read, a BusNo of zero or more selects the BDF-addressed write.
            retVal = CISetRegistryBinaryValue(adapterIndex, displayName, BDF, 0 <= BDF.BusNo ? true : false, driverPathOption, subKey,
                                              registryKey, (int)CIESCAPEREGTYPE.REG_SZ,
                                              regValueBinary, strLength);
            return retVal;
        }

        void AddedSlashZeroToString(ref string registryValue)
        {
            // The doubled length is the output size. Each loop pass consumes one source character
            // and writes two slots, so the loop runs for the original length.
            int newStrLen = registryValue.Length * 2; ;
            char[] chs = new char[newStrLen];
            int tmpi = 0;

            for (int i = 0; i < newStrLen / 2; i++)
            {
                chs[tmpi] = registryValue[i];
                tmpi++;
                chs[tmpi] = '\0';
                tmpi++;
            }

            registryValue = new string(chs);
        }

        /// <summary>
        /// Set the registry DWORD value of a brarivia setting
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="subKey">The specific registry sub key under Performance for CUS.</param>
        /// <param name="driverPathOption">A value indicates the driver data 
        /// retrieving option.</param>
        /// <param name="registryKey">The name of the driver setting.</param>
        /// <param name="registryValue">The DWORD value of the setting.</param>
        /// <returns>Result status.</returns>
        internal override int CISetRegistryDWordValue(int adapterIndex, string displayName,
                                                      int driverPathOption, string subKey,
                                                      string registryKey, int registryValue)
        {
            // A default BDF with useBDF false sends the write through the plain adapter path.
            return CISetRegistryDWordValue(adapterIndex, displayName, new Demdrv.BDFDataStruct(),
                    false, driverPathOption, subKey, registryKey, registryValue);
        }

        internal override int CISetRegistryDWordValue(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF,
                                                  int driverPathOption, string subKey,
                                                  string registryKey, int registryValue)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_INVALID_VIDEO_PARAMETERS;
            int binaryLength = sizeof(int);
            // The bytes are in machine byte order and always 4 bytes long, which matches
            // binaryLength.
            byte[] registryValueTemp = BitConverter.GetBytes(registryValue);
            retVal = CISetRegistryBinaryValue(adapterIndex, displayName, BDF, useBDF,
                                              driverPathOption, subKey, registryKey,
                                              (int)CIESCAPEREGTYPE.REG_DWORD,
                                              registryValueTemp, binaryLength);

            return retVal;
        }

        /// <summary>
        /// Return the registry binary value of a brarivia setting
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="driverPathOption">A value indicates the driver data 
        /// retrieving option.</param>
        /// <param name="subKey">The specific registry sub key under Performance for CUS.</param>
        /// <param name="registryKey">The name of the driver setting.</param>
        /// <param name="registryKeyType">The type of the driver setting.</param>
        /// <param name="registryValue">The binary value of the setting.</param>
        /// <param name="binaryLength">The length of the binary value.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetRegistryBinaryValue(int adapterIndex, string displayName,
                                                       int driverPathOption, string subKey,
                                                       string registryKey,
                                                       int registryKeyType,
                                                       ref byte[] registryValue,
                                                       ref int binaryLength)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIREGISTRYDATA cmd;
            Gdi32APICI.CIREGISTRYDATA outData;

            // The three CoTaskMem buffers are allocated once per instance and reused by every
            // registry call. The lock keeps concurrent reads and writes from overwriting each
            // other's data in them.
            lock (LockRegistryDriverCall)
            {
                // The caller's array length, capped at the value buffer size, is sent as
                // ulDataSize, telling the driver the largest amount of data it may return.
                binaryLength = registryValue.Length;
                cmd = new Gdi32APICI.CWDDECMD_CIREGISTRYDATA();
                cmd.InAndOut.pValueName = _registryNameGlobal;
                cmd.InAndOut.pValueName = Marshal.StringToCoTaskMemAnsi(registryKey);
                if (subKey != null && subKey.Length > 0)
                {
                    cmd.InAndOut.pSubSection = _registrySubNameGlobal;
                    cmd.InAndOut.pSubSection = Marshal.StringToCoTaskMemAnsi(subKey);
                }
                cmd.InAndOut.pData = _registryValueGlobal;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulDataSize = (uint)Math.Min(binaryLength, MaxBufferSize);
                cmd.InAndOut.ulType = (uint)registryKeyType;
                cmd.InAndOut.usDevice = (ushort)driverPathOption;
                // The option is also sent as its character code: option 3 becomes '3', which is
                // 51. Only options 0 to 9 map to a single digit character.
                cmd.InAndOut.usDeviceAsciiCode = (ushort)(driverPathOption + (int)'0');
                outData = new Gdi32APICI.CIREGISTRYDATA();
                outData = cmd.InAndOut;
                outData = (Gdi32APICI.CIREGISTRYDATA)EscapeCall.DoOneDriverCall(adapterIndex,
                                    displayName,
                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_READ_REGISTRY_VALUE,
                                    cmd,
                                    outData,
                                    ref retVal);
                Marshal.FreeCoTaskMem(cmd.InAndOut.pValueName);
                Marshal.FreeCoTaskMem(cmd.InAndOut.pSubSection);
                if (0 == retVal)
                {
                    // The driver's reported size controls the copy. Marshal.Copy throws if it
                    // exceeds registryValue.Length, so the caller's buffer has to be at least as
                    // large as the stored value.
                    Marshal.Copy(outData.pData, registryValue, 0, (int)outData.ulDataSize);
                    // On success binaryLength becomes the actual data size. On failure it stays at
                    // the buffer size set above.
                    binaryLength = (int)outData.ulDataSize;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Set the registry binary value of a brarivia setting
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="driverPathOption">A value indicates the driver data 
        /// retrieving option.</param>
        /// <param name="subKey">The specific registry sub key under Performance for CUS.</param>
        /// <param name="registryKey">The name of the driver setting.</param>
        /// <param name="registryKeyType">The type of the driver setting.</param>
        /// <param name="registryValue">The binary value of the setting.</param>
        /// <param name="binaryLength">The length of the binary value.</param>
        /// <returns>Result status.</returns>
        internal override int CISetRegistryBinaryValue(int adapterIndex, string displayName,
                                                       int driverPathOption, string subKey,
                                                       string registryKey,
                                                       int registryKeyType,
                                                       byte[] registryValue,
                                                       int binaryLength)
        {
            // A default BDF with usingBDF false sends the write through the plain adapter path.
            return CISetRegistryBinaryValue(adapterIndex, displayName, new Demdrv.BDFDataStruct(), false,
                                            driverPathOption, subKey,
                                            registryKey, registryKeyType, registryValue,
                                            binaryLength);
        }

        internal int CISetRegistryBinaryValue(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool usingBDF,
                                                  int driverPathOption, string subKey,
                                                  string registryKey, int registryKeyType,
                                                  byte[] registryValue, int binaryLength)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;

            lock (LockRegistryDriverCall)
            {
                Gdi32APICI.CWDDECMD_CIREGISTRYDATA cmd = new Gdi32APICI.CWDDECMD_CIREGISTRYDATA();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIREGISTRYDATA();
                int cmdDataSize = Marshal.SizeOf(cmd);
                // The value is staged in the shared value buffer before the command is built, so
                // binaryLength must not exceed MaxBufferSize. This happens inside the lock, so no
                // concurrent read can reuse the buffer in the meantime.
                if (binaryLength > MaxBufferSize)
                    return (int)EDISPLAY.DH_ERROR_INVALID_VIDEO_PARAMETERS;
                Marshal.Copy(registryValue, 0, _registryValueGlobal, binaryLength);
                int InAndOutDataSize = Marshal.SizeOf(cmd.InAndOut);
                // The header size covers the whole command, the header plus the registry data. The
                // registry data carries its own ulSize, set a few lines below.
                cmd.cmd.ulSize = (uint)cmdDataSize;
                // The write escape ID goes into the command header here and is also passed as the
                // function ID to the call.
                cmd.cmd.ulEscape32 = (uint)Demdrv.CIESCAPEFUNCIONID.EFID_WRITE_REGISTRY_VALUE;
                cmd.InAndOut.pValueName = _registryNameGlobal;
                cmd.InAndOut.pValueName = Marshal.StringToCoTaskMemAnsi(registryKey);
                if (subKey != null && subKey.Length > 0)
                {
                    cmd.InAndOut.pSubSection = _registrySubNameGlobal;
                    cmd.InAndOut.pSubSection = Marshal.StringToCoTaskMemAnsi(subKey);
                }
                cmd.InAndOut.pData = _registryValueGlobal;
                cmd.InAndOut.ulSize = (uint)InAndOutDataSize;
                cmd.InAndOut.ulDataSize = (uint)binaryLength;
                cmd.InAndOut.ulType = (uint)registryKeyType;
                cmd.InAndOut.usDevice = (ushort)driverPathOption;
                cmd.InAndOut.usDeviceAsciiCode = (ushort)(driverPathOption + (int)'0');

                IntPtr valueName = cmd.InAndOut.pValueName, subSection = cmd.InAndOut.pSubSection;
                // With usingBDF the call is addressed through the BDF data. Otherwise the adapter
                // index and display name are used.
                if (usingBDF)
                    cmd.InAndOut = (Gdi32APICI.CIREGISTRYDATA)EscapeCall.DoOneDriverCall(adapterIndex,
                                    displayName,
                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_WRITE_REGISTRY_VALUE,
                                    cmd,
                                    cmd.InAndOut,
                                    ref retVal, BDF);
                else
                    cmd.InAndOut = (Gdi32APICI.CIREGISTRYDATA)EscapeCall.DoOneDriverCall(adapterIndex,
                                    displayName,
                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_WRITE_REGISTRY_VALUE,
                                    cmd,
                                    cmd.InAndOut,
                                    ref retVal);
                Marshal.FreeCoTaskMem(valueName);
                Marshal.FreeCoTaskMem(subSection);

            }

            return retVal;
        }

        /// <summary>
        /// Notifies the driver for tablet mode change.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="hidden">Indicates if tablet mode are hidden.</param>
        /// <returns>Result status.</returns>
        internal override int CIHideModeChange(int adapterIndex, string displayName, bool hidden)
        {
            // This driver does not handle the tablet mode notification; the call always reports
            // not supported.
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Return the workstation flag.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="workstation">The workstation info.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetWorkstationFlag(int adapterIndex, string displayName,
                                                   ref Gdi32APICI.CIWSINFO workstation)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIWSINFO workstationTemp = workstation;
            workstation = (Gdi32APICI.CIWSINFO)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               (uint)Demdrv.CIESCAPEFUNCIONID.EFID_WORKSTATION_MODE,
                                               cmd,
                                               workstationTemp,
                                               ref retVal);

            return retVal;
        }

        /// <summary>
        /// Return the driver capabilities.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="driverCaps">The driver capabilities.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetDriverCaps(int adapterIndex, string displayName,
                                              ref Gdi32APICI.CIDRIVERCAPS driverCaps)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIDRIVERCAPS driverCapsTemp = driverCaps;
            driverCaps = (Gdi32APICI.CIDRIVERCAPS)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               (uint)Demdrv.CIESCAPEFUNCIONID.EFID_ATIDEMRV_CAPS,
                                               cmd,
                                               driverCapsTemp,
                                               ref retVal);

            return retVal;
        }

        /// <summary>
        /// Gets the theater mode.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="theaterMode">Theater mode info out.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetTheaterMode(int adapterIndex, string displayName,
                                               ref Gdi32APICI.CIOVLTHEATERMODE theaterMode)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIOVLTHEATERMODE theaterModeTemp = theaterMode;
            theaterMode = (Gdi32APICI.CIOVLTHEATERMODE)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               (uint)Demdrv.CIESCAPEFUNCIONID.EFID_THEATER_MODE,
                                               cmd,
                                               theaterModeTemp,
                                               ref retVal);

            return retVal;
        }

        /// <summary>
        /// Sets the theater mode.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="theaterMode">Theater mode info in.</param>
        /// <returns>Result status.</returns>
        internal override int CISetTheaterMode(int adapterIndex, string displayName,
                                               Gdi32APICI.CIOVLTHEATERMODE theaterMode)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIOVLTHEATERMODE cmd = new Gdi32APICI.CWDDECMD_CIOVLTHEATERMODE();
            // The settings travel in the command. The IntPtr template below only lets the helper
            // return something; the result is discarded and only retVal matters.
            cmd.InAndOut = theaterMode;

            IntPtr pTemp = new IntPtr();

            pTemp = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               (uint)Demdrv.CIESCAPEFUNCIONID.EFID_SET_THEATER_MODE,
                                               cmd,
                                               pTemp,
                                               ref retVal);

            return retVal;
        }

        /// <summary>
        /// Gets the user selections.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="userSelections">The user selections.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetUserSelections(int adapterIndex, string displayName,
                                                  ref Gdi32APICI.CIUSERSELECTIONS userSelections)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIUSERSELECTIONS userSelectionsTemp = userSelections;
            userSelections = (Gdi32APICI.CIUSERSELECTIONS)EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_PERSISTENCE,
                                                    cmd,
                                                    userSelectionsTemp,
                                                    ref retVal);

            return retVal;
        }

        /// <summary>
        /// Sets the user selections.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="userSelections">The user selections.</param>
        /// <returns>Result status.</returns>
        internal override int CISetUserSelections(int adapterIndex, string displayName,
                                                  Gdi32APICI.CIUSERSELECTIONS userSelections)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIUSERSELECTIONS cmd = new Gdi32APICI.CWDDECMD_CIUSERSELECTIONS();
            // The selections travel in the command, and a CIULONG is passed as the output
            // template.
            cmd.InAndOut = userSelections;

            EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_SET_PERSISTENCE,
                                                    cmd,
                                                    new Gdi32APICI.CIULONG(),
                                                    ref retVal);

            return retVal;
        }

        /// <summary>
        /// Gets the desktop rotation state.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="rotation">Gets the rotation.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetRotation(int adapterIndex, string displayName,
                                                           ref Gdi32APICI.CIROTATION rotation)
        {
            // Rotation, mouse tracking, very large desktop and dump data are not supported here.
            // These methods return the status without calling the driver.
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Sets the desktop rotation state.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="rotation">Sets the display rotation.</param>
        /// <param name="rotationSupport">Gets the rotation supported state.</param>
        /// <returns>Result status.</returns>
        internal override int CISetRotation(int adapterIndex,
                                                               string displayName,
                                                               Gdi32APICI.CIROTATION rotation,
                                                               ref Gdi32APICI.CIULONG rotationSupport)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Vaildates the desktop rotation.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="rotation">Sets the display rotation.</param>
        /// <param name="rotationSupport">Gets the rotation supported state.</param>
        /// <returns>Result status.</returns>
        internal override int CIValidationRotation(int adapterIndex,
                                                                   string displayName,
                                                                   Gdi32APICI.CIROTATION rotation,
                                                                   ref Gdi32APICI.CIULONG rotationSupport)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Gets the mouse orientation.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="mouseOrientation">Gets the mouse orientation.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetMouseTrack(int adapterIndex,
                                                             string displayName,
                                                             ref Gdi32APICI.CIMOUSEORIENTATION mouseOrientation)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Sets the mouse orientation.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="mouseOrientation">Sets the mouse orientation.</param>
        /// <returns>Result status.</returns>
        internal override int CISetMouseTrack(int adapterIndex,
                                                             string displayName,
                                                             Gdi32APICI.CIMOUSEORIENTATION museOrientation)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Gets the aspect ratio.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="aspect">Aspect ratio info.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetACEAspect(int adapterIndex,
                                                                string displayName,
                                                                ref Gdi32APICI.CIACEASPECT aspect)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIACEASPECT aspectTemp = aspect;
            aspect = (Gdi32APICI.CIACEASPECT)EscapeCall.DoOneDriverCall(
                                                      adapterIndex,
                                                      displayName,
                                                      (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_ACE_ASPECT,
                                                      cmd,
                                                      aspectTemp,
                                                      ref retVal);

            return retVal;
        }

        /// <summary>
        /// Restore default ACE desktop aspects
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="BDF">BDF data for customized driver.</param>
        /// <param name="usingBDF">Indicate using BDF data for customized driver.</param>
        /// <returns>Result status.</returns>        
        internal override int CIRestoreACEDefault(int adapterIndex,
                                                                     string displayName,
                                                                     Demdrv.BDFDataStruct BDF,
                                                                     bool usingBDF)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
            // Nothing is read back. The IntPtr template is only a placeholder, and the outcome is
            // reported through retVal.
            IntPtr pTemp = new IntPtr();

            pTemp = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex,
                                                      displayName,
                                                      (uint)Demdrv.CIESCAPEFUNCIONID.EFID_RESTORE_ACE_DEFAULT,
                                                      cmd,
                                                      pTemp,
                                                      ref retVal, BDF, usingBDF);

            return retVal;
        }

        /// <summary>
        /// Gets the validation information of the graphic card VBIOS.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="videoBiosInfo">VBIOS validation information.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetVideoBiosInfo(int adapterIndex,
                                                                    string displayName,
                                                                    ref Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfo)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfoTemp = videoBiosInfo;
            videoBiosInfo = (Gdi32APICI.CIVIDEOBIOSINFO)EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GETVIDEOBIOSINFO,
                                                    cmd,
                                                    videoBiosInfoTemp,
                                                    ref retVal);
            return retVal;
        }

        /// <summary>
        /// Gets the multi vpu information.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="multiVPUStatus">Multi VPU status out.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetMultiVPU(int adapterIndex,
                                                               string displayName,
                                                               ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIMULTIVPU cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPU();

            // A single multi-VPU escape serves get, get-slave and set. ulFunction selects the
            // operation.
            cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_GET_STATUS;

            Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatusTemp = multiVPUStatus;
            multiVPUStatus = (Gdi32APICI.CIMULTIVPUSTATUS)EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_MULTIVPU,
                                                    cmd,
                                                    multiVPUStatusTemp,
                                                    ref retVal);

            return retVal;
        }

        /// <summary>
        /// Gets the multi vpu information.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="slaveBit">The slave bit</param>
        /// <param name="multiVPUStatus">Multi VPU status out.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetMultiVPUSelectedSlave(int adapterIndex,
                                                               string displayName,
                                                               uint slaveBit,
                                                               ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIMULTIVPU cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPU();

            cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_GET_SELECTED_SLAVE;
            // slaveBit goes to the driver unchanged in ulArg1.
            cmd.InAndOut.ulArg1 = slaveBit;

            Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatusTemp = multiVPUStatus;
            multiVPUStatus = (Gdi32APICI.CIMULTIVPUSTATUS)EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_MULTIVPU,
                                                    cmd,
                                                    multiVPUStatusTemp,
                                                    ref retVal);

            return retVal;
        }

        /// <summary>
        /// Sets the multi vpu status.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="enableBit">Enable bit.</param>
        /// <param name="multiVPUStatus">Multi VPU status, out.</param>
        /// <returns>Result status.</returns>
        internal override int CISetMultiVPU(int adapterIndex,
                                                               string displayName,
                                                               uint enableBit,
                                                               ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIMULTIVPU cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPU();

            cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_SET_ENABLE;
            // enableBit goes to the driver unchanged in ulArg1.
            cmd.InAndOut.ulArg1 = enableBit;

            Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatusTemp = multiVPUStatus;
            multiVPUStatus = (Gdi32APICI.CIMULTIVPUSTATUS)EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_MULTIVPU,
                                                    cmd,
                                                    multiVPUStatusTemp,
                                                    ref retVal);

            return retVal;
        }

        /// <summary>
        /// Gets the multi vpu capibilities.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="multiVPUCaps">The multi VPU capibility out.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetMultiVPUCaps(int adapterIndex,
                                                               string displayName,
                                                               ref Gdi32APICI.CIMULTIVPUCAPS multiVPUCaps)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            // The caps query sends a plain header only; the struct is passed as the output
            // template.
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIMULTIVPUCAPS multiVPUCapsTemp = multiVPUCaps;
            multiVPUCaps = (Gdi32APICI.CIMULTIVPUCAPS)EscapeCall.DoOneDriverCall(
                                                     adapterIndex,
                                                     displayName,
                                                     (uint)Demdrv.CIESCAPEFUNCIONID.EFID_MULTIVPU_CAPS,
                                                     cmd,
                                                     multiVPUCapsTemp,
                                                     ref retVal);
            return retVal;
        }

        /// <summary>
        /// Gets the multi vpu QUAD capibilities.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="BDF">BDF data for customized driver.</param>
        /// <param name="multiVPUQuadCaps">The multi VPU QUAD capibility out.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetMultiVPUQuadCaps(int adapterIndex,
                                                               string displayName, Demdrv.BDFDataStruct BDF,
                                                               ref Gdi32APICI.CIMULTIVPUQUADCAPS multiVPUQuadCaps)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CIMULTIVPUQUADCAPS multiVPUQuadCapsTemp = multiVPUQuadCaps;
            multiVPUQuadCaps = (Gdi32APICI.CIMULTIVPUQUADCAPS)EscapeCall.DoOneDriverCall(
                                                     adapterIndex,
                                                     displayName,
                                                     (uint)Demdrv.CIESCAPEFUNCIONID.EFID_MULTIVPUQUAD_CAPS,
                                                     cmd,
                                                     multiVPUQuadCapsTemp,
                                                     ref retVal, BDF);
            return retVal;
        }

        /// <summary>
        /// Gets the multi vpu information.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="BDF">BDF data for customized driver.</param>
        /// <param name="multiVPUStatus">Multi VPU status out.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetMultiVPUQuad(int adapterIndex,
                                                               string displayName, Demdrv.BDFDataStruct BDF,
                                                               ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            // Plain get: an empty slave combination is sent with the get-status function.
            return CIGetSetMultiVPUQuad(adapterIndex, displayName, BDF, new Gdi32APICI.MVPUComb(), (int)Demdrv.QUADOPER.Get, ref multiVPUStatus);
        }

        internal override int CIGetMultiVPUQuadWithSlaveCombination(int adapterIndex,
                                                               string displayName, Demdrv.BDFDataStruct BDF, Gdi32APICI.MVPUComb combination,
                                                               ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            return CIGetSetMultiVPUQuad(adapterIndex, displayName, BDF, combination, (int)Demdrv.QUADOPER.GetSlave, ref multiVPUStatus);
        }

        internal override int CISetMultiVPUQuad(int adapterIndex,
                                                               string displayName, Demdrv.BDFDataStruct BDF, Gdi32APICI.MVPUComb combination,
                                                               ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            return CIGetSetMultiVPUQuad(adapterIndex, displayName, BDF, combination, (int)Demdrv.QUADOPER.Set, ref multiVPUStatus);
        }

        internal int CIGetSetMultiVPUQuad(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, Gdi32APICI.MVPUComb combination, 
                                        int operation, ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIMULTIVPUQUAD cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPUQUAD();

            // Set-enable is assigned first, but the switch always overwrites it. An unknown
            // operation falls back to get-status, so it never writes.
            cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_SET_ENABLE;

            switch (operation)
            {
                case (int)Demdrv.QUADOPER.Get:
                    cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_GET_STATUS;
                    break;
                case (int)Demdrv.QUADOPER.GetSlave:
                    cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_GET_SELECTED_SLAVE;
                    break;
                case (int)Demdrv.QUADOPER.Set:
                    cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_SET_ENABLE;
                    break;
                default:
                    cmd.InAndOut.ulFunction = (uint)Demdrv.CIMULTIVPUFUNCID.CF_GET_STATUS;
                    break;
            }

            // The combination is sent for every operation, including a plain get, which passes an
            // empty one.
            cmd.InAndOut.Combination = combination;

            Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatusTemp = multiVPUStatus;
            multiVPUStatus = (Gdi32APICI.CIMULTIVPUSTATUS2)EscapeCall.DoOneDriverCall(
                                                    adapterIndex,
                                                    displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_MULTIVPUQUAD,
                                                    cmd,
                                                    multiVPUStatusTemp,
                                                    ref retVal, BDF);

            return retVal;
        }

        /// <summary>
        /// Gets calibration supported status.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used for customiazed driver.</param>
        /// <param name="supported">Indicates calibration is supported.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetCalSupported(int adapterIndex,
                                                               string displayName, ref bool supported)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;

            // supported stays false unless the validation escape returns 0. The status is returned
            // either way.
            supported = false;
            Gdi32APICI.CWDDECMD_CALSUPPORT cmd = new Gdi32APICI.CWDDECMD_CALSUPPORT();
            // The calibration escape ID is placed in the command, and the driver's validate escape
            // is asked whether it handles that ID. No output is read back.
            cmd.ulSupported = (uint)Demdrv.CIESCAPEFUNCIONID.EFID_CAL_SUPPORT;
            EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_VALIDATE_ESCAPE, cmd, null, ref retVal);
            if (0 == retVal)
            {
                supported = true;
            }

            return retVal;
        }

        /// <summary>
        /// Gets the calibration status.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used for customized driver.</param>
        /// <param name="calStatus">The calibration status.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetCalStatus(int adapterIndex, string displayName,
                                                            ref Gdi32APICI.CICALSTATUS calStatus)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            Gdi32APICI.CICALSTATUS calStatusTemp = calStatus;
            calStatus = (Gdi32APICI.CICALSTATUS)EscapeCall.DoOneDriverCall(
                                                          adapterIndex,
                                                          displayName,
                                                          (uint)Demdrv.CIESCAPEFUNCIONID.EFID_CAL_SUPPORT,
                                                          cmd,
                                                          calStatusTemp,
                                                          ref retVal);

            return retVal;
        }

        /// <summary>
        /// Sets the calibration status.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used for customized driver.</param>
        /// <param name="enable">Indiccates enabling/disabling calibration.</param>
        /// <param name="calStatus">The calibration status.</param>
        /// <returns>Result status.</returns>
        internal override int CISetCalStatus(int adapterIndex, string displayName,
                                                            bool enable, ref Gdi32APICI.CICALSTATUS calStatus)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CICALSTATUS cmd = new Gdi32APICI.CWDDECMD_CICALSTATUS();
            // The high bit is always set. The low bit carries the request, so 0x80000001 enables
            // calibration and 0x80000000 disables it.
            cmd.InAndOut.ulNumSelectedTargets = enable ? 0x80000001u : 0x80000000u;

            Gdi32APICI.CICALSTATUS calStatusTemp = calStatus;
            calStatus = (Gdi32APICI.CICALSTATUS)EscapeCall.DoOneDriverCall(
                                                          adapterIndex,
                                                          displayName,
                                                          (uint)Demdrv.CIESCAPEFUNCIONID.EFID_CAL_SUPPORT,
                                                          cmd,
                                                          calStatusTemp,
                                                          ref retVal);
            return retVal;
        }

        /// <summary>
        /// Notifies the driver for adapter speed enable/disble change.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="enable">Indicates if the adapter speed change are enalbe.</param>
        /// <returns>Result status.</returns>
        internal override int CISetAdapterSpeed(int adapterIndex, string displayName, bool enable)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;

            Gdi32APICI.CWDDECMD_CIADAPTERSPEED cmd = new Gdi32APICI.CWDDECMD_CIADAPTERSPEED();
            // Both flags are set, so the one call reads the capabilities and sets the speed.
            cmd.InAndOut.ulFlags = (uint)(Demdrv.CI_ADAPTERSPEED_FLAG.INDICATE_FLAG_TO_GET_CAPBS | Demdrv.CI_ADAPTERSPEED_FLAG.INDICATE_FLAG_TO_SET_SPEED);
            // The force-to-set-speed field is set to 0x00000002.
            cmd.InAndOut.adapterSpeedFlags.ForceToSetSpeed = 0x00000002;

            // enable selects AS_EMBEDED and disable selects AS_PCIE.
            cmd.InAndOut.ulAdapterSpeed = (uint)(enable ? Demdrv.CI_ADAPTER_SPEED.AS_EMBEDED : Demdrv.CI_ADAPTER_SPEED.AS_PCIE);

            IntPtr pTemp = new IntPtr();

            pTemp = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               (uint)Demdrv.CIESCAPEFUNCIONID.EFID_ADAPTERSPEED,
                                               cmd,
                                               pTemp,
                                               ref retVal);

            return retVal;
        }

        /// <summary>
        /// Determines if two wddm1.3 displays are in the one adapter.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="isInTheOneAdapter">Indicates if two wddm1.3 displays are in the one adapter.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetTwodevicesInOneAdapter(int adapterIndex,
                                                                         string displayName,
                                                                         Gdi32APICI.CI2DEVICESIN1ADAPTER deviceKeyData,
                                                                         ref bool isInTheOneAdapter)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            isInTheOneAdapter = false;
            // A missing path, or one of a single character or less, answers false with OK status
            // and no driver call.
            if (null == deviceKeyData.ucDevice_1_RegistryPath
                || 1 >= deviceKeyData.ucDevice_1_RegistryPath.Length
                || null == deviceKeyData.ucDevice_2_RegistryPath
                || 1 >= deviceKeyData.ucDevice_2_RegistryPath.Length)
            {
                return retVal;
            }

            // Only the parent parts of the paths are compared. For example, "X\Y\0000" and
            // "X\Y\0001" both become "X\Y" and count as the same adapter. A path without a
            // backslash always gives false.
            int pos_slash_1 = deviceKeyData.ucDevice_1_RegistryPath.LastIndexOf("\\");
            int pos_slash_2 = deviceKeyData.ucDevice_2_RegistryPath.LastIndexOf("\\");
            if (0 <= pos_slash_1 && 0 <= pos_slash_2)
            {
                // The comparison is ordinal and case-sensitive, so parents that differ only in
                // letter case count as different adapters.
                if (deviceKeyData.ucDevice_1_RegistryPath.Substring(0, pos_slash_1)
                       == deviceKeyData.ucDevice_2_RegistryPath.Substring(0, pos_slash_2))
                {
                    isInTheOneAdapter = true;
                    return retVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the debug dump data of driver.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="dumpData">The driver dump data.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetDumpData(int adapterIndex,
                                                     string displayName,
                                                     ref Gdi32APICI.CIDRIVERDUMP dumpData)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Every NUL is dropped wherever it appears. This undoes the two-bytes-per-character layout
        /// for characters whose high byte is zero. It also strips trailing padding up to the size
        /// the driver reported.
        /// </summary>
        void RemoveSlashZeroFromString(ref string registryValue)
        {
            StringBuilder newStr = new StringBuilder(registryValue.Length);

            for (int i = 0; i < registryValue.Length; i++)
            {
                if ('\0' != registryValue[i])
                {
                    newStr.Append(registryValue[i]);
                }
            }

            registryValue = newStr.ToString();
        }



        /// <summary>
        /// Gets Very large desktop state if is supported.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="vldmodeget">The output of current very large desktop.</param>
        /// <returns>Result status.</returns>
        internal override int CIGetVeryLargeDesktop(int adapterIndex,
                                                               string displayName,
                                                               ref Gdi32APICI.CIVLDMODEGET vldmodeget)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        /// <summary>
        /// Sets Very large desktop state if is supported.
        /// </summary>
        /// <param name="adapterIndex">The index of the adapter.</param>
        /// <param name="displayName">Not used. For customized drivers.</param>
        /// <param name="vldmodeset">The input of very large desktop mode.</param>
        /// <param name="vldmodeget">The output of current very large desktop.</param>
        /// <returns>Result status.</returns>
        internal override int CISetVeryLargeDesktop(int adapterIndex,
                                                               string displayName,
                                                               Gdi32APICI.CIVLDMODESET vldmodeset,
                                                               ref Gdi32APICI.CIVLDMODEGET vldmodeget)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_NOT_SUPPORTED;
            return retVal;
        }

        internal override int CIEventHandleProcess(int adapterIndex,
                                                                     string displayName,
                                                                     Gdi32APICI.CIREGISTEREVENT registerEvent,
                                                                     uint eventOperationType)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;

            Gdi32APICI.CWDDECMD_CIREGISTEREVENT cmd = new Gdi32APICI.CWDDECMD_CIREGISTEREVENT();
            cmd.InAndOut = registerEvent;

            IntPtr pTemp = new IntPtr();

            // The caller's value is used directly as the escape function ID, so each operation
            // type maps to a driver escape. The event data travels in the command.
            pTemp = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               eventOperationType,
                                               cmd,
                                               pTemp,
                                               ref retVal);

            return retVal;
        }

        internal override bool CIGetDriveEscapeCallSupported(int adapterIndex,
                                                                     string displayName,
                                                                     uint escapeID)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;

            Gdi32APICI.CWDDECMD_CISUPPORTED cmd = new Gdi32APICI.CWDDECMD_CISUPPORTED();
            // The escape ID to probe is the whole payload. Only the validation status decides the
            // result; any non-OK status gives false.
            cmd.InAndOut = escapeID;

            IntPtr pTemp = new IntPtr();
            pTemp = (IntPtr)EscapeCall.DoOneDriverCall(adapterIndex,
                                               displayName,
                                               (uint)Demdrv.CIESCAPEFUNCIONID.EFID_VALIDATE_ESCAPE,
                                               cmd,
                                               pTemp,
                                               ref retVal);
            if ((int)EDISPLAY.DH_STATUS_OK != retVal)
            {
                return false;
            }

            return true;
        }

        internal override int CIGetAsicID(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIASICID asicID)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            // The BDF overloads pass the caller's struct directly as the output template and
            // overwrite it with the driver's result.
            asicID = (Gdi32APICI.CIASICID)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_ASICID,
                                                                     cmd, asicID, ref retVal, BDF, useBDF);

            return retVal;
        }

        internal override int CIGetAsicIDExt(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIASICID_EXT asicIDExt)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            asicIDExt = (Gdi32APICI.CIASICID_EXT)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_ASICID_EXT, cmd, asicIDExt, ref retVal, BDF, useBDF);

            return retVal;
        }

        internal override int CIGetWorkstationFlag(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIWSINFO workstation)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            workstation = (Gdi32APICI.CIWSINFO)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_WORKSTATION_MODE, cmd, workstation, ref retVal, BDF, useBDF);

            return retVal;
        }

        internal override int CIGetUserSelections(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIUSERSELECTIONS userSelections)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            userSelections = (Gdi32APICI.CIUSERSELECTIONS)EscapeCall.DoOneDriverCall(adapterIndex, displayName,
                                       (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_PERSISTENCE, cmd, userSelections, ref retVal, BDF, useBDF);

            return retVal;
        }

        internal override int CIGetChipSetID(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CICHIPSETID chipSetID)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            chipSetID = (Gdi32APICI.CICHIPSETID)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GET_CHIPSETID,
                                                                           cmd, chipSetID, ref retVal, BDF, useBDF);

            return retVal;
        }

        internal override int CIGetRegistryDWordValue(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF,
                                                      int driverPathOption, string subKey, string registryKey, ref int registryValue)
        {
            int retVal = (int)EDISPLAY.DH_ERROR_INVALID_VIDEO_PARAMETERS;
            int binaryLength = sizeof(int);
            byte[] registryValueTemp = new byte[binaryLength];
            // This is the same 4-byte rule as the non-BDF DWORD read, with the adapter addressed
            // through BDF when useBDF is set.
            retVal = CIGetRegistryBinaryValue(adapterIndex, displayName, BDF, useBDF,
                                              driverPathOption, subKey,
                                              registryKey, (int)CIESCAPEREGTYPE.REG_DWORD,
                                              ref registryValueTemp, ref binaryLength);
            if (retVal == (int)EDISPLAY.DH_STATUS_OK)
            {
                registryValue = BitConverter.ToInt32(registryValueTemp, 0);
            }

            return retVal;
        }

        internal override int CIGetRegistryBinaryValue(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF,
                                                    bool useBDF, int driverPathOption, string subKey,
                                                    string registryKey, int registryKeyType,
                                                    ref byte[] registryValue, ref int binaryLength)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD_CIREGISTRYDATA cmd;
            Gdi32APICI.CIREGISTRYDATA outData;

            lock (LockRegistryDriverCall)
            {
                // This has the same buffer rules as the non-BDF read: the array length, capped at
                // the value buffer size, is sent as the capacity, and the reported size must fit
                // in the array.
                binaryLength = registryValue.Length;
                cmd = new Gdi32APICI.CWDDECMD_CIREGISTRYDATA();
                cmd.InAndOut.pValueName = _registryNameGlobal;
                cmd.InAndOut.pValueName = Marshal.StringToCoTaskMemAnsi(registryKey);
                if (subKey != null && subKey.Length > 0)
                {
                    cmd.InAndOut.pSubSection = _registrySubNameGlobal;
                    cmd.InAndOut.pSubSection = Marshal.StringToCoTaskMemAnsi(subKey);
                }
                cmd.InAndOut.pData = _registryValueGlobal;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulDataSize = (uint)Math.Min(binaryLength, MaxBufferSize);
                cmd.InAndOut.ulType = (uint)registryKeyType;
                cmd.InAndOut.usDevice = (ushort)driverPathOption;
                cmd.InAndOut.usDeviceAsciiCode = (ushort)(driverPathOption + (int)'0');
                outData = new Gdi32APICI.CIREGISTRYDATA();
                outData = cmd.InAndOut;

                // The BDF and useBDF pair decides how the target adapter is addressed. The
                // registry command itself is the same as in the non-BDF overload.
                outData = (Gdi32APICI.CIREGISTRYDATA)EscapeCall.DoOneDriverCall(adapterIndex, displayName, (uint)Demdrv.CIESCAPEFUNCIONID.EFID_READ_REGISTRY_VALUE,
                                                                            cmd, outData, ref retVal, BDF, useBDF);
                Marshal.FreeCoTaskMem(cmd.InAndOut.pValueName);
                Marshal.FreeCoTaskMem(cmd.InAndOut.pSubSection);
                if (0 == retVal)
                {
                    Marshal.Copy(outData.pData, registryValue, 0, (int)outData.ulDataSize);

                    binaryLength = (int)outData.ulDataSize;
                }
            }

            return retVal;
        }
        internal override int CIGetVideoBiosInfo(int adapterIndex, string displayName, Demdrv.BDFDataStruct BDF, bool useBDF,
                                              ref Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfo)
        {
            int retVal = (int)EDISPLAY.DH_STATUS_OK;
            Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

            // This is the BDF-addressed form of the BIOS info read. The caller's struct is the
            // output template.
            videoBiosInfo = (Gdi32APICI.CIVIDEOBIOSINFO)EscapeCall.DoOneDriverCall(
                                                    adapterIndex, displayName,
                                                    (uint)Demdrv.CIESCAPEFUNCIONID.EFID_GETVIDEOBIOSINFO,
                                                    cmd, videoBiosInfo, ref retVal, BDF, useBDF);
            return retVal;
        }
    }

}
