using Microsoft.Win32;
using System;
using System.ComponentModel;

namespace Licensing {
	public class GDLicenseProvider : LicenseProvider {
		public static String REGISTRY_ENTRY_PATH = @"SOFTWARE\DraneRel\DranerelGCS";

		public override License GetLicense(System.ComponentModel.LicenseContext context, System.Type type,
			object instance, bool allowExceptions) {
			try {
				// type.GUID is both the registry value name and the GUID hashed into the expected
				// serial.
				return GDLicense.CreateLicense(this.GetLicenseKey(type), type.GUID);
			} catch (LicenseException e) {
				if (allowExceptions) throw e;
				else return GDLicense.CreateDemoLicense();
			}
		}


		private String GetLicenseKey(Type type) {
			String licenseKey = String.Empty;

			RegistryKey rk = Registry.CurrentUser.OpenSubKey(REGISTRY_ENTRY_PATH);
			if (rk != null) {
				Object registryKey = rk.GetValue(type.GUID.ToString());

				// A missing key or value leaves the key empty, and the license is then invalid.
				if (registryKey != null) { licenseKey = registryKey as String; }

				rk.Close();
			}

			return licenseKey;
		}
	}
}
