// Small replacement of the I2 Localization asset's term lookup (not I2): English texts from Localization.csv.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        static Dictionary<string, string> english;

        // Localization.csv beside the program is read once; a term it doesn't hold gives null.
        public static string Get(string Term)
        {
            english ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv")).Skip(1)
                .Select(line => line.Split(',', 2)).Where(cells => cells.Length == 2).ToDictionary(cells => cells[0], cells => cells[1]);
            return Term != null && english.TryGetValue(Term, out var text) ? text : null;
        }
    }
}
