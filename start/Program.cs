/*
 * Runs the app from a console: every log level goes to the console, an AppHost is started, and the
 * main thread then loops, running typed commands and otherwise pumping the host so the app keeps
 * going between commands. A background thread reads standard input and passes each line to the
 * loop through a blocking queue. Run parses one command, drives the host with it and prints the
 * outcome. The loop ends on quit, at the end of input or when the host closes, and the host is
 * then closed and disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using XLog;

namespace Renvatra.Start
{
    public static class Program
    {
        public const string Help =
            "commands: touch X Y | touch NAME | back | yes | no | frames N | screen | dialog | help | quit\n" +
            "  touch X Y    a tap at a point of the screen (device pixels)\n" +
            "  touch NAME   a tap in the middle of the visible node of that name (or text), as 'screen' prints it\n" +
            "  back         the back key; yes / no answer the dialog shown (the exit dialog)\n" +
            "  frames N     runs N frames (the app also runs while you type)\n" +
            "  screen       prints the visible nodes: name <type> \"text\" [x,y wxh] in game coordinates\n" +
            "  quit         closes the app (OnPause, OnStop, OnDestroy) and the server";

        public static int Main(string[] args)
        {
            var config = new LogConfig(null);
            config.AddTarget(LogLevel.Trace, LogLevel.Fatal, new ConsoleTarget());
            LogManager.Init(config);

            var commands = new BlockingCollection<string>();
            // ReadLine blocks, so input is read on its own thread. IsBackground lets the process
            // end while that thread is still waiting in ReadLine.
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    commands.Add(line);
                }
                // ReadLine gives null once input ends, so closed or exhausted input queues a quit
                // and the app shuts down instead of pumping forever.
                commands.Add("quit");
            }) { IsBackground = true };

            using (var host = new AppHost())
            {
                host.Start();
                Console.WriteLine("[start] " + Help);
                reader.Start();
                while (!host.IsClosed)
                {
                    // TryTake with a zero timeout never blocks. Queued commands go first: after
                    // each one the loop comes back here, so the host is pumped only once the queue
                    // is empty.
                    if (commands.TryTake(out var line, 0))
                    {
                        if (!Run(host, line))
                        {
                            break;
                        }
                        continue;
                    }
                    // When Pump returns 0 the loop sleeps 2 ms, so it doesn't spin a core while
                    // idle but still picks up new commands quickly.
                    if (host.Pump() == 0)
                    {
                        Thread.Sleep(2);
                    }
                }
                // This is reached on every way out of the loop (quit, end of input or a host that
                // closed itself), before the using block disposes the host.
                host.Close();
            }
            Console.WriteLine("[start] closed");
            return 0;
        }

        /// <summary>
        /// Runs one command line and returns whether the main loop should go on. It returns false
        /// for quit or exit, and otherwise whether the host is still open after the command. A
        /// blank line does nothing and returns true.
        /// </summary>
        public static bool Run(AppHost host, string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            try
            {
                switch (words[0].ToLowerInvariant())
                {
                    case "quit":
                    case "exit":
                        return false;
                    case "help":
                        Console.WriteLine(Help);
                        break;
                    case "back":
                        host.Back();
                        Console.WriteLine("[start] back pressed" + (host.ShownDialog != null ? "; dialog: " + host.ShownDialog.Title + " - " + host.ShownDialog.Message : ""));
                        break;
                    case "yes":
                    case "no":
                        Console.WriteLine(host.Answer(words[0] == "yes") ? "[start] answered " + words[0] : "[start] no dialog is shown");
                        break;
                    case "dialog":
                        Console.WriteLine(host.ShownDialog == null ? "[start] no dialog is shown" : "[start] dialog: " + host.ShownDialog.Title + " - " + host.ShownDialog.Message);
                        break;
                    case "frames":
                        // Without a count, one frame runs. A count that isn't an integer makes
                        // int.Parse throw, and the catch below reports it. The printed frame is
                        // empty when the host has no game.
                        var ran = host.RunFrames(words.Length > 1 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 1);
                        Console.WriteLine("[start] ran " + ran + " frames (frame " + host.Game?.FrameUid + ")");
                        break;
                    case "screen":
                        Console.WriteLine(new ScreenPrinter(host.Game).Print());
                        break;
                    case "touch":
                        float x, y;
                        // Exactly two numbers make a tap at a point; they are read with the
                        // invariant culture, so the decimal mark is '.'. Any other arguments are
                        // joined back with single spaces and looked up as a name. For example,
                        // 'touch 120 45.5' taps that point, while 'touch Play   Now' looks for
                        // 'Play Now'.
                        if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                        {
                            host.Touch(x, y);
                            Console.WriteLine("[start] touched " + x + "," + y);
                        }
                        else if (words.Length > 1)
                        {
                            var name = string.Join(" ", words.Skip(1));
                            Console.WriteLine(host.TouchNode(name) ? "[start] touched " + name : "[start] no visible node named " + name);
                        }
                        break;
                    default:
                        Console.WriteLine("[start] unknown command; " + Help);
                        break;
                }
            }
            catch (Exception e)
            {
                // The exception is printed in full and swallowed, so one bad command never stops
                // the loop.
                Console.WriteLine("[start] " + words[0] + " failed: " + e);
            }
            return !host.IsClosed;
        }
    }
}
