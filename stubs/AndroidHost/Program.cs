// The start: Android's part only. Launches MainActivity, shows the screen as text and takes each input line as a touch (README.md).
using System;
using System.Globalization;
using System.IO;
using GarnoVel.AndroidHost;

Screen.Start();
Lines.Read(Console.In);
Screen.Stop();
return 0;

namespace GarnoVel.AndroidHost
{
    /// <summary>The touches of the input, one a line; the screen is printed first and after each.</summary>
    public static class Lines
    {
        public static void Read(TextReader input)
        {
            Console.Write(Screen.Text());
            for (string line; (line = input.ReadLine()) != null;)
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
                        case "search":
                        case "push":
                            var colon = rest.IndexOf(':');
                            if (colon < 0) throw new InvalidOperationException(verb == "push" ? "push <title>: <message>" : verb + " <field>: <text>");
                            var (before, after) = (rest.Substring(0, colon), rest.Substring(colon + 1).Trim());
                            if (verb == "type") Screen.Type(before, after);
                            else if (verb == "search") Screen.Search(before, after);
                            else Screen.Push(before.Trim(), after);
                            break;
                        case "tap": Screen.Tap(rest); break;
                        case "check": Screen.Check(rest); break;
                        case "answer": Screen.Answer(rest); break;
                        case "menu": Screen.Menu(); break;
                        case "back": Screen.Back(); break;
                        case "pause": Screen.Pause(); break;
                        case "resume": Screen.Resume(); break;
                        case "restart": Screen.Restart(); break;
                        case "biometric": Screen.Biometric(rest == "ok" ? true : rest == "fail" ? false : (bool?)null); break;
                        case "location":
                            var at = rest.Split(',');
                            if (at.Length != 2) throw new InvalidOperationException("location <lat>,<lng>");
                            Screen.Location(double.Parse(at[0], CultureInfo.InvariantCulture), double.Parse(at[1], CultureInfo.InvariantCulture));
                            break;
                        case "pick": Screen.Pick(rest); break;
                        default: throw new InvalidOperationException("lines: type <field>: <text> | tap <text> [#<n>] | check <label> | answer <button> | menu | back | pause | resume | restart | biometric ok|fail|cancel | location <lat>,<lng> | search <field>: <text> | pick <file> | push <title>: <message>");
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Console.Write(Screen.Text());
            }
        }
    }
}
