// Example: does the part of the message bus's LabVIEW bridge (the host of the ILvConversion plug-ins) that the
// message library needs. It composes the library's ILvConversion exports through MEF, reads message lines from
// standard input, converts each body to the LabVIEW form (or from it, with --from-lv), and writes the lines out.
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;

var fromLv = args.Contains("--from-lv");
using var container = new CompositionContainer(
    new AssemblyCatalog(Assembly.Load("NationalInstruments.Skyline.Repository.RepositoryMessages")));
var conversions = container.GetExportedValues<ILvConversion>().SelectMany(t => t.Conversions)
    .ToDictionary(t => t.Key, t => t.Value);

var transport = new LineTransport(Console.In, Console.Out);
GenericMessage message;
while ((message = await transport.ReceiveAsync()) != null)
{
    if (conversions.TryGetValue(message.MessageName ?? string.Empty, out var conversion))
    {
        (fromLv ? conversion.FromLv : conversion.ToLv)(message);
    }
    else
    {
        Console.Error.WriteLine($"No LabVIEW conversion for '{message.MessageName}'; passed on unchanged.");
    }
    await transport.SendAsync(message);
}
