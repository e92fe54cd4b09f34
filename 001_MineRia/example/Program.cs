// Decodes a scoreboard console's raw serial bytes with LacrosseController and prints the game
// state after each frame.
// Usage: Example [-v] Daktronics|Daktronics2 [file]   (standard input without a file)
using System;
using System.IO;
using MineRia;

class Program
{
    static int Main(string[] args)
    {
        bool verbose = args.Length > 0 && args[0] == "-v";
        int first = verbose ? 1 : 0;
        if (args.Length <= first)
        {
            Console.Error.WriteLine("usage: Example [-v] Daktronics|Daktronics2 [file]");
            return 2;
        }

        LacrosseController controller = new LacrosseController();
        controller.SetController(args[first]);
        controller.VerboseLog = verbose;
        Console.WriteLine("Controller: " + controller.controllerType);

        // A serial port hands the bytes on in small pieces, so they go to Decode the same way.
        byte[] chunk = new byte[16];
        using (Stream input = args.Length > first + 1 ? File.OpenRead(args[first + 1]) : Console.OpenStandardInput())
        {
            int count;
            while ((count = input.Read(chunk, 0, chunk.Length)) > 0)
            {
                byte[] bytes = new byte[count];
                Array.Copy(chunk, bytes, count);
                bool decoded = controller.Decode(bytes);
                foreach (string message in controller.GetMessages(true)) Console.WriteLine("  " + message);
                if (controller.errMsg.Length > 0) Console.WriteLine("Error: " + controller.errMsg);
                if (decoded) print(controller);
            }
        }
        return 0;
    }

    static void print(LacrosseController c)
    {
        Console.WriteLine("Home {0}  Visitor {1}  Period {2}  Shots home {3} visitor {4}", c.hscore, c.vscore, c.period, c.hshots, c.vshots);
        Console.WriteLine("Penalties home #{0} {1}:{2:00}, #{3} {4}:{5:00}  visitor #{6} {7}:{8:00}, #{9} {10}:{11:00}",
            c.ppH1Player, c.ppH1Min, c.ppH1Sec, c.ppH2Player, c.ppH2Min, c.ppH2Sec,
            c.ppV1Player, c.ppV1Min, c.ppV1Sec, c.ppV2Player, c.ppV2Min, c.ppV2Sec);
        Console.WriteLine("Clock {0:00}:{1:00}.{2}", c.minutes, c.seconds, c.seconds10);
        if (c.controllerType == LacrosseController.ControllerType.Daktronics2) Console.WriteLine("Shot clock " + c.shotclock);
    }
}
