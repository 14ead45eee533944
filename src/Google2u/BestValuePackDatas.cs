/*
 * Bits-pack table, kept by the bits shop as a field. The shop lists packs from the store
 * catalogue, so the table has no rows.
 */
namespace Google2u
{
	public sealed class BestValuePackDatas : IGoogle2uDB
	{
	}
}
