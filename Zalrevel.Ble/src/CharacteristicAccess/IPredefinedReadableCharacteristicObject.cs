/*
 * Contract for objects that fill themselves from raw byte arrays.
 */
namespace Zalrevel.Ble.CharacteristicAccess
{
	public interface IPredefinedReadableCharacteristicObject
	{
		void FromByteArray(byte[] byteArray);
	}
}
