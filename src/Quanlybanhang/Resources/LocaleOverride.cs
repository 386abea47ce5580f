/*
 * Sets the Windows user locale's date settings and the main thread's culture, then runs Form2 and,
 * only if Form2.bool_dangnhap is true afterwards, disposes it and runs Form1. Exceptions from the
 * locale steps and from running Form1 are ignored.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Resources
{
	internal static class LocaleOverride
	{
		public const int ShortDateType = 31;

		public const int DateSeparatorType = 29;

		[DllImport("kernel32.dll", EntryPoint = "GetUserDefaultLCID")]
		private static extern uint GetUserDefaultLCID();

		[DllImport("kernel32.dll", EntryPoint = "SetLocaleInfo")]
		private static extern bool SetLocaleInfo(uint locale, uint lcType, string data);

		/// <summary>
		/// Writes the pattern and a separator into the current user's default locale through
		/// SetLocaleInfo; its return values are not checked.
		/// </summary>
		public static void ApplyDatePattern(string pattern)
		{
			uint localeId = Resources.LocaleOverride.GetUserDefaultLCID();
			Resources.LocaleOverride.SetLocaleInfo(localeId, ShortDateType, pattern);
			Resources.LocaleOverride.SetLocaleInfo(localeId, DateSeparatorType, Resources.StringPool.ReadString(2473));
		}

		[STAThread]
		private static void Main()
		{
			try
			{
				ApplyDatePattern(Resources.StringPool.ReadString(1027));
			}
			catch
			{
			}
			try
			{
				if (true)
				{
					// Passing true for useUserOverride starts from the user's customised settings
					// before the properties below replace them.
					CultureInfo currentCulture = new CultureInfo(Resources.StringPool.ReadString(149355), useUserOverride: true);
					currentCulture.DateTimeFormat.ShortDatePattern = Resources.StringPool.ReadString(1027);
					currentCulture.DateTimeFormat.LongDatePattern = Resources.StringPool.ReadString(149366);
					currentCulture.NumberFormat.NumberDecimalSeparator = Resources.StringPool.ReadString(1374);
					currentCulture.NumberFormat.NumberGroupSeparator = Resources.StringPool.ReadString(1765);
					// Only the calling thread gets this culture.
					Thread.CurrentThread.CurrentCulture = currentCulture;
				}
			}
			catch
			{
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(defaultValue: false);
			Quanlybanhang.Form2 form = new Quanlybanhang.Form2();
			Application.Run(form);
			// The flag is read after Form2's message loop ends; if it is false, Main returns
			// without showing Form1.
			if (!Quanlybanhang.Form2.bool_dangnhap)
			{
				return;
			}
			try
			{
				form.Dispose();
				Application.Run(new Quanlybanhang.Form1());
			}
			catch
			{
			}
		}
	}
}
