// Stand-in for the ASAM XIL support library: framework variables that read and write their testbench label through a port connector.

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables
{
    using System;
    using System.Globalization;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.MetaData;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities.ComplexQuantityData;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Units;
    using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
    using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
    using ASAM.XIL.Implementation.XILSupportLibrary.Resolver;
    using ASAM.XIL.Interfaces.Framework.Variables;
    using ASAM.XIL.Interfaces.Framework.Variables.MetaData;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
    using ASAM.XIL.Interfaces.Framework.Variables.Units;
    using ASAM.XIL.Interfaces.Testbench;
    using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;

    /// <summary>
    /// A framework label resolved to its testbench label, units and port connector. Values pass
    /// through SI: v_fw = (v_tb * f_tb + o_tb - o_fw) / f_fw.
    /// </summary>
    internal sealed class LabelBinding
    {
        private readonly MappingMappingTableLabelMappingTestbenchLabelReference _reference;
        private readonly ITestbench _testbench;
        private readonly PortConnector _connector;

        public LabelBinding(string identifier, MappingFrameworkLabelListFrameworkLabel frameworkLabel,
            MappingTestbenchLabelListTestbenchLabel testbenchLabel, MappingMappingTableLabelMappingTestbenchLabelReference reference,
            IUnit frameworkUnit, IUnit testbenchUnit, ITestbench testbench, PortConnector connector)
        {
            Identifier = identifier;
            _reference = reference;
            _testbench = testbench;
            _connector = connector;
            FrameworkUnit = frameworkUnit;
            TestbenchUnit = testbenchUnit;
            var frameworkMetadata = frameworkLabel.Metadata ?? new FrameworkMetadata();
            IsReadable = frameworkMetadata.IsReadable;
            IsWritable = frameworkMetadata.IsWritable;
            var simple = testbenchLabel.Item as MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType;
            TestbenchType = simple?.Type;
            var testbenchMetadata = simple?.Metadata ?? new TestbenchMetadata();
            TestbenchReadable = testbenchMetadata.IsReadable;
            TestbenchWritable = testbenchMetadata.IsWritable;
        }

        public string Identifier { get; }

        public IPort Port => _connector?.PortInstance;

        public IUnit FrameworkUnit { get; }

        public IUnit TestbenchUnit { get; }

        public bool IsReadable { get; }

        public bool IsWritable { get; }

        public bool TestbenchReadable { get; }

        public bool TestbenchWritable { get; }

        public TestbenchValueType? TestbenchType { get; }

        public IBaseValue Read()
        {
            if (!IsReadable)
            {
                throw SmartAccess.Fail("The variable '{0}' is not readable.", Identifier);
            }
            return _connector.Read(CheckedLabel());
        }

        public void Write(IBaseValue value)
        {
            if (!IsWritable)
            {
                throw SmartAccess.Fail("The variable '{0}' is not writable.", Identifier);
            }
            _connector.Write(CheckedLabel(), value);
        }

        public double ReadNumber()
        {
            return ToNumber(Read());
        }

        public string ReadText()
        {
            var value = Read();
            return value is IStringValue stringValue ? stringValue.Value : ToNumber(value).ToString(CultureInfo.InvariantCulture);
        }

        private double ToNumber(IBaseValue value)
        {
            switch (value)
            {
                case IFloatValue floatValue:
                    return floatValue.Value;
                case IIntValue intValue:
                    return intValue.Value;
                case IBooleanValue boolValue:
                    return boolValue.Value ? 1.0d : 0.0d;
                case IStringValue stringValue:
                    return double.Parse(stringValue.Value, CultureInfo.InvariantCulture);
                default:
                    throw SmartAccess.Fail("The testbench label of '{0}' holds no scalar value.", Identifier);
            }
        }

        /// <summary>
        /// Writes a number as the value kind of the testbench label.
        /// </summary>
        public void WriteNumber(double number)
        {
            var factory = _testbench.ValueFactory;
            switch (TestbenchType)
            {
                case TestbenchValueType.IntegerType:
                    Write(factory.CreateIntValue((long)Math.Round(number, MidpointRounding.AwayFromZero)));
                    break;
                case TestbenchValueType.BooleanType:
                    Write(factory.CreateBooleanValue(number != 0.0d));
                    break;
                case TestbenchValueType.StringType:
                    Write(factory.CreateStringValue(number.ToString(CultureInfo.InvariantCulture)));
                    break;
                default:
                    Write(factory.CreateFloatValue(number));
                    break;
            }
        }

        public void WriteText(string text)
        {
            if (TestbenchType == TestbenchValueType.StringType)
            {
                Write(_testbench.ValueFactory.CreateStringValue(text));
            }
            else
            {
                WriteNumber(double.Parse(text, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Only whole scalar testbench labels are read and written.
        /// </summary>
        private string CheckedLabel()
        {
            if (TestbenchType == null || !(_reference.Item?.Item is ElementExtractionInfoOneToOne))
            {
                throw SmartAccess.Fail("The variable '{0}' is not mapped one to one to a scalar testbench label.", Identifier);
            }
            return _reference.LabelId;
        }
    }

    /// <summary>
    /// A framework variable of any type: its identifier and port.
    /// </summary>
    public class FrameworkVariable : IFrameworkVariable
    {
        internal FrameworkVariable(LabelBinding binding)
        {
            Binding = binding;
        }

        public string AbstractIdentifier => Binding.Identifier;

        public IPort PortInstance => Binding.Port;

        internal LabelBinding Binding { get; }
    }

    /// <summary>
    /// A scalar variable; its signal is the curve an acquisition records into.
    /// </summary>
    public abstract class ScalarVariable : FrameworkVariable, IScalarVariable
    {
        internal ScalarVariable(LabelBinding binding) : base(binding)
        {
            ClearSignal();
        }

        public ICurveData Signal { get; private set; }

        public abstract IMetaData TestbenchMetaData { get; }

        /// <summary>
        /// Replaces the signal with empty lists, leaving results that hold the old ones intact.
        /// </summary>
        public void ClearSignal()
        {
            Signal = CreateSignal();
        }

        protected abstract ICurveData CreateSignal();
    }

    public class FloatVariable : ScalarVariable, IFloatVariable
    {
        private readonly FloatMetaData _metaData;

        internal FloatVariable(LabelBinding binding) : base(binding)
        {
            _metaData = new FloatMetaData { IsReadable = binding.IsReadable, IsWriteable = binding.IsWritable, Unit = binding.FrameworkUnit };
            TestbenchMetaData = new FloatMetaData { IsReadable = binding.TestbenchReadable, IsWriteable = binding.TestbenchWritable, Unit = binding.TestbenchUnit };
        }

        public IFloatMetaData FrameworkMetaData => _metaData;

        public override IMetaData TestbenchMetaData { get; }

        public IFloatQuantity Read()
        {
            return new FloatQuantity(Unit.Convert(Binding.ReadNumber(), Binding.TestbenchUnit, _metaData.Unit), _metaData.Unit);
        }

        public void Write(IFloatQuantity value)
        {
            Binding.WriteNumber(Unit.Convert(value.Value, value.Unit ?? _metaData.Unit, Binding.TestbenchUnit));
        }

        public void SetUnit(IUnit unit)
        {
            _metaData.Unit = unit;
        }

        protected override ICurveData CreateSignal()
        {
            return new FloatFloatCurveData();
        }
    }

    public class IntVariable : ScalarVariable, IIntVariable
    {
        private readonly IntMetaData _metaData;

        internal IntVariable(LabelBinding binding) : base(binding)
        {
            _metaData = new IntMetaData { IsReadable = binding.IsReadable, IsWriteable = binding.IsWritable, Unit = binding.FrameworkUnit };
            TestbenchMetaData = new IntMetaData { IsReadable = binding.TestbenchReadable, IsWriteable = binding.TestbenchWritable, Unit = binding.TestbenchUnit };
        }

        public IIntMetaData FrameworkMetaData => _metaData;

        public override IMetaData TestbenchMetaData { get; }

        public IIntQuantity Read()
        {
            double value = Unit.Convert(Binding.ReadNumber(), Binding.TestbenchUnit, _metaData.Unit);
            return new IntQuantity((long)Math.Round(value, MidpointRounding.AwayFromZero), _metaData.Unit);
        }

        public void Write(IIntQuantity value)
        {
            Binding.WriteNumber(Unit.Convert(value.Value, value.Unit ?? _metaData.Unit, Binding.TestbenchUnit));
        }

        public void SetUnit(IUnit unit)
        {
            _metaData.Unit = unit;
        }

        protected override ICurveData CreateSignal()
        {
            return new FloatIntCurveData();
        }
    }

    public class BoolVariable : ScalarVariable, IBoolVariable
    {
        internal BoolVariable(LabelBinding binding) : base(binding)
        {
            FrameworkMetaData = new BoolMetaData { IsReadable = binding.IsReadable, IsWriteable = binding.IsWritable };
            TestbenchMetaData = new BoolMetaData { IsReadable = binding.TestbenchReadable, IsWriteable = binding.TestbenchWritable };
        }

        public IBoolMetaData FrameworkMetaData { get; }

        public override IMetaData TestbenchMetaData { get; }

        public IBoolQuantity Read()
        {
            return new BoolQuantity(Binding.ReadNumber() != 0.0d);
        }

        public void Write(IBoolQuantity value)
        {
            Binding.WriteNumber(value.Value ? 1.0d : 0.0d);
        }

        protected override ICurveData CreateSignal()
        {
            return new FloatBoolCurveData();
        }
    }

    public class StringVariable : ScalarVariable, IStringVariable
    {
        internal StringVariable(LabelBinding binding) : base(binding)
        {
            FrameworkMetaData = new StringMetaData { IsReadable = binding.IsReadable, IsWriteable = binding.IsWritable };
            TestbenchMetaData = new StringMetaData { IsReadable = binding.TestbenchReadable, IsWriteable = binding.TestbenchWritable };
        }

        public IStringMetaData FrameworkMetaData { get; }

        public override IMetaData TestbenchMetaData { get; }

        public IStringQuantity Read()
        {
            return new StringQuantity(Binding.ReadText());
        }

        public void Write(IStringQuantity value)
        {
            Binding.WriteText(value.Value);
        }

        protected override ICurveData CreateSignal()
        {
            return new FloatStringCurveData();
        }
    }
}
