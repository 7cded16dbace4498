using System;
using Licensing;

namespace Example {
	/// <summary>
	/// Checks the component's license at start, as a licensed component does.
	/// </summary>
	public class Program {
		/// <summary>
		/// Prints whether a valid license is registered.
		/// </summary>
		public static void Main() {
			GDLicenseManager manager = new GDLicenseManager();
			Console.WriteLine(manager.IsValidLicense ? "The license is valid." : "The license is not valid.");
		}
	}
}
