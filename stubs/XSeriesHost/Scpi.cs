// Stand-in for the X-Series analyzer's framework: its SCPI engine (command tree, values, error queue), written from the mode's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Agilent.SA.NumericTypes;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace Agilent.SA.NumericTypes
{
    internal class ScpiException : Exception
    {
        private static readonly Dictionary<int, string> s_messages = new Dictionary<int, string>
        {
            { -109, "Missing parameter" }, { -113, "Undefined header" }, { -114, "Header suffix out of range" },
            { -221, "Settings conflict" }, { -222, "Data out of range" }, { -224, "Illegal parameter value" },
            { -230, "Data corrupt or stale" },
        };

        public ScpiException(int code) : base(s_messages[code]) { Code = code; }

        public int Code { get; private set; }

        public override string ToString() { return Code + ",\"" + Message + "\""; }
    }

    /// SCPI text of values: enums by member name or mnemonic (long or short form), booleans, numbers.
    internal static class ScpiValue
    {
        private static string Mnemonic(Type type, string member)
        {
            DescriptionAttribute[] scpi = (DescriptionAttribute[])type.GetField(member).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return scpi.Length > 0 ? scpi[0].Description : member;
        }

        public static string ShortForm(string mnemonic) { return new string(mnemonic.Where(c => !char.IsLower(c)).ToArray()); }

        public static bool Matches(string text, string mnemonic)
        {
            return string.Equals(text, mnemonic, StringComparison.OrdinalIgnoreCase)
                || string.Equals(text, ShortForm(mnemonic), StringComparison.OrdinalIgnoreCase);
        }

        public static object ParseEnum(Type type, string text)
        {
            foreach (string member in Enum.GetNames(type))
                if (string.Equals(text, member, StringComparison.OrdinalIgnoreCase) || Matches(text, Mnemonic(type, member)))
                    return Enum.Parse(type, member);
            throw new ScpiException(-224);
        }

        public static string FormatEnum(object value)
        {
            string member = value.ToString();
            string mnemonic = Mnemonic(value.GetType(), member);
            return mnemonic == member ? member : ShortForm(mnemonic);
        }

        /// <summary>
        /// Only 1, 0, ON and OFF are accepted here. SCPI boolean data also takes other numbers,
        /// rounded, with any nonzero value meaning ON, so "2" or "1.0" gives -224 in this stub.
        /// </summary>
        public static bool ParseBool(string text)
        {
            if (text == "1" || string.Equals(text, "ON", StringComparison.OrdinalIgnoreCase))
                return true;
            if (text == "0" || string.Equals(text, "OFF", StringComparison.OrdinalIgnoreCase))
                return false;
            throw new ScpiException(-224);
        }

        /// <summary>
        /// Only a bare number is accepted here. SCPI numeric data may also carry a unit suffix such
        /// as MS or MHZ, or be one of the keywords MINimum and MAXimum, and all of these give -224
        /// in this stub.
        /// </summary>
        public static double ParseNumber(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new ScpiException(-224);
            return value;
        }

        public static double CheckRange(double value, double min, double max)
        {
            if (!(value >= min && value <= max)) // NaN is out of range too
                throw new ScpiException(-222);
            return value;
        }

        public static string FormatNumber(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }
    }
}

namespace Keysight.Ccl.Api.UI
{
    public class Accuracy
    {
        internal Accuracy(int digits) { Digits = digits; }

        internal int Digits { get; private set; }
    }

    public static class AccuracyFactory
    {
        /// An accuracy of the given number of significant digits.
        public static Accuracy Relative(int digits) { return new Accuracy(digits); }
    }

    public class LinearSequenceProvider
    {
        public LinearSequenceProvider(double step) { Step = step; }

        internal double Step { get; private set; }
    }

    /// A value that a SCPI command sets and a SCPI query reads.
    public abstract class DataElement
    {
        internal object Value { get; set; }
        internal object DefaultValue { get; set; }

        internal abstract void Parse(string text);

        internal abstract string Format();
    }

