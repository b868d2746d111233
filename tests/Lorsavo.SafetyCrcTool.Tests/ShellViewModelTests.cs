/*
 * Drives the shell view model built on the embedded device configuration and checks module
 * switching, the editors each block lists, and the signature recomputed from every byte of a
 * block. Expected signatures run the same XMODEM calculator over bytes written out by hand,
 * little-endian per parameter and in block order. xUnit builds a new class instance for each test,
 * so every test starts from a fresh shell with untouched values.
 */
using System.Collections.Generic;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using Lorsavo.SafetyCrcTool.Common.Utils;
using Lorsavo.SafetyCrcTool.Ui.Elements.Safety;
using Lorsavo.SafetyCrcTool.Ui.Parameters;
using Lorsavo.SafetyCrcTool.Ui.ViewModels;
using Newtonsoft.Json;
using Xunit;

namespace Lorsavo.SafetyCrcTool.Tests
{
    /// <summary>
    /// The main window's jobs on the embedded EN580RS device. Its first module's communication
    /// block holds Source Address 0x0001, Destination Address 0x0064 and Watchdog Time 100 (2 bytes
    /// each), Safety Integrity Level 0x02 (read-only) and the hidden Parameter Version 0x01 (1 byte
    /// each); its application block holds Maximum Speed 3000 (4 bytes), Speed Tolerance 50
    /// (2 bytes), Standstill Window 0x10 (4 bytes) and, in a hidden group, Reserved 0x12345678.
    /// </summary>
    public class ShellViewModelTests
    {
        /// <summary>
        /// The tests expect a shell built with its first two arguments null to still load the
        /// device and sign blocks.
        /// </summary>
        private readonly ShellViewModel _shell = new ShellViewModel(null, null, new Crc16XModemCrcCalculator());

        private SafetyConfigurationModuleViewModel Module(int index) =>
            (SafetyConfigurationModuleViewModel)_shell.TabSelectionRadioBox.Items[index].ItemId;

        private static SafetyParameterViewModel Editor(SafetyParameterBlockViewModel block, string title) =>
            block.SafetyParametersVms.Single(x => x.Title == title);

        /// <summary>
        /// Prefixes 0x to the high-byte-first hex text, the form in which SignatureParameterValue
        /// is compared.
        /// </summary>
        private static string Signature(params byte[] bytes) => "0x" + new Crc16XModemCrcCalculator().Calculate(bytes).HexString;

        /// <summary>
        /// Hidden parameters never appear here, though their bytes still enter the signature.
        /// </summary>
        private static string Titles(SafetyParameterBlockViewModel block) => string.Join(", ", block.SafetyParametersVms.Select(x => x.Title));

        [Fact]
        public void LoadsEveryModuleOfTheEmbeddedDeviceAndSwitchesBetweenThem()
        {
            var device = JsonConvert.DeserializeObject<SafetyDevice>(Resource.ReadResourceFile(
                typeof(ShellViewModel).Assembly, "Lorsavo.SafetyCrcTool.Ui.Resources.EN580RS_config.json"));
            var items = _shell.TabSelectionRadioBox.Items;
            Assert.Equal(device.SafetyModules.Select(x => x.Title), items.Select(x => x.Title));
            // The first module is already selected on construction, before any handler is
            // attached.
            Assert.Same(items[0], _shell.TabSelectionRadioBox.SelectedItem);
            Assert.Same(Module(0), _shell.SelectedConfigurationModule);

            var changed = new List<string>();
            _shell.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            _shell.TabSelectionRadioBox.SelectedItem = items[1];
            Assert.Same(Module(1), _shell.SelectedConfigurationModule);
            Assert.Contains(nameof(ShellViewModel.SelectedConfigurationModule), changed);

            Assert.Equal("Communication Parameters", Module(0).CommunicationTitle);
            Assert.Equal("Application Parameters", Module(0).ApplicationTitle);
            Assert.Equal("Communication Signature", Module(0).CommunicationParameterBlockVm.SignatureTitle);
            Assert.Equal("Source Address, Destination Address, Watchdog Time, Safety Integrity Level",
                Titles(Module(0).CommunicationParameterBlockVm));
            Assert.Equal("Maximum Speed, Speed Tolerance, Standstill Window", Titles(Module(0).ApplicationParameterBlockVm));
            Assert.Equal("Source Address, Destination Address, Watchdog Time", Titles(Module(1).CommunicationParameterBlockVm));
            Assert.Equal("Position Limit, Direction", Titles(Module(1).ApplicationParameterBlockVm));
        }

