// Stand-in for the phone's share sheet (SocialConnector): it prints what it was asked to share.
using System;

namespace com.welmelia.android.ktankSLandNews
{
	public class SocialConnector
	{
		public static void Share(string text, string url, string textureUrl)
		{
			Console.WriteLine("[share] text=" + text + " url=" + url + " image=" + textureUrl);
		}
	}
}