    public class EnumDataElement : DataElement
    {
        public EnumDataElement(object defaultValue) { Value = DefaultValue = defaultValue; }

        internal override void Parse(string text) { Value = ScpiValue.ParseEnum(DefaultValue.GetType(), text); }

        internal override string Format() { return ScpiValue.FormatEnum(Value); }
    }

    public class BooleanDataElement : DataElement
    {
        public BooleanDataElement(bool defaultValue) { Value = DefaultValue = defaultValue; }

        internal override void Parse(string text) { Value = ScpiValue.ParseBool(text); }

        internal override string Format() { return (bool)Value ? "1" : "0"; }
    }

    public class TimeDataElement : DataElement
    {
        private readonly Accuracy m_accuracy;
        private readonly double m_min;
        private readonly double m_max;

        public TimeDataElement(double defaultValue, Accuracy accuracy, double min, double max)
        {
            Value = DefaultValue = defaultValue;
            m_accuracy = accuracy;
            m_min = min;
            m_max = max;
        }

        public LinearSequenceProvider StepProvider { get; set; }

        internal override void Parse(string text) { Value = ScpiValue.CheckRange(ScpiValue.ParseNumber(text), m_min, m_max); }

        internal override string Format() { return ((double)Value).ToString("G" + m_accuracy.Digits, CultureInfo.InvariantCulture); }
    }
}

namespace Keysight.Ccl.Api.UI.UIAdapters
{
    /// A delegate of the mode's, called with the value of its data element.
    public abstract class UIAction
    {
        protected readonly Delegate m_action;
        protected readonly DataElement m_element;

        protected UIAction(Delegate action, DataElement element)
        {
            m_action = action;
            m_element = element;
        }

        internal abstract void Invoke();
    }

    /// Calls the mode's setter delegate with the value of its data element.
    public class CommandUIAction : UIAction
    {
        public CommandUIAction(Delegate action, object context, DataElement element) : base(action, element) { }

        internal override void Invoke() { m_action.DynamicInvoke(m_element.Value); }
    }

    /// Calls the mode's getter delegate (one out parameter) and puts the result into its data element.
    public class QueryUIAction : UIAction
    {
        public QueryUIAction(Delegate action, object context, DataElement element) : base(action, element) { }

        internal override void Invoke()
        {
            object[] args = { null };
            m_action.DynamicInvoke(args);
            m_element.Value = args[0];
        }
    }
}

namespace Keysight.Ccl.Api.UI.Scpi
{
    internal delegate string ScpiHandler(string[] args, int suffix);

    public abstract class ScpiParameter
    {
        protected ScpiParameter(DataElement element) { Element = element; }

        internal DataElement Element { get; private set; }

        internal virtual void Parse(string text) { Element.Parse(text); }
    }

    public class EnumParameter : ScpiParameter
    {
        public EnumParameter(EnumDataElement element) : base(element) { }
    }

    public class BoolParameter : ScpiParameter
    {
        public BoolParameter(BooleanDataElement element) : base(element) { }
    }

    public class ScpiNumericParameter : ScpiParameter
    {
        public ScpiNumericParameter(DataElement element) : base(element) { }

        /// Whether DEFault stands for the element's default value.
        public bool DefaultEnabled { get; set; }

        internal override void Parse(string text)
        {
            if (DefaultEnabled && ScpiValue.Matches(text, "DEFault"))
                Element.Value = Element.DefaultValue;
            else
                base.Parse(text);
        }
    }

    public class ScpiCommand
    {
        internal ScpiCommand(ScpiHandler handler) { Handler = handler; }

        public ScpiCommand(ScpiParameter[] parameters, CommandUIAction action)
        {
            Handler = (args, suffix) =>
            {
                ScpiTree.ParseArguments(parameters, args);
                action.Invoke();
                return null;
            };
        }

        internal ScpiHandler Handler { get; private set; }
    }

    public class ScpiQuery
    {
        internal ScpiQuery(ScpiHandler handler) { Handler = handler; }

