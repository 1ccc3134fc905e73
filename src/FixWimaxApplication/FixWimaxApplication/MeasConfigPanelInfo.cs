/*
 * Builds a "Meas Config" soft panel with two rotary On/Off keys. One key is bound to the boolean
 * parameter "TxOutputSpecOn" and the other to "ModAccuracyOn", both taken from the data
 * dictionary. Both keys are built in the constructor before the name and title are set, and are
 * exposed through read-only properties.
 */
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Plugins.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.NumericTypes;
using Agilent.SA.QuickSAData;
using Agilent.SA.Utils;

namespace Agilent.SA.FixWimaxApplication
{
    /// <summary>
    /// The panel's keys exist only after construction; the properties simply return them.
    /// </summary>
    class MeasConfigPanelInfo : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_TxSpecButton;
        protected IRotarySoftKeyInfo m_ModAccuracyButton;

        public MeasConfigPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeLimitsPanel();
            this.Name = "MeasConfigPanelInfo";
            this.Title = "Meas Config";
        }

        private void InitializeLimitsPanel()
        {
            // Setup button to control the Tx output spec limit test (On/Off)
            m_TxSpecButton = SoftKeyInfoFactory.CreateInstance(m_TxSpecButton);
            // Both keys get the same label and name, and differ only in the parameter they are
            // bound to.
            m_TxSpecButton.LabelText1 = "Limit Test";
            m_TxSpecButton.ButtonStyle = RotaryStyle.ManualRotary;
            m_TxSpecButton.Enabled = true;
            m_TxSpecButton.KeyState = SoftKeyStates.Neutral;
            m_TxSpecButton.Name = "m_limitTestButton";
            m_TxSpecButton.UserEnabled = false;
            m_TxSpecButton.Visible = true;
            // Elements are added in order, On then Off, and only Off is passed true.
            m_TxSpecButton.AddElement("On", false);
            m_TxSpecButton.AddElement("Off", true);
            // If "TxOutputSpecOn" is missing or not an IBooleanParameter, the as cast binds null.
            m_TxSpecButton.SelectedBooleanParameter = _dataDictionary["TxOutputSpecOn"] as IBooleanParameter;

            // Setup button to control the modulation accuracy limit test (On/Off)
            m_ModAccuracyButton = SoftKeyInfoFactory.CreateInstance(m_ModAccuracyButton);
            m_ModAccuracyButton.LabelText1 = "Limit Test";
            m_ModAccuracyButton.ButtonStyle = RotaryStyle.ManualRotary;
            m_ModAccuracyButton.Enabled = true;
            m_ModAccuracyButton.KeyState = SoftKeyStates.Neutral;
            m_ModAccuracyButton.Name = "m_limitTestButton";
            m_ModAccuracyButton.UserEnabled = false;
            m_ModAccuracyButton.Visible = true;
            m_ModAccuracyButton.AddElement("On", false);
            m_ModAccuracyButton.AddElement("Off", true);
            // Same binding rule for "ModAccuracyOn": a missing key or another type leaves the key
            // bound to null.
            m_ModAccuracyButton.SelectedBooleanParameter = _dataDictionary["ModAccuracyOn"] as IBooleanParameter;

        }

        /// <summary>
        /// Returns the key built in InitializeLimitsPanel; the Tx output and modulation accuracy
        /// keys are separate objects.
        /// </summary>
        public IRotarySoftKeyInfo TxSpecKey
        {
            get { return m_TxSpecButton; }
        }

        public IRotarySoftKeyInfo ModAccKey
        {
            get { return m_ModAccuracyButton; }
        }
    }
}
