/*
 * Records driver escape calls as XML and writes each record to a TraceSource named "DemTracing". A
 * static constructor reads application settings once: whether tracing is on, how many stack frames
 * to keep, and optional lists of type and interface names that narrow which calls are traced.
 * Callers check Enabled, call a TraceCall overload before the escape and TraceReturn after it.
 * TraceCall starts a per-thread XmlDocument holding the escape code and arguments, and TraceReturn
 * adds the output, elapsed Stopwatch ticks, return value and optional stack frames, then writes
 * and clears the document. Reflection turns arguments and outputs into XML, recursing through
 * arrays and fields.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Reflection;
using PRIRETIA.ACE.DEM.Graphics.I1011;
using static PRIRETIA.ACE.DEM.Graphics.DemStructsI0811;

namespace PRIRETIA.ACE.DEM.Graphics
{
    /// <summary>
    /// Each trace record is one XML document rooted at DemCall, begun by a TraceCall and completed
    /// by the next TraceReturn on the same thread.
    /// </summary>
    internal static class DemTracing
    {
        #region node names
        /// <summary>
        /// The root DemCall holds Digest, an optional CallContext and one param per argument. On
        /// return it gains an OutputData param, Ticks, Returns and, when TraceDepth is positive, a
        /// StackTrace made of Frame elements.
        /// </summary>
        private const string node_context = "CallContext";
        private const string node_digest = "Digest";
        private const string node_field = "field";
        private const string node_frame = "Frame";
        private const string node_item = "item";
        private const string node_param = "param";
        private const string node_return = "Returns";
        private const string node_root = "DemCall";
        private const string node_stack = "StackTrace";
        private const string node_ticks = "Ticks";
        #endregion

        #region attribute names
        /// <summary>
        /// param and field elements carry name and type, array item elements carry index, and Frame
        /// elements carry type and method.
        /// </summary>
        private const string attr_index = "index";
        private const string attr_method = "method";
        private const string attr_name = "name";
        private const string attr_type = "type";
        #endregion

        /// <summary>
        /// Stays false unless TraceEnabled parses as true; the remaining fields are set up only in
        /// that case.
        /// </summary>
        private static bool enabled;
        /// <summary>
        /// Number of caller frames recorded per call; 0 or an unparsable setting leaves the stack
        /// section out.
        /// </summary>
        private static int traceDepth;
        /// <summary>
        /// Stopwatch timestamp taken at the end of TraceCall and subtracted in TraceReturn.
        /// </summary>
        private static long callStart;
        /// <summary>
        /// Both dictionaries are used as sets, and every stored value is true. Interfaces are keyed
        /// by short name, types by full name.
        /// </summary>
        private static Dictionary<string, bool> tracedInterfaces;
        private static Dictionary<string, bool> tracedTypes;
        private static TraceSource traceSource;

        /// <summary>
        /// Thread-static, so calls on different threads each build their own document.
        /// </summary>
        [ThreadStatic]
        private static XmlDocument traceXml;

        // Property to read the enabled field - user of class can read, but not set
        internal static bool Enabled => enabled;

        static DemTracing()
        {
            NameValueCollection appSettings;
            try
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                // When an entry assembly exists, tracing stays off unless a file named after its
                // path plus ".config" exists. With no entry assembly this check is skipped and
                // ConfigurationManager is asked directly.
                if (assembly != null && assembly.Location != null)
                {
                    string configPath = assembly.Location + ".config";
                    if (!File.Exists(configPath))
                        return;
                }
                appSettings = ConfigurationManager.AppSettings;
            }
            catch (ConfigurationErrorsException cex)
            {
                // Configuration errors go to System.Diagnostics.Trace, and tracing stays off.
                System.Diagnostics.Trace.WriteLine(cex);
                return;
            }

            // TryParse leaves enabled false for a missing or non-boolean value; "True" or "false"
            // parse, "yes" does not.
            _ = Boolean.TryParse(appSettings.Get("TraceEnabled"), out enabled);
            if (enabled == true)
            {
                _ = Int32.TryParse(appSettings.Get("TraceDepth"), out traceDepth);
                traceSource = new TraceSource("DemTracing");
                int index = 0;
                tracedInterfaces = new Dictionary<string, bool>();
                // Reads TraceInterface0, TraceInterface1 and so on until the first missing key, so
                // a gap in the numbering ends the list. A repeated name makes Add throw, which,
                // inside a static constructor, surfaces as a TypeInitializationException on first
                // use of the class.
                while (true)
                {
                    var key = appSettings.Get(String.Format("TraceInterface{0}", index));
                    if (key == null)
                        break;
                    tracedInterfaces.Add(key, true);
                    ++index;
                }
                index = 0;
                tracedTypes = new Dictionary<string, bool>();
                // TraceType0, TraceType1 and so on are read the same way.
                while (true)
                {
                    var key = appSettings.Get(String.Format("TraceType{0}", index));
                    if (key == null)
                        break;
                    tracedTypes.Add(key, true);
                    ++index;
                }
            }
        }

        /// <summary>
        /// Writes an xml document containing trace data to the standard trace log.
        /// This overload is used for tracing calls issued directly to the OS.
        /// </summary>
        internal static void TraceCall(uint nEscape, Int32 inputSize, object InputData, Int32 outputSize)
        {
            // Throws rather than returning when disabled, so callers must test Enabled before
            // calling.
            if (!enabled)
            {
                throw new InvalidOperationException("Dem Tracing is disabled");
            }
            // Calls rejected by the type and interface filters return before any document is
            // created.
            if (!TraceThisCall(out string callContext))
                return;

            // setup the document and its base node.
            traceXml = new XmlDocument();
            traceXml.AppendChild(traceXml.CreateElement(node_root));

            // append a shortened description of the thread digest
            XmlNode digest = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_digest));
            // The escape code is written in uppercase hex; for example, 26 becomes "DEM:Escape#
            // 0x1A".
            digest.AppendChild(traceXml.CreateTextNode("DEM:Escape# 0x" + nEscape.ToString("X")));
            if (null != callContext)
            {
                XmlNode context = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_context));
                context.AppendChild(traceXml.CreateTextNode(callContext));
            }

            // append the input parameters
            traceXml.FirstChild.AppendChild(ParamToXml(nEscape, "nEscape", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(inputSize, "inputSize", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(InputData, "InputData", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(outputSize, "outputSize", traceXml));

            // get high-resolution counter to calculate call length on return
            callStart = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Convert.ToInt32 turns a null size into 0 and throws OverflowException for values outside
        /// Int32, such as a uint of 3000000000.
        /// </summary>
        internal static void TraceCall<T1, T2, T3>(uint nEscape, T1 inputSize, T2 InputData, T3 outputSize)
        {
            TraceCall(nEscape, Convert.ToInt32(inputSize), (object)InputData, Convert.ToInt32(outputSize));
        }

        /// <summary>
        /// Writes an xml document containing trace data to the standard trace log.
        /// This overload is used for tracing calls issued to DI.
        /// </summary>
        internal static void TraceCall(string displayName, uint escapeId, Int32 inputSize, Int32 outputSize, object InputData, BDFDataStruct BDF, bool useBDF)
        {
            // Same layout as the OS overload, but the display name, BDF data and useBDF are
            // recorded as extra params, and outputSize comes before InputData.
            if (!enabled)
            {
                throw new InvalidOperationException("Dem Tracing is disabled");
            }
            if (!TraceThisCall(out string callContext))
                return;

            // setup the document and its base node.
            traceXml = new XmlDocument();
            traceXml.AppendChild(traceXml.CreateElement(node_root));

            // append a shortened description of the thread digest
            XmlNode digest = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_digest));
            digest.AppendChild(traceXml.CreateTextNode("DEM:Escape# 0x" + (escapeId).ToString("X")));
            if (null != callContext)
            {
                XmlNode context = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_context));
                context.AppendChild(traceXml.CreateTextNode(callContext));
            }

            // append the input parameters
            traceXml.FirstChild.AppendChild(ParamToXml(displayName, "displayName", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(escapeId, "escapeId", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(inputSize, "inputSize", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(outputSize, "outputSize", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(InputData, "InputData", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(BDF, "BDF", traceXml));
            traceXml.FirstChild.AppendChild(ParamToXml(useBDF, "useBDF", traceXml));

            // get high-resolution counter to calculate call length on return
            callStart = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Completes a call to be traced, adding the call output to the XmlDocument.
        /// </summary>
        internal static void TraceReturn(int returnValue, object OutputData)
        {
            if (!enabled)
            {
                throw new InvalidOperationException("Dem Tracing is disabled");
            }

            // The timestamp is taken before any document work, so the elapsed value is measured in
            // raw Stopwatch ticks; divide by Stopwatch.Frequency to get seconds.
            long callEnd = Stopwatch.GetTimestamp();
            long elapsedTicks = callEnd - callStart;

            // if we haven't called TraceCall() no entry is available to notify
            if (null == traceXml)
                return;

            // append the method return data to the document before we save
            traceXml.FirstChild.AppendChild(ParamToXml(OutputData, "OutputData", traceXml));
            // Both elements are appended first and their text filled afterwards, giving the order
            // OutputData, Ticks, Returns.
            XmlNode ticks = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_ticks));
            XmlNode retval = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_return));
            ticks.AppendChild(traceXml.CreateTextNode(elapsedTicks.ToString()));
            retval.AppendChild(traceXml.CreateTextNode(returnValue.ToString()));

            if (0 < traceDepth)
            {
                var stackNode = traceXml.FirstChild.AppendChild(traceXml.CreateElement(node_stack));
                StackFrame[] frames = (new StackTrace()).GetFrames();
                // frames[0] contains this method which we don't need to trace
                int returned = Math.Min(traceDepth, frames.Length - 1);
                // Frame 0 is TraceReturn itself, so recording starts at 1. With TraceDepth 3 and
                // 10 frames, frames 1 to 3 are written; with TraceDepth 20 and 5 frames, frames 1
                // to 4.
                for (int frame = 1; frame <= returned; frame++)
                {
                    XmlElement element = (XmlElement)stackNode.AppendChild(traceXml.CreateElement(node_frame));
                    XmlAttribute typeName = element.SetAttributeNode(traceXml.CreateAttribute(attr_type));
                    XmlAttribute method = element.SetAttributeNode(traceXml.CreateAttribute(attr_method));
                    MethodBase activeMethod = frames[frame].GetMethod();
                    // Each Frame records the reflected type's full name and the method's signature
                    // text.
                    typeName.Value = activeMethod.ReflectedType.FullName;
                    method.Value = activeMethod.ToString();
                }
            }

            // create a StringWriter to hold the traceXml, for eventual output to the 'trace log'
            StringBuilder stringBuilder = new StringBuilder(2048);
            StringWriter stringWriter = new StringWriter(stringBuilder);
            // Blank lines before and after the XML put each record on its own lines in the log.
            stringWriter.WriteLine();
            traceXml.Save(stringWriter);
            stringWriter.WriteLine();
            stringWriter.Close();

            // TraceSource instance 'traceSource' will write the output to file / viewer as per its configuration.
            // TraceEvent(Information, 0, ...) is what TraceInformation does; Mono's TraceInformation writes nothing.
            traceSource.TraceEvent(TraceEventType.Information, 0, stringBuilder.ToString());

            // reset the thread local storage
            callStart = 0;
            // Cleared so that a TraceReturn without a matching successful TraceCall finds no
            // document and writes nothing.
            traceXml = null;
        }

        /// <summary>
        /// Test a call to determine appropriate response as set by the interface and type trace filters.
        /// </summary>
        private static bool TraceThisCall(out string callContext)
        {
            // With no filters configured, every call is traced and no CallContext element is
            // written.
            if (tracedInterfaces.Count == 0 && tracedTypes.Count == 0)
            {
                callContext = null;
                return true; // trace everything
            }
            // Walks the frames from innermost outward, including the tracing methods themselves,
            // and the first matching frame wins. For each frame the declaring type's full name is
            // tested before its interfaces.
            var frames = (new StackTrace()).GetFrames();
            foreach (var frame in frames)
            {
                Type declaringType = frame.GetMethod().DeclaringType;
                if (tracedTypes.ContainsKey(declaringType.FullName))
                {
                    callContext = declaringType.FullName;
                    return true;
                }
                // Interfaces match on their short name without a namespace, while types must be
                // listed by full name.
                Type[] interfaces = declaringType.GetInterfaces();
                foreach (Type i in interfaces)
                    if (tracedInterfaces.ContainsKey(i.Name))
                    {
                        callContext = i.Name;
                        return true;
                    }
            }
            // No frame matched a filter, so the call is not traced.
            callContext = null;
            return false;
        }

        /// <summary>
        /// Recusively generates an xml representation of an object (including attributes that are themselves objects).
        /// </summary>
        private static void ObjToXml(object obj, XmlElement xe, XmlDocument xd)
        {
            // obj must not be null; every caller checks this before recursing.
            Type instanceType = obj.GetType();

            // for primitive and string types, write the obj and return
            if (instanceType.IsPrimitive || typeof(string) == instanceType)
            {
                // Primitives and strings become the element's text via ToString.
                xe.AppendChild(xd.CreateTextNode(obj.ToString()));
                return;
            }

            // for array types, iteratively call this method in the context of the item
            if (instanceType.IsArray)
            {
                // Array elements become item children indexed from 0 in enumeration order. A
                // multi-dimensional array yields all its elements in row-major order under one
                // running index.
                int itemCount = 0;
                foreach (var item in (obj as System.Collections.IEnumerable))
                {
                    xe.AppendChild(ArrayItemToXml(item, itemCount, xd));
                    ++itemCount;
                }
                return;
            }

            // everything else is treated as a composite
            var fields = instanceType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // Every instance field, public or not, becomes a field element, and nested structs and
            // objects are expanded recursively.
            foreach (var field in fields)
            {
                // A field marked with CustomFormatter is written as the ToString of a
                // parameterless instance method, named by MethodName, on the containing type. If
                // no such method exists, the field is left out entirely.
                var customFormat = field.GetCustomAttributes(typeof(CustomFormatter), false);
                if (0 >= customFormat.Length)
                {
                    xe.AppendChild(FieldToXml(field.GetValue(obj), field.Name, xd));
                }
                else
                {
                    CustomFormatter customFormatter = (CustomFormatter)customFormat[0];
                    MethodInfo methodInfo = instanceType.GetMethod(customFormatter.MethodName,
                        BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                        null, new Type[] { }, null);
                    if (null != methodInfo)
                    {
                        XmlElement newElement = (XmlElement)xe.AppendChild(xd.CreateElement(node_field));
                        XmlAttribute name = newElement.SetAttributeNode(xd.CreateAttribute(attr_name));
                        XmlAttribute type = newElement.SetAttributeNode(xd.CreateAttribute(attr_type));
                        name.Value = field.Name;
                        type.Value = field.FieldType.FullName;
                        newElement.AppendChild(xd.CreateTextNode(methodInfo.Invoke(obj, null).ToString()));
                    }
                }
            }
        }


        /// <summary>
        /// A null array element gives an item element with only its index.
        /// </summary>
        private static XmlElement ArrayItemToXml(object obj, int objIndex, XmlDocument xd)
        {
            XmlElement newElement = xd.CreateElement(node_item);
            XmlAttribute index = newElement.SetAttributeNode(xd.CreateAttribute(attr_index));
            index.Value = objIndex.ToString();
            if (null != obj)
            {
                ObjToXml(obj, newElement, xd);
            }
            return newElement;
        }

        /// <summary>
        /// The type attribute comes from the value's runtime type, so a field declared as object
        /// shows its actual type; a null value leaves type empty and adds no content.
        /// </summary>
        private static XmlElement FieldToXml(object obj, string objName, XmlDocument xd)
        {
            XmlElement newElement = xd.CreateElement(node_field);
            XmlAttribute name = newElement.SetAttributeNode(xd.CreateAttribute(attr_name));
            XmlAttribute type = newElement.SetAttributeNode(xd.CreateAttribute(attr_type));
            name.Value = objName;
            if (null != obj)
            {
                type.Value = obj.GetType().FullName;
                ObjToXml(obj, newElement, xd);
            }
            return newElement;
        }

        /// <summary>
        /// Same as FieldToXml but emits a param element; it is used for call arguments and
        /// OutputData.
        /// </summary>
        private static XmlElement ParamToXml(object obj, string objName, XmlDocument xd)
        {
            XmlElement newElement = xd.CreateElement(node_param);
            XmlAttribute name = newElement.SetAttributeNode(xd.CreateAttribute(attr_name));
            XmlAttribute type = newElement.SetAttributeNode(xd.CreateAttribute(attr_type));
            name.Value = objName;
            if (null != obj)
            {
                type.Value = obj.GetType().FullName;
                ObjToXml(obj, newElement, xd);
            }
            return newElement;
        }
    }
}
