// Stand-in for the X-Series analyzer's platform pieces and hardware that the mode calls (written from the mode's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.NumericTypes;
using Agilent.SA.Plugins.Application;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace Agilent.SA.Types
{
    public enum Slope
    {
        [Description("POSitive")] Positive,
        [Description("NEGative")] Negative,
    }

    public enum TriggerSource
    {
        IMMediate, VIDeo, LINE, EXTernal1, EXTernal2, RFBurst,
        [Description("FRAMe")] Periodic,
    }

    public enum ExtGain { MsGain, BtsGain, PreAmpGain }
}

namespace Agilent.SA.Measurements
{
    public enum DataSourceSoapp { ADC_IFPATH, CAPTURE_BUFFER }

    public enum PowRfRangeOptCommandType { Parameter }

    public class CommonPreselectorCenter { }

    /// The instrument of the stand-in: it has an attenuator, a preselector, an internal preamp and RF input ranging.
    public static class IoUtils
    {
        public static bool AttenIsAvailable { get { return true; } }
        public static bool PreselScpiAvailable { get { return true; } }
        public static bool InternalPreampAvailable { get { return true; } }
        public static bool RFInputPowerRangingAvailable { get { return true; } }
    }

    public static class ScpiStrings
    {
        public const string TrigSeqExtLev = ":TRIGger[:SEQuence]:EXTernal<n>:LEVel";
        public const string TrigSeqExtSlop = ":TRIGger[:SEQuence]:EXTernal<n>:SLOPe";
        public const string TrigSeqExtDel = ":TRIGger[:SEQuence]:EXTernal<n>:DELay";
        public const string TrigSeqExtDelStat = ":TRIGger[:SEQuence]:EXTernal<n>:DELay:STATe";
        public const string TrigSeqExtDelComp = ":TRIGger[:SEQuence]:EXTernal<n>:DELay:COMPensation";
        public const string TrigSeqHoldType = ":TRIGger[:SEQuence]:HOLDoff:TYPE";
        public const string SensPowRfAtt = "[:SENSe]:POWer[:RF]:ATTenuation";
        public const string SensPowRfAttAuto = "[:SENSe]:POWer[:RF]:ATTenuation:AUTO";
        public const string SensPowRfAttStep = "[:SENSe]:POWer[:RF]:ATTenuation:STEP[:INCRement]";
        public const string SensPowRfEatt = "[:SENSe]:POWer[:RF]:EATTenuation";
        public const string SensPowRfEattStat = "[:SENSe]:POWer[:RF]:EATTenuation:STATe";
        public const string SensPowRfRangOptAtt = "[:SENSe]:POWer[:RF]:RANGe:OPTimize:ATTenuation";
        public const string SensPowRfRangAuto = "[:SENSe]:POWer[:RF]:RANGe:AUTO";
        public const string SensPowRfRange = "[:SENSe]:POWer[:RF]:RANGe";
        public const string SensPowRfRangeMixOffset = "[:SENSe]:POWer[:RF]:RANGe:MIXer:OFFSet";
        public const string SensPowRfGainStat = "[:SENSe]:POWer[:RF]:GAIN[:STATe]";
        public const string SensPowRfGainBand = "[:SENSe]:POWer[:RF]:GAIN:BAND";
        public const string SensPowRfPadj = "[:SENSe]:POWer[:RF]:PADJust";
        public const string SensPowRfPcen = "[:SENSe]:POWer[:RF]:PCENter";
        public const string ServPowFeGain = ":SERVice:POWer:FEGain";
        public const string ServPowFeGainMode = ":SERVice:POWer:FEGain:MODE";
    }

    public static class InfoBwUtils
    {
        /// The widest analysis bandwidth that the instrument's options give, in Hz.
        public static double GetMaxInfoBW(Hashtable platformDatabase)
        {
            foreach (KeyValuePair<string, double> option in new Dictionary<string, double> { { "B85", 85e6 }, { "B40", 40e6 }, { "B25", 25e6 } })
                if (platformDatabase.ContainsKey(option.Key))
                    return option.Value;
            return 10e6;
        }
    }

    public static class AttenParamFactory
    {
        public static IRelativeAmplitudeParameter CreatePeakToAverageRatio(ScpiExtender scpiExtender, double defaultValue, bool customerVisible)
        {
            NumericParameter ratio = new NumericParameter("Peak To Average Ratio", defaultValue, 0, 100) { CustomerVisible = customerVisible };
            scpiExtender.SetScpiAlias(ratio, "[:SENSe]:POWer[:RF]:RANGe:PARatio", true, true);
            return ratio;
        }
    }

    public class TriggerParamFactory
    {
        protected readonly IDataDictionary m_dataDictionary;

        public TriggerParamFactory(IDataDictionary dataDictionary) { m_dataDictionary = dataDictionary; }

        internal virtual void Create() { }

        /// The step of a trigger delay: 1 us.
        public class DelayTimeStepProvider : LinearSequenceProvider
        {
            public DelayTimeStepProvider(IDataDictionary dataDictionary) : base(1e-6) { }
        }
    }

    /// The platform's trigger settings: slope, delay and delay state of each trigger source.
    public class ModeTriggerParamFactory : TriggerParamFactory
    {
        public ModeTriggerParamFactory(IDataDictionary dataDictionary, ScpiExtender scpiExtender) : base(dataDictionary) { }

