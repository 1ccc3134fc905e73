using Agilent.SA.Measurements.CombinedFixWimax;
using Xunit;

namespace FixWimaxApplication.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartMakesCFWimaxCurrentAndShowsItsView()
        {
            using (ModeHost mode = new ModeHost())
            {
                Assert.IsType<CombinedFixWimaxMeasurement>(mode.App.CurrentMeasurement);
                Assert.Equal("CFWimax", mode.Scpi(":CONFigure?"));
                Assert.IsType<CFWimaxViewContainer>(mode.Display.ActiveMeasurementView);
                Assert.Contains("FixWimax", mode.Scpi("*IDN?"));
            }
        }
    }
}
