/*
 * Turns a list of wave points into text: Newtonsoft.Json serializes the list to JSON, the JSON
 * string is encoded as UTF-8 bytes, and those bytes become a Base64 string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.MathUtils
{
    public static class WaveConverter
    {
        public static string WaveToBase64ByteString(List<IWavePoint> wave)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(wave)).ToArray());
        }
    }
}
