// Stand-in for the ad SDK (AdProbality, AdunionIns): there is no ad network, so each call prints
// one line. The chance of a full-screen ad, in percent, is the setting AD_PROBABILITY (0 unless set).
using System;

public class AdProbality
{
    public static readonly AdProbality Instance = new AdProbality();

    public int GetADProbality(string place)
    {
        int percent;
        int.TryParse(Environment.GetEnvironmentVariable("AD_PROBABILITY"), out percent);
        Console.WriteLine("[ad] chance at " + place + ": " + percent + "%");
        return percent;
    }
}

public class AdunionIns
{
    public static readonly AdunionIns Instance = new AdunionIns();

    public void ShowFullScreenAdCs(string place) { Console.WriteLine("[ad] full-screen ad at " + place); }

    public void ShowBannerAdCs(int position) { Console.WriteLine("[ad] banner at " + position); }

    public void DestroyAdsCs() { Console.WriteLine("[ad] ads closed"); }
}
