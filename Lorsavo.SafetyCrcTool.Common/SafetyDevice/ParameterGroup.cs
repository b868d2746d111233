/*
 * Groups safety parameters under a title; a null visibility flag is left out entirely when
 * serialized to JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lorsavo.SafetyCrcTool.Common.SafetyDevice
{
    public class ParameterGroup
    {
        public string Title { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVisible { get; set; }

        public ICollection<SafetyParameter> SafetyParameters { get; set; }
    }
}
