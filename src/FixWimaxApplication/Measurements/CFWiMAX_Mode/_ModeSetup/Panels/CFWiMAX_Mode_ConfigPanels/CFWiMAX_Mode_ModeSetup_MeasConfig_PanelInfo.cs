using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

namespace Agilent.SA.FixWimaxApplication
{
	/// Support for the CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo softpanel
	public class CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo : SoftPanelInfo
	{
		#region Fields
		// The measurement using this panel.
		//
		private MeasurementBase _theMeas;
        private ResourceManager _res;
		private IRotarySoftKeyInfo _TXOutputSpectrumConfigButton;
		private IRotarySoftKeyInfo _ModulationAccuracyConfigButton;
		#endregion Fields
		
		#region Constructor
		/// Constructs a new instance of CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo
		/// Dictionary providing access to SCPI data.
		public CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo( IDataDictionary data) : 
			base( data)
		{
			// Without construction arguments the panel has no measurement.
			_theMeas = null;
            // Must be set before InitializeSoftPanelInfo, which reads the Title resource through
            // it.
            _res = new ResourceManager(typeof(CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo));
			InitializeSoftPanelInfo( data);
		}
		
		/// Constructs a new instance of CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo
		/// Dictionary providing access to SCPI data.
		/// Construction arguments passed in as an object array
		/// By convention the first argument is the measurement which uses this SoftPanel
		public CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo( IDataDictionary data, object[] args) : 
			base( data, args)
		{
			// Throws if args is empty or its first item is not a MeasurementBase; a null first
			// item leaves no measurement.
			_theMeas = (MeasurementBase) args[0];
            _res = new ResourceManager(typeof(CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo));
			InitializeSoftPanelInfo( data);
		}
		
		// Support for the constructor
		private void InitializeSoftPanelInfo( IDataDictionary data)
		{	
			// The field is still null when it is passed; the factory's instance replaces it.
			_TXOutputSpectrumConfigButton = SoftKeyInfoFactory.CreateInstance( _TXOutputSpectrumConfigButton);
			_ModulationAccuracyConfigButton = SoftKeyInfoFactory.CreateInstance( _ModulationAccuracyConfigButton);
			
			Add(_TXOutputSpectrumConfigButton) ;
			Add(_ModulationAccuracyConfigButton) ;
			
			Name = "CFWiMAX_Mode_ModeSetup_MeasConfig_PanelInfo";
			// ResourceManager.GetString returns null when the "Title" key is absent.
			Title = _res.GetString("Title");
		}
		#endregion Constructor
		
		#region Event Handling
		/// Connect event handlers.
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
		}
		
		/// Disconnect event handlers.
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
		}
		
		#endregion Event Handling
	}
}
