/*
 * Draws a pair of bars comparing the saved and current values of one stat from a
 * MainCharacteraramsDelta on this object or a parent. Every half second it sets each bar's fill to
 * value/max. It colours the bars by whether the current value is above, equal to or below the
 * saved one. It also reorders the bars so the longer one is drawn behind.
 */
using DZ_RPG_Engine;
using UnityEngine;
using UnityEngine.UI;

public class ShowerCharParamDelta : MonoBehaviour
{
    public enum CharParamTypes
    {
        strength,
        speed,
        armor
    }
    
    private MainCharacteraramsDelta _data;
    
    
    [SerializeField]
    private Image _saved;
    
    [SerializeField]
    private Image _current;
    
    [SerializeField]
    private CharParamTypes _paramType;
    
    [SerializeField]
    private Color _savedColor = new Color(0, 1, 1, 1);
    
    [SerializeField]
    private Color _savedColorUp = new Color(0, 1, 0, 1);
    
    [SerializeField]
    private Color _savedColorDown = new Color(1, 0, 0, 1);
    
    [SerializeField]
    private Color _plusColor = new Color(0, 0.5f, 0, 1);
    
    [SerializeField]
    private Color _minusColor = new Color(0.5f, 0, 0, 1);
    

    void Start()
    {
        // GetComponentInParent also checks this object. ReDraw skips drawing while no component is
        // found.
        _data = GetComponentInParent<MainCharacteraramsDelta>();
        InvokeRepeating("ReDraw", 0, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ReDraw()
    {
        if (_data == null)
        {
            return;
        }

        float saved = 0;
        float cur = 0;
        // Strength and armor use a scale of 10. Speed uses 1 because GetSpeed never exceeds 1.
        float max = 10;

        switch (_paramType)
        {
            case CharParamTypes.strength:
                saved = _data.SavedStrength;
                cur = _data.CurrentStrength;
                break;
            case CharParamTypes.speed:
                saved = _data.SavedSpeed;
                cur = _data.CurrentSpeed;
                max = 1;
                break;
            case CharParamTypes.armor:
                saved = _data.SavedArmor;
                cur = _data.CurrentArmor;
                break;

        }

        // Image clamps fillAmount to 0..1, so values above max show a full bar.
        _current.fillAmount = (cur / max);
        _saved.fillAmount = (saved / max);
        

        if (cur > saved)
        {
            _current.color = _plusColor;
            _saved.color = _savedColorUp;

            // The first sibling is drawn first in UI, so the longer current bar sits behind the
            // saved bar. For example, current 6 and saved 4 make the span from 0.4 to 0.6 show
            // _plusColor.
            _current.transform.SetSiblingIndex(0);
        }
        else
        {
            // Here the saved bar is at least as long, so it moves behind and its excess over the
            // current bar shows _minusColor.
            _saved.color = _minusColor;
            if (cur == saved)
            {
                _current.color = _savedColor;    
            }
            else
            {
                _current.color = _savedColorDown;    
            }
            _saved.transform.SetSiblingIndex(0);
        }
        
        
    }
}
