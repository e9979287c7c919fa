/*
 * Holds compile-time string constants for names, MSI identifiers, Windows service and driver
 * names, and mutex names. Several constants are built by joining others, so changing a base
 * constant such as CompanyName or FilePrefix changes every name derived from it.
 */
namespace QuadaVia.SecondChance.BrandingNS
{
	class Branding
	{
		public const string CompanyName = "QuadaVia";
		public const string ProductName_WithoutCompany = "Second Chance";
		public const string ProductName_TwoLetterShort = "sc";
		public const string ProductName_Normal = "QuadaVia Second Chance";

		public const string MessageBoxTitle = ProductName_Normal;

		public const string NamespacePrefix = CompanyName + ".SecondChance.";
		public const string FilePrefix = "quadavia.secondchance.";

		public const string InstallerExeShortFileName = "SecondChanceSetup.exe";
		public const string InstallerMsiShortFileName = "SecondChanceSetup.msi";

		public const string MsiProductId = "DBEE0453-2CC5-4ECC-905A-0E5EF970B668";
		public const string MsiUpgradeCode = "cd260067-75a0-4763-bb92-4455e4666bbb";

		public const string WindowsService_DisplayName = ProductName_WithoutCompany + " Agent Service";
		/// <summary>
		/// The service, op manager and kernel driver service names all start with FilePrefix, so
		/// they share one lowercase prefix.
		/// </summary>
		public const string WindowsService_ServiceName = FilePrefix + "service";
		public const string WindowsService_ExecutableName = FilePrefix + "service.exe";
		public const string WindowsService_OpManagerExe_ServiceName = FilePrefix + "opmanager";

		public const string WindowsKernelModule_ServiceName = FilePrefix + "driver";
		public const string WindowsKernelModule_ExecutableName = "dalnolix" + ProductName_TwoLetterShort + "drv.sys";

		/// <summary>
		/// The Global\ prefix puts the mutex in the machine-wide kernel object namespace, so
		/// processes in other sessions can open the same object.
		/// </summary>
		public const string StopEverything_MutexName = @"Global\0D5D9810-DDE8-4C31-9C29-5514A8A66BE3";

		public const string WindowsServiceIsRunning_MutexName = @"Global\FABF9B03-27C9-4512-AF86-0CFE0412560E";
	}
}
