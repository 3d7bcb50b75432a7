using System;
using System.Collections;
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
class Program
{
    static int Main(string[] args)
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
            && m.GetParameters().Count(p => !p.IsOut) == given.Length);
        if (method == null)
        {
            Console.Error.WriteLine("no method " + args[1] + " with " + given.Length + " arguments on " + name);
            return 2;
        }

        IDEM dem = new ATIDEMGX();
        IDEMI feature = dem.GetIDEMI(name);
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
            values[i] = parameters[i].IsOut ? Default(type) : Parse(given[next++], type);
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
            if (parameters[i].ParameterType.IsByRef)
            {
                Console.WriteLine(parameters[i].Name + ": " + Show(values[i]));
            }
        }
        return 0;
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
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        if (type == typeof(bool))
        {
            return bool.Parse(text);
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
        object value = Default(type);
        if (text != "-")
        {
            foreach (string pair in text.Split(';'))
            {
                int eq = pair.IndexOf('=');
                FieldInfo field = type.GetField(pair.Substring(0, eq));
                field.SetValue(value, Parse(pair.Substring(eq + 1), field.FieldType));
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
