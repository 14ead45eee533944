/*
 * Shows and hides tutorial hints, where hint n means elements[n], for the tutorial chosen by
 * TutoNum (0–4 or 7). Gameplay events drive it: taps, moves, restarts and unlocks, plus blocked
 * moves and rewinds for tutorial 7. OnEnable subscribes the handlers and calls Starting for the
 * initial state, and OnDisable unsubscribes them. playerPos holds the last reported move, target
 * and target2 record tutorial progress, and delayedTutorial holds a pending timed hint.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class TutoDisplay : MonoBehaviour 
{
	public int TutoNum = 0;

	public GameObject[] elements;

	public Vector2 playerPos;
	public bool target = false;
	public bool target2 = false;
	
	/// <summary>
	/// Handle of the pending timed hint; only tutorial 7 stores one, and the restart, unlock and
	/// move handlers stop it.
	/// </summary>
	public Coroutine delayedTutorial;

	void OnDisable()
	{
		if (this.gameObject != null)
		{
			if (delayedTutorial != null)
				StopCoroutine(delayedTutorial);
			
			// Removing handlers that were never added, as in pad or remote mode, has no effect on
			// C# events.
			SharedData.gameplay.onEventRestartLevel -= EventRestartLevel;
			SharedData.gameplay.onEventInput -= EventInput;
			SharedData.gameplay.onEventLevelUnlocked -= EventLevelUnlocked;
			SharedData.gameplay.onEventMove -= EventMove;

			if (TutoNum == 7)
			{
				SharedData.gameplay.onEventBlocked -= EventBlocked;
			
				SharedData.gameplay.onEventRewind -= EventRewind;
			}
		}
	}

	public void EventInput(InputEvent inputEvent, object val)
	{
		// Only taps carry a grid point in val; for any other event canePoint stays (0, 0).
		Vector2 canePoint = new Vector2(0, 0);
		
		if (inputEvent == InputEvent.Tap)
		{
			canePoint = (Vector2)val;
		}
		
		// For tutorial 0, a tap left of column 8 with the player left of column 7 shows hint 0,
		// and a tap right of column 14 hides both hints. Anything else shows hint 1, so a tap at x
		// 10 shows hint 1.
		if (TutoNum == 0 && inputEvent == InputEvent.Tap)
		{
			if (canePoint.x < 8 && SharedData.player.position.x < 7)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], true);
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
			else if (canePoint.x > 14)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				Ixmefen.Utils.Tools.Enabled(elements[1], true);
			}
		}
		
		if (TutoNum == 1 && inputEvent == InputEvent.Tap)
		{
			// After the unlock, a tap in columns up to 8 shows hint 2, and any other tap hides it.
			if (SharedData.levelUnlocked && canePoint.x <= 8)
			{
				Ixmefen.Utils.Tools.Enabled(elements[2], true);
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[2], false);
			}
		}
		
		if (TutoNum == 2 && inputEvent == InputEvent.Tap)
		{
			// Tutorials 2 and 3 share this rule, with hint 1 and a limit of column 7.
			if (SharedData.levelUnlocked && canePoint.x <= 7)
			{
				Ixmefen.Utils.Tools.Enabled(elements[1], true);
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
		}
		
		if (TutoNum == 3 && inputEvent == InputEvent.Tap)
		{
			if (SharedData.levelUnlocked && canePoint.x <= 7)
			{
				Ixmefen.Utils.Tools.Enabled(elements[1], true);
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
		}
		
		if (TutoNum == 4)
		{
			// Tapping column 3 at row 3 or beyond hides hint 0; if the player stands on (3, 3)
			// after the delay, hint 1 shows and target is set.
			if (canePoint.x == 3 && canePoint.y >= 3 && inputEvent == InputEvent.Tap)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				
				Ixmefen.Utils.Tools.Delay(5, delegate 
				                                    {
					if (SharedData.player.position.x == 3 && SharedData.player.position.y == 3)
					{
						Ixmefen.Utils.Tools.Enabled(elements[1], true);
						
						target = true;
					}
				});
			}
			else if (SharedData.levelUnlocked == false && inputEvent == InputEvent.Tap && SharedData.inputs.touchController.lastDir == Directions.RIGHT && playerPos.x == 3 && playerPos.y == 3)
			{
				Ixmefen.Utils.Tools.Enabled(elements[1], true);
			}
			else if (playerPos.x != 3 || playerPos.y != 3)
			{
				// This branch needs no tap: any input while the last moved position is off (3, 3)
				// hides hint 1 and sets target.
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
				
				target = true;
			}
		}

		// This is reachable only by a tap at (3, 3), because other events leave canePoint at (0,
		// 0), and only once both flags are set.
		if (TutoNum == 7 && canePoint.x == 3 && canePoint.y == 3 && target && target2)
		{			
			Ixmefen.Utils.Tools.Enabled(elements[0], false);
		}
	}
	
	public void EventMove(Vector2 position)
	{
		// Stored before the checks, so the tutorial 4 branches of EventInput see the latest move.
		playerPos = position;
		
		if (TutoNum == 1)
		{
			// For tutorial 1, standing on (1, 3) while locked shows only hint 1; from column 2 on,
			// hints 0 and 1 hide and hint 2 shows once the level is unlocked.
			if (SharedData.levelUnlocked == false && playerPos.x == 1 && playerPos.y == 3)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				Ixmefen.Utils.Tools.Enabled(elements[1], true);
				Ixmefen.Utils.Tools.Enabled(elements[2], false);
			}
			else if (playerPos.x >= 2)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
				
				if (SharedData.levelUnlocked)
				{
					Ixmefen.Utils.Tools.Enabled(elements[2], true);
				}
			}
		}
		
		if (TutoNum == 2)
		{
			if ((playerPos.x == 2 || playerPos.x == 3) && SharedData.levelUnlocked == false)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], true);
				
				Vector3 tempCane = elements[0].transform.localPosition;
				// Hint 0 follows the player: at (2, 4) it moves to local x 1.3 and z −3.58,
				// keeping its own height.
				elements[0].transform.localPosition = new Vector3(playerPos.x - 1 + 0.3f, tempCane.y, (playerPos.y - 1 + 0.58f) * -1);
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				
				if (SharedData.levelUnlocked)
				{
					Ixmefen.Utils.Tools.Enabled(elements[1], true);
				}
			}
		}
		
		if (TutoNum == 3 && SharedData.levelUnlocked == true)
		{
			Ixmefen.Utils.Tools.Enabled(elements[0], false);
			Ixmefen.Utils.Tools.Enabled(elements[1], true);
		}
		
		if (TutoNum == 4)
		{
			if (SharedData.player.position.x == 3 && SharedData.player.position.y == 3)
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
			}
			
			if (playerPos.x != 3 || playerPos.y != 3)
			{
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
			
			// Hint 2 needs both target, set by the tap or delay paths, and the unlock.
			if (target && SharedData.levelUnlocked == true)
			{
				Ixmefen.Utils.Tools.Enabled(elements[2], true);
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[2], false);
			}
		}

		if (TutoNum == 7) 
		{
			// currentHash is read after GetLevelHash is called with the player's position; only
			// the two listed hashes are states where tutorial 7 hints apply, and any other state
			// cancels a pending timed hint.
			SharedData.gameplay.GetLevelHash(SharedData.player.position);
			
			Debug.Log("HASH : " + SharedData.gameplay.currentHash);
			
			if (delayedTutorial != null && SharedData.gameplay.currentHash != 1771103438 && SharedData.gameplay.currentHash != 1911507767)
			{
				StopCoroutine(delayedTutorial);
				
				delayedTutorial = null;
			}
			
			if ((SharedData.gameplay.currentHash == 1771103438 || SharedData.gameplay.currentHash == 1911507767) && SharedData.gameplay.currentHash != 1182289210 && SharedData.gameplay.currentHash != 1577575107)
			{
				if (playerPos.x == 3 && playerPos.y == 3 && target && target2)
				{
					Ixmefen.Utils.Tools.Enabled(elements[0], false);
					Ixmefen.Utils.Tools.Enabled(elements[1], true);
					
					if (delayedTutorial != null)
					{
						StopCoroutine(delayedTutorial);
						
						delayedTutorial = null;
					}
				}
				else if (playerPos != new Vector2(3, 3) && target && target2)
				{
					// Away from (3, 3), hint 1 hides and at most one timed hint is scheduled,
					// which brings back hint 0 after the delay.
					Ixmefen.Utils.Tools.Enabled(elements[1], false);
					
					if (delayedTutorial == null)
					{
						delayedTutorial = Ixmefen.Utils.Tools.Delay(5, delegate 
						{
							Ixmefen.Utils.Tools.Enabled(elements[0], true);
							Ixmefen.Utils.Tools.Enabled(elements[1], false);
						});
					}
				}
			}
			else
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], false);
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
		}
	}

	public void EventLevelUnlocked(bool open)
	{
		// Stops a pending timed hint so it cannot appear after the unlock.
		if (delayedTutorial != null)
			StopCoroutine(delayedTutorial);
	}

	public void EventRestartLevel()
	{
		if (delayedTutorial != null)
			StopCoroutine(delayedTutorial);
		
		// Hides the undo help, then rebuilds the starting hints after Tools.Delay(1, …) from the
		// restarted player position.
		Ixmefen.Utils.Tools.Enabled(SharedData.tabMenu.UndoHelp, false);

		Ixmefen.Utils.Tools.Delay(1, delegate 
		{
			Starting();
		});
	}

	public void EventRewind()
	{
		if (TutoNum == 7)
		{
			// A rewind sets target2; the hints are then re-evaluated with the player position as
			// read after the delay.
			target2 = true;
			
			Ixmefen.Utils.Tools.Delay(1, delegate 
			{
				EventMove(SharedData.player.position);
			});
		}
	}
	
	public void EventBlocked()
	{
		if (TutoNum == 7)
		{
			// A blocked move sets target and re-evaluates at once; tutorial 7 hints need both this
			// and a rewind.
			target = true;
			
			EventMove(SharedData.player.position);
		}
	}

	void OnEnable()
	{
		// With a pad or remote, all hints stay hidden and no handler is subscribed.
		if (SharedData.usePad || SharedData.useRemote)
			{
				foreach (var element in elements)
				{
					Ixmefen.Utils.Tools.Enabled(element, false);
				}
			
			return;
		}

		SharedData.gameplay.onEventRestartLevel += EventRestartLevel;
		SharedData.gameplay.onEventInput += EventInput;
		SharedData.gameplay.onEventLevelUnlocked += EventLevelUnlocked;
		SharedData.gameplay.onEventMove += EventMove;

		if (TutoNum == 7)
		{
			SharedData.gameplay.onEventBlocked += EventBlocked;
		}

		if (TutoNum == 7)
		{
			SharedData.gameplay.onEventRewind += EventRewind;
		}

		Starting();
			
	}

	void Starting()
	{
		playerPos = SharedData.player.position;
		
		if (TutoNum == 0)
		{
			Ixmefen.Utils.Tools.Enabled(elements[0], true);
			Ixmefen.Utils.Tools.Enabled(elements[1], false);
		}
		else if (TutoNum == 1)
		{
			// Column 0 or 1, or past column 5 while loading, shows only the first hint; elsewhere
			// the move logic decides.
			if (playerPos.x < 2 || (SharedData.loading && playerPos.x > 5))
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], true);
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
				Ixmefen.Utils.Tools.Enabled(elements[2], false);
			}
			else
			{
				EventMove(playerPos);
			}
		}
		else if (TutoNum == 2)
		{
			Ixmefen.Utils.Tools.Enabled(elements[0], false);
			Ixmefen.Utils.Tools.Enabled(elements[1], false);
		}
		else if (TutoNum == 3)
		{
			if (playerPos.x < 2 || (SharedData.loading && playerPos.x > 5))
			{
				Ixmefen.Utils.Tools.Enabled(elements[0], true);
				Ixmefen.Utils.Tools.Enabled(elements[1], false);
			}
			else
			{
				EventMove(playerPos);
			}
		}
		else if (TutoNum == 4)
		{
			Ixmefen.Utils.Tools.Enabled(elements[0], false);
			Ixmefen.Utils.Tools.Enabled(elements[1], false);
			Ixmefen.Utils.Tools.Enabled(elements[2], false);
			
			// All hints start hidden; after the delay, hint 0 shows and target is set only if the
			// level is still locked and the player is in column 0 or 1.
			Ixmefen.Utils.Tools.Delay(4, delegate 
			                                    {
				if (SharedData.levelUnlocked == false && SharedData.player.position.x <= 1)
				{
					Ixmefen.Utils.Tools.Enabled(elements[0], true);
					
					target = true;
				}
			});
		}
		else if (TutoNum == 7)
		{
			Ixmefen.Utils.Tools.Enabled(elements[0], false);
			Ixmefen.Utils.Tools.Enabled(elements[1], false);
		}
	}
}
