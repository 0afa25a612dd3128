/*
 * Removes the IIS application on a virtual directory whose site and port come from the
 * command-line arguments, logging both to an install log. Each argument has its first six
 * characters stripped, and "/LM" is removed from the port value before it is put into the metabase
 * path.
 */
using System;
using System.IO;
using System.DirectoryServices;

namespace SPConfig {
    class Program {
        static void Main(string[] args) {
            StreamWriter sw = File.AppendText("C:\\BPLiteInstallLog.txt");
            sw.WriteLine("Configuring Virtual Directory...site and port are; " + args[0].Substring(6) + " " + args[1].Substring(6));
            String port = args[1].Substring(6), site = args[0].Substring(6);
            // For example, "/LM/W3SVC/1" becomes "/W3SVC/1".
            port = port.Replace("/LM", "");

            Console.WriteLine("Configuring Virtual Directory...");

            try {

                String path = "IIS://" + Environment.MachineName + port + "/ROOT/" + site;

                DirectoryEntry vDir = new DirectoryEntry(path);
                
                vDir.Invoke("AppDelete", new object[0]);
                vDir.CommitChanges();


            } catch (Exception e) {
                // Closes the log before rethrowing so that it is not left open.
                sw.Close();
                throw e;
            }
            
            sw.Flush();
            sw.Close();
        }
    }
}
