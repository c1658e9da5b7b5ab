/*
 * Handles a tap on the reward-doubling button. It first checks for a connection and a loaded
 * rewarded video for the doubleBonus placement, then shows the ad. When the ad completes, it runs
 * the last battle's result handler again with a multiplier of 2. The handler stored in
 * StaticBattleGenerator.LastResult.StartParams is reversed before it is executed again. Afterwards
 * the root UI is toggled, this button hides itself and the configured objects are swapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleGenerator
{
    /// <summary>
    /// Кнопка удвоения награды просмотром рекламы
    /// </summary>
    public class BtnDoubleGoldForAds : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            // Each failed check shows a localized dialog and returns without showing an ad.
            if (!AdsManager.IsInternetConection())
            {
                MessagesManager.ShowDialog(XLocalization.Get("internetErrorTitle"), XLocalization.Get("in-apps-internet-description"));
                return;
            }

            if (!AdsManager.IsReadyRewardedVideoStatic(PrilaVo.AdvertisingManager.UnityPlacementIDs.doubleBonus))
            {
                MessagesManager.ShowDialog(XLocalization.Get("in-apps-ad-not-found"), XLocalization.Get("in-apps-ad-not-found-description"));
                return;
            }
            AdsManager.Instance.ShowRewardedVideo(OnAdsCompleted, PrilaVo.AdvertisingManager.UnityPlacementIDs.doubleBonus);
        }

        /// <summary>
        /// Runs only as the completion callback passed to ShowRewardedVideo in OnPointerUp.
        /// </summary>
        private void OnAdsCompleted()
        {
            MediatorUnityAnalytics.SendEvent("RV_doubleBonus", AnalyticEventOnBtnUp.dictionryForAnalityc);
            // Reverse runs before the multiplier changes, so that Execute applies the result to
            // the same LastResult once more with RewardMultiplier set to 2.
            BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.Reverse();
            BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.RewardMultiplier = 2;
            BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.Execute(BattleGenerator.StaticBattleGenerator.LastResult);
            // Deactivating and reactivating the root reruns OnEnable on its active children, so
            // displays such as the gold texts read the updated handler.
            transform.root.gameObject.SetActive(false);
            transform.root.gameObject.SetActive(true);
            // Hiding this button keeps the reward from being doubled a second time on this screen.
            gameObject.SetActive(false);
            for (int i = 0; i < _showObjs.Length; i++)
            {
                _showObjs[i].SetActive(true);
            }
            for (int i = 0; i < _hideObjs.Length; i++)
            {
                _hideObjs[i].SetActive(false);
            }
        }


        [SerializeField]
        private GameObject[] _showObjs = new GameObject[0];
        [SerializeField]
        private GameObject[] _hideObjs = new GameObject[0];
    }
}
