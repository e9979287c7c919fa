using System.Net.NetworkInformation;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient {
	public class IsNetworkConnectedDetector{

		public IsNetworkConnectedDetector() {
		}

		public bool IsNetworkAvailable() {
			// Only recognizes changes related to Ethernet cables and network
			// adapters, but more accurate than simple NIC checking.
			if(NetworkInterface.GetIsNetworkAvailable()) {
				foreach(NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces()) {
					if(n.OperationalStatus == OperationalStatus.Up &&
						 n.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
						 n.NetworkInterfaceType != NetworkInterfaceType.Loopback) {

						IPv4InterfaceStatistics stats = n.GetIPv4Statistics(); // IPv4 counters: Mono implements only these on Linux.

						// Adding IPGlobaldProperties is also possible, but
						// statistic checking is a deeper test than talking
						// to the stack.
						if(stats.BytesSent > 0 && stats.BytesReceived > 0) {
							return true;
						}

					}//if
				}//foreach
			}//if
			return false;
		}//
	}// class
}// namespace
