/*
 * Wraps the ExtEscape overloads of Gdi32APIDI so each driver escape call can be logged on the way
 * in and out without changing its result. Each ExtEscapeX overload is picked at compile time by
 * the ref types of its input and output structs. It checks DemTracing.Enabled, logs the ulEscape32
 * value from the input header along with both sizes, and passes all six arguments unchanged to the
 * ExtEscape overload of the same shape. It then logs the result and the output struct. The two
 * TraceExtEscape overloads instead log through the TraceSource stored by ConfigureTracing and time
 * the native call with Stopwatch; until that method has been called they behave as plain
 * pass-throughs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;
using DEM.Foundation;
using ADL.Foundation;

namespace PRIRETIA.ACE.DEM.Graphics
{
    // Native APIs exposed by WDDM-based Graphics drivers via Gdi32.dll 
    internal abstract partial class Gdi32APIDI
    {
        /// <summary>
        /// Stores the TraceSource that both TraceExtEscape overloads read. Passing null turns their
        /// logging and timing off, because each checks the field for null before and after the
        /// native call. The method is static, so the field it sets is shared by every caller in the
        /// process.
        /// </summary>
        internal static void ConfigureTracing(TraceSource ts)
        {
            traceSource = ts;
        }

        /// <summary>
        /// Tracing shim for commands whose input is the bare CWDDECMD header and whose output is a
        /// SAVEDATA struct. AggressiveInlining asks the JIT to fold this body into the caller, so
        /// with tracing off the cost stays close to a direct ExtEscape call plus two flag reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref SAVEDATA OutputData)
        {
            // The input is traced before the native call, so the log shows what was sent even if
            // the call never returns normally. The ulEscape32 value is read from the header so
            // that entries can be matched to the command that was issued.
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            // Overload resolution picks the ExtEscape whose ref parameter types match exactly, so
            // a new input/output pair added here will not compile until an ExtEscape with that
            // same pair exists. Both structs go by reference, so whatever the driver writes into
            // OutputData ends up in the caller's variable.
            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            // DemTracing.Enabled is read again here rather than cached, so turning it on or off
            // between the two checks can produce a call entry without a matching return entry, or
            // the reverse.
            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            // The native result is returned untouched; deciding whether the escape succeeded is
            // left to the caller.
            return result;
        }

        /// <summary>
        /// Same shape as the SAVEDATA wrapper, but the output is an OUTPUTULONG. The overloads
        /// differ only in that ref type, so the type of the caller's output variable decides which
        /// wrapper runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref OUTPUTULONG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Separate tracing path for the CWDDECMD/OUTPUTULONG pair that does not use DemTracing. It
        /// logs through the TraceSource set by ConfigureTracing and measures how long the native
        /// call took. Callers reach it only by calling it by name; no ExtEscapeX overload forwards
        /// here.
        /// </summary>
        internal static int TraceExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref OUTPUTULONG OutputData)
        {
            // Stays zero when no TraceSource is set. It is read only inside the second
            // null-checked block, so the untraced path never uses it.
            long timestamp = 0;
            if (traceSource != null)
            {
                // GetParameters returns this method's own parameter metadata in declaration order,
                // and TraceCallFunction receives the six values in that same order. Reordering
                // either list would attach names to the wrong values. OutputData is logged here as
                // well, showing its contents before the driver writes to it.
                TraceCalls.TraceCallFunction(traceSource,
                         "ExtEscape",
                         MethodInfo.GetCurrentMethod().GetParameters(),
                         hDC, nEscape, inputSize, InputData, outputSize, OutputData);
                // The start timestamp is taken after the entry has been logged, so the time spent
                // formatting that entry is not counted in the measured interval.
                timestamp = Stopwatch.GetTimestamp();
            }

            // The native call runs whether or not a TraceSource is set; only the logging around it
            // is conditional.
            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            // traceSource is read again after the call rather than kept in a local, so this block
            // sees the field as it is at this moment.
            if (traceSource != null)
            {
                // The difference is in Stopwatch ticks, not milliseconds. For example, with
                // Stopwatch.Frequency at 10,000,000 ticks per second, a difference of 25,000 ticks
                // means 2.5 ms. Converting to time needs the Frequency of the machine that took
                // the readings.
                timestamp = Stopwatch.GetTimestamp() - timestamp;
                // The return entry packs the elapsed ticks, the native result and the post-call
                // OutputData in that fixed order into one object array, with the name "OutputData"
                // passed alongside. The long, int and struct are boxed into that array only when a
                // TraceSource is set.
                TraceCalls.TraceReturnFunction(traceSource, new object[] { timestamp, result, OutputData }, "OutputData");
            }
            // The result passes through unchanged, so calling TraceExtEscape instead of ExtEscape
            // does not change what the caller sees.
            return result;
        }


        /// <summary>
        /// Header-only input with an ADAPTERCAPS output. Like every ExtEscapeX here, it adds no
        /// checks of its own: inputSize and outputSize reach ExtEscape exactly as the caller passed
        /// them and are never compared with the structs.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref ADAPTERCAPS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// CRTCOWNED output for a header-only command. The input is logged before ExtEscape runs,
        /// so the trace reflects the header as the caller built it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CRTCOWNED OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// First overload with a composite input. CWDDECMD_ADAPTERCONFIG holds its header in a
        /// field named cmd, so the trace reads cmd.ulEscape32 rather than a top-level field. The
        /// output is only an IntPtr-sized slot, and it is traced as the raw value left in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_ADAPTERCONFIG InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Same input struct as the overload above, but here the driver fills a full ADAPTERCONFIG.
        /// Which of the two runs depends only on the type of the caller's output variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_ADAPTERCONFIG InputData, int outputSize, ref ADAPTERCONFIG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// ADAPTERINFO output for a header-only command. TraceReturn reads OutputData after
        /// ExtEscape returns, so if the driver writes nothing the log shows whatever the caller put
        /// in the struct beforehand.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref ADAPTERINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DI_ADAPTERADJUSTCAPS output paired with the bare header; the trace and dispatch steps
        /// are the same as for the other header-only overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERADJUSTCAPS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Both input and output are adjustment-info structs. The ulEscape32 value that is traced
        /// comes from the input's nested cmd header.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERADJUSTINFO InputData, int outputSize, ref DI_ADAPTERADJUSTINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Adjustment-data input that returns a single OUTPUTLONG. The next overload takes the same
        /// input with an IntPtr output, so the type of the output variable chooses between them.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERADJUSTDATA InputData, int outputSize, ref OUTPUTLONG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// IntPtr-sized output for the adjustment-data input; the trace records the slot's value
        /// after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERADJUSTDATA InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DIOVERLAYINFO output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DIOVERLAYINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Driver-config input struct with only an IntPtr-sized output. The following overload
        /// reverses the roles: the bare header goes in and a DI_ADAPTERDRIVERCONFIG comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERDRIVERCONFIG InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERDRIVERCONFIG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DRIVERINFO output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DRIVERINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Request and reply structs for possible CRTC mappings. Only the reply is logged after the
        /// call; the request is logged before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLECRTCMAPPING InputData, int outputSize, ref DI_POSSIBLECRTCMAPPING OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Same request/reply pattern as above, for display mappings.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEDISPLAYMAPPINGS InputData, int outputSize, ref DI_POSSIBLEDISPLAYMAPPINGS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// This and the next three overloads cover every combination of two request structs (INFO
        /// and INFO2) with two outputs (OUTPUTULONG and DI_POSSIBLEMODES_TMP). Each of them needs
        /// an ExtEscape overload with exactly the same ref types.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO InputData, int outputSize, ref OUTPUTULONG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// INFO request paired with the DI_POSSIBLEMODES_TMP output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO InputData, int outputSize, ref DI_POSSIBLEMODES_TMP OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// INFO2 request paired with the single OUTPUTULONG output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 InputData, int outputSize, ref OUTPUTULONG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// INFO2 request paired with the DI_POSSIBLEMODES_TMP output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POSSIBLEMODEREQUEST_INFO2 InputData, int outputSize, ref DI_POSSIBLEMODES_TMP OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Power-feature command struct in, DI_POWERFEATURE out; the traced ulEscape32 value comes
        /// from the nested cmd header.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERFEATURE InputData, int outputSize, ref DI_POWERFEATURE OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Same power-feature input as above, with only an IntPtr-sized output slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERFEATURE InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// POWERSETTING output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref POWERSETTING OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// The power-state-options command struct goes in and only an IntPtr-sized slot comes back.
        /// In the next overload DI_POWERSTATEOPTIONS appears as the output instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_POWERSTATEOPTIONS InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Header-only input; the driver fills DI_POWERSTATEOPTIONS.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_POWERSTATEOPTIONS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// ADAPTERPOWERCAPS output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref ADAPTERPOWERCAPS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DI_EVENTSPOWERMODECAPS output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_EVENTSPOWERMODECAPS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// The _GET input is paired with the DI_EVENTSPOWERMODEINFOEVERYTHING output; the next
        /// overload pairs the _SET input with an IntPtr slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_EVENTSPOWERMODEINFO_GET InputData, int outputSize, ref DI_EVENTSPOWERMODEINFOEVERYTHING OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// The _SET input with an IntPtr-sized output, traced as its raw value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_EVENTSPOWERMODEINFO_SET InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DI_ADAPTERCLOCK_INFO output via DemTracing. The TraceExtEscape overload below covers the
        /// same pair through the TraceSource path.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERCLOCK_INFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Same body as the OUTPUTULONG TraceExtEscape, but because GetParameters reflects this
        /// method, the logged parameter list names DI_ADAPTERCLOCK_INFO as the output type.
        /// </summary>
        internal static int TraceExtEscape(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DI_ADAPTERCLOCK_INFO OutputData)
        {
            // Stays zero unless a TraceSource is set, in which case it holds the start tick.
            long timestamp = 0;
            if (traceSource != null)
            {
                // The entry is logged under the name "ExtEscape" together with this method's six
                // parameters, paired with the six values in order.
                TraceCalls.TraceCallFunction(traceSource,
                         "ExtEscape",
                         MethodInfo.GetCurrentMethod().GetParameters(),
                         hDC, nEscape, inputSize, InputData, outputSize, OutputData);
                timestamp = Stopwatch.GetTimestamp();
            }

            // Runs whether or not logging is active.
            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (traceSource != null)
            {
                // Elapsed time in Stopwatch ticks, worked out as in the other TraceExtEscape
                // overload.
                timestamp = Stopwatch.GetTimestamp() - timestamp;
                // Logs the ticks, the result and the clock info written by the driver, in that
                // order.
                TraceCalls.TraceReturnFunction(traceSource, new object[] { timestamp, result, OutputData }, "OutputData");
            }
            return result;
        }

        /// <summary>
        /// Clock-config command struct in, IntPtr-sized slot out.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DI_ADAPTERCLOCK_CONFIG InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DISPLAYREFRESHRATECAPS output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYREFRESHRATECAPS OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Refresh-rate command struct in, IntPtr slot out. The next overload reads a
        /// DISPLAYREFRESHRATE using only the bare header as input.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYREFRESHRATE InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DISPLAYREFRESHRATE output from a header-only command.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref DISPLAYREFRESHRATE OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// CONTROLLERGAMMA16 output from a header-only command. The next overload sends the gamma
        /// data as part of a composite input instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERGAMMA16 OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Gamma command struct in, IntPtr slot out; the traced ulEscape32 value comes from its cmd
        /// field.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERGAMMA16 InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Controller-config command struct with an IntPtr-sized output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERCONFIG InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Header-only input; the driver fills CONTROLLERCONFIG.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD InputData, int outputSize, ref CONTROLLERCONFIG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DOUBLE variant of the controller-config input, also with an IntPtr output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLERCONFIGDOUBLE InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Display-filter config input paired with a CONTROLLERBESTVIEW output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYFILTERCONFIG InputData, int outputSize, ref CONTROLLERBESTVIEW OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// DOUBLE variants of both the filter input and the best-view output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYFILTERCONFIGDOUBLE InputData, int outputSize, ref CONTROLLERBESTVIEWDOUBLE OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Enum-index filter input with a CONTROLLERVIEW output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_DISPLAYFILTERENUMINDEXCONFIG InputData, int outputSize, ref CONTROLLERVIEW OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// First of three overloads that share CWDDECMD_CONTROLLEROVERLAYINPUT. This one returns
        /// CONTROLLEROVERLAYINFO, and the output variable's type selects among the three.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLEROVERLAYINPUT InputData, int outputSize, ref CONTROLLEROVERLAYINFO OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Overlay input with a single OUTPUTLONG output.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLEROVERLAYINPUT InputData, int outputSize, ref OUTPUTLONG OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }

        /// <summary>
        /// Overlay input with an IntPtr-sized output, traced as the raw value left in it after the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static int ExtEscapeX(IntPtr hDC, int nEscape, int inputSize, ref CWDDECMD_CONTROLLEROVERLAYINPUT InputData, int outputSize, ref IntPtr OutputData)
        {
            if (DemTracing.Enabled) DemTracing.TraceCall(InputData.cmd.ulEscape32, inputSize, InputData, outputSize);

            int result = ExtEscape(hDC, nEscape, inputSize, ref InputData, outputSize, ref OutputData);

            if (DemTracing.Enabled) DemTracing.TraceReturn(result, OutputData);

            return result;
        }
    }
}
