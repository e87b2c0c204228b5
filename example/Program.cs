using System;
using System.Collections.Generic;
using System.Reflection;
using RDOrcus;
using RDOrcus.Libraries;

// Usage: dotnet run --project example -- [reset] [key=value ...]
foreach (var arg in args)
{
    // Delete the settings file, so the defaults are written again on the next read.
    if (arg == "reset")
    {
        Console.WriteLine($"reset = {ImportSettings.DeleteSettingFile()}");
        continue;
    }

    // Save each key=value pair.
    var parts = arg.Split('=', 2);
    if (parts.Length == 2)
    {
        ImportSettings.UpdateData(new KeyValuePair<string, string>(parts[0], parts[1]));
    }
}

// Print every option as its property reads it.
foreach (var property in typeof(ImportSettings).GetProperties(BindingFlags.Public | BindingFlags.Static))
{
    Console.WriteLine($"{property.Name} = {property.GetValue(null)}");
}

// Print the GUID of the disk device class.
Console.WriteLine($"disk device class = {new DiskDeviceClass().ClassGuid}");