        [Fact]
        public void ValidEditSetsTheParameterAndSignsAllBytesOfTheBlock()
        {
            var communication = Module(0).CommunicationParameterBlockVm;
            // Source 0x0001 gives 01 00, Destination 0x0064 gives 64 00 and Watchdog 100 gives 64
            // 00, then come the read-only 02 and the hidden 01.
            Assert.Equal(Signature(0x01, 0x00, 0x64, 0x00, 0x64, 0x00, 0x02, 0x01), communication.SignatureParameterValue);

            Editor(communication, "Destination Address").DisplayValue = "0x1234";
            // Only the Destination Address bytes change, to 34 12, low byte first.
            Assert.Equal(Signature(0x01, 0x00, 0x34, 0x12, 0x64, 0x00, 0x02, 0x01), communication.SignatureParameterValue);

            var application = Module(0).ApplicationParameterBlockVm;
            var standstill = Editor(application, "Standstill Window");
            // Standstill Window is a hex parameter, so text without 0x is accepted; 0xABCDEF01
            // enters as 01 EF CD AB.
            standstill.DisplayValue = "ABCDEF01";
            Assert.Equal(string.Empty, standstill.Error);
            Assert.False(application.ShowSignatureNotAvailableText);
            // 3000 is 0x0BB8 in four bytes (B8 0B 00 00), 50 gives 32 00, and the hidden Reserved
            // adds 78 56 34 12.
            Assert.Equal(Signature(0xB8, 0x0B, 0x00, 0x00, 0x32, 0x00, 0x01, 0xEF, 0xCD, 0xAB, 0x78, 0x56, 0x34, 0x12),
                application.SignatureParameterValue);

            // An 8-byte parameter takes values up to long.MaxValue.
            var wide = new IntegerParameter("Wide", NumberFormat.Hex, 8);
            var wideEditor = new SafetyParameterViewModel(wide) { DisplayValue = "0x0102030405060708" };
            Assert.Equal(string.Empty, wideEditor.Error);
            // Eight bytes, lowest first, the reverse of the text's order.
            Assert.Equal(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, wide.GetBytes());
        }

        [Fact]
        public void InvalidTextSetsErrorKeepsTheLastValidSignatureAndHidesIt()
        {
            var application = Module(0).ApplicationParameterBlockVm;
            var initial = application.SignatureParameterValue;
            var tolerance = Editor(application, "Speed Tolerance");
            // Empty text, a hex literal in a decimal field, and 65536, one past the two-byte
            // maximum 65535, must each be rejected.
            foreach (var text in new[] { "", "0x10", "65536" })
            {
                tolerance.DisplayValue = text;
                Assert.False(string.IsNullOrEmpty(tolerance.Error));
                Assert.True(application.ShowSignatureNotAvailableText);
                // A rejected edit keeps the last signature value but marks it as not available.
                Assert.Equal(initial, application.SignatureParameterValue);
            }

            var standstill = Editor(application, "Standstill Window");
            standstill.DisplayValue = "0xZZ";
            tolerance.DisplayValue = "60";
            // 60 is valid, but Standstill Window is still in error, so the block's signature stays
            // unavailable until every editor is valid.
            Assert.True(application.ShowSignatureNotAvailableText);
            standstill.DisplayValue = "0x10";
            Assert.False(application.ShowSignatureNotAvailableText);
            // Tolerance now enters as 3C 00, so the valid 60 was stored while the other editor was
            // in error; 0x10 enters as 10 00 00 00.
            Assert.Equal(Signature(0xB8, 0x0B, 0x00, 0x00, 0x3C, 0x00, 0x10, 0x00, 0x00, 0x00, 0x78, 0x56, 0x34, 0x12),
                application.SignatureParameterValue);

            var communication = Module(0).CommunicationParameterBlockVm;
            Assert.False(Editor(communication, "Safety Integrity Level").IsEnabled);
            Assert.True(Editor(communication, "Source Address").IsEnabled);
        }

        [Fact]
        public void IntegerParameterShowsAndTakesDecimalText()
        {
            var communication = Module(0).CommunicationParameterBlockVm;
            var watchdog = Editor(communication, "Watchdog Time");
            // Decimal parameters show their value without 0x.
            Assert.Equal("100", watchdog.DisplayValue);

            watchdog.DisplayValue = "250";
            // 250 is 0xFA, entering as FA 00.
            Assert.Equal(Signature(0x01, 0x00, 0x64, 0x00, 0xFA, 0x00, 0x02, 0x01), communication.SignatureParameterValue);
        }
    }
}
