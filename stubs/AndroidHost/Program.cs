// The start: Android's part only. Launches MainActivity, shows the screen as text and takes each input line as a touch (README.md).
using System;
using GarnoVel.AndroidHost;

Screen.Start();
Console.Write(Screen.Text());
for (string line; (line = Console.ReadLine()) != null;)
{
    line = line.Trim();
    if (line == "" || line.StartsWith("#")) continue;
    var verb = line.Split(' ')[0].ToLowerInvariant();
    var rest = line.Substring(verb.Length).Trim();
    Console.WriteLine("> " + line);
    try
    {
        switch (verb)
        {
            case "type":
                var colon = rest.IndexOf(':');
                if (colon < 0) throw new InvalidOperationException("type <field>: <text>");
                Screen.Type(rest.Substring(0, colon), rest.Substring(colon + 1).Trim());
                break;
            case "tap": Screen.Tap(rest); break;
            case "check": Screen.Check(rest); break;
            case "answer": Screen.Answer(rest); break;
            case "menu": Screen.Menu(); break;
            case "back": Screen.Back(); break;
            case "pause": Screen.Pause(); break;
            case "resume": Screen.Resume(); break;
            case "biometric": Screen.Biometric(rest == "ok" ? true : rest == "fail" ? false : (bool?)null); break;
            default: throw new InvalidOperationException("lines: type <field>: <text> | tap <text> | check <label> | answer <button> | menu | back | pause | resume | biometric ok|fail|cancel");
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + e.Message);
    }
    Console.Write(Screen.Text());
}
Screen.Stop();
return 0;
