/*
 * Tells whether Outlook is 32-bit from the first Outlook Bitness value found under the HKLM Office
 * keys, reading the 64-bit view first.
 */
using Microsoft.Win32;

namespace JalteTor.Common.SendTo.Outlook.Utils
{
	public static class OutlookUtils
	{
		public static bool IsOffice32Bit()
		{
			// 32-bit Office on 64-bit Windows is written to the 32-bit view, so both views are read.
			foreach (RegistryView view in new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 })
			{
				using (RegistryKey office_key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view).OpenSubKey(@"SOFTWARE\Microsoft\Office"))
				{
					if (office_key == null)
					{
						continue;
					}

					foreach (string version in office_key.GetSubKeyNames())
					{
						using (RegistryKey outlook_key = office_key.OpenSubKey(version + @"\Outlook"))
						{
							object bitness = outlook_key == null ? null : outlook_key.GetValue("Bitness");
							if (bitness != null)
							{
								// Any Bitness value that is not the string x86 counts as not
								// 32-bit.
								return "x86".Equals(bitness);
							}
						}
					}
				}
			}

			// If neither view has a Bitness value, the result is also false.
			return false;
		}
	}
}
