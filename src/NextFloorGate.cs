/*
 * Plays the gate transition between floors. When the level raises _showNextFloorButton,
 * NextFloorButton runs one second later and closes both gate halves and the floor number plate
 * over 0.3 seconds, which removes dead enemies. After a 1.5 second delay it slides them back to
 * their Awake positions and moves the level to the next floor. In endless levels it also shows and
 * counts the current step.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class NextFloorGate : MonoBehaviour {

	public Transform nextFloorButton;
	Vector3 buttonStartPos;

    /// <summary>
    /// Cleared by each _showNextFloorButton event and set once the tweens start, so repeated calls
    /// do nothing until the next event.
    /// </summary>
    bool isClick;


    public Transform gate_L;
    public Transform gate_R;
    Vector3 gate_L_Pos;
    Vector3 gate_R_Pos;

    public Transform floorNumGround;
    public Text floorNumText;
    Vector3 floorNumGroundStartPos;

    public Image backGround;

    public GameObject infinityBtnGroup;
    public Text stepText;
    void Awake()
    {
        // Start positions are captured before any tween moves these objects, and the reopening
        // tweens return to them.
        buttonStartPos = nextFloorButton.position;
        gate_L_Pos = gate_L.position;
        gate_R_Pos = gate_R.position;

        floorNumGroundStartPos = floorNumGround.position;

        infinityBtnGroup.SetActive(false);
       
        showInfinityStepTimes();
    }

	void OnEnable ()
	{
		// Subscribed here and removed in OnDisable, so a disabled gate does not react to the
		// event.
		Manager.Level._showNextFloorButton += Handle_showNextFloorButton;
	}
    void showInfinityStepTimes() 
    {
        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity)
        {
            stepText.text = "当前层数:" + PlayerData.getCurInfinityBattleStep();
        }
        else
        {
            stepText.gameObject.SetActive(false);
        }
    }
    void Handle_showNextFloorButton()
    {
        isClick = false;

        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity)
        {
            Invoke("NextFloorButton", 1.0f);
        }
        else
        {
            Invoke("NextFloorButton", 1.0f);
        }
	}
    void OnDisable()
    {
        Manager.Level._showNextFloorButton -= Handle_showNextFloorButton;
    }

    public void ShowInfinityGroup() 
    {
        infinityBtnGroup.SetActive(true);
        // Showing the endless choice group also raises the stored step by one.
        PlayerData.setCurInfinityBattleStep(PlayerData.getCurInfinityBattleStep()+1);
    }
    //无尽模式继续通关
    public void InfinityNext() 
    {
        infinityBtnGroup.SetActive(false);
        Invoke("NextFloorButton", 1.0f);
    }
    public void NextFloorButton()
    {
        if (!isClick && Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity)//利用无尽模式
        {
            // In endless mode the step count goes up once per floor change, with the gate
            // animation that isClick lets run once.
            PlayerData.setCurInfinityBattleStep(PlayerData.getCurInfinityBattleStep() + 1);
        }
        if (!isClick)
        {

            float time = 0.3f;
            float delay = 1.5f;
            HOTween.To(nextFloorButton, time, new TweenParms().Prop("position", buttonStartPos).Ease(EaseType.EaseInQuad));

            HOTween.To(gate_L, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad));
            HOTween.To(gate_R, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad));

            // Dead enemies are removed when the plate's closing tween finishes.
            HOTween.To(floorNumGround, time, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).OnStepComplete(DestroyDeadEnemy));

            // Both halves and the plate reopen after the delay; only gate_L's tween triggers
            // MoveToNextFloor, so the floor changes once.
            HOTween.To(gate_L, time, new TweenParms().Prop("position", gate_L_Pos).Ease(EaseType.EaseInQuad).OnStepComplete(MoveToNextFloor).Delay(delay));
            HOTween.To(gate_R, time, new TweenParms().Prop("position", gate_R_Pos).Ease(EaseType.EaseInQuad).Delay(delay));

            HOTween.To(floorNumGround, time, new TweenParms().Prop("position", floorNumGroundStartPos).Ease(EaseType.EaseInQuad).Delay(delay));
            isClick = true;
        }
        
    }
    void DestroyDeadEnemy()
    {
        Manager.Level.OnDestroyDeadEnemy();
    }
    void MoveToNextFloor()
    {
        Manager.Level.OnMoveNextFloor();
        // Refreshes the step label after the floor change.
        showInfinityStepTimes();
        

    }
}
