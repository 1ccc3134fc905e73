/*
 * Checks the mode's start-up state in-process through ModeHost. It also runs the built program as
 * a separate process to check that its TCP SCPI port survives a client that resets its connection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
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
                // After start-up CFWimax is current both as an object and as :CONFigure? reports
                // it, and *IDN? names FixWimax.
                Assert.IsType<CombinedFixWimaxMeasurement>(mode.App.CurrentMeasurement);
                Assert.Equal("CFWimax", mode.Scpi(":CONFigure?"));
                Assert.IsType<CFWimaxViewContainer>(mode.Display.ActiveMeasurementView);
                Assert.Contains("FixWimax", mode.Scpi("*IDN?"));
            }
        }

        /// The program started as the README starts it; a client that resets its connection must not end it.
        [Fact]
        public void PortStillAnswersAfterAClientResetsItsConnection()
        {
            // Runs FixWimaxApplication.exe from the test output folder under mono, with standard
            // output redirected so the port line can be read.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FixWimaxApplication.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            // Port 0 lets the system pick a free port, and the program prints the port it got.
            start.EnvironmentVariables["XSA_SCPI_PORT"] = "0";
            using (Process program = Process.Start(start))
            {
                try
                {
                    Task<string> opened = program.StandardOutput.ReadLineAsync(); // "SCPI port: 127.0.0.1:<port>", once the port is open
                    Assert.True(opened.Wait(30000));
                    int port = int.Parse(opened.Result.Substring(opened.Result.LastIndexOf(':') + 1));
                    Socket reset = new TcpClient("127.0.0.1", port).Client;
                    reset.LingerState = new LingerOption(true, 0); // Close() sends a reset
                    reset.Close();
                    // Gives the server half a second to meet the reset before the next client
                    // connects.
                    Thread.Sleep(500);
                    using (TcpClient client = new TcpClient("127.0.0.1", port))
                    {
                        new StreamWriter(client.GetStream()) { AutoFlush = true }.Write("*IDN?\n");
                        Assert.Contains("FixWimax", new StreamReader(client.GetStream()).ReadLine());
                    }
                }
                finally
                {
                    // Kills the program even when an assertion failed, so no process is left
                    // running after the test.
                    if (!program.HasExited)
                        program.Kill();
                }
            }
        }
    }
}
