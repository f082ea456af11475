// The phone's part: reads one command a line from standard input, hands it to the phone that runs the
// app, and prints the screen once the app has settled. The app's own log goes to standard error.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;

// The data folder comes from "--data PATH" only when those are the first two arguments, so "--data
// /tmp/x" gives "/tmp/x"; any other arguments give "appdata".
var data = args.Length > 1 && args[0] == "--data" ? args[1] : "appdata";
var screen = Console.Out;
// The screen keeps the real standard output, and everything the app writes through Console goes to
// standard error, so log lines never mix with printed screens.
Console.SetOut(Console.Error);
using var phone = new Phone(typeof(CysaVel.MainActivity).Assembly, data);

string line;
// Input ends at end of stream or at a line that trims to "quit".
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    screen.WriteLine("> " + line.Trim());
    try
    {
        screen.Write(Run(words, line));
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        // Bad numbers, missing arguments and unknown commands, which Run turns into a
        // FormatException, all print this usage line, and the loop goes on.
        screen.WriteLine("usage: launch [URI] [key=value …] | tap ID [N] | item ID POS | type ID TEXT | scroll ID [Y] | refresh ID | back | rotate | token | push key=value … | wait MS | screen | quit");
    }
    catch (InvalidOperationException e)
    {
        screen.WriteLine(e.Message);
    }
}

string Run(string[] w, string text)
{
    // Words after the command that hold "=" but not "://" become pairs split at the first "=", and
    // a repeated key keeps its last value: "push a=1 a=2 b=x=y" gives a=2 and b="x=y".
    var pairs = w.Skip(1).Where(a => a.Contains('=') && !a.Contains("://")).Select(a => a.Split('=', 2)).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.Last()[1]);
    return w[0] switch
    {
        "launch" => phone.Launch(w.Skip(1).FirstOrDefault(a => a.Contains("://")), pairs),
        "tap" => phone.Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 1),
        "item" => phone.Item(w[1], int.Parse(w[2])),
        "type" => phone.Type(w[1], text.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? ""),
        "scroll" => phone.Scroll(w[1], w.Length > 2 ? int.Parse(w[2]) : null),
        "refresh" => phone.Refresh(w[1]),
        "back" => phone.Back(),
        "rotate" => phone.Rotate(),
        "token" => phone.Token(),
        "push" => phone.Push(pairs),
        "wait" => phone.Wait(int.Parse(w[1])),
        "screen" => phone.Screen(),
        _ => throw new FormatException(),
    };
}
