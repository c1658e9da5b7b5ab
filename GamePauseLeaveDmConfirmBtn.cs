/*
 * Confirms leaving a death match. It charges the current bet against gold, floors gold at zero and
 * saves. It then sends an analytics event named by the battle's difficulty and loads scene 0.
 */
using ArenaSelectionMenu;
using BattleGenerator;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GamePauseLeaveDmConfirmBtn : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        // Subtracting and then flooring can raise OnGoldChanged twice, first with the negative
        // balance and then with 0.
        GameData.GetGameData().CurrentGold -= DeathMatchSettings.CurrentBet;
        if (GameData.GetGameData().CurrentGold < 0)
        {
            GameData.GetGameData().CurrentGold = 0;
        }
        
        GameData.GetGameData().Save();
        
        
        // Difficulties other than 1, 2 or 3 keep this default name.
        string deathMatchName = "Menu_DM_low";
        switch (StaticBattleGenerator.CurrentBattleParams.ResultHandler.Difficulty)
        {
            case 1: deathMatchName = "Menu_DM_low"; break;
            case 2: deathMatchName = "Menu_DM_medium"; break;
            case 3: deathMatchName = "Menu_DM_high"; break;
        }
        
        MediatorUnityAnalytics.SendEvent(deathMatchName, AnalyticEventOnBtnUp.dictionryForAnalityc);

        SceneManager.LoadScene(0);
    }
}
