using System;
using QuadaVia.SecondChance.Logging.Api;
using System.Reflection;
using System.Net;
using System.Net.Sockets;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient {
	/// <summary>Tests for local IPs and URLS.</summary>
	///
	internal class LocalUrlAndAddressDeterminer {

		private static readonly ILogger Logger = LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public LocalUrlAndAddressDeterminer() {
		}

		public bool IsIPAddressLocal(IPAddress userIPAddress) {
			try {
				byte[] bytes = userIPAddress.GetAddressBytes();
				if(bytes.Length > 0) {
					// 10.0.0.0 - 10.255.255.255
					if(bytes[0] == 10) {
						// Test for smallest address in block.

						if(bytes[1] == 0 && bytes[2] == 0 && bytes[3] == 0) {
							return false;
						} else if(bytes[1] == 255 && bytes[2] == 255 && bytes[3] == 255) {// Test for highest address in block.
                            return false;
						} else {
							// Not equal to lowest or highest, return true.
                            return true;
						}//if-else

					} else if(bytes[0] == 172 && bytes[1] >= 16 && bytes[1] <= 31) {// 172.16.0.0 - 172.31.255.255
						// Test for smallest address in block.
						if(bytes[1] == 16 && bytes[2] == 0 && bytes[3] == 0) {
							return false;
						} else if(bytes[1] == 31 && bytes[2] == 255 && bytes[3] == 255) {// Test for highest address in block.
                            return false;
                        } else {
							// Not equal to lowest or highest, return true.
                            return true;
                        }//if-else

					} else if(bytes[0] == 192 && bytes[1] == 168) {// 192.168.0.0 - 192.168.255.255
						// Test for smallest address in block.
						if(bytes[1] == 168 && bytes[2] == 0 && bytes[3] == 0) {
							return false;
						} else if(bytes[1] == 168 && bytes[2] == 255 && bytes[3] == 255) {// Test for highest address in block.
                            return false;
                        } else {
							// Not equal to lowest or highest, return true.
                            return true;
                        }// if-else

					} else if(bytes[0] == 127 && bytes[1] == 0 && bytes[2] == 0 && bytes[3] == 1) {// 127.0.0.1
						return true; // Local computer
					}
				}//if
			}catch (Exception ex){
            	Logger.Warning("Message from Prompter.", ex);
            }
            return false;
		}// IsIPAddressLocal

		public bool IsURLLocal(string rawURL) {
			try {

				Logger.Information("Testing Non-Routable: " + rawURL);

				string domain = string.Empty;
				//Check if this is a string value
				try {
					Uri parsedURL = new Uri(rawURL);
					domain = parsedURL.Host;
					Logger.Information("Domain: " + domain);
				}catch {
					Logger.Information($"URL is domain: {rawURL}");
					domain = rawURL;
				}

				IPAddress ipAddress;
				try {
					if(IPAddress.TryParse(domain,out ipAddress)){
						switch (ipAddress.AddressFamily) {
							case AddressFamily.InterNetworkV6:
								break; //IPv6 not supported
							case AddressFamily.InterNetwork:
								return IsIPAddressLocal(ipAddress);
						}
					}
				} catch {
					// not an IP
				}

				// this externally droppable network call waits for SocketErrorCode.HostNotFound and quits
				IPHostEntry hostEntry = Dns.GetHostEntry(domain);
				foreach(IPAddress hostAddress in hostEntry.AddressList) {
					if(hostAddress.AddressFamily == AddressFamily.InterNetwork) {
						return IsIPAddressLocal(hostAddress);
					}
				}

			} catch (SocketException e) {
				if(e.SocketErrorCode == SocketError.HostNotFound) {
					return false;
				}
				if(e.SocketErrorCode == SocketError.NoData) {
					return false;
				}
			}
			return false;
		}//IsURLLocal

	}// class
}// namespace
