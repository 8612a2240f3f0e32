/*
 * Reads a manufacturer id from the first two bytes of manufacturer data in BitConverter's machine
 * byte order. Null input, or input shorter than two bytes, returns None.
 */
using System;
using System.Linq;
using Zalrevel.Ble.Constants;

namespace Zalrevel.Ble.Helpers;

internal static class ManufacturerIdHelpers
{
  internal static ManufacturerIdConstants GetManufacturerIdFromManufacturingDataPreamble(this byte[] manufacturingData)
  {
    if (manufacturingData == null || manufacturingData.Length < 2)
      return ManufacturerIdConstants.None;

    var manufacturerId = (ManufacturerIdConstants)BitConverter.ToInt16(manufacturingData.Take(2).ToArray(),0);
    return manufacturerId;
  }
}
