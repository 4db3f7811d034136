// Stand-in for the Chartboost ad plug-in: no ad network is reached. It prints what it is asked to do
// and counts the interstitials it would show; no impression is ever on screen.
using System;

namespace Chartboost
{
	public static class CBBinding
	{
		/// <summary>How many interstitials were shown since the launch.</summary>
		public static int interstitialsShown;

		public static void init() { Console.WriteLine("Chartboost: init"); }
		public static void cacheInterstitial() { Console.WriteLine("Chartboost: cache interstitial"); }
		public static void showInterstitial()
		{
			interstitialsShown++;
			Console.WriteLine("Chartboost: show interstitial (" + interstitialsShown + " shown)");
		}
	}

	public static class CBManager
	{
		public static bool isImpressionVisible() { return false; }
	}
}
