namespace ASAM.XIL.Implementation.VeriStand.Framework.Properties {
    /// <summary>
    ///   Класс ресурса со строгим типом для выполнения поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AmbiguousConvTable {
            get {
                return ResourceManager.GetString("AmbiguousConvTable", resourceCulture);
            }
        }
        
        internal static string AmbiguousRasterMapping {
            get {
                return ResourceManager.GetString("AmbiguousRasterMapping", resourceCulture);
            }
        }
        
        internal static string AmbiguousStringMapping {
            get {
                return ResourceManager.GetString("AmbiguousStringMapping", resourceCulture);
            }
        }
        
        internal static string AxisIsNotSpecified {
            get {
                return ResourceManager.GetString("AxisIsNotSpecified", resourceCulture);
            }
        }
        
        internal static string CannotMapAbsoluteUnitsWithRelatives {
            get {
                return ResourceManager.GetString("CannotMapAbsoluteUnitsWithRelatives", resourceCulture);
            }
        }
        
        internal static string CannotOverwriteFile {
            get {
                return ResourceManager.GetString("CannotOverwriteFile", resourceCulture);
            }
        }
        
        internal static string ConditionWatcherExpectedAsStartTrigger {
            get {
                return ResourceManager.GetString("ConditionWatcherExpectedAsStartTrigger", resourceCulture);
            }
        }
        
        internal static string DuplicatedConvTableId {
            get {
                return ResourceManager.GetString("DuplicatedConvTableId", resourceCulture);
            }
        }
        
        internal static string DuplicatedFwLabelId {
            get {
                return ResourceManager.GetString("DuplicatedFwLabelId", resourceCulture);
            }
        }
        
        internal static string DuplicatedPhysDimId {
            get {
                return ResourceManager.GetString("DuplicatedPhysDimId", resourceCulture);
            }
        }
        
        internal static string DuplicatedTbLabelId {
            get {
                return ResourceManager.GetString("DuplicatedTbLabelId", resourceCulture);
            }
        }
        
        internal static string DuplicatedUnitId {
            get {
                return ResourceManager.GetString("DuplicatedUnitId", resourceCulture);
            }
        }
        
        internal static string DuplicateSignalDescriptionName {
            get {
                return ResourceManager.GetString("DuplicateSignalDescriptionName", resourceCulture);
            }
        }
        
        internal static string FetchTimedOut {
            get {
                return ResourceManager.GetString("FetchTimedOut", resourceCulture);
            }
        }
        
        internal static string FileDoesNotExist {
            get {
                return ResourceManager.GetString("FileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string FrameworkNotInitializedForAcquisition {
            get {
                return ResourceManager.GetString("FrameworkNotInitializedForAcquisition", resourceCulture);
            }
        }
        
        internal static string harmonizedObjects {
            get {
                return ResourceManager.GetString("harmonizedObjects", resourceCulture);
            }
        }
        
        internal static string hd_comment {
            get {
                return ResourceManager.GetString("hd_comment", resourceCulture);
            }
        }
        
        internal static string InvalidAcquisitionRecorderConfigurationVariables {
            get {
                return ResourceManager.GetString("InvalidAcquisitionRecorderConfigurationVariables", resourceCulture);
            }
        }
        
        internal static string InvalidFetchFrequency {
            get {
                return ResourceManager.GetString("InvalidFetchFrequency", resourceCulture);
            }
        }
        
        internal static string InvalidPortType {
            get {
                return ResourceManager.GetString("InvalidPortType", resourceCulture);
            }
        }
        
        internal static string InvalidRecorderConfigurationVariables {
            get {
                return ResourceManager.GetString("InvalidRecorderConfigurationVariables", resourceCulture);
            }
        }
        
        internal static string InvalidState {
            get {
                return ResourceManager.GetString("InvalidState", resourceCulture);
            }
        }
        
        internal static string InvalidTimeout {
            get {
                return ResourceManager.GetString("InvalidTimeout", resourceCulture);
            }
        }
        
        internal static string LabelAndMappingTypeMismatch {
            get {
                return ResourceManager.GetString("LabelAndMappingTypeMismatch", resourceCulture);
            }
        }
        
        internal static string mdf_base {
            get {
                return ResourceManager.GetString("mdf_base", resourceCulture);
            }
        }
        
        internal static string MdfVersionInvalidFormat {
            get {
                return ResourceManager.GetString("MdfVersionInvalidFormat", resourceCulture);
            }
        }
        
        internal static string MdfVersionNotSupported {
            get {
                return ResourceManager.GetString("MdfVersionNotSupported", resourceCulture);
            }
        }
        
        internal static string MismatchPortId {
            get {
                return ResourceManager.GetString("MismatchPortId", resourceCulture);
            }
        }
        
        internal static string MismatchTimeAndValueCounts {
            get {
                return ResourceManager.GetString("MismatchTimeAndValueCounts", resourceCulture);
            }
        }
        
        internal static string MultipleAcquisitionConfigurationIsNotSupported {
            get {
                return ResourceManager.GetString("MultipleAcquisitionConfigurationIsNotSupported", resourceCulture);
            }
        }
        
        internal static string NoAcquisitionVariablesWereSet {
            get {
                return ResourceManager.GetString("NoAcquisitionVariablesWereSet", resourceCulture);
            }
        }
        
        internal static string NonScalarTbVariablesInAcquisition {
            get {
                return ResourceManager.GetString("NonScalarTbVariablesInAcquisition", resourceCulture);
            }
        }
        
        internal static string NonScalarTestbenchChannelsInCondition {
            get {
                return ResourceManager.GetString("NonScalarTestbenchChannelsInCondition", resourceCulture);
            }
        }
        
        internal static string NonUniqueVariablesInAcquisition {
            get {
                return ResourceManager.GetString("NonUniqueVariablesInAcquisition", resourceCulture);
            }
        }
        
        internal static string NonUniqueVariablesInRecorder {
            get {
                return ResourceManager.GetString("NonUniqueVariablesInRecorder", resourceCulture);
            }
        }
        
        internal static string NotAllowedIds {
            get {
                return ResourceManager.GetString("NotAllowedIds", resourceCulture);
            }
        }
        
        internal static string NotASignalGeneratorPort {
            get {
                return ResourceManager.GetString("NotASignalGeneratorPort", resourceCulture);
            }
        }
        
        internal static string NotDefinedConvTable {
            get {
                return ResourceManager.GetString("NotDefinedConvTable", resourceCulture);
            }
        }
        
        internal static string NotDefinedLabel {
            get {
                return ResourceManager.GetString("NotDefinedLabel", resourceCulture);
            }
        }
        
        internal static string NotDefinedPhysDim {
            get {
                return ResourceManager.GetString("NotDefinedPhysDim", resourceCulture);
            }
        }
        
        internal static string NotDefinedUnit {
            get {
                return ResourceManager.GetString("NotDefinedUnit", resourceCulture);
            }
        }
        
        internal static string NotFoundPort {
            get {
                return ResourceManager.GetString("NotFoundPort", resourceCulture);
            }
        }
        
        internal static string NotSupportedOperation {
            get {
                return ResourceManager.GetString("NotSupportedOperation", resourceCulture);
            }
        }
        
        internal static string PortDoesNotSupportMeasuring {
            get {
                return ResourceManager.GetString("PortDoesNotSupportMeasuring", resourceCulture);
            }
        }
        
        internal static string PortDoesNotSupportVariables {
            get {
                return ResourceManager.GetString("PortDoesNotSupportVariables", resourceCulture);
            }
        }
        
        internal static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        internal static string UnexpectedFetchError {
            get {
                return ResourceManager.GetString("UnexpectedFetchError", resourceCulture);
            }
        }
        
        internal static string UnexpectedSignalData {
            get {
                return ResourceManager.GetString("UnexpectedSignalData", resourceCulture);
            }
        }
        
        internal static string UnexpectedTargetState {
            get {
                return ResourceManager.GetString("UnexpectedTargetState", resourceCulture);
            }
        }
        
        internal static string UnexpectedUnitError {
            get {
                return ResourceManager.GetString("UnexpectedUnitError", resourceCulture);
            }
        }
        
        internal static string UnitIdForAxesIsNotAllowed {
            get {
                return ResourceManager.GetString("UnitIdForAxesIsNotAllowed", resourceCulture);
            }
        }
        
        internal static string UnsupportedFileFormat {
            get {
                return ResourceManager.GetString("UnsupportedFileFormat", resourceCulture);
            }
        }
        
        internal static string UnsupportedFileVersion {
            get {
                return ResourceManager.GetString("UnsupportedFileVersion", resourceCulture);
            }
        }
        
        internal static string UnsupportedPortConfigurationFiles {
            get {
                return ResourceManager.GetString("UnsupportedPortConfigurationFiles", resourceCulture);
            }
        }
        
        internal static string UnsupportedSignalValueSegment {
            get {
                return ResourceManager.GetString("UnsupportedSignalValueSegment", resourceCulture);
            }
        }
        
        internal static string UnsupportedType {
            get {
                return ResourceManager.GetString("UnsupportedType", resourceCulture);
            }
        }
        
        internal static string VariablesFromMultiplePorts {
            get {
                return ResourceManager.GetString("VariablesFromMultiplePorts", resourceCulture);
            }
        }
        
        internal static string xml {
            get {
                return ResourceManager.GetString("xml", resourceCulture);
            }
        }
    }
}
