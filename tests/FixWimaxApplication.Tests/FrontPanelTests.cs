/*
 * Drives the mode's front panel through ModeHost and checks what the softkey panels show against
 * what the SCPI tree reads back. Each test builds a fresh ModeHost, so every test starts from the
 * mode's start-up state.
 */
using System.Linq;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.FixWimaxApplication;
using Xunit;

namespace FixWimaxApplication.Tests
{
    public class FrontPanelTests
    {
        /// <summary>
        /// Slot 6 is one past the six keys a page holds, and pressing it moves the panel to its
        /// next page.
        /// </summary>
        private const int More = 6;

        /// <summary>
        /// Reads a key from the active panel by page and slot, whichever page is on screen.
        /// </summary>
        private static ISoftKeyInfo Key(ModeHost mode, int page, int slot)
        {
            return mode.Softkeys.ActivePanel.Pages()[page][slot];
        }

        [Fact]
        public void PresetProfileKeysSetTheProfileThatModeSetupReadsBack()
        {
            using (ModeHost mode = new ModeHost())
            {
                mode.Display.PressHardkey("Mode Setup");
                ModeSetupPanelInfo setup = Assert.IsType<ModeSetupPanelInfo>(mode.Softkeys.ActivePanel);
                // Pins the help contexts of the Mode Setup panel and of its Preset Profile key.
                Assert.Equal(31450, setup.HelpContext);
                Assert.Equal(31451, setup.PresetProfileKey.HelpContext);
                Assert.Equal("Preset Profile\n10 MHz", mode.Softkeys.Keys[0].Text);

                mode.Softkeys.Press(0);
                Assert.Equal("Preset Profile", mode.Softkeys.ActivePanel.Title);
                // The panel holds 6 + 6 + 6 + 1 = 19 profiles, and the start-up profile, 10 MHz,
                // sits on page 1 at slot 5.
                Assert.Equal(new[] { 6, 6, 6, 1 }, mode.Softkeys.ActivePanel.Pages().Select(p => p.Count));
                Assert.Equal(SoftKeyStates.Selected, Key(mode, 1, 5).KeyState);
                mode.Softkeys.Press(More);
                // The panel opened on page 0, so one press of the next-page key shows page 1,
                // which begins with 3.5 MHz.
                Assert.Equal("3.5 MHz", mode.Softkeys.Keys[0].Text);
                mode.Softkeys.Press(0);

                // Choosing a profile closes the list and returns to the same Mode Setup panel
                // object, whose key label now shows the choice.
                Assert.Same(setup, mode.Softkeys.ActivePanel);
                Assert.Equal("Preset Profile\n3.5 MHz", mode.Softkeys.Keys[0].Text);
                Assert.Equal("Enum_CFWiMAX_Mode_PresetProfile_3_5MHz", mode.Scpi(":RAD:STAN:W16D:PROF?"));
                mode.Softkeys.Press(0);
                Assert.Equal(SoftKeyStates.Selected, Key(mode, 1, 0).KeyState);
                Assert.Equal(SoftKeyStates.Default, Key(mode, 1, 5).KeyState);

                // The reopened panel shows page 0 again even though the selection is on page 1, so
                // slot 0 here is 1.25 MHz.
                mode.Softkeys.Press(0);
                Assert.Equal("Preset Profile\n1.25 MHz", mode.Softkeys.Keys[0].Text);
                mode.Softkeys.Press(0);
                Assert.Equal(SoftKeyStates.Selected, Key(mode, 0, 0).KeyState);
            }
        }

        [Fact]
        public void ScpiSetsTheProfileAndRefusesAnUnknownOne()
        {
            using (ModeHost mode = new ModeHost())
            {
                mode.Display.PressHardkey("Mode Setup");
                // Sets the profile by its enum name and reads it back in long form, so both header
                // forms reach the same setting.
                mode.Scpi(":RAD:STAN:W16D:PROF Enum_CFWiMAX_Mode_PresetProfile_28MHz");
                Assert.Equal("Enum_CFWiMAX_Mode_PresetProfile_28MHz", mode.Scpi(":RADio:STANdard:W16D:PROFile?"));
                Assert.Equal("Preset Profile\n28 MHz", mode.Softkeys.Keys[0].Text);

                // An unknown profile gives -224 and leaves the earlier 28 MHz in place; the :SENS
                // prefix is accepted as well.
                Assert.Equal("-224,\"Illegal parameter value\"", mode.ScpiError(":SENS:RAD:STAN:W16D:PROF 99MHz"));
                Assert.Equal("Enum_CFWiMAX_Mode_PresetProfile_28MHz", mode.Scpi(":RAD:STAN:W16D:PROF?"));
            }
        }

        [Fact]
        public void FreqRecallAndSaveShowTheirPanels()
        {
            using (ModeHost mode = new ModeHost())
            {
                mode.Display.PressHardkey("FREQ");
                Assert.Equal("Center Freq", mode.Softkeys.ActivePanel.Title);
                // The FREQ panel's first page holds no keys.
                Assert.Empty(mode.Softkeys.ActivePanel.Pages()[0]);

                mode.Display.PressHardkey("Recall");
                Assert.IsType<RecallPanel>(mode.Softkeys.ActivePanel);
                // The Recall panel shows State followed by two blank keys.
                Assert.Equal(new[] { "State", "", "" }, mode.Softkeys.Keys.Take(3).Select(k => k.Text));

                mode.Display.PressHardkey("Save");
                Assert.Equal("Data", mode.Softkeys.Keys[0].Text);
                mode.Softkeys.Press(0);
                Assert.IsType<SoappExportPanel>(mode.Softkeys.ActivePanel);
            }
        }
    }
}
