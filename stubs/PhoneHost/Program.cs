// Stand-in for the phone: starts the app and is its screen. Argument: phone (default) or tablet.
using System;
using PhoneHost;

Platform.Start(args.Length > 0 ? args[0] : "phone");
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
