using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Licensing {
	public class GDLicenseHelpers {

		/// <summary>
		/// Builds a machine identifier from the BIOS serial numbers.
		/// </summary>
		public static String UniqueMachineId() {
			// Serial numbers of every BIOS entry are joined with no separator; no entries gives an
			// empty string.
			StringBuilder result = new StringBuilder();

			ManagementObjectSearcher win32BIOS = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
			foreach (ManagementObject obj in win32BIOS.Get()) {
				String serialNumber = Convert.ToString(obj["SerialNumber"]);
				result.Append(serialNumber);
			}

			return result.ToString();
		}

		public static String GetMd5Sum(String productIdentifier) {
			Encoder enc = Encoding.Unicode.GetEncoder();
			// UTF-16 uses two bytes per char, so this buffer fits the whole string.
			Byte[] unicodeText = new byte[productIdentifier.Length * 2];

			enc.GetBytes(productIdentifier.ToCharArray(), 0, productIdentifier.Length, unicodeText, 0, true);
			MD5 md5 = new MD5CryptoServiceProvider();
			Byte[] result = md5.ComputeHash(unicodeText);

			StringBuilder sb = new StringBuilder();
			for (Int32 i = 0; i < result.Length; i++) {
				// X2 gives two uppercase hex digits per byte, so 16 hash bytes become 32
				// characters.
				sb.Append(result[i].ToString("X2"));
			}
			return sb.ToString();
		}

		public static String FormatLicenseKey(String productIdentifier) {
			// Throws if the input is shorter than 28 characters.
			productIdentifier = productIdentifier.Substring(0, (4 * 7)).ToUpper();
			char[] result = productIdentifier.ToCharArray();

			StringBuilder sb = new StringBuilder();

			Int32 index = 0;
			for (Int32 i = 0; i < (4 * 7); i++) {
				index = i;
				while (index < (4 + i)) {
					sb.Append(result[index]);
					index++;
				}

				// Stops after the 28th character so no dash trails the last group.
				if (index == (4 * 7)) {
					break;
				}

				// The loop increment then moves i to the start of the next group.
				i = index - 1;

				sb.Append("-");
			}

			return sb.ToString();
		}

	}
}
