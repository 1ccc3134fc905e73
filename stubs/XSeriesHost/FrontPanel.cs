// Stand-in for the X-Series analyzer's front panel: display area, hardkeys, softkey column and panels (written from the mode's calls).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Framework;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Plugins.Application;
using Agilent.SA.UIControls;
using Agilent.SA.UILogicalModules;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon
{
    public enum SoftKeyStates { Default, Selected, Neutral }

    public enum OneOfNBranchStyle { OneOfNBranch, SingleSubmenu }

    public enum ImmediateActionStyle { SelectableNoUpdateSpecan }

    public enum RotaryStyle { ManualRotary }

    public interface ISoftKeyInfo
    {
        string Name { get; set; }
        string LabelText1 { get; set; }
        string Readback1 { get; set; }
        string SupplementalText { get; set; }
        int HelpContext { get; set; }
        int Position { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        SoftKeyStates KeyState { get; set; }
    }

    public interface IBranchSoftKeyInfo : ISoftKeyInfo
    {
        SoftPanelActivationInfo BranchContext { get; set; }
    }

    public interface IOneOfNBranchSoftKeyInfo : IBranchSoftKeyInfo
    {
        OneOfNBranchStyle ButtonStyle { get; set; }
        IEnumParameter SelectedEnumParameter { get; set; }
    }

    public interface IOneOfNSelectionSoftKeyInfo : ISoftKeyInfo
    {
        ImmediateActionStyle ButtonStyle { get; set; }
        object ButtonData { get; set; }
        EventHandler Click { get; set; }
    }

    public interface IRotarySoftKeyInfo : ISoftKeyInfo
    {
        RotaryStyle ButtonStyle { get; set; }
        bool UserEnabled { get; set; }
        IBooleanParameter SelectedBooleanParameter { get; set; }
        void AddElement(string text, bool selected);
    }

    /// One softkey; a change to what it shows is passed to its panel.
    internal class SoftKeyInfo : IOneOfNBranchSoftKeyInfo, IOneOfNSelectionSoftKeyInfo, IRotarySoftKeyInfo
    {
        private string m_label;
        private string m_readback;
        private string m_supplementalText;
        private bool m_visible = true;
        private SoftKeyStates m_keyState;
        private readonly List<string> m_elements = new List<string>();

        internal SoftPanel Owner { get; set; }

        public string Name { get; set; }
        public string LabelText1 { get { return m_label; } set { Set(ref m_label, value); } }
        public string Readback1 { get { return m_readback; } set { Set(ref m_readback, value); } }
        public string SupplementalText { get { return m_supplementalText; } set { Set(ref m_supplementalText, value); } }
        public bool Visible { get { return m_visible; } set { Set(ref m_visible, value); } }
        public SoftKeyStates KeyState { get { return m_keyState; } set { Set(ref m_keyState, value); } }
        public int HelpContext { get; set; }
        public int Position { get; set; }
        public bool Enabled { get; set; } = true;
        public bool UserEnabled { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }
        public IEnumParameter SelectedEnumParameter { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public object ButtonData { get; set; }
        public EventHandler Click { get; set; }
        OneOfNBranchStyle IOneOfNBranchSoftKeyInfo.ButtonStyle { get; set; }
        ImmediateActionStyle IOneOfNSelectionSoftKeyInfo.ButtonStyle { get; set; }
        RotaryStyle IRotarySoftKeyInfo.ButtonStyle { get; set; }

        public void AddElement(string text, bool selected) { m_elements.Add(text); }

        /// What the key shows: its label, its readback and its supplemental text, a line each.
        internal string Text
        {
            get { return string.Join("\n", new[] { LabelText1, Readback1, SupplementalText }.Where(t => !string.IsNullOrEmpty(t))); }
        }

        private void Set<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            Owner?.OnKeysChanged();
        }
    }

    public static class SoftKeyInfoFactory
    {
        public static T CreateInstance<T>(T existing) where T : class, ISoftKeyInfo
        {
            return existing ?? (T)(object)new SoftKeyInfo();
        }
    }

    /// What opens a panel: its type (made with the args, if any) or a panel made already.
    public class SoftPanelActivationInfo
    {
        private readonly Type m_type;
        private readonly object[] m_args;
        private readonly SoftPanel m_panel;

        public SoftPanelActivationInfo(Type type) : this(type, null) { }

        public SoftPanelActivationInfo(Type type, object[] args)
        {
            m_type = type;
            m_args = args;
        }

        internal SoftPanelActivationInfo(SoftPanel panel) { m_panel = panel; }

        internal SoftPanel Create(IDataDictionary data)
        {
            if (m_panel != null)
                return m_panel;
            return (SoftPanel)(m_args != null ? Activator.CreateInstance(m_type, data, m_args) : Activator.CreateInstance(m_type, data));
        }
    }

    public class EventConnectionManager { }

    public class OneOfNInfoList : List<ISoftKeyInfo>
    {
        public IParameter BindParameter { get; set; }
    }

    /// A panel of softkeys, in pages split by page breaks.
    public class SoftPanel
    {
        private readonly List<SoftKeyInfo> m_keys = new List<SoftKeyInfo>();

        protected IDataDictionary _dataDictionary;

        internal event EventHandler KeysChanged;

        public SoftPanel(IDataDictionary data) { _dataDictionary = data; }

        public string Name { get; set; }
        public string Title { get; set; }
        public int HelpContext { get; set; }
        public EventHandler ActiveContext { get; set; }
        public PaintEventHandler Paint { get; set; }
        public List<OneOfNInfoList> OneOfNInfoListCollection { get; } = new List<OneOfNInfoList>();
        /// The softkey column that shows the panel.
        public Control ParentControl { get { return Container; } }
        internal SoftPanelContainer Container { get; set; }

        public void Add(ISoftKeyInfo key)
        {
            ((SoftKeyInfo)key).Owner = this;
            m_keys.Add((SoftKeyInfo)key);
        }

        public void AddPageBreak() { m_keys.Add(null); }

        /// Goes back to the panel that branched to this one.
        public void Previous() { Container?.Previous(); }

        protected virtual void ConnectEvents() { }

        protected virtual void DisconnectEvents() { }

        internal void Connect() { ConnectEvents(); }

        internal void Disconnect() { DisconnectEvents(); }

        internal void OnKeysChanged() { KeysChanged?.Invoke(this, EventArgs.Empty); }

        internal List<List<SoftKeyInfo>> Pages()
        {
            List<List<SoftKeyInfo>> pages = new List<List<SoftKeyInfo>> { new List<SoftKeyInfo>() };
            foreach (SoftKeyInfo key in m_keys)
            {
                if (key == null)
                    pages.Add(new List<SoftKeyInfo>());
                else if (key.Visible)
                    pages[pages.Count - 1].Add(key);
            }
            return pages;
        }
    }

    public class SoftPanelInfo : SoftPanel
    {
        public SoftPanelInfo(IDataDictionary data) : base(data) { }

        public SoftPanelInfo(IDataDictionary data, object[] args) : base(data) { }
    }

    /// The Mode Setup panel: it builds its keys, then calls the EventHandler found in its args with itself as sender.
    public class ModeSetupPanelBaseInfo : SoftPanelInfo
    {
        public ModeSetupPanelBaseInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            InitializeComponent();
            foreach (EventHandler handler in args.OfType<EventHandler>())
                handler(this, EventArgs.Empty);
        }

        protected virtual void InitializeComponent() { }
    }

    public class BlankPanelInfo : SoftPanelInfo
    {
        public BlankPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            Title = (string)args[0];
        }
    }
}

