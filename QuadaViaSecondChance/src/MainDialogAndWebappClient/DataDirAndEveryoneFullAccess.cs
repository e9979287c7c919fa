/*
 * Finds or creates the product data directory and grants the Everyone group full control on it.
 * GetAppDataPath takes the path from the branding library's ProductPaths or, when
 * InstallDir_ForTests is set, from a folder under CommonApplicationData. Only when it has to
 * create the directory does it call AllowAppDataFolders to grant access up the tree.
 * DataDir_AddEveryoneFullControl adds the same rule to the data directory alone. Both grant
 * methods swallow every exception.
 */
using System;
using System.IO;

using System.Security.AccessControl;
using System.Security.Principal;
using QuadaVia.SecondChance.BrandingNS;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient {

	public class DataDirAndEveryoneFullAccess{

		public static string InstallDir_ForTests { get; set; }

        public static String GetAppDataPath() {
			String commonApplicationDataDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

			string dataDir;

			if(string.IsNullOrEmpty(InstallDir_ForTests)) { 
				dataDir = new ProductPaths().GetDirectoryPath(ProductPathSymbolicName.DATADIR);
				// Access is granted only when the directory is created here; an existing directory
				// keeps whatever rules it already has.
				if(!System.IO.Directory.Exists(dataDir)) {
					System.IO.Directory.CreateDirectory(dataDir);
					// Now we are dealing with the possiblity of the Common Application Data dir path
					// not existing, if KB4SC10 is not installed.
					AllowAppDataFolders(commonApplicationDataDirPath, dataDir);
				}
			}else {
				dataDir = Path.Combine(commonApplicationDataDirPath, InstallDir_ForTests);
				// For tests we need do not want to implement the branding dll;
				if(!System.IO.Directory.Exists(dataDir)) {
					System.IO.Directory.CreateDirectory(dataDir);
					// Now we are dealing with the possiblity of the Common Application Data dir path
					// not existing, if KB4SC10 is not installed.
					AllowAppDataFolders(commonApplicationDataDirPath, dataDir);
				}
			}

            return dataDir;
        }//

        public static void DataDir_AddEveryoneFullControl() {
            try {
                String dataDir = GetAppDataPath();


                if(!Directory.Exists(dataDir)) {
                    Directory.CreateDirectory(dataDir);
                }

                DirectoryInfo info = new DirectoryInfo(dataDir);
                DirectorySecurity security = info.GetAccessControl();

                // ContainerInherit and ObjectInherit with NoPropagateInherit make the rule apply
                // to this directory and its direct children, not to deeper descendants.
                FileSystemAccessRule accessRule = new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.NoPropagateInherit,
                AccessControlType.Allow);

                security.AddAccessRule(accessRule);

                info.SetAccessControl(security);

            }catch {}//catch
        }//

        public static void AllowAppDataFolders(String commonApplicationDataDirPath, String dataDir) {
            try {
                // Walks upward, adding the rule to each directory from dataDir down to just below
                // commonApplicationDataDirPath, which itself is left unchanged; for example
                // C:\ProgramData\A\B gets the rule on B, then A, then the loop stops.
                while(dataDir != commonApplicationDataDirPath || dataDir.Length > commonApplicationDataDirPath.Length) {
                    DirectoryInfo info = new DirectoryInfo(dataDir);
                    DirectorySecurity security = info.GetAccessControl();

                    FileSystemAccessRule accessRule = new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.NoPropagateInherit,
                    AccessControlType.Allow);

                    security.AddAccessRule(accessRule);

                    info.SetAccessControl(security);

                    // The trailing separator is trimmed first because GetParent of a path ending
                    // in a backslash returns that same directory, which would process it twice.
                    if(dataDir.EndsWith("\\")) dataDir = dataDir.Substring(0, dataDir.Length -1);
                    dataDir = Directory.GetParent(dataDir).FullName;
                }//while
            } catch { }//catch
        }//

    }//
}
