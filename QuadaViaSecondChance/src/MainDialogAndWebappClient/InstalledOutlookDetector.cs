using System;
using Microsoft.Win32;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient {
	public class InstalledOutlookDetector {

		public InstalledOutlookDetector() {
		}

		public bool IsOutlookInstalled() {
			Type officeType = Type.GetTypeFromProgID("Outlook.Application", false);
			if(officeType == null) {
				RegistryKey installPath = null;
				try {
					installPath = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office", false);
					if(installPath != null) {
						double max = 0;
						//Scan Versions:
						double version = 0;
						string[] versionNames = installPath.GetSubKeyNames();
						for(int i = 0; i < versionNames.Length; i++) {
							version = 0;
							try {
                                version = Convert.ToDouble(versionNames[i], System.Globalization.CultureInfo.CreateSpecificCulture("en-US").NumberFormat);
							}catch{}
							if(version > max) max = version;
						}//for

						installPath.Close();

						if(max != 0) { 
							officeType = Type.GetTypeFromProgID(@"Outlook.Application." + max.ToString().Replace(",","."), false);
						}
					}
				} catch {
					if(installPath != null)
						installPath.Close();
				}
			}
            return (officeType != null) ? true : false;
		}//

        /*
        Tested on Outlook 2003, 2007 and 2010.

		CurVer OutlookVersion
		--------------------------------------
		Office12.Application  2007
		Outlook.Application.12  2007
		Outlook.Application.11  2003
		Outlook.Application.10  XP/2002
		Outlook.Application.9   2000
		*/

		public string GetOutlookVersion() {
			if(!IsOutlookInstalled()) {
				return "Outlook not installed";
			}

			// In this case no special Outlook plugin will be installed. But because QFP will be started
			// during SecondChanceHttpService installation process also when SecondChanceHttpService is updated
			// a return of outlook version '9' is save.

			RegistryKey outlookkey = null;
			try {
				outlookkey = Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer", false);
				if(outlookkey != null) {
					string progId = outlookkey.GetValue(string.Empty, @"Outlook.Application.9").ToString();
					outlookkey.Close();
					int indexOfLastDot = progId.LastIndexOf(".");
					if(indexOfLastDot >= 0) {
						return progId.Remove(0, indexOfLastDot + 1);
					}
				}
			} catch {
				if(outlookkey != null)
					outlookkey.Close();
			}
			return "9";
		}//

	}//
}//
