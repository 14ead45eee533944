/*
 * Element type of the help texts listed on Gameplay in the inspector; the game reads nothing
 * from it.
 */
[System.Serializable]
public class HelpingTexts
{
}
