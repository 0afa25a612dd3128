using System;
using Microsoft.BusinessPortal;
using WSSExclude;

// The libraries' caller: dotnet run --project example -- <vdir> <port>
class Program
{
    static void Main(string[] args)
    {
        // Anonymous off, Basic off, NTLM on.
        new IISInterface(0, 0, 1).Install(args[0], args[1]);
        Console.WriteLine("Installed " + args[0]);
        Console.WriteLine("ExcludeAlias: " + WSSAdmin.ExcludeAlias(args[0]));
    }
}
