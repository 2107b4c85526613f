// Stand-in for the Umeng analytics kit: each event is printed.
using System;

namespace Umeng
{
	public static class Analytics
	{
		internal static void Print(string e) { Console.WriteLine("[umeng] " + e); }

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Print("start " + channelId); }
		public static void SetLogEnabled(bool value) { Print("log " + value); }
	}

	public static class GA
	{
		public enum PaySource { Source20 = 20 }

		public static void StartLevel(string level) { Analytics.Print("StartLevel " + level); }
		public static void FinishLevel(string level) { Analytics.Print("FinishLevel " + level); }
		public static void FailLevel(string level) { Analytics.Print("FailLevel " + level); }
		public static void Pay(double cash, PaySource source, string item, int amount, double price) { Analytics.Print("Pay " + item); }
	}
}
