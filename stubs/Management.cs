// Stand-in for Windows Management Instrumentation (System.Management), which does not run under Mono.
// It knows only the class Win32_BIOS: one object whose SerialNumber is this machine's id, read from /etc/machine-id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management {
	/// <summary>
	/// Selects management objects by a WQL query.
	/// </summary>
	public class ManagementObjectSearcher {
		private String queryString;

		/// <summary>
		/// Creates a searcher for a query such as "SELECT * FROM Win32_BIOS".
		/// </summary>
		/// <param name="queryString">The WQL query.</param>
		public ManagementObjectSearcher(String queryString) {
			this.queryString = queryString;
		}

		/// <summary>
		/// Runs the query: one object for Win32_BIOS, none for any other class.
		/// </summary>
		public ManagementObject[] Get() {
			if (!Regex.IsMatch(queryString, @"\bFROM\s+Win32_BIOS\b", RegexOptions.IgnoreCase)) {
				return new ManagementObject[0];
			}

			Dictionary<String, Object> bios = new Dictionary<String, Object>();
			bios["SerialNumber"] = File.ReadAllText("/etc/machine-id").Trim();
			return new ManagementObject[] { new ManagementObject(bios) };
		}
	}

	/// <summary>
	/// A management object and its properties.
	/// </summary>
	public class ManagementObject {
		private Dictionary<String, Object> properties;

		internal ManagementObject(Dictionary<String, Object> properties) {
			this.properties = properties;
		}

		/// <summary>
		/// Gets the value of a property by its name.
		/// </summary>
		public Object this[String propertyName] {
			get { return properties[propertyName]; }
		}
	}
}
