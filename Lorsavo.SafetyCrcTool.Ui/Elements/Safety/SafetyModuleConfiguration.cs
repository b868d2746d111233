/*
 * Plain settable container that holds the application and communication titles, their integer
 * parameter lists and their string signature parameters in matching pairs, with no behaviour of
 * its own.
 */
using System.Collections.Generic;
using Lorsavo.SafetyCrcTool.Ui.Parameters;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Safety
{
    public class SafetyModuleConfiguration
    {
        public string ApplicationTitle { get; set; }
        public string CommunicationTitle { get; set; }

        public List<IIntegerParameter> ApplicationParameters { get; set; }
        public List<IIntegerParameter> CommunicationParameters { get; set; }

        public IStringParameter ApplicationSignatureParameter { get; set; }
        public IStringParameter CommunicationSignatureParameter { get; set; }
    }
}
