using System;
using System.DirectoryServices;
namespace Microsoft.BusinessPortal
{
	public class IISInterface
	{
		private bool bAnonymous = false;
		private bool bBasic = false;
		private bool bNTLM = false;
		public IISInterface (int authAnonymous, int authBasic, int authNTLM)
			{
				try
				{
					// Any nonzero int converts to true and 0 to false, so 1 and -1 both enable a
					// method.
					bAnonymous = Convert.ToBoolean(authAnonymous);
					bBasic = Convert.ToBoolean(authBasic);
					bNTLM = Convert.ToBoolean(authNTLM);
				}
				catch (Exception e)
				{
					throw new Exception("Unable to convert passed values to boolean representation  Error is: " + e.Message);
				}			
			}

		public void Install (string strVDir, string strPort)
			{
				System.IO.StreamWriter sw = new System.IO.StreamWriter(@"C:\BPLiteInstallLog.txt");
				DirectoryEntry deVDir;
				deVDir = null;
				try
				{
					string strTargetPath;
					strPort = strPort.Replace("/LM", "");
					
					// Get the virtual directory entry
					strTargetPath = "IIS://" + System.Environment.MachineName + strPort + "/ROOT/" + strVDir;

					sw.WriteLine("Getting virtual directory for path " + strTargetPath);
					deVDir = GetIISDirectoryEntry(strTargetPath);
					if (deVDir == null)
						throw new Exception("Unable to retrieve virtual directory.");

					// The DirectoryEntry constructor binds lazily, so a path that does not exist
					// first fails here and lands in the catch below.
					deVDir.RefreshCache();
					sw.WriteLine("Virtual Directory found.  Name is " + deVDir.Name);	
					
					// (BP Lite) Set the authentication properties of this directory
					deVDir.Properties["AuthAnonymous"][0]=bAnonymous;
					deVDir.Properties["AuthBasic"][0]=bBasic;
					deVDir.Properties["AuthNTLM"][0]=bNTLM;
					
					// The authentication settings are committed before AppDelete, so they persist
					// even if removing the application fails.
					deVDir.CommitChanges();

					deVDir.Invoke("AppDelete", null);
					deVDir.CommitChanges();
					
					deVDir.Close();
					
					sw.Flush();
					sw.Close();
				}
				catch (Exception e)
				{
					// deVDir is still null if opening failed, and closing it would mask the
					// original error.
					if (deVDir != null)
						deVDir.Close();
					sw.Flush();
					sw.Close();
					throw new Exception("Unable to set authentication methods for directory " + strVDir + "  Error is: " + e.Message);
				}
			}
			public void RemoveApp (string strVDir, string strPort)
			{
				System.IO.StreamWriter sw = new System.IO.StreamWriter(@"C:\BPLiteInstallLog2.txt");
				DirectoryEntry deVDir;
				deVDir = null;
				try
				{
					string strTargetPath;
					strPort = strPort.Replace("/LM", "");

					strTargetPath = "IIS://" + System.Environment.MachineName + strPort + "/ROOT/" + strVDir;

					sw.WriteLine("Getting virtual directory for path " + strTargetPath);
					deVDir = GetIISDirectoryEntry(strTargetPath);
					
					if (deVDir == null)
						throw new Exception("Unable to retrieve virtual directory.");

					deVDir.RefreshCache();
					sw.WriteLine("Virtual Directory found.  Name is " + deVDir.Name);
					
					
					deVDir.Invoke("AppDelete", null);
					deVDir.CommitChanges();
					
					deVDir.Close();
					
					sw.Flush();
					sw.Close();
				}
				catch (Exception e)
				{
					if (deVDir != null)
						deVDir.Close();
					sw.Flush();
					sw.Close();
					throw new Exception("Unable to set authentication methods for directory " + strVDir + "  Error is: " + e.Message);
				}
			}



		private DirectoryEntry GetIISDirectoryEntry(string strFullObjectPath)
		{
			try
			{
				return new DirectoryEntry(strFullObjectPath);
			}
			catch (Exception e)
			{
				throw new Exception("Error opening: " + strFullObjectPath + ". " + e.Message);
			}
		}
	}
}
