/*
 * Names a set of parameter groups, the CRC polynomial as text and the title for the resulting
 * signature.
 */
using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Common.SafetyDevice
{
    public class SignatureCalculationGroup
    {
        public string Title { get; set; }

        public string CrcPolynomial { get; set; }

        public ICollection<ParameterGroup> ParameterGroups { get; set; }

        public string SignatureTitle { get; set; }
    }
}
