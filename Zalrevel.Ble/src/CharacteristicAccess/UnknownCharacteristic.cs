/*
 * Sealed, non-generic access definition labelled "Unknown Characteristic", whose values are typed
 * as raw byte arrays.
 */
using System;

namespace Zalrevel.Ble.CharacteristicAccess
{
    internal sealed class UnknownCharacteristic : CharacteristicAccessService
    {
        internal UnknownCharacteristic() : base(Guid.Empty, "Unknown Characteristic")
        {
        }

        public override Type ValueType => typeof(byte[]);
    }
}
