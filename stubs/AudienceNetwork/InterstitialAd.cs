// Stand-in for Facebook's Audience Network SDK: an ad service, not rebuilt; a load answers on a later frame with a no-fill error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;

        private readonly string placementId;
        private AdAnswers answers;
        private bool disposed;

        public InterstitialAd(string placementId)
        {
            this.placementId = placementId;
        }

        // The object whose frames carry the service's answers.
        public void Register(GameObject gameObject)
        {
            answers = gameObject.GetComponent<AdAnswers>() ?? gameObject.AddComponent<AdAnswers>();
        }

        public void LoadAd()
        {
            if (disposed || answers == null) return;
            answers.Queue(this, Time.frameCount);
        }

        // Shows only a loaded ad; no load ever fills here, so nothing shows.
        public bool Show()
        {
            return false;
        }

        public void Dispose()
        {
            disposed = true;
        }

        internal void Answer()
        {
            if (disposed) return;
            if (InterstitialAdDidFailWithError != null) InterstitialAdDidFailWithError("No fill (" + placementId + ")");
        }
    }

    // Hidden helper on the registered object: each Update answers the loads made on an earlier frame.
    internal class AdAnswers : MonoBehaviour
    {
        private readonly List<KeyValuePair<InterstitialAd, int>> pending = new List<KeyValuePair<InterstitialAd, int>>();

        public void Queue(InterstitialAd ad, int frame)
        {
            pending.Add(new KeyValuePair<InterstitialAd, int>(ad, frame));
        }

        private void Update()
        {
            List<KeyValuePair<InterstitialAd, int>> due = pending.FindAll(p => p.Value < Time.frameCount);
            pending.RemoveAll(p => p.Value < Time.frameCount);
            foreach (KeyValuePair<InterstitialAd, int> p in due)
            {
                p.Key.Answer();
            }
        }
    }
}
