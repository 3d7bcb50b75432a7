/*
 * Declares the interop layer for display-driver escape calls. It holds a 16-byte command header, a
 * family of ExtEscapeX overloads and fixed-layout structs whose field order and inline array sizes
 * set the byte image the driver reads or writes. Each overload passes a header, or a struct that
 * embeds one, together with a typed output buffer to ExtEscape by reference. It wraps that call in
 * optional tracing and returns ExtEscape's int unchanged. No size is computed here: every caller
 * supplies inputSize and outputSize itself. Thermal readings go through an abstract helper whose
 * two sealed subclasses bind the same two exports to either a 64-bit or a 32-bit library.
 */
namespace PRIRETIA.ACE.DEM.Graphics
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    #region Global Gdi32APIDI Class
    /// <summary>
    /// This class contains the Extended Functions (Display Interface) of Gdi32API
    /// </summary>
    internal abstract partial class Gdi32APIDI
    {
#pragma warning disable 1591, 3001, 3016
        #region     Gdi32APIEscape Structure Declarations


        #region     DEM_CONSTANTS
        #endregion

        #region EnumDisplayDevices
        #region CWDDECMD

        /// <summary>
        /// Four uints in sequential layout (the C# default for structs), 16 bytes in all. Its
        /// ulEscape32 is the value each ExtEscapeX overload logs when tracing. Composite inputs
        /// such as CWDDECMD_DISPLAYCONFIG carry this header in a field named cmd, which is why
        /// their overloads read InputData.cmd.ulEscape32 instead.
        /// </summary>
        internal struct CWDDECMD
        {
            public uint ulSize;
            public uint ulEscape32;
            public uint ulIndex;
            public uint ulDriverReserved;

            /// <summary>
            /// Prints all four fields as lowercase hex with no padding, so a ulIndex of 10 shows as
            /// 0xa and 255 as 0xff.
            /// </summary>
            public override string ToString()
            {
                return String.Format("CWDDECMD (ulSize: 0x{0:x} ; ulEscape32: 0x{1:x} ; ulIndex: 0x{2:x} ; ulDriverReserved: 0x{3:x})",
                                      ulSize, ulEscape32, ulIndex, ulDriverReserved);
            }
        }

        /// <summary>
        /// Sends a bare header and receives a DISPLAYCAPS. Every overload below follows the same
        /// steps: if tracing is on, log the call; call ExtEscape with the same six arguments; if
        /// tracing is on, log the result and the output as the driver left it; return ExtEscape's
        /// int without inspecting it.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYCAPS OutputData)
        {
            // Enabled is read separately before and after the call. If it changes while ExtEscape
            // runs, only one half of the call/return pair reaches the trace.
            if (DemTracing.Enabled)
            {
                // InputData is a struct passed where an object is expected, so it is boxed. The
                // logged input is therefore a copy taken before ExtEscape runs, and nothing the
                // driver writes back into the ref input changes it.
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            // Both structs go by ref, so the driver reads the caller's header in place and writes
            // straight into the caller's output variable. The two sizes are forwarded exactly as
            // given, so they must match the marshaled sizes of these two structs; for a CWDDECMD
            // that is 16.
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                // Runs after the call, so the trace shows the filled-in output. It is boxed like
                // the input.
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }

        /// <summary>
        /// Same steps as the DISPLAYCAPS overload, with a DISPLAYDDCINFO as output. The compiler
        /// picks among these overloads only by the types of the two ref variables the caller
        /// passes.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYDDCINFO OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Output is the DISPLAYDDCINFOEX variant. The caller must pass an outputSize that matches
        /// this struct, not the one for DISPLAYDDCINFO.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYDDCINFOEX OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, DISPLAYINFO out, with the shared trace-call-trace sequence.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYINFO OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, DISPLAYCONFIG filled in place.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYCONFIG OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// The input is a composite struct, so the escape code for the trace comes from its
        /// embedded cmd header. The output is only a pointer-sized IntPtr variable passed by
        /// reference, so ExtEscape gets that variable's address. Nothing here allocates a larger
        /// buffer, and the trace records the IntPtr value as it stands after the call.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYCONFIG InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, DISPLAYDEVICEINFO out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYDEVICEINFO OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Composite DISPLAYLIMITS command in, pointer-sized output slot back. The trace takes the
        /// code from cmd.ulEscape32.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYLIMITS InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Reads limits with a bare header. Unlike the overload above, the result comes back as a
        /// DISPLAYLIMITS struct rather than in an IntPtr slot.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYLIMITS OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, CONTROLLERINFO (72 bytes when marshaled) out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref CONTROLLERINFO OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// A composite enum-refresh command in, and an OUTPUTULONG back, whose single value sits
        /// after its own ulSize field.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_CONTROLLERENUMREFRESH InputData,
            int outputSize,
            ref OUTPUTULONG OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// A composite set-config command in, with only an IntPtr-sized slot for the driver's
        /// reply.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYSETDEVICECONFIG InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, DISPLAYGETDEVICECONFIG out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DISPLAYGETDEVICECONFIG OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// The first of two overloads taking CWDDECMD_DI_DISPLAYOPTION. This one receives a full
        /// DI_DISPLAYOPTION; the next receives only a pointer-sized slot.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DI_DISPLAYOPTION InputData,
            int outputSize,
            ref DI_DISPLAYOPTION OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;

        }
        /// <summary>
        /// Same input type as above. The ref IntPtr output here gives ExtEscape just the address of
        /// one pointer-sized variable.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DI_DISPLAYOPTION InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }

        /// <summary>
        /// Bare header in, CONTROLLERTIMINGDATA out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref CONTROLLERTIMINGDATA OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Customized-mode command of the _1 form in, DISPLAYCUSTOMIZEDMODE struct out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 InputData,
            int outputSize,
            ref DISPLAYCUSTOMIZEDMODE OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Same _1 input as above, but the output is an IntPtr slot rather than a
        /// DISPLAYCUSTOMIZEDMODE.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYCUSTOMIZEDMODE_1 InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Takes the CWDDECMD_DISPLAYCUSTOMIZEDMODE form, without the _1 suffix, and returns into
        /// an IntPtr slot.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYCUSTOMIZEDMODE InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, DI_DISPLAYSUPPORTEDXDTVMODES_TMP out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DI_DISPLAYSUPPORTEDXDTVMODES_TMP OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, DI_DISPLAYOUTPUTDESCRIPTOR out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DI_DISPLAYOUTPUTDESCRIPTOR OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, one CONTROLLERMODE (112 bytes when marshaled) out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref CONTROLLERMODE OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Both sides are command-specific structs, a set-mode input and a set-mode output. Only
        /// the input carries the cmd header that the trace reads.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_CONTROLLERSETMODEINPUT InputData,
            int outputSize,
            ref CWDDECMD_CONTROLLERSETMODEOUTPUT OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// The first of three overloads sharing the adjustment-info input. This one fills a
        /// DI_ADJUSTMENTINFOEX.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYADJUSTMENTINFOINPUT InputData,
            int outputSize,
            ref DI_ADJUSTMENTINFOEX OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Same adjustment-info input, but the driver writes into an OUTPUTLONG.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYADJUSTMENTINFOINPUT InputData,
            int outputSize,
            ref OUTPUTLONG OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Same adjustment-info input again, with only an IntPtr-sized output slot.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DISPLAYADJUSTMENTINFOINPUT InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, UNDERSCANINFO out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref UNDERSCANINFO OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Bare header in, UNDERSCANDESC out.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref UNDERSCANDESC OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Here an UNDERSCANDESC travels inside the input command, and the reply is one IntPtr
        /// slot.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_UNDERSCANDESC InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// Reads the POWERXPRESS configuration with a bare header into a DI_POWERXPRESS_GETCONFIG
        /// struct.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD InputData,
            int outputSize,
            ref DI_POWERXPRESS_GETCONFIG OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        /// <summary>
        /// The POWERXPRESS set command carries its data in the input struct and gets back only an
        /// IntPtr slot.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DI_POWERXPRESS_SETCONFIG InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }

        /// <summary>
        /// DI_SUPPORTED command in, IntPtr slot out. The trace reads the code from cmd.ulEscape32,
        /// the same as the other composite inputs.
        /// </summary>
        internal static int ExtEscapeX(
            IntPtr hDC,
            int nEscape,
            int inputSize,
            ref CWDDECMD_DI_SUPPORTED InputData,
            int outputSize,
            ref IntPtr OutputData)
        {
            if (DemTracing.Enabled)
            {
                DemTracing.TraceCall<int, object, int>(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);
            }
            int returnValue = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);
            if (DemTracing.Enabled)
            {
                DemTracing.TraceReturn(returnValue, OutputData);
            }

            return returnValue;
        }
        #endregion
        #endregion

        #region     DISPLAYCAPS
        /// <summary>
        /// Six clock uints followed by two inline reserved uints, 32 bytes when marshaled (6 × 4 +
        /// 2 × 4). A new instance holds null in ulReserved until a two-element array is assigned.
        /// </summary>
        internal struct DI_CLOCK_SETTING
        {
            internal uint ulDefaultClk;
            internal uint ulCurrentClk;
            internal uint ulMaxSetClk;
            internal uint ulMinSetClk;
            internal uint ulRequestedClk;
            internal uint ulStepClk;
            /// <summary>
            /// SizeConst fixes the inline array at two uints, so the struct's marshaled size is set
            /// by this attribute, not by any managed array length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal uint[] ulReserved;

            /// <summary>
            /// Leaves out ulReserved and prints the six clocks as unpadded hex, so a current clock
            /// of 800 appears as 0x320.
            /// </summary>
            public override string ToString()
            {
                return String.Format("DI_CLOCK_SETTING (ulDefaultClk: 0x{0:x} ; ulCurrentClk: 0x{1:x} ; ulMaxSetClk: 0x{2:x} ; ulMinSetClk: 0x{3:x} ; ulRequestedClk: 0x{4:x} ; ulStepClk: 0x{5:x})",
                                      ulDefaultClk, ulCurrentClk, ulMaxSetClk, ulMinSetClk, ulRequestedClk, ulStepClk);
            }
        }

        /// <summary>
        /// 80 bytes when marshaled: ulSize at 0, ulFlag at 4, sMemoryClk at 8 through 39, sCoreClk
        /// at 40 through 71 and the reserved pair at 72 through 79. The two clock settings are
        /// embedded by value, not by reference.
        /// </summary>
        internal struct DI_ADAPTERCLOCK_INFO
        {
            internal uint ulSize;
            internal uint ulFlag;
            internal DI_CLOCK_SETTING sMemoryClk;
            internal DI_CLOCK_SETTING sCoreClk;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal uint[] ulReserved;

            /// <summary>
            /// String.Format calls each nested DI_CLOCK_SETTING's own ToString, so the result
            /// contains both clock strings in full. The reserved pair is omitted.
            /// </summary>
            public override string ToString()
            {
                return String.Format("DI_ADAPTERCLOCK_INFO (ulSize: 0x{0:x} ; ulFlag: 0x{1:x} ; sMemoryClk: {2} ; sCoreClk: {3})",
                                      ulSize, ulFlag, sMemoryClk, sCoreClk);
            }
        }

        /// <summary>
        /// Eight bytes: a ulSize followed by one value. Despite its l prefix, lValue is declared
        /// uint and is printed as unsigned hex.
        /// </summary>
        internal struct OUTPUTULONG
        {
            internal uint ulSize;
            internal uint lValue;

            public override string ToString()
            {
                return String.Format("OUTPUTULONG (ulSize: 0x{0:x} ; lValue: 0x{1:x})", ulSize, lValue);
            }
        }

