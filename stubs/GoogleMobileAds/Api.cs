// Stand-in for Google Mobile Ads: no ad is fetched or shown. Loading a banner writes what was asked.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        private readonly string mName;

        private AdSize(string name) { mName = name; }

        public override string ToString() { return mName; }
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        private readonly List<string> mTestDevices;

        private AdRequest(List<string> testDevices) { mTestDevices = testDevices; }

        public override string ToString() { return "test devices " + string.Join(", ", mTestDevices); }

        public class Builder
        {
            private readonly List<string> mTestDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                mTestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() { return new AdRequest(new List<string>(mTestDevices)); }
        }
    }

    public class BannerView
    {
        private readonly string mAdUnitId;
        private readonly AdSize mSize;
        private readonly AdPosition mPosition;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            mAdUnitId = adUnitId;
            mSize = size;
            mPosition = position;
        }

        /// <summary>
        /// Raises no load or failure event, unlike the real BannerView, which reports when the
        /// request ends.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ads: banner " + mAdUnitId + " " + mSize + " at " + mPosition + " requested (" + request + ")");
        }
    }
}
