using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WeldaTo.Common
{
	/// <summary>
	/// Provides hashes that identify the computer the program runs on.
	/// </summary>
	public static class MachineInformation
	{
		/// <summary>
		/// Gets a hash of this computer's identity: its machine id, name, processor count and operating system.
		/// </summary>
		/// <returns>The hash as upper-case hexadecimal text.</returns>
		public static string GetHardwareHash()
		{
			return Hash(GetMachineId() + "|" + Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.Platform);
		}

		/// <summary>
		/// Gets a hash of this computer's machine id only (its name where it has no id).
		/// </summary>
		/// <returns>The hash as upper-case hexadecimal text.</returns>
		public static string GetHardwareHashSimple()
		{
			return Hash(GetMachineId());
		}

		/// <summary>
		/// Gets the identifier the operating system gave this computer at installation.
		/// </summary>
		/// <returns>The Windows MachineGuid or the Linux machine-id; the machine name if neither exists.</returns>
		private static string GetMachineId()
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
				{
					object guid = key == null ? null : key.GetValue("MachineGuid");
					if (guid != null)
					{
						return guid.ToString();
					}
				}
			}

			foreach (string path in new string[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
			{
				if (File.Exists(path))
				{
					string id = File.ReadAllText(path).Trim();
					if (id.Length > 0)
					{
						return id;
					}
				}
			}

			return Environment.MachineName;
		}

		/// <summary>
		/// Hashes the text with SHA-256.
		/// </summary>
		/// <param name="text">The text to hash.</param>
		/// <returns>The hash as upper-case hexadecimal text.</returns>
		private static string Hash(string text)
		{
			using (SHA256 sha = SHA256.Create())
			{
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
			}
		}
	}
}
