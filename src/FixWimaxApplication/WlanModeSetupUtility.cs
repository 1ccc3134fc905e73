using System;
using Keysight.SA.Data;
using Agilent.SA.UILogicalModules;
using Agilent.SA.AppCommon;
using Agilent.SA.UIControls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;

namespace Agilent.SA.FixWimaxApplication
{
    public class WlanModeSetupUtility
    {
        private IDataDictionary m_dict;
        private SoftPanelContainer m_softPanelContainer;
        private EventConnectionManager m_eventConnectionManager;
        public CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo m_PresetProfilePanel;
        private IEnumParameter m_profile;

        /// <summary>
        /// Leaves every field unset; only the three-argument constructor creates the preset profile
        /// panel and binds the profile parameter.
        /// </summary>
        public WlanModeSetupUtility()
        {
        }

        public WlanModeSetupUtility(IDataDictionary dict, SoftPanelContainer softPanelContainer, EventConnectionManager eventConnectionManager)
        {
            m_dict = dict;
            m_softPanelContainer = softPanelContainer;
            m_eventConnectionManager = eventConnectionManager;

            m_PresetProfilePanel = new CFWiMAX_Mode_ModeSetup_PresetProfile_PanelInfo(m_dict);
              
            // Binding runs before the panel and event setup steps so they can rely on the bound
            // parameter.
            BindData();
            AssignDataToPanel();
            InitializeButtonPressedEvents();
            InitializeValueChangedEvents();
        }

        /// <summary>
        /// Binds the parameters to new variable names which will be used as references for the variables on the panel.
        /// </summary>

        private void BindData()
        {
            // The explicit cast throws InvalidCastException if this entry is not an
            // IEnumParameter.
            m_profile = (IEnumParameter)DDUtil.NullCheck(m_dict, "CFWiMAX_Mode_Preset_Profile");
        }

        /// <summary>
        /// Assigns the data to panel.
        /// </summary>        
        private void AssignDataToPanel()
        {
        }

        /// <summary>
        /// Initialize the button pressed events
        /// </summary>        
        private void InitializeButtonPressedEvents()
        {
        }

        /// <summary>
        /// Initialize the value changed events
        /// </summary>        
        private void InitializeValueChangedEvents()
        {
        }

        private void ButtonProfile_Click(object sender, EventArgs e)
        {
            // Relies on the three-argument constructor having set both the container and the
            // panel.
            m_softPanelContainer.SetContext(m_PresetProfilePanel);
        }
    }
}
