// Stand-in for the ASAM XIL support library: metadata of framework and testbench variables.

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.MetaData
{
    using ASAM.XIL.Interfaces.Framework.Variables.MetaData;
    using ASAM.XIL.Interfaces.Framework.Variables.Units;

    public class BoolMetaData : IBoolMetaData
    {
        public bool IsReadable { get; set; }

        public bool IsWriteable { get; set; }
    }

    public class StringMetaData : IStringMetaData
    {
        public bool IsReadable { get; set; }

        public bool IsWriteable { get; set; }
    }

    public class FloatMetaData : IFloatMetaData
    {
        public bool IsReadable { get; set; }

        public bool IsWriteable { get; set; }

        public IUnit Unit { get; set; }
    }

    public class IntMetaData : IIntMetaData
    {
        public bool IsReadable { get; set; }

        public bool IsWriteable { get; set; }

        public IUnit Unit { get; set; }
    }
}
