/*
 * Provides the entry points for building, loading and saving licences. CreateLicence fills a new
 * Licence through its internal setters, and SaveLicence writes it with ToPath. The two GetLicence
 * overloads load with FromPath, which already checks the signature and machine hash, and then
 * check the application, optionally the class, and expiry. Every rejection returns null, so
 * callers only need a null test.
 */
using System;
using WeldaTo.Common;

namespace WeldaTo.Licensing
{
	/// <summary>
	/// Controls management and validation of licences.
	/// </summary>
	/// 
	public static class LicenceManager
	{
		/// <summary>
		/// Creates an unsigned license object.
		/// </summary>
		/// <param name="registeredToUser">The user that the licence is registered to.</param>
		/// <param name="registeredToCompany">The company that the licence is registered to.</param>
		/// <param name="application">The application to which the licence belongs.</param>
		/// <param name="licenceClass">The licence class.</param>
		/// <param name="useHardwareHash">Whether to use a hardware hash to identify the computer on which the licence must be installed on.</param>
		/// <param name="hardwareHash">The hardware hash that identifies the computer on which the licence must be installed on.</param>
		/// <param name="expiryDate">The date that the licence expires.</param>
		/// <returns></returns>
		public static Licence CreateLicence(string registeredToUser, string registeredToCompany, string application, string licenceClass, bool useHardwareHash, string hardwareHash, Nullable<DateTime> expiryDate)
		{
			// The constructor stamps the current local time as the creation date, which becomes
			// part of the signature.
			Licence create = new Licence();

			create.RegisteredToUserName = registeredToUser;
			create.RegisteredToCompanyName = registeredToCompany;
			create.Application = application;
			create.LicenceClass = licenceClass;
			create.UseHardwareHash = useHardwareHash;
			// The hash is stored only when the flag is set; otherwise HardwareHash stays empty.
			if (useHardwareHash)
			{
				create.HardwareHash = hardwareHash;
			}
			// Null means the licence never expires.
			create.ExpiryDate = expiryDate;

			return create;
		}

		/// <summary>
		/// Retrieves the license file, verifies its signature, checks that the file uses the correct hash,
		/// and returns an initialised license object.
		/// </summary>
		/// <param name="licencePath">The path to the licence file.</param>
		/// <param name="applicationName">The name of the application.</param>
		/// <returns>The licence, or null if it is missing or not valid.</returns>
		public static Licence GetLicence(string licencePath, string applicationName)
		{
			if (!System.IO.File.Exists(licencePath))
			{
				return null;
			}

			// Null here covers malformed XML, a signature mismatch, or a hardware hash that
			// matches neither form for this machine.
			Licence myLicence = Licence.FromPath(licencePath);
			if (myLicence == null)
			{
				return null;
			}

			// Case-insensitive, so "tool" matches a licence for "Tool"; a null applicationName
			// throws here.
			if (myLicence.Application.ToUpper() != applicationName.ToUpper())
			{
				return null;
			}

			// If the licence is time-sensitive, check that it has not expired
			if (myLicence.ExpiryDate != null)
			{
				// Compared against local time; only an expiry strictly earlier than now is
				// rejected.
				if (myLicence.ExpiryDate < DateTime.Now)
				{
					return null;
				}
			}

			return myLicence;
		}

		/// <summary>
		/// Retrieves the license file, verifies its signature, checks that the file uses the correct hash,
		/// and returns an initialised license object.
		/// </summary>
		/// <param name="licencePath">The path to the licence file.</param>
		/// <param name="applicationName">The name of the application.</param>
		/// <param name="licenceClass">The licence class that the licence must conform to.</param>
		/// <returns>The licence, or null if it is missing or not valid.</returns>
		public static Licence GetLicence(string licencePath, string applicationName, string licenceClass)
		{
			// Follows the same sequence as the two-argument overload, with a class check added
			// after the application check.
			if (!System.IO.File.Exists(licencePath))
			{
				return null;
			}

			Licence myLicence = Licence.FromPath(licencePath);
			if (myLicence == null)
			{
				return null;
			}

			if (myLicence.Application.ToUpper() != applicationName.ToUpper())
			{
				return null;
			}

			// Also case-insensitive, so "pro" matches a licence class of "Pro".
			if (myLicence.LicenceClass.ToUpper() != licenceClass.ToUpper())
			{
				return null;
			}

			// If the licence is time-sensitive, check that it has not expired
			if (myLicence.ExpiryDate != null)
			{
				if (myLicence.ExpiryDate < DateTime.Now)
				{
					return null;
				}
			}

			return myLicence;
		}

		/// <summary>
		/// Saves the license to the speified file.
		/// </summary>
		/// <param name="lic">The licence to save.</param>
		/// <param name="path">The path to save the licence to.</param>
		/// <returns>True if successful, false if not.</returns>
		public static bool SaveLicence(Licence lic, string path)
		{
			// Passes through ToPath's result; a null lic throws here.
			return lic.ToPath(path);
		}
	}
}
