// Stand-in for the ad plug-in's NewAdMob: ads are a service that is not rebuilt here, so ShowAd
// only writes a line saying that an ad would show.
using System;

public class NewAdMob
{
    public static NewAdMob ad = new NewAdMob();

    public void ShowAd() { Console.WriteLine("ad: an ad would show"); }
}
