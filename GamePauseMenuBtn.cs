/*
 * Handles the pause menu's leave button, choosing by the current battle parameters. With no battle
 * parameters it loads scene 0. In a story battle (GameProgress above 0) it sends a story analytics
 * event and loads scene 0. Otherwise, in a death match, it only hides and shows configured objects
 * instead of leaving.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GamePauseMenuBtn : MonoBehaviour, IPointerUpHandler
{
    [SerializeField]
    private GameObject[] _hideElements = new GameObject[0];
    
    [SerializeField]
    private GameObject[] _showElements = new GameObject[0];
    
    public void OnPointerUp(PointerEventData eventData)
    {

        if (BattleGenerator.StaticBattleGenerator.CurrentBattleParams == null)
        {
            SceneManager.LoadScene(0);
        }

        else if (BattleGenerator.StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress > 0)
        {
            OnUpStoryLogic();
        }
        else
        {
            OnUpDeathMatchLogic();
        }
    }

    void OnUpStoryLogic()
    {
        // The name uses the next progress step; for example CurrentProgress 4 sends
        // "Menu_Story_5".
        string battleName = "Menu_Story_" + (GameData.GetGameData().CurrentProgress + 1);
        MediatorUnityAnalytics.SendEvent(battleName, AnalyticEventOnBtnUp.dictionryForAnalityc);

        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Does not change scene; it only switches which configured objects are active.
    /// </summary>
    void OnUpDeathMatchLogic()
    {
        foreach (var element in _hideElements)
        {
            element.SetActive(false);
        }
            
        foreach (var element in _showElements)
        {
            element.SetActive(true);
        }
    }
}
