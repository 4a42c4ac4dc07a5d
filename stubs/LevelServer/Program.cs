// Stand-in for the game's level and account server: starts it on 127.0.0.1 at the given port,
// with the accounts given as NAME EMAIL PASSWORD triples, and serves until stopped.
using System;
using System.Linq;
using System.Threading;
using LevelServer;

if (args.Length == 0 || args.Length % 3 != 1)
{
    Console.Error.WriteLine("usage: LevelServer PORT [NAME EMAIL PASSWORD]...");
    return 1;
}
var accounts = Enumerable.Range(0, args.Length / 3).Select(i => new Account(args[3 * i + 1], args[3 * i + 2], args[3 * i + 3]));
using var server = new Server(int.Parse(args[0]), accounts.ToArray());
Console.WriteLine($"level server on {server.Address} with {server.Accounts.Count} account(s); Ctrl+C stops it");
Thread.Sleep(Timeout.Infinite);
return 0;
