/*
 * Loads the scene at build index 5 when RestartTutorila is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialRestarter : MonoBehaviour
{
    public void RestartTutorila()
    {
        SceneManager.LoadScene(5);
    }
}
