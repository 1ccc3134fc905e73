/*
 * Checks the mode's SCPI settings through ModeHost.Scpi: each setting is reached by several header
 * forms, the optional :SENS prefix and aliases. Bad values and bad headers go to the error queue
 * that ModeHost.ScpiError reads.
 */
using Keysight.SA.Data;
using Xunit;

namespace FixWimaxApplication.Tests
{
    public class ScpiSettingsTests
    {
        [Fact]
        public void RadioDeviceIsSetByCommandAndAlias()
        {
            using (ModeHost mode = new ModeHost())
            {
                // The device starts as BLU, and the long form, the short form with :SENS, and the
                // :RAD:DEV alias all reach one setting.
                Assert.Equal("BLU", mode.Scpi(":RADio:STANdard:DEVice?"));
                mode.Scpi(":SENS:RAD:STAN:DEV BTS");
                Assert.Equal("BTS", mode.Scpi(":RAD:STAN:DEV?"));
                mode.Scpi(":RAD:DEV MS");
                Assert.Equal("MS", mode.Scpi(":RADio:DEVice?"));
            }
        }

        [Fact]
        public void DataSourceIsSetByCommandAndAlias()
        {
            using (ModeHost mode = new ModeHost())
            {
                // :FEED:DATA and :FEED:SOUR name the same data source, so a value set through one
                // form is read back through the other.
                Assert.Equal("ADC_IFPATH", mode.Scpi(":FEED:DATA?"));
                mode.Scpi(":SENS:FEED:SOUR CAPTURE_BUFFER");
                Assert.Equal("CAPTURE_BUFFER", mode.Scpi(":FEED:DATA?"));
                mode.Scpi(":FEED:DATA ADC_IFPATH");
                Assert.Equal("ADC_IFPATH", mode.Scpi(":FEED:SOUR?"));
            }
        }

        /// <summary>
        /// Each row gives the data dictionary key of an action and two header forms that should
        /// both run it.
        /// </summary>
        [Theory]
        [InlineData("Current Meas To Capture Buffer", ":FEED:DATA:STOR", ":SENS:FEED:SOUR:STOR")]
        [InlineData("Preselector Center", ":SENS:POW:RF:PCEN", ":POWer:PCENter")]
        public void ActionCommandsExecuteTheirAction(string key, string command, string otherForm)
        {
            using (ModeHost mode = new ModeHost())
            {
                int executed = 0;
                mode.App.DataDictionary.SafeGet<ImmediateAction>(key).Executed += (sender, e) => executed++;
                mode.Scpi(command);
                mode.Scpi(otherForm);
                // Each form raises Executed once, so two commands give a count of 2.
                Assert.Equal(2, executed);
            }
        }

        [Fact]
        public void PeakToAverageRatioTakesANewValue()
        {
            using (ModeHost mode = new ModeHost())
            {
                // Starts at 3.5 and reads back 7.25 written through the full long form.
                Assert.Equal("3.5", mode.Scpi(":POW:RANG:PAR?"));
                mode.Scpi(":SENSe:POWer:RF:RANGe:PARatio 7.25");
                Assert.Equal("7.25", mode.Scpi(":POW:RANG:PAR?"));
            }
        }

        [Fact]
        public void RefusedValueAndUnknownHeadersGoToTheErrorQueue()
        {
            using (ModeHost mode = new ModeHost())
            {
                mode.Scpi(":RAD:DEV MS");
                Assert.Equal("-224,\"Illegal parameter value\"", mode.ScpiError(":RAD:DEV XYZ"));
                Assert.Equal("MS", mode.Scpi(":RAD:DEV?"));

                Assert.Equal("-113,\"Undefined header\"", mode.ScpiError(":RAD:FOO 1"));
                // RADI is neither the short form RAD nor the long form RADIO, so the header is
                // undefined.
                Assert.Equal("-113,\"Undefined header\"", mode.ScpiError(":RADI:DEV?"));
                // Each ScpiError call has taken its error off the queue, so the queue reads empty
                // here.
                Assert.Equal("0,\"No error\"", mode.Scpi(":SYSTem:ERRor?"));
            }
        }
    }
}
