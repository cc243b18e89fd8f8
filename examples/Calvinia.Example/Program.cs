/*
 * Example: with file paths as arguments, prints the XML of one record per file; with none, reads
 * such XML from standard input and prints one line a record: Name, Length, Offset and Data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Calvinia.Contracts.DataProvider;

namespace Calvinia.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                List<CalviniaFileInfo> list = new List<CalviniaFileInfo>();
                foreach (string path in args)
                {
                    CalviniaFileInfo fileinfo = new CalviniaFileInfo();
                    fileinfo.Name = Path.GetFileName(path);
                    fileinfo.Data = File.ReadAllBytes(path);
                    fileinfo.Length = fileinfo.Data.Length;
                    fileinfo.Offset = 0;
                    list.Add(fileinfo);
                }
                Console.WriteLine(CalviniaFileConvert.ToXml(list));
                return;
            }
            foreach (CalviniaFileInfo i in CalviniaFileConvert.ToList(Console.In.ReadToEnd()))
            {
                string data = i.Data == null ? "null" : Encoding.Latin1.GetString(i.Data);
                Console.WriteLine(i.Name + "\t" + i.Length + "\t" + i.Offset + "\t" + data);
            }
        }
    }
}
