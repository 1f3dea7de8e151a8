// Stand-in for the ASAM XIL framework interfaces (declarations only).
using ASAM.XIL.Interfaces.Framework.Variables.Units;

namespace ASAM.XIL.Interfaces.Framework.Variables.MetaData
{
    public interface IMetaData
    {
        bool IsReadable { get; }

        bool IsWriteable { get; }
    }

    public interface IFloatMetaData : IMetaData
    {
        IUnit Unit { get; }
    }

    public interface IIntMetaData : IMetaData
    {
        IUnit Unit { get; }
    }

    public interface IBoolMetaData : IMetaData
    {
    }

    public interface IStringMetaData : IMetaData
    {
    }
}
