// Stand-in for the KakaoLink plugin (KaKaoLink): sendAppData prints the message it was asked to send;
// no KakaoTalk app is on this device, so nothing is sent.
using System;

public class KaKaoLink
{
	static KaKaoLink theInstance;

	public static KaKaoLink instance()
	{
		return theInstance ?? (theInstance = new KaKaoLink());
	}

	public void sendAppData(int operatorChannel, int buildLocal, bool isPaidVersion, string url, string message, bool useAppLink)
	{
		Console.WriteLine("[KakaoLink] sendAppData channel=" + operatorChannel + " local=" + buildLocal + " paid=" + isPaidVersion
			+ " url=" + url + " appLink=" + useAppLink + " message=" + message.Replace("\n", "\\n"));
	}
}
