/*
 * Formats call and return trace records and writes them to a TraceSource in two passes. First a
 * template is built with one numbered placeholder per value, then String.Format fills it from the
 * values array. Placeholder indexes match array positions, so parameter metadata and values must
 * line up. Any exception during formatting or tracing is swallowed.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// 
    /// </summary>
    internal static class TraceCalls
    {
        // Log call formatting
        internal const string LogCallHead = "Calling... {0} (";
        /// <summary>
        /// Each parameter starts on a new line indented by two tabs.
        /// </summary>
        internal const string LogCallParamHead = "\r\n\t\t";
        internal const string LogCallFooter = "\r\n\t\t)";

        // Log return formatting.
        internal const string LogRetHead = "Returned: ";
        internal const string LogRetOutParsHead = ", with:";
        internal const string LogRetOutParHead = "\r\n\t";
        internal const string LogRetDurationHead = "Duration (Ticks): ";

        // Log number format
        internal const string LogNumFmtHex = "0x{{{0}:x}}";
        internal const string LogNumFmt = "0x{{{0}:x}}";
        internal const string LogPtrFmt = "0x{{{0}}}";
        internal const string LogGenFmt = "{{{0}}}";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ts"></param>
        /// <param name="strFunctionName"></param>
        /// <param name="parsInfo"></param>
        /// <param name="pars"></param>
        internal static void TraceCallFunction(TraceSource ts, string strFunctionName, ParameterInfo[] parsInfo, params Object[] pars)
        {
            try
            {
                // A null source, which DemDriverBase holds while tracing is off, makes the call a
                // no-op.
                if (ts == null)
                {
                    return;
                }

                // Nothing is logged unless there is at least one value and exactly one value per
                // ParameterInfo, because each placeholder index is taken from the parameter's
                // position.
                if (pars.Length < 1 || parsInfo.Length != pars.Length)
                {
                    return;
                }

                string strLog = String.Format(LogCallHead, strFunctionName);

                foreach (ParameterInfo info in parsInfo)
                {
                    // Position is zero-based, so for an Int32 parameter at position 2 the template
                    // gets 0x{2:x}, which the later String.Format turns into the third value in
                    // hex.
                    strLog += LogCallParamHead + info.Name + "=" + String.Format(GetTypeFormat(info.ParameterType), info.Position);
                }

                strLog += LogCallFooter;

                ts.TraceData(TraceEventType.Information, 0, String.Format(strLog, pars));

                // Flushed after every record so each one reaches the listener right away.
                ts.Flush();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ts"></param>
        /// <param name="timeRetAndOutPars"></param>
        /// <param name="outParsNames"></param>
        internal static void TraceReturnFunction(TraceSource ts, Object[] timeRetAndOutPars, params string[] outParsNames)
        {
            try
            {
                if (ts == null)
                {
                    return;
                }

                // If no timing was done, or no operational return value, or the size of the return parameters
                // and output parameter names do not equal out output parameters + 2 (for the timer and operational return value), do not log
                if (timeRetAndOutPars.Length < 2 || (!timeRetAndOutPars[0].GetType().Equals(typeof(Int64)) || (timeRetAndOutPars.Length != outParsNames.Length + 2)))
                {
                    return;
                }

                // Element 0 is the boxed Int64 duration, element 1 the return value, then one
                // output value per name. For example, {1234L, 0, 5} with the name count yields
                // Returned: 0x0, with: count=0x5, then Duration (Ticks): 1234.
                string strLog = LogRetHead;

                // Log the return
                strLog += String.Format(GetTypeFormat(timeRetAndOutPars[1].GetType()), 1);
                if (timeRetAndOutPars.Length > 1)
                {
                    strLog += LogRetOutParsHead;
                    for (int index = 2; index < timeRetAndOutPars.Length; index++)
                    {
                        // Names are offset by two because the first two slots hold the duration
                        // and the return value.
                        strLog += LogRetOutParHead + outParsNames[index - 2] + "=" + String.Format(GetTypeFormat(timeRetAndOutPars[index].GetType()), index);
                    }
                }

                // Log the timing
                strLog += "\r\n\t" + LogRetDurationHead + "{0:d}";

                ts.TraceData(TraceEventType.Information, 1, String.Format(strLog, timeRetAndOutPars));

                ts.Flush();
            }
            catch
            {
            }
        }

        #region Helpers

        /// <summary>
        /// 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static String GetTypeFormat(Type type)
        {
            // ref and out parameters report a by-ref type, so the element type is used to pick the
            // same format as a plain parameter.
            if (type.IsByRef)
            {
                type = type.GetElementType();
            }

            // Int16, Int32 and Int64 get a hex placeholder, IntPtr gets the 0x prefix with its
            // default formatting, and every other type uses its default string form.
            string strFormat = type.Equals(typeof(Int32)) || type.Equals(typeof(Int16)) || type.Equals(typeof(Int64)) ? LogNumFmtHex : type.Equals(typeof(IntPtr)) ? LogPtrFmt : LogGenFmt;

            return strFormat;
        }

        #endregion Helpers
    }

}
