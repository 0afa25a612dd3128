using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;

namespace WSSExclude
{
	public class WSSAdmin
   {
		public WSSAdmin()
		{
		}
		
		//This function creates a new exclusion. 
		//Input:
			//alias = The exclusion to create. Create using this syntax: "MyAlias"	
		//Output:
			//A String designating whether the excldusion was successfully created.
		
		public static String ExcludeAlias(string alias)
		{
			string returnCode = "Success";
						
			//Obtain a reference to the current farm's administration object
			SPGlobalAdmin sPGlobalAdmin = new SPGlobalAdmin();
		    
		    //Loop through virtual servers to find port 80
			foreach ( SPVirtualServer vServer in sPGlobalAdmin.VirtualServers )
			{
				if (vServer.Port == 80)
				{
					try
					{
						//Exclude the alias			   
						vServer.Config.Prefixes.Add(alias, SPPrefixType.Exclusion);
					} 
					catch (System.ArgumentException)
					{
						// An ArgumentException from Add is reported as an existing exclusion; any
						// other exception reaches the caller.
						returnCode = "That Alias has already been excluded";
					}
					// Stop after the first virtual server on port 80, so any other server on that
					// port is left unchanged.
					break;
				}						
		    }
			return returnCode;
		}
	}
}
