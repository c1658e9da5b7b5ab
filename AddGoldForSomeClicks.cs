/*
 * Grants gold after a ten-press gesture. Nine presses, each within 1.5 s of the previous one, are
 * followed by a tenth press held for more than one second. OnPointerDown counts presses and
 * restarts the Reset timer. OnPointerUp zeroes the count if the tenth press is released early.
 * Update pays out 10000 gold and saves once the tenth press outlasts its deadline.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AddGoldForSomeClicks : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private int _clicksCounter;

    /// <summary>
    /// Time after which a held tenth press counts as complete, set to one second after the latest
    /// press.
    /// </summary>
    private float _clickPushingCompliteTime;
    private float _clicksResetTime = 1.5f;
    private float _timeLastPushing = 1.0f;

    void Start()
    {
        
    }

    void Update()
    {
        // Requires exactly ten presses, so an eleventh press before the payout (count 11) never
        // pays out.
        if (_clicksCounter == 10 && Time.time > _clickPushingCompliteTime)
        {
            _clicksCounter = 0;

            GameData.GetGameData().CurrentGold += 10000;
            GameData.GetGameData().Save();
        }
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        if(_clicksCounter == 10)
        {
            _clicksCounter = 0;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _clicksCounter++;

        _clickPushingCompliteTime = Time.time + _timeLastPushing;

        // Restarting the timer means Reset only fires after 1.5 s with no new press.
        CancelInvoke("Reset");
        Invoke("Reset", _clicksResetTime);

        Debug.Log(_clicksCounter);
    }


    void Reset()
    {
        _clicksCounter = 0;
    }
}
