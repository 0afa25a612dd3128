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
            string port = args[1].Substring(6);
            string site = args[0].Substring(6);
            port = port.Replace("/LM","");
			
			string path = "IIS://" + System.Environment.MachineName + port + "/ROOT/" + site;
			try {
			DirectoryEntry vDir = new DirectoryEntry(path);
			        vDir.Invoke("AppDelete", new object[0]);
			        vDir.CommitChanges();
			} catch {
				s.Close();
				throw;
			}
			s.Flush();
			s.Close();
			}
    }
}
