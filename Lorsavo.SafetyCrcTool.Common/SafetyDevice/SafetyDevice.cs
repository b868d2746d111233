/*
 * Top of the device model: a titled device that holds its safety modules.
 */
using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Common.SafetyDevice
{
    public class SafetyDevice
    {
        public string Title { get; set; }

        public ICollection<SafetyModule> SafetyModules { get; set; }
    }
}
