/*
 * Describes one safety parameter with its size, unit and value text; by default it is editable,
 * visible and hexadecimal.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Lorsavo.SafetyCrcTool.Common.SafetyDevice
{
    public class SafetyParameter
    {
        public string Title { get; set; }

        public int Size { get; set; }

        public string UnitText { get; set; }

        public string Value { get; set; }

        public bool IsReadOnly { get; set; } = false;

        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// Serialized to JSON as the name, Hex or Integer, rather than as a number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public NumberFormat NumberFormat { get; set; } = NumberFormat.Hex;
    }
}
