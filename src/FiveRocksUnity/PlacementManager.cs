/*
 * Keeps one Tapjoy placement per name, requests its content, shows it when asked and reacts to the
 * SDK's static placement, offer and video events. Fetch creates and requests a placement and
 * records it in the placements map; when the request succeeds and ShowOnReady was set, the same
 * show path used by Show runs at once. Show picks the first listed name whose content is ready,
 * optionally asking for confirmation first. Dismissal and a failed request both go to Finish,
 * which fires the stored callback and then either re-requests the placement or drops it from the
 * map.
 */
using System.Collections.Generic;
using TapjoyUnity;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;

namespace FiveRocksUnity
{
    // プレイスメント
    public class PlacementManager : MonoAutoSingleton<PlacementManager>
    {
        /// <summary>
        /// Per-name record: the live placement, whether to show as soon as its request succeeds,
        /// whether to re-request after it closes, and the callback that Finish invokes.
        /// </summary>
        public class PlacementInfo
        {
            public TJPlacement Placement;
            public bool ShowOnReady;
            public bool AutoFetch;
            public Action<bool> OnFinish;
        }

        /// <summary>
        /// Keyed by the name passed to Fetch; a second Fetch with the same name replaces the
        /// earlier record together with its callback.
        /// </summary>
        private Dictionary<string, PlacementInfo> placements = new Dictionary<string, PlacementInfo>();

        /// <summary>
        /// Handlers are attached to static SDK events here, so events raised before Start runs are
        /// not routed to this object; DontDestroyOnLoad keeps the object and its subscriptions
        /// alive across scene loads.
        /// </summary>
        public void Start()
        {
            DontDestroyOnLoad(this.gameObject);
            TJPlacement.OnRequestSuccess += OnRequestSuccess;
            TJPlacement.OnRequestFailure += OnRequestFailure;
            TJPlacement.OnContentReady += OnContentReady;
            TJPlacement.OnContentShow += OnContentShow;
            TJPlacement.OnContentDismiss += OnContentDismiss;
            TJPlacement.OnRewardRequest += OnRewardRequest;
            TJPlacement.OnPurchaseRequest += OnPurchaseRequest;
            Tapjoy.OnOffersResponse += OnOffersResponse;
            Tapjoy.OnOffersResponseFailure += OnOffersResponseFailure;
            Tapjoy.OnVideoComplete += OnVideoComplete;
            Tapjoy.OnVideoError += OnVideoError;
        }

        public void DoFetch(string name, bool showOnReady, bool autoFetch)
        {
            Configure.Log("Tapjoy.Log", "placement fetch " + name);
            var placement = TJPlacement.CreatePlacement(name);
            placement.RequestContent();
            // The record is stored under the name, and OnRequestSuccess later finds it through the
            // placement's name.
            this.placements[name] = new PlacementInfo { Placement = placement, ShowOnReady = showOnReady, AutoFetch = autoFetch };
        }

        public bool DoShow(string[] names, Action<bool> callback = null)
        {
            Configure.Log("Tapjoy.Log", "placement show " + string.Join(",", names));
            foreach (var name in names)
            {
                PlacementInfo info;
                if (this.placements.TryGetValue(name, out info))
                {
                    // The callback is attached before the readiness check, so a listed placement
                    // that is not ready still keeps it, and a later Finish for that name will
                    // invoke it.
                    info.OnFinish = callback;
                    // The TapjoyTestPlacement config flag skips both the availability and the
                    // ready checks.
                    if (Configure.GetBool("TapjoyTestPlacement", false) || (info.Placement.IsContentAvailable() && info.Placement.IsContentReady()))
                    {
                        // A non-empty config value selects the string-table keys for a yes/no
                        // dialog; button 0 shows the content, and any other button detaches the
                        // callback before reporting false, so Finish will not call it a second
                        // time.
                        var dialog_ids = Configure.Get("TapjoyPlacementDialog." + name.ToUpperInvariant(), null);
                        if (!string.IsNullOrEmpty(dialog_ids))
                        {
                            CommonDialog.Instance.Open2(StringManager.GetString("System:TAPJOY_DIALOG_" + dialog_ids + "_TITLE"),
                                StringManager.GetString("System:TAPJOY_DIALOG_" + dialog_ids),
                                i => { if (i == 0) info.Placement.ShowContent(); else { info.OnFinish = null; if (callback != null) callback(false); } },
                                "はい", "いいえ", null);
                        }
                        else
                        {
                            info.Placement.ShowContent();
                        }
                        // Returns true as soon as the first eligible name is handled, even if the
                        // user later declines the dialog; the remaining names are not tried.
                        return true;
                    }
                }
            }
            // Reached when no listed name is both registered and ready; the callback gets false at
            // once.
            if (callback != null)
                callback(false);
            return false;
        }