namespace Agilent.SA.Application.Controls
{
    public class RecallPanel : SoftPanel
    {
        public RecallPanel(IDataDictionary data) : base(data)
        {
            Title = "Recall";
            Add(StateButton = new SoftKeyInfo { LabelText1 = "State", SupplementalText = "From Register" });
            Add(TraceUpdateButton = new SoftKeyInfo { LabelText1 = "Trace Update" });
            Add(ImportDataButton = new SoftKeyInfo { LabelText1 = "Import Data" });
        }

        public ISoftKeyInfo StateButton { get; private set; }
        public ISoftKeyInfo TraceUpdateButton { get; private set; }
        public ISoftKeyInfo ImportDataButton { get; private set; }
    }

    public class SoappExportPanel : SoftPanelInfo
    {
        public SoappExportPanel(IDataDictionary data, IApplication application) : base(data)
        {
            Title = "Export Data";
        }
    }
}

namespace Agilent.SA.UIControls
{
    /// The softkey column: the active panel's title and six keys of its current page, with a More key when it has more pages.
    public class SoftPanelContainer : Panel
    {
        private const int KeysPerPage = 6;

        private readonly IDataDictionary m_dataDictionary;
        private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Stack<SoftPanel> m_history = new Stack<SoftPanel>();
        private SoftPanel m_panel;
        private int m_page;

