/*
 * Each test writes a licence to its own temporary file through the Save helper, then reads it back
 * with LicenceManager.GetLicence, which returns a Licence or null for a refusal. Setup sets myPath
 * before any Save, and Cleanup removes the file afterwards. The tests cover case-insensitive
 * matching of application and class, machine binding and expiry, and the cases GetLicence refuses.
 */
using System;
using System.IO;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using WeldaTo.Common;

namespace WeldaTo.Licensing.Tests
{
	/// <summary>
	/// Tests creating, saving and reading back licences with LicenceManager, and the licences it refuses.
	/// </summary>
	[TestClass]
	public class LicenceManagerTests
	{
		private string myPath;

		/// <summary>
		/// Picks a fresh licence file path in the temporary folder.
		/// </summary>
		[TestInitialize]
		public void Setup()
		{
			// The GUID in "N" form is 32 hex digits without hyphens, so each test gets a path of
			// its own.
			myPath = Path.Combine(Path.GetTempPath(), "WeldaToLicensingTest_" + Guid.NewGuid().ToString("N") + ".lic");
		}

		/// <summary>
		/// Deletes the licence file.
		/// </summary>
		[TestCleanup]
		public void Cleanup()
		{
			// File.Delete does not throw when the file is absent, so this also works after a test
			// that never saved.
			File.Delete(myPath);
		}

		/// <summary>
		/// Saves a licence made for the application and class given.
		/// </summary>
		private void Save(string application, string licenceClass, bool useHardwareHash, string hardwareHash, DateTime? expiryDate)
		{
			Licence lic = LicenceManager.CreateLicence("Jane Citizen", "Example Poles Pty Ltd", application, licenceClass, useHardwareHash, hardwareHash, expiryDate);
			// Each call overwrites the file at myPath, so the latest Save decides what the next
			// GetLicence reads.
			Assert.IsTrue(LicenceManager.SaveLicence(lic, myPath));
		}

		[TestMethod]
		public void SavedLicenceIsReadBackForItsApplication()
		{
			Save("PoleDesign", "Standard", false, null, DateTime.Today.AddDays(30));

			// The lower-case name still finds the licence saved for "PoleDesign", so the
			// application is matched regardless of case.
			Licence read = LicenceManager.GetLicence(myPath, "poledesign");

			Assert.IsNotNull(read);
			Assert.AreEqual("Jane Citizen", read.RegisteredToUserName);
			Assert.AreEqual("Example Poles Pty Ltd", read.RegisteredToCompanyName);
			Assert.AreEqual("Standard", read.LicenceClass);
			Assert.AreEqual(DateTime.Today.AddDays(30), read.ExpiryDate);
		}

		[TestMethod]
		public void SavedLicenceBoundToThisMachineIsReadBackForItsClass()
		{
			Save("PoleDesign", "Standard", true, MachineInformation.GetHardwareHashSimple().ToLower(), null);

			// The read must accept both the lower-cased hardware hash saved above and the
			// upper-case class name.
			Licence read = LicenceManager.GetLicence(myPath, "PoleDesign", "STANDARD");

			Assert.IsNotNull(read);
			Assert.IsTrue(read.UseHardwareHash);
			Assert.IsNull(read.ExpiryDate);
		}

		[TestMethod]
		public void GetLicenceRefusesInvalidLicences()
		{
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign"), "missing file");
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign", "Standard"), "missing file, with class");

			Save("PoleDesign", "Standard", false, null, null);
			// Changing one stored name after saving must make GetLicence refuse the file.
			File.WriteAllText(myPath, File.ReadAllText(myPath).Replace("Jane Citizen", "John Citizen"));
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign"), "edited field");

			Save("PoleDesign", "Standard", false, null, null);
			Assert.IsNull(LicenceManager.GetLicence(myPath, "OtherApp"), "other application");
			Assert.IsNull(LicenceManager.GetLicence(myPath, "OtherApp", "Standard"), "other application, with class");
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign", "Enterprise"), "other class");

			Save("PoleDesign", "Standard", false, null, DateTime.Now.AddDays(-1));
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign"), "expired");
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign", "Standard"), "expired, with class");

			// A fixed hash that is not this machine's must make the read fail, even though the
			// licence has no expiry date.
			Save("PoleDesign", "Standard", true, "0123456789ABCDEF", null);
			Assert.IsNull(LicenceManager.GetLicence(myPath, "PoleDesign"), "another machine's hash");
		}
	}
}
