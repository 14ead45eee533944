/*
 * Shows a level's star count on three images; Start loads the current level during gameplay, Load
 * remembers its uid, and OnEnable reloads that uid whenever the object is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayCollectibles : MonoBehaviour {

	public Image[] stars;
	public Sprite emptyStar, Star;
	public Color starWhite, starYellow;
	public bool autoLoad;
	string _uid;

	void Start () {
		if(!SharedData.gameplay)
			return;
		
		if(autoLoad)
			Load( SharedData.worldManager.level.uid );
	}

	void OnEnable()
	{
		if(autoLoad && _uid != null)
			Load( _uid );
	}

	public void Load ( string uid ) {
		_uid = uid;

		uint value = 0;
		SharedData.savedSharedData.levels_states.TryGetValue(uid, out value);
		int currentResult = SharedData.tabMenu.GetStars(uid);
		
		
		// Resetting all three first lets a lower result clear earlier stars; a result of 2 fills
		// stars 0 and 1 and leaves star 2 empty.
		stars[0].sprite = emptyStar;
		stars[1].sprite = emptyStar;
		stars[2].sprite = emptyStar;
		
		stars[0].color = starWhite;
		stars[1].color = starWhite;
		stars[2].color = starWhite;

		if(currentResult > 0) {
			stars[0].sprite = Star;
			stars[0].color = starYellow;
		}
		if(currentResult > 1) {
			stars[1].sprite = Star;
			stars[1].color = starYellow;
		}
		if(currentResult > 2) {
			stars[2].sprite = Star;
			stars[2].color = starYellow;
		}
	}
}
