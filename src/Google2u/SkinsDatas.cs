/*
 * Skin table, kept by the skin shop as a field. The shop lists skins from the store catalogue,
 * so the table has no rows.
 */
namespace Google2u
{
	public sealed class SkinsDatas : IGoogle2uDB
	{
	}
}
