/*
 * Builds the mode-setup soft panel: a preset-profile key that opens a profile submenu, plus
 * optimization and measurement-config branch keys, and keeps the preset key's readback text in
 * step with the "CFWiMAX_Mode_Preset_Profile" enum parameter. InitializeComponent creates the
 * keys, adds them and registers the paint and active-context callbacks. ConnectEvents subscribes
 * to the parameter's ValueChanged, and DisconnectEvents removes that same handler. Value changes,
 * repaints and activation all end in one readback refresh, so the label is corrected whichever of
 * them comes first.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.NBuild.Remote;
using Agilent.SA.Measurements;

namespace Agilent.SA.FixWimaxApplication
{
	/// Support for the CFWiMAX_Mode_ModeSetup_PanelInfo softpanel
	public class CFWiMAX_Mode_ModeSetup_PanelInfo : ModeSetupPanelBaseInfo
	{
		#region Fields
		/// <summary>
		/// C# runs field initializers before any base constructor, so assigning _res in the
		/// constructor body instead would leave it null while InitializeComponent reads resource
		/// strings.
		/// </summary>
		private ResourceManager _res = new ResourceManager(typeof(CFWiMAX_Mode_ModeSetup_PanelInfo)); // set before the base constructor calls InitializeComponent
		/// <summary>
		/// The only key given a name, label, parameter and branch target here; its Readback1 is
		/// later overwritten by the refresh.
		/// </summary>
		private IOneOfNBranchSoftKeyInfo _PresetProfileButton;
		private IBranchSoftKeyInfo _OptimizationButton;
		private IBranchSoftKeyInfo _MeasConfigButton;
		#endregion Fields
		
		#region Constructor
		/// Constructs a new instance of CFWiMAX_Mode_ModeSetup_PanelInfo
		/// Dictionary providing access to SCPI data.
		/// Construction arguments passed in as an object array
		/// By convention the first argument is the measurement which uses this SoftPanel
		public CFWiMAX_Mode_ModeSetup_PanelInfo( IDataDictionary data, object[] args) : 
			base( data, args)
		{
		}
		#endregion Constructor

        #region Soft Panel Initialization
        /// Initialization shared by subclasses.
        protected override void InitializeComponent()
        {
            // create all the softkeys we need
            base.InitializeComponent();
            _PresetProfileButton = SoftKeyInfoFactory.CreateInstance(_PresetProfileButton);
            _OptimizationButton = SoftKeyInfoFactory.CreateInstance(_OptimizationButton);
            _MeasConfigButton = SoftKeyInfoFactory.CreateInstance(_MeasConfigButton);

			_PresetProfileButton.Name = "_PresetProfile";
			_PresetProfileButton.ButtonStyle = OneOfNBranchStyle.SingleSubmenu; 
			_PresetProfileButton.LabelText1 = _res.GetString( "PresetProfileLabelText1");
			_PresetProfileButton.Readback1 = _res.GetString( "PresetProfileReadBack1");
			_PresetProfileButton.SelectedEnumParameter = _dataDictionary["CFWiMAX_Mode_Preset_Profile"] as IEnumParameter;
			_PresetProfileButton.BranchContext = new SoftPanelActivationInfo(typeof(CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo));
			_PresetProfileButton.HelpContext = 0;
			_PresetProfileButton.Position = 0;

            Add(_PresetProfileButton);
            Add(_OptimizationButton);
            Add(_MeasConfigButton);
            Name = "CFWiMAX_Mode_ModeSetup_PanelInfo";
            Title = _res.GetString("Title");
            ActiveContext = this.OnActiveContext;
            Paint = this.OnPaint;
        }
        #endregion

		#region Event Handling
		/// Connect events
        protected override void ConnectEvents()
        {
            // Base events are connected first, then this panel adds its own subscription.
            base.ConnectEvents();
            {
				IDataDictionary data = _dataDictionary;
				if (data != null)
				{
					// Looked up by the same key used in InitializeComponent and in the refresh, so
					// all three refer to one parameter.
					IEnumParameter IParam = data.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
					if (IParam != null)
					{
						// Each call adds another subscription, so a second ConnectEvents without a
						// DisconnectEvents in between makes the handler run twice per change.
						IParam.ValueChanged += On_PresetProfile_ValueChanged;
					}
				}
			}
				
		}
		
		/// Disconnect events
		protected override void DisconnectEvents()
		{
			// Mirrors ConnectEvents step for step so the handler added there is the one removed
			// here.
			base.DisconnectEvents();
			{
				IDataDictionary data = _dataDictionary;
				if (data != null)
				{
					IEnumParameter IParam = data.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
				    if (IParam != null)
				    {
						// Removing a handler that was never added is a no-op for C# events, so
						// this is harmless if ConnectEvents found no parameter.
						IParam.ValueChanged -= On_PresetProfile_ValueChanged;
				    }
				}
			}
		}
		#endregion Event Handling
		
		#region Event Handler Callback Methods
		private void On_PresetProfile_ValueChanged(object sender, EventArgs e)
		{
		    // The refresh is queued through ParentControl instead of running inside the event, so
		    // the softkey changes on that control's thread.
		    ControlsHelper.SafeBeginInvoke(ParentControl, () =>
			{
				Do_PresetProfile_ValueChanged();
			}
			);
		}
        #endregion Event Handler Callback Methods

		/// <summary>
		/// Reads the current profile and tests it against each listed value in turn, setting
		/// Readback1 from the first match. The resource key drops the decimal point: 1.25 MHz gives
		/// "PresetProfile125MHzReadBack1", 3.5 MHz gives "PresetProfile35MHzReadBack1".
		/// </summary>
		private void Do_PresetProfile_ValueChanged()
		{
			// update displayed label
			IEnumParameter IParam = _dataDictionary.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
			// The parameter value is cast to the profile enum before each comparison, so the chain
			// depends on the parameter storing values that match that enum.
			if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_25MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile125MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_50MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile150MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_1_75MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile175MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_5MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile25MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_2_75MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile275MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile3MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_3_5MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile35MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile5MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_5_5MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile55MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_6MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile6MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_7MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile7MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_10MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile10MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_11MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile11MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_12MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile12MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_14MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile14MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_15MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile15MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_20MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile20MHzReadBack1");
			}
			else if ( (Enum_CFWiMAX_Mode_PresetProfile)IParam.Value == Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_24MHz)
			{
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile24MHzReadBack1");
			}
			else
			{
				// Catch-all branch: 28 MHz and any value not tested above both show the 28 MHz
				// readback, so a newly added profile needs its own branch to get its own label.
				_PresetProfileButton.Readback1 = _res.GetString( "PresetProfile28MHzReadBack1");
			}
		}
		
		/// <summary>
		/// Repainting re-derives the readback, so the label is right even if a queued value-change
		/// refresh has not run yet.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Do_PresetProfile_ValueChanged();
		}
		
		/// <summary>
		/// Refreshes when the panel becomes the active context, covering changes made while it was
		/// not shown.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{
			Do_PresetProfile_ValueChanged();
		}

        #region Soft Key Access
        /// Access to the _PresetProfile softkey.
        public IOneOfNBranchSoftKeyInfo PresetProfileKey
        {
            // Holds null until InitializeComponent has run.
            get { return _PresetProfileButton; }
        }
        /// Access to the _Optimization softkey.
        public IBranchSoftKeyInfo OptimizationKey
        {
            // Created and added in InitializeComponent without any further settings in this class.
            get { return _OptimizationButton; }
        }
        /// Access to the _MeasConfig softkey.
        public IBranchSoftKeyInfo MeasConfigKey
        {
            // Same as the optimization key: created and added, with no label or branch set here.
            get { return _MeasConfigButton; }
        }
        #endregion 
	}
}
