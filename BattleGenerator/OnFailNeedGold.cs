/*
 * On start, picks which offer to show after a loss, based on the player's purchases and gold
 * against a fixed price of 120. An owned club with appearance 7 shows only the equip button.
 * Otherwise a shortfall shows the ad button with the missing amount, and enough gold shows the buy
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleGenerator;
using DZ_RPG_Engine;

namespace BattleGenerator
{
    public class OnFailNeedGold : MonoBehaviour
    {
        void Start()
        {
            // Shortfall against 120: with 85 gold this is 35 and the ad branch is taken; with 150
            // it is -30 and the buy branch is taken.
            int goldMissedCount = 120 - GameData.GetGameData().CurrentGold;
            // The gold is read before Unload, while the purchase list below comes from
            // GameData.GetGameData() after it.
            GameData.Unload();
            foreach (var item in GameData.GetGameData().GetPurchasedItems())
            {
                Weapon wp = item as Weapon;
                if (wp == null) continue;
                if (wp.Weapon_Type == WeaponType.Club && wp.Appearance == 7)
                {
                    wpn = wp;
                    // The first matching club wins.
                    break;
                }
            }
            if (wpn != null)
            {
                _btnForAds.SetActive(false);
                _btnBuy.SetActive(false);
                _btnEquip.SetActive(true);
                _nededGoldObject.SetActive(false);
            }
            else if (goldMissedCount > 0)
            {
                _btnForAds.SetActive(true);
                _btnBuy.SetActive(false);
                _nededGoldObject.SetActive(true);
                _nededGoldText.text = "" + goldMissedCount;
            }
            else
            {
                _btnForAds.SetActive(false);
                _btnBuy.SetActive(true);
                _nededGoldObject.SetActive(false);
            }
        }

        private void Update()
        {
        }

        [SerializeField]
        private Text _nededGoldText;
        [SerializeField]
        private GameObject _nededGoldObject;
        [SerializeField]
        private GameObject _btnForAds;
        [SerializeField]
        private GameObject _btnEquip;
        [SerializeField]
        private GameObject _btnBuy;
        /// <summary>
        /// Set in Start only when a matching club is found; otherwise it stays null.
        /// </summary>
        private Weapon wpn;
    }
}
