// Does the host's part for one add-in: dotnet run --project example -- <add-in class name> [name=value ...] [pressure ...]
using Gsi;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

var culture = CultureInfo.InvariantCulture;
// args[0] must be a full type name found in the assembly that holds the water content add-in;
// GetType gives null for an unknown name, which becomes an ArgumentException here.
var type = typeof(VanGenuchtenConstrainedVolumetricWaterContentFunction).Assembly.GetType(args[0])
           ?? throw new ArgumentException("No add-in named " + args[0]);
var fields = new List<(FieldInfo, Double)>();
var points = new List<(DataParamType, Double)>();
var pressures = new List<Double>();

for (var i = 1; i < args.Length; i++)
{
    // The split stops at the first '=', so a value may hold more '='. A bare number is a pressure.
    // A name is tried as a public field first, then as a DataParamType name, and anything else is
    // stored as a Document setting string.
    var pair = args[i].Split('=', 2);
    if (pair.Length == 1)
        pressures.Add(Double.Parse(pair[0], culture));
    else if (type.GetField(pair[0]) is FieldInfo field)
        fields.Add((field, Double.Parse(pair[1], culture)));
    else if (Enum.TryParse<DataParamType>(pair[0], out var point))
        points.Add((point, Double.Parse(pair[1], culture)));
    else
        Document.Set(pair[0], pair[1]);
}

// The add-in needs a public parameterless constructor and must derive from ShallowContext for this
// cast.
var addIn = (ShallowContext)Activator.CreateInstance(type);
foreach (var (field, value) in fields)
    field.SetValue(addIn, value);
foreach (var (point, value) in points)
    addIn.SetParam(point, value);

var calculate = type.GetMethod("Calculate");
Console.WriteLine(type.GetCustomAttribute<LabelAttribute>().Text);
foreach (var pressure in pressures)
{
    var result = (Double)calculate.Invoke(addIn, new Object[] { pressure });
    var line = pressure.ToString(culture) + "\t" + result.ToString(culture);
    // The third column appears only when eCustomParam1 holds a value, either stored by Calculate
    // or given on the command line. Otherwise GetParam throws and the line keeps two columns.
    try
    {
        line += "\t" + addIn.GetParam(DataParamType.eCustomParam1).ToString(culture);
    }
    catch (KeyNotFoundException)
    {
    }
    Console.WriteLine(line);
}
