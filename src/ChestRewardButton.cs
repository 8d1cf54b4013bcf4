/*
 * Controls a reward chest whose opened flag is saved per difficulty. The flag lives in
 * TactilePlayerData under the object name followed by Manager.difficultyLevel. Start shows the
 * open sprite and disables the button once the flag is set. Otherwise it shows the closed chest,
 * dimmed and disabled until lastLevel is cleared, then enabled with a pulsing glow. ButtonClick
 * saves the flag and switches to the open look. While enabled, a difficulty event with false
 * reruns Start shortly after, so the chest reflects the newly chosen difficulty.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;
using UnityEngine.EventSystems;

public class ChestRewardButton : MonoBehaviour 
{
    public LevelButton lastLevel;
	public Image line;
	private Image chest;
    public Transform glow;

    void Awake()
    {
        chest = GetComponent<Image>();
    }

	void OnEnable () 
	{
        MenuManager._difficulty += new MenuManager.DifficultyHandler(Handle_difficulty);
	}

    void Handle_difficulty(bool isOpen)
    {
        if (!isOpen)
        {
            // Start is invoked by name after 0.01 s; DifficultySelector sets
            // Manager.difficultyLevel before it calls MenuManager.OnDifficulty(false).
            Invoke("Start", 0.01f);
        }
    }

    void OnDisable()
    {

        MenuManager._difficulty -= new MenuManager.DifficultyHandler(Handle_difficulty);
    }

    void Start() 
    {
        // Full colors unless the locked branch below dims them, as after a difficulty change.
        chest.color = line.color = Color.white;
        // Key example: an object named Chest3 on difficulty 1 reads Chest31; only a value of 0 is
        // treated as not opened.
        if(TactilePlayerData.GetInt(gameObject.name + Manager.difficultyLevel.ToString()) == 0){
            SlashTools.SetSprite(chest, "SmallChest");
            if (!lastLevel.infos.IsClear())
            {
                Color c = Color.white;
                c.a = 0.75f;
                chest.color = c;
                c.a = 0.5f;
                line.color = c;
                GetComponent<Button>().enabled = false;
                if (glow)
                {
                    glow.gameObject.SetActive(false);
                }
            }else{
                if(glow){
                    glow.gameObject.SetActive(true);
                    // The old tween is killed and the scale reset first, so repeated Start calls
                    // do not stack endless 1.3x yoyo tweens.
                    HOTween.Kill(glow);
                    glow.transform.localScale = Vector3.one;
                    HOTween.To(glow, 1, new TweenParms().Prop("localScale",Vector3.one * 1.3f).Loops(-1, LoopType.Yoyo));
                }
                GetComponent<Button>().enabled = true;
            }
        }else{
            SlashTools.SetSprite(chest, "SmallChestOpen");
            GetComponent<Button>().enabled = false;
            if (glow)
            {
                glow.gameObject.SetActive(false);
            }
        }
    }

    public void ButtonClick()
    {
        SlashTools.SetSprite(chest, "SmallChestOpen");
        // Saving 1 under the same key makes later Start calls on this difficulty show the open
        // chest.
        TactilePlayerData.SetInt(gameObject.name + Manager.difficultyLevel.ToString(), 1);
        GetComponent<Button>().enabled = false;
        if (glow)
        {
            glow.gameObject.SetActive(false);
        }
    }
   
}
