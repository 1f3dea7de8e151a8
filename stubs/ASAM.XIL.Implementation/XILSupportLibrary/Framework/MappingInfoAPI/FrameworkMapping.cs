// Stand-in for the ASAM XIL support library: the framework's view of the mapping (label and unit lookups).

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.MappingInfoAPI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
    using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
    using ASAM.XIL.Interfaces.Framework.MappingInfoAPI;
    using ASAM.XIL.Interfaces.Framework.MappingInfoAPI.Enum;
    using ASAM.XIL.Interfaces.Framework.Variables.Units;
    using MappingValueType = ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.TestbenchValueType;
    using ValueType = ASAM.XIL.Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType;

    public class FrameworkMapping : IFrameworkMapping
    {
        private readonly SmartAccess _smartAccess;

        public FrameworkMapping(SmartAccess smartAccess)
        {
            _smartAccess = smartAccess;
        }

        /// <summary>
        /// The type of a framework label and the testbench label it is mapped to; an unknown or
        /// unmapped label throws.
        /// </summary>
        public IFrameworkMappingInfo GetFrameworkMappingInfoByLabelName(string labelName)
        {
            var frameworkLabel = _smartAccess.GetFrameworkLabel(labelName);
            var reference = _smartAccess.GetLabelMapping(labelName).TestbenchLabelReference;
            var testbenchLabel = _smartAccess.GetTestbenchLabel(reference.PortId, reference.LabelId);
            return new FrameworkMappingInfo(ToFrameworkVariableType(frameworkLabel.Type),
                new TestbenchMappingInfo(reference.PortId, reference.LabelId, ToValueType(testbenchLabel.Item)));
        }

        /// <summary>
        /// The unit of the given id; an empty id or the neutral id give the neutral unit.
        /// </summary>
        public IUnit GetUnitByName(string name)
        {
            return _smartAccess.GetUnit(name);
        }

        // The mapping file spells the types in upper case with BOOLEAN, INTEGER and FLOAT32/64;
        // the interfaces in Pascal case with Bool, Int and Float. Names are matched once, so an
        // alias of a mapping value (several names, one value) still finds its proper name.
        private static readonly Dictionary<FrameworkVarType, FrameworkVariableType> _variableTypes =
            Enum.GetNames(typeof(FrameworkVarType))
                .Select(name => Tuple.Create(name, Normalize(name)))
                .Join(Enum.GetNames(typeof(FrameworkVariableType)), pair => pair.Item2, name => name.ToUpperInvariant(),
                    (pair, name) => Tuple.Create(Enum.Parse<FrameworkVarType>(pair.Item1), Enum.Parse<FrameworkVariableType>(name)))
                .GroupBy(pair => pair.Item1).ToDictionary(group => group.Key, group => group.First().Item2);

        // BooleanType is Boolean, FloatType is Float, ...; matched by name for the same reason.
        private static readonly Dictionary<MappingValueType, ValueType> _valueTypes =
            Enum.GetNames(typeof(MappingValueType)).Where(name => name.EndsWith("Type"))
                .Join(Enum.GetNames(typeof(ValueType)), name => name.Substring(0, name.Length - 4), name => name,
                    (name, valueName) => Tuple.Create(Enum.Parse<MappingValueType>(name), Enum.Parse<ValueType>(valueName)))
                .ToDictionary(pair => pair.Item1, pair => pair.Item2);

        private static string Normalize(string name)
        {
            return name.ToUpperInvariant().Replace("BOOLEAN", "BOOL").Replace("INTEGER", "INT")
                .Replace("FLOAT32", "FLOAT").Replace("FLOAT64", "FLOAT");
        }

        private static FrameworkVariableType ToFrameworkVariableType(FrameworkVarType type)
        {
            if (!_variableTypes.TryGetValue(type, out var result))
            {
                throw SmartAccess.Fail("The framework variable type {0} is not supported.", type);
            }
            return result;
        }

        /// <summary>
        /// The value type of a simple testbench label. Labels whose type has no counterpart in the
        /// interface enum (curves, maps, vectors and matrices) get a value outside the enum, which
        /// counts as not scalar.
        /// </summary>
        private static ValueType ToValueType(object testbenchLabelItem)
        {
            var simple = testbenchLabelItem as MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType;
            return simple != null && _valueTypes.TryGetValue(simple.Type, out var type) ? type : (ValueType)(-1);
        }
    }

    public class FrameworkMappingInfo : IFrameworkMappingInfo
    {
        public FrameworkMappingInfo(FrameworkVariableType type, ITestbenchMappingInfo testbenchMappingInfo)
        {
            Type = type;
            TestbenchMappingInfo = testbenchMappingInfo;
        }

        public FrameworkVariableType Type { get; }

        public ITestbenchMappingInfo TestbenchMappingInfo { get; }
    }

    public class TestbenchMappingInfo : ITestbenchMappingInfo
    {
        public TestbenchMappingInfo(string portInstanceName, string labelName, ValueType fcnAxisType)
        {
            PortInstanceName = portInstanceName;
            LabelName = labelName;
            FcnAxisType = fcnAxisType;
        }

        public string PortInstanceName { get; }

        public string LabelName { get; }

        public ValueType FcnAxisType { get; }
    }
}
