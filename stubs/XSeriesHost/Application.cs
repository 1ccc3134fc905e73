// Stand-in for the X-Series analyzer's application framework: applications, measurements, the main form (written from the mode's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.NBuild.Remote;
using Agilent.SA.Plugins.Application;
using Agilent.SA.QuickSAData;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces
{
    public enum InstrumentStyle { Scpi }

    public interface IApplicationInfo
    {
        string Name { get; }
    }

    public interface IMeasurement
    {
        string Name { get; }
        IDataDictionary DataDictionary { get; }
        /// The measurement's trace n (from 1) as last acquired; null when there is none.
        double[] GetTrace(int n);
    }
}

namespace Agilent.SA.Plugins.Application
{
    public interface IApplication
    {
        string Name { get; }
        IApplicationInfo ApplicationInfo { get; }
        IDataDictionary DataDictionary { get; }
        ScpiExtender ScpiExtender { get; }
        IMeasurement CurrentMeasurement { get; }
        IMeasurement GetMeasurement(string name);
    }
}

namespace Agilent.SA.Application
{
    internal class ApplicationInfo : IApplicationInfo
    {
        public ApplicationInfo(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public class MeasurementBase : IMeasurement
    {
        private double[][] m_traces;

        public MeasurementBase(string name, IApplication application)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public IDataDictionary DataDictionary { get; } = new DataDictionary();

        /// Acquires the measurement's traces from the instrument.
        internal void Restart() { m_traces = Instrument.Acquire(Name); }

        public double[] GetTrace(int n) { return m_traces != null && n <= m_traces.Length ? m_traces[n - 1] : null; }
    }

    /// Where a shared parameter's SCPI stands: its header, for the command and/or the query.
    public class SharingInfo
    {
        public SharingInfo(string header, string alias, bool command, bool query)
        {
            Header = header;
            Alias = alias;
            Command = command;
            Query = query;
        }

        internal string Header { get; private set; }
        internal string Alias { get; private set; }
        internal bool Command { get; private set; }
        internal bool Query { get; private set; }
    }

    public static class StateSharing
    {
        /// Gives each shared parameter that the application holds the SCPI that its sharing entry names.
        public static void Configure(ApplicationBase application, Dictionary<string, SharingInfo> table)
        {
            foreach (KeyValuePair<string, SharingInfo> entry in table)
            {
                object setting = application.DataDictionary[entry.Key];
                object[] items = setting is ParameterArray array ? array.Items : new[] { setting };
                foreach (string header in new[] { entry.Value.Header, entry.Value.Alias })
                {
                    if (setting == null || string.IsNullOrEmpty(header))
                        continue;
                    if (entry.Value.Command)
                        application.ScpiExtender.SetScpiCommand(header, items);
                    if (entry.Value.Query)
                        application.ScpiExtender.SetScpiQuery(header, items);
                }
            }
        }
    }

    public abstract class ApplicationBase : IApplication, IDisposable
    {
        private readonly List<IMeasurement> m_measurements = new List<IMeasurement>();
        private IMeasurement m_currentMeasurement;

        protected Dictionary<string, SharingInfo> _sharingTable = new Dictionary<string, SharingInfo>();

        public event EventHandler MeasurementSwappedEvent;

        protected ApplicationBase()
        {
            Tree = new ScpiTree();
            ScpiExtender = new ScpiExtender(Tree);
            DataDictionary.Add("PlatformDatabase", Instrument.PlatformDatabase());
            AddExtGain("ExtGainPreampDb", "[:SENSe]:CORRection:EGAin:PREamp");
            AddExtGain("ExtGainMsDb", "[:SENSe]:CORRection:EGAin:MS");
            AddExtGain("ExtGainBtsDb", "[:SENSe]:CORRection:EGAin:BTS");
            AddExtGain("ExtGainMsLossDb", "[:SENSe]:CORRection:EGAin:MS:LOSS");
            AddExtGain("ExtGainBtsLossDb", "[:SENSe]:CORRection:EGAin:BTS:LOSS");
            EnumParameter<ExtGain> extGain = new EnumParameter<ExtGain>(true) { Key = "ExtGainEnum" };
            DataDictionary.Add(extGain.Key, extGain);
            ScpiExtender.SetScpiAlias(extGain, "[:SENSe]:CORRection:EGAin:TYPE", true, true);
        }

        private void AddExtGain(string key, string header)
        {
            NumericParameter gain = new NumericParameter(key, 0, -100, 100);
            DataDictionary.Add(key, gain);
            ScpiExtender.SetScpiAlias(gain, header, true, true);
        }

        public string ApplicationName { get; set; }
        public string Name { get { return ApplicationName; } }
        public int HelpContext { get; set; }
        public IApplicationInfo ApplicationInfo { get; private set; }
        public IDataDictionary DataDictionary { get; } = new DataDictionary();
        public ScpiExtender ScpiExtender { get; private set; }
        internal ScpiTree Tree { get; private set; }

        public virtual IMeasurement CurrentMeasurement
        {
            get { return m_currentMeasurement; }
            set
            {
                m_currentMeasurement = value;
                MeasurementSwappedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Initialize(IApplicationInfo appInfo, string measName)
        {
            ApplicationInfo = appInfo;
        }

        public void AddMeasurement(IMeasurement measurement) { m_measurements.Add(measurement); }

        public IMeasurement GetMeasurement(string name)
        {
            return m_measurements.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// Selects the measurement named on the command line, else the default one.
        public void SetDefaultOrSelectedMeasurement(IMeasurement defaultMeasurement, string measName)
        {
            CurrentMeasurement = (measName != null ? GetMeasurement(measName) : null) ?? defaultMeasurement;
        }

        protected internal virtual void AddScpi(ScpiTree theTree)
        {
            theTree.GetOrCreate("*IDN").Query = new ScpiQuery((args, suffix) =>
                "XSeriesHost stand-in," + Name + ",0," + new Agilent.SA.Utils.AssemblySettings()["ApplicationVersion"]);
            theTree.GetOrCreate(":SYSTem:ERRor[:NEXT]").Query = new ScpiQuery((args, suffix) => theTree.NextError());
            theTree.GetOrCreate(":TRIGger[:SEQuence]");
            theTree.GetOrCreate(":CONFigure").Query = new ScpiQuery((args, suffix) => CurrentMeasurement.Name);
            foreach (IMeasurement measurement in m_measurements)
                theTree.GetOrCreate(":CONFigure:" + measurement.Name).Command =
                    new ScpiCommand((args, suffix) => { CurrentMeasurement = measurement; return null; });
        }

        protected void AddInitPauResCommands(ScpiTree theTree)
        {
            theTree.GetOrCreate(":INITiate[:IMMediate]").Command = new ScpiCommand((args, suffix) => { DoStart(); return null; });
            theTree.GetOrCreate(":INITiate:PAUSe").Command = new ScpiCommand((args, suffix) => { Paused = true; return null; });
            theTree.GetOrCreate(":INITiate:RESume").Command = new ScpiCommand((args, suffix) => { Paused = false; return null; });
        }

        internal bool Paused { get; private set; }

        /// Starts the current measurement.
        protected internal virtual void DoStart()
        {
            Paused = false;
            (CurrentMeasurement as MeasurementBase)?.Restart();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Agilent.Sa.SystemBase
{
    public abstract class ApplicationMainBase
    {
        internal static string[] Arguments = new string[0];

        protected static void DoMain<TMain, TForm>(string[] args) where TForm : Form, new()
        {
            Arguments = args;
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new TForm());
        }
    }

    /// The analyzer's window: it starts the application, shows its view and opens the SCPI port.
    public abstract class ApplicationFormBase : Form
    {
        private ScpiPort m_port;

        protected ApplicationBase _theApp;
        protected ApplicationView _theAppView;

        protected ApplicationFormBase()
        {
            ClientSize = new System.Drawing.Size(1000, 640);
        }

        protected abstract void CreateView();

        protected void Start<T>(string name) where T : ApplicationBase, new()
        {
            _theApp = new T();
            _theApp.Initialize(new ApplicationInfo(name), ApplicationMainBase.Arguments.FirstOrDefault());
            _theApp.AddScpi(_theApp.Tree);
            Instrument.Hook(_theApp.DataDictionary);
            CreateView();
            _theAppView.Dock = DockStyle.Fill;
            Controls.Add(_theAppView);
            m_port = new ScpiPort(this, _theApp.Tree);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_port?.Close();
            _theApp?.Dispose();
            base.OnFormClosed(e);
        }
    }
}
