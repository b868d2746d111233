/*
 * Turns a safety module's signature calculation groups into block view models and exposes the
 * first two as the communication and application blocks, copying their titles once. Dispose passes
 * through to every block, including any beyond the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using Lorsavo.SafetyCrcTool.Ui.Parameters;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Safety
{
    public class SafetyConfigurationModuleViewModel : PropertyChangedBase, IDisposable
    {
        private readonly List<SafetyParameterBlockViewModel> _blockViewModels;

        public SafetyConfigurationModuleViewModel(SafetyModule safetyModule, ICrcCalculator crcCalculator)
        {
            _blockViewModels = safetyModule.SignatureCalculationGroups
                .Select(x => new SafetyParameterBlockViewModel(x, crcCalculator))
                .ToList();

            // Needs at least two groups, because fewer makes the list indexer throw
            // ArgumentOutOfRangeException. Index 0 is taken as communication and index 1 as
            // application.
            CommunicationParameterBlockVm = _blockViewModels[0];
            ApplicationParameterBlockVm = _blockViewModels[1];

            CommunicationTitle = CommunicationParameterBlockVm.Title;
            ApplicationTitle = ApplicationParameterBlockVm.Title;
        }

        public SafetyParameterBlockViewModel CommunicationParameterBlockVm { get; }
        public SafetyParameterBlockViewModel ApplicationParameterBlockVm { get; }

        public string ApplicationTitle { get; }
        public string CommunicationTitle { get; }

        public void Dispose()
        {
            _blockViewModels.Apply(x => x.Dispose());
        }
    }
}
