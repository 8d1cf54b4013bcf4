/*
 * Lets the player drag a hero onto a team slot in the Home scene. Mouse down records the start
 * position and the offset between the hero and the cursor's world point. After 0.1 s of dragging,
 * the hero follows the cursor and its shadow hides. The 2D trigger callbacks remember the slot
 * collider (tag "PlayerCreator") currently overlapped. Mouse up hands that slot to
 * PlayerCreatorManager.AddPlayer, or removes the hero when no slot is hit, and saves the
 * selection.
 */
using UnityEngine;
using Holoville.HOTween;

public class PlayerCreatorTrigger : MonoBehaviour {

	private GameObject shadow;
	[HideInInspector]public bool isInEnter;
	private GameObject target;
	private Vector3 startPos;
	[HideInInspector]public Transform lastCreart;
	private PlayerCreatorManager manager;
	
	private float dragTime;
	private Vector3 deviationsPosition =Vector3.zero;
	private bool isDown;


    private Vector3 oldPos;

	void Awake(){
		// Needs a "PlayerCreator" object with the manager and a SwitchGroup/Shadow child.
		manager = GameObject.Find("PlayerCreator").GetComponent<PlayerCreatorManager>();
		shadow = transform.FindChild("SwitchGroup").FindChild("Shadow").gameObject;
		startPos = transform.localPosition;
	}

	public void setStartPos( Vector3 position ) {
		startPos = position;
	}

	void OnEnable(){
		MenuManager._playerSetUp += new MenuManager.PlayerSetUp(Handle_playerSetUp);
	}

	
	/// <summary>
	/// Heroes other than the named one are hidden by zero scale. The named one tweens to the world
	/// origin over 0.5 s.
	/// </summary>
	void Handle_playerSetUp(string characterName){
		if(characterName != gameObject.name){
            transform.localScale = Vector3.zero;
		}else{
			HOTween.To(transform,0.5f,"position",Vector3.zero);
		}
	}

	void OnDisable(){
		MenuManager._playerSetUp -= new MenuManager.PlayerSetUp(Handle_playerSetUp);
	}

	void OnMouseDown(){
		isDown = true;
        oldPos = transform.localPosition;
		deviationsPosition = transform.position - GetComponentInParent<Camera>().ScreenToWorldPoint(Input.mousePosition);

	}

	/// <summary>
	/// dragTime accumulates across frames, so short clicks under 0.1 s never move the hero. It is
	/// reset on mouse up.
	/// </summary>
	void OnMouseDrag(){
		if( Application.loadedLevelName == "Home" ) {
			dragTime += Time.deltaTime;
			if( dragTime > 0.1f ) {
				transform.position = GetComponentInParent<Camera>().ScreenToWorldPoint(Input.mousePosition) + deviationsPosition;
				shadow.SetActive( false );
				isDown = false;
			}
		}
	}

	void OnMouseUp() {
		if( Application.loadedLevelName == "Home" ) {
			// In this tutorial state, every drop is undone and the hero returns to where it was
			// picked up.
			if( Manager.TargetLevel == 5 && HelpManager.HasPlayerToBattle == 1 && !SlashTools.cancelTutorial ) {
                transform.localPosition = oldPos;
				shadow.SetActive( true );
				dragTime = 0f;
				return;
			}
			if( target ) {
				manager.AddPlayer( gameObject, target );
				MenuManager.OnSetPlayerToBattle();
			} else {
				// Dropping the only selected hero outside a slot is refused, so at least one hero
				// always stays selected.
				if( manager.isPlayerStandby( gameObject ) && manager.GetStandByPlayerCount() <= 1 ) {
					transform.localPosition = oldPos;
                    SmallTipsManager.OnShowSmallTip(SmallTipType.NotSelectPlayer);
					shadow.SetActive( true );
					dragTime = 0f;
					return;
				}
				ResetPosition();
				manager.RemovePlayer( gameObject );
			}
			shadow.SetActive( true );
			if(isDown && Manager.TargetLevel>=5){
				isDown = false;
			}
			dragTime = 0f;
			manager.SaveSelectPlayer();
		}
	}

	void OnTriggerStay2D( Collider2D other ) {
		if(other.CompareTag("PlayerCreator")){
			target = other.gameObject;
		}
	}

	void OnTriggerExit2D( Collider2D other ) {
		if( other.CompareTag("PlayerCreator") ) {
			target = null;
		}
	}

	public void ResetPosition() {
		transform.localPosition = startPos;
		target = null;
	}

    public void toOldPos()
    {
        transform.localPosition = oldPos;
    }
}
