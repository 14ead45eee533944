/*
 * Drives the top in-game header. It places and sizes itself over the board, then plays a DOTween
 * sequence tagged "GameMenuDisplay" that fades in the level title and stats. Every frame it
 * rewrites the mode text for the time attack, perfect-move and collect modes. In the default mode
 * it shows the stars already earned for the level, and UpdateStar lights further stars during
 * play, adding the three-star effect on the third. Show and UpdateStar both kill the tagged
 * sequence with completion first, so a running intro cannot override a star change.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixmefen.Utils;
using DG.Tweening;
using DarkTonic.MasterAudio;

/// <sumary>
/// This is the header menu for this game.
/// </sumary>
public class GameMenu : MonoBehaviour {

	public Gameplay gameplay;
    public GameObject stats;
    public CanvasGroup statsCanvasGroup;

    public CanvasGroup titleCanvasGroup;
    public Text         titleText;
    public Text         titleTextShadow;

    public Text         gameModeText;
    public GameObject   gameModeStats;

    public GameObject   starsStats;
    public Image[]      stars;

    public GameObject   treeStars;

    /// <summary>
    /// Displays the menu.
    /// </summary>
    public void Show() {
        DOTween.Kill("GameMenuDisplay", true);

        Tools.Enabled(gameObject, true);

        // Anchors at column 0.5 of the top board row, pushed half a unit along z.
        transform.position = SharedData.origin.ToWorld(0.5f, SharedData.height-1, 0f) + new UnityEngine.Vector3(0f, 0f, .5f);
        RectTransform gameMenuTransform = (RectTransform)gameObject.transform;
        // Dividing by the local scale makes the rect span width-2 world units; e.g. width 10 at
        // scale 0.01 gives a sizeDelta x of 800.
        gameMenuTransform.sizeDelta  = new UnityEngine.Vector2((SharedData.width-2) / gameMenuTransform.localScale.x, gameMenuTransform.sizeDelta.y);

        statsCanvasGroup.alpha = 0;
        titleCanvasGroup.alpha = 0;

        // In default mode the timeline is title in over 2 s, a 2 s hold, title out over 0.5 s,
        // then stats in over 0.5 s, so the stats appear at 4.5 s. Other modes start directly with
        // the stats fade.
        var sequence = DOTween.Sequence().SetId("GameMenuDisplay");
        if (SharedData.gameMode == GameMode.Adventure)
        {
            int starCount = SharedData.tabMenu.GetStars (SharedData.worldManager.level.uid);

            for (int i = 0; i < 3; i++) {
                stars [i].gameObject.SetActive (true);
                if (starCount < i + 1) {
                    // Unearned stars are cleared, and earned ones too until they fade in after the
                    // stats. The glow child is hidden for all three until UpdateStar turns it on.
                    stars [i].color = new UnityEngine.Color (stars [i].color.r, stars [i].color.g, stars [i].color.b, 0);
                } else {
                    stars [i].color = new UnityEngine.Color (stars [i].color.r, stars [i].color.g, stars [i].color.b, 0);
                }
                Tools.Enabled (stars [i].transform.GetChild (0).gameObject, false);
            }

            sequence.Append (titleCanvasGroup.DOFade (1, 2f).SetEase (Ease.OutExpo));
            sequence.AppendInterval (2f);
            sequence.Append (titleCanvasGroup.DOFade (0, .5f));

            starsStats.SetActive (true);
            gameModeStats.SetActive (false);
        }
        else
        {
            starsStats.SetActive (false);
            gameModeStats.SetActive (true);
        }
        sequence.Append(statsCanvasGroup.DOFade(1, .5f));

        if (SharedData.gameMode == GameMode.Adventure)
        {
            int starCount = SharedData.tabMenu.GetStars (SharedData.worldManager.level.uid);

            // Earned stars fade in one after another, 0.5 s each, after the stats.
            for (int i = 0; i < starCount; i++) {            
                sequence.Append (stars [i].DOFade (1, .5f));
            }
        }


        titleText.text = SharedData.worldManager.level.name;
        titleTextShadow.text = SharedData.worldManager.level.name;
    }

    /// <sumary>
    /// Called on every frame.
    /// </sumary>
    public void Update() {
        // Skips all work until a saved level exists, and while loading or disabled.
        if (SharedData.savedCurrentLevel == null) return;
        if (SharedData.loading || !SharedData.isEnabled) return;

        if (SharedData.gameMode == GameMode.Adventure)
        {

        }
        else if (SharedData.gameMode == GameMode.TimeAttack)
        {
            int seconds = 0;
            int minutes = 0;
            int hundredth = 0;

            // -1 marks that no timer exists yet and leaves the text at 00:00:00. Otherwise e.g.
            // 75.5 s gives 1 minute, 15 seconds and hundredths 7550 % 100 = 50, shown as 01:15:50.
            if (SharedData.savedCurrentLevel.gameModeTimer != -1)
            {
                seconds = UnityEngine.Mathf.FloorToInt (SharedData.savedCurrentLevel.gameModeTimer % 60F);
                minutes = UnityEngine.Mathf.FloorToInt (SharedData.savedCurrentLevel.gameModeTimer / 60.0F);
                hundredth = UnityEngine.Mathf.FloorToInt (SharedData.savedCurrentLevel.gameModeTimer * 100F) % 100;
            }
            gameModeText.text = string.Format ("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredth);
        }
        else if (SharedData.gameMode == GameMode.PerfectMove)
        {
            // Shows moves made over the level's minimum, e.g. 7/5.
            gameModeText.text = string.Format ("{0}/{1}", SharedData.savedCurrentLevel.blockMoveCount, SharedData.worldManager.level.minBlockMoves);
        }
        else if (SharedData.gameMode == GameMode.CollectMania)
        {
            gameModeText.text = string.Format ("{0}/{1}", SharedData.savedCurrentLevel.gameModeCollects.Count, SharedData.worldManager.level.collects.Count);
        }
    }

    /// <summary>
    /// Update the star fill state for the specified id.
    /// </summary>
    /// <param name="id">Star ID.</param>
    public void UpdateStar(int id)
    {
        DOTween.Kill ("GameMenuDisplay", true);

        // Only ids 0 to 2 map to the three star images.
        if (id > 2) return;

        stars [id].DOFade (1, .5f).SetId("GameMenuDisplay");
        Tools.Enabled (stars [id].transform.GetChild (0).gameObject, true);

        // Id 2 is the third star, so reaching it also plays the three-star effect.
        if(id == 2)
        {
            ThreeStarsCollected ();
        }
    }

    public void ThreeStarsCollected()
    {
        Tools.Enabled (treeStars, true);
        MasterAudio.PlaySoundAndForget ("Star_Twinkle");
    }

    /// <summary>
    /// Hides the menu
    /// </summary>
    public void Hide() {
        // The fades share Show's id, so a Show within the second completes them before it enables the menu.
        titleCanvasGroup.DOFade (0f, 1f).SetId("GameMenuDisplay");
        statsCanvasGroup.DOFade (0f, 1f).OnComplete(delegate
        {
            // Disabling waits for the stats fade; the title fade has the same 1 s length.
            Tools.Enabled(gameObject, false);
        }).SetId("GameMenuDisplay");
    }
}
