using System;
using System.IO;

using WeldaTo.Licensing;

namespace LicensingExample
{
	/// <summary>
	/// Creates, saves and reads back a licence, then shows that an edited licence file is refused.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Runs the example; the licence file goes to the temporary folder, or to the path given as the first argument.
		/// </summary>
		/// <param name="args">An optional licence file path.</param>
		/// <returns>0 when the licence was read back and the edited one refused, 1 otherwise.</returns>
		public static int Main(string[] args)
		{
			string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "LicensingExample.lic");

			Licence created = LicenceManager.CreateLicence("Jane Citizen", "Example Poles Pty Ltd", "PoleDesign", "Standard", false, null, DateTime.Today.AddYears(1));
			LicenceManager.SaveLicence(created, path);
			Console.WriteLine("Saved licence to " + path + ":");
			Console.WriteLine(File.ReadAllText(path));
			Console.WriteLine();

			Licence read = LicenceManager.GetLicence(path, "PoleDesign", "Standard");
			if (read == null)
			{
				Console.WriteLine("GetLicence refused the licence just saved.");
				return 1;
			}
			Console.WriteLine("GetLicence(path, \"PoleDesign\", \"Standard\") read back:");
			Console.WriteLine("  RegisteredToUserName    = " + read.RegisteredToUserName);
			Console.WriteLine("  RegisteredToCompanyName = " + read.RegisteredToCompanyName);
			Console.WriteLine("  Application             = " + read.Application);
			Console.WriteLine("  LicenceClass            = " + read.LicenceClass);
			Console.WriteLine("  UseHardwareHash         = " + read.UseHardwareHash);
			Console.WriteLine("  DateCreated             = " + read.DateCreated.ToString("u"));
			Console.WriteLine("  ExpiryDate              = " + read.ExpiryDate.Value.ToString("u"));
			Console.WriteLine("  Signature               = " + read.Signature);
			Console.WriteLine();

			File.WriteAllText(path, File.ReadAllText(path).Replace("licenceClass=\"Standard\"", "licenceClass=\"Enterprise\""));
			Console.WriteLine("Edited the file: licenceClass=\"Standard\" -> licenceClass=\"Enterprise\"");
			Licence edited = LicenceManager.GetLicence(path, "PoleDesign", "Enterprise");
			Console.WriteLine("GetLicence(path, \"PoleDesign\", \"Enterprise\") -> " + (edited == null ? "null (refused: the signature no longer matches)" : "accepted"));

			File.Delete(path);
			return edited == null ? 0 : 1;
		}
	}
}
