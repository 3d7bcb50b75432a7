using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PRIRETIA.ACE.DEM.Foundation;
using PRIRETIA.ACE.DEM.Graphics;

// The host's part: create ATIDEMGX, get a feature by its interface name, call one of its methods
// with the arguments given on the command line, and print the return value and every ref/out value.
//   GraphicsHost.exe <feature interface> <method> [argument for each parameter that is not out ...]
// An interface name without a namespace is taken from PRIRETIA.ACE.DEM.Graphics. Numbers may be
// written 0x..., enums by name or number, structs as field=value;field=value (- for all defaults).
// Several calls, separated by "+", run in turn on one ATIDEMGX; the host keeps each feature object.
// Arrays and lists are written a,b,... (structs a|b|...; an array or struct field comes last in its struct,
// or its fields are set one by one as field.inner=value);
// @name passes the value a previous call gave its ref/out parameter of that name.
class Program
{
    static readonly List<IDEMI> held = new List<IDEMI>();
    static readonly Dictionary<string, object> kept = new Dictionary<string, object>();

    static int Main(string[] args)
    {
        IDEM dem = new ATIDEMGX();
        int rc = 0;
        for (int start = 0; start <= args.Length && rc == 0; start++)
        {
            int end = Array.IndexOf(args, "+", start);
            end = end < 0 ? args.Length : end;
            rc = Run(dem, args.Skip(start).Take(end - start).ToArray());
            start = end;
        }
        return rc;
    }

    static int Run(IDEM dem, string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: GraphicsHost.exe <feature interface> <method> [arguments...]");
            return 2;
        }
        string name = args[0].Contains(".") ? args[0] : "PRIRETIA.ACE.DEM.Graphics." + args[0];
        Type iface = typeof(ATIDEMGX).Assembly.GetType(name);
        if (iface == null)
        {
            Console.Error.WriteLine("no interface " + name);
            return 2;
        }
        string[] given = args.Skip(2).ToArray();
        MethodInfo method = iface.GetMethods().FirstOrDefault(m => m.Name == args[1]
            && m.GetParameters().Count(p => !p.IsOut) == given.Length && Parses(m, given));
        if (method == null)
        {
            Console.Error.WriteLine("no method " + args[1] + " with " + given.Length + " arguments on " + name);
            return 2;
        }

        IDEMI feature = dem.GetIDEMI(name);
        held.Add(feature);
        Console.WriteLine("feature: " + (feature == null ? "null" : feature.GetType().FullName));
        if (feature == null)
        {
            return 1;
        }

        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        int next = 0;
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
            string arg = parameters[i].IsOut ? null : given[next++];
            values[i] = arg == null ? Default(type) : arg.StartsWith("@") ? kept[arg.Substring(1)] : Parse(arg, type);
        }
        object result;
        try
        {
            result = method.Invoke(feature, values);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("exception: " + e.InnerException.GetType().FullName + ": " + e.InnerException.Message);
            return 1;
        }
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine("return: " + Show(result));
        }
        for (int i = 0; i < parameters.Length; i++)
        {
            if (parameters[i].ParameterType.IsByRef || parameters[i].ParameterType.IsArray) // a method may fill an array it is given
            {
                Console.WriteLine(parameters[i].Name + ": " + Show(values[i]));
                kept[parameters[i].Name] = values[i];
            }
        }
        return 0;
    }

    // Among overloads with as many parameters, the first whose parameters all take the given text is called.
    static bool Parses(MethodInfo method, string[] given)
    {
        try
        {
            ParameterInfo[] ins = method.GetParameters().Where(p => !p.IsOut).ToArray();
            for (int i = 0; i < ins.Length; i++)
            {
                Type type = ins[i].ParameterType.IsByRef ? ins[i].ParameterType.GetElementType() : ins[i].ParameterType;
                if (given[i].StartsWith("@") && !type.IsInstanceOfType(kept[given[i].Substring(1)]))
                {
                    return false;
                }
                if (!given[i].StartsWith("@"))
                {
                    Parse(given[i], type);
                }
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    // The host's callback for the adapter-enabled event.
    static void Callback(int demAdapterIndex)
    {
        Console.WriteLine("callback: adapter " + demAdapterIndex);
    }

    static object Default(Type type)
    {
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }

    static object Parse(string text, Type type)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (typeof(Delegate).IsAssignableFrom(type))
        {
            // A callback: the name of a static method below (Callback), or - for none.
            return text == "-" ? null : Delegate.CreateDelegate(type, typeof(Program).GetMethod(text, BindingFlags.NonPublic | BindingFlags.Static));
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        if (type == typeof(bool))
        {
            return bool.Parse(text);
        }
        if (type == typeof(IntPtr))
        {
            return new IntPtr((long)Parse(text, typeof(long)));
        }
        if (type.IsPrimitive)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                ulong bits = ulong.Parse(text.Substring(2), NumberStyles.HexNumber);
                return type == typeof(ulong) ? bits : Convert.ChangeType(unchecked((long)bits), type);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && text != "-")
        {
            return Activator.CreateInstance(type, Parse(text, type.GetGenericArguments()[0].MakeArrayType()));
        }
        if (type.IsArray && text != "-")
        {
            string[] items = text.Split(type.GetElementType().IsPrimitive ? ',' : '|');
            Array array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                array.SetValue(Parse(items[i], type.GetElementType()), i);
            }
            return array;
        }
        object value = type.IsClass && !type.IsArray ? Activator.CreateInstance(type) : Default(type);
        if (text != "-")
        {
            string[] pairs = text.Split(';');
            for (int p = 0; p < pairs.Length; p++)
            {
                int eq = pairs[p].IndexOf('=');
                int dot = pairs[p].IndexOf('.');
                if (dot > 0 && dot < eq)
                {
                    // outer.inner=value sets one field of a struct field.
                    FieldInfo outer = type.GetField(pairs[p].Substring(0, dot));
                    object inner = outer.GetValue(value);
                    FieldInfo leaf = outer.FieldType.GetField(pairs[p].Substring(dot + 1, eq - dot - 1));
                    leaf.SetValue(inner, Parse(pairs[p].Substring(eq + 1), leaf.FieldType));
                    outer.SetValue(value, inner);
                    continue;
                }
                FieldInfo field = type.GetField(pairs[p].Substring(0, eq));
                // A field holding an array or a struct takes the rest of the text, so it comes last.
                bool rest = field.FieldType.IsArray || (field.FieldType.IsValueType && !field.FieldType.IsPrimitive && !field.FieldType.IsEnum);
                field.SetValue(value, Parse((rest ? string.Join(";", pairs.Skip(p)) : pairs[p]).Substring(eq + 1), field.FieldType));
                if (rest)
                {
                    break;
                }
            }
        }
        return value;
    }

    static string Show(object value)
    {
        if (value == null)
        {
            return "null";
        }
        Type type = value.GetType();
        if (value is string || type.IsPrimitive || type.IsEnum)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        if (value is IEnumerable items)
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
        }
        return "{" + string.Join(", ", type.GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => f.Name + "=" + Show(f.GetValue(value)))) + "}";
    }
}