#pragma warning restore 1591, 3001, 3016

        #endregion
        #endregion

        #region PInvoke GetProcAddress
        #region Priretia2ed
        /// <summary>
        /// Splits the helper library calls by process bitness: Priretia2ed64 binds to atiedu64.dll and
        /// Priretia2ed32 to priretia2edxx.dll. Callers go through the abstract X methods so that only the
        /// library that matches the process gets loaded.
        /// </summary>
        internal abstract class Priretia2ed
        {
            #region IOCTLS
            /// <summary>
            /// Contract for reading a temperature into the ref argument. Both subclasses return the
            /// native export's uint unchanged, without interpreting it.
            /// </summary>
            internal abstract uint PriretiaEDUGetThermalRemoteTemperatureX(
                uint driver,
                uint reserved,
                ref uint temperature);
            /// <summary>
            /// Contract for reading an adapter temperature offset into the ref argument. The status
            /// comes back as the uint return.
            /// </summary>
            internal abstract uint PriretiaEDUGetAdapterTemperatureOffsetX(
                uint driver,
                uint reserved,
                ref uint offset);
            #endregion
        }

        /// <summary>
        /// Each X override is a one-line forward to its static extern, so a virtual call on a
        /// Priretia2ed reference is what picks the library. EntryPoint names each export
        /// explicitly, so renaming the C# methods would not break the binding.
        /// </summary>
        internal sealed class Priretia2ed64 : Priretia2ed
        {
            #region IOCTLS
            #region Thermal Controller
            /// <summary>
            /// The library is resolved when this method is first called, not when the class loads.
            /// A missing DLL therefore surfaces only on that first call. [In, Out] lets the native
            /// write to temperature reach the caller's variable.
            /// </summary>
            [DllImport("atiedu64.dll", EntryPoint = "PriretiaEDUGetThermalRemoteTemperature")]
            internal static extern uint PriretiaEDUGetThermalRemoteTemperature(
                uint driver,
                [In] uint reserved,
                [In, Out]ref uint temperature);
            /// <summary>
            /// Passes its arguments through unchanged; the temperature the native side writes lands
            /// in the caller's variable through the ref.
            /// </summary>
            internal override uint PriretiaEDUGetThermalRemoteTemperatureX(
                uint driver,
                uint reserved,
                ref uint temperature)
            {
                return PriretiaEDUGetThermalRemoteTemperature(
                    driver,
                    reserved, ref temperature);
            }
            /// <summary>
            /// Unlike the temperature import, this declaration has no [In]/[Out] attributes. For a
            /// ref uint, default marshaling already carries the value in both directions.
            /// </summary>
            [DllImport("atiedu64.dll", EntryPoint = "PriretiaEDUGetAdapterTemperatureOffset")]
            internal static extern uint PriretiaEDUGetAdapterTemperatureOffset(
                uint driver,
                uint reserved,
                ref uint offset);
            /// <summary>
            /// Forwards to the atiedu64.dll export and returns its status unchanged.
            /// </summary>
            internal override uint PriretiaEDUGetAdapterTemperatureOffsetX(
                uint driver,
                uint reserved,
                ref uint offset)
            {
                return PriretiaEDUGetAdapterTemperatureOffset(
                    driver,
                    reserved,
                    ref offset);
            }
            #endregion Thermal Controller
            #endregion
        }

        /// <summary>
        /// Mirrors Priretia2ed64 with identical signatures and entry-point names. Choosing this
        /// instance over the 64-bit one changes only which DLL is loaded.
        /// </summary>
        internal sealed class Priretia2ed32 : Priretia2ed
        {
            #region IOCTLS
            #region Thermal Controller
            /// <summary>
            /// Bound to priretia2edxx.dll and resolved lazily on first call, the same as its 64-bit
            /// counterpart.
            /// </summary>
            [DllImport("priretia2edxx.dll", EntryPoint = "PriretiaEDUGetThermalRemoteTemperature")]
            internal static extern uint PriretiaEDUGetThermalRemoteTemperature(
                uint driver,
                [In] uint reserved,
                [In, Out]ref uint temperature);
            /// <summary>
            /// Straight forward to the 32-bit temperature export. The ref argument receives the
            /// value.
            /// </summary>
            internal override uint PriretiaEDUGetThermalRemoteTemperatureX(
                uint driver,
                uint reserved,
                ref uint temperature)
            {
                return PriretiaEDUGetThermalRemoteTemperature(
                    driver,
                    reserved,
                    ref temperature);
            }
            /// <summary>
            /// Same export name as in the 64-bit class, looked up in the 32-bit library instead.
            /// </summary>
            [DllImport("priretia2edxx.dll", EntryPoint = "PriretiaEDUGetAdapterTemperatureOffset")]
            internal static extern uint PriretiaEDUGetAdapterTemperatureOffset(
                uint driver,
                uint reserved,
                ref uint offset);
            /// <summary>
            /// Forwards the offset request and returns the native status unchanged.
            /// </summary>
            internal override uint PriretiaEDUGetAdapterTemperatureOffsetX(
                uint driver,
                uint reserved,
                ref uint offset)
            {
                return PriretiaEDUGetAdapterTemperatureOffset(
                    driver,
                    reserved,
                    ref offset);
            }
            #endregion Thermal Controller
            #endregion
        }
        #endregion
        #endregion

        #region Structures

