// Stand-in for the ad/analytics SDK (TalkingData): it prints what it was asked.
using System;

public class TalkingDataGA
{
	public static void DoSDKCallQuit()
	{
		Console.WriteLine("[ad] SDK quit");
	}

	public static void DoCallAD(string s)
	{
		Console.WriteLine("[ad] call ad " + s);
	}
}
