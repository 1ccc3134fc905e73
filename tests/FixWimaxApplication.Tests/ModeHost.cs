using System;
using Agilent.SA.Application;
using Agilent.SA.FixWimaxApplication;
using Agilent.SA.UIControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FixWimaxApplication.Tests
{
    /// The mode started as FixWimaxMainForm starts it: OnLoad starts the application and creates its display.
    internal class ModeHost : FixWimaxMainForm
    {
        public ModeHost()
        {
            // A port of 0 lets the system pick any free port instead of 5025, so hosts created one
            // after another don't clash.
            Environment.SetEnvironmentVariable("XSA_SCPI_PORT", "0");
            OnLoad(EventArgs.Empty);
        }

        public ApplicationBase App { get { return _theApp; } }

        public FixWimaxAppDisplay Display { get { return (FixWimaxAppDisplay)_theAppView; } }

        public SoftPanelContainer Softkeys { get { return Display.PanelBase; } }

        /// <summary>
        /// Runs the command directly on the calling thread, without going through the TCP port.
        /// </summary>
        public string Scpi(string line) { return App.Tree.Execute(line); }

        /// Sends the command, then returns what :SYSTem:ERRor? answers.
        public string ScpiError(string line)
        {
            Scpi(line);
            // Reads one entry of the error queue; that entry is consumed.
            return Scpi(":SYST:ERR?");
        }
    }
}
