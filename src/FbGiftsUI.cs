/*
 * Lists pending Facebook app requests as gift items and lets the player accept them one at a time
 * or in batches. Awake loads the set of completed request ids and subscribes to request loading.
 * Each load filters SPFacebook's requests into pendingValidRequest, which drives the button
 * animation and the item rows. Accepting a Send-type request sends the same gift back, while a
 * Request-type request grants a reward locally. Either way CompleteRequest records the id and
 * deletes the request; completed ids are saved on destroy, and Reload reruns the filter after a
 * delay.
 */
using UnityEngine;
using System.Linq;
using System;
using Welrinor;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[Obsolete("No gifts from BBP onwards. Only is Blossom and BSM")]
public class FbGiftsUI : MonoBehaviour
{
    List<FB_AppRequest> pendingValidRequest = new List<FB_AppRequest>();
    /// <summary>
    /// Ids already handled, restored in Awake and saved in OnDestroy; any request whose id is in
    /// this set is filtered out.
    /// </summary>
    HashSet<string> completedRequests = new HashSet<string>();
    const string PP_KEY_COMPLETED_REQUESTS = "FbGiftsUI.CompletedRequests";

    public GameObject noGifts;
    public Transform prefabParent;
    public FbGiftItem giftItemPrefab;
    public Transform acceptParent, sendParent;
    public const int GIFT_GAP_HOURS = 10;//hours
    public const int GIFT_EXPIRY_HOURS = 168;//hours = 7 days
    List<FbGiftItem> giftItemList = new List<FbGiftItem>();
    public Animation giftButtonAnimator;

    void Awake()
    {
        // Removing the handler before adding it prevents a double subscription.
        SPFacebook.OnAppRequestsLoaded -= this.OnAppRequestsLoaded;
        SPFacebook.OnAppRequestsLoaded += this.OnAppRequestsLoaded;
        completedRequests = WelrinorJsonConvert.DeserializeObscuredPrefs<HashSet<string>>(PP_KEY_COMPLETED_REQUESTS, new HashSet<string>());
        giftItemPrefab.gameObject.SetActive(false);
        noGifts.SetActive(false);
    }

    void OnEnable()
    {
        // Rebuilds the list from the requests already loaded each time the panel is shown; the
        // result argument is not read.
        OnAppRequestsLoaded(null);
    }

    void OnDestroy()
    {
        ObscuredPrefs.SetString(PP_KEY_COMPLETED_REQUESTS, WelrinorJsonConvert.SerializeObject(completedRequests, string.Empty));
        // Cancels any pending Reload call tied to this object.
        LeanTween.cancel(gameObject);
        SPFacebook.OnAppRequestsLoaded -= this.OnAppRequestsLoaded;
    }

    private void OnAppRequestsLoaded(FB_Result dummy)
    {
        pendingValidRequest.Clear();
        foreach (var item in SPFacebook.Instance.AppRequests)
        {
            // Order matters here. IsValidGiftRequest checks that Object is non-null before
            // IsUniqueGiftRequest reads Object.Id. Uniqueness is tested only against requests
            // already added, so the first of several duplicates is kept.
            if (IsValidGiftRequest(item) && IsUniqueGiftRequest(item) && ValidTimedRequest(item))
            {
                pendingValidRequest.Add(item);
            }
        }
        CheckAnimator();
        InitializeUI();
    }

    public void CheckAnimator()
    {
        if (giftButtonAnimator != null)
        {
            if (pendingValidRequest.Count > 0)
            {
                giftButtonAnimator.Play();
            }
            else
            {
                giftButtonAnimator.Stop();
            }
        }
    }

    bool IsValidGiftRequest(FB_AppRequest request)
    {
        // This check also prunes: requests older than 168 hours are deleted as a side effect, even
        // when it is only called to filter.
        if (DateTime.UtcNow.Subtract(request.CreatedTime).TotalHours > GIFT_EXPIRY_HOURS)
        {
            request.Delete();
            return false;
        }
        if (completedRequests.Contains(request.Id))
        {
            return false;
        }
        return request.State == FB_AppRequestState.Pending && request.Object != null;
    }

    //to avoid having two gifts with the same friend and same type               
    bool IsUniqueGiftRequest(FB_AppRequest request)
    {
        foreach (var item in pendingValidRequest)
        {
            if (item.FromId == request.FromId && item.ActionType == request.ActionType && item.Object.Id == request.Object.Id && item.State == FB_AppRequestState.Pending)
            {
                return false;
            }
        }
        return true;
    }

    string GetRequestKey(FB_AppRequest request)
    {
        // The key joins object id, action type and sender id with dashes, so the cooldown applies
        // per friend, per gift and per action.
        return request.Object.Id + "-" + request.ActionType + "-" + request.FromId;
    }

    bool ValidTimedRequest(FB_AppRequest request)
    {
        // With no stored date, the default DateTime.MinValue passes. A request accepted 9 hours
        // ago fails, because 9 is not above 10.
        return DateTime.UtcNow.Subtract(WelrinorObscuredPrefs.GetDate(GetRequestKey(request), DateTime.MinValue)).TotalHours > GIFT_GAP_HOURS;
    }

    void SpawnGiftItems(int requests)
    {
        // The pool only grows; surplus items stay hidden by InitializeUI.
        if (requests <= giftItemList.Count)
        {
            return;
        }

        int variance = requests - giftItemList.Count;
        for (int i = 0; i < variance; ++i)
        {
            var item = Instantiate(giftItemPrefab);
            item.transform.SetParent(prefabParent, false);
            giftItemList.Add(item);
        }
    }

