/*
 * Extends the base mode setup panel with a "Preset Profile" branch key bound to the enum parameter
 * "CFWiMAX_Mode_Preset_Profile". The key's readback text is rebuilt from resource strings whenever
 * that parameter changes, the panel paints, or the panel becomes the active context. Value-change
 * notifications are queued through SafeBeginInvoke on the parent control before the readback is
 * updated. ConnectEvents and DisconnectEvents add and remove the same handler as a pair.
 */
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.FixWimaxApplication
{
    internal class ModeSetupPanelInfo : ModeSetupPanelBaseInfo
    {
        // This panel includes
        // "Preset Profile" branch softkey

        private IOneOfNBranchSoftKeyInfo m_PresetProfileButton;
        /// <summary>
        /// Holds the readback strings, read from the resources tied to
        /// CFWiMAX_Mode_ModeSetup_PanelInfo.
        /// </summary>
        private ResourceManager _res;

        public ModeSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            _res = new ResourceManager(typeof(CFWiMAX_Mode_ModeSetup_PanelInfo));
        }

        /// <summary>
        /// Base setup runs first, then the preset key is added at position 0. Its initial readback
        /// "10 MHz" shows until the first paint or activation replaces it.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            // Initialize and Add Preset Profile button to the panel
            m_PresetProfileButton = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(m_PresetProfileButton);
            m_PresetProfileButton.Name = "_PresetProfile";
            m_PresetProfileButton.ButtonStyle = OneOfNBranchStyle.OneOfNBranch;
            m_PresetProfileButton.LabelText1 = "Preset Profile";
            m_PresetProfileButton.Readback1 = "10 MHz";
            m_PresetProfileButton.SelectedEnumParameter = _dataDictionary["CFWiMAX_Mode_Preset_Profile"] as IEnumParameter;
            m_PresetProfileButton.BranchContext = new SoftPanelActivationInfo(typeof(CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo));
            m_PresetProfileButton.Position = 0;
            this.Add(m_PresetProfileButton);

            this.Name = "Mode Setup";
            this.Title = "Mode Setup";

            ActiveContext = OnActiveContext;
            Paint = OnPaint;
        }

        /// <summary>
        /// Subscribes after the base events are connected; if the parameter cannot be fetched,
        /// nothing is subscribed.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                var preset = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
                if (preset != null)
                    preset.ValueChanged += On_PresetProfile_ValueChanged;
            }
        }

        /// <summary>
        /// Must fetch the same key and remove the same handler that ConnectEvents added, so
        /// repeated connect and disconnect cycles do not stack subscriptions.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                var preset = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
                if (preset != null)
                    preset.ValueChanged -= On_PresetProfile_ValueChanged;
            }
        }

        private void On_PresetProfile_ValueChanged(object sender, System.EventArgs e)
        {
            // The update is queued onto the parent control through SafeBeginInvoke, so the
            // readback is set there rather than inside the caller that raised ValueChanged.
            ControlsHelper.SafeBeginInvoke(this.ParentControl, () => Do_PresetProfile_ValueChanged());
        }

        private delegate void Optimization_ValueChanged_Delegate();

        /// <summary>
        /// Compares the parameter value against each enum member in turn and reads the matching
        /// resource string; resource names drop the decimal point. For example, 1_25MHz maps to
        /// "PresetProfile125MHzReadBack1" and 5_5MHz to "PresetProfile55MHzReadBack1". Any value
        /// matching none of the listed members, 28 MHz included, falls through to the final 28 MHz
        /// string.
        /// </summary>
        private void Do_PresetProfile_ValueChanged()
        {
            var preset = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
            if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_25MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile125MHzReadBack1");     
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_50MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile150MHzReadBack1");
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_75MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile175MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_5MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile25MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_75MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile275MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile3MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3_5MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile35MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile5MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5_5MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile55MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_6MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile6MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_7MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile7MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_10MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile10MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_11MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile11MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_12MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile12MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_14MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile14MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_15MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile15MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_20MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile20MHzReadBack1"); 
            else if ((Enum_CFWiMAX_Mode_PresetProfile)preset.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_24MHz)
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile24MHzReadBack1"); 
            else // preset Proflie 28M
                m_PresetProfileButton.Readback1 = _res.GetString("PresetProfile28MHzReadBack1"); 
        }

        /// <summary>
        /// Recomputes the readback on every paint, so the key also reflects a value changed while
        /// no handler was connected.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Do_PresetProfile_ValueChanged();
        }

        /// <summary>
        /// Refreshes the readback whenever the panel becomes the active context, before the user
        /// sees it.
        /// </summary>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            Do_PresetProfile_ValueChanged();
        }

        #region public Properties

        /// <summary>
        /// Exposed so the application view's mode setup callback can set this key's help context.
        /// </summary>
        public IOneOfNBranchSoftKeyInfo PresetProfileKey
        {
            get { return m_PresetProfileButton; }
        }

        #endregion
    }
}
