/*
 * Sets up the FixWimax application view. The two-argument constructor creates an event connection
 * manager and passes it to a mode setup utility. It then registers an export panel with the
 * save/recall service, adds a view for the "CFWimax" measurement, and hides or clears parts of the
 * recall panel. The mode setup and frequency overrides open soft panels through PanelBase
 * contexts. The mode setup context carries a callback that sets help contexts on the panel it
 * receives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Plugins.Application;
using Keysight.SA.Data;
using Agilent.SA.Framework;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.CombinedFixWimax;
using Agilent.SA.Measurements.MeasurementUtils;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.FixWimaxApplication
{
    /// <summary>
    /// Summary description for FixWimaxAppDisplay.
    /// </summary>
    public class FixWimaxAppDisplay : ApplicationView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Shared event connection manager; the constructor creates it before the mode setup
        /// utility, which receives it.
        /// </summary>
        private EventConnectionManager m_eventConnectionManager;

        private WlanModeSetupUtility m_modeSetupPanelUtils;

        private SoappExportPanel m_soappExportPanel;

        /// <summary>
        /// Runs only the designer setup, so the manager, the utility and all panels stay unset.
        /// </summary>
        public FixWimaxAppDisplay()
        {
            InitializeComponent();
        }

        public FixWimaxAppDisplay(InstrumentStyle theStyle, IApplication theApp)
            : base(theStyle, theApp)
        {
            InitializeComponent();
            m_eventConnectionManager = new EventConnectionManager();
            // Built from the base view's DataDictionary and PanelBase; the base constructor has
            // already run, so both are available here.
            m_modeSetupPanelUtils = new WlanModeSetupUtility(DataDictionary, PanelBase, m_eventConnectionManager);

            // Each setup step below relies on the base-provided DataDictionary, PanelBase or
            // Application being in place.
            CreateExportPanel();
            CreateMeasurementDisplay();
            InitializeModeSoftPanel();
            InitializeRecallSoftPanel();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose releases the designer container; base.Dispose runs in both
            // cases.
            if(disposing)
            {
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            // 
            // FixWimaxAppDisplay
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "WlanAppDisplay";
            this.Text = "Form1";

        }
		#endregion



        private void CreateExportPanel()
        {
            // The cast with as gives null when the save/recall service does not implement
            // ISaveRecallUI, so Register below expects that interface to be present.
            ISaveRecallUI iCapsule = InstrumentServiceProvider.GetService<ISaveRecallService>() as ISaveRecallUI;
            // The export panel is built with a null application and registered as the Data panel
            // under the application's name.
            Agilent.SA.AppCommon.SoftPanel export = new SoappExportPanel(this.DataDictionary, null);
            iCapsule.Register(SaveRecallPanelType.Data, Application.ApplicationInfo.Name, export);
        }

        private void CreateMeasurementDisplay()
        {
            // have to access through plugin app to adhere to declared measurement dependencies
            if (Application != null)
            {
                // The measurement is fetched by name from the application; when it returns null,
                // no view is added.
                IMeasurement meas = Application.GetMeasurement("CFWimax");
                if (meas != null)
                {
                    AddView(meas, typeof(CFWimaxViewContainer), null);
                }
                // A view is made active only when the base class holds a current one; otherwise
                // ActiveMeasurementView is left as it was.
                if (_currentMeasView != null)
                    ActiveMeasurementView = _currentMeasView;
            }
        }

        private void InitializeModeSoftPanel ()
        {
        }

        private void InitializeRecallSoftPanel()
        {
            // Looks up the recall panel by type; if the provider has none, or returns another
            // type, the recall panel is left unchanged.
            RecallPanel panel = PanelBase.AppPanelProvider[typeof(RecallPanel)] as RecallPanel;

            if (panel != null)
            {
                panel.TraceUpdateButton.Visible = false; // don't need this button in recall panel
                panel.ImportDataButton.Visible = false;
                panel.StateButton.SupplementalText = "";
            }
        }

        /// <summary>
        /// Unlike CreateExportPanel, this builds the export panel with the application, keeps it in
        /// m_soappExportPanel and registers it under _application.Name.
        /// </summary>
        private void AddSaveRecallStuff ()
        {		
    		ISaveRecallUI iCapsule = InstrumentServiceProvider.GetService<ISaveRecallService>() as ISaveRecallUI;
			
		    //  SA standard export panel
		    m_soappExportPanel = new SoappExportPanel(this.DataDictionary, this.Application);
			iCapsule.Register(SaveRecallPanelType.Data,_application.Name, m_soappExportPanel);
        }

        protected override void ProcessModeSetup()
        {
            // The OnModeSetupPanel handler goes to ModeSetupPanelInfo as its construction argument
            // array, which its constructor forwards to the base panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ModeSetupPanelInfo),
                new object[] { new EventHandler(OnModeSetupPanel) }));
        }

        protected override void ProcessFrequency()
        {
          // The frequency key opens a blank panel whose single argument is the center-frequency
          // resource.
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.CenterFreq }));
        }

        private void OnModeSetupPanel(object sender, EventArgs ea)
        {
            // Senders that are not a ModeSetupPanelInfo are ignored.
            ModeSetupPanelInfo panel = sender as ModeSetupPanelInfo;
            if (panel != null)
            {
                // mode setup panel (passkey 31450)
                panel.HelpContext = 31450;

                // preset profile branch sofkey (passkey 31451)
                panel.PresetProfileKey.HelpContext = 31451;
            }
        }

        private delegate void MeasChangeDelegate();


        internal void CurrentMeasurementChanged()
        {
        }


    }
}
