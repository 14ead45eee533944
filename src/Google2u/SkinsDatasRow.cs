/*
 * Row type of the skin table, kept by the skin shop as a field; it carries no columns the game
 * reads.
 */
namespace Google2u
{
	[System.Serializable]
	public class SkinsDatasRow : IGoogle2uRow
	{
	}
}
