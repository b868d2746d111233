/*
 * A titled module holding the groups over which signatures are calculated.
 */
using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Common.SafetyDevice
{
    public class SafetyModule
    {
        public string Title { get; set; }

        public ICollection<SignatureCalculationGroup> SignatureCalculationGroups { get; set; }
    }
}
