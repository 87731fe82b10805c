// The app's start: runs PelneFen on the phone stand-in, pointed at the server stand-in, and prints the page shown.
using System;
using System.IO;
using StandIns;

var server = Environment.GetEnvironmentVariable("PELNEFEN_SERVER") ?? "http://127.0.0.1:5080/";
var data = Path.Combine(Path.GetTempPath(), "pelnefen-phone");
for (var i = 0; i + 1 < args.Length; i += 2)
    if (args[i] == "--server") server = args[i + 1];
    else if (args[i] == "--data") data = args[i + 1];
Directory.CreateDirectory(data);

using var phone = new Phone();
phone.Start(server, data);
var page = phone.CurrentPage;
Console.WriteLine($"Shown: {page?.GetType().FullName} \"{page?.Title}\"");
foreach (var text in phone.Texts()) Console.WriteLine("  " + text);
return phone.Errors.Count;
