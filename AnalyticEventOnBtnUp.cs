/*
 * Sends a named analytics event on pointer release. It can be limited to once per session by
 * disabling the component, or to once per user by a PlayerPrefs flag that OnEnable checks. The
 * Unity event system skips disabled components, so no further events are sent once it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class AnalyticEventOnBtnUp : MonoBehaviour, IPointerUpHandler
{
    /// <summary>
    /// Static parameter dictionary shared by every sender, including the pause menu buttons, which
    /// pass it with their own events.
    /// </summary>
    public static Dictionary<string, object> dictionryForAnalityc = new Dictionary<string, object>();

    [SerializeField] private bool _oncePerSession = false;
    [SerializeField] private bool _oncePerUser = false;

    [SerializeField] private string _eventName = "Open_Story";
    

    private void OnEnable()
    {
        if(_oncePerUser == true && PlayerPrefs.GetInt("AnaliticBlocking" + _eventName, 0) == 1)
        {
            this.enabled = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MediatorUnityAnalytics.SendEvent(_eventName, dictionryForAnalityc);

        if (_oncePerSession == true)
        {
            this.enabled = false;
        }

        if(_oncePerUser == true)
        {
            // The flag key combines a fixed prefix with the event name, so each event name is
            // blocked separately.
            PlayerPrefs.SetInt("AnaliticBlocking" + _eventName, 1);
            this.enabled = false;
        }
    }
}
