/*
 * Builds a measurement whose constructor creates a trigger-source setting that defaults to
 * immediate, publishes it in DataDictionary and binds a SCPI command and query to it. MacName
 * stays null until ConstructRelationWithMac stores a value, so the view shows it only after that
 * call.
 */
using Agilent.SA.Application;
using Agilent.SA.Plugins.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    /// <summary>
    /// The mode's measurement, "CFWimax". Its signal analysis runs on the analyzer's hardware.
    /// </summary>
    public class CombinedFixWimaxMeasurement : MeasurementBase
    {
        private string m_macName;
        private IEnumParameter<TriggerSource> m_triggerSource;

        public CombinedFixWimaxMeasurement(string name, IApplication app, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, app)
        {
            m_triggerSource = new EnumParameter<TriggerSource>(true);
            m_triggerSource.Key = "TriggerSource";
            m_triggerSource.DefaultValue = TriggerSource.IMMediate;
            m_triggerSource.Value = m_triggerSource.DefaultValue;
            // The combined flags make the setting part of front-panel, register and state
            // save/recall.
            m_triggerSource.SaveRecallType = (SaveRecallType.Frontpanel | SaveRecallType.Register | SaveRecallType.State);
            DataDictionary.Add("TriggerSource", m_triggerSource);
            // For name "CFWimax" the path is ":TRIGger:CFWimax[:SEQuence]:SOURce", where the
            // bracketed node is optional in SCPI, and the query uses the same path.
            app.ScpiExtender.SetScpiCommand(m_triggerSource, ":TRIGger:" + name + "[:SEQuence]:SOURce");
            app.ScpiExtender.SetScpiQuery(m_triggerSource, ":TRIGger:" + name + "[:SEQuence]:SOURce");
        }

        /// <summary>
        /// Relates the measurement to the measurement application that runs it (name and version).
        /// </summary>
        public void ConstructRelationWithMac(string macName)
        {
            m_macName = macName;
        }

        public string MacName
        {
            get { return m_macName; }
        }
    }
}
