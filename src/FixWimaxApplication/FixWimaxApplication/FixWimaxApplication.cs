/*
 * Sets up a FixWimax instrument mode: it builds the mode's own parameters, creates and registers
 * one combined measurement, shares many frequency, trigger, input and gate settings with other
 * modes, and adds trigger SCPI nodes that span every trigger source. The constructor runs
 * InitializeComponent, which creates the device, data-source, capture-buffer, peak-to-average,
 * preselector and trigger parameters. Initialize then creates the measurement and fills the
 * sharing table before the preset profile parameter is created. AddScpi stores the tree and then
 * adds the SLOPe, DELay and DELay:STATe nodes under TRIGger:SEQuence. Each setter copies one value
 * into every trigger source's parameter, and each query reads only the source that the current
 * measurement's TriggerSource selects. DoStart looks up the external gain parameters, enables only
 * the preamp one and selects preamp gain before the base start runs.
 */
using Agilent.SA.Application;
using Agilent.SA.FixWimaxMeasurement;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.CombinedFixWimax;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.SA.FixWimaxApplication
{
    /// <summary>
    /// A mode built on ApplicationBase. It keeps its parameters in the inherited DataDictionary and
    /// sets their SCPI paths through the inherited ScpiExtender.
    /// </summary>
    public class FixWimaxApplication : ApplicationBase
    {
        /// <summary>
        /// Passed as the first constructor argument of CalcDataCompPeak in InitializeComponent.
        /// </summary>
        public const int MAX_NUM_OF_TRACE_INDEX = 50;

        public const double DIVS_TO_CENTER_FREQ_STEP = 1000;
        public const double MAX_CENTER_FREQ_STEP = 1e9;
        public const double MIN_CENTER_FREQ_STEP = 1e3;
        public const double STEP_CENTER_FREQ_STEP = 10E3;
        public const double RPG_CENTER_FREQ_STEP = 1E3;

        private Hashtable m_platformDB;

        private CommonPreselectorCenter m_commonPreselCenter;

        /// <summary>
        /// Set in AddScpi just before the trigger nodes are built. Each AddBWCTrigger* helper calls
        /// FindNode on it, so those helpers must not run before AddScpi has stored the tree.
        /// </summary>
        private ScpiTree m_tree;

        #region Trigger SCPI fields

        /// <summary>
        /// Bounds and default for both trigger-delay elements. The default of 1e-6 also serves as
        /// the linear step of m_triggerDelayDataElement, as the comment at its StepProvider notes
        /// (1 us).
        /// </summary>
        const double _TriggerDelayMin = -0.15;
        const double _TriggerDelayMax = 0.5;
        const double _TriggerDelayDef = 1e-6;
        /// <summary>
        /// Built in AddBWCTriggerScpiNode and exposed through TriggerDelayDataElement. It is a
        /// separate object from the element behind the DELay SCPI node, which is built in
        /// AddBWCTriggerDelayScpiNode.
        /// </summary>
        private TimeDataElement m_triggerDelayDataElement;

        /// <summary>
        /// The single measurement of this mode. It is created, linked by name, registered and
        /// selected in Initialize.
        /// </summary>
        private Agilent.SA.Measurements.CombinedFixWimax.CombinedFixWimaxMeasurement m_cwlanMeasurement;

        #endregion

        /// <summary>
        /// Both calc objects are created in InitializeComponent and add their own nodes to the tree
        /// in AddScpi.
        /// </summary>
        private CalcDataCompPeak m_calcDataCompPeak;
        private CalcClimitsFail m_calcClimitsFail;

        #region StateFactory Variable
        IEnumParameter<RadioDevice> m_deviceSelection;
        IEnumParameter<Enum_CFWiMAX_Mode_PresetProfile> m_presetProfile;
        IEnumParameter<PowRfRangeOptCommandType> m_optAttenMinClip;
        IRelativeAmplitudeParameter m_peakToMeanRatio;
        /// <summary>
        /// Looked up by key in Initialize and set to true each time MeasurementSwappedEvent fires.
        /// </summary>
        IBooleanParameter m_calcClimitsFailResult;
        /// <summary>
        /// The six external gain references stay unset until DoStart looks them up by key, so code
        /// must not use them before the first start.
        /// </summary>
        IRelativeAmplitudeParameter m_extGainPreamp;
        IRelativeAmplitudeParameter m_extGainMS;
        IRelativeAmplitudeParameter m_extGainBTS;
        IRelativeAmplitudeParameter m_extGainLossMS;
        IRelativeAmplitudeParameter m_extGainLossBTS;
        IEnumParameter m_extGainEnum;

        IEnumParameter<DataSourceSoapp> m_dataSource;
        /// <summary>
        /// Both SCPI paths, FEED:DATA:STORe and FEED:SOURce:STORe, are bound to this one action.
        /// </summary>
        ImmediateAction m_currentMeasToCaptureBuffer;
        /// <summary>
        /// Kept out of save/recall (SaveRecallType.None).
        /// </summary>
        IBooleanParameter m_isCaptureBufferValid;

        /// <summary>
        /// Its SCPI command is bound only when IoUtils.PreselScpiAvailable is true. The action is
        /// still added to the DataDictionary either way.
        /// </summary>
        ImmediateAction m_preselectorCenter;
        #endregion

        // ctor
        public FixWimaxApplication()
        {
            // The name and the help topic number are assigned before InitializeComponent builds
            // the parameters.
            ApplicationName = "FixWimax";
            HelpContext = 3592;				// app help topic

            // Runs in the constructor, so every parameter it creates exists before Initialize is
            // called.
            InitializeComponent();
        }

        public override void Initialize(IApplicationInfo appInfo, string measName)
        {
            // Order matters here. The base initialization runs first, then the measurement is
            // created, registered and selected, then the sharing table is filled, and only then is
            // the preset profile parameter created.
            base.Initialize(appInfo, measName);

            AssemblySettings asm = new AssemblySettings();
            // The version string becomes part of the measurement name. For example, "1.2" gives
            // "FixWimax.1.2".
            string version = asm["ApplicationVersion"];

            m_platformDB = this.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // The measurement receives this application as its owner, together with a fresh
            // default MeasConfig.
            m_cwlanMeasurement = new CombinedFixWimaxMeasurement("CFWimax", this, new Xsa.Measurement.Core.MeasConfig());

            string measurementName = "FixWimax." + version;

            // Links the measurement using the versioned name built just above.
            m_cwlanMeasurement.ConstructRelationWithMac(measurementName);

            AddMeasurement(m_cwlanMeasurement);

            // Uses measName to choose which measurement becomes current, with this combined
            // measurement as the default candidate.
            SetDefaultOrSelectedMeasurement(m_cwlanMeasurement, measName);

            // Registers the climits-fail calc object for data collection. The third argument is
            // passed as false.
            DataCollector.Collect(m_calcClimitsFail, this, false, ScpiExtender);

            // Must run before InitializeDataObjectByMode, because the sharing table already lists
            // the "CFWiMAX_Mode_Preset_Profile" key that the next call adds to the DataDictionary.
            ConfParameterSharing();

            InitializeDataObjectByMode();

            // Looked up only after collection and sharing are set up. DDUtil.NullCheck decides
            // what happens when the key is missing, and the cast requires the entry to be an
            // IBooleanParameter.
            this.m_calcClimitsFailResult = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Calculate Climits Fail");
            // Unsubscribed in Dispose when disposing is true.
            this.MeasurementSwappedEvent += MeasurementSwitched;
        }

        /// <summary>
        /// Creates the mode's own parameters, after the parameter sharing is configured.
        /// </summary>
        private void InitializeDataObjectByMode()
        {
            // Preset profile parameter (channel bandwidth)
            m_presetProfile = new EnumParameter<Enum_CFWiMAX_Mode_PresetProfile>(true);
            // The 10 MHz profile is both the default and, through the next assignment, the
            // starting value.
            m_presetProfile.DefaultValue = Enum_CFWiMAX_Mode_PresetProfile.Enum_CFWiMAX_Mode_PresetProfile_10MHz;
            m_presetProfile.Key = "CFWiMAX_Mode_Preset_Profile";
            m_presetProfile.Value = m_presetProfile.DefaultValue;
            // The profile is saved and recalled in front panel, register and state saves.
            m_presetProfile.SaveRecallType = (SaveRecallType.Frontpanel | SaveRecallType.Register | SaveRecallType.State);
            // Command and query use the same path as the sharing entry for this key in
            // ConfParameterSharing.
            ScpiExtender.SetScpiCommand(m_presetProfile, "[:SENSe]:RADio:STANdard:W16D:PROFile");
            ScpiExtender.SetScpiQuery(m_presetProfile, "[:SENSe]:RADio:STANdard:W16D:PROFile");
            // The key must equal the sharing-table key, or the shared state will not find this
            // parameter.
            this.DataDictionary.Add("CFWiMAX_Mode_Preset_Profile", m_presetProfile);
        }

        /// <summary>
        /// Event handler for MeasurementSwappedEvent. It ignores both arguments.
        /// </summary>
        private void MeasurementSwitched(object sender, EventArgs e)
        {
            // Every swap resets the climits fail result to true, whatever the result was before.
            this.m_calcClimitsFailResult.Value = true;
        }

        /// <summary>
		/// InitializeComponent() changes any saveRecallType settings!!!
		/// </summary>
		private void InitializeComponent()
        {
            // ====================================
            // 
            // Single SCPI commands
            //

            // DUT selection parameter
            m_deviceSelection = new EnumParameter<RadioDevice>(true);
            m_deviceSelection.AllowReentrantCalls = false;
            m_deviceSelection.CustomerVisible = true;
            m_deviceSelection.DefaultValue = RadioDevice.BLU;
            m_deviceSelection.DisabledErrorMessage = "";
            m_deviceSelection.FormatProvider = null;
            m_deviceSelection.Key = "Radio Device";
            m_deviceSelection.Value = RadioDevice.BLU;
            m_deviceSelection.WrapAround = true;
            m_deviceSelection.SaveRecallType = (SaveRecallType.Frontpanel | SaveRecallType.Register | SaveRecallType.State);
            ScpiExtender.SetScpiCommand(m_deviceSelection, "[:SENSe]:RADio:STANdard:DEVice");
            ScpiExtender.SetScpiAlias(m_deviceSelection, "[:SENSe]:RADio:DEVice", true, true);
            ScpiExtender.SetScpiQuery(m_deviceSelection, "[:SENSe]:RADio:STANdard:DEVice");

            #region DataSource
            m_dataSource = new EnumParameter<DataSourceSoapp>(true);
            m_dataSource.Key = "DataSource";
            m_dataSource.DefaultValue = DataSourceSoapp.ADC_IFPATH;
            m_dataSource.Value = m_dataSource.DefaultValue;
            m_dataSource.SaveRecallType = (SaveRecallType.Frontpanel | SaveRecallType.Register | SaveRecallType.State);
            ScpiExtender.SetScpiCommand(m_dataSource, "[:SENSe]:FEED:DATA");
            ScpiExtender.SetScpiQuery(m_dataSource, "[:SENSe]:FEED:DATA");
            ScpiExtender.SetScpiAlias(m_dataSource, "[:SENSe]:FEED:SOURce", true, true);
            #endregion

            #region Capture Buffer
            m_isCaptureBufferValid = new BooleanParameter();
            m_isCaptureBufferValid.Key = "IsCaptureBufferValid";
            m_isCaptureBufferValid.DefaultValue = false;
            m_isCaptureBufferValid.Value = m_isCaptureBufferValid.DefaultValue;
            m_isCaptureBufferValid.SaveRecallType = SaveRecallType.None;

            m_currentMeasToCaptureBuffer = new ImmediateAction();
            this.DataDictionary.Add("Current Meas To Capture Buffer", m_currentMeasToCaptureBuffer);
            ScpiExtender.SetImmediateActionCommand(m_currentMeasToCaptureBuffer, "[:SENSe]:FEED:DATA:STORe");
            ScpiExtender.SetImmediateActionCommand(m_currentMeasToCaptureBuffer, "[:SENSe]:FEED:SOURce:STORe");
            #endregion

            #region PeakToMeanRatio
            m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(this.ScpiExtender, 3.5, false);

            m_optAttenMinClip = new EnumParameter<PowRfRangeOptCommandType>(true);
            m_optAttenMinClip.DefaultValue = PowRfRangeOptCommandType.Parameter;
            m_optAttenMinClip.DisabledErrorMessage = "";
            m_optAttenMinClip.FormatProvider = null;
            m_optAttenMinClip.Key = "Optimize Mechanical Atten Range";
            m_optAttenMinClip.Value = m_optAttenMinClip.DefaultValue;
            m_optAttenMinClip.WrapAround = true;
            m_optAttenMinClip.SaveRecallType = SaveRecallType.None;
            #endregion

            #region Precadj
            m_preselectorCenter = new ImmediateAction();
            this.DataDictionary.Add("Preselector Center", m_preselectorCenter);
            if (IoUtils.PreselScpiAvailable)
                ScpiExtender.SetImmediateActionCommand(m_preselectorCenter, ScpiStrings.SensPowRfPcen);
            #endregion

            //*** Note !!!***
            //The trigger mode has to be added after mode is added to app, otherwise, the turning on/off trigger mode for 
            //Merlin time domain will fail, because trigger mode has to know a mode's info to hook or unhook tree. 
            using (StateFactoryManager states = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
            {
                states.Add(new ModeTriggerParamFactory(this.DataDictionary, this.ScpiExtender), true);
            }
            m_calcClimitsFail = new CalcClimitsFail(this);
            m_calcClimitsFail.InitializeDataObject();

            m_calcDataCompPeak = new CalcDataCompPeak(FixWimaxApplication.MAX_NUM_OF_TRACE_INDEX, true, this);
        }

        #region IApplication
        //
        // AddScpi
        // This overridden function adds measurement specific scpi commands to the command tree.
        // When any measurements are switched, this scpi tree is regenerated with the appropriate
        // scpi commands for the specified measurement. This allows the settings of one measurement
        // to be remembered when another measurement is selected.
        //
        protected override void AddScpi(ScpiTree theTree)
        {
            // Runs first so that the tree holds the base nodes, including TRIGger:SEQuence, which
            // the trigger helpers later look up.
            base.AddScpi(theTree);

            // Adds the INIT pause and resume commands from the base class.
            base.AddInitPauResCommands(theTree);

            // calc PAR
            m_calcClimitsFail.AddScpi(theTree);

            // The peak calc object adds its nodes after the climits one.
            m_calcDataCompPeak.AddScpi(theTree);

            // Must be set before the next call, because every trigger node helper reads m_tree.
            m_tree = theTree;
            // Also rebuilds m_triggerDelayDataElement each time the tree is built.
            AddBWCTriggerScpiNode();
        }

        //
        // DoStart
        // Called when the framework's "Start" button is clicked.  This will start the
        // active measurement.
        //
        protected override void DoStart()
        {
            //Start - Obtain ref handle for external gain data elements for States [Cal Board Test], [Sync Test], [RF Test], [Tx EVM] in Mode = Wimax.

            #region ExtGainPreamp
            m_extGainPreamp = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "ExtGainPreampDb");
            ((IScpiFactoryObject)m_extGainPreamp).Enabled = true;
            #endregion

            #region ExtGainMS
            // The mobile-station and base-station gain and loss parameters below are all disabled,
            // so the preamp gain is the only external gain left enabled.
            m_extGainMS = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "ExtGainMsDb");
            ((IScpiFactoryObject)m_extGainMS).Enabled = false;
            #endregion

            #region ExtGainBts
            // Base-station gain is looked up and disabled in the same way as the MS one.
            m_extGainBTS = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "ExtGainBtsDb");
            ((IScpiFactoryObject)m_extGainBTS).Enabled = false;
            #endregion

            #region ExtGainMSLoss
            // The loss variants are disabled as well.
            m_extGainLossMS = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "ExtGainMsLossDb");
            ((IScpiFactoryObject)m_extGainLossMS).Enabled = false;
            #endregion

            #region ExtGainBTSLoss
            // The last of the four disabled external gain parameters.
            m_extGainLossBTS = (IRelativeAmplitudeParameter)DDUtil.NullCheck(this.DataDictionary, "ExtGainBtsLossDb");
            ((IScpiFactoryObject)m_extGainLossBTS).Enabled = false;
            #endregion

            #region ExtGainEnum
            // Selecting PreAmpGain matches the one gain parameter enabled above.
            m_extGainEnum = (IEnumParameter)DDUtil.NullCheck(this.DataDictionary, "ExtGainEnum");
            // Set on every start, so a selection made before this start is overwritten.
            m_extGainEnum.Value = Agilent.SA.Types.ExtGain.PreAmpGain;
            #endregion

            //End

            base.DoStart();
        }

        #endregion

        #region trigger scpi
        private void AddBWCTriggerScpiNode()
        {
            // Range -0.15 to 0.5 s, default 1 us, relative accuracy of 10.
            m_triggerDelayDataElement = new TimeDataElement(_TriggerDelayDef, AccuracyFactory.Relative(10), _TriggerDelayMin, _TriggerDelayMax);
            // The step is a linear sequence of 1e-6.
            m_triggerDelayDataElement.StepProvider = new LinearSequenceProvider(_TriggerDelayDef); //Default trigger delay step is 1us.

            // The order is required. The DelayState helper looks up TRIGger:SEQuence:DELay, which
            // exists only after AddBWCTriggerDelayScpiNode has added it.
            AddBWCTriggerSlopeScpiNode();
            AddBWCTriggerDelayScpiNode();
            AddBWCTriggerDelayStateScpiNode();
        }

        //20+ Trigger nodes, common between Waveform/SpecAn/BW controller
        #region trigger slope
        private delegate void CommandTriggerSlopeDelegate(Slope val); //First Delegate
        /// <summary>
        /// Queries return their value through an out parameter, matching GetTriggerSlope.
        /// </summary>
        private delegate void QueryTriggerSlopeDelegate(out Slope val); //Second delegate
        /// <summary>
        /// Adds TRIGger:SEQuence:SLOPe. Its command fans the value out to all sources, and its
        /// query reads the active one.
        /// </summary>
        private void AddBWCTriggerSlopeScpiNode()
        {
            // Expects the base tree to contain TRIGger:SEQuence already.
            ScpiNode triggerNode = m_tree.FindNode("TRIGger:SEQuence");

            // One element, defaulting to Positive, is shared by the command action, the query
            // action and the SCPI parameter.
            EnumDataElement settingElement = new EnumDataElement(Slope.Positive); // Setting value element, must be defined before the command.
            // ":TRIGger:SEQuence:SLOPe"
            CommandUIAction commandUIAction = new CommandUIAction(new CommandTriggerSlopeDelegate(SetTriggerSlopes), null, settingElement);
            // ":TRIGger:SEQuence:SLOPe?"
            QueryUIAction queryUIAction = new QueryUIAction(new QueryTriggerSlopeDelegate(GetTriggerSlope), null, settingElement);
            // The same parameter object serves as the command input and the query output.
            EnumParameter parameter = new EnumParameter(settingElement);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { parameter }, commandUIAction);
            ScpiQuery query = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { parameter });

            // The new child node carries both the set and the query form.
            triggerNode.AddChild(new ScpiNode("SLOPe", command, query));
        }

        /// <summary>
        /// Writes the slope into every trigger source that has a slope parameter. Each write is
        /// guarded by Contains, so a source missing from the DataDictionary is skipped rather than
        /// failing.
        /// </summary>
        private void SetTriggerSlopes(Slope val)
        {
            //Set all of the slopes... the last command sent would take affect. In bwc the GUI will send the current source Only.
            if (this.DataDictionary.Contains("Video Trigger Slope"))
                this.DataDictionary.SafeGet<IEnumParameter>("Video Trigger Slope").Value = val;
            // Line source, guarded by the same Contains check.
            if (this.DataDictionary.Contains("Line Trigger Slope"))
                this.DataDictionary.SafeGet<IEnumParameter>("Line Trigger Slope").Value = val;
            // Index 0 of the external array is the one that GetTriggerSlope reads for EXTernal1.
            if (this.DataDictionary.Contains("External Array Trigger Slope"))
                this.DataDictionary.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[0].Value = val;
            // Index 1 is the one read for EXTernal2.
            if (this.DataDictionary.Contains("External Array Trigger Slope"))
                this.DataDictionary.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[1].Value = val;
            // The RF burst slope is the last one written.
            if (this.DataDictionary.Contains("RFBurst Trigger Slope"))
                this.DataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Slope").Value = val;
        }

        /// <summary>
        /// Returns the slope of the source selected by the current measurement's TriggerSource. It
        /// starts at Positive, which stays the result when TriggerSource is null, when the source
        /// is IMMediate, when the key is missing, or when the source has no case here, such as
        /// Periodic.
        /// </summary>
        private void GetTriggerSlope(out Slope val)
        {
            val = Slope.Positive;
            // The TriggerSource comes from the measurement's own dictionary, while the slopes come
            // from the mode's dictionary.
            if (CurrentMeasurement.DataDictionary["TriggerSource"] != null)
            {
                // For example, EXTernal2 leads to the case that reads element [1] of "External
                // Array Trigger Slope".
                switch ((TriggerSource)((IEnumParameter)CurrentMeasurement.DataDictionary["TriggerSource"]).Value)
                {
                    // Immediate triggering has no slope, so the default Positive is returned.
                    case TriggerSource.IMMediate:
                        break;
                    case TriggerSource.VIDeo:
                        if (this.DataDictionary.Contains("Video Trigger Slope"))
                            val = (Slope)this.DataDictionary.SafeGet<IEnumParameter>("Video Trigger Slope").Value;
                        break;
                    case TriggerSource.LINE:
                        if (this.DataDictionary.Contains("Line Trigger Slope"))
                            val = (Slope)this.DataDictionary.SafeGet<IEnumParameter>("Line Trigger Slope").Value;
                        break;
                    // EXTernal1 reads element [0] of the shared external array.
                    case TriggerSource.EXTernal1:
                        if (this.DataDictionary.Contains("External Array Trigger Slope"))
                            val = (Slope)this.DataDictionary.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[0].Value;
                        break;
                    // EXTernal2 reads element [1].
                    case TriggerSource.EXTernal2:
                        if (this.DataDictionary.Contains("External Array Trigger Slope"))
                            val = (Slope)this.DataDictionary.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[1].Value;
                        break;
                    // RF burst reads its own slope parameter.
                    case TriggerSource.RFBurst:
                        if (this.DataDictionary.Contains("RFBurst Trigger Slope"))
                            val = (Slope)this.DataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Slope").Value;
                        break;
                }
            }
        }
        #endregion

        #region trigger delay
        /// <summary>
        /// Typed to match SetTriggerDelays and GetTriggerDelay.
        /// </summary>
        private delegate void CommandTriggerDelayDelegate(double val); //First Delegate
        private delegate void QueryTriggerDelayDelegate(out double val); //Second delegate

        /// <summary>
        /// Adds TRIGger:SEQuence:DELay with a numeric time parameter. The DELay:STATe node is later
        /// hung under it.
        /// </summary>
        private void AddBWCTriggerDelayScpiNode()
        {
            ScpiNode triggerNode = m_tree.FindNode("TRIGger:SEQuence");

            // Same bounds and default as m_triggerDelayDataElement. The step, however, comes from
            // DelayTimeStepProvider over the mode's DataDictionary instead of a fixed 1 us.
            TimeDataElement settingElement = new TimeDataElement(_TriggerDelayDef, AccuracyFactory.Relative(10), _TriggerDelayMin, _TriggerDelayMax); // Setting value element, must be defined before the command.
            settingElement.StepProvider = new Agilent.SA.Measurements.TriggerParamFactory.DelayTimeStepProvider(base.DataDictionary);
            //]":[TRIGger]:[SEQuence]:[DELay]"+ "[Delay]"
            CommandUIAction commandUIAction = new CommandUIAction(new CommandTriggerDelayDelegate(SetTriggerDelays), null, settingElement);
            //[]":[TRIGger]:[SEQuence]:[DELay]?"
            QueryUIAction queryUIAction = new QueryUIAction(new QueryTriggerDelayDelegate(GetTriggerDelay), null, settingElement);
            // The numeric parameter wraps the time element, so its range limits are the ones
            // applied.
            ScpiNumericParameter parameter = new ScpiNumericParameter(settingElement);
            // Default is enabled on this parameter.
            parameter.DefaultEnabled = true;
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { parameter }, commandUIAction);
            ScpiQuery query = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { parameter });

            // Later lookups of TRIGger:SEQuence:DELay depend on this node being added.
            triggerNode.AddChild(new ScpiNode("DELay", command, query));
        }

        /// <summary>
        /// Same fan-out as the slope setter, but it also writes the periodic timer delay, so six
        /// targets in all. Each write is skipped when its key is absent.
        /// </summary>
        private void SetTriggerDelays(double val)
        {
            //Set all of the delays... the last command sent would take affect. In bwc the GUI will send the current source only.
            if (this.DataDictionary.Contains("Video Trigger Delay"))
                this.DataDictionary.SafeGet<ITimeParameter>("Video Trigger Delay").Value = val;
            if (this.DataDictionary.Contains("Line Trigger Delay"))
                this.DataDictionary.SafeGet<ITimeParameter>("Line Trigger Delay").Value = val;
            if (this.DataDictionary.Contains("External Array Trigger Delay"))
                this.DataDictionary.SafeGet<ITimeParameterArray>("External Array Trigger Delay")[0].Value = val;
            if (this.DataDictionary.Contains("External Array Trigger Delay"))
                this.DataDictionary.SafeGet<ITimeParameterArray>("External Array Trigger Delay")[1].Value = val;
            if (this.DataDictionary.Contains("RFBurst Trigger Delay"))
                this.DataDictionary.SafeGet<ITimeParameter>("RFBurst Trigger Delay").Value = val;
            if (this.DataDictionary.Contains("Periodic Timer Trigger Delay"))
                this.DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Trigger Delay").Value = val;
        }

        /// <summary>
        /// Starts at 0. It keeps 0 for a null TriggerSource, for IMMediate, for an unlisted source
        /// or for a missing key. Otherwise it reads the delay of the selected source; Periodic
        /// reads "Periodic Timer Trigger Delay".
        /// </summary>
        private void GetTriggerDelay(out double val)
        {
            val = 0;
            // The source is again taken from the current measurement's dictionary.
            if (CurrentMeasurement.DataDictionary["TriggerSource"] != null)
            {
                switch ((TriggerSource)((IEnumParameter)CurrentMeasurement.DataDictionary["TriggerSource"]).Value)
                {
                    case TriggerSource.IMMediate:
                        break;
                    case TriggerSource.VIDeo:
                        if (this.DataDictionary.Contains("Video Trigger Delay"))
                            val = this.DataDictionary.SafeGet<ITimeParameter>("Video Trigger Delay").Value;
                        break;
                    case TriggerSource.LINE:
                        if (this.DataDictionary.Contains("Line Trigger Delay"))
                            val = this.DataDictionary.SafeGet<ITimeParameter>("Line Trigger Delay").Value;
                        break;
                    // The external array indexes match those used by SetTriggerDelays: [0] for
                    // EXTernal1 and [1] for EXTernal2.
                    case TriggerSource.EXTernal1:
                        if (this.DataDictionary.Contains("External Array Trigger Delay"))
                            val = this.DataDictionary.SafeGet<ITimeParameterArray>("External Array Trigger Delay")[0].Value;
                        break;
                    case TriggerSource.EXTernal2:
                        if (this.DataDictionary.Contains("External Array Trigger Delay"))
                            val = this.DataDictionary.SafeGet<ITimeParameterArray>("External Array Trigger Delay")[1].Value;
                        break;
                    case TriggerSource.RFBurst:
                        if (this.DataDictionary.Contains("RFBurst Trigger Delay"))
                            val = this.DataDictionary.SafeGet<ITimeParameter>("RFBurst Trigger Delay").Value;
                        break;
                    // Periodic has a delay case, although it has no slope case.
                    case TriggerSource.Periodic:
                        if (this.DataDictionary.Contains("Periodic Timer Trigger Delay"))
                            val = this.DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Trigger Delay").Value;
                        break;
                }
            }
        }
        #endregion

        #region trigger delay state
        /// <summary>
        /// Typed to match SetTriggerDelayStates and GetTriggerDelayState.
        /// </summary>
        private delegate void CommandTriggerDelayStateDelegate(bool val); //First Delegate
        private delegate void QueryTriggerDelayStateDelegate(out bool val); //Second delegate

        /// <summary>
        /// Adds STATe under the DELay node, giving TRIGger:SEQuence:DELay:STATe.
        /// </summary>
        private void AddBWCTriggerDelayStateScpiNode()
        {
            // Finds the node added by AddBWCTriggerDelayScpiNode, so that helper must have run
            // first.
            ScpiNode triggerNode = m_tree.FindNode("TRIGger:SEQuence:DELay");

            // The element defaults to false and is shared by the command, the query and the
            // parameter.
            BooleanDataElement settingElement = new BooleanDataElement(false); // Setting value element, must be defined before the command.

            //]":[TRIGger]:[SEQuence]:[DELay]:[STATe]"+ "[Delay State]"
            CommandUIAction commandUIAction = new CommandUIAction(new CommandTriggerDelayStateDelegate(SetTriggerDelayStates), null, settingElement);
            //[]":[TRIGger]:[SEQuence]:[DELay]:[STATe]?"
            QueryUIAction queryUIAction = new QueryUIAction(new QueryTriggerDelayStateDelegate(GetTriggerDelayState), null, settingElement);
            // A boolean SCPI parameter over the shared element.
            BoolParameter parameter = new BoolParameter(settingElement);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { parameter }, commandUIAction);
            ScpiQuery query = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { parameter });

            triggerNode.AddChild(new ScpiNode("STATe", command, query));
        }

        /// <summary>
        /// Turns the delay on or off for all six sources that have a delay-state parameter,
        /// skipping any key that is absent.
        /// </summary>
        private void SetTriggerDelayStates(bool val)
        {
            if (this.DataDictionary.Contains("Video Trigger Delay State"))
                this.DataDictionary.SafeGet<IBooleanParameter>("Video Trigger Delay State").Value = val;
            if (this.DataDictionary.Contains("Line Trigger Delay State"))
                this.DataDictionary.SafeGet<IBooleanParameter>("Line Trigger Delay State").Value = val;
            if (this.DataDictionary.Contains("External Array Trigger Delay State"))
                this.DataDictionary.SafeGet<IBooleanParameterArray>("External Array Trigger Delay State")[0].Value = val;
            if (this.DataDictionary.Contains("External Array Trigger Delay State"))
                this.DataDictionary.SafeGet<IBooleanParameterArray>("External Array Trigger Delay State")[1].Value = val;
            if (this.DataDictionary.Contains("RFBurst Trigger Delay State"))
                this.DataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State").Value = val;
            if (this.DataDictionary.Contains("Periodic Timer Trigger Delay State"))
                this.DataDictionary.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State").Value = val;
        }

        /// <summary>
        /// Returns the delay state of the active source. It defaults to false for a null
        /// TriggerSource, for IMMediate, for an unlisted source or for a missing key.
        /// </summary>
        private void GetTriggerDelayState(out bool val)
        {
            val = false;
            if (CurrentMeasurement.DataDictionary["TriggerSource"] != null)
            {
                // The switch uses the same source-to-parameter mapping as GetTriggerDelay.
                switch ((TriggerSource)((IEnumParameter)CurrentMeasurement.DataDictionary["TriggerSource"]).Value)
                {
                    case TriggerSource.IMMediate:
                        break;
                    case TriggerSource.VIDeo:
                        if (this.DataDictionary.Contains("Video Trigger Delay State"))
                            val = this.DataDictionary.SafeGet<IBooleanParameter>("Video Trigger Delay State").Value;
                        break;
                    case TriggerSource.LINE:
                        if (this.DataDictionary.Contains("Line Trigger Delay State"))
                            val = this.DataDictionary.SafeGet<IBooleanParameter>("Line Trigger Delay State").Value;
                        break;
                    case TriggerSource.EXTernal1:
                        if (this.DataDictionary.Contains("External Array Trigger Delay State"))
                            val = this.DataDictionary.SafeGet<IBooleanParameterArray>("External Array Trigger Delay State")[0].Value;
                        break;
                    case TriggerSource.EXTernal2:
                        if (this.DataDictionary.Contains("External Array Trigger Delay State"))
                            val = this.DataDictionary.SafeGet<IBooleanParameterArray>("External Array Trigger Delay State")[1].Value;
                        break;
                    case TriggerSource.RFBurst:
                        if (this.DataDictionary.Contains("RFBurst Trigger Delay State"))
                            val = this.DataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State").Value;
                        break;
                    case TriggerSource.Periodic:
                        if (this.DataDictionary.Contains("Periodic Timer Trigger Delay State"))
                            val = this.DataDictionary.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State").Value;
                        break;
                }
            }
        }
        #endregion
        #endregion

        #region parameter sharing conf
        /// <summary>
        /// Fills the inherited _sharingTable with DataDictionary keys and their SCPI paths, all
        /// with null and the flags true, true. It then hands the whole table to
        /// StateSharing.Configure.
        /// </summary>
        private void ConfParameterSharing()
        {
            // Same key and path that InitializeDataObjectByMode gives the profile parameter.
            _sharingTable.Add("CFWiMAX_Mode_Preset_Profile", new SharingInfo("[:SENSe]:RADio:STANdard:W16D:PROFile", null, true, true));
            // Center frequency and its step settings are shared under their SENSe:FREQuency paths.
            _sharingTable.Add("Center Frequency", new SharingInfo("[:SENSe]:FREQuency:CENTer", null, true, true));
            _sharingTable.Add("Center Frequency Step", new SharingInfo("[:SENSe]:FREQuency:CENTer:STEP[:INCRement]", null, true, true));
            _sharingTable.Add("Center Frequency Step State", new SharingInfo("[:SENSe]:FREQuency:CENTer:STEP:AUTO", null, true, true));

            // Trigger
            _sharingTable.Add("Video Trigger Level", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:LEVel", null, true, true));
            // These trigger keys are the same ones that the SLOPe, DELay and STATe handlers read
            // and write.
            _sharingTable.Add("Video Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:SLOPe", null, true, true));
            _sharingTable.Add("Video Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:DELay", null, true, true));
            _sharingTable.Add("Video Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:VIDeo:DELay:STATe", null, true, true));

            _sharingTable.Add("Line Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:LINE:SLOPe", null, true, true));
            _sharingTable.Add("Line Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:LINE:DELay", null, true, true));
            _sharingTable.Add("Line Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:LINE:DELay:STATe", null, true, true));

            // External trigger paths come from ScpiStrings constants rather than literals.
            _sharingTable.Add("External Array Trigger Level", new SharingInfo(ScpiStrings.TrigSeqExtLev, null, true, true));
            _sharingTable.Add("External Array Trigger Slope", new SharingInfo(ScpiStrings.TrigSeqExtSlop, null, true, true));
            _sharingTable.Add("External Array Trigger Delay", new SharingInfo(ScpiStrings.TrigSeqExtDel, null, true, true));
            _sharingTable.Add("External Array Trigger Delay State", new SharingInfo(ScpiStrings.TrigSeqExtDelStat, null, true, true));
            _sharingTable.Add("External Array Trigger Zero Span Delay Comp", new SharingInfo(ScpiStrings.TrigSeqExtDelComp, null, true, true));

            // RF burst level is shared as absolute, type and relative entries.
            _sharingTable.Add("RFBurst Trigger Level Abs", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:LEVel:ABSolute", null, true, true));
            _sharingTable.Add("RFBurst Trigger Level Type", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:LEVel:TYPE", null, true, true));
            _sharingTable.Add("RFBurst Trigger Level Rel", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:LEVel[:RELative]", null, true, true));
            _sharingTable.Add("RFBurst Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:SLOPe", null, true, true));
            _sharingTable.Add("RFBurst Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:DELay", null, true, true));
            _sharingTable.Add("RFBurst Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:DELay:STATe", null, true, true));
            _sharingTable.Add("RFBurst Trigger Zero Span Delay Comp", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:DELay:COMPensation", null, true, true));
            _sharingTable.Add("RFBurst Trigger Freq Selectivity", new SharingInfo(":TRIGger[:SEQuence]:RFBurst:FSELectivity[:STATe]", null, true, true));

            // Periodic timer (FRAMe) settings, including the delay keys used by the trigger
            // handlers.
            _sharingTable.Add("Periodic Timer Period", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:PERiod", null, true, true));
            _sharingTable.Add("Periodic Timer Offset RUI", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:ADJust", null, true, true));
            _sharingTable.Add("Periodic Timer Offset MUI", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:OFFSet", null, true, true));
            _sharingTable.Add("Periodic Timer Reset Offset Display", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:OFFSet:DISPlay:RESet", null, true, true));
            _sharingTable.Add("Periodic Timer Sync Source", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:SYNC", null, true, true));
            _sharingTable.Add("Periodic Timer Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:DELay", null, true, true));
            _sharingTable.Add("Periodic Timer Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:FRAMe:DELay:STATe", null, true, true));
            _sharingTable.Add("GateFrameSyncHoldoff", new SharingInfo("TRIGger[:SEQuence]:FRAMe:SYNC:HOLDoff", null, true, true));
            _sharingTable.Add("GateFrameSyncHoldoffState", new SharingInfo("TRIGger[:SEQuence]:FRAMe:SYNC:HOLDoff:STATe", null, true, true));

            // Automatic trigger time and its state.
            _sharingTable.Add("Automatic Trigger Time", new SharingInfo("TRIGger[:SEQuence]:ATRigger[:TIME]", null, true, true));
            _sharingTable.Add("Automatic Trigger Time State", new SharingInfo(":TRIGger[:SEQuence]:ATRigger:STATe", null, true, true));

            // Trigger holdoff value, state and type.
            _sharingTable.Add("Trigger Holdoff", new SharingInfo("TRIGger[:SEQuence]:HOLDoff", null, true, true));
            _sharingTable.Add("Trigger Holdoff State", new SharingInfo(":TRIGger[:SEQuence]:HOLDoff:STATe", null, true, true));
            _sharingTable.Add("Trigger Holdoff Type", new SharingInfo(ScpiStrings.TrigSeqHoldType, null, true, true));


            //Trigger - BWC Specific parames
            BackplaneTriggerParamSharing.AddSharingInfo(_sharingTable);
            // Helper classes add their own entries to the same table before it is configured.
            InternalTriggerParamSharing.AddSharingInfo(_sharingTable);
            SteppedBucketsParamSharing.AddSharingInfo(_sharingTable);

            // IO params
            // Preamp Params - Switch and band state on app tree
            _sharingTable.Add("Mechanical Atten", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfAtt : string.Empty, null, true, true));
            // When the attenuator is not available, the key is still added, but with an empty SCPI
            // path. For example, without an attenuator "Mechanical Atten Auto" is shared with no
            // command.
            _sharingTable.Add("Mechanical Atten Auto", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfAttAuto : string.Empty, null, true, true));
            _sharingTable.Add("Electrical Atten", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfEatt : string.Empty, null, true, true));
            _sharingTable.Add("Electrical Atten State", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfEattStat : string.Empty, null, true, true));
            // Added with its path whatever hardware is available.
            _sharingTable.Add("Pre-Adjust Atten", new SharingInfo(ScpiStrings.SensPowRfRangOptAtt, null, true, true));
            _sharingTable.Add("RF Input Range", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfRangAuto : string.Empty, null, true, true));
            _sharingTable.Add("Mechanical Atten Step Size", new SharingInfo(IoUtils.AttenIsAvailable ? ScpiStrings.SensPowRfAttStep : string.Empty, null, true, true));
            // The internal preamp entries depend on IoUtils.InternalPreampAvailable.
            _sharingTable.Add("Internal Preamp", new SharingInfo(IoUtils.InternalPreampAvailable ? ScpiStrings.SensPowRfGainStat : string.Empty, null, true, true));
            _sharingTable.Add("Internal Preamp Band", new SharingInfo(IoUtils.InternalPreampAvailable ? ScpiStrings.SensPowRfGainBand : string.Empty, null, true, true));
            // The path depends on IoUtils.PreselScpiAvailable, the same flag that decides the
            // preselector center command in InitializeComponent.
            _sharingTable.Add("Preselector Adjust", new SharingInfo(IoUtils.PreselScpiAvailable ? ScpiStrings.SensPowRfPadj : string.Empty, null, true, true));
            // Always shared with an empty path.
            _sharingTable.Add("IsBandZero", new SharingInfo("", null, true, true));
            _sharingTable.Add("FrontEnd Gain", new SharingInfo(ScpiStrings.ServPowFeGain, null, true, true));
            _sharingTable.Add("FrontEnd Gain Mode", new SharingInfo(ScpiStrings.ServPowFeGainMode, null, true, true));
            // Range and mixer offset paths depend on IoUtils.RFInputPowerRangingAvailable.
            _sharingTable.Add("RangeInDbm", new SharingInfo(IoUtils.RFInputPowerRangingAvailable ? ScpiStrings.SensPowRfRange : string.Empty, null, true, true));
            _sharingTable.Add("Mixer Level Offset", new SharingInfo(IoUtils.RFInputPowerRangingAvailable ? ScpiStrings.SensPowRfRangeMixOffset : string.Empty, null, true, true));

            //GateState
            _sharingTable.Add("GateState", new SharingInfo("[:SENSe]:SWEep:EGATe[:STATe]", null, true, true));
            // Gate settings are shared under SENSe:SWEep:EGATe paths.
            _sharingTable.Add("GateView", new SharingInfo("[:SENSe]:SWEep:EGATe:VIEW", null, true, true));
            _sharingTable.Add("GateDelay", new SharingInfo("[:SENSe]:SWEep:EGATe:DELay", null, true, true));
            _sharingTable.Add("GateLength", new SharingInfo("[:SENSe]:SWEep:EGATe:LENGth", null, true, true));
            _sharingTable.Add("GateMethod", new SharingInfo("[:SENSe]:SWEep:EGATe:METHod", null, true, true));
            _sharingTable.Add("GateSource", new SharingInfo("[:SENSe]:SWEep:EGATe:SOURce", null, true, true));
            _sharingTable.Add("GateControl", new SharingInfo("[:SENSe]:SWEep:EGATe:CONTrol", null, true, true));
            _sharingTable.Add("GatePolarity", new SharingInfo("[:SENSe]:SWEep:EGATe:POLarity", null, true, true));
            _sharingTable.Add("GateViewSweepTime", new SharingInfo("[:SENSe]:SWEep<>:EGATe:TIME", null, true, true));
            _sharingTable.Add("GateMinFast", new SharingInfo("[:SENSe]:SWEep<>:EGATe:MINFast", null, true, true));
            _sharingTable.Add("GateHoldoff", new SharingInfo("[:SENSe]:SWEep<>:EGATe:HOLDoff", null, true, true));
            _sharingTable.Add("GateHoldoffAuto", new SharingInfo("[:SENSe]:SWEep<>:EGATe:HOLDoff:AUTO", null, true, true));

            // Runs once, after every entry, including the helper-class entries, has been added to
            // the table.
            StateSharing.Configure(this, _sharingTable);
        }
        #endregion

        #region misc fns
        /// <summary>
        /// Assigning null is ignored, so the previously set measurement stays current. The trigger
        /// query handlers read this property.
        /// </summary>
        public override IMeasurement CurrentMeasurement
        {
            get { return base.CurrentMeasurement; }
            set
            {
                if (value != null)
                {
                    base.CurrentMeasurement = value;
                }
            }
        }

        /// <summary>
        /// Returns null until AddScpi has run AddBWCTriggerScpiNode. A value assigned here is
        /// replaced the next time the SCPI tree is built.
        /// </summary>
        public TimeDataElement TriggerDelayDataElement {
            get { return m_triggerDelayDataElement; }
            set { m_triggerDelayDataElement = value; }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Unhooks the swap handler only when disposing is true, and always calls the base Dispose
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.MeasurementSwappedEvent -= MeasurementSwitched;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
