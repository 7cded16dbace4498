using System;
using System.Text.RegularExpressions;
using Licensing;
using Microsoft.Win32;
using Xunit;

namespace Licensing.Tests {
	/// <summary>
	/// The checks through GDLicenseManager, which read the key from the registry; kept in one class so they don't run in parallel.
	/// </summary>
	public class RegistryTests : IDisposable {
		public RegistryTests() {
			// Cleared first so each test starts with no stored key; false means no error if the
			// path is absent.
			Registry.CurrentUser.DeleteSubKeyTree(GDLicenseProvider.REGISTRY_ENTRY_PATH, false);
		}

		public void Dispose() {
			Registry.CurrentUser.DeleteSubKeyTree(GDLicenseProvider.REGISTRY_ENTRY_PATH, false);
		}

		[Fact]
		public void NoRegisteredKeyIsNotValid() {
			Assert.False(new GDLicenseManager().IsValidLicense);
		}

		[Fact]
		public void RegisteredWrongKeyIsNotValid() {
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(GDLicenseProvider.REGISTRY_ENTRY_PATH)) {
				// The key is stored under a value named by the GUID of the GDLicenseManager type.
				rk.SetValue(typeof(GDLicenseManager).GUID.ToString(), "0000-0000-0000-0000-0000-0000-0000");
			}

			Assert.False(new GDLicenseManager().IsValidLicense);
		}
	}

	/// <summary>
	/// The key check, the serial and the helpers it is made with.
	/// </summary>
	public class KeyTests {
		private static readonly Guid component = new Guid("6f1d3c52-2a4b-4e0f-9c7d-1b2e3f405162");

		[Theory]
		[InlineData("")]
		[InlineData("ABCD")]
		[InlineData("0000-0000-0000")]
		[InlineData("0000-0000-0000-0000-0000-0000-0000")]
		public void WrongKeyIsRefused(String key) {
			Assert.False(new GDLicense(key, component).IsValid);
		}

		[Fact]
		public void SerialIsSevenGroupsForMachineAndComponent() {
			String serial = GDLicense.GenerateSerial(component.ToString());

			Assert.Matches(new Regex("^[0-9A-F]{4}(-[0-9A-F]{4}){6}$"), serial);
			// The serial must be stable for the same component and differ for another.
			Assert.Equal(serial, GDLicense.GenerateSerial(component.ToString()));
			Assert.NotEqual(serial, GDLicense.GenerateSerial(Guid.Empty.ToString()));
		}

		[Fact]
		public void Md5SumOfUnicodeText() {
			Assert.Equal("CE1473CF80C6B3FDA8E3DFC006ADC315", GDLicenseHelpers.GetMd5Sum("abc"));
		}

		[Fact]
		public void LicenseKeyIsSevenGroupsOfFour() {
			// Only the first 28 of the 32 hex digits go into the key, as seven groups of four, and
			// lowercase comes out as uppercase.
			Assert.Equal("0123-4567-89AB-CDEF-0123-4567-89AB", GDLicenseHelpers.FormatLicenseKey("0123456789abcdef0123456789abcdef"));
		}
	}
}
