/*
 * Checks what :INIT and :CONF change in the mode, through ModeHost's SCPI helpers and the error
 * queue.
 */
using Xunit;

namespace FixWimaxApplication.Tests
{
    public class StartSwitchTests
    {
        private const string SettingsConflict = "-221,\"Settings conflict\"";

        [Fact]
        public void StartLeavesOnlyThePreampGainEnabled()
        {
            using (ModeHost mode = new ModeHost())
            {
                // Before :INIT the MS gain is accepted. Afterwards only the preamp gain is: the
                // MS, BTS and loss settings each give -221, and MS keeps its 3.
                Assert.Equal("0,\"No error\"", mode.ScpiError(":CORR:EGA:MS 3"));
                mode.Scpi(":INIT");
                Assert.Equal("0,\"No error\"", mode.ScpiError(":CORR:EGA:PRE 5"));
                Assert.Equal("5", mode.Scpi(":CORR:EGA:PRE?"));
                Assert.Equal(SettingsConflict, mode.ScpiError(":CORR:EGA:MS 4"));
                Assert.Equal(SettingsConflict, mode.ScpiError(":CORR:EGA:BTS 4"));
                Assert.Equal(SettingsConflict, mode.ScpiError(":CORR:EGA:MS:LOSS 4"));
                Assert.Equal(SettingsConflict, mode.ScpiError(":CORR:EGA:BTS:LOSS 4"));
                Assert.Equal("3", mode.Scpi(":CORR:EGA:MS?"));
                Assert.Equal("PreAmpGain", mode.Scpi(":CORR:EGA:TYPE?"));
            }
        }

        [Fact]
        public void SwitchingTheMeasurementSetsTheLimitResult()
        {
            using (ModeHost mode = new ModeHost())
            {
                // The limit result reads 0 at start and 1 after :CONF:CFWimax, even though CFWimax
                // is already the current measurement at start.
                Assert.Equal("0", mode.Scpi(":CALC:CLIM:FAIL?"));
                mode.Scpi(":CONF:CFWimax");
                Assert.Equal("1", mode.Scpi(":CALC:CLIM:FAIL?"));
            }
        }

        [Fact]
        public void TracePeaksStopAtTheModesLastTrace()
        {
            using (ModeHost mode = new ModeHost())
            {
                // Trace 50 is in range but holds no data, giving -230, while 51 is past the last
                // trace and gives -114.
                Assert.Equal("-230,\"Data corrupt or stale\"", mode.ScpiError(":CALC:DATA50:COMP? PEAK"));
                Assert.Equal("-114,\"Header suffix out of range\"", mode.ScpiError(":CALC:DATA51:COMP? PEAK"));
            }
        }
    }
}
