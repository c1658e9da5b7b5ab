/*
 * Gives the player a club of appearance 7 when this button is released. OnPointerUp reloads the
 * game data and searches the purchased items for that weapon. If it is owned, it is equipped at
 * once. Otherwise it is bought for 120 gold or, with less gold, unlocked by a rewarded video whose
 * completion callback grants it. Both paths end in OnMaceBayed, which swaps the window's objects,
 * replaces the equipped melee weapon and saves. The wpn field carries the weapon from the tap to
 * that callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DZ_RPG_Engine;
namespace BattleGenerator
{
    public class OnFailNWBuyMace : MonoBehaviour, IPointerUpHandler
    {
        void Start()
        {
        }

        void Update()
        {
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // The data is reloaded so that an earlier purchase of the mace is found even if this
            // session's copy is stale.
            GameData.Unload();
            // wpn is cleared on each release, so a weapon found by an earlier tap is not reused.
            wpn = null;
            foreach (var item in GameData.GetGameData().GetPurchasedItems())
            {
                Weapon wp = item as Weapon;
                if (wp == null) continue;
                // The first purchased club with appearance 7 is taken.
                if (wp.Weapon_Type == WeaponType.Club && wp.Appearance == 7)
                {
                    wpn = wp;
                    break;
                }
            }
            if(wpn == null)
            {
                // The weapon is fetched before any payment, so the ad callback can add the same
                // object later.
                wpn = RPGObjectsAsset.Instance.GetWeapon(7, WeaponType.Club);
                // Example: 120 gold buys it and leaves 0, while 119 gold takes the ad path.
                if (GameData.GetGameData().CurrentGold >= 120)
                {
                    // The mace is granted for 120 gold here, or on the ad path once the ad is watched.
                    GameData.GetGameData().AddPurchasedItem(wpn);
                    GameData.GetGameData().CurrentGold -= 120;
                    MediatorUnityAnalytics.SendEvent("Help_window_with_Mace_Buy", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    OnMaceBayed();
                }
                else
                {
                    MediatorUnityAnalytics.SendEvent("Help_window_with_Mace_Ads", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    // If there is no connection or no ready video, a dialog is shown and nothing
                    // is granted.
                    if (!AdsManager.IsInternetConection())
                    {
                        MessagesManager.ShowDialog(XLocalization.Get("internetErrorTitle"), XLocalization.Get("in-apps-internet-description"));
                        return;
                    }

                    if (!AdsManager.IsReadyRewardedVideoStatic(PrilaVo.AdvertisingManager.UnityPlacementIDs.getItemMarket))
                    {
                        MessagesManager.ShowDialog(XLocalization.Get("in-apps-ad-not-found"), XLocalization.Get("in-apps-ad-not-found-description"));
                        return;
                    }
                    // wpn must still hold the weapon when OnAdsCompleted runs.
                    AdsManager.Instance.ShowRewardedVideo(OnAdsCompleted, PrilaVo.AdvertisingManager.UnityPlacementIDs.getItemMarket);
                }
            }
            else
            {
                // An owned weapon is equipped again without charging gold.
                MediatorUnityAnalytics.SendEvent("Help_window_with_Mace_Equip", AnalyticEventOnBtnUp.dictionryForAnalityc);
                OnMaceBayed();
            }
        }

        private void OnMaceBayed()
        {
            foreach (var item in _toHide)
            {
                item.SetActive(false);
            }
            foreach (var item in _toShow)
            {
                item.SetActive(true);
            }
            RPGGameObject meleeWeapon = null;
            foreach (var item in GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects)
            {
                // If several melee entries exist, the last one found is the one removed.
                if(item.UsedClosingType == CarringType.MeleeWeapon)
                {
                    meleeWeapon = item.CarredRPGGameObject;
                }
            }
            // The current melee weapon is unequipped before the mace is carried. It may be null
            // when no melee weapon is equipped.
            GameData.GetGameData().MainCharacter.ClosedOnHuman.Breake(meleeWeapon);
            GameData.GetGameData().MainCharacter.ClosedOnHuman.TryCarryObject(CarringType.MeleeWeapon, wpn);
            // Gold and purchase changes from either path are persisted here together with the new
            // equipment.
            GameData.GetGameData().Save();
        }

        private void OnAdsCompleted()
        {
            // When the ad path is taken, the player's remaining gold is set to zero.
            GameData.GetGameData().CurrentGold = 0;
            GameData.GetGameData().AddPurchasedItem(wpn);
            OnMaceBayed();
        }

        [SerializeField]
        private GameObject[] _toHide;
        [SerializeField]
        private GameObject[] _toShow;
        private Weapon wpn;
    }
}