    void InitializeUI()
    {
        SpawnGiftItems(pendingValidRequest.Count);

        sendParent.gameObject.SetActive(false);
        acceptParent.gameObject.SetActive(false);
        foreach (var item in giftItemList)
        {
            item.gameObject.SetActive(false);
        }

        bool sendGiftsValid = false, acceptGiftsValid = false;
        // Indexing giftItemList by i works because SpawnGiftItems made it at least as long as the
        // pending list.
        for (int i = 0; i < pendingValidRequest.Count; ++i)
        {
            giftItemList[i].Initialize(pendingValidRequest[i], AcceptRequest);
            giftItemList[i].gameObject.SetActive(true);

            if (pendingValidRequest[i].ActionType == FB_RequestActionType.Send)
            {
                sendGiftsValid = true;
            }
            if (pendingValidRequest[i].ActionType == FB_RequestActionType.Request)
            {
                acceptGiftsValid = true;
            }
        }

        sendParent.gameObject.SetActive(sendGiftsValid);
        acceptParent.gameObject.SetActive(acceptGiftsValid);
        // The empty notice shows when no pending request is of Send or Request type.
        noGifts.SetActive(!sendGiftsValid && !acceptGiftsValid);
    }

    public void AwardGift(FB_AppRequest req)
    {
        GiftManager.Instance.GiveGift(GetReward(req));
    }

    GiftManager.GiftReward GetReward(FB_AppRequest req)
    {
        if (req.Object.Id == AppConfig.FB_GIFT_GEM_ID)
        {
            return new GiftManager.GiftReward(GiftManager.GiftType.GEMS, AppConfig.FB_GIFT_GEM_GIFT_VALUE, ReasonLabel.FbGifts);
        }
        else if (req.Object.Id == AppConfig.FB_GIFT_LIFE_ID)
        {
            return new GiftManager.GiftReward(GiftManager.GiftType.LIFE, AppConfig.FB_GIFT_LIFE_GIFT_VALUE, ReasonLabel.FbGifts);
        }
        // Unknown object ids fall back to the gem reward.
        return new GiftManager.GiftReward(GiftManager.GiftType.GEMS, AppConfig.FB_GIFT_GEM_GIFT_VALUE, ReasonLabel.FbGifts);
    }

    void AcceptRequest(FB_AppRequest req, Action<bool> onComplete = null)
    {
        // Rechecked because the request may have expired or been completed since its row was
        // built.
        if (!IsValidGiftRequest(req))
        {
            if (onComplete != null)
            {
                onComplete(false);
            }

            return;
        }

        if (req.ActionType == FB_RequestActionType.Send)
        {
            // For Send requests, onComplete and completion run only when the send result arrives;
            // a cancelled send or one with an error leaves the request pending.
            FbGiftManager.Instance.SendGift(req.Object.Id, req.FromId, (result) =>
            {
                bool success = string.IsNullOrEmpty(result.Error) && !result.Cancelled;

                if (onComplete != null)
                {
                    onComplete(success);
                }

                if (success)
                {
                    CompleteRequest(req);
                }
            });
        }
        else if (req.ActionType == FB_RequestActionType.Request)
        {
            AwardGift(req);

            if (onComplete != null)
            {
                onComplete(true);
            }

            CompleteRequest(req);
        }        

        // The cooldown date is stamped for any request that passed the validity check, right away
        // and without waiting for the send result.
        WelrinorObscuredPrefs.SetDate(GetRequestKey(req), DateTime.UtcNow);
    }       

    public void AcceptAwardGifts()
    {
        List<GiftManager.GiftReward> rewards = new List<GiftManager.GiftReward>();
        foreach (var item in pendingValidRequest)
        {
            // The batch paths complete requests but, unlike AcceptRequest, write no cooldown date;
            // Reload runs only when something was awarded.
            if (item.ActionType == FB_RequestActionType.Request && IsValidGiftRequest(item))
            {
                rewards.Add(GetReward(item));
                CompleteRequest(item);
            }
        }
        if (rewards.Count > 0)
        {
            GiftUI.Instance.GiveGifts(rewards);
            Reload();
        }
    }

    public void AcceptSendGifts()
    {
        List<string> gem = new List<string>();
        List<string> life = new List<string>();
        foreach (var item in pendingValidRequest)
        {
            if (item.ActionType == FB_RequestActionType.Send && IsValidGiftRequest(item))
            {
                // Requests with any other object id are completed without a gift being sent back.
                if (item.Object.Id == AppConfig.FB_GIFT_GEM_ID)
                {
                    gem.Add(item.FromId);
                }
                else if (item.Object.Id == AppConfig.FB_GIFT_LIFE_ID)
                {
                    life.Add(item.FromId);
                }
                CompleteRequest(item);
            }
        }
        if (gem.Count > 0)
        {
            // Senders are grouped so that each gift type goes out to all of them in one call.
            FbGiftManager.Instance.SendGift(AppConfig.FB_GIFT_GEM_ID, gem.ToArray(), null);
        }
        if (life.Count > 0)
        {
            FbGiftManager.Instance.SendGift(AppConfig.FB_GIFT_LIFE_ID, life.ToArray(), null);
        }
        Reload();
    }

    void CompleteRequest(FB_AppRequest req)
    {
        completedRequests.Add(req.Id);
        req.Delete();
    }

    void Reload(float delay = 1)
    {
        LeanTween.delayedCall(gameObject, delay, () =>
        {
            // Skips the reload if the component was destroyed before the delayed call fires.
            if (this != null)
            {
                OnAppRequestsLoaded(null);
            }
        });
    }
}
