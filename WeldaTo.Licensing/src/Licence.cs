/*
 * Holds the fields of a licence, derives a signature string from them, and moves them to and from
 * a one-element XML file. ToPath writes each field as an attribute of a Licence element, together
 * with the derived Signature. FromPath reads those attributes back and recomputes Signature from
 * the loaded fields, returning null when the two differ. When the hardware flag is set, it then
 * also compares the stored hash with the current machine's. Because the signature is rebuilt from
 * field values, each field must format identically on both sides, which is why dates always use
 * the invariant "u" format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

using WeldaTo.Common;

namespace WeldaTo.Licensing
{
	/// <summary>
	/// Represents a software license.
	/// </summary> 
	public class Licence
	{
		#region Instance Variables

		private string myRegisteredToUserName;
		private string myRegisteredToCompanyName;
		private string myApplication;
		private string myLicenceClass;
		private bool myUseHardwareHash;
		private string myHardwareHash;
		/// <summary>
		/// Set to local time at construction; the signature uses its "u" text, which carries whole
		/// seconds only, so sub-second precision lost in a save and load does not alter the
		/// signature.
		/// </summary>
		private DateTime myDateCreated;
		private DateTime? myExpiryDate;

		#endregion

		#region Constructors

		/// <summary>
		/// Internal so instances come only from LicenceManager.CreateLicence or FromPath; strings
		/// start empty rather than null, so fields a file omits still concatenate and compare with
		/// ToUpper in LicenceManager.
		/// </summary>
		internal Licence()
		{
			myRegisteredToUserName = string.Empty;
			myRegisteredToCompanyName = string.Empty;
			myApplication = string.Empty;
			myLicenceClass = string.Empty;
			myUseHardwareHash = false;
			myHardwareHash = string.Empty;
			myDateCreated = DateTime.Now;
			myExpiryDate = null;
		}

		#endregion

		#region Public Mangaged Properties

		/// <summary>
		/// Gets the application name that the licence has been generated for.
		/// </summary>
		///
		public string Application
		{
			get
			{
				return myApplication;
			}
			internal set
			{
				myApplication = value;
			}
		}

		/// <summary>
		/// Gets the date and time at which the licence was created.
		/// </summary>
		///
		public DateTime DateCreated
		{
			get
			{
				return myDateCreated;
			}
		}

		/// <summary>
		/// Gets the date and time at which the licence expires.
		/// </summary>
		///
		public DateTime? ExpiryDate
		{
			get
			{
				return myExpiryDate;
			}
			internal set
			{
				myExpiryDate = value;
			}
		}

		/// <summary>
		/// Gets the hardware hash that identifies the computer that licence must reside on.
		/// </summary>
		///
		public string HardwareHash
		{
			get
			{
				return myHardwareHash;
			}
			internal set
			{
				myHardwareHash = value;
			}
		}

		/// <summary>
		/// Gets the licence class.
		/// </summary>
		///
		public string LicenceClass
		{
			get
			{
				return myLicenceClass;
			}
			internal set
			{
				myLicenceClass = value;
			}
		}

		/// <summary>
		/// Gets the company name that the licence is registered to.
		/// </summary>
		///
		public string RegisteredToCompanyName
		{
			get
			{
				return myRegisteredToCompanyName;
			}
			internal set
			{
				myRegisteredToCompanyName = value;
			}
		}

		/// <summary>
		/// Gets the user name that the licence is registered to.
		/// </summary>
		///
		public string RegisteredToUserName
		{
			get
			{
				return myRegisteredToUserName;
			}
			internal set
			{
				myRegisteredToUserName = value;
			}
		}

		/// <summary>
		/// Gets the signature used for authentication of the licence.
		/// </summary>
		///
		public string Signature
		{
			// Recomputed on every read from the current field values in a fixed order: user,
			// company, application, class, creation date in "u" format, then the flag as "True" or
			// "False". For example, user "Ann", empty company, application "Tool", class "Pro" and
			// flag off give "AnnToolPro", then the date text, then "False", before encryption.
			get
			{
				// Contruct a string

				string signatureString = myRegisteredToUserName +
					myRegisteredToCompanyName +
					myApplication +
					myLicenceClass +
					myDateCreated.ToString("u", CultureInfo.InvariantCulture) +
					myUseHardwareHash.ToString();

				// The hash joins the string only when the flag is on, so an unused HardwareHash
				// value has no effect, while flipping the flag always changes the result.
				if (myUseHardwareHash)
				{
					signatureString += myHardwareHash;
				}

				// Expiry text is appended last and only when present, so licences with and without
				// an expiry produce different strings.
				if (myExpiryDate != null)
				{
					signatureString += myExpiryDate.Value.ToString("u", CultureInfo.InvariantCulture);
				}

				// Then encrypt the string
				return BasicEncryption.EncryptData(signatureString);
			}
		}

		/// <summary>
		/// Gets or sets whether the licence uses a hardware hash to identify the PC.
		/// </summary>
		///
		public bool UseHardwareHash
		{
			get
			{
				return myUseHardwareHash;
			}
			internal set
			{
				myUseHardwareHash = value;
			}
		}

		#endregion

		#region File I/O Methods

		/// <summary>
		/// Reads a Licence from an XML file.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>A Licence object.</returns>
		///
		internal static Licence FromPath(string path)
		{
			// Every failure here (missing file, malformed XML, signature mismatch, machine
			// mismatch) yields null rather than an exception.
			if (!System.IO.File.Exists(path))
			{
				return null;
			}

			// Open the file and read the XML
			System.IO.StreamReader licStreamReader = new System.IO.StreamReader(new System.IO.FileStream(path, System.IO.FileMode.Open));
			string licXmlContent = licStreamReader.ReadToEnd();
			licStreamReader.Close();

			System.Xml.XmlDocument licDocument = new System.Xml.XmlDocument();
			// Only LoadXml is guarded; a useHardwareHash value that is not a boolean, or a date
			// not in "u" format, throws from the parsing calls below.
			try
			{
				licDocument.LoadXml(licXmlContent);
			}
			catch (Exception)
			{
				return null;
			}

			// Create the return object
			Licence licence = new Licence();
			// An absent signature attribute leaves this empty, and it is still compared against
			// the recomputed Signature below.
			string signature = string.Empty;

			// Walks the top-level siblings from the document element until one named Licence is
			// found; only that first match is read, and if none exists the licence keeps its
			// constructor defaults.
			System.Xml.XmlNode loopNode = licDocument.DocumentElement;
			while (loopNode != null)
			{
				// Parse the licence
				if (loopNode.LocalName == "Licence")
				{
					// Each attribute is optional; a missing one keeps its constructor default, and
					// that default still takes part in the signature.
					if (loopNode.Attributes["registeredToUser"] != null)
					{
						licence.myRegisteredToUserName = loopNode.Attributes["registeredToUser"].Value;
					}
					if (loopNode.Attributes["registeredToCompany"] != null)
					{
						licence.myRegisteredToCompanyName = loopNode.Attributes["registeredToCompany"].Value;
					}
					if (loopNode.Attributes["application"] != null)
					{
						licence.myApplication = loopNode.Attributes["application"].Value;
					}
					if (loopNode.Attributes["licenceClass"] != null)
					{
						licence.myLicenceClass = loopNode.Attributes["licenceClass"].Value;
					}
					if (loopNode.Attributes["useHardwareHash"] != null)
					{
						licence.myUseHardwareHash = Boolean.Parse(loopNode.Attributes["useHardwareHash"].Value);
					}
					if (loopNode.Attributes["hardwareHash"] != null)
					{
						licence.myHardwareHash = loopNode.Attributes["hardwareHash"].Value;
					}
					if (loopNode.Attributes["dateCreated"] != null)
					{
						licence.myDateCreated = DateTime.ParseExact(loopNode.Attributes["dateCreated"].Value, "u", CultureInfo.InvariantCulture);
					}
					if (loopNode.Attributes["expiryDate"] != null)
					{
						licence.myExpiryDate = DateTime.ParseExact(loopNode.Attributes["expiryDate"].Value, "u", CultureInfo.InvariantCulture);
					}
					if (loopNode.Attributes["signature"] != null)
					{
						signature = loopNode.Attributes["signature"].Value;
					}
					break;
				}

				loopNode = loopNode.NextSibling;
			}

			// Verify the licence
			if (signature != licence.Signature)
			{
				// The stored signature must equal the one rebuilt from the parsed fields, so any
				// edited attribute that feeds the signature causes rejection.
				return null;
			}

			// Check that the machine hash is valid
			if (licence.UseHardwareHash)
			{
				bool licenceValid = false;

				// The comparison ignores case and accepts either the full or the simple hash of
				// this machine, so a licence issued against either value loads.
				if (MachineInformation.GetHardwareHash().ToUpper() == licence.HardwareHash.ToUpper())
				{
					licenceValid = true;
				}
				else if (MachineInformation.GetHardwareHashSimple().ToUpper() == licence.HardwareHash.ToUpper())
				{
					licenceValid = true;
				}

				if (!licenceValid)
				{
					return null;
				}
			}

			return licence;
		}

		/// <summary>
		/// Writes a Licence the an XML file.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>True if successful, false if not.</returns>
		///
		internal bool ToPath(string path)
		{
			// Open the file and write the XML
			System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create);

			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			// A fresh document has no root, so this is null, and InsertBefore with a null
			// reference node appends; the declaration therefore comes first and the Licence
			// element follows it.
			System.Xml.XmlElement licenceParent = xmlDoc.DocumentElement;

			// Write the XML header
			System.Xml.XmlDeclaration header = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			xmlDoc.InsertBefore(header, licenceParent);

			// Write the document
			System.Xml.XmlElement licEl = xmlDoc.CreateElement("Licence");

			System.Xml.XmlAttribute att = xmlDoc.CreateAttribute("registeredToUser");
			att.Value = myRegisteredToUserName;
			licEl.Attributes.Append(att);

			att = xmlDoc.CreateAttribute("registeredToCompany");
			att.Value = myRegisteredToCompanyName;
			licEl.Attributes.Append(att);

			att = xmlDoc.CreateAttribute("application");
			att.Value = myApplication;
			licEl.Attributes.Append(att);

			att = xmlDoc.CreateAttribute("licenceClass");
			att.Value = myLicenceClass;
			licEl.Attributes.Append(att);

			att = xmlDoc.CreateAttribute("useHardwareHash");
			// Written as "True" or "False", which Boolean.Parse in FromPath reads back.
			att.Value = myUseHardwareHash.ToString();
			licEl.Attributes.Append(att);

			// Written even when the flag is off; FromPath reads it back, but Signature ignores it
			// in that case.
			att = xmlDoc.CreateAttribute("hardwareHash");
			att.Value = myHardwareHash;
			licEl.Attributes.Append(att);

			att = xmlDoc.CreateAttribute("dateCreated");
			att.Value = myDateCreated.ToString("u", CultureInfo.InvariantCulture);
			licEl.Attributes.Append(att);

			// Omitted entirely when there is no expiry, matching FromPath, which leaves the expiry
			// null when the attribute is absent.
			if (myExpiryDate != null)
			{
				att = xmlDoc.CreateAttribute("expiryDate");
				att.Value = myExpiryDate.Value.ToString("u", CultureInfo.InvariantCulture);
				licEl.Attributes.Append(att);
			}

			att = xmlDoc.CreateAttribute("signature");
			// Computed from the same field values written above, so FromPath rebuilds the
			// identical string from the attributes.
			att.Value = this.Signature;
			licEl.Attributes.Append(att);

			xmlDoc.InsertBefore(licEl, licenceParent);

			// Save the file
			System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(fileStream, Encoding.UTF8);
			// Closing the writer also closes fileStream.
			xmlDoc.WriteContentTo(xmlWriter);
			xmlWriter.Close();

			// I/O failures surface as exceptions, so this method never returns false.
			return true;
		}

		#endregion
	}
}