        public SoftPanelContainer(IDataDictionary data)
        {
            m_dataDictionary = data;
            Keys = new Button[KeysPerPage + 1];
            for (int slot = Keys.Length - 1; slot >= 0; slot--)
            {
                int pressed = slot;
                Keys[slot] = new Button { Dock = DockStyle.Top, Height = 64 };
                Keys[slot].Click += (sender, e) => Press(pressed);
                Controls.Add(Keys[slot]);
            }
            Controls.Add(m_title);
            AppPanelProvider[typeof(RecallPanel)] = new RecallPanel(data);
        }

        public Dictionary<Type, SoftPanel> AppPanelProvider { get; } = new Dictionary<Type, SoftPanel>();
        public SoftPanel ActivePanel { get { return m_panel; } }
        internal Button[] Keys { get; private set; }

        public void SetContext(SoftPanelActivationInfo info) { SetContext(info.Create(m_dataDictionary)); }

        public void SetContext(SoftPanel panel)
        {
            m_history.Clear();
            Show(panel);
        }

        public void Previous()
        {
            if (m_history.Count > 0)
                Show(m_history.Pop());
        }

        /// A softkey pressed: 0 to 5 on the current page, 6 the More key.
        internal void Press(int slot)
        {
            List<List<SoftKeyInfo>> pages = m_panel.Pages();
            if (slot == KeysPerPage)
            {
                m_page = (m_page + 1) % pages.Count;
                ShowKeys();
                return;
            }
            SoftKeyInfo key = pages[m_page].ElementAtOrDefault(slot);
            if (key == null || !key.Enabled)
                return;
            if (key.BranchContext != null)
            {
                m_history.Push(m_panel);
                Show(key.BranchContext.Create(m_dataDictionary));
            }
            else
                key.Click?.Invoke(key, EventArgs.Empty);
        }

        private void Show(SoftPanel panel)
        {
            if (m_panel != null)
            {
                m_panel.KeysChanged -= OnKeysChanged;
                m_panel.Disconnect();
            }
            m_panel = panel;
            m_page = 0;
            panel.Container = this;
            panel.Connect();
            panel.KeysChanged += OnKeysChanged;
            panel.ActiveContext?.Invoke(panel, EventArgs.Empty);
            ShowKeys();
        }

        private void OnKeysChanged(object sender, EventArgs e) { ShowKeys(); }

        private void ShowKeys()
        {
            List<List<SoftKeyInfo>> pages = m_panel.Pages();
            m_title.Text = m_panel.Title;
            for (int slot = 0; slot < KeysPerPage; slot++)
            {
                SoftKeyInfo key = pages[m_page].ElementAtOrDefault(slot);
                Keys[slot].Text = key != null ? key.Text : "";
                Keys[slot].BackColor = key != null && key.KeyState == SoftKeyStates.Selected ? Color.LightSkyBlue : SystemColors.Control;
            }
            Keys[KeysPerPage].Text = pages.Count > 1 ? "More\n" + (m_page + 1) + " of " + pages.Count : "";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_panel?.Paint?.Invoke(m_panel, e);
        }
    }
}

namespace Agilent.SA.Application
{
    /// The display area with the current measurement's view, the hardkeys and the softkey column.
    public class ApplicationView : UserControl
    {
        private readonly Dictionary<string, Action> m_hardkeys = new Dictionary<string, Action>();
        private readonly Panel m_display = new Panel { Dock = DockStyle.Fill };

        protected IApplication _application;
        protected Control _currentMeasView;

        public ApplicationView() { }