        internal override void Create()
        {
            foreach (string source in new[] { "Video", "Line", "RFBurst", "Periodic Timer", "External Array" })
            {
                int count = source == "External Array" ? 2 : 1;
                if (source != "Periodic Timer")
                    Add(source + " Trigger Slope", count, key => new EnumParameter<Slope>(true) { Key = key, DefaultValue = Slope.Positive });
                Add(source + " Trigger Delay", count, key => new NumericParameter(key, 1e-6, -0.15, 0.5));
                Add(source + " Trigger Delay State", count, key => new BooleanParameter { Key = key });
            }
        }

        private void Add(string key, int count, Func<string, IParameter> create)
        {
            IParameter[] items = Enumerable.Range(0, count).Select(i => create(key)).ToArray();
            m_dataDictionary.Add(key, count == 1 ? (object)items[0] : new ParameterArray(key, items));
        }
    }

    public class StateFactoryManager : IDisposable
    {
        private readonly List<TriggerParamFactory> m_pending = new List<TriggerParamFactory>();

        public StateFactoryManager(IDataDictionary dataDictionary, ScpiExtender scpiExtender) { }

        /// Creates the factory's settings now, or when the manager is disposed.
        public void Add(TriggerParamFactory factory, bool createNow)
        {
            if (createNow)
                factory.Create();
            else
                m_pending.Add(factory);
        }

        public void Dispose()
        {
            m_pending.ForEach(f => f.Create());
            m_pending.Clear();
        }
    }

    public static class BackplaneTriggerParamSharing
    {
        /// The stand-in instrument has no backplane trigger: nothing to share.
        public static void AddSharingInfo(Dictionary<string, SharingInfo> table) { }
    }

    public static class InternalTriggerParamSharing
    {
        /// The stand-in instrument has no internal trigger: nothing to share.
        public static void AddSharingInfo(Dictionary<string, SharingInfo> table) { }
    }

    public static class SteppedBucketsParamSharing
    {
        /// The stand-in instrument has no stepped buckets: nothing to share.
        public static void AddSharingInfo(Dictionary<string, SharingInfo> table) { }
    }

    public static class DataCollector
    {
        /// Puts the settings that the object's fields hold into the application's dictionary under their keys.
        public static void Collect(object source, IApplication application, bool replace, ScpiExtender scpiExtender)
        {
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ISetting setting = field.GetValue(source) as ISetting;
                if (setting != null && (replace || !application.DataDictionary.Contains(setting.Key)))
                    application.DataDictionary.Add(setting.Key, setting);
            }
        }
    }

    /// The result of the limit tests: :CALCulate:CLIMits:FAIL? answers 1 when a limit failed.
    public class CalcClimitsFail
    {
        private readonly IApplication m_application;
        private BooleanParameter m_fail;

        public CalcClimitsFail(IApplication application) { m_application = application; }

        public void InitializeDataObject()
        {
            m_fail = new BooleanParameter { Key = "Calculate Climits Fail", SaveRecallType = SaveRecallType.None };
        }

        public void AddScpi(ScpiTree tree)
        {
            tree.GetOrCreate(":CALCulate:CLIMits:FAIL").Query = new ScpiQuery((args, suffix) => m_fail.Value ? "1" : "0");
        }
    }

    /// :CALCulate:DATA<n>:COMPress? PEAK, the peaks of the current measurement's trace n.
    public class CalcDataCompPeak
    {
        private readonly int m_maxTraceIndex;
        private readonly bool m_enabled;
        private readonly IApplication m_application;

        public CalcDataCompPeak(int maxTraceIndex, bool enabled, IApplication application)
        {
            m_maxTraceIndex = maxTraceIndex;
            m_enabled = enabled;
            m_application = application;
        }

        public void AddScpi(ScpiTree tree)
        {
            if (!m_enabled)
                return;
            tree.GetOrCreate(":CALCulate:DATA<n>:COMPress", m_maxTraceIndex).Query = new ScpiQuery((args, suffix) =>
            {
                if (args.Length == 0)
                    throw new ScpiException(-109);
                if (!ScpiValue.Matches(args[0], "PEAK"))
                    throw new ScpiException(-224);
                double[] trace = m_application.CurrentMeasurement.GetTrace(suffix);
                if (trace == null)
                    throw new ScpiException(-230);
                return ScpiValue.FormatNumber(trace.Max());
            });
        }
    }
}

namespace Agilent.SA.QuickSAData
{
    /// The stand-in instrument: it has no RF input, so it acquires no trace; it prints a line for each hardware action.
    public static class Instrument
    {
        public static Hashtable PlatformDatabase()
        {
            return new Hashtable { { "B25", "25 MHz analysis bandwidth" }, { "P26", "Preamp, 26.5 GHz" } };
        }

        public static double[][] Acquire(string measurementName) { return null; }

        public static void Hook(IDataDictionary dataDictionary)
        {
            HookAction(dataDictionary, "Preselector Center", "preselector centered");
            HookAction(dataDictionary, "Current Meas To Capture Buffer", "current measurement stored in the capture buffer");
        }

        private static void HookAction(IDataDictionary dataDictionary, string key, string done)
        {
            ImmediateAction action = dataDictionary.SafeGet<ImmediateAction>(key);
            if (action != null)
                action.Executed += (sender, e) => Console.WriteLine("Instrument: " + done);
        }
    }
}

namespace Xsa.Measurement.Core
{
    public class MeasConfig { }
}
