// Stand-in for the unit maker's ExAntSet.exe, the utility that switches the unit's antennas in
// hardware and can't be had here. The unit it stands for is described by unit.txt beside it, one
// option a line: "u CODE Description" for the upper antenna or "l CODE Description" for the lower.
// A setting it is given is recorded in setting.txt beside it instead of being sent to the unit.
using System;
using System.Collections.Generic;
using System.IO;

namespace ExAntSet
{
    static class Program
    {
        static int Main (string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Maps each switch the unit supports, such as "/u:INT", to its description.
            var options = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "unit.txt")))
            {
                string[] parts = line.Trim().Split(new[] { ' ' }, 3);
                if (parts.Length == 3)
                {
                    options["/" + parts[0] + ":" + parts[1]] = parts[2];
                }
            }

            if (args.Length == 0)
            {
                Console.WriteLine("Usage: ExAntSet.exe [/u:CODE] [/l:CODE]");
                foreach (var option in options)
                {
                    Console.WriteLine("  " + option.Key + " (" + option.Value + ")");
                }
                return 0;
            }

            foreach (string arg in args)
            {
                if (!options.ContainsKey(arg))
                {
                    Console.WriteLine("Unknown option: " + arg);
                    return 1;
                }
            }

            string setting = string.Join(" ", args);
            File.WriteAllText(Path.Combine(folder, "setting.txt"), setting + Environment.NewLine);
            Console.WriteLine("Success: antenna set to " + setting);
            return 0;
        }
    }
}
