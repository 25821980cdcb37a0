/*
 * A three-member enum; a default-initialized value is LSB, numbered zero.
 */
namespace MireTix
{
	public enum SBTYPE
	{
		LSB,
		DRSB,
		TXSB
	}
}
