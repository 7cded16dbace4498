using System;
using System.Linq;
using System.ComponentModel;

namespace Licensing {
	/// <summary>
	/// Represents the license for the component in a project.
	/// </summary>
	public class GDLicense : License {
		/// <summary>
		/// Null when the registry value is not a string; VerifyKey then rejects it.
		/// </summary>
		private string licenseKey = String.Empty;

		private Guid componentGuid = Guid.Empty;

		private Boolean isValid = false;

		private bool isDisposed = false;

		/// <summary>
		/// Gets the license key granted to a component.
		/// </summary>
		public override string LicenseKey {
			get { return licenseKey; }
		}

		/// <summary>
		/// Gets a value indicating whether the license key is valid for this machine and component.
		/// </summary>
		public bool IsValid {
			get { return isValid; }
		}

		/// <summary>
		/// Constructs a new runtime license instance for a component.
		/// </summary>
		/// <param name="componentGuid">The GUID of the component.</param>
		/// <param name="licenseKey">The license key of the component.</param>
		public GDLicense(String licenseKey, Guid componentGuid) {
			this.licenseKey = licenseKey;
			this.componentGuid = componentGuid;

			// Checked once here, so IsValid does not change for the life of this instance.
			if (VerifyKey()) { isValid = true; }
		}

		private Boolean VerifyKey() {
			if (String.IsNullOrEmpty(this.licenseKey) || String.IsNullOrEmpty(this.componentGuid.ToString())) {
				return false;
			}

			if (!this.licenseKey.Contains('-')) {
				return false;
			}

			// A well-formed key is seven groups of four characters joined by six dashes.
			if (this.licenseKey.Split('-').Length != 7) {
				return false;
			}

			// The key must equal the serial derived from this machine's BIOS serials and the
			// component GUID, so a key only works on the machine and component it was generated
			// for.
			if (String.Equals(GenerateSerial(this.componentGuid.ToString()), this.licenseKey)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Generates a distinct serial number for  current machine and a given component GUID
		/// </summary>
		/// <param name="componentGuid">The GUID of the component</param>
		public static String GenerateSerial(String componentGuid) {
			// The 32-character MD5 hex string is cut to its first 28 characters and split into
			// groups of four, giving a 34-character key.
			return GDLicenseHelpers.FormatLicenseKey(GDLicenseHelpers.GetMd5Sum(GDLicenseHelpers.UniqueMachineId() + componentGuid));
		}

		internal static GDLicense CreateDemoLicense() {
			// An empty key fails VerifyKey, so a demo license always has IsValid false.
			return new GDLicense(String.Empty, Guid.Empty);
		}

		internal static GDLicense CreateLicense(String developerKey, Guid componentGuid) {
			return new GDLicense(developerKey, componentGuid);
		}

		/// <summary>
		/// Releases all resources used by this <see cref="GDLicense"/> class.
		/// </summary>
		public override void Dispose() {
			Dispose(true);
		}

		/// <summary>
		/// Releases all resources used by this <see cref="GDLicense"/> class.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected virtual void Dispose(Boolean disposing) {
			if (disposing) {
				// Only the flag is set; there is nothing else to release.
				this.isDisposed = true;
			}
		}

	}
}
