/*
 * The first instance stays shared, and later ones are destroyed. Escape pauses and resumes by
 * switching timeScale between 0 and 1 and showing or hiding the pause menu to match. The other
 * methods restart the level, load the next one or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TogglePause();
        }
    }

    public void TogglePause()
    {
        Time.timeScale = Time.timeScale == 0f ? 1f : 0f;
        UIManager.Instance.ShowPauseMenu(Time.timeScale == 0f);
    }

    public void RestartLevel()
    {
        // Resets timeScale first, so a level loaded from the pause menu does not start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void LoadNextLevel()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
