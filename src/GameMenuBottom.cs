/*
 * Shows the bottom in-game bar under the header, sized to the same board width, with one icon per
 * level collectible and a move counter. Show places the bar but refreshes only the collectible
 * icons. The move counter changes only when ChangeMoveCounter is called with a new value.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Utils;
using DG.Tweening;

/// <sumary>
/// This is the header menu for this game.
/// </sumary>
public class GameMenuBottom : MonoBehaviour {

    /// <sumary>
    /// This is a reference to the counter.
    /// </sumary>
    public Text counterText;

    public GameObject[] collectibles;

    /// <sumary>
    /// This is the collectibles group in game.
    /// </sumary>
    public GameObject collectiblesGroup;
    public GameObject movesGroup;

    /// <summary>
    /// Displays the menu in the screen.
    /// </summary>
    public void Show() {
        Tools.Enabled(gameObject, true);
        // Sits one row below the header, shifted half a unit left and back along z.
        transform.position = SharedData.origin.ToWorld(1f, SharedData.height-2, 1.1f) + new Vector3(-0.5f, 0f, 0.5f-1);
        RectTransform gameMenuBottomTransform = (RectTransform)gameObject.transform;
        gameMenuBottomTransform.sizeDelta  = new Vector2((SharedData.width-2) / gameMenuBottomTransform.localScale.x, gameMenuBottomTransform.sizeDelta.y);
        Refresh();
    }
    /// <summary>
    /// Hides the menu.
    /// </summary>
    public void Hide() {
        Tools.Enabled(gameObject, false);
    }
    /// <summary>
    /// Update elements values.
    /// </summary>
    public void Refresh()
    {
        ChangeCollectibleCounter();
    }

    /// <summary>
    /// Changes the collectible counter.
    /// </summary>
    internal void ChangeCollectibleCounter()
    {
        int LevelCollectibleCount = SharedData.worldManager.level.collectibles.Count;

        // Levels with no collectibles hide the whole group.
        if (LevelCollectibleCount == 0)
        {
            Tools.Enabled(collectiblesGroup, false);
        }
        else
        {
            Tools.Enabled(collectiblesGroup, true);
        }

        // Turn off all items
        foreach (GameObject item in collectibles)
        {
            Tools.Enabled(item, false);
        }
        // Turn on one item per collectible in the level
        for (int i = 0; i < Mathf.Min(LevelCollectibleCount, collectibles.Length); i++)
        {
            Tools.Enabled(collectibles[i], true);
        }
    }

    /// <summary>
    /// Changes the move counter.
    /// </summary>
    internal void ChangeMoveCounter(int counter)
    {
        // A count of zero hides the group, but the text is still written; e.g. 4 gives "→|4".
        if (counter == 0)
        {
            Tools.Enabled(movesGroup, false);
        }
        else
        {
            Tools.Enabled(movesGroup, true);
        }
        counterText.text = "→|" + counter;
    }
}
