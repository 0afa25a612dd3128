using System;
using System.IO;
using System.DirectoryServices;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            StreamWriter s = new StreamWriter("C:\\BPLiteInstallLog3.txt");
            s.WriteLine("Removing application...args are; " + args[0].Substring(6) + " " + args[1].Substring(6));
            string p = (args[1].Substring(6));
            string r = (args[0].Substring(6));
            p = p.Replace("/LM","");
			
			string path = "IIS://" + System.Environment.MachineName + p + "/ROOT/" + r;
			try {
			DirectoryEntry searchEntry = new DirectoryEntry(path);
			        searchEntry.Invoke("AppDelete", new object[0]);
			        searchEntry.CommitChanges();
			} catch {
				s.Close();
				throw;
			}
			s.Flush();
			s.Close();
			}
    }
}
