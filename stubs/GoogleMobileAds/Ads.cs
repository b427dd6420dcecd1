// Stand-in for the Google Mobile Ads package (an ad service): LoadAd makes an ad loaded (an empty
// ad unit id fails to load); Show only logs. A shown rewarded video runs opening and started at
// once, then after two seconds rewarded and closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        readonly string m_Name;
        AdSize(string name) { m_Name = name; }
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        public override string ToString() { return m_Name; }
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class BannerView
    {
        readonly AdSize m_Size;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_Size = adSize; }
        /// <summary>
        /// This only logs. Unlike the real package, it makes no request, and the banner counts as
        /// loaded whatever ad unit id it was given, even an empty one.
        /// </summary>
        public void LoadAd(AdRequest request) { Engine.Print("ads: banner " + m_Size + " loaded"); }
        public void Show() { Engine.Print("ads: banner shown"); }
        public void Hide() { Engine.Print("ads: banner hidden"); }
    }

    public class InterstitialAd
    {
        readonly string m_AdUnitId;
        bool m_Loaded;
        public InterstitialAd(string adUnitId) { m_AdUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { m_Loaded = !string.IsNullOrEmpty(m_AdUnitId); }
        public bool IsLoaded() { return m_Loaded; }

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            Engine.Print("ads: interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd s_Instance;
        bool m_Loaded;

        static RewardBasedVideoAd() { Engine.OnReset += () => s_Instance = null; }

        public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            // OnAdLoaded or OnAdFailedToLoad is raised inside this call. The real package raises
            // them later, once the request is answered.
            m_Loaded = !string.IsNullOrEmpty(adUnitId);
            if (m_Loaded) Raise(OnAdLoaded, EventArgs.Empty);
            else Raise(OnAdFailedToLoad, new AdFailedToLoadEventArgs());
        }

        public bool IsLoaded() { return m_Loaded; }

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            Engine.Print("ads: rewarded video shown");
            Raise(OnAdOpening, EventArgs.Empty);
            Raise(OnAdStarted, EventArgs.Empty);
            Engine.After(2f, () =>
            {
                Raise(OnAdRewarded, new Reward { Type = "continue", Amount = 1 });
                Raise(OnAdClosed, EventArgs.Empty);
            });
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null) handler(this, args);
        }
    }
}
