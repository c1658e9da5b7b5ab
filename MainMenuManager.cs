/*
 * Loads the player character at a spawn point and switches the main menu among four panels. Awake
 * publishes the static Instance, saves the game data, then places the character. Each public On...
 * method passes one MainMenuState to a single switch that sets the visibility of all four panels.
 */
using UnityEngine;



public class MainMenuManager : MonoBehaviour
{
    [SerializeField]
    Transform _playerSpawnPoint;

    [SerializeField]
    private GameObject _mainMenu;
    [SerializeField]
    private GameObject _fightPit;
    [SerializeField]
    private GameObject _armory;
    [SerializeField]
    private GameObject _preferences;

    /// <summary>
    /// Set in Awake, so it refers to whichever MainMenuManager woke last.
    /// </summary>
    public static MainMenuManager Instance;

    public enum MainMenuState
    {
        inMainMenu = 0,
        toFightPit = 1,
        toArmory = 2,
        toPreferences = 3
    }

    void Awake()
    {
        Instance = this;
        // The save runs before CharacterUpdate, so the character is loaded after the data is
        // written.
        GameData.GetGameData().Save();
        CharacterUpdate();
    }

    /// <summary>
    /// Public, so it can be called again later; it reads the spawn point's position and rotation at
    /// call time.
    /// </summary>
    public void CharacterUpdate()
    {
        StaticCharacterCustomizator.LoadCharOnScene(_playerSpawnPoint.position, _playerSpawnPoint.rotation);
    }
    
    void Start()
    {
    }
    public void OnMainMenu()
    {
        ChangeMainMenuState(MainMenuState.inMainMenu);
    }

    public void OnFightPit()
    {
        ChangeMainMenuState(MainMenuState.toFightPit);
    }

    public void OnArmory()
    {
        ChangeMainMenuState(MainMenuState.toArmory);
    }

    public void OnPreferences()
    {
        ChangeMainMenuState(MainMenuState.toPreferences);
    }

    /// <summary>
    /// Exactly one of the four panels stays active for each state.
    /// </summary>
    private void ChangeMainMenuState(MainMenuState state)
    {
        // A MainMenuState value outside the four named ones matches no case and leaves every panel
        // as it was.
        switch (state)
        {
            case MainMenuState.inMainMenu:
                _mainMenu.SetActive(true);
                _fightPit.SetActive(false);
                _armory.SetActive(false);
                _preferences.SetActive(false);
                break;
            case MainMenuState.toFightPit:
                _mainMenu.SetActive(false);
                _fightPit.SetActive(true);
                _armory.SetActive(false);
                _preferences.SetActive(false);
                break;
            case MainMenuState.toArmory:
                _mainMenu.SetActive(false);
                _fightPit.SetActive(false);
                _armory.SetActive(true);
                _preferences.SetActive(false);
                break;
            case MainMenuState.toPreferences:
                _mainMenu.SetActive(false);
                _fightPit.SetActive(false);
                _armory.SetActive(false);
                _preferences.SetActive(true);
                break;
        }
    }
}
