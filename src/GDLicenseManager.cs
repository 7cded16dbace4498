using System;
using System.ComponentModel;

namespace Licensing {
	/// <summary>
	/// Provides a managed Software licensing framework.
	/// </summary>
	[LicenseProvider(typeof(GDLicenseProvider))]
	public class GDLicenseManager {
		private bool isValidLicense;

		/// <summary>
		/// Returns a value indicating whether there is a valid registered license for the component.
		/// True if is valid; false otherwise.
		/// </summary>
		public bool IsValidLicense {
			get { return this.isValidLicense; }
		}

		/// <summary>
		/// Creates a new instance of the GDLicenseManager for managing all licenses.
		/// </summary>
		public GDLicenseManager() {
			// Validate license
			Type type = this.GetType();
			// The provider builds the license from this type's GUID, so serials must be generated
			// with that same GUID.
			GDLicense license = LicenseManager.Validate(type, this) as GDLicense;
			if (license != null) {
				// Stays false when no GDLicense is returned.
				this.isValidLicense = license.IsValid;
			}
		}
	}
}