        public bool DoIsAvailable(string name)
        {
            PlacementInfo info;
            // Unlike DoShow, this checks only IsContentReady and ignores the test flag.
            return this.placements.TryGetValue(name, out info) && info.Placement != null && info.Placement.IsContentReady();
        }

        public void Finish(string name)
        {
            Configure.Log("Tapjoy.Log", "placement closed " + name);
            PlacementInfo info;
            if (this.placements.TryGetValue(name, out info))
            {
                // OnFinish always receives false here; nothing in this class passes true.
                if (info.OnFinish != null)
                    info.OnFinish(false);
                // With AutoFetch the record stays and gets a fresh placement for the next show;
                // otherwise the record is removed.
                if (info.AutoFetch)
                {
                    info.Placement = TJPlacement.CreatePlacement(name);
                    info.Placement.RequestContent();
                    info.OnFinish = null;
                }
                else
                {
                    this.placements.Remove(info.Placement.GetName());
                }
            }
        }

        private void OnRequestSuccess(TJPlacement placement)
        {
            Configure.Log("Tapjoy.Log", "placement request success " + placement.GetName());
            PlacementInfo info;
            if (this.placements.TryGetValue(placement.GetName(), out info) && info.ShowOnReady)
            {
                // Shows through DoShow with no callback, so nothing is told about the outcome.
                DoShow(new string[] { placement.GetName() });
            }
        }

        private void OnRequestFailure(TJPlacement placement, string err)
        {
            Configure.Log("Tapjoy.Log", "placement request failure " + placement.GetName());
            // A failed request is handled like a close: the callback gets false and the placement
            // is re-requested or dropped.
            Finish(placement.GetName());
        }

        private void OnContentReady(TJPlacement placement)
        {
            Configure.Log("Tapjoy.Log", "placement content ready " + placement.GetName());
        }

        private void OnContentShow(TJPlacement placement)
        {
        }

        private void OnContentDismiss(TJPlacement placement)
        {
            Finish(placement.GetName());
        }

        private void OnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
        {
            Configure.Log("Tapjoy.Log", "placement reward request " + placement.GetName());
            // The reward is granted by the game's server: the request id, token, item id and
            // quantity are sent, and request.Completed() is called only after a response arrives.
            JObject json = new JObject();
            json.Add("request_id", request.requestID);
            json.Add("token", request.token);
            json.Add("item_id", itemId);
            json.Add("quantity", quantity);
            WebApiManager.instance.Request("user/placement_reward", json, (res) =>
                {
                    CommonDialog.Instance.Open((string)res["title"], (string)res["message"], null, "閉じる");
                    request.Completed();
                    // The home screen refresh runs only while the home scene is loaded.
                    if (Application.loadedLevelName == "02_Home")
                    {
                        HomeManager.instance.UpdateUserAllForce();
                    }
                }, null);
        }

        private void OnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
        {
            Configure.Log("Tapjoy.Log", "placement purchase request " + placement.GetName());
        }

        private void OnOffersResponse()
        {
            // The refresh runs only when a home manager instance exists.
            if (HomeManager.HasInstance)
            {
                HomeManager.instance.UpdateUserAllForce();
            }
        }

        private void OnOffersResponseFailure(string errorMessage)
        {
            Debug.LogError("Tapjoy.OnOffersFailure: " + errorMessage);
        }

        private void OnVideoComplete()
        {
            Configure.Log("Tapjoy.Log", "placement video completed");
            // 即反映処理
            if (Application.loadedLevelName == "02_Home")
            {
                HomeManager.instance.UpdateUserAllForce();
            }
        }

        private void OnVideoError(string errorMessage)
        {
            Configure.Log("Tapjoy.Log", "placement video error. " + errorMessage);
        }

        public static void Fetch(string name, bool showOnReady = false, bool autoFetch = false)
        {
            // The static wrappers all go through the singleton instance; the single-name Show
            // wraps the name in a one-element array.
            MonoAutoSingleton<PlacementManager>.instance.DoFetch(name, showOnReady, autoFetch);
        }

        public static bool Show(string name, Action<bool> callback = null)
        {
            return MonoAutoSingleton<PlacementManager>.instance.DoShow(new string[] { name }, callback);
        }

        public static bool Show(string[] names, Action<bool> callback = null)
        {
            return MonoAutoSingleton<PlacementManager>.instance.DoShow(names, callback);
        }

        public static bool IsAvailable(string name)
        {
            return MonoAutoSingleton<PlacementManager>.instance.DoIsAvailable(name);
        }
    }
}
