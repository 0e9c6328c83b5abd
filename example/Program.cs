/*
 * Saves the names given after the first two arguments into the file through BsonHelper, prints the
 * names read back from that file, then prints the second argument converted to Chinese numerals by
 * ConvertToChinese.
 */
#region using

using System;
using System.Linq;
using Zalrilia.PC.Common.Bosn;
using Zalrilia.PC.Common.Helpers;

#endregion using

namespace Zalrilia.PC.Common.Example
{
    /// <summary>
    /// Usage: Zalrilia.PC.Common.Example.exe file amount name...
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string filePath = System.IO.Path.GetFullPath(args[0]);
            BsonHelper.SaveData(filePath, args.Skip(2).ToList(), FormatHelper.StringEqualityComparer);
            Console.WriteLine("Names in " + filePath + ": " + string.Join(", ", BsonHelper.LoadData<string>(filePath)));
            // decimal.Parse uses the current culture and throws on text that is not a number.
            Console.WriteLine(args[1] + " = " + FormatHelper.ConvertToChinese(decimal.Parse(args[1])));
        }
    }
}
