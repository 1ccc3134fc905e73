/*
 * Builds a soft-key panel with nineteen keys for choosing the WiMAX mode's preset profile, each
 * tied to one Enum_CFWiMAX_Mode_PresetProfile value from 1_25MHz to 28MHz. InitializeSoftPanelInfo
 * creates the keys, lays them out six per page over four pages, and groups them into one one-of-N
 * list bound to the CFWiMAX_Mode_Preset_Profile parameter of the data dictionary. A key's click
 * handler writes its enum value into that parameter and returns to the parent panel.
 * Update_PresetProfile_Collection_SoftKeys marks the key matching the parameter as Selected; it
 * runs on paint, on becoming the active context, and after the parameter's ValueChanged event,
 * which ConnectEvents subscribes and DisconnectEvents removes.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.FixWimaxApplication
{
    /// <summary>
    /// Summary description for CFWiMAX_Mode_ModeSetup_PresetProfile.
    /// </summary>
    public class CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Measurement handed in through args[0] by the second constructor; the single-argument
        /// constructor leaves it null.
        /// </summary>
        MeasurementBase _theMeas;
        /// <summary>
        /// Resource lookup keyed to this class's type; it supplies every key label (for example
        /// "MHz125LabelText1") and the panel title ("Title") by name.
        /// </summary>
        ResourceManager _res;
        /// <summary>
        /// One field per key, nineteen in all. Each is null until InitializeSoftPanelInfo assigns
        /// it, and Update_PresetProfile_Collection_SoftKeys dereferences every one, so that method
        /// must not run before initialization has finished.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _MHz125Button;
        IOneOfNSelectionSoftKeyInfo _MHz150Button;
        IOneOfNSelectionSoftKeyInfo _MHz175Button;
        IOneOfNSelectionSoftKeyInfo _MHz25Button;
        IOneOfNSelectionSoftKeyInfo _MHz275Button;
        IOneOfNSelectionSoftKeyInfo _MHz3Button;
        IOneOfNSelectionSoftKeyInfo _MHz35Button;
        IOneOfNSelectionSoftKeyInfo _MHz5Button;
        IOneOfNSelectionSoftKeyInfo _MHz55Button;
        IOneOfNSelectionSoftKeyInfo _MHz6Button;
        IOneOfNSelectionSoftKeyInfo _MHz7Button;
        IOneOfNSelectionSoftKeyInfo _MHz10Button;
        IOneOfNSelectionSoftKeyInfo _MHz11Button;
        IOneOfNSelectionSoftKeyInfo _MHz12Button;
        IOneOfNSelectionSoftKeyInfo _MHz14Button;
        IOneOfNSelectionSoftKeyInfo _MHz15Button;
        IOneOfNSelectionSoftKeyInfo _MHz20Button;
        IOneOfNSelectionSoftKeyInfo _MHz24Button;
        IOneOfNSelectionSoftKeyInfo _MHz28Button;

        /// <summary>
        /// CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo constructor. 
        /// </summary>
        /// <param name="data">An IDataDictionary</param>
        public CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo(IDataDictionary data)
            : base(data)
        {
            // No measurement is available in this form, so the field is set to null explicitly
            // before the shared initialization runs.
            _theMeas = null;
            _res = new ResourceManager(typeof(CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo));
            InitializeSoftPanelInfo(data);
        }

        /// <summary>
        /// CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo constructor. 
        /// </summary>
        /// <param name="data">An IDataDictionary</param>
        public CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args must contain at least one element, and a non-null args[0] must be a
            // MeasurementBase; otherwise the index throws or the cast throws InvalidCastException
            // before any key is built.
            _theMeas = (MeasurementBase)args[0];
            // The resource manager has to exist before InitializeSoftPanelInfo, which reads every
            // label and the title through it.
            _res = new ResourceManager(typeof(CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo));
            InitializeSoftPanelInfo(data);
        }

		/// <summary>
		/// Builds the whole panel in one pass: create the nineteen keys, configure each, add them
		/// to the panel with page breaks, set panel-level properties and hooks, then group all keys
		/// into a one-of-N list bound to the preset-profile parameter. The keys must be created
		/// before they are configured and configured before they are added and grouped, because
		/// every later step dereferences the fields.
		/// </summary>
		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
            // The direct cast throws InvalidCastException if the "PlatformDatabase" entry exists
            // but is not a Hashtable; a missing or null entry gives null.
            Hashtable db = (Hashtable)data["PlatformDatabase"];
            // Reads the maximum information bandwidth, in hertz, from the platform database
            // through InfoBwUtils.GetMaxInfoBW.
            double MaxInfoBw_Hz = Agilent.SA.Measurements.InfoBwUtils.GetMaxInfoBW(db);

            // Each field is still null when passed to the factory; the instance the factory
            // returns is what gets stored back in the field.
            _MHz125Button = SoftKeyInfoFactory.CreateInstance(_MHz125Button);
            _MHz150Button = SoftKeyInfoFactory.CreateInstance(_MHz150Button);
            _MHz175Button = SoftKeyInfoFactory.CreateInstance(_MHz175Button);
            _MHz25Button = SoftKeyInfoFactory.CreateInstance(_MHz25Button);
            _MHz275Button = SoftKeyInfoFactory.CreateInstance(_MHz275Button);
            _MHz3Button = SoftKeyInfoFactory.CreateInstance(_MHz3Button);
            _MHz35Button = SoftKeyInfoFactory.CreateInstance(_MHz35Button);
            _MHz5Button = SoftKeyInfoFactory.CreateInstance(_MHz5Button);
            _MHz55Button = SoftKeyInfoFactory.CreateInstance(_MHz55Button);
            _MHz6Button = SoftKeyInfoFactory.CreateInstance(_MHz6Button);
            _MHz7Button = SoftKeyInfoFactory.CreateInstance(_MHz7Button);
            _MHz10Button = SoftKeyInfoFactory.CreateInstance(_MHz10Button);
            _MHz11Button = SoftKeyInfoFactory.CreateInstance(_MHz11Button);
            _MHz12Button = SoftKeyInfoFactory.CreateInstance(_MHz12Button);
            _MHz14Button = SoftKeyInfoFactory.CreateInstance(_MHz14Button);
            _MHz15Button = SoftKeyInfoFactory.CreateInstance(_MHz15Button);
            _MHz20Button = SoftKeyInfoFactory.CreateInstance(_MHz20Button);
            _MHz24Button = SoftKeyInfoFactory.CreateInstance(_MHz24Button);
            _MHz28Button = SoftKeyInfoFactory.CreateInstance(_MHz28Button);


            // Every key block follows the same pattern: name, SelectableNoUpdateSpecan style,
            // resource label, enum value as ButtonData, click handler, HelpContext 0, and a
            // Position from 0 to 5 that restarts on each new page.
            _MHz125Button.Name = "_MHz125"; // name source must be unique for model_lib checker!
            _MHz125Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz125Button.LabelText1 = _res.GetString("MHz125LabelText1");
            // This enum value must match the one written in On_MHz125Button_Clicked and compared
            // in Update_PresetProfile_Collection_SoftKeys; if the three disagree, the highlighted
            // key would not be the one that set the parameter.
            _MHz125Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_25MHz;
            _MHz125Button.Click = On_MHz125Button_Clicked;
            _MHz125Button.HelpContext = 0;
            // Position counts within a page. Keys 1.25 through 3 take positions 0 to 5, which
            // matches the six keys added before the first AddPageBreak.
            _MHz125Button.Position = 0;

            _MHz150Button.Name = "_MHz150"; // name source must be unique for model_lib checker!
            _MHz150Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz150Button.LabelText1 = _res.GetString("MHz150LabelText1");
            _MHz150Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_50MHz;
            _MHz150Button.Click = On_MHz150Button_Clicked;
            _MHz150Button.HelpContext = 0;
            _MHz150Button.Position = 1;

            _MHz175Button.Name = "_MHz175"; // name source must be unique for model_lib checker!
            _MHz175Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz175Button.LabelText1 = _res.GetString("MHz175LabelText1");
            _MHz175Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_75MHz;
            _MHz175Button.Click = On_MHz175Button_Clicked;
            _MHz175Button.HelpContext = 0;
            _MHz175Button.Position = 2;

            _MHz25Button.Name = "_MHz25"; // name source must be unique for model_lib checker!
            _MHz25Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz25Button.LabelText1 = _res.GetString("MHz25LabelText1");
            _MHz25Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_5MHz;
            _MHz25Button.Click = On_MHz25Button_Clicked;
            _MHz25Button.HelpContext = 0;
            _MHz25Button.Position = 3;

            _MHz275Button.Name = "_MHz275"; // name source must be unique for model_lib checker!
            _MHz275Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz275Button.LabelText1 = _res.GetString("MHz275LabelText1");
            _MHz275Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_75MHz;
            _MHz275Button.Click = On_MHz275Button_Clicked;
            _MHz275Button.HelpContext = 0;
            _MHz275Button.Position = 4;

            _MHz3Button.Name = "_MHz3"; // name source must be unique for model_lib checker!
            _MHz3Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz3Button.LabelText1 = _res.GetString("MHz3LabelText1");
            _MHz3Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3MHz;
            _MHz3Button.Click = On_MHz3Button_Clicked;
            _MHz3Button.HelpContext = 0;
            _MHz3Button.Position = 5;

            _MHz35Button.Name = "_MHz35"; // name source must be unique for model_lib checker!
            _MHz35Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz35Button.LabelText1 = _res.GetString("MHz35LabelText1");
            _MHz35Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3_5MHz;
            _MHz35Button.Click = On_MHz35Button_Clicked;
            _MHz35Button.HelpContext = 0;
            // Position returns to 0 because this key opens the second page, right after the first
            // AddPageBreak.
            _MHz35Button.Position = 0;

            _MHz5Button.Name = "_MHz5"; // name source must be unique for model_lib checker!
            _MHz5Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz5Button.LabelText1 = _res.GetString("MHz5LabelText1");
            _MHz5Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5MHz;
            _MHz5Button.Click = On_MHz5Button_Clicked;
            _MHz5Button.HelpContext = 0;
            _MHz5Button.Position = 1;

            _MHz55Button.Name = "_MHz55"; // name source must be unique for model_lib checker!
            _MHz55Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz55Button.LabelText1 = _res.GetString("MHz55LabelText1");
            _MHz55Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5_5MHz;
            _MHz55Button.Click = On_MHz55Button_Clicked;
            _MHz55Button.HelpContext = 0;
            _MHz55Button.Position = 2;

            _MHz6Button.Name = "_MHz6"; // name source must be unique for model_lib checker!
            _MHz6Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz6Button.LabelText1 = _res.GetString("MHz6LabelText1");
            _MHz6Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_6MHz;
            _MHz6Button.Click = On_MHz6Button_Clicked;
            _MHz6Button.HelpContext = 0;
            _MHz6Button.Position = 3;

            _MHz7Button.Name = "_MHz7"; // name source must be unique for model_lib checker!
            _MHz7Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz7Button.LabelText1 = _res.GetString("MHz7LabelText1");
            _MHz7Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_7MHz;
            _MHz7Button.Click = On_MHz7Button_Clicked;
            _MHz7Button.HelpContext = 0;
            _MHz7Button.Position = 4;

            _MHz10Button.Name = "_MHz10"; // name source must be unique for model_lib checker!
            _MHz10Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz10Button.LabelText1 = _res.GetString("MHz10LabelText1");
            _MHz10Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_10MHz;
            _MHz10Button.Click = On_MHz10Button_Clicked;
            _MHz10Button.HelpContext = 0;
            // Sixth and last key on the second page; the next key starts the third page at
            // position 0.
            _MHz10Button.Position = 5;

            _MHz11Button.Name = "_MHz11"; // name source must be unique for model_lib checker!
            _MHz11Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz11Button.LabelText1 = _res.GetString("MHz11LabelText1");
            _MHz11Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_11MHz;
            _MHz11Button.Click = On_MHz11Button_Clicked;
            _MHz11Button.HelpContext = 0;
            // First key of the third page, after the second page break, so its position restarts
            // at 0.
            _MHz11Button.Position = 0;

            _MHz12Button.Name = "_MHz12"; // name source must be unique for model_lib checker!
            _MHz12Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz12Button.LabelText1 = _res.GetString("MHz12LabelText1");
            _MHz12Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_12MHz;
            _MHz12Button.Click = On_MHz12Button_Clicked;
            _MHz12Button.HelpContext = 0;
            _MHz12Button.Position = 1;

            _MHz14Button.Name = "_MHz14"; // name source must be unique for model_lib checker!
            _MHz14Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz14Button.LabelText1 = _res.GetString("MHz14LabelText1");
            _MHz14Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_14MHz;
            _MHz14Button.Click = On_MHz14Button_Clicked;
            _MHz14Button.HelpContext = 0;
            _MHz14Button.Position = 2;

            _MHz15Button.Name = "_MHz15"; // name source must be unique for model_lib checker!
            _MHz15Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz15Button.LabelText1 = _res.GetString("MHz15LabelText1");
            _MHz15Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_15MHz;
            _MHz15Button.Click = On_MHz15Button_Clicked;
            _MHz15Button.HelpContext = 0;
            _MHz15Button.Position = 3;

            _MHz20Button.Name = "_MHz20"; // name source must be unique for model_lib checker!
            _MHz20Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz20Button.LabelText1 = _res.GetString("MHz20LabelText1");
            _MHz20Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_20MHz;
            _MHz20Button.Click = On_MHz20Button_Clicked;
            _MHz20Button.HelpContext = 0;
            _MHz20Button.Position = 4;

            _MHz24Button.Name = "_MHz24"; // name source must be unique for model_lib checker!
            _MHz24Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz24Button.LabelText1 = _res.GetString("MHz24LabelText1");
            _MHz24Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_24MHz;
            _MHz24Button.Click = On_MHz24Button_Clicked;
            _MHz24Button.HelpContext = 0;
            // Sixth key on the third page (positions 0 to 5), which fills it; the 28 MHz key
            // therefore goes on a page of its own.
            _MHz24Button.Position = 5;

            _MHz28Button.Name = "_MHz28"; // name source must be unique for model_lib checker!
            _MHz28Button.ButtonStyle = ImmediateActionStyle.SelectableNoUpdateSpecan;
            _MHz28Button.LabelText1 = _res.GetString("MHz28LabelText1");
            _MHz28Button.ButtonData = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_28MHz;
            _MHz28Button.Click = On_MHz28Button_Clicked;
            _MHz28Button.HelpContext = 0;
            // The 28 MHz key is alone on the fourth page after the third page break, which is why
            // its position is 0.
            _MHz28Button.Position = 0;

            // Add order fixes the on-screen order. A page break follows every sixth key, giving
            // pages of 6, 6, 6 and 1 keys; moving a key across a break means changing its Position
            // as well.
            this.Add(_MHz125Button);
            this.Add(_MHz150Button);
            this.Add(_MHz175Button);
            this.Add(_MHz25Button);
            this.Add(_MHz275Button);
            this.Add(_MHz3Button);
            this.AddPageBreak();
            this.Add(_MHz35Button);
            this.Add(_MHz5Button);
            this.Add(_MHz55Button);
            this.Add(_MHz6Button);
            this.Add(_MHz7Button);
            this.Add(_MHz10Button);
            this.AddPageBreak();
            this.Add(_MHz11Button);
            this.Add(_MHz12Button);
            this.Add(_MHz14Button);
            this.Add(_MHz15Button);
            this.Add(_MHz20Button);
            this.Add(_MHz24Button);
            this.AddPageBreak();
            this.Add(_MHz28Button);

            // The panel name is a fixed string, separate from the localized title read from
            // resources.
            this.Name = "CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo";
            this.Title = _res.GetString("Title");
            // Both hooks call Update_PresetProfile_Collection_SoftKeys, so the highlighted key is
            // recomputed whenever the panel becomes active or is painted, not only when the
            // parameter changes.
            this.ActiveContext = OnActiveContext;
            this.Paint = OnPaint;

            // Groups all nineteen keys into one one-of-N set, whatever page they sit on, so they
            // act as a single exclusive choice for the bound parameter.
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(_MHz125Button);
            list.Add(_MHz150Button);
            list.Add(_MHz175Button);
            list.Add(_MHz25Button);
            list.Add(_MHz275Button);
            list.Add(_MHz3Button);
            list.Add(_MHz35Button);
            list.Add(_MHz5Button);
            list.Add(_MHz55Button);
            list.Add(_MHz6Button);
            list.Add(_MHz7Button);
            list.Add(_MHz10Button);
            list.Add(_MHz11Button);
            list.Add(_MHz12Button);
            list.Add(_MHz14Button);
            list.Add(_MHz15Button);
            list.Add(_MHz20Button);
            list.Add(_MHz24Button);
            list.Add(_MHz28Button);
            // The "as" cast yields null instead of throwing when the entry is missing or is not an
            // IParameter, so the list can end up unbound without an exception here.
            list.BindParameter = data["CFWiMAX_Mode_Preset_Profile"] as IParameter;

            // The list takes effect only once it is registered in OneOfNInfoListCollection.
            this.OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Subscribes to value changes of the preset-profile parameter, after the base class has
        /// connected its own events. Nothing is subscribed when there is no data dictionary or when
        /// SafeGet returns null for the key.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter preset = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
                if (preset != null)
                {
                    // Paired with the removal in DisconnectEvents; both look up the same key and
                    // handler, so a connect followed by a disconnect leaves no subscription from
                    // this panel behind.
                    preset.ValueChanged += On_PresetProfile_ValueChanged;
                }
            }
        }
        /// <summary>
        /// Mirror of ConnectEvents: after the base class disconnects, removes this panel's
        /// ValueChanged handler from the same parameter, with the same null checks.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter preset = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
                if (preset != null)
                {
                    // Removing a handler that was never added is a no-op for a C# event, so this
                    // is harmless when ConnectEvents found no parameter.
                    preset.ValueChanged -= On_PresetProfile_ValueChanged;
                }
            }
        }
        private delegate void PresetProfile_ValueChanged_Delegate();
        /// <summary>
        /// Handles a preset-profile change that may come from outside this panel, such as another
        /// panel or a remote command, so the highlight follows the parameter and not only this
        /// panel's own clicks.
        /// </summary>
        private void On_PresetProfile_ValueChanged(object sender, EventArgs e)
        {
            // Unlike OnPaint and OnActiveContext, the refresh is not called directly. It is
            // wrapped in a MethodInvoker and handed to ControlsHelper.SafeBeginInvoke together
            // with ParentControl, which queues it for that control instead of running it inside
            // the event.
            ControlsHelper.SafeBeginInvoke(this.ParentControl, new MethodInvoker(delegate
            {
                this.Update_PresetProfile_Collection_SoftKeys();
            }));
        }

        /// <summary>
        /// Refreshing on every paint keeps the highlight correct even if a value change was missed
        /// while events were disconnected.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            Update_PresetProfile_Collection_SoftKeys();
        }
        private void OnActiveContext(object sender, EventArgs e)
        {
            Update_PresetProfile_Collection_SoftKeys();
        }


        /// <summary>
        /// Recomputes every key's state from the current parameter value: each key is first reset
        /// to Default and then set to Selected only if the value equals its own enum constant. For
        /// example, with the parameter at Enum_CFWiMAX_Mode_PresetProfile_5MHz, _MHz5Button ends up
        /// Selected and the other eighteen stay Default. A value matching none of the constants
        /// leaves all keys Default.
        /// </summary>
        private void Update_PresetProfile_Collection_SoftKeys()
        {
            // The result is used without a null check, so the parameter must be present in the
            // data dictionary whenever this runs.
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            // Resetting before comparing clears a highlight left over from a previous value;
            // without the reset, two keys could both show Selected after a change.
            this._MHz125Button.KeyState = SoftKeyStates.Default;
            // p.Value is cast to the enum for each comparison; the parameter's value must be an
            // Enum_CFWiMAX_Mode_PresetProfile or the cast throws.
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_25MHz)
            {
                this._MHz125Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz150Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_50MHz)
            {
                this._MHz150Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz175Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_75MHz)
            {
                this._MHz175Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz25Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_5MHz)
            {
                this._MHz25Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz275Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_75MHz)
            {
                this._MHz275Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz3Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3MHz)
            {
                this._MHz3Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz35Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3_5MHz)
            {
                this._MHz35Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz5Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5MHz)
            {
                this._MHz5Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz55Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5_5MHz)
            {
                this._MHz55Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz6Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_6MHz)
            {
                this._MHz6Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz7Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_7MHz)
            {
                this._MHz7Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz10Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_10MHz)
            {
                this._MHz10Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz11Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_11MHz)
            {
                this._MHz11Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz12Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_12MHz)
            {
                this._MHz12Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz14Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_14MHz)
            {
                this._MHz14Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz15Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_15MHz)
            {
                this._MHz15Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz20Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_20MHz)
            {
                this._MHz20Button.KeyState = SoftKeyStates.Selected;
            }

            this._MHz24Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_24MHz)
            {
                this._MHz24Button.KeyState = SoftKeyStates.Selected;
            }

            // Last check; this key lives alone on the fourth page but is evaluated like the rest,
            // so the highlight is correct whichever page is showing.
            this._MHz28Button.KeyState = SoftKeyStates.Default;
            if ((Enum_CFWiMAX_Mode_PresetProfile)p.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_28MHz)
            {
                this._MHz28Button.KeyState = SoftKeyStates.Selected;
            }
        }
		/*=================================================================================
		'               Button Event Handlers
		'================================================================================*/

        private void On_MHz125Button_Clicked(object sender, EventArgs e)
        {
            // Every click handler has this shape: look up the parameter, assign the key's own enum
            // value, then leave the panel. Assigning the value raises ValueChanged, so the
            // highlight refresh is queued through On_PresetProfile_ValueChanged.
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            // The value is written before Previous so the parent panel already sees the new
            // profile when it is shown again.
            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_25MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz150Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_50MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz175Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_75MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz25Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_5MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz275Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_75MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz3Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3MHz;
            this.Previous(); // exit to parent panel
		}
        /// <summary>
        /// First handler for a second-page key; it writes to the same parameter as every other
        /// handler, so only the enum constant differs.
        /// </summary>
        private void On_MHz35Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3_5MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz5Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz55Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5_5MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz6Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_6MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz7Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_7MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz10Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_10MHz;
            this.Previous(); // exit to parent panel
		}
        /// <summary>
        /// Handler for the first key on the third page; same write-then-leave order as the others.
        /// </summary>
        private void On_MHz11Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_11MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz12Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_12MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz14Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_14MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz15Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_15MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz20Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_20MHz;
            this.Previous(); // exit to parent panel
		}
        private void On_MHz24Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_24MHz;
            this.Previous(); // exit to parent panel
		}
        /// <summary>
        /// Handler for the single key on the fourth page; like the others, it sets the value and
        /// returns to the parent panel.
        /// </summary>
        private void On_MHz28Button_Clicked(object sender, EventArgs e)
        {
            IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");

            p.Value = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_28MHz;
            this.Previous(); // exit to parent panel
		}

    }
}
