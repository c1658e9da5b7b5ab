/*
 * Shows the icon for the current league shifted by _offset, clamped into the icon array so later
 * leagues reuse the last icon.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    /// <summary>
    /// Иконки для турнирной лиги
    /// </summary>
    public class TournamentLigaShowIcon : MonoBehaviour
    {
        void OnEnable()
        {
            int curLigaNum = TournamentAdapterStatic.GetCurrentLigaNum() + _offset;
            GetComponent<UnityEngine.UI.Image>().sprite = _icons[Mathf.Clamp(curLigaNum, 0, _icons.Length - 1)];
            // From the last icon on, the tint comes from the saved key afterStoryColor plus
            // _offset, matching the afterStoryColor0 and afterStoryColor1 keys rotated on each
            // league rollover.
            if (curLigaNum >= _icons.Length - 1) 
            GetComponent<UnityEngine.UI.Image>().color = _colors[PlayerPrefs.GetInt("afterStoryColor" + _offset, 0)];
        }
        [SerializeField]
        private Sprite[] _icons = new Sprite[3];
        [SerializeField]
        private Color[] _colors;
        [SerializeField]
        private int _offset;
    }
}
