/*
 * Relaunches this program's arguments in a 32-bit or 64-bit sibling executable that matches the
 * installed Office bitness, falling back to 32-bit on a 32-bit OS. Each argument is quoted and
 * escaped so that the child receives it unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

using JalteTor.Common.SendTo.Outlook.Utils;

namespace JalteTor.Common.SendTo.UI.WindowsApplication.Stub
{
	class Program
	{
		static void Main(string[] args)
		{
			if (Environment.Is64BitOperatingSystem)
			{
				if (OutlookUtils.IsOffice32Bit())
				{
					StartCorrectBitness(args, "32");
				}
				else
				{
					StartCorrectBitness(args, "64");
				}
			}
			else
			{
				StartCorrectBitness(args, "32");
			}
		}

		private static int StartCorrectBitness(string[] args, string bitness)
		{
			ProcessStartInfo process_start_info = new ProcessStartInfo();
			// For example, bitness "64" gives SendToJalteTor64.exe.
			process_start_info.FileName = string.Format("SendToJalteTor{0}.exe", bitness);

			string arguments = "";
			for (int i = 0; i < args.Length; ++i)
			{
				arguments += string.Format(" \"{0}\"", EscapeArgument(args[i]));
			}

			process_start_info.Arguments = arguments;
			// With UseShellExecute true, the executable is looked up in this directory, so the
			// sibling next to this assembly is found whatever the caller's current directory is.
			process_start_info.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			process_start_info.UseShellExecute = true;

			Process.Start(process_start_info);

			return 0;
		}

		private static string EscapeArgument(string argument)
		{
			if (string.IsNullOrEmpty(argument))
			{
				return argument;
			}

			// Backslashes before a quote are doubled and the quote is escaped, so a\"b becomes
			// a\\\"b.
			string escaped = Regex.Replace(argument, @"(\\*)""", @"$1$1\""");
			return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
		}
	}
}
