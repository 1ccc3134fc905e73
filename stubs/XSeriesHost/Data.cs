// Stand-in for the X-Series analyzer's framework: its data dictionary and parameters (written from the mode's calls).
using System;
using System.Collections.Generic;
using Agilent.SA.NumericTypes;

namespace Keysight.SA.Data
{
    public interface IDataDictionary
    {
        void Add(string key, object value);
        bool Contains(string key);
        object this[string key] { get; }
        T SafeGet<T>(string key) where T : class;
    }

    /// The keyed store of an application's or a measurement's settings.
    public class DataDictionary : IDataDictionary
    {
        private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();

        public void Add(string key, object value) { m_items[key] = value; }

        public bool Contains(string key) { return m_items.ContainsKey(key); }

        public object this[string key]
        {
            get { object value; return m_items.TryGetValue(key, out value) ? value : null; }
        }

        public T SafeGet<T>(string key) where T : class { return this[key] as T; }
    }

    public static class DDUtil
    {
        public static object NullCheck(IDataDictionary dict, string key)
        {
            object value = dict[key];
            if (value == null)
                throw new InvalidOperationException("Data dictionary has no entry '" + key + "'");
            return value;
        }
    }

    [Flags]
    public enum SaveRecallType { None = 0, Frontpanel = 1, Register = 2, State = 4 }

    public interface ISetting
    {
        string Key { get; set; }
        SaveRecallType SaveRecallType { get; set; }
    }

    public interface IScpiFactoryObject
    {
        bool Enabled { get; set; }
    }

    public interface IParameter : ISetting
    {
        event EventHandler ValueChanged;
        bool AllowReentrantCalls { get; set; }
        bool CustomerVisible { get; set; }
        string DisabledErrorMessage { get; set; }
        IFormatProvider FormatProvider { get; set; }
        bool WrapAround { get; set; }
    }

    public interface IEnumParameter : IParameter
    {
        object Value { get; set; }
    }

    public interface IEnumParameter<T> : IEnumParameter
    {
        new T Value { get; set; }
        T DefaultValue { get; set; }
    }

    public interface IBooleanParameter : IParameter
    {
        bool Value { get; set; }
        bool DefaultValue { get; set; }
    }

    public interface ITimeParameter : IParameter
    {
        double Value { get; set; }
    }

    public interface IRelativeAmplitudeParameter : IParameter
    {
        double Value { get; set; }
    }

    public interface IEnumParameterArray { IEnumParameter this[int index] { get; } }

    public interface ITimeParameterArray { ITimeParameter this[int index] { get; } }

    public interface IBooleanParameterArray { IBooleanParameter this[int index] { get; } }

    /// A setting that holds one value, raises ValueChanged when it changes and reads and writes its SCPI text.
    internal interface IScpiValue
    {
        void SetText(string text);
        string GetText();
    }

    public abstract class ParameterBase<T> : IParameter, IScpiFactoryObject, IScpiValue
    {
        private T m_value;

        public event EventHandler ValueChanged;

        public string Key { get; set; }
        public SaveRecallType SaveRecallType { get; set; }
        public bool Enabled { get; set; } = true;
        public bool AllowReentrantCalls { get; set; }
        public bool CustomerVisible { get; set; }
        public string DisabledErrorMessage { get; set; }
        public IFormatProvider FormatProvider { get; set; }
        public bool WrapAround { get; set; }
        public T DefaultValue { get; set; }

        public T Value
        {
            get { return m_value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(m_value, value))
                    return;
                m_value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal abstract T Parse(string text);

        internal abstract string Format();

        void IScpiValue.SetText(string text)
        {
            if (!Enabled)
                throw new ScpiException(-221);
            Value = Parse(text);
        }

        string IScpiValue.GetText() { return Format(); }
    }

    public class EnumParameter<T> : ParameterBase<T>, IEnumParameter<T>
    {
        public EnumParameter(bool customerVisible)
        {
            CustomerVisible = customerVisible;
        }

        object IEnumParameter.Value
        {
            get { return Value; }
            set { Value = (T)Enum.ToObject(typeof(T), value); }
        }

        internal override T Parse(string text) { return (T)ScpiValue.ParseEnum(typeof(T), text); }

        internal override string Format() { return ScpiValue.FormatEnum(Value); }
    }

    public class BooleanParameter : ParameterBase<bool>, IBooleanParameter
    {
        internal override bool Parse(string text) { return ScpiValue.ParseBool(text); }

        internal override string Format() { return Value ? "1" : "0"; }
    }

    /// A time (s) or relative amplitude (dB) setting with its limits.
    public class NumericParameter : ParameterBase<double>, ITimeParameter, IRelativeAmplitudeParameter
    {
        private readonly double m_min;
        private readonly double m_max;

        public NumericParameter(string key, double defaultValue, double min, double max)
        {
            Key = key;
            DefaultValue = defaultValue;
            Value = defaultValue;
            m_min = min;
            m_max = max;
        }

        internal override double Parse(string text) { return ScpiValue.CheckRange(ScpiValue.ParseNumber(text), m_min, m_max); }

        internal override string Format() { return ScpiValue.FormatNumber(Value); }
    }

    /// The settings of the External 1 and 2 triggers, one element each.
    public class ParameterArray : ISetting, IEnumParameterArray, ITimeParameterArray, IBooleanParameterArray
    {
        public ParameterArray(string key, params IParameter[] items)
        {
            Key = key;
            Items = items;
        }

        public string Key { get; set; }
        public SaveRecallType SaveRecallType { get; set; }
        public IParameter[] Items { get; private set; }

        IEnumParameter IEnumParameterArray.this[int index] { get { return (IEnumParameter)Items[index]; } }
        ITimeParameter ITimeParameterArray.this[int index] { get { return (ITimeParameter)Items[index]; } }
        IBooleanParameter IBooleanParameterArray.this[int index] { get { return (IBooleanParameter)Items[index]; } }
    }

    public class ImmediateAction
    {
        public event EventHandler Executed;

        public void Execute() { Executed?.Invoke(this, EventArgs.Empty); }
    }
}
