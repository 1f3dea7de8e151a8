// Stand-in for the ASAM XIL support library: label, unit and mapping lookups over a mapping, and the variables built from them.

namespace ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ASAM.XIL.Implementation.Framework.Error;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Units;
    using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
    using ASAM.XIL.Implementation.XILSupportLibrary.Resolver;
    using ASAM.XIL.Interfaces.Framework;
    using ASAM.XIL.Interfaces.Framework.Variables;
    using ASAM.XIL.Interfaces.Framework.Variables.Units;
    using ASAM.XIL.Interfaces.Testbench;

    /// <summary>
    /// Indexes a mapping: framework labels by id, label mappings by framework label, testbench
    /// labels by port and id, units by id. The first entry wins where ids repeat (the mapping
    /// rules reject repeats before this is built).
    /// </summary>
    public class SmartAccess
    {
        /// <summary>
        /// Id of the implicit neutral unit (factor 1, offset 0, dimension NO_DIM).
        /// </summary>
        public const string NEUTRAL_UNIT_NAME = "NO_UNIT";

        public static readonly IUnit NeutralUnit = new Unit(
            new MappingUnitListUnit { Id = NEUTRAL_UNIT_NAME, DisplayName = string.Empty, Factor = 1.0d, IsAbsolute = true },
            new MappingUnitListPhysicalDimension { Id = "NO_DIM" });

        private readonly Dictionary<string, MappingFrameworkLabelListFrameworkLabel> _frameworkLabels =
            new Dictionary<string, MappingFrameworkLabelListFrameworkLabel>();
        private readonly Dictionary<string, MappingMappingTableLabelMapping> _labelMappings =
            new Dictionary<string, MappingMappingTableLabelMapping>();
        private readonly Dictionary<Tuple<string, string>, MappingTestbenchLabelListTestbenchLabel> _testbenchLabels =
            new Dictionary<Tuple<string, string>, MappingTestbenchLabelListTestbenchLabel>();
        private readonly Dictionary<string, IUnit> _units = new Dictionary<string, IUnit>();

        public SmartAccess(Mapping mapping)
        {
            foreach (var label in All(mapping.FrameworkLabelList).SelectMany(list => All(list.FrameworkLabel)))
            {
                _frameworkLabels.TryAdd(label.Id, label);
            }
            foreach (var list in All(mapping.TestbenchLabelList))
            {
                foreach (var label in All(list.TestbenchLabel))
                {
                    _testbenchLabels.TryAdd(Tuple.Create(list.PortId, label.Id), label);
                }
            }
            foreach (var labelMapping in All(mapping.MappingTable).SelectMany(table => All(table.LabelMappingList)))
            {
                _labelMappings.TryAdd(labelMapping.FrameworkLabelReference.LabelId, labelMapping);
            }
            var unitLists = All(mapping.UnitList);
            var dimensions = unitLists.SelectMany(list => All(list.PhysicalDimension)).GroupBy(dim => dim.Id)
                .ToDictionary(group => group.Key, group => group.First());
            foreach (var unit in unitLists.SelectMany(list => All(list.Unit)))
            {
                if (!dimensions.TryGetValue(unit.PhysicalDimensionId ?? string.Empty, out var dimension))
                {
                    dimension = new MappingUnitListPhysicalDimension { Id = unit.PhysicalDimensionId ?? "NO_DIM" };
                }
                _units.TryAdd(unit.Id, new Unit(unit, dimension));
            }
        }

        public MappingFrameworkLabelListFrameworkLabel GetFrameworkLabel(string labelName)
        {
            if (labelName == null || !_frameworkLabels.TryGetValue(labelName, out var label))
            {
                throw Fail("The framework label '{0}' is not defined in the mapping.", labelName);
            }
            return label;
        }

        /// <summary>
        /// The mapping of a framework label to its testbench label.
        /// </summary>
        public MappingMappingTableLabelMapping GetLabelMapping(string labelName)
        {
            GetFrameworkLabel(labelName);
            if (!_labelMappings.TryGetValue(labelName, out var labelMapping))
            {
                throw Fail("The framework label '{0}' is not mapped to a testbench label.", labelName);
            }
            return labelMapping;
        }

        public MappingTestbenchLabelListTestbenchLabel GetTestbenchLabel(string portId, string labelId)
        {
            if (!_testbenchLabels.TryGetValue(Tuple.Create(portId, labelId), out var label))
            {
                throw Fail("The testbench label '{0}' is not defined for the port '{1}'.", labelId, portId);
            }
            return label;
        }

        /// <summary>
        /// The unit of the given id; no id or the neutral id give the neutral unit.
        /// </summary>
        public IUnit GetUnit(string unitId)
        {
            if (string.IsNullOrEmpty(unitId) || unitId == NEUTRAL_UNIT_NAME)
            {
                return NeutralUnit;
            }
            if (!_units.TryGetValue(unitId, out var unit))
            {
                throw Fail("The unit '{0}' is not defined in the mapping.", unitId);
            }
            return unit;
        }

        public IIntVariable CreateIntVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector)
        {
            return new IntVariable(Bind(label, testbench, portConnector));
        }

        /// <summary>
        /// Unsigned framework variables are integer variables here.
        /// </summary>
        public IIntVariable CreateUIntVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector)
        {
            return new IntVariable(Bind(label, testbench, portConnector));
        }

        public IBoolVariable CreateBoolVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector)
        {
            return new BoolVariable(Bind(label, testbench, portConnector));
        }

        public IFloatVariable CreateFloatVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector)
        {
            return new FloatVariable(Bind(label, testbench, portConnector));
        }

        public IStringVariable CreateStringVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector)
        {
            return new StringVariable(Bind(label, testbench, portConnector));
        }

        // Vectors, matrices, curves and maps: variables that carry their identifier and port.
        public IFrameworkVariable CreateIntVectorVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateUIntVectorVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateBoolVectorVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatVectorVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringVectorVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateIntMatrixVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateUIntMatrixVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateBoolMatrixVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatMatrixVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringMatrixVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatIntCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatFloatCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatBoolCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatStringCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringIntCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringFloatCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringBoolCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringStringCurveVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatFloatIntMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatFloatFloatMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatFloatBoolMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatFloatStringMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatStringIntMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatStringFloatMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatStringBoolMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateFloatStringStringMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringFloatIntMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringFloatFloatMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringFloatBoolMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringFloatStringMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringStringIntMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringStringFloatMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringStringBoolMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);
        public IFrameworkVariable CreateStringStringStringMapVariable(string label, IFramework framework, ITestbench testbench, PortConnector portConnector) => Plain(label, testbench, portConnector);

        internal static FrameworkException_impl Fail(string format, params object[] args)
        {
            return new FrameworkException_impl(null, 13999UL, string.Format(format, args), 0UL, string.Empty);
        }

        private IFrameworkVariable Plain(string label, ITestbench testbench, PortConnector portConnector)
        {
            return new FrameworkVariable(Bind(label, testbench, portConnector));
        }

        private LabelBinding Bind(string label, ITestbench testbench, PortConnector portConnector)
        {
            var frameworkLabel = GetFrameworkLabel(label);
            var reference = GetLabelMapping(label).TestbenchLabelReference;
            var testbenchLabel = GetTestbenchLabel(reference.PortId, reference.LabelId);
            return new LabelBinding(label, frameworkLabel, testbenchLabel, reference, GetUnit(frameworkLabel.UnitId),
                GetUnit(testbenchLabel.UnitId), testbench, portConnector);
        }

        private static T[] All<T>(T[] items)
        {
            return items ?? new T[0];
        }
    }
}
