/*
 * Loads mapping XML files into one merged mapping object, then checks that object against a set of
 * consistency rules before it is used. CreateMappingObjectFromXMLFiles deserializes each file
 * against a schema, giving the serializer the transformer's known versions and file paths. It then
 * concatenates every section and replaces null sub-arrays with empty ones.
 * ValidateMappingWithRules flattens the merged sections into lists and runs the duplicate-id
 * checks (D rules), the reference checks (R rules) and then the type and unit checks (K rules),
 * throwing a VeriStandException at the first violation. D1 and D2 build the label dictionaries
 * that R4 and the K rules consume, and the Is* helpers classify value types into scalar, vector,
 * matrix, curve and map shapes.
 */
using NationalInstruments.VeriStand;
using NationalInstruments.VeriStand.Internal;
using System;
using System.Collections.Generic;
using System.Reflection;
using ASAM.XIL.Implementation.Framework;
using ASAM.XIL.Implementation.Testbench;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using System.Linq;
using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
using VeriStandErrorCode = NationalInstruments.VeriStand.ErrorCode;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    /// <summary>
    /// All members are static and the static fields are read-only values shared by every call, so
    /// the class holds no per-call state between calls.
    /// </summary>
    internal class ConfigurationUtilities
    {
        /// <summary>
        /// Single error code used for every mapping rejection in this class, both for files that
        /// fail to deserialize and for rule violations; only the message text differs per rule.
        /// </summary>
        private const VeriStandErrorCode InvalidMappingErrorCode = (VeriStandErrorCode)(-307650);

        /// <summary>
        /// Inclusive bounds of the curve and map ranges in FrameworkVarType. IsCurve and IsMap
        /// compare the integer value against them, so they are correct only while all curve members
        /// sit contiguously between these two bounds, and likewise for maps; a curve type declared
        /// outside the range would make IsCurve return false for it.
        /// </summary>
        private const int FirstCurveVarType = (int)FrameworkVarType.fLOATINTCURVE;
        private const int LastCurveVarType = (int)FrameworkVarType.sTRINGSTRINGCURVE;
        private const int FirstMapVarType = (int)FrameworkVarType.fLOATFLOATINTMAP;
        private const int LastMapVarType = (int)FrameworkVarType.sTRINGSTRINGSTRINGMAP;

        /// <summary>
        /// One shared serializer for the Mapping type, reused for every file deserialized in
        /// CreateMappingObjectFromXMLFiles.
        /// </summary>
        private static readonly NationalInstruments.VeriStand.Internal.XMLSerializerUtils<XILSupportLibrary.FullMappingAccess.Mapping> _serializer 
            = new NationalInstruments.VeriStand.Internal.XMLSerializerUtils<XILSupportLibrary.FullMappingAccess.Mapping>();

        /// <summary>
        /// Schema resource each mapping file is deserialized against; the next field locates the
        /// mutation resources in this assembly that TransformFiles reads.
        /// </summary>
        private static readonly string _frameworkMappingSchemaFilePath = "pack://application:,,,/NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework;component/Resources/SchemaFiles/Mapping.xsd";
        private static readonly string _frameworkMappingMutationPath = "resources/mutationfiles/asam%20xil%20framework%20mapping%20mutation";

        /// <summary>
        /// Record for the neutral unit, which mapping files may not declare themselves (D9). It is
        /// appended only to the unit list used by the K rules, so CheckUnitsIsAbsoluteAreMatching
        /// can look up the neutral id like any declared unit. IsAbsolute is true, so a neutral unit
        /// can be paired only with absolute units.
        /// </summary>
        private static readonly XILSupportLibrary.FullMappingAccess.MappingUnitListUnit _neutralUnit = new XILSupportLibrary.FullMappingAccess.MappingUnitListUnit
            {
                Id = SmartAccess.NEUTRAL_UNIT_NAME,
                PhysicalDimensionId = Utils.NeutralPhysicalDimension.Id,
                DisplayName = String.Empty,
                Factor = 1.0d,
                Offset = 0.0d,
                IsAbsolute = true,
            };

        /// <summary>
        ///     Creates merged mapping file from xml files.
        /// </summary>
        /// <param name="mappingFiles">all mapping xml files</param>
        /// <returns>mapping object</returns>
        public static Mapping CreateMappingObjectFromXMLFiles(List<string> mappingFiles)
        {
            // Built once per call from this assembly's mutation resources; its Versions and
            // FilePaths are passed to every DeserializeFrom call below.
            TransformFiles knownFilesTransformer = new TransformFiles(
                Assembly.GetAssembly(typeof(ConfigurationUtilities)),
                _frameworkMappingMutationPath
            );

            var mappings = new List<Mapping>();
            // Files are processed in list order and the first one that fails stops the whole
            // merge, so no partly merged mapping is returned. An empty list yields a Mapping whose
            // six sections are all empty arrays.
            foreach (string mapFilePath in mappingFiles)
            {
                bool hasBeenTransformed;
                string errorMessage;
                Mapping deserializedMapping;
                // Deserializes with schema checking, using the Version attribute together with the
                // transformer's version list and file paths; the hasBeenTransformed result is not
                // used here.
                if (!_serializer.DeserializeFrom(
                    mapFilePath,
                    _frameworkMappingSchemaFilePath,
                    "Version",
                    knownFilesTransformer.Versions,
                    knownFilesTransformer.FilePaths,
                    out hasBeenTransformed,
                    false,
                    out deserializedMapping,
                    out errorMessage))
                {
                    // The serializer's own message is passed on, so the caller sees why this
                    // particular file was rejected.
                    throw new VeriStandException(InvalidMappingErrorCode, errorMessage);
                }

                mappings.Add(deserializedMapping);
            }

            var allFrameworkLabelLists = new List<MappingFrameworkLabelList>();
            var allTestbenchLabelLists = new List<MappingTestbenchLabelList>();
            var allMappingTables = new List<MappingMappingTable>();
            var allUnitLists = new List<MappingUnitList>();
            var allConversionTableLists = new List<MappingConversionTableList>();
            var allComputationTableLists = new List<MappingComputationTableList>();

            // Sections are concatenated in file order without removing repeats; repeated ids
            // across files are caught later by the D rules in ValidateMappingWithRules. A null
            // section is skipped rather than copied.
            foreach (Mapping mapping in mappings)
            {
                if (mapping.FrameworkLabelList != null)
                {
                    // Missing framework label metadata is filled in before the lists are added to
                    // the merged result.
                    AddDefaultFrameworkMetadataInsteadOfNull(mapping.FrameworkLabelList);
                    allFrameworkLabelLists.AddRange(mapping.FrameworkLabelList);
                }

                if (mapping.TestbenchLabelList != null)
                {
                    AddDefaultTestBenchMetadataInsteadOfNull(mapping.TestbenchLabelList);
                    allTestbenchLabelLists.AddRange(mapping.TestbenchLabelList);
                }

                if (mapping.MappingTable != null)
                {
                    // Null sub-lists become empty arrays because ValidateMappingWithRules flattens
                    // them with SelectMany, which throws on a null sequence.
                    foreach (var mappingMappingTable in mapping.MappingTable)
                    {
                        if (mappingMappingTable.LabelMappingList == null)
                        {
                            mappingMappingTable.LabelMappingList = new MappingMappingTableLabelMapping[0];
                        }

                        if (mappingMappingTable.RasterMappingList == null)
                        {
                            mappingMappingTable.RasterMappingList = new MappingMappingTableRasterMapping[0];
                        }

                        if (mappingMappingTable.StringMappingList == null)
                        {
                            mappingMappingTable.StringMappingList = new MappingMappingTableStringMappingGroup[0];
                        }
                    }
                    allMappingTables.AddRange(mapping.MappingTable);
                }

                if (mapping.UnitList != null)
                {
                    // Same normalisation for unit and physical dimension arrays, which the
                    // validation also flattens.
                    AddEmptyUnitAndPhysDimArraysInsteadOfNull(mapping.UnitList);
                    allUnitLists.AddRange(mapping.UnitList);
                }

                // Conversion and computation table lists are added without changing their
                // contents.
                if (mapping.ConversionTableList != null)
                {
                    allConversionTableLists.AddRange(mapping.ConversionTableList);
                }

                if (mapping.ComputationTableList != null)
                {
                    allComputationTableLists.AddRange(mapping.ComputationTableList);
                }
            }

            // Every section is an array, possibly empty but not null, so code reading the merged
            // mapping needs no null checks at this level.
            Mapping mergedMapping = new Mapping
            {
                FrameworkLabelList = allFrameworkLabelLists.ToArray(),
                TestbenchLabelList = allTestbenchLabelLists.ToArray(),
                MappingTable = allMappingTables.ToArray(),
                UnitList = allUnitLists.ToArray(),
                ConversionTableList = allConversionTableLists.ToArray(),
                ComputationTableList = allComputationTableLists.ToArray(),
            };
            return mergedMapping;
        }
        /// <summary>
        ///     Validates the mapping file according to the mapping rules.
        /// </summary>
        /// <param name="mapping">Mapping object</param>
        public static void ValidateMappingWithRules(Mapping mapping)
        {
            // Flattening assumes the section arrays are non-null, which the merge step provides
            // for its result; a Mapping built any other way has to meet the same condition before
            // it is passed in.
            List<MappingFrameworkLabelListFrameworkLabel> allFrameworkLabels = mapping.FrameworkLabelList.SelectMany(
                labelList => labelList.FrameworkLabel
            ).ToList();

            List<MappingTestbenchLabelListTestbenchLabel> allTestbenchLabels = mapping.TestbenchLabelList
                .SelectMany(labelList => labelList.TestbenchLabel).ToList();

            // Grouping by PortId pools several label lists that share a port, so D2 checks label
            // ids per port rather than per list.
            List<IGrouping<string, MappingTestbenchLabelList>> testbenchLabelsGroupedByPortId =
                mapping.TestbenchLabelList
                    .GroupBy(testbenchLabelList => testbenchLabelList.PortId)
                    .ToList();

            // Raster and label mappings are flattened across all mapping tables, so D7 and the R
            // and K rules see each as one list.
            List<MappingMappingTableRasterMapping> allRasterMappings = mapping.MappingTable
                .SelectMany(mappingTable => mappingTable.RasterMappingList).ToList();

            List<MappingMappingTableLabelMapping> allLabelMappings = mapping.MappingTable
                .SelectMany(mappingTable => mappingTable.LabelMappingList).ToList();

            // String mappings are flattened twice: first across tables into groups, then into the
            // single entries that D8 checks.
            List<StringMappingType> allStringMappings = mapping.MappingTable
                .SelectMany(mappingTable => mappingTable.StringMappingList)
                .SelectMany(stringMapping => stringMapping.StringMapping)
                .ToList();

            List<MappingUnitListUnit> allUnits = mapping.UnitList.SelectMany(unitList => unitList.Unit).ToList();
            List<string> allUnitIds = allUnits.Select(unit => unit.Id).ToList();

            // Physical dimension ids from every unit list; R1 checks computation tables and units
            // against them.
            List<string> allPhysDimIds = mapping.UnitList
                .SelectMany(unitList => unitList.PhysicalDimension)
                .Select(physDim => physDim.Id).ToList();

            List<MappingConversionTableListConversionTable> allConversionTables = mapping.ConversionTableList
                .SelectMany(convTable => convTable.ConversionTable).ToList();

            List<string> allConversionTableIds = allConversionTables.Select(convTable => convTable.Id).ToList();

            List<MappingComputationTableListComputationTable> allComputationTables = mapping.ComputationTableList
                .SelectMany(compTableList => compTableList.ComputationTable).ToList();


            // Order matters: D1 and D2 build the label dictionaries used by R4 and the K rules,
            // and R4 must run before CheckK1K2K3Rules because that method indexes the dictionaries
            // without testing the keys. Each check throws at its first violation, so one call
            // reports a single problem.
            CheckD1Rule(allFrameworkLabels, out Dictionary<string, MappingFrameworkLabelListFrameworkLabel> frameworkLabelDictionary);
            CheckD2Rule(testbenchLabelsGroupedByPortId, out Dictionary<string, Dictionary<string, MappingTestbenchLabelListTestbenchLabel>> testBenchLabelDictionary);
            // D3 to D5 reject repeated unit, physical dimension and conversion table ids across
            // all merged files.
            CheckD3Rule(allUnitIds);
            CheckD4Rule(allPhysDimIds);
            CheckD5Rule(allConversionTableIds);
            CheckD6Rule(allConversionTables);
            CheckD7Rule(allRasterMappings);
            CheckD8Rule(allStringMappings);
            CheckD9Rule(allUnitIds, allPhysDimIds);
            // The R rules check that every referenced id is declared somewhere in the merged
            // mapping.
            CheckR1Rule(allComputationTables, allUnits, allPhysDimIds);
            CheckR2Rule(allFrameworkLabels, allTestbenchLabels, allUnitIds);
            CheckR3Rule(allLabelMappings, allConversionTableIds);
            CheckR4Rule(allLabelMappings, frameworkLabelDictionary, testBenchLabelDictionary);
            CheckR5Rule(allFrameworkLabels, allTestbenchLabels);
            // The K rules run last and check, for each label mapping, that the label shapes and
            // extraction kind agree and that mapped units are both absolute or both relative.
            CheckK1K2K3Rules(allLabelMappings, frameworkLabelDictionary, testBenchLabelDictionary, allUnits);
        }
        /// <summary>
        /// Simple means scalar, vector or matrix; curves and maps are not simple. R5 uses this to
        /// forbid axis units on such labels.
        /// </summary>
        public static bool IsSimple(FrameworkVarType frameworkVariableType)
        {
            return IsScalar(frameworkVariableType) || IsVector(frameworkVariableType) || IsMatrix(frameworkVariableType);
        }

        /// <summary>
        /// Five scalar element types count; every other value, vectors, curves and maps included,
        /// returns false.
        /// </summary>
        public static bool IsScalar(FrameworkVarType frameworkVariableType)
        {
            switch (frameworkVariableType)
            {
                case FrameworkVarType.bOOLEAN:
                case FrameworkVarType.fLOAT32:
                case FrameworkVarType.fLOAT64:
                case FrameworkVarType.iNTEGER:
                case FrameworkVarType.sTRING:
                    return true;
                default:
                    return false;
            }
        }
        public static bool IsVector(FrameworkVarType frameworkVariableType)
        {
            switch (frameworkVariableType)
            {
                case FrameworkVarType.bOOLEANVECTOR:
                case FrameworkVarType.fLOAT32VECTOR:
                case FrameworkVarType.fLOAT64VECTOR:
                case FrameworkVarType.iNTEGERVECTOR:
                case FrameworkVarType.sTRINGVECTOR:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Range test on the underlying integer: a type is a curve when its value lies between
        /// FirstCurveVarType and LastCurveVarType, both ends included.
        /// </summary>
        public static bool IsCurve(FrameworkVarType frameworkVariableType)
        {
            int typeValue = (int)frameworkVariableType;
            return typeValue >= FirstCurveVarType && typeValue <= LastCurveVarType;
        }

        public static bool IsMatrix(FrameworkVarType frameworkVariableType)
        {
            switch (frameworkVariableType)
            {
                case FrameworkVarType.bOOLEANMATRIX:
                case FrameworkVarType.fLOAT32MATRIX:
                case FrameworkVarType.fLOAT64MATRIX:
                case FrameworkVarType.iNTEGERMATRIX:
                case FrameworkVarType.sTRINGMATRIX:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Same inclusive range test, with the map bounds.
        /// </summary>
        public static bool IsMap(FrameworkVarType frameworkVariableType)
        {
            int typeValue = (int)frameworkVariableType;
            return typeValue >= FirstMapVarType && typeValue <= LastMapVarType;
        }
        
        /// <summary>
        /// These overloads repeat the classification for testbench simple types; the K rules
        /// compare the testbench shape with the framework shape through them.
        /// </summary>
        public static bool IsScalar(TestbenchValueType testBenchValueType)
        {
            switch (testBenchValueType)
            {
                case TestbenchValueType.BooleanType:
                case TestbenchValueType.FloatType:
                case TestbenchValueType.Float64Type:
                case TestbenchValueType.IntegerType:
                case TestbenchValueType.StringType:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsVector(TestbenchValueType testBenchValueType)
        {
            switch (testBenchValueType)
            {
                case TestbenchValueType.BooleanVectorType:
                case TestbenchValueType.FloatVectorType:
                case TestbenchValueType.Float64VectorType:
                case TestbenchValueType.IntegerVectorType:
                case TestbenchValueType.StringVectorType:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsMatrix(TestbenchValueType testBenchValueType)
        {
            switch (testBenchValueType)
            {
                case TestbenchValueType.BooleanMatrixType:
                case TestbenchValueType.FloatMatrixType:
                case TestbenchValueType.Float64MatrixType:
                case TestbenchValueType.IntegerMatrixType:
                case TestbenchValueType.StringMatrixType:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Overload for the MappingInfoAPI testbench enum, whose member names differ from
        /// TestbenchValueType.
        /// </summary>
        public static bool IsScalar(Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType testBenchValueType)
        {
            switch (testBenchValueType)
            {
                case Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType.Boolean:
                case Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType.Float:
                case Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType.Float64:
                case Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType.Integer:
                case Interfaces.Framework.MappingInfoAPI.Enum.TestbenchValueType.String:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// D1: framework label ids must be unique across all merged files. ToDictionary throws
        /// ArgumentException at the first repeated key, which becomes the duplicate-id error; on
        /// success the dictionary keyed by id is handed back for R4 and the K rules.
        /// </summary>
        private static void CheckD1Rule(IList<MappingFrameworkLabelListFrameworkLabel> allFrameworkLabels,
            out Dictionary<string, MappingFrameworkLabelListFrameworkLabel> frameworkLabelsDictionary)
        {
            try
            {
                frameworkLabelsDictionary = allFrameworkLabels.ToDictionary(
                    frameworkLabel => frameworkLabel.Id,
                    fwl => fwl
                );
            }
            catch (ArgumentException)
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.DuplicatedFwLabelId);
            }
        }

        /// <summary>
        /// D2: testbench label ids must be unique within a port, not globally. Ports A and B may
        /// both hold a label with id x, while two x labels under port A fail. The result maps port
        /// id to label id to label.
        /// </summary>
        private static void CheckD2Rule(List<IGrouping<string, MappingTestbenchLabelList>> testBenchLabelsGroupedByPortId, 
            out Dictionary<string, Dictionary<string, MappingTestbenchLabelListTestbenchLabel>> testBenchLabelsDictionary)
        {
            Dictionary<string, Dictionary<string, MappingTestbenchLabelListTestbenchLabel>> portIdDictionary
                = new Dictionary<string, Dictionary<string, MappingTestbenchLabelListTestbenchLabel>>();

            foreach (var testbenchLabelsGroupByPortId in testBenchLabelsGroupedByPortId)
            {
                var portId = testbenchLabelsGroupByPortId.Key;
                var testbenchLabelDictionary = new Dictionary<string, MappingTestbenchLabelListTestbenchLabel>();
                // Each list in the group is visited by index and all of them feed the same
                // dictionary, so a repeat across two lists of one port is also caught.
                for (int i = 0; i < testbenchLabelsGroupByPortId.Count(); i++)
                {
                    foreach (MappingTestbenchLabelListTestbenchLabel testbenchLabel in testbenchLabelsGroupByPortId.ElementAt(i).TestbenchLabel)
                    {
                        try
                        {
                            // Dictionary.Add throws ArgumentException on an existing key; that
                            // exception is the duplicate signal here.
                            testbenchLabelDictionary.Add(testbenchLabel.Id, testbenchLabel);
                        }
                        catch (ArgumentException)
                        {
                            throw new VeriStandException(InvalidMappingErrorCode,
                                Resources.DuplicatedTbLabelId);
                        }
                    }
                }

                // GroupBy yields each port key once, so this Add never meets a repeated port.
                portIdDictionary.Add(portId, testbenchLabelDictionary);
            }

            testBenchLabelsDictionary = portIdDictionary;
        }

        private static void CheckD3Rule(List<string> allUnitIds)
        {
            // The identity selector means the id strings themselves are compared.
            if (HasDuplicates(allUnitIds, unitId => unitId))
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.DuplicatedUnitId);
            }
        }

        private static void CheckD4Rule(List<string> allPhysDimIds)
        {
            if (HasDuplicates(allPhysDimIds, physDimId => physDimId))
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.DuplicatedPhysDimId);
            }
        }

        private static void CheckD5Rule(List<string> allConversionTableIds)
        {
            if (HasDuplicates(allConversionTableIds, convTableId => convTableId))
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.DuplicatedConvTableId);
            }
        }

        /// <summary>
        /// D6: within each conversion table the mapping must be one-to-one in both directions.
        /// Example: entries (on, 1) and (enabled, 1) repeat testbench string 1 and fail, as would
        /// two entries with framework string on. Tables are checked separately, so different tables
        /// may reuse strings.
        /// </summary>
        private static void CheckD6Rule(List<MappingConversionTableListConversionTable> allConversionTables)
        {
            foreach (MappingConversionTableListConversionTable convTable in allConversionTables)
            {
                if (HasDuplicates(convTable.StringMapping.Select(stringMapping => stringMapping.FrameworkString), x => x))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.AmbiguousConvTable);
                }
                if (HasDuplicates(convTable.StringMapping.Select(stringMapping => stringMapping.TestbenchString).ToList(), x => x))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.AmbiguousConvTable);
                }
            }
        }

        /// <summary>
        /// D7: within one port a framework raster name may be mapped once; the same raster name
        /// under different ports is allowed.
        /// </summary>
        private static void CheckD7Rule(List<MappingMappingTableRasterMapping> allRasterMappings)
        {
            foreach (IGrouping<string, MappingMappingTableRasterMapping> rasterMappings in
                allRasterMappings.GroupBy(rasterMapping => rasterMapping.PortId))
            {
                if (HasDuplicates(rasterMappings.ToList(), x => x.FrameworkRasterName))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.AmbiguousRasterMapping);
                }
            }
        }

        /// <summary>
        /// D8: a framework string may appear in only one string mapping across all mapping tables
        /// and groups, because the list checked here is flattened over all of them.
        /// </summary>
        private static void CheckD8Rule(List<StringMappingType> allStringMappings)
        {
            if (HasDuplicates(allStringMappings.ToList(), x => x.FrameworkString))
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.AmbiguousStringMapping);
            }
        }

        /// <summary>
        /// D9: the neutral unit id and neutral physical dimension id are reserved and known
        /// implicitly, so a mapping file may not declare them.
        /// </summary>
        private static void CheckD9Rule(List<string> allUnitIds, List<string> allPhysDimIds)
        {
            if (allUnitIds.Contains(SmartAccess.NEUTRAL_UNIT_NAME))
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotAllowedIds);
            }

            if (allPhysDimIds.Contains(Utils.NeutralPhysicalDimension.Id))
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotAllowedIds);
            }
        }

        /// <summary>
        /// R1: the three physical dimension ids of each computation table must be declared in the
        /// mapping; the neutral dimension does not count here. Except leaves the ids missing from
        /// the declared list, and any leftover id is an undeclared reference.
        /// </summary>
        private static void CheckR1Rule(List<MappingComputationTableListComputationTable> allComputationTables,
            List<MappingUnitListUnit> allUnits, List<string> allPhysDimIds)
        {
            if (allComputationTables.Select(table => table.Factor1QuotientPhysicalDimensionId)
                .Concat(allComputationTables.Select(table => table.Factor2DivisorPhysicalDimensionId))
                .Concat(allComputationTables.Select(table => table.ProductDividendPhysicalDimensionId))
                .Except(allPhysDimIds).Any())
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedPhysDim);
            }

            // Units, unlike computation tables, may point at the neutral physical dimension, so it
            // is added to the allowed list for this second check only.
            List<string> allPhysDimIdsPlusNeutral = new List<string>(allPhysDimIds);
            allPhysDimIdsPlusNeutral.Add(Utils.NeutralPhysicalDimension.Id);

            if (allUnits.Select(unit => unit.PhysicalDimensionId).Except(allPhysDimIdsPlusNeutral).Any())
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedPhysDim);
            }
        }

        /// <summary>
        /// R2: every unit id on a framework or testbench label, for the value and for both axes,
        /// must be a declared unit or the neutral unit.
        /// </summary>
        private static void CheckR2Rule(List<MappingFrameworkLabelListFrameworkLabel> allFrameworkLabels, 
            List<MappingTestbenchLabelListTestbenchLabel> allTbLabels, List<string> allUnitIds)
        {
            List<string> allUnitIdsPlusNeutral = new List<string>(allUnitIds);
            allUnitIdsPlusNeutral.Add(SmartAccess.NEUTRAL_UNIT_NAME);

            List<string> allFwUnitIds =  allFrameworkLabels.Select(frameworkLabel => frameworkLabel.UnitId)
                .Concat(allFrameworkLabels.Select(frameworkLabel => frameworkLabel.XAxisUnitId))
                .Concat(allFrameworkLabels.Select(frameworkLabel => frameworkLabel.YAxisUnitId)).ToList();

            // A null id means the label has no unit in that slot, such as a scalar with no axis
            // units; nulls are dropped so they are not reported as undeclared.
            allFwUnitIds.RemoveAll(item => item == null);

            if (allFwUnitIds.Except(allUnitIdsPlusNeutral).Any())
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedUnit);
            }

            List<string> allTbUnitIds = allTbLabels.Select(testbenchLabel => testbenchLabel.UnitId)
                .Concat(allTbLabels.Select(testbenchLabel => testbenchLabel.XAxisUnitId))
                .Concat(allTbLabels.Select(testbenchLabel => testbenchLabel.YAxisUnitId)).ToList();

            allTbUnitIds.RemoveAll(item => item == null);

            if (allTbUnitIds.Except(allUnitIdsPlusNeutral).Any())
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedUnit);
            }
        }

        /// <summary>
        /// R3: any conversion table a label mapping refers to must exist. Mappings without a
        /// conversion reference, or whose reference has a null id, are not checked.
        /// </summary>
        private static void CheckR3Rule(List<MappingMappingTableLabelMapping> allLabelMappings, 
            List<string> allConversionTableIds)
        {
            List<string> usedConversionTableIds = allLabelMappings.Where(
                    labelMapping => labelMapping.ConversionReference != null)
                .Select(labelMapping => labelMapping.ConversionReference.ConversionId).ToList();

            usedConversionTableIds.RemoveAll(item => item == null);

            if (usedConversionTableIds.Except(allConversionTableIds).Any())
            {
                throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedConvTable);
            }
        }

        /// <summary>
        /// R4: both ends of each label mapping must exist. The framework side is looked up by label
        /// id alone, the testbench side first by port id and then by label id within that port,
        /// matching the two-level dictionary from D2.
        /// </summary>
        private static void CheckR4Rule(List<MappingMappingTableLabelMapping> allLabelMappings,
            Dictionary<string, MappingFrameworkLabelListFrameworkLabel> frameworkLabelDictionary,
            Dictionary<string, Dictionary<string, MappingTestbenchLabelListTestbenchLabel>> testBenchLabelDictionary)
        {
            foreach (MappingMappingTableLabelMapping labelMapping in allLabelMappings)
            {
                string fwLabelId = labelMapping.FrameworkLabelReference.LabelId;
                string tbPortId = labelMapping.TestbenchLabelReference.PortId;
                string tbLabelId = labelMapping.TestbenchLabelReference.LabelId;

                if (!frameworkLabelDictionary.ContainsKey(fwLabelId))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedLabel);
                }

                if (!testBenchLabelDictionary.TryGetValue(tbPortId, 
                        out Dictionary<string, MappingTestbenchLabelListTestbenchLabel> portLabelDictionary) || 
                    !portLabelDictionary.ContainsKey(tbLabelId))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.NotDefinedLabel);
                }
            }
        }

        /// <summary>
        /// R5: axis units are allowed only where the label has axes. Simple labels may set neither
        /// X nor Y axis unit, curve labels only the X axis unit, and map labels both; testbench
        /// labels of other kinds are not checked.
        /// </summary>
        private static void CheckR5Rule(List<MappingFrameworkLabelListFrameworkLabel> allFrameworkLabels, List<MappingTestbenchLabelListTestbenchLabel> allTestBenchLabels)
        {
            foreach (MappingTestbenchLabelListTestbenchLabel testBenchLabel in allTestBenchLabels)
            {
                if (testBenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType)
                {
                    if (testBenchLabel.XAxisUnitId != null || testBenchLabel.YAxisUnitId != null)
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.UnitIdForAxesIsNotAllowed);
                    }
                }
                else if (testBenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchCurveType)
                {
                    if (testBenchLabel.YAxisUnitId != null)
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.UnitIdForAxesIsNotAllowed);
                    }
                }
            }

            foreach (MappingFrameworkLabelListFrameworkLabel frameworkLabel in allFrameworkLabels)
            {
                if (IsSimple(frameworkLabel.Type))
                {
                    if (frameworkLabel.XAxisUnitId != null || frameworkLabel.YAxisUnitId != null)
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.UnitIdForAxesIsNotAllowed);
                    }
                }
                else if (IsCurve(frameworkLabel.Type))
                {
                    if (frameworkLabel.YAxisUnitId != null)
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.UnitIdForAxesIsNotAllowed);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the two labels of each mapping and dispatches on the testbench label kind; the
        /// reference item in the mapping must be of the matching kind, or the mapping is rejected
        /// before the shape and unit checks.
        /// </summary>
        private static void CheckK1K2K3Rules(List<MappingMappingTableLabelMapping> allLabelMappings,
            Dictionary<string, MappingFrameworkLabelListFrameworkLabel> frameworkLabelDictionary,
            Dictionary<string, Dictionary<string, MappingTestbenchLabelListTestbenchLabel>> testBenchLabelDictionary,
            List<MappingUnitListUnit> allUnits)
        {
            // Neutral unit is not added to the mapping, but is implicitly known.
            List<MappingUnitListUnit> allUnitsWithNeutral = new List<MappingUnitListUnit>(allUnits);
            // Appended to a copy, so the caller's unit list stays unchanged.
            allUnitsWithNeutral.Add(_neutralUnit);

            foreach (MappingMappingTableLabelMapping labelMapping in allLabelMappings)
            {
                // Indexed directly, relying on R4 having confirmed both keys; without R4 first, a
                // missing label would raise KeyNotFoundException rather than a mapping error.
                MappingTestbenchLabelListTestbenchLabel testbenchLabel =
                    testBenchLabelDictionary[labelMapping.TestbenchLabelReference.PortId][
                        labelMapping.TestbenchLabelReference.LabelId];
                MappingFrameworkLabelListFrameworkLabel frameworkLabel =
                    frameworkLabelDictionary[labelMapping.FrameworkLabelReference.LabelId];


                if (testbenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType)
                {
                    // Exact type comparison: for simple testbench labels the reference item must
                    // be an ElementExtractionInfo itself, whose own Item then says how elements
                    // are taken.
                    if (labelMapping.TestbenchLabelReference.Item.GetType() !=
                        typeof(ElementExtractionInfo))
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                    }

                    CheckKRulesForSimpleType(testbenchLabel.Item as MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType, 
                        labelMapping, frameworkLabel, testbenchLabel, allUnitsWithNeutral);
                }
                else if (testbenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchCurveType)
                {
                    // The pattern both tests the reference kind and binds it for the curve checks.
                    if (!(labelMapping.TestbenchLabelReference.Item is
                        MappingMappingTableLabelMappingTestbenchLabelReferenceFromCurve fromCurve))
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                    }

                    CheckKRulesForCurveType(fromCurve, frameworkLabel, testbenchLabel, allUnitsWithNeutral);
                }
                else if (testbenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchMapType)
                {
                    if (!(labelMapping.TestbenchLabelReference.Item is
                        MappingMappingTableLabelMappingTestbenchLabelReferenceFromMap fromMap))
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                    }

                    CheckKRulesForMapType(fromMap, frameworkLabel, testbenchLabel, allUnitsWithNeutral);
                }
                else
                {
                    // A testbench label of none of the three kinds is reported as an
                    // argument-range error, not as a mapping error.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// For simple testbench labels the extraction kind fixes the allowed shapes: one-to-one
        /// needs the same shape on both sides, element of array needs a testbench vector and a
        /// framework scalar, and element of matrix needs a testbench matrix and a framework scalar.
        /// Only the value units are compared afterwards, since R5 has already kept axis units off
        /// simple labels.
        /// </summary>
        private static void CheckKRulesForSimpleType(MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType testBenchSimpleType, 
            MappingMappingTableLabelMapping labelMapping, MappingFrameworkLabelListFrameworkLabel frameworkLabel, 
            MappingTestbenchLabelListTestbenchLabel testBenchLabel, List<MappingUnitListUnit> allUnits)
        {
            // The inner Item of the ElementExtractionInfo checked above decides which shape rule
            // applies.
            if (labelMapping.TestbenchLabelReference.Item.Item is ElementExtractionInfoOneToOne)
            {
                if (IsScalar(testBenchSimpleType.Type))
                {
                    if (!IsScalar(frameworkLabel.Type))
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                    }
                }
                else if (IsVector(testBenchSimpleType.Type))
                {
                    if (!IsVector(frameworkLabel.Type))
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                    }
                }
                else if (IsMatrix(testBenchSimpleType.Type))
                {
                    if (!IsMatrix(frameworkLabel.Type))
                    {
                        throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                    }
                }
                else
                {
                    // A testbench simple type outside scalar, vector and matrix is reported as an
                    // argument-range error rather than a mapping error.
                    throw new ArgumentOutOfRangeException();
                }
            }
            else if (labelMapping.TestbenchLabelReference.Item.Item is ElementExtractionInfoElemOfArray)
            {
                // Example: a testbench float64 vector with a framework float64 scalar passes; the
                // same vector with a framework vector fails, because picking one element yields a
                // single value.
                if (!IsVector(testBenchSimpleType.Type) || !IsScalar(frameworkLabel.Type))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }
            }
            else if (labelMapping.TestbenchLabelReference.Item.Item is
                ElementExtractionInfoElemOfMatrix)
            {
                if (!IsMatrix(testBenchSimpleType.Type) || !IsScalar(frameworkLabel.Type))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.UnitId, frameworkLabel.UnitId);
        }

        /// <summary>
        /// Curve labels allow one-to-one or element-of-array extraction only. One-to-one maps a
        /// whole curve onto a framework curve. Element of array takes one axis out as a framework
        /// scalar.
        /// </summary>
        private static void CheckKRulesForCurveType(
            MappingMappingTableLabelMappingTestbenchLabelReferenceFromCurve fromCurve, 
            MappingFrameworkLabelListFrameworkLabel frameworkLabel,
            MappingTestbenchLabelListTestbenchLabel testBenchLabel, List<MappingUnitListUnit> allUnits)
        {
            if (fromCurve.Item is ElementExtractionInfoOneToOne)
            {
                if (!IsCurve(frameworkLabel.Type))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }

                // Curve to curve: the X axis units and the value units are compared as separate
                // pairs, and each pair must agree in absoluteness.
                CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.XAxisUnitId, frameworkLabel.XAxisUnitId);
                CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.UnitId, frameworkLabel.UnitId);
            }
            else if (fromCurve.Item is ElementExtractionInfoElemOfArray)
            {
                // AxisSpecified must be set before Axis is read; a mapping without it is rejected.
                if (!fromCurve.AxisSpecified)
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.AxisIsNotSpecified);
                }

                if (!IsScalar(frameworkLabel.Type))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }

                // X selects the axis values, so the framework scalar is compared with the X axis
                // unit; any other axis uses the function values and their unit.
                if (fromCurve.Axis == CurveAxisType.X)
                {
                    CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.XAxisUnitId, frameworkLabel.UnitId);
                }
                else
                {
                    CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.UnitId, frameworkLabel.UnitId);
                }
            }
            else
            {
                // Any other extraction kind, element of matrix included, is a mismatch for curves.
                throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
            }
        }

        /// <summary>
        /// Map labels allow three extraction kinds; each one fixes which framework shape is
        /// accepted and which unit pairs must agree in absoluteness.
        /// </summary>
        private static void CheckKRulesForMapType(
            MappingMappingTableLabelMappingTestbenchLabelReferenceFromMap fromMap, 
            MappingFrameworkLabelListFrameworkLabel frameworkLabel,
            MappingTestbenchLabelListTestbenchLabel testBenchLabel, List<MappingUnitListUnit> allUnits)
        {
            // One-to-one needs a framework map, and X axis, Y axis and value units are each
            // compared pairwise.
            if (fromMap.Item is ElementExtractionInfoOneToOne)
            {
                if (!IsMap(frameworkLabel.Type))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }

                CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.XAxisUnitId, frameworkLabel.XAxisUnitId);
                CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.YAxisUnitId, frameworkLabel.YAxisUnitId);
                CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.UnitId, frameworkLabel.UnitId);
            }
            else if (fromMap.Item is ElementExtractionInfoElemOfArray)
            {
                // Element of array picks axis X or Y as a framework scalar and compares that axis
                // unit with the framework value unit.
                if (!fromMap.AxisSpecified)
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.AxisIsNotSpecified);
                }

                if (!IsScalar(frameworkLabel.Type))
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }

                if (fromMap.Axis == MapAxisType.X)
                {
                    CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.XAxisUnitId, frameworkLabel.UnitId);
                }
                else if (fromMap.Axis == MapAxisType.Y)
                {
                    CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.YAxisUnitId, frameworkLabel.UnitId);
                }
                else
                {
                    // Axes other than X and Y are rejected for element-of-array extraction.
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }
            }
            else if (fromMap.Item is ElementExtractionInfoElemOfMatrix)
            {
                if (!fromMap.AxisSpecified)
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.AxisIsNotSpecified);
                }

                // Element of matrix reads the map's function values, so only the FCNFAMILY axis
                // fits and the result must be a framework scalar.
                if (!IsScalar(frameworkLabel.Type) || fromMap.Axis != MapAxisType.FCNFAMILY)
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.LabelAndMappingTypeMismatch);
                }

                CheckUnitsIsAbsoluteAreMatching(allUnits, testBenchLabel.UnitId, frameworkLabel.UnitId);
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Checks that two mapped units agree in absoluteness. Equal ids, both null included, pass
        /// without a lookup. Example: a testbench unit with IsAbsolute true against a framework
        /// unit with IsAbsolute false throws, while two different absolute units pass.
        /// </summary>
        private static void CheckUnitsIsAbsoluteAreMatching(List<MappingUnitListUnit> allUnits, 
            string testBenchUnitId, string frameworkUnitId)
        {
            if (testBenchUnitId != frameworkUnitId)
            {
                // The ids differ here, so a null on one side means one label has a unit and the
                // other has none, which is reported as the absolute and relative conflict.
                if (testBenchUnitId == null || frameworkUnitId == null)
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.CannotMapAbsoluteUnitsWithRelatives);
                }

                // Lookup by id in the list passed in, which for the K rules includes the neutral
                // unit; R2 has already required these ids to be declared or neutral.
                MappingUnitListUnit tbUnit = allUnits.FirstOrDefault(unit => unit.Id == testBenchUnitId);
                MappingUnitListUnit fwUnit = allUnits.FirstOrDefault(unit => unit.Id == frameworkUnitId);
                if (tbUnit.IsAbsolute != fwUnit.IsAbsolute)
                {
                    throw new VeriStandException(InvalidMappingErrorCode, Resources.CannotMapAbsoluteUnitsWithRelatives);
                }
            }
        }

        /// <summary>
        /// Returns true at the first key that HashSet.Add reports as already present, so the
        /// sequence is scanned at most once; an empty sequence returns false. Keys use the default
        /// equality for TKey, which for strings is case-sensitive ordinal comparison.
        /// </summary>
        private static bool HasDuplicates<T, TKey>(IEnumerable<T> list, Func<T, TKey> uniqueSelector)
        {
            HashSet<TKey> uniqueValues = new HashSet<TKey>();

            foreach (T item in list)
            {
                if (!uniqueValues.Add(uniqueSelector.Invoke(item)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces null physical dimension and unit arrays with empty ones in place, so later
        /// SelectMany calls over them never meet null.
        /// </summary>
        private static void AddEmptyUnitAndPhysDimArraysInsteadOfNull(MappingUnitList[] units)
        {
            foreach (MappingUnitList mappingUnitList in units)
            {
                if (mappingUnitList.PhysicalDimension == null)
                {
                    mappingUnitList.PhysicalDimension = new MappingUnitListPhysicalDimension[0];
                }

                if (mappingUnitList.Unit == null)
                {
                    mappingUnitList.Unit = new MappingUnitListUnit[0];
                }
            }
        }

        /// <summary>
        /// Gives each framework label an empty FrameworkMetadata when it has none, editing the
        /// labels in place.
        /// </summary>
        private static void AddDefaultFrameworkMetadataInsteadOfNull(
            MappingFrameworkLabelList[] frameworkLabelListArray)
        {
            foreach (MappingFrameworkLabelList frameworkLabelList in frameworkLabelListArray)
            {
                foreach (MappingFrameworkLabelListFrameworkLabel frameworkLabel in frameworkLabelList.FrameworkLabel)
                {
                    if (frameworkLabel.Metadata == null)
                    {
                        frameworkLabel.Metadata = new FrameworkMetadata();
                    }
                }
            }
        }

        /// <summary>
        /// Fills missing testbench metadata by label kind: simple labels get Metadata, curves get
        /// function and X axis metadata, and maps also get Y axis metadata. Labels of any other
        /// kind are left unchanged.
        /// </summary>
        private static void AddDefaultTestBenchMetadataInsteadOfNull(MappingTestbenchLabelList[] testBenchLabelListArray)
        {
            foreach (MappingTestbenchLabelList testbenchLabelList in testBenchLabelListArray)
            {
                foreach (MappingTestbenchLabelListTestbenchLabel testBenchLabel in testbenchLabelList.TestbenchLabel)
                {
                    if (testBenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType mappingTestbenchLabelListSimpleType)
                    {
                        if (mappingTestbenchLabelListSimpleType.Metadata == null)
                        {
                            mappingTestbenchLabelListSimpleType.Metadata = new TestbenchMetadata();
                        }
                    }
                    else if (testBenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchCurveType mappingTestbenchLabelListCurveType)
                    {
                        if (mappingTestbenchLabelListCurveType.FcnAxisMetadata == null)
                        {
                            mappingTestbenchLabelListCurveType.FcnAxisMetadata = new TestbenchMetadata();
                        }
                        if (mappingTestbenchLabelListCurveType.XAxisMetadata == null)
                        {
                            mappingTestbenchLabelListCurveType.XAxisMetadata = new TestbenchMetadata();
                        }
                    }
                    else if (testBenchLabel.Item is MappingTestbenchLabelListTestbenchLabelTestbenchMapType mappingTestbenchLabelListMapType)
                    {
                        if (mappingTestbenchLabelListMapType.FcnAxisMetadata == null)
                        {
                            mappingTestbenchLabelListMapType.FcnAxisMetadata = new TestbenchMetadata();
                        }
                        if (mappingTestbenchLabelListMapType.XAxisMetadata == null)
                        {
                            mappingTestbenchLabelListMapType.XAxisMetadata = new TestbenchMetadata();
                        }
                        if (mappingTestbenchLabelListMapType.YAxisMetadata == null)
                        {
                            mappingTestbenchLabelListMapType.YAxisMetadata = new TestbenchMetadata();
                        }
                    }
                }
            }
        }
    }
}
