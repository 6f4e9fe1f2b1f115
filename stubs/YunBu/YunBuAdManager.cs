// Stands in for the YunBu ad SDK: no ads and no network. Every switch is on, and each call prints one
// line, so that a run shows what the game asked for.
using UnityEngine;

public class YunBuAdManager
{
    public static readonly YunBuAdManager Instance = new YunBuAdManager();

    public bool CanShowSwich(string name) { return true; }
    public void ShowBanner(YunBu.AdView.BannerPos pos, string placement) { Debug.Log("ad: banner " + placement + " at " + pos); }
    public void HideBanner() { Debug.Log("ad: banner hidden"); }
    public void ShowInterstitial(string placement) { Debug.Log("ad: interstitial " + placement); }
    public void GoToMarket() { Debug.Log("ad: market"); }
}

namespace YunBu
{
    public class AdView
    {
        public enum BannerPos { Bottom }
    }
}
