/*
 * Each frame, finds the RPG character behind the third-person controller's transform and shows its
 * endurance as the fill of this object's Image.
 */
using DZ_RPG_Engine;
using TPC_Controller;
using UnityEngine;
using UnityEngine.UI;

namespace AdapterRPGtoTPC
{
    public class StaminaBar : MonoBehaviour
    {

        private Image _image;
        void Start()
        {
            _image = GetComponent<Image>();
        }

        // Update is called once per frame
        void Update()
        {
            HumanCharacter hc = RPGGOTransformsManager.GetRPGGO( TPCStaticActionListner.TPCTransform) as HumanCharacter;
            // If the lookup yields no HumanCharacter, the bar keeps its previous fill.
            if (hc != null)
            {
                _image.fillAmount = hc.CurrentEndurence / hc.MaxEndurence;    
            }
            
        }
    }
}