        public ScpiQuery(ScpiParameter[] inputs, QueryUIAction action, ScpiParameter[] outputs)
        {
            Handler = (args, suffix) =>
            {
                ScpiTree.ParseArguments(inputs ?? new ScpiParameter[0], args);
                action.Invoke();
                return string.Join(",", outputs.Select(o => o.Element.Format()));
            };
        }

        internal ScpiHandler Handler { get; private set; }
    }

    /// A mnemonic of the tree: long form as written (SENSe), short form its capitals (SENS).
    public class ScpiNode
    {
        private readonly List<ScpiNode> m_children = new List<ScpiNode>();

        public ScpiNode(string mnemonic) { Mnemonic = mnemonic; }

        public ScpiNode(string mnemonic, ScpiCommand command, ScpiQuery query) : this(mnemonic)
        {
            Command = command;
            Query = query;
        }

        internal string Mnemonic { get; private set; }
        internal bool Optional { get; set; }
        /// The highest numeric suffix (DATA<n>); 0 when the mnemonic takes none.
        internal int MaxSuffix { get; set; }
        internal ScpiCommand Command { get; set; }
        internal ScpiQuery Query { get; set; }
        internal IEnumerable<ScpiNode> Children { get { return m_children; } }

        public void AddChild(ScpiNode child) { m_children.Add(child); }

        internal ScpiNode Child(string mnemonic)
        {
            return m_children.FirstOrDefault(c => string.Equals(c.Mnemonic, mnemonic, StringComparison.OrdinalIgnoreCase));
        }

        /// -1: no match; 0: a suffix out of range; else the suffix (1 when none is given).
        internal int Match(string token)
        {
            if (ScpiValue.Matches(token, Mnemonic))
                return 1;
            int digits = token.Length;
            while (digits > 0 && char.IsDigit(token[digits - 1]))
                digits--;
            if (MaxSuffix == 0 || digits == token.Length || !ScpiValue.Matches(token.Substring(0, digits), Mnemonic))
                return -1;
            int suffix;
            return int.TryParse(token.Substring(digits), out suffix) && suffix >= 1 && suffix <= MaxSuffix ? suffix : 0;
        }
    }

    public class ScpiTree
    {
        private readonly ScpiNode m_root = new ScpiNode("");
        /// <summary>
        /// This queue never fills. A SCPI error queue has a fixed length and, when it is full, puts
        /// -350 "Queue overflow" in place of the newest error.
        /// </summary>
        private readonly Queue<string> m_errors = new Queue<string>();

        /// The node at a path of long forms, such as "TRIGger:SEQuence"; null when absent.
        public ScpiNode FindNode(string path)
        {
            ScpiNode node = m_root;
            foreach (string mnemonic in path.TrimStart(':').Split(':'))
                if ((node = node.Child(mnemonic)) == null)
                    return null;
            return node;
        }

        /// The node at a header pattern such as "[:SENSe]:FEED:DATA" or ":CALCulate:DATA<n>", made where absent.
        internal ScpiNode GetOrCreate(string pattern, int maxSuffix = 0)
        {
            ScpiNode node = m_root;
            bool optional = false;
            int i = 0;
            while (i < pattern.Length)
            {
                char c = pattern[i];
                if (c == '[' || c == ']' || c == ':')
                {
                    optional = c == '[' || (optional && c == ':');
                    i++;
                    continue;
                }
                int end = pattern.IndexOfAny(new[] { '[', ']', ':' }, i);
                string mnemonic = pattern.Substring(i, (end < 0 ? pattern.Length : end) - i);
                i += mnemonic.Length;
                bool suffixed = mnemonic.EndsWith("<n>");
                mnemonic = mnemonic.Replace("<n>", "");
                ScpiNode child = node.Child(mnemonic);
                if (child == null)
                    node.AddChild(child = new ScpiNode(mnemonic));
                child.Optional |= optional;
                if (suffixed)
                    child.MaxSuffix = maxSuffix;
                node = child;
            }
            return node;
        }

        internal static void ParseArguments(ScpiParameter[] parameters, string[] args)
        {
            if (args.Length < parameters.Length)
                throw new ScpiException(-109);
            for (int i = 0; i < parameters.Length; i++)
                parameters[i].Parse(args[i]);
        }