        public ApplicationView(InstrumentStyle theStyle, IApplication theApp)
        {
            _application = theApp;
            PanelBase = new SoftPanelContainer(theApp.DataDictionary) { Dock = DockStyle.Right, Width = 170 };
            m_hardkeys.Add("Mode Setup", ProcessModeSetup);
            m_hardkeys.Add("FREQ", ProcessFrequency);
            m_hardkeys.Add("Restart", ((ApplicationBase)theApp).DoStart);
            m_hardkeys.Add("Save", ProcessSave);
            m_hardkeys.Add("Recall", () => PanelBase.SetContext(PanelBase.AppPanelProvider[typeof(RecallPanel)]));
            FlowLayoutPanel hardkeys = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            foreach (KeyValuePair<string, Action> hardkey in m_hardkeys)
            {
                Button button = new Button { Text = hardkey.Key, Width = 100 };
                button.Click += (sender, e) => hardkey.Value();
                hardkeys.Controls.Add(button);
            }
            Controls.Add(m_display);
            Controls.Add(PanelBase);
            Controls.Add(hardkeys);
        }

        public IApplication Application { get { return _application; } }
        public IDataDictionary DataDictionary { get { return _application.DataDictionary; } }
        public SoftPanelContainer PanelBase { get; private set; }

        public Control ActiveMeasurementView
        {
            get { return m_display.Controls.Count > 0 ? m_display.Controls[0] : null; }
            set
            {
                m_display.Controls.Clear();
                value.Dock = DockStyle.Fill;
                m_display.Controls.Add(value);
            }
        }

        internal void PressHardkey(string name) { m_hardkeys[name](); }

        /// Makes the measurement's view, a control made from the measurement; the current measurement's becomes _currentMeasView.
        protected void AddView(IMeasurement meas, Type viewType, object args)
        {
            Control view = (Control)Activator.CreateInstance(viewType, meas);
            if (meas == _application.CurrentMeasurement)
                _currentMeasView = view;
        }

        protected virtual void ProcessModeSetup() { }

        protected virtual void ProcessFrequency() { }

        /// The Save panel: a key for each panel registered with the save/recall service under the application's name.
        private void ProcessSave()
        {
            SoftPanel save = new SoftPanel(DataDictionary) { Title = "Save" };
            foreach (KeyValuePair<SaveRecallPanelType, SoftPanel> registered in SaveRecallService.Instance.Panels(_application.Name))
                save.Add(new SoftKeyInfo { LabelText1 = registered.Key.ToString(), BranchContext = new SoftPanelActivationInfo(registered.Value) });
            PanelBase.SetContext(save);
        }
    }
}

namespace Agilent.SA.InstInterfaces
{
    public enum SaveRecallPanelType { State, Data }

    public interface ISaveRecallService { }

    public interface ISaveRecallUI
    {
        void Register(SaveRecallPanelType type, string applicationName, SoftPanel panel);
    }
}

namespace Agilent.SA.UILogicalModules
{
    internal class SaveRecallService : ISaveRecallService, ISaveRecallUI
    {
        private readonly Dictionary<Tuple<string, SaveRecallPanelType>, SoftPanel> m_panels = new Dictionary<Tuple<string, SaveRecallPanelType>, SoftPanel>();

        public static readonly SaveRecallService Instance = new SaveRecallService();

        public void Register(SaveRecallPanelType type, string applicationName, SoftPanel panel)
        {
            m_panels[Tuple.Create(applicationName, type)] = panel;
        }

        internal IEnumerable<KeyValuePair<SaveRecallPanelType, SoftPanel>> Panels(string applicationName)
        {
            return m_panels.Where(p => p.Key.Item1 == applicationName).Select(p => new KeyValuePair<SaveRecallPanelType, SoftPanel>(p.Key.Item2, p.Value));
        }
    }
}

namespace Agilent.SA.Framework
{
    using Agilent.SA.UILogicalModules;

    public static class InstrumentServiceProvider
    {
        public static T GetService<T>() where T : class
        {
            return SaveRecallService.Instance as T;
        }
    }
}

namespace Agilent.SA.Utils
{
    public static class ControlsHelper
    {
        /// Runs the action on the control's thread, or at once when the control has no handle.
        public static void SafeBeginInvoke(Control control, MethodInvoker action)
        {
            if (control != null && control.IsHandleCreated)
                control.BeginInvoke(action);
            else
                action();
        }
    }

    public class AssemblySettings
    {
        public string this[string key]
        {
            get { return key == "ApplicationVersion" ? (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(AssemblySettings).Assembly).GetName().Version.ToString() : null; }
        }
    }
}

namespace Agilent.SA.Measurements.MeasurementUtils
{
    public static class ResourceCatalog
    {
        public static class SoftpanelResources
        {
            public const string CenterFreq = "Center Freq";
        }
    }
}
