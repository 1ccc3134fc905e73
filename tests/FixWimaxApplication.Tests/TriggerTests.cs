/*
 * Checks that the general trigger commands fan out to every trigger source and read back the value
 * of whichever source :TRIG:CFW:SOUR selects. Each test starts a fresh ModeHost, so the sources
 * hold their start-up values.
 */
using Xunit;

namespace FixWimaxApplication.Tests
{
    public class TriggerTests
    {
        [Fact]
        public void SlopeSetsEverySourceAndReadsTheCurrentOne()
        {
            using (ModeHost mode = new ModeHost())
            {
                // NEG is read back from the video, EXT2 and RFB sources, yet with IMM selected the
                // slope reads POS.
                mode.Scpi(":TRIG:SLOP NEG");
                Assert.Equal("NEG", mode.Scpi(":TRIG:VID:SLOP?"));
                Assert.Equal("NEG", mode.Scpi(":TRIG:EXT2:SLOP?"));
                Assert.Equal("NEG", mode.Scpi(":TRIG:RFB:SLOP?"));
                mode.Scpi(":TRIG:CFW:SOUR IMM");
                Assert.Equal("POS", mode.Scpi(":TRIG:SLOP?"));
                mode.Scpi(":TRIG:CFW:SOUR EXT2");
                Assert.Equal("NEG", mode.Scpi(":TRIG:SLOP?"));
            }
        }

        [Fact]
        public void DelaySetsEverySourceAndReadsTheCurrentOne()
        {
            using (ModeHost mode = new ModeHost())
            {
                // 2e-6 is answered in the "2E-06" format, and the frame source gets it too. The
                // immediate source reads 0.
                mode.Scpi(":TRIG:DEL 2e-6");
                Assert.Equal("2E-06", mode.Scpi(":TRIG:FRAM:DEL?"));
                mode.Scpi(":TRIG:CFW:SOUR VID");
                Assert.Equal("2E-06", mode.Scpi(":TRIG:DEL?"));
                mode.Scpi(":TRIG:CFW:SOUR IMM");
                Assert.Equal("0", mode.Scpi(":TRIG:DEL?"));
            }
        }

        [Fact]
        public void DelayStateSetsEverySourceAndReadsTheCurrentOne()
        {
            using (ModeHost mode = new ModeHost())
            {
                // With RFB selected the delay state reads 1 after ON, while with IMM it reads 0.
                mode.Scpi(":TRIG:DEL:STAT ON");
                mode.Scpi(":TRIG:CFW:SOUR RFB");
                Assert.Equal("1", mode.Scpi(":TRIG:DEL:STAT?"));
                mode.Scpi(":TRIG:CFW:SOUR IMM");
                Assert.Equal("0", mode.Scpi(":TRIG:DEL:STAT?"));
            }
        }

        [Fact]
        public void DelayOutOfRangeIsRefusedAndChangesNothing()
        {
            using (ModeHost mode = new ModeHost())
            {
                mode.Scpi(":TRIG:CFW:SOUR LINE");
                // With LINE selected, both 1 and NaN give -222, and the delay keeps its start-up
                // value of 1E-06.
                Assert.Equal("-222,\"Data out of range\"", mode.ScpiError(":TRIG:DEL 1"));
                Assert.Equal("-222,\"Data out of range\"", mode.ScpiError(":TRIG:DEL NaN"));
                Assert.Equal("1E-06", mode.Scpi(":TRIG:DEL?"));
            }
        }
    }
}