        internal void AddError(int code) { m_errors.Enqueue(new ScpiException(code).ToString()); }

        internal string NextError() { return m_errors.Count > 0 ? m_errors.Dequeue() : "0,\"No error\""; }

        /// Runs one line: a header with its arguments. Returns the reply of a query, else null; errors go to the queue.
        public string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
                return null;
            // A semicolon does not start a new command here, so a line that chains commands with
            // ";", as SCPI allows, ends in an error.
            int space = line.IndexOfAny(new[] { ' ', '\t' });
            string header = space < 0 ? line : line.Substring(0, space);
            string[] args = space < 0 ? new string[0] : line.Substring(space + 1).Split(',').Select(a => a.Trim()).ToArray();
            bool query = header.EndsWith("?");
            string[] tokens = header.TrimEnd('?').TrimStart(':').Split(':');
            int suffix = 1;
            bool suffixOutOfRange = false;
            ScpiNode node = Find(m_root, tokens, 0, query, ref suffix, ref suffixOutOfRange);
            try
            {
                if (node == null)
                    throw new ScpiException(suffixOutOfRange ? -114 : -113);
                return (query ? node.Query.Handler : node.Command.Handler)(args, suffix);
            }
            catch (ScpiException e)
            {
                m_errors.Enqueue(e.ToString());
                return null;
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException is ScpiException)
            {
                m_errors.Enqueue(e.InnerException.ToString());
                return null;
            }
        }

        private static ScpiNode Find(ScpiNode node, string[] tokens, int i, bool query, ref int suffix, ref bool suffixOutOfRange)
        {
            if (i == tokens.Length && (query ? (object)node.Query : node.Command) != null)
                return node;
            foreach (ScpiNode child in node.Children)
            {
                int match = i < tokens.Length ? child.Match(tokens[i]) : -1;
                suffixOutOfRange |= match == 0;
                ScpiNode found = match > 0 ? Find(child, tokens, i + 1, query, ref suffix, ref suffixOutOfRange) : null;
                if (found != null)
                {
                    if (child.MaxSuffix > 0)
                        suffix = match;
                    return found;
                }
            }
            foreach (ScpiNode child in node.Children.Where(c => c.Optional))
            {
                ScpiNode found = Find(child, tokens, i, query, ref suffix, ref suffixOutOfRange);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    /// Gives the application's settings and actions their SCPI commands and queries.
    public class ScpiExtender
    {
        internal ScpiExtender(ScpiTree tree) { Tree = tree; }

        internal ScpiTree Tree { get; private set; }

        public void SetScpiCommand(ISetting setting, string header) { SetScpiCommand(header, (IScpiValue)setting); }

        public void SetScpiQuery(ISetting setting, string header) { SetScpiQuery(header, (IScpiValue)setting); }

        public void SetScpiAlias(ISetting setting, string header, bool command, bool query)
        {
            if (command)
                SetScpiCommand(setting, header);
            if (query)
                SetScpiQuery(setting, header);
        }

        public void SetImmediateActionCommand(ImmediateAction action, string header)
        {
            Tree.GetOrCreate(header).Command = new ScpiCommand((args, suffix) => { action.Execute(); return null; });
        }

        /// An array's elements stand under the numeric suffix of its header (EXTernal<n>: 1 and 2).
        internal void SetScpiCommand<P>(string header, params P[] items) where P : class
        {
            Tree.GetOrCreate(header, items.Length).Command = new ScpiCommand((args, suffix) =>
            {
                if (args.Length == 0)
                    throw new ScpiException(-109);
                ((IScpiValue)items[suffix - 1]).SetText(args[0]);
                return null;
            });
        }

        internal void SetScpiQuery<P>(string header, params P[] items) where P : class
        {
            Tree.GetOrCreate(header, items.Length).Query = new ScpiQuery((args, suffix) => ((IScpiValue)items[suffix - 1]).GetText());
        }
    }
}
