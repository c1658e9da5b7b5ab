/*
 * Announces a new league on the result screen. At start it picks a league sprite, and possibly a
 * cutscene, from saved progress, then fades and grows the image until it is destroyed. The first
 * completion of the whole story uses the last slot once, recorded in the StoryComplited pref.
 * Otherwise a sprite appears only when the current battle's arena differs from the previous
 * battle's. When no sprite applies, the object destroys itself at once.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    public class ResultNewLigaShower : MonoBehaviour
    {
        void Start()
        {
            _image = GetComponent<Image>();
            Sprite sprToSet = null;
            // The result is not used here; the call only reads the league state.
            TournamentAdapterStatic.GetCurrentLigaBattleIndex();
            // Progress 0 has no previous battle to compare with, so no sprite is chosen.
            if (GameData.GetGameData().CurrentProgress > 0)
            {
                if (GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length)
                {
                    if (PlayerPrefs.GetInt("StoryComplited", 0) == 0)
                    {
                        // The last slot serves for both the sprite and the cutscene, and the pref
                        // keeps this from repeating on later results.
                        sprToSet = _ligaSprites[_ligaSprites.Length - 1];
                        PlayerPrefs.SetInt("StoryComplited", 1);
                        if(_cutscenes[_ligaSprites.Length - 1] != null)
                        {
                            Instantiate(_cutscenes[_ligaSprites.Length - 1]);
                        }
                    }
                }
                else
                {
                    if (TournamentAsset.Instance.AllBattles[GameData.GetGameData().CurrentProgress].ArenaNum !=
                        TournamentAsset.Instance.AllBattles[GameData.GetGameData().CurrentProgress - 1].ArenaNum)
                    {
                        // ArenaNum is 1-based, so arena 2 maps to index 1 of _ligaSprites and
                        // _cutscenes.
                        sprToSet = _ligaSprites[TournamentAsset.Instance.AllBattles[GameData.GetGameData().CurrentProgress].ArenaNum - 1];
                        if(_cutscenes[TournamentAsset.Instance.AllBattles[GameData.GetGameData().CurrentProgress].ArenaNum - 1] != null)
                        {
                            Instantiate(_cutscenes[TournamentAsset.Instance.AllBattles[GameData.GetGameData().CurrentProgress].ArenaNum - 1]);
                        }
                    }
                }
            }
            _image.sprite = sprToSet;
            if (sprToSet == null)
            {
                Destroy(gameObject);
            }
            else _image.enabled = true;
        }

        void Update()
        {
            // Alpha follows _timer, which counts down from 2 in unscaled time, so the effect also
            // runs while the game is paused. Scale grows by one unit per second, and the object is
            // destroyed once the timer drops below zero, about two seconds in.
            _image.color = new Color(1, 1, 1, _timer);
            _timer -= Time.unscaledDeltaTime;
            transform.localScale += Vector3.one * Time.unscaledDeltaTime;
            if (_timer < 0)
            {
                Destroy(gameObject);
            }
        }

        [SerializeField]
        private Sprite[] _ligaSprites = new Sprite[4];
        [SerializeField]
        private Transform[] _cutscenes = new Transform[4];
        private Image _image;
        private float _timer = 2f;
    }
}
