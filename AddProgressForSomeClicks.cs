/*
 * Raises game progress after a ten-press gesture, using the same counting as AddGoldForSomeClicks.
 * Nine presses, each within 1.5 s of the previous one, come first. A tenth press held past one
 * second then makes Update call IncreaseGameProgress(1) and save. Releasing the tenth press early,
 * or pausing 1.5 s between presses, zeroes the count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AddProgressForSomeClicks : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{

    private int _clicksCounter;

    private float _clickPushingCompliteTime;
    private float _clicksResetTime = 1.5f;
    private float _timeLastPushing = 1.0f;

    void Update()
    {
        if (_clicksCounter == 10 && Time.time > _clickPushingCompliteTime)
        {
            _clicksCounter = 0;
            // Adds one step of game progress, then the Save below writes it to the save file.
            BattleGenerator.TournamentAdapterStatic.IncreaseGameProgress(1);

            GameData.GetGameData().Save();

            // Deactivating and reactivating the object runs OnDisable and OnEnable on its
            // components and children, so any that read data in OnEnable pick up the new progress.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_clicksCounter == 10)
        {
            _clicksCounter = 0;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _clicksCounter++;

        _clickPushingCompliteTime = Time.time + _timeLastPushing;

        CancelInvoke("Reset");
        Invoke("Reset", _clicksResetTime);
    }
    
    void Reset()
    {
        _clicksCounter = 0;
    }
}
