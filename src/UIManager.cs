/*
 * Singleton HUD controller that other scripts reach through Instance to show crystal count,
 * current magic type and health. Its button handlers forward pause, restart, next-level and quit
 * requests to GameManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    [Header("UI Elements")]
    public TextMeshProUGUI crystalCountText;
    public TextMeshProUGUI magicTypeText;
    public Image[] magicTypeIcons;
    public GameObject pauseMenu;
    public GameObject levelCompletePanel;
    [Header("Health UI")]
    public Image[] healthIcons;
    private void Awake()
    {
        // The first instance keeps the static slot; any later copy destroys its whole GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void UpdateCrystalCount(int count)
    {
        crystalCountText.text = $"Crystals: {count}";
    }

    public void UpdateMagicType(int magicType)
    {
        string[] magicNames = { "Fire", "Ice", "Lightning" };
        magicTypeText.text = $"Magic: {magicNames[magicType]}";
        
        // Aktif sihri vurgula
        for (int i = 0; i < magicTypeIcons.Length; i++)
        {
            // The selected icon turns white and every other icon gray.
            magicTypeIcons[i].color = (i == magicType) ? Color.white : Color.gray;
        }
    }

    public void UpdateHealth(int currentHealth, int maxHealth)
    {
        for(int i = 0; i < healthIcons.Length; i++)
        {
            // Shows the first currentHealth icons; 2 health with 3 icons leaves icons 0 and 1
            // visible and hides icon 2.
            healthIcons[i].enabled = i < currentHealth;
        }
    }

    public void ShowPauseMenu(bool show)
    {
        pauseMenu.SetActive(show);
    }

    public void ShowLevelComplete()
    {
        levelCompletePanel.SetActive(true);
    }

    public void ResumeGame()
    {
        GameManager.Instance.TogglePause();
    }

    public void RestartLevel()
    {
        GameManager.Instance.RestartLevel();
    }

    public void NextLevel()
    {
        GameManager.Instance.LoadNextLevel();
    }

    public void QuitGame()
    {
        GameManager.Instance.QuitGame();
    }
}