#pragma warning disable 1591, 3001, 3016
        /// <summary>
        /// Eight uints in a row, 32 bytes when marshaled.
        /// </summary>
        internal struct ADAPTERCAPS
        {
            internal uint ulSize;
            internal uint ulAdapterID;
            internal uint ulNumControllers;
            internal uint ulNumDisplays;
            internal uint ulNumOverlays;
            internal uint ulCaps;
            internal uint ulReserved2;
            internal uint ulReserved3;
        };

        /// <summary>
        /// Three uints plus five inline reserved uints, 32 bytes in total. ulReserved must hold
        /// five elements to fill that block.
        /// </summary>
        internal struct ADAPTERCONFIG
        {
            internal uint ulSize;
            internal uint ulConfig;
            internal uint ulValue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            internal uint[] ulReserved;
        };

        /// <summary>
        /// Five uints, 20 bytes when marshaled.
        /// </summary>
        internal struct ADAPTERINFO
        {
            internal uint ulSize;
            internal uint ulDisplaysHaveLoad;
            internal uint ulHotPluggableDisplays;
            internal uint ulReserved1;
            internal uint ulReserved2;
        };

        /// <summary>
        /// Totals 224 bytes when marshaled. There are three leading uints (12 bytes), 48 inline
        /// uints (192 bytes, ending at 204) and three more uints (ending at 216). Two bytes and a
        /// two-byte array follow, ending at 220, and one final uint closes the struct.
        /// </summary>
        internal struct ADAPTERPOWERCAPS
        {
            internal uint ulSize;
            internal uint ulAPIVersion;
            internal uint ulNumberofPowerStates;
            /// <summary>
            /// The 48 uints form one flat block starting at offset 12. This struct gives them no
            /// per-state layout, so any grouping has to be done by the code that reads them.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
            internal uint[] sPowerState;
            internal uint ulFlags;
            internal uint ulOverdriveThermalController;
            internal uint ulOverdriveInterruptBitmap;
            /// <summary>
            /// These two bytes sit at offsets 216 and 217, and aucReserved fills 218 and 219. That
            /// leaves ulReserved aligned at 220 with no padding, so adding, removing or reordering
            /// any of these byte fields would shift it.
            /// </summary>
            internal byte ucOverdriveThermalControllerAddress;
            internal byte ucOverdriveVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal byte[] aucReserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            internal uint[] ulReserved;
        };

        /// <summary>
        /// Four signed ints, 16 bytes, so a minimum or default below zero can be held. The struct
        /// is embedded by value in CONTROLLERINFO and CONTROLLEROVERLAYINFO.
        /// </summary>
        internal struct ADJUSTMENTINFO
        {
            internal int lDefault;
            internal int lMin;
            internal int lMax;
            internal int lStep;
        };

        /// <summary>
        /// A size field followed by one CONTROLLERVIEW embedded inline.
        /// </summary>
        internal struct CONTROLLERBESTVIEW
        {
            internal uint ulSize;
            internal CONTROLLERVIEW view;
        };

        /// <summary>
        /// Like CONTROLLERBESTVIEW but with two views in sequence after the single size field.
        /// </summary>
        internal struct CONTROLLERBESTVIEWDOUBLE
        {
            internal uint ulSize;
            internal CONTROLLERVIEW view1;
            internal CONTROLLERVIEW view2;
        };

        /// <summary>
        /// Nineteen 4-byte fields, 76 bytes when marshaled. The resolution, position and pan-lock
        /// values are signed ints here, where CONTROLLERMODE uses uints for the same kind of
        /// values.
        /// </summary>
        internal struct CONTROLLERCONFIG
        {
            internal uint ulSize;
            internal uint ulControllerIndex;
            internal int lViewResolutionCx;
            internal int lViewResolutionCy;
            internal int lViewPositionX;
            internal int lViewPositionY;
            /// <summary>
            /// Pan-lock order here is Left, Top, Right, Bottom. CONTROLLERMODE uses Left, Right,
            /// Top, Bottom, so the two cannot be copied field-by-position.
            /// </summary>
            internal int lPanViewLockLeft;
            internal int lPanViewLockTop;
            internal int lPanViewLockRight;
            internal int lPanViewLockBottom;
            internal uint ulEnabledDisplays;
            internal uint ulVerticalRefresh;
            internal int lExpansion;
            internal int lOverlayGamma;
            internal int lCursorBlinkSpeed;
            internal uint ulLockSmartView;
            internal uint ulChangeFlag;
            internal uint ulControllerConfigflag;
            internal uint ulReserved1;
        };

        /// <summary>
        /// Two CONTROLLERCONFIG blocks back to back, 152 bytes in all, with no size field of its
        /// own. The second block starts at offset 76.
        /// </summary>
        internal struct CONTROLLERCONFIGDOUBLE
        {
            internal CONTROLLERCONFIG ControllerConfig0;
            internal CONTROLLERCONFIG ControllerConfig1;
        };

        /// <summary>
        /// Nine 4-byte fields, 36 bytes. The view resolution is signed, while the colour depth and
        /// filter are unsigned.
        /// </summary>
        internal struct CONTROLLERENUMREFRESH
        {
            internal uint ulSize;
            internal uint ulEnumIndex;
            internal uint ulDisplayFilter;
            internal int lViewResolutionCx;
            internal int lViewResolutionCy;
            internal uint ulColourDepth;
            internal uint ulReserved1;
            internal uint ulReserved2;
            internal uint ulReserved3;
        };

        /// <summary>
        /// 2056 bytes when marshaled: ulSize at 0, then 1024 UInt16 entries occupying 2048 bytes,
        /// which puts ulFlags at offset 2052.
        /// </summary>
        internal struct CONTROLLERGAMMA16
        {
            internal uint ulSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            internal UInt16[] triGamma16;
            internal uint ulFlags;
        };

        /// <summary>
        /// 72 bytes when marshaled. The three ADJUSTMENTINFO blocks sit inline at offsets 12, 28
        /// and 44, the desktop resolution at 60 and 64, and ulFlags at 68.
        /// </summary>
        internal struct CONTROLLERINFO
        {
            internal uint ulSize;
            internal uint ulDisplaysCanEnable;
            internal uint ulHorizontalRefresh;
            internal ADJUSTMENTINFO Expansion;
            internal ADJUSTMENTINFO OverlayGamma;
            internal ADJUSTMENTINFO CursorBlinkingSpeed;
            internal int lDesktopResolutionCx;                 // Desktop resolution for the controller
            internal int lDesktopResolutionCy;
            internal uint ulFlags;
        };

        /// <summary>
        /// Twenty-one uints (84 bytes) plus seven reserved uints, 112 bytes in total. Every value
        /// here is unsigned.
        /// </summary>
        internal struct CONTROLLERMODE
        {
            internal uint ulSize;
            internal uint ulControllerIndex;
            internal uint ulFlags;
            internal uint ulModifiers;
            internal uint ulViewPositionCx;
            internal uint ulViewPositionCy;
            /// <summary>
            /// The order is Left, Right, Top, Bottom. Marshaling is by position, so reordering
            /// these fields would swap the values the driver reads.
            /// </summary>
            internal uint ulViewPanLockLeft;
            internal uint ulViewPanLockRight;
            internal uint ulViewPanLockTop;
            internal uint ulViewPanLockBottom;
            internal uint ulViewResolutionCx;
            internal uint ulViewResolutionCy;
            internal uint ulTimingResolutionCx;
            internal uint ulTimingResolutionCy;
            internal uint ulEnabledDisplays;
            internal uint ulVerticalRefreshRate;
            internal uint ulStatusFlags;
            internal uint ulReservedCursorPosCx;
            internal uint ulReservedCursorPosCy;
            internal uint ulReservedViewPosCx;
            internal uint ulReservedViewPosCy;
            /// <summary>
            /// The seven reserved uints occupy offsets 84 through 111 and must be present for the
            /// struct to reach its full 112-byte size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            internal uint[] ulReserved;
        };

        /// <summary>
        /// A ulSize, one inline ADJUSTMENTINFO and three reserved uints, 32 bytes in total.
        /// </summary>
        internal struct CONTROLLEROVERLAYINFO
        {
            internal uint ulSize;
            internal ADJUSTMENTINFO sOverlayInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            internal uint[] ulReserved;
        };

        /// <summary>
        /// Sixteen bytes. lValue is the only signed field and sits between two uints at offset 8.
        /// </summary>
        internal struct CONTROLLEROVERLAYINPUT
        {
            internal uint ulSize;
            internal uint ulOverlayAdjust;
            internal int lValue;
            internal uint ulReserved;
        };
#pragma warning restore 1591, 3001, 3016
        #endregion
        #region Misc
        /// <summary>
        /// The class is abstract and every member shown is static or a nested type, so callers use
        /// Gdi32APIDI members directly. The protected constructor restricts construction to derived
        /// types.
        /// </summary>
        protected Gdi32APIDI() { }
        #endregion
    }
    #endregion
}
