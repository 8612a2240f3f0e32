/*
 * Contract for objects that turn themselves into raw byte arrays.
 */
namespace Zalrevel.Ble.CharacteristicAccess
{
	public interface IPredefinedWritableCharacteristicObject
	{
		byte[] ToByteArray();
	}
}
