/*
 * Returns the SHA-1 of a string's ASCII bytes as 40 uppercase hex digits, or an empty string if
 * anything throws.
 */
using System;
using System.Security.Cryptography;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient {
	internal class Sha1FromStringCalculator {

		public String GetSha1FromString(string text) {

			try {
				byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(text);
				using(SHA1 sha1 = SHA1.Create()) {
					return BitConverter.ToString(sha1.ComputeHash(byteArray)).Replace("-", String.Empty);
				}
			} catch {
				return String.Empty;
			}
		}//


	}// class
}
