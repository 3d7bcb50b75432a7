using System;
using System.Runtime.InteropServices;

using PRIRETIA.ACE.ADL;
using PRIRETIA.ACE.DEM.Graphics;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Converts DEM calls as ADL calls
    /// </summary>
    public class DEMToADLCall
    {
        /// <summary>
        /// The lock driver call
        /// </summary>
        private readonly object LockDriverCall = new object();
        
        /// <summary>
        /// The input buffer
        /// </summary>
        private IntPtr inputBuffer = IntPtr.Zero;

        /// <summary>
        /// The output buffer
        /// </summary>
        private IntPtr outputBuffer = IntPtr.Zero;

        /// <summary>
        /// The extra input
        /// </summary>
        private IntPtr extraInput = IntPtr.Zero;

        /// <summary>
        /// Initializes a new instance of the <see cref="DEMToADLCall"/> class.
        /// </summary>
        public DEMToADLCall()
        {
            // The buffers are allocated once per instance and reused by every call. Any input or
            // output structure marshalled into them must fit in 4096 bytes, because StructureToPtr
            // writes without a size check.
            this.inputBuffer = Marshal.AllocCoTaskMem(4096);
            this.outputBuffer = Marshal.AllocCoTaskMem(4096);
            this.extraInput = Marshal.AllocCoTaskMem(16);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DEMToADLCall"/> class.
        /// </summary>
        ~DEMToADLCall()
        {
            // These buffers are freed only in the finalizer. There is no Dispose, so the native
            // memory lives until the instance is collected.
            if (IntPtr.Zero != this.inputBuffer)
            {
                Marshal.FreeCoTaskMem(this.inputBuffer);
            }

            if (IntPtr.Zero != this.outputBuffer)
            {
                Marshal.FreeCoTaskMem(this.outputBuffer);
            }

            if (IntPtr.Zero != this.extraInput)
            {
                Marshal.FreeCoTaskMem(this.extraInput);
            }
        }

        /// <summary>
        /// Does the one driver call.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCall(int adapterIndex, string displayName, uint eSCAPEId, object inputObj, object outputObj, ref int returnValue)
        {
            // Sizes of -1 mean that both sizes are taken from the marshalled size of the
            // structures.
            return this.DoOneDriverCall(adapterIndex, displayName, eSCAPEId, -1, -1, inputObj, outputObj, ref returnValue, new BDFDataStruct(), false);
        }

        /// <summary>
        /// Does the one driver call.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCall(int adapterIndex, string displayName, uint eSCAPEId, object inputObj, object outputObj, ref int returnValue, BDFDataStruct BDF)
        {
            // Passing a BDF without the flag always selects the bus/device/function packet.
            return this.DoOneDriverCall(adapterIndex, displayName, eSCAPEId, -1, -1, inputObj, outputObj, ref returnValue, BDF, true);
        }

        /// <summary>
        /// Does the one driver call.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCall(int adapterIndex, string displayName, uint eSCAPEId, object inputObj, object outputObj, ref int returnValue, BDFDataStruct BDF, bool useBDF)
        {
            return this.DoOneDriverCall(adapterIndex, displayName, eSCAPEId, -1, -1, inputObj, outputObj, ref returnValue, BDF, useBDF);
        }

        /// <summary>
        /// Does the one driver call.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inSize">Size of the input.</param>
        /// <param name="outSize">Size of the output.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCall(int adapterIndex, string displayName, uint eSCAPEId, int inSize, int outSize, object inputObj, object outputObj, ref int returnValue)
        {
            return this.DoOneDriverCall(adapterIndex, displayName, eSCAPEId, inSize, outSize, inputObj, outputObj, ref returnValue, new BDFDataStruct(), false);
        }

        /// <summary>
        /// Does the one driver call.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inSize">Size of the input.</param>
        /// <param name="outSize">Size of the output.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCall(int adapterIndex, string displayName, uint eSCAPEId, int inSize, int outSize, object inputObj, object outputObj, ref int returnValue, BDFDataStruct BDF)
        {
            return this.DoOneDriverCall(adapterIndex, displayName, eSCAPEId, inSize, outSize, inputObj, outputObj, ref returnValue, BDF, true);
        }

        /// <summary>
        /// Does the one driver call.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inSize">Size of the input.</param>
        /// <param name="outSize">Size of the output.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <param name="BDF">The Bus/Device/Function information</param>
        /// <param name="useBDF">if set to <c>true</c> [use BDF].</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCall(int adapterIndex, string displayName, uint eSCAPEId, int inSize, int outSize, object inputObj, object outputObj, ref int returnValue, BDFDataStruct BDF, bool useBDF)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall(displayName, eSCAPEId, inSize, outSize, inputObj, BDF, useBDF);
            }

            // This lock serialises all calls on this instance, because they share the same native
            // buffers.
            lock (LockDriverCall)
            {
                int inputSize = inSize;
                int outputSize = outSize;

                OSAdapterInfo osAdaptInfo = new OSAdapterInfo();
                // If the display is not active, no driver call is made and the result is -1.
                if (osAdaptInfo.GetActive(displayName))
                {
                    try
                    { 
                        // Now figure out the true input/output sizes from the structures

                        object cmdObj = new object();

                        if (inputObj.GetType().FullName.IndexOf("Gdi32APICI") >= 0)
                        {
                            cmdObj = new Gdi32APICI.CWDDECMD();
                        }
                        else if (inputObj.GetType().FullName.IndexOf("Gdi32APIDI") >= 0)
                        {
                            cmdObj = new Gdi32APIDI.CWDDECMD();
                        }
                        else if (inputObj.GetType().FullName.IndexOf("Gdi32APIPM") >= 0)
                        {
                            cmdObj = new Gdi32APIPM.CWDDECMD();
                        }
                        else if (inputObj.GetType().FullName.IndexOf("Gdi32APIVA") >= 0)
                        {
                            cmdObj = new Gdi32APIVA.CWDDECMD();
                        }

                        Type inputObjType = inputObj.GetType();
                        // A bare header type is patched directly. Any other input must expose a
                        // field named "cmd" that holds the header.
                        if (inputObjType.FullName.EndsWith("CWDDECMD"))
                        {
                            cmdObj = inputObj;
                        }
                        else
                        {
                            // Reading a struct field through reflection yields a boxed copy. That
                            // copy has to be written back into the input below, or the patches are
                            // lost.
                            cmdObj = this.ReadOneFieldUsingInvokeMember(inputObj, inputObjType, "cmd");
                        }

                        Type cmdType = cmdObj.GetType();

                        // A positive inSize overrides the computed size. Otherwise the whole input
                        // structure's marshalled size is sent.
                        inputSize = inSize > 0 ? inSize : Marshal.SizeOf(inputObj);

                        if (cmdType != null)
                        {
                            // InvokeMember sets the field on the boxed struct itself, so the
                            // returned object carries the change. ulSize and ulEscape32 are always
                            // overwritten with this call's values.
                            cmdObj = this.SetOneFieldUsingInvokeMember(cmdObj, cmdType, "ulSize", (uint)inputSize);
                            cmdObj = this.SetOneFieldUsingInvokeMember(cmdObj, cmdType, "ulEscape32", eSCAPEId);
                        }

                        if (inputObjType.FullName.EndsWith("CWDDECMD"))
                        {
                            inputObj = cmdObj;
                        }
                        else
                        {
                            // This writes the patched header copy back into the boxed input
                            // structure.
                            inputObj = this.SetOneFieldUsingInvokeMember(inputObj, inputObjType, "cmd", cmdObj);
                        }

                        Type outputObjType;
                        if (outputObj != null)
                        {
                            outputObjType = outputObj.GetType();

                            // An IntPtr output means that no result structure is wanted. The
                            // driver is then given an output size of 0.
                            if (outputObjType != null && outputObjType != typeof(IntPtr))
                            {
                                outputSize = outSize > 0 ? outSize : Marshal.SizeOf(outputObj);

                                // Since the Video GetVideoCapability API is different. Not seting the SIZE here.
                                if (inputObj.GetType().FullName.IndexOf("Gdi32APIVA") < 0)
                                {
                                    outputObj = this.SetOneFieldUsingInvokeMember(outputObj, outputObjType, "ulSize", (uint)outputSize);
                                }
                            }
                            else
                            {
                                outputSize = 0;
                            }
                        }
                        else
                        {
                            outputSize = 0;
                        }

                        // Serialize the call as we seem to be having issues on MMD where multiple calls are 
                        // encroaching on the buffers we swab/pass across the barrier
                        lock (LockDriverCall)
                        {
                            // fDeleteOld is false because the buffers hold only plain data from
                            // the previous call, not owned references.
                            Marshal.StructureToPtr(inputObj, this.inputBuffer, false);
                            if (outputObj != null)
                            {
                                Marshal.StructureToPtr(outputObj, this.outputBuffer, false);
                            }

                            // useBDF selects the X2 packet, which also carries the bus, device and
                            // function numbers.
                            if (useBDF == true)
                            {
                                ADLChannelPacketX2 ADLCallPacket = new ADLChannelPacketX2();

                                ADLCallPacket.AdapterIndex = adapterIndex;
                                ADLCallPacket.iBus = BDF.BusNo;
                                ADLCallPacket.iDevice = BDF.DriverNo;
                                ADLCallPacket.iFunction = BDF.FunctionNo;
                                ADLCallPacket.CWDDECode = (int)ADLEscape.ADLChnlCommand;
                                ADLCallPacket.DeviceHandle = 0;
                                ADLCallPacket.InputSize = inputSize;
                                ADLCallPacket.InputData = this.inputBuffer;
                                ADLCallPacket.OutputSize = outputSize;
                                ADLCallPacket.OutputData = this.outputBuffer;

                                ADL.ADL.ADL_SendX2.Invoke(ref ADLCallPacket);

                                // The driver's result comes back in the CWDDECode field, which was
                                // used on entry to carry the command code.
                                returnValue = ADLCallPacket.CWDDECode;
                            }
                            else
                            {
                                ADLChannelPacket ADLCallPacket = new ADLChannelPacket();

                                ADLCallPacket.AdapterIndex = adapterIndex;
                                ADLCallPacket.CWDDECode = (int)ADLEscape.ADLChnlCommand;
                                ADLCallPacket.DeviceHandle = 0;
                                ADLCallPacket.InputSize = inputSize;
                                ADLCallPacket.InputData = this.inputBuffer;
                                ADLCallPacket.OutputSize = outputSize;
                                ADLCallPacket.OutputData = this.outputBuffer;

                                ADL.ADL.ADL_Send.Invoke(ref ADLCallPacket);

                                returnValue = ADLCallPacket.CWDDECode;
                            }

                            // This creates a new boxed object of the same type from the output
                            // buffer. Callers must use the return value, because the object they
                            // passed is not updated.
                            if (outputObj != null)
                            {
                                outputObj = Marshal.PtrToStructure(this.outputBuffer, outputObj.GetType());
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        // Any failure while building or sending the call gives -1. The output
                        // object is returned as it stood when the failure happened.
                        Console.WriteLine(Ex.Message);
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }
            }

            // Tracing runs after the lock is released, so it does not hold up other driver calls.
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, outputObj);
            }

            return outputObj;
        }

        /// <summary>
        /// Does the one driver call VA.
        /// </summary>
        /// <param name="adapterIndex">Index of the adapter.</param>
        /// <param name="displayName">Name of the display.</param>
        /// <param name="eSCAPEId">The e SCAPE id.</param>
        /// <param name="inSize">Size of the input.</param>
        /// <param name="outSize">Size of the output.</param>
        /// <param name="inputObj">The input object.</param>
        /// <param name="outputObj">The output object.</param>
        /// <param name="returnValue">The return value.</param>
        /// <returns>object containing the data in the outputObj</returns>
        internal object DoOneDriverCallVA(int adapterIndex, string displayName, uint eSCAPEId, int inSize, int outSize, object inputObj, object outputObj, ref int returnValue)
        {
            // This path derives no sizes and patches no header. The caller must pass complete
            // inputs, with ulSize and ulEscape32 already set, and must pass the real sizes.
            int inputSize = inSize;
            int outputSize = outSize;
            try
            {
                // Serialize the call as we seem to be having issues on MMD where multiple calls are 
                // encroaching on the buffers we swab/pass across the barrier
                lock (LockDriverCall)
                {
                    object cmdObj = new object();

                    Marshal.StructureToPtr(inputObj, this.inputBuffer, false);
                    Marshal.StructureToPtr(outputObj, this.outputBuffer, false);

                    ADLChannelPacket ADLCallPacket = new ADLChannelPacket();

                    ADLCallPacket.AdapterIndex = adapterIndex;
                    ADLCallPacket.CWDDECode = (int)ADLEscape.ADLChnlCommand;
                    ADLCallPacket.DeviceHandle = 0;
                    ADLCallPacket.InputSize = inputSize;
                    ADLCallPacket.InputData = this.inputBuffer;
                    ADLCallPacket.OutputSize = outputSize;
                    ADLCallPacket.OutputData = this.outputBuffer;

                    // The VA path always uses the packet without bus, device and function data.
                    ADL.ADL.ADL_Send.Invoke(ref ADLCallPacket);
                    returnValue = ADLCallPacket.CWDDECode;

                    // The output buffer is read back even when outSize is 0. The object then holds
                    // whatever the buffer contained.
                    outputObj = Marshal.PtrToStructure(this.outputBuffer, outputObj.GetType());

                    if (outSize > 0)
                    {
                        outputObj = Marshal.PtrToStructure(this.outputBuffer, outputObj.GetType());
                    }
                }
            }
            catch (Exception Ex)
            {
                // On an exception, returnValue is left as the caller passed it in.
                Console.WriteLine(Ex.Message);
            }

            return outputObj;
        }

        /// <summary>
        /// Sets the one field using invoke member.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="objType">Type of the object.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="fieldValue">The field value.</param>
        /// <returns>object of the value set in the fieldName</returns>
        internal object SetOneFieldUsingInvokeMember(object obj, Type objType, string fieldName, object fieldValue)
        {
            object setObj = obj;
            try
            {
                // All exceptions are swallowed. If the field does not exist or the value does not
                // fit, the object comes back unchanged and no error is raised.
                objType.InvokeMember(fieldName, System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, obj, new object[] { fieldValue });
                setObj = obj;
            }
            catch
            {
            }

            return setObj;
        }

        /// <summary>
        /// Reads the one field using invoke member.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="objType">Type of the object.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>object of the the value in the fieldName</returns>
        internal object ReadOneFieldUsingInvokeMember(object obj, Type objType, string fieldName)
        {
            // Exceptions are not caught here. A missing "cmd" field is handled by the caller's
            // catch and gives -1.
            object value = objType.InvokeMember(fieldName, System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, obj, null);            

            return value;
        }
    }
}
