/*
 * Restarts a battle from the result screen, optionally behind a rewarded video for the againStory
 * placement. With _showAds off, the restart runs straight away. A surviving player gets the battle
 * one before the current index, and otherwise the current battle is replayed.
 */
using UnityEngine;
using BattleGenerator;
using UnityEngine.EventSystems;
namespace BattleGenerator
{
    public class ResultBtnRestart : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            if (_showAds)
            {
                if (!AdsManager.IsInternetConection())
                {
                    MessagesManager.ShowDialog(XLocalization.Get("internetErrorTitle"), XLocalization.Get("in-apps-internet-description"));
                    return;
                }

                if (!AdsManager.IsReadyRewardedVideoStatic(PrilaVo.AdvertisingManager.UnityPlacementIDs.againStory))
                {
                    MessagesManager.ShowDialog(XLocalization.Get("in-apps-ad-not-found"), XLocalization.Get("in-apps-ad-not-found-description"));
                    return;
                }
                AdsManager.Instance.ShowRewardedVideo(OnAdsCompleted, PrilaVo.AdvertisingManager.UnityPlacementIDs.againStory);
            }
            else OnAdsCompleted();
        }

        private void OnAdsCompleted()
        {
            // This event is sent even when no ad was shown.
            MediatorUnityAnalytics.SendEvent("RV_againStory", AnalyticEventOnBtnUp.dictionryForAnalityc);
            if (StaticBattleGenerator.LastResult.IsPlayerAlive)
            {
                // With the player alive, offset -1 picks the battle before the current index,
                // clamped at 0 and ignored after the story; GameData is unloaded first.
                GameData.Unload();
                TournamentAdapterStatic.GetCurrentBattle(-1).Start(true);
            }
            else
            {
                // The bool passed to Start matches whether the player survived.
                TournamentAdapterStatic.GetCurrentBattle().Start(false);
            }
        }

        [SerializeField]
        private bool _saveGold;
        [SerializeField]
        private bool _showAds = true;
    }
}
