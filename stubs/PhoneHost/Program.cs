// Stand-in for the phone: starts the app and is its screen. Arguments: phone (default) or
// tablet, then offline to start without the internet.
using System;
using System.Linq;
using PhoneHost;
using Xamarin.Essentials;

if (args.Contains("offline"))
{
    Connectivity.SetNetworkAccess(NetworkAccess.None);
}

Platform.Start(args.Contains("tablet") ? "tablet" : "phone");
var screen = new Screen();
while (true)
{
    Console.Write(screen.Render());
    Console.Write("> ");
    var line = Console.ReadLine();
    if (line == null || line.Trim() == "quit")
    {
        break;
    }

    var error = screen.Run(line);
    if (error != null)
    {
        Console.WriteLine(error);
    }
}
