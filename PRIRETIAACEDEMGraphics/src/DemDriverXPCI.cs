using System;
using System.Text;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using ADL.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Some CatFile functions need to communicate with driver through Registry Key. 
    /// Mult-thread call is not supported by driver side, so locks have to be used 
    /// in Xp Driver Layer
    /// </summary>
    sealed internal class DemDriverXPCI : DemDriverCI
    {
        private IntPtr _registryNameGlobal;
        
        private IntPtr _registryValueGlobal;

        readonly private object LockRegistryDriverCall = new object();

        internal DemDriverXPCI()
        {
            // The name buffer is MaxRegistryNameLength bytes and the value buffer MaxBufferSize
            // bytes. Both are allocated once and reused by every registry call for the life of the
            // object.
            this._registryNameGlobal = Marshal.AllocCoTaskMem(DemDriverCI.MaxRegistryNameLength);
            this._registryValueGlobal = Marshal.AllocCoTaskMem(DemDriverCI.MaxBufferSize);
            this.TraceSourceName = "CWDDECI";
        }

        /// <summary>
        /// The class has no Dispose, so the two unmanaged buffers are released only when this
        /// finalizer runs.
        /// </summary>
        ~DemDriverXPCI()
        {
            EnableTracing(false);

            // Each buffer is checked for zero before freeing it. Freeing a zero pointer is
            // skipped.
            if (IntPtr.Zero != this._registryNameGlobal)
            {
                Marshal.FreeCoTaskMem(this._registryNameGlobal);
            }

            if (IntPtr.Zero != this._registryValueGlobal)
            {
                Marshal.FreeCoTaskMem(this._registryValueGlobal);
            }
        }

        internal override sealed void DoEnableTracing(bool enable)
        {
            // Passing null tells the GDI layer to stop tracing. Passing the trace source turns
            // tracing on.
            Gdi32APICI.ConfigureTracing(enable ? this.traceSource : null);
        }

        /// <summary>
        /// Gets the chipset ID from the provided environment handle
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="chipSetID">Resulting chipset information</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetChipSetID(int adapterIndex, string displayName, ref Gdi32APICI.CICHIPSETID chipSetID)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if(IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

                // ulSize must hold the marshalled size of the header. The driver reads the command
                // through that size, not through the CLR type.
                cmd.ulSize = (uint)Marshal.SizeOf(cmd);
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_CHIP_SET_ID;

                ulByteCount = Marshal.SizeOf(cmd);
                // The output size comes from the marshalled layout of the caller's structure, so
                // the driver may fill all of it.
                ulInSize = Marshal.SizeOf(chipSetID);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                    Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref chipSetID);
                // The device context is released on every path that created one, whatever the
                // escape returned.
                DeleteHDC(hdc);
            }
            else
            {
                // Without a device context no escape is attempted, and the call reports an escape
                // failure.
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets the associated ASIC information for the provided environment handle
        /// </summary>
        /// <param name="adapterIndex">This function will not use this parameter. Just tell the function communicate with which adapter</param>
        /// <param name="displayName">Display name</param>
        /// <param name="asicID">Resulting board information. Cannot be use to get BDF data</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetAsicID(int adapterIndex, string displayName, ref Gdi32APICI.CIASICID asicID)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                ulInSize = Marshal.SizeOf(asicID);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ASIC_ID;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, 
                    Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref asicID);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets the extended associated graphics board information for the provided environment handle
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="asicIDExt">Resulting board information</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetAsicIDExt(int adapterIndex, string displayName, ref Gdi32APICI.CIASICID_EXT asicIDExt)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                ulInSize = Marshal.SizeOf(asicIDExt);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ASICIDEXT;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                    Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmd, ulInSize, ref asicIDExt);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets a hardware unique key.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetRegistryStringValue(int adapterIndex, string displayName, 
            int driverPathOption, string subKey, string registryKey, ref string registryValue)
        {
            int functionReturn = 0;
            // The capacity of the read buffer comes from the length of the string the caller
            // passes in. An empty string means 256 bytes, so callers expecting longer values must
            // pass a string at least that long.
            int ulByteCount = registryValue.Length == 0? 256: registryValue.Length;
            byte[] registryArray = new byte[ulByteCount];

            // The value is requested as the binary type, not the string type, so the driver
            // returns raw bytes. The bytes are decoded here instead of by the driver.
            functionReturn = CIGetRegistryBinaryValue(adapterIndex, displayName, driverPathOption, subKey,
                registryKey, (int)Gdi32APICI.CIREGISTRYDATATYPES.RegistryBinary, ref registryArray, ref ulByteCount);

            if (functionReturn == 0)
            {
                IntPtr unmanagedHandle = Marshal.AllocCoTaskMem(ulByteCount);
                Marshal.Copy(registryArray, 0, unmanagedHandle, ulByteCount);
                // Exactly ulByteCount bytes are decoded, one char per byte, with embedded zero
                // bytes kept. For example, the bytes 41 00 42 00 become a four-char string with
                // two NULs, which line 185 then strips.
                registryValue = Marshal.PtrToStringAnsi(unmanagedHandle, ulByteCount);

                Marshal.FreeCoTaskMem(unmanagedHandle);

                // Stripping only runs when more than one byte came back. A single-byte result is
                // left as decoded.
                if (ulByteCount > 1)
                    RemoveSlashZeroFromString(ref registryValue);
            }
            else
            {
                // On any failure the output is reset to an empty string, so callers never see a
                // stale or partial value.
                registryValue = "";
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets a hardware unique key.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetRegistryStringValue(int adapterIndex, string displayName, BDFDataStruct BDF,
            int driverPathOption, string subKey, string registryKey, ref string registryValue)
        {
            // The BDF argument is not used on this path; the call behaves exactly like the
            // overload without BDF.
            return CIGetRegistryStringValue(adapterIndex, displayName, driverPathOption, subKey, registryKey, 
                ref registryValue);
        }

        /// <summary>
        /// Gets a hardware unique key.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetRegistryDWordValue(int adapterIndex, string displayName,
            int driverPathOption, string subKey, string registryKey, ref int registryValue)
        {
            int functionReturn = 0;
            // A DWORD is exactly 4 bytes, and this length is both the buffer size and the limit
            // checked in the binary read.
            int ulByteCount = 4;
            byte[] registryArray = new byte[ulByteCount];

            functionReturn = CIGetRegistryBinaryValue(adapterIndex, displayName, driverPathOption, subKey,
                registryKey, (int)Gdi32APICI.CIREGISTRYDATATYPES.RegistryDWord, ref registryArray, ref ulByteCount);

            if (functionReturn == 0)
            {
                // The value is only written on success; on failure the caller's variable keeps
                // whatever it held before. BitConverter uses the machine's byte order, which is
                // little-endian on the Windows platforms this targets.
                registryValue = BitConverter.ToInt32(registryArray, 0);
            }

            return functionReturn;
        }

        /// <summary>
        /// Creates or opens a hardware unique key and sets its value.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetRegistryStringValue(int adapterIndex, string displayName,
            int driverPathOption, string subKey, string registryKey, string registryValue)
        {
            int functionReturn;
            
            // An empty value is rejected with -1 before any conversion or driver call. This means
            // this path can never write an empty string.
            if (registryValue.Length == 0)
            {
                return -1;
            }
            
            // Each char is followed by a zero char, so the ANSI conversion below yields two bytes
            // per char. For example, "AB" becomes "A\0B\0", which gives the bytes 41 00 42 00.
            AddedSlashZeroToString(ref registryValue); 
            // Eight chars produce sixteen bytes here, because the length is taken after the
            // doubling.
            int ulByteCount = registryValue.Length;
            byte[] registryArray = new byte[ulByteCount];
            IntPtr unmanagedHandle = new IntPtr();

            // StringToCoTaskMemAnsi adds its own terminating zero. Copying only ulByteCount bytes
            // leaves that terminator out of the value sent.
            unmanagedHandle = Marshal.StringToCoTaskMemAnsi(registryValue);

            Marshal.Copy(unmanagedHandle, registryArray, 0, ulByteCount);

            // The temporary unmanaged copy is freed as soon as its bytes are in the managed array.
            // The escape only ever sees the managed bytes, copied into the shared buffer under the
            // lock.
            Marshal.FreeCoTaskMem(unmanagedHandle);


            // Unlike the read path, which asks for the binary type, writes are tagged with the
            // string type.
            functionReturn = CISetRegistryBinaryValue(adapterIndex, displayName, driverPathOption, subKey,
                registryKey, (int)Gdi32APICI.CIREGISTRYDATATYPES.RegistryString, registryArray, ulByteCount);

            return functionReturn;
        }

        /// <summary>
        /// Creates or opens a hardware unique key and sets its value.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetRegistryStringValue(int adapterIndex, string displayName, BDFDataStruct BDF,
            int driverPathOption, string subKey, string registryKey, string registryValue)
        {
            // The BDF argument is ignored here as well, and the value is written through the plain
            // display name.
            return CISetRegistryStringValue(adapterIndex, displayName, driverPathOption, subKey, registryKey, 
                registryValue);
        }

        /// <summary>
        /// Add '/0' to each character.
        /// </summary>
        /// <param name="registryValue">Unicode and Ascii char transpose</param>
        private void AddedSlashZeroToString(ref string registryValue)
        {
            // The output is twice the input length: one slot for the char and one for the zero
            // that follows it.
            int iValueNameSize = registryValue.Length * 2;
            char[] plainRegistryValue = new char[iValueNameSize];
            int index = 0;

            for (int i = 0; i < (iValueNameSize / 2); i++)
            {
                plainRegistryValue[index] = registryValue[i];
                ++index;
                plainRegistryValue[index] = (char)0;
                ++index;
            }

            registryValue = new string(plainRegistryValue);
        }

        /// <summary>
        /// Creates or opens a hardware unique key and sets its value.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetRegistryDWordValue(int adapterIndex, string displayName,
            int driverPathOption, string subKey, string registryKey, int registryValue)
        {
            int functionReturn;
            int ulByteCount = 4;
            // BitConverter emits 4 bytes in machine order, matching the 4-byte length passed
            // alongside it.
            byte[] registryArray = BitConverter.GetBytes(registryValue);

            functionReturn = CISetRegistryBinaryValue(adapterIndex, displayName, driverPathOption, subKey,
                registryKey, (int)Gdi32APICI.CIREGISTRYDATATYPES.RegistryDWord, registryArray, ulByteCount);

            return functionReturn;
        }

        /// <summary>
        /// Creates or opens a hardware unique key and sets its value.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetRegistryDWordValue(int adapterIndex, string displayName, BDFDataStruct BDF,
            bool useBDF, int driverPathOption, string subKey, string registryKey, int registryValue)
        {
            // Both BDF and useBDF are ignored; only the display name selects the target.
            return CISetRegistryDWordValue(adapterIndex, displayName, driverPathOption, subKey, registryKey,
                registryValue);
        }

        internal override int CIGetRegistryBinaryValue(int adapterIndex, string displayName, int driverPathOption, 
            string subKey, string registryKey, int registryKeyType, 
            ref byte[] registryValue, ref int binaryLength)
        {
            int functionReturn, ulByteCount, ulInSize;

            try
            {
                // The lock covers the size check, the escape and the copy-out. Every call shares
                // _registryNameGlobal and _registryValueGlobal, and the class summary says the
                // driver does not accept concurrent calls, so two overlapping registry reads would
                // otherwise write into the same unmanaged buffer.
                lock (this.LockRegistryDriverCall)
                {

                    // Both limits are checked against half of MaxBufferSize. The value check uses
                    // the binaryLength the caller passed in, before line 378 replaces it with the
                    // array length. If either check fails, no device context is created and
                    // CCIStatusInvalidPointer is returned.
                    if (((binaryLength * 2) <= DemDriverCI.MaxBufferSize) &&
                        ((registryKey.Length * 2) <= DemDriverCI.MaxBufferSize))
                    {
                        IntPtr hdc = CreateHDC(displayName);

                        if (IntPtr.Zero != hdc)
                        {
                            // From here on, the size offered to the driver is the capacity of the
                            // caller's array, not the length they passed. The string and DWORD
                            // wrappers make these two equal: 256 or the string length for strings,
                            // and 4 for DWORDs.
                            binaryLength = registryValue.Length;
                            Gdi32APICI.CWDDECMD_CIREGISTRYDATA cmdRegistryData = new Gdi32APICI.CWDDECMD_CIREGISTRYDATA();
                            cmdRegistryData.cmd = new Gdi32APICI.CWDDECMD();
                            cmdRegistryData.InAndOut = new Gdi32APICI.CIREGISTRYDATA();
                            ulByteCount = Marshal.SizeOf(cmdRegistryData);
                            ulInSize = Marshal.SizeOf(cmdRegistryData.InAndOut);

                            cmdRegistryData.cmd.ulSize = (uint)ulByteCount;
                            cmdRegistryData.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_REGISTRY_DATA_GET;

                            IntPtr valueName = Marshal.StringToCoTaskMemAnsi(registryKey);
                            cmdRegistryData.InAndOut.pValueName = this._registryNameGlobal;
                            cmdRegistryData.InAndOut.pValueName = valueName;
                            cmdRegistryData.InAndOut.pData = this._registryValueGlobal;
                            cmdRegistryData.InAndOut.ulSize = (uint)ulInSize;
                            cmdRegistryData.InAndOut.ulDataSize = (uint)binaryLength;
                            cmdRegistryData.InAndOut.ulType = (uint)registryKeyType;
                            // Appended 0x30 is for ascii code. 0x0 is a 48 UNIT, but it starts from '0'
                            cmdRegistryData.InAndOut.usDevice = (ushort)driverPathOption;
                            // Both forms of the same option are sent, the number and its
                            // character. For example, option 1 goes out as usDevice 1 and as the
                            // character '1' in usDeviceAsciiCode.
                            cmdRegistryData.InAndOut.usDeviceAsciiCode = (ushort)(driverPathOption + Constants.AsciiZero);

                            // The driver writes its output into this separate copy of InAndOut,
                            // not into cmdRegistryData. The pData and ulDataSize read back below
                            // therefore come from RegistryData.
                            Gdi32APICI.CIREGISTRYDATA RegistryData = new Gdi32APICI.CIREGISTRYDATA();
                            RegistryData = cmdRegistryData.InAndOut;

                            functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                                Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmdRegistryData, ulInSize, ref RegistryData);
                            Marshal.FreeCoTaskMem(valueName);

                            if (functionReturn == 0)
                            {
                                // A successful escape that still returns a null data pointer is
                                // treated as a failure: -1 with a length of 0. This keeps the copy
                                // below from reading through a null pointer.
                                if (RegistryData.pData != System.IntPtr.Zero)
                                {
                                    // Exactly ulDataSize bytes, as reported by the driver, are
                                    // copied into the caller's array. If that is more than the
                                    // array holds, Marshal.Copy throws and the catch below turns
                                    // the call into CCIStatusEscapeFailure.
                                    System.Runtime.InteropServices.Marshal.Copy(RegistryData.pData, registryValue, 0,
                                   (int)RegistryData.ulDataSize);
                                    // On success, binaryLength reports how many bytes were
                                    // actually returned. The string reader uses this value to size
                                    // its decoding.
                                    binaryLength = (int)RegistryData.ulDataSize;
                                }
                                else
                                {
                                    functionReturn = -1;
                                    binaryLength = 0;
                                }
                            }
                            DeleteHDC(hdc);
                        }
                        else
                        {
                            functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
                        }
                    }
                    else
                    {
                        functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusInvalidPointer;
                    }
                }
            }
            catch
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        internal override int CISetRegistryBinaryValue(int adapterIndex, string displayName, int driverPathOption, 
            string subKey, string registryKey, int registryKeyType, 
            byte[] registryValue, int binaryLength)
        {
            int functionReturn, ulByteCount, ulInSize;
            // The device context is created before the lock is taken, so it is requested even when
            // the size check below rejects the call.
            IntPtr hdc = CreateHDC(displayName);

            try
            {
                lock (this.LockRegistryDriverCall)
                {

                    // This applies the same half-of-MaxBufferSize limits as the read path. Here
                    // binaryLength is the real number of bytes to write, because it is not
                    // replaced by an array length.
                    if (((binaryLength * 2) <= DemDriverCI.MaxBufferSize) &&
                        ((registryKey.Length * 2) <= DemDriverCI.MaxBufferSize))
                    {
                        if (IntPtr.Zero != hdc)
                        {
                            Gdi32APICI.CWDDECMD_CIREGISTRYDATA cmdRegistryData = new Gdi32APICI.CWDDECMD_CIREGISTRYDATA();
                            cmdRegistryData.cmd = new Gdi32APICI.CWDDECMD();
                            cmdRegistryData.InAndOut = new Gdi32APICI.CIREGISTRYDATA();
                            ulByteCount = Marshal.SizeOf(cmdRegistryData);

                            // The caller's bytes are staged in the shared unmanaged buffer while
                            // the lock is held. This is why writes must not overlap with reads or
                            // with other writes.
                            IntPtr RegistryArray = this._registryValueGlobal;
                            // Marshal.Copy throws if binaryLength is larger than the array; the
                            // catch below reports that as an escape failure.
                            Marshal.Copy(registryValue, 0, RegistryArray, binaryLength);

                            ulInSize = Marshal.SizeOf(cmdRegistryData.InAndOut);

                            cmdRegistryData.cmd.ulSize = (uint)ulByteCount;
                            cmdRegistryData.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_REGISTRY_DATA_SET;

                            IntPtr valueName = Marshal.StringToCoTaskMemAnsi(registryKey);
                            cmdRegistryData.InAndOut.pValueName = this._registryNameGlobal;
                            cmdRegistryData.InAndOut.pValueName = valueName;
                            cmdRegistryData.InAndOut.pData = RegistryArray;
                            cmdRegistryData.InAndOut.ulSize = (uint)ulInSize;
                            cmdRegistryData.InAndOut.ulDataSize = (uint)binaryLength;
                            cmdRegistryData.InAndOut.ulType = (uint)registryKeyType;
                            // Appended 0x30 is for ascii code. 0x0 is a 48 UNIT, but it starts from '0'
                            cmdRegistryData.InAndOut.usDevice = (ushort)driverPathOption;
                            cmdRegistryData.InAndOut.usDeviceAsciiCode = (ushort)(driverPathOption + Constants.AsciiZero);

                            // For a write, the InAndOut block doubles as the output buffer, so
                            // whatever the driver writes back lands in the command itself.
                            functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                                Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmdRegistryData, ulInSize, 
                                ref cmdRegistryData.InAndOut);
                            Marshal.FreeCoTaskMem(valueName);

                            DeleteHDC(hdc);
                        }
                        else
                        {
                            functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
                        }
                    }
                    else
                    {
                        functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusInvalidPointer;
                    }
                }
            }
            catch
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Hides or shows a given display mode from the driver
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="hidden">whether the mode should be hidden or not</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIHideModeChange(int adapterIndex, string displayName, bool hidden)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIHIDEMODESET cmdHideModeSet 
                    = new Gdi32APICI.CWDDECMD_CIHIDEMODESET();
                cmdHideModeSet.cmd = new Gdi32APICI.CWDDECMD();
                cmdHideModeSet.InAndOut = new Gdi32APICI.CIHIDEMODESET();

                ulByteCount = Marshal.SizeOf(cmdHideModeSet);
                ulInSize = Marshal.SizeOf(cmdHideModeSet.InAndOut);

                cmdHideModeSet.cmd.ulSize = (uint)ulByteCount;
                cmdHideModeSet.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_HIDE_MODE_SET;

                // The inner block carries its own size, separate from the header's ulSize, which
                // covers the whole command.
                cmdHideModeSet.InAndOut.ulSize = (uint)ulInSize;

                // The bool is mapped to the driver's HIDE or SHOW function code; no other value
                // can be sent.
                if (hidden)
                {
                    cmdHideModeSet.InAndOut.ulFunction = (uint)Gdi32APICI.VIEWFUNCTION.HIDE;
                }
                else
                {
                    cmdHideModeSet.InAndOut.ulFunction = (uint)Gdi32APICI.VIEWFUNCTION.SHOW;
                }

                // This escape reuses the inner block of the command as its output buffer.
                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmdHideModeSet, ulInSize, ref cmdHideModeSet.InAndOut);

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn; 
        }

        /// <summary>
        /// Obtains current Workstation-Flag
        /// </summary>
        /// <param name="adapterIndex">This function will not use this parameter. Just tell the function communicate with which adapter</param>
        /// <param name="displayName">Display name</param>
        /// <param name="workstation">WorkstationFlag result</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetWorkstationFlag(int adapterIndex, string displayName, ref Gdi32APICI.CIWSINFO workstation)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if(IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                // Despite the method name, this sends the debug-block-info escape, and the result
                // is read as a CIWSINFO.
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_DEBUG_BLOCK_INFO;
                ulInSize = Marshal.SizeOf(workstation);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref workstation);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets the unique driver caps
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="driverCaps">Driver capability</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetDriverCaps(int adapterIndex, string displayName, ref Gdi32APICI.CIDRIVERCAPS driverCaps)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_DRIVER_CAPS;
                ulInSize = Marshal.SizeOf(driverCaps);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref driverCaps);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Checks whether or not theater mode is enabled
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="theaterMode">Theater mode provider</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetTheaterMode(int adapterIndex, string displayName, ref Gdi32APICI.CIOVLTHEATERMODE theaterMode)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_THEATER_MODE;
                ulInSize = Marshal.SizeOf(theaterMode);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref theaterMode);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Enables or disables theater mode. This action usually involves a mode set, but may require a reboot.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="theaterMode">Theater mode provider</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetTheaterMode(int adapterIndex, string displayName, Gdi32APICI.CIOVLTHEATERMODE theaterMode)
        {
            int functionReturn;
            int ulByteCount;
            IntPtr hdc = CreateHDC(displayName);
            IntPtr pOutput = new IntPtr();

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIOVLTHEATERMODE cmd 
                    = new Gdi32APICI.CWDDECMD_CIOVLTHEATERMODE();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIOVLTHEATERMODE();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.cmd.ulSize = (uint)ulByteCount;
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_THEATER_MODE_SET;
                // The caller's settings replace the fresh block assigned two lines above. Only the
                // header fields are built here.
                cmd.InAndOut = theaterMode;

                // This is a set-only escape: the output size is 0 and a dummy pointer stands in
                // for the output buffer.
                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, 0, ref pOutput);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Obtains the cached selections
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="userSelections">UserSelectionsData result</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetUserSelections(int adapterIndex, string displayName, ref Gdi32APICI.CIUSERSELECTIONS userSelections)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_USER_SELECTIONS;
                ulInSize = Marshal.SizeOf(userSelections);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref userSelections);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Sets the cached selections
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="userSelections">UserSelectionsData to set</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetUserSelections(int adapterIndex, string displayName, Gdi32APICI.CIUSERSELECTIONS userSelections)
        {
            int functionReturn;
            int ulByteCount, ulOutSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIUSERSELECTIONS cmd = new Gdi32APICI.CWDDECMD_CIUSERSELECTIONS();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIUSERSELECTIONS();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.cmd.ulSize = (uint)ulByteCount;
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_USER_SELECTIONS_SET;
                // The caller's structure is sent as given, so the caller must fill it in
                // completely, including its own size field.
                cmd.InAndOut = userSelections;

                Gdi32APICI.CIULONG dlyOut = new Gdi32APICI.CIULONG();
                // The output block's ulSize is set before the call because the driver receives it
                // as part of the output buffer.
                dlyOut.ulSize = (uint)Marshal.SizeOf(dlyOut);
                ulOutSize = Marshal.SizeOf(dlyOut);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulOutSize, ref dlyOut);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets current rotation settings.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="rotation">The rotation</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetRotation(int adapterIndex, string displayName, ref Gdi32APICI.CIROTATION rotation)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ROTATION;
                ulInSize = Marshal.SizeOf(rotation);

                functionReturn = Gdi32APICI.ExtEscapeX(
                    hdc, Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmd, ulInSize, ref rotation);

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Sets the current rotation status.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="rotation">The new rotation</param>
        /// <param name="rotationSupport">Rotation capabilities</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetRotation(int adapterIndex, string displayName, Gdi32APICI.CIROTATION rotation, 
            ref Gdi32APICI.CIULONG rotationSupport)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIROTATION cmd = new Gdi32APICI.CWDDECMD_CIROTATION();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIROTATION();

                ulByteCount = Marshal.SizeOf(cmd);
                // The output size is that of the capability word returned by the driver, not the
                // size of the rotation sent.
                ulInSize = Marshal.SizeOf(rotationSupport);
                cmd.cmd.ulSize = (uint)ulByteCount;
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ROTATION_SET;
                // The rotation to apply travels in the command. The driver answers with the
                // supported-rotation flags in rotationSupport.
                cmd.InAndOut = rotation;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref rotationSupport);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Validates the provided rotation
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="rotation">The new rotation</param>
        /// <param name="rotationSupport">Rotation capabilities</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIValidationRotation(int adapterIndex, string displayName, 
            Gdi32APICI.CIROTATION rotation, ref Gdi32APICI.CIULONG rotationSupport)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIROTATION cmd = new Gdi32APICI.CWDDECMD_CIROTATION();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIROTATION();

                ulByteCount = Marshal.SizeOf(cmd);
                ulInSize = Marshal.SizeOf(rotationSupport);
                cmd.cmd.ulSize = (uint)ulByteCount;
                // This builds the same command as CISetRotation but with the validation escape, so
                // the rotation is checked, not applied.
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ROTATION_VALIDATION;
                cmd.InAndOut = rotation;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref rotationSupport);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets the cached mouse tracking orientation
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="mouseOrientation">Mouse orientation. INPUT/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetMouseTrack(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIMOUSEORIENTATION mouseOrientation)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MOUSE_TRACK;
                ulInSize = Marshal.SizeOf(mouseOrientation);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref mouseOrientation);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Sets the mouse tracking orientation
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="mouseOrientation">Mouse orientation. INPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetMouseTrack(int adapterIndex, string displayName, 
            Gdi32APICI.CIMOUSEORIENTATION mouseOrientation)
        {
            int functionReturn;
            int ulByteCount;
            IntPtr hdc = CreateHDC(displayName);
            IntPtr pOutput = new IntPtr();

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIMOUSEORIENTATION cmd = new Gdi32APICI.CWDDECMD_CIMOUSEORIENTATION();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIMOUSEORIENTATION();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.cmd.ulSize = (uint)ulByteCount;
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MOUSE_TRACK_SET;
                // This is input only. The output size is 0 with a dummy pointer, like the other
                // set calls without a result.
                cmd.InAndOut = mouseOrientation;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, 0, ref pOutput);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets the Aspect emulation to a specific aspect ratio
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="aspect">CIACEASPECT structure. INPUT/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetACEAspect(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIACEASPECT aspect)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ACEASPECT;
                ulInSize = Marshal.SizeOf(aspect);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref aspect);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Restores the default settings of ACE
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="usingBDF">using BDF or not</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIRestoreACEDefault(int adapterIndex, string displayName, 
            BDFDataStruct BDF, bool usingBDF)
        {
            int functionReturn;
            int ulByteCount;
            IntPtr hdc = CreateHDC(displayName);
            IntPtr pOutput = new IntPtr();

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmdQaAce = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmdQaAce);
                cmdQaAce.ulSize = (uint)ulByteCount;
                cmdQaAce.ulEscape32 = Gdi32APICI.CWDDE_CI_ACE_RESTORE_DEFAULTS;

                // Without BDF, the index in the header stays at its default, and the escape goes
                // to the adapter behind the display name.
                if (usingBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmdQaAce.ulIndex);
                }
                else
                {
                    functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess;
                }

                // If resolving the BDF index fails, the escape is skipped, that error code is
                // returned, and the device context is still deleted.
                if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmdQaAce, 0, ref pOutput);
                }

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Obtains videoBios info
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="videoBiosInfo">CIVIDEOBIOSINFO structure. INPUT/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetVideoBiosInfo(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfo)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_VIDEO_BIOS_INFO;
                ulInSize = Marshal.SizeOf(videoBiosInfo);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref videoBiosInfo);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets the current MultiVpu status.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="multiVPUStatus">CIMULTIVPUSTATUS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetMultiVPU(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIMULTIVPU cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPU();

                // The header and the inner block each carry their own size.
                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MULTIVPU;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.GET;

                // The input size is the sum of those two sizes, computed from the fields just set.
                ulByteCount = (int)(cmd.cmd.ulSize + cmd.InAndOut.ulSize);
                // The output size is read from the caller's structure, so ulSize must be set
                // before the call. A zero ulSize means the driver is given no room for output.
                ulInSize = (int)multiVPUStatus.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref multiVPUStatus);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets the status for the given slave selection
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="slaveBit">unsigned long holding bit to query against</param>
        /// <param name="multiVPUStatus">CIMULTIVPUSTATUS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetMultiVPUSelectedSlave(int adapterIndex, string displayName, uint slaveBit, 
            ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIMULTIVPU cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPU();

                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MULTIVPU;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.GET_SLAVE;
                // The slave bit to query travels in ulArg1; the driver reads it together with the
                // GET_SLAVE function code.
                cmd.InAndOut.ulArg1 = slaveBit;

                ulByteCount = (int)(cmd.cmd.ulSize + cmd.InAndOut.ulSize);
                ulInSize = (int)multiVPUStatus.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref multiVPUStatus);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Sets the MultiVpu status.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="enableBit">unsigned long holding the bit indicating which masters and slaves to be set with given state</param>
        /// <param name="multiVPUStatus">CIMULTIVPUSTATUS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetMultiVPU(int adapterIndex, string displayName, uint enableBit, 
            ref Gdi32APICI.CIMULTIVPUSTATUS multiVPUStatus)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIMULTIVPU cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPU();

                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MULTIVPU;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.SET;
                // The enable mask is sent in ulArg1 with the SET function code. The resulting
                // status comes back in multiVPUStatus.
                cmd.InAndOut.ulArg1 = enableBit;

                ulByteCount = (int)(cmd.cmd.ulSize + cmd.InAndOut.ulSize);
                // As with the get call, the caller must size multiVPUStatus before calling.
                ulInSize = (int)multiVPUStatus.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref multiVPUStatus);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets current MultiVPU capabilities
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="multiVPUCaps">CIMULTIVPUCAPS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetMultiVPUCaps(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIMULTIVPUCAPS multiVPUCaps)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MULTIVPUCAPS;
                ulInSize = Marshal.SizeOf(multiVPUCaps);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref multiVPUCaps);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets current MVPUQuad capabilities
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="multiVPUQuadCaps">CIMULTIVPUQUADCAPS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetMultiVPUQuadCaps(int adapterIndex, string displayName, BDFDataStruct BDF, 
            ref Gdi32APICI.CIMULTIVPUQUADCAPS multiVPUQuadCaps)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_MULTIVPU_QUAD_CAPS;
                ulInSize = Marshal.SizeOf(multiVPUQuadCaps);

                // Unlike most getters here, this one always resolves the BDF into the header
                // index; there is no flag to skip it.
                functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                if(functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref multiVPUQuadCaps);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets multiVPUStatus2
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="multiVPUStatus">CIMULTIVPUSTATUS2 structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetMultiVPUQuad(int adapterIndex, string displayName, BDFDataStruct BDF,
            ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            int functionReturn;

            // A plain get sends an empty combination, because only the GET_SLAVE and SET
            // operations use it.
            functionReturn = CIGetSetMultiVPUQuad(adapterIndex, displayName, BDF, new Gdi32APICI.MVPUComb(),
                (int)CI_MULTIVPU_QUAD_OPERATIONS.GET, ref multiVPUStatus);

            return (functionReturn);
        }

        internal override int CIGetMultiVPUQuadWithSlaveCombination(int adapterIndex, string displayName, BDFDataStruct BDF, 
            Gdi32APICI.MVPUComb combination, ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            int functionReturn;

            functionReturn = CIGetSetMultiVPUQuad(adapterIndex, displayName, BDF, combination,
                (int)CI_MULTIVPU_QUAD_OPERATIONS.GET_SLAVE, ref multiVPUStatus);

            return (functionReturn);
        }

        /// <summary>
        /// Sets multiVPUStatus2
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="combination">Combination values</param>
        /// <param name="multiVPUStatus">CIMULTIVPUSTATUS2 structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetMultiVPUQuad(int adapterIndex, string displayName, BDFDataStruct BDF, 
            Gdi32APICI.MVPUComb combination, ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            int functionReturn;

            functionReturn = CIGetSetMultiVPUQuad(
                adapterIndex, displayName, BDF, combination, (int)CI_MULTIVPU_QUAD_OPERATIONS.SET, ref multiVPUStatus);

            return (functionReturn);
        }

        internal int CIGetSetMultiVPUQuad(int adapterIndex, string displayName, BDFDataStruct BDF, 
            Gdi32APICI.MVPUComb combination, 
            int operation, ref Gdi32APICI.CIMULTIVPUSTATUS2 multiVPUStatus)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIMULTIVPUQUAD cmd = new Gdi32APICI.CWDDECMD_CIMULTIVPUQUAD();

                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_MULTIVPU2;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                // Each internal operation is mapped to the driver's function code.
                switch((CI_MULTIVPU_QUAD_OPERATIONS)operation)
                {
                    case CI_MULTIVPU_QUAD_OPERATIONS.GET:
                        cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.GET;
                        break;
                    case CI_MULTIVPU_QUAD_OPERATIONS.GET_SLAVE:
                        cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.GET_SLAVE;
                        break;
                    case CI_MULTIVPU_QUAD_OPERATIONS.SET:
                        cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.SET;
                        break;
                    // An unknown operation value falls back to a plain GET, so an out-of-range
                    // operation never sends a SET.
                    default:
                        cmd.InAndOut.ulFunction = (uint)Gdi32APICI.CI_MULTIVPU_FUNCTION_ID.GET;
                        break;
                }
                cmd.InAndOut.Combination = combination;

                // This size is taken from the whole marshalled command, unlike CIGetMultiVPU,
                // which adds the two sizes.
                ulByteCount = Marshal.SizeOf(cmd);
                // The output size comes from the caller's multiVPUStatus.ulSize, so it must be set
                // before calling.
                ulInSize = (int)multiVPUStatus.ulSize;

                // The header index is always resolved from the BDF. If that fails, no escape is
                // sent and the failure code is returned.
                functionReturn = UpdateIndexField(displayName, BDF, ref cmd.cmd.ulIndex);
                if(functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref multiVPUStatus);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets if Cal is supported for the given adapter
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="supported">whether Cal is supported. OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetCalSupported(int adapterIndex, string displayName, ref bool supported)
        {
            int functionReturn;
            int ulInSize;
            IntPtr hdc = CreateHDC(displayName);
            IntPtr pOutput = new IntPtr(); //No output expected
            // The output starts as false and turns true only on a success code, so any failure,
            // including a missing device context, reads as unsupported.
            supported = false;

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CALSUPPORT cmd = new Gdi32APICI.CWDDECMD_CALSUPPORT();
                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CI_ESCAPES;
                // The real query goes through the generic escape ID, with the specific query code
                // carried in ulSupported.
                cmd.ulSupported = Gdi32APICI.CI_XP_ESCAPE_CAL_GET_SUPPORTED;

                // The input size is the header plus the ulSupported field, which is the whole
                // command this escape needs.
                ulInSize = Marshal.SizeOf(cmd.ulSupported) + (int)cmd.cmd.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulInSize, ref cmd, 0, ref pOutput);

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            if(functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
            {
                supported = true;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets CAL status
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="calStatus">CAL status CICALSTATUS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetCalStatus(int adapterIndex, string displayName, 
            ref Gdi32APICI.CICALSTATUS calStatus)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                cmd.ulSize = (uint)Marshal.SizeOf(cmd);
                cmd.ulEscape32 = Gdi32APICI.CI_XP_ESCAPE_CAL_GET_SUPPORTED;
                ulByteCount = (int)cmd.ulSize;

                // The output size is taken from calStatus.ulSize, so the caller has to set it
                // first.
                ulInSize = (int)calStatus.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref calStatus);

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Sets CAL status
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="enable">whether to enable CAL. INPUT</param>
        /// <param name="calStatus">CAL status CICALSTATUS structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetCalStatus(int adapterIndex, string displayName, 
            bool enable, ref Gdi32APICI.CICALSTATUS calStatus)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CICALSTATUS cmd = new Gdi32APICI.CWDDECMD_CICALSTATUS();

                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CI_XP_ESCAPE_CAL_GET_SUPPORTED;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                if(enable)
                {
                    // The top bit is set for both states, and the low bit alone differs:
                    // 0x80000001 when enabling and 0x80000000 when disabling.
                    cmd.InAndOut.ulNumSelectedTargets = 0x80000001;
                }
                else
                {
                    cmd.InAndOut.ulNumSelectedTargets = 0x80000000;
                }
                ulByteCount = (int)(cmd.cmd.ulSize + cmd.InAndOut.ulSize);
                // The output size comes from the caller's calStatus.ulSize.
                ulInSize = (int)calStatus.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref calStatus);

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Set panel select speed
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="enable">True if high speed enabled, false if low speed enabled.</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetAdapterSpeed(int adapterIndex, string displayName, bool enable)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIADAPTERSPEED cmd = new Gdi32APICI.CWDDECMD_CIADAPTERSPEED();

                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CI_XP_ESCAPE_CHIP_SETTING;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulFlags = (uint)Gdi32APICI.CI_ADAPTER_SPEED.MAXPLLSPEED;
                // This sets bit 1, which is the value 2, in ForceToSetSpeed.
                cmd.InAndOut.adapterSpeedFlags.ForceToSetSpeed = (uint)(1 << 1);
                if (enable)
                {
                    // Per the summary, true selects high speed and is sent as 1. False selects low
                    // speed and is sent as 2.
                    cmd.InAndOut.ulAdapterSpeed = 1;
                }
                else
                {
                    cmd.InAndOut.ulAdapterSpeed = 2;
                }
                ulByteCount = (int)(cmd.cmd.ulSize + cmd.InAndOut.ulSize);
                // No output is expected, so a dummy pointer is passed with size 0.
                ulInSize = 0;

                IntPtr pOutput = new IntPtr();

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref pOutput);

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Gets TWODEVICESIN1ADAPTER device data
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="deviceKeyData">CI2DEVICESIN1ADAPTER structure. INPUT</param>
        /// <param name="isInTheOneAdapter">is in the one adapter or not</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetTwodevicesInOneAdapter(int adapterIndex, string displayName, 
            Gdi32APICI.CI2DEVICESIN1ADAPTER deviceKeyData, 
            ref bool isInTheOneAdapter)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                // The output is reset only when a device context exists. When creation fails, the
                // caller's value is left untouched.
                isInTheOneAdapter = false;
                Gdi32APICI.CWDDECMD_CI2DEVICESIN1ADAPTER cmd = new Gdi32APICI.CWDDECMD_CI2DEVICESIN1ADAPTER();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CI2DEVICESIN1ADAPTER();

                ulByteCount = Marshal.SizeOf(cmd);
                cmd.cmd.ulSize = (uint)ulByteCount;
                cmd.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_SINGLE_GFX_CONFIG_DEVICES;
                cmd.InAndOut = deviceKeyData;

                Gdi32APICI.CIULONG cmdOutput = new Gdi32APICI.CIULONG();
                ulInSize = Marshal.SizeOf(cmdOutput);
                cmdOutput.ulSize = (uint)ulInSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref cmdOutput);

                // The flag is only updated on success; otherwise it stays false.
                if ((long)functionReturn == 0L)
                {
                    // inverse selection to be consistent 
                    isInTheOneAdapter = (cmdOutput.ulData == 0) ? true : false;
                }

                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        internal override int CIGetDumpData(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIDRIVERDUMP dumpData)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.DUMP_DEBUG_INFO;
                ulInSize = Marshal.SizeOf(dumpData);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, 
                    ulByteCount, ref cmd, ulInSize, ref dumpData);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        private void RemoveSlashZeroFromString(ref string registryValue)
        {
            // All NUL chars are removed, not just trailing ones, so a value holding interleaved
            // zeros collapses to its visible chars.
            StringBuilder value = new StringBuilder(registryValue.Length);

            for (int i = 0; i < registryValue.Length; ++i)
            {
               if (registryValue[i] != '\x0000')
                   value.Append(registryValue[i]);
            }

            registryValue = value.ToString();
        }

        /// <summary>
        /// Gets current very large desktop
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="vldmodeget">CIVLDMODEGET structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetVeryLargeDesktop(int adapterIndex, string displayName, 
            ref Gdi32APICI.CIVLDMODEGET vldmodeget)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_VLDMODE_GET;
                ulInSize = Marshal.SizeOf(vldmodeget);

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref vldmodeget);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Sets current very large desktop paticipants
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="vldmodeset">CIVLDMODESET structure. INPUT</param>
        /// <param name="vldmodeget">CIVLDMODEGET structure. INPUT(BDF only)/OUTPUT</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CISetVeryLargeDesktop(int adapterIndex, string displayName, 
            Gdi32APICI.CIVLDMODESET vldmodeset, ref Gdi32APICI.CIVLDMODEGET vldmodeget)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIVLDMODESET cmd = new Gdi32APICI.CWDDECMD_CIVLDMODESET();

                cmd.cmd.ulSize = (uint)Marshal.SizeOf(cmd.cmd);
                cmd.cmd.ulEscape32 = Gdi32APICI.CI_VLDMODE_SET;
                cmd.InAndOut.ulSize = (uint)Marshal.SizeOf(cmd.InAndOut);
                cmd.InAndOut.ulFlags = vldmodeset.ulFlags;
                cmd.InAndOut.ulVLDMode = vldmodeset.ulVLDMode;
                cmd.InAndOut.ulVLDParticipants = vldmodeset.ulVLDParticipants;
                // The participant array always has 16 slots. A ulVLDParticipants count above 16,
                // or above the length of the source array, makes the copy loop throw, and that
                // exception is not caught here.
                cmd.InAndOut.sulVLDParticipants = new uint[16];
                for (int i = 0; i < (int)vldmodeset.ulVLDParticipants; ++i)
                    cmd.InAndOut.sulVLDParticipants[i] = vldmodeset.sulVLDParticipants[i];

                // The input size is header plus inner block. The output size comes from the
                // caller's vldmodeget.ulSize.
                ulByteCount = (int)(cmd.cmd.ulSize + cmd.InAndOut.ulSize);
                ulInSize = (int)vldmodeget.ulSize;

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref vldmodeget);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return (functionReturn);
        }

        /// <summary>
        /// Passes an application event handle to the driver using the given event operation
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="registerEvent">CIREGISTEREVENT structure. INPUT</param>
        /// <param name="eventOperationType">Escape code of the event operation</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIEventHandleProcess(int adapterIndex, string displayName, 
            Gdi32APICI.CIREGISTEREVENT registerEvent, uint eventOperationType)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CIREGISTEREVENT cmd = new Gdi32APICI.CWDDECMD_CIREGISTEREVENT();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
                cmd.InAndOut = new Gdi32APICI.CIREGISTEREVENT();

                ulByteCount = Marshal.SizeOf(cmd);
                // Event calls return no data, so a dummy pointer is passed with size 0.
                ulInSize = 0;
                cmd.cmd.ulSize = (uint)ulByteCount;
                // The header escape is the operation code the caller passes in, so one method
                // serves several event operations.
                cmd.cmd.ulEscape32 = eventOperationType;
                cmd.InAndOut = registerEvent;

                IntPtr pOutput = new IntPtr();

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, ref pOutput);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        internal override bool CIGetDriveEscapeCallSupported(int adapterIndex, string displayName, uint escapeID)
        {
            int functionReturn;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD_CISUPPORTED cmd = new Gdi32APICI.CWDDECMD_CISUPPORTED();
                cmd.cmd = new Gdi32APICI.CWDDECMD();
               
                ulByteCount = Marshal.SizeOf(cmd);
                ulInSize = 0;
                cmd.cmd.ulSize = (uint)ulByteCount;
                cmd.cmd.ulEscape32 = Gdi32APICI.CI_ESCAPES;
                // The escape ID being queried travels in InAndOut, sent through the generic
                // escape.
                cmd.InAndOut = escapeID;

                IntPtr pOutput = new IntPtr();

                functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI,
                    ulByteCount, ref cmd, ulInSize, pOutput);
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            // Any nonzero result, including a failed device context, is reported as not supported.
            if ((long)functionReturn != 0L)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the associated ASIC information for the provided environment handle
        /// </summary>
        /// <param name="adapterIndex">This function will not use this parameter. Just tell the function communicate with which adapter</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="asicID">Resulting board information. Cannot be use to get BDF data</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetAsicID(int adapterIndex, string displayName, BDFDataStruct BDF, 
            bool useBDF, ref Gdi32APICI.CIASICID asicID)
        {
            // Starting at success lets the escape run when useBDF is false and no index needs
            // resolving.
            int functionReturn = (int) Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                int iByteCount = Marshal.SizeOf(cmd);
                int ulInSize = Marshal.SizeOf(asicID);
                cmd.ulSize = (uint)iByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ASIC_ID;

                if (useBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                }

                if (functionReturn == (int) Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc, Gdi32APICI.DrvEscapeCWDDECI, iByteCount, ref cmd, ulInSize, ref asicID);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets the extended associated graphics board information for the provided environment handle
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="asicIDExt">Resulting board information</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetAsicIDExt(int adapterIndex, string displayName, 
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIASICID_EXT asicIDExt)
        {
            // Zero here equals the success code, so a call without BDF goes straight to the
            // escape.
            int functionReturn = 0;
            int ulByteCount, ulInSize;
            IntPtr hdc = CreateHDC(displayName);
            
            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                ulByteCount = Marshal.SizeOf(cmd);
                ulInSize = Marshal.SizeOf(asicIDExt);
                cmd.ulSize = (uint)ulByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_ASICIDEXT;

                if(useBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                }

                if(functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                    Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmd, ulInSize, ref asicIDExt);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Obtains current Workstation-Flag
        /// </summary>
        /// <param name="adapterIndex">This function will not use this parameter. Just tell the function communicate with which adapter</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="workstation">workstationflag. Cannot be use to get BDF data</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetWorkstationFlag(int adapterIndex, string displayName, 
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CIWSINFO workstation)
        {
            int functionReturn = 0;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                int iByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)iByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_DEBUG_BLOCK_INFO;
                int ulInSize = Marshal.SizeOf(workstation);

                // With BDF the header index is resolved first; a failure skips the escape but
                // still deletes the device context.
                if (useBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                }

                if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                    Gdi32APICI.DrvEscapeCWDDECI, iByteCount, ref cmd, ulInSize, ref workstation);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets the cached selections
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="userSelections">UserSelectionsData result</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetUserSelections(int adapterIndex, string displayName, BDFDataStruct BDF, 
            bool useBDF, ref Gdi32APICI.CIUSERSELECTIONS userSelections)
        {
            int functionReturn = 0;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                int iByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)iByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_USER_SELECTIONS;
                int ulInSize = Marshal.SizeOf(userSelections);

                if (useBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                }

                if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                    Gdi32APICI.DrvEscapeCWDDECI, iByteCount, ref cmd, ulInSize, ref userSelections);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets the chipset ID from the provided environment handle
        /// BDF tranverser use this funciton, so need BDF option
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="chipSetID">Resulting chipset information</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetChipSetID(int adapterIndex, string displayName, 
            BDFDataStruct BDF, bool useBDF, ref Gdi32APICI.CICHIPSETID chipSetID)
        {
            int functionReturn = 0;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                cmd.ulSize = (uint)Marshal.SizeOf(cmd);
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_CHIP_SET_ID;

                // The index is resolved before the sizes are computed; the order does not change
                // them, since sizes depend only on the types.
                if (useBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                }

                int ulByteCount = Marshal.SizeOf(cmd);
                int ulInSize = Marshal.SizeOf(chipSetID);
                if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                        Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmd, ulInSize, ref chipSetID);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        /// <summary>
        /// Gets a hardware unique key.
        /// </summary>
        /// <param name="adapterIndex">Adapter index</param>
        /// <param name="displayName">Display name</param>
        /// <param name="BDF">BDF structure</param>
        /// <param name="useBDF">using BDF or not</param>
        /// <param name="driverPathOption">The type of driver key</param>
        /// <param name="subKey">The driver key</param>
        /// <param name="registryKey">The value name. Key names are not case sensitive.</param>
        /// <param name="registryValue">A reference to a buffer that will receive the value's contents</param>
        /// <returns>CCL error code. 0 means no errors</returns>
        internal override int CIGetRegistryDWordValue(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF,
            int driverPathOption, string subKey, string registryKey, ref int registryValue)
        {
            int functionReturn = 0;
            int ulByteCount = 4;
            byte[] registryArray = new byte[ulByteCount];

            // This goes through the BDF-aware binary read, so the BDF resolution and the lock both
            // apply.
            functionReturn = CIGetRegistryBinaryValue(adapterIndex, displayName, BDF, useBDF, driverPathOption, subKey,
                registryKey, (int)Gdi32APICI.CIREGISTRYDATATYPES.RegistryDWord, ref registryArray, ref ulByteCount);

            // The value is only written on success, so a failed read leaves the caller's integer
            // as it was.
            if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
            {
                registryValue = BitConverter.ToInt32(registryArray, 0);
            }

            return functionReturn;
        }

        internal override int CIGetRegistryBinaryValue(int adapterIndex, string displayName, BDFDataStruct BDF,
            bool useBDF, int driverPathOption,
            string subKey, string registryKey, int registryKeyType,
            ref byte[] registryValue, ref int binaryLength)
        {
            int functionReturn = 0;
            IntPtr hdc;
            try
            {
                lock (this.LockRegistryDriverCall)
                {
                    if (((binaryLength*2) <= DemDriverCI.MaxBufferSize) && ((registryKey.Length*2) <= DemDriverCI.MaxBufferSize))
                    {
                        // Unlike the non-BDF set path, the device context here is created inside
                        // the lock and only after the size check passes.
                        hdc = CreateHDC(displayName);

                        if (IntPtr.Zero != hdc)
                        {
                            binaryLength = registryValue.Length;
                            Gdi32APICI.CWDDECMD_CIREGISTRYDATA cmdRegistryData = new Gdi32APICI.CWDDECMD_CIREGISTRYDATA();
                            cmdRegistryData.cmd = new Gdi32APICI.CWDDECMD();
                            cmdRegistryData.InAndOut = new Gdi32APICI.CIREGISTRYDATA();
                            int ulByteCount = Marshal.SizeOf(cmdRegistryData);
                            int ulInSize = Marshal.SizeOf(cmdRegistryData.InAndOut);
            
                            cmdRegistryData.cmd.ulSize = (uint)ulByteCount;
                            cmdRegistryData.cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_REGISTRY_DATA_GET;

                            // The BDF index is resolved before the registry block is filled in.
                            // Its result decides whether the escape below is sent.
                            if (useBDF)
                            {
                                functionReturn = UpdateIndexField(displayName, BDF, ref cmdRegistryData.cmd.ulIndex);
                            }

                            IntPtr valueName = Marshal.StringToCoTaskMemAnsi(registryKey);
                            cmdRegistryData.InAndOut.pValueName = this._registryNameGlobal;
                            cmdRegistryData.InAndOut.pValueName = valueName;
                            cmdRegistryData.InAndOut.pData = this._registryValueGlobal;
                            cmdRegistryData.InAndOut.ulSize = (uint)ulInSize;
                            cmdRegistryData.InAndOut.ulDataSize = (uint)binaryLength;
                            cmdRegistryData.InAndOut.ulType = (uint)registryKeyType;
                            // Appended 0x30 is for ascii code. 0x0 is a 48 UNIT, but it starts from '0'
                            cmdRegistryData.InAndOut.usDevice = (ushort)driverPathOption;
                            cmdRegistryData.InAndOut.usDeviceAsciiCode = (ushort)(driverPathOption + Constants.AsciiZero);

                            Gdi32APICI.CIREGISTRYDATA RegistryData = new Gdi32APICI.CIREGISTRYDATA();
                            RegistryData = cmdRegistryData.InAndOut;

                            // If index resolution failed, no escape is sent, and the error from
                            // UpdateIndexField is returned with binaryLength left at the array
                            // length.
                            if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                            {
                                functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                                    Gdi32APICI.DrvEscapeCWDDECI, ulByteCount, ref cmdRegistryData, ulInSize, ref RegistryData);
                                Marshal.FreeCoTaskMem(valueName);
                                valueName = IntPtr.Zero;

                                if (functionReturn == 0)
                                {
                                    if (RegistryData.pData != System.IntPtr.Zero)
                                    {
                                        System.Runtime.InteropServices.Marshal.Copy(RegistryData.pData, registryValue, 0,
                                       (int)RegistryData.ulDataSize);
                                        binaryLength = (int)RegistryData.ulDataSize;
                                    }
                                    else
                                    {
                                        functionReturn = -1;
                                        binaryLength = 0;
                                    }
                                }
                            }
                            Marshal.FreeCoTaskMem(valueName);
                            DeleteHDC(hdc);
                        }
                        else
                        {
                            functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
                        }
                    }
                    else
                    {
                        functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusInvalidPointer;
                    }
                }
            }
            catch
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }

        internal override int CIGetVideoBiosInfo(int adapterIndex, string displayName, BDFDataStruct BDF, bool useBDF, 
            ref Gdi32APICI.CIVIDEOBIOSINFO videoBiosInfo)
        {
            int functionReturn = 0;
            IntPtr hdc = CreateHDC(displayName);

            if (IntPtr.Zero != hdc)
            {
                Gdi32APICI.CWDDECMD cmd = new Gdi32APICI.CWDDECMD();
                int iByteCount = Marshal.SizeOf(cmd);
                cmd.ulSize = (uint)iByteCount;
                cmd.ulEscape32 = Gdi32APICI.CWDDE_CI_VIDEO_BIOS_INFO;
                int ulInSize = Marshal.SizeOf(videoBiosInfo);

                // With BDF the header index is resolved first, and the escape only runs if that
                // resolution succeeds.
                if (useBDF)
                {
                    functionReturn = UpdateIndexField(displayName, BDF, ref cmd.ulIndex);
                }
                if (functionReturn == (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusSuccess)
                {
                    functionReturn = Gdi32APICI.ExtEscapeX(hdc,
                        Gdi32APICI.DrvEscapeCWDDECI, iByteCount, ref cmd, ulInSize, ref videoBiosInfo);
                }
                DeleteHDC(hdc);
            }
            else
            {
                functionReturn = (int)Gdi32APICI.CCC_ERROR_TYPES.CCIStatusEscapeFailure;
            }

            return functionReturn;
        }
    }
}
