/*
 * Offers a rewarded video for the getMaxReward placement that re-applies the last battle's result
 * with RewardForAllEnemies set. OnPointerUp checks the connection and ad readiness. The completion
 * callback then reverses the stored handler, sets the flag and executes it again on LastResult.
 * Both OnEnable and the callback swap _objectForHide for _objectForShow and move _objectForMove
 * onto this button's position. OnEnable does this up front when KillingCount already equals
 * EnemiesCount.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace BattleGenerator
{
    public class BtnMaxGoldForAds : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!AdsManager.IsInternetConection())
            {
                MessagesManager.ShowDialog(XLocalization.Get("internetErrorTitle"), XLocalization.Get("in-apps-internet-description"));
                return;
            }

            if (!AdsManager.IsReadyRewardedVideoStatic(PrilaVo.AdvertisingManager.UnityPlacementIDs.getMaxReward))
            {
                MessagesManager.ShowDialog(XLocalization.Get("in-apps-ad-not-found"), XLocalization.Get("in-apps-ad-not-found-description"));
                return;
            }
            AdsManager.Instance.ShowRewardedVideo(OnAdsCompleted, PrilaVo.AdvertisingManager.UnityPlacementIDs.getMaxReward);
        }

        private void OnEnable()
        {
            // Equal counts mean every enemy was killed, so the swapped-in state is shown as soon
            // as the screen opens.
            if(BattleGenerator.StaticBattleGenerator.LastResult.KillingCount == BattleGenerator.StaticBattleGenerator.LastResult.StartParams.EnemiesCount)
            {
                // Only _objectForHide is null-checked; the other two references are used whenever
                // it is set.
                if (_objectForHide != null)
                {
                    _objectForHide.SetActive(false);
                    _objectForShow.SetActive(true);
                    _objectForMove.position = transform.position;
                }
            }
        }

        private void OnAdsCompleted()
        {
            MediatorUnityAnalytics.SendEvent("RV_getMaxReward", AnalyticEventOnBtnUp.dictionryForAnalityc);
            // The handler is reversed first so that Execute applies the result once with
            // RewardForAllEnemies on.
            BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.Reverse();
            BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.RewardForAllEnemies = true;
            BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.Execute(BattleGenerator.StaticBattleGenerator.LastResult);
            // Toggling the root reruns OnEnable across the result screen, including this
            // component's own, so the displayed totals refresh.
            transform.root.gameObject.SetActive(false);
            transform.root.gameObject.SetActive(true);
            if (_objectForHide != null)
            {
                _objectForHide.SetActive(false);
                _objectForShow.SetActive(true);
                _objectForMove.position = transform.position;
            }
        }

        [SerializeField]
        private GameObject _objectForHide;
        [SerializeField]
        private GameObject _objectForShow;
        [SerializeField]
        private RectTransform _objectForMove;
    }
}
