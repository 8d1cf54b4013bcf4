/*
 * Shows and hides the difficulty picker and applies the choice. When the difficulty event opens
 * it, it shows the team level and, unless enableTest is set, locks or unlocks the hard buttons. A
 * closing event only switches the background. The choice buttons set Manager.difficultyLevel from
 * 0 to 3 and then call MenuManager.OnDifficulty(false); ChestRewardButton listens to that same
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultySelector : MonoBehaviour
{
    public bool enableTest;

    public GameObject group;
    public Image backGround;
    private Image difficultyIcon;
    public Text teamLevelText;

    public Button hardButton1;
    public Button hardButton2;

    public GameObject lock1;
    public GameObject lock2;

    public GameObject tip1;
    public GameObject tip2;

    void Awake()
    {

    }

    void OnEnable()
    {
        MenuManager._difficulty += new MenuManager.DifficultyHandler(Handle_difficulty);
        MenuManager._openLevel += new MenuManager.OpenLevel(Handle_openLevel);
    }

    void Handle_openLevel()
    {
        if (Manager.TargetLevel > 5)
            return;
    }

    void Handle_difficulty(bool isOpen)
    {
        if (isOpen)
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
            // The label text is built from TeamLevelManager.teamLevel on each open.
            teamLevelText.text = "队伍等级 " + TeamLevelManager.teamLevel;
            int teamLevel = TeamLevelManager.teamLevel;
            // With enableTest set, the hard buttons, locks and tips keep whatever state they
            // already had.
            if (!enableTest)
            {
                // Example: team level 30 unlocks the first hard button but keeps the second
                // locked, with its tip shown.
                if (teamLevel >= 20)
                {
                    hardButton1.enabled = true;
                    lock1.SetActive(false);
                }
                else
                {
                    hardButton1.enabled = false;
                    lock1.SetActive(true);
                }

                if (teamLevel >= 45)
                {
                    hardButton2.enabled = true;
                    lock2.SetActive(false);
                }
                else
                {
                    hardButton2.enabled = false;
                    lock2.SetActive(true);
                }

                // Each tip follows its lock.
                tip1.SetActive(lock1.activeSelf);
                tip2.SetActive(lock2.activeSelf);
            }
        }
        else
        {
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0));
        }
        // The group follows the event in both branches.
        group.SetActive(isOpen);
    }

    void OnDisable()
    {
        MenuManager._difficulty -= new MenuManager.DifficultyHandler(Handle_difficulty);
        MenuManager._openLevel -= new MenuManager.OpenLevel(Handle_openLevel);
    }

    public void NormalButton()
    {
        // 0 means normal and the hard buttons set 1 to 3; ChestRewardButton builds its saved keys
        // from this value.
        Manager.difficultyLevel = 0;
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2, false, 0);
    }

    public void Hard1Button()
    {
        Manager.difficultyLevel = 1;
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2, false, 0);
    }

    public void Hard2Button()
    {
        Manager.difficultyLevel = 2;
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2, false, 0);
    }

    public void Hard3Button()
    {
        // No team-level lock is applied to this button here.
        Manager.difficultyLevel = 3;
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("CharacterButton", 0.75f, 2, false, 0);
    }

    public void CloseButton()
    {
        // Closing leaves Manager.difficultyLevel as it was.
        MenuManager.OnDifficulty(false);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
    }
}
