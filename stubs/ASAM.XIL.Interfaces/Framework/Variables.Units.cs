// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Variables.Units
{
    public interface IUnit
    {
        string Name { get; }

        string DisplayName { get; }

        double Factor { get; }

        double Offset { get; }

        bool IsAbsolute { get; }

        IPhysicalDimension PhysicalDimension { get; }
    }

    public interface IPhysicalDimension
    {
        string Name { get; }

        long Angle { get; }

        long Current { get; }

        long Length { get; }

        long LuminousIntensity { get; }

        long Mass { get; }

        long MolarAmount { get; }

        long Temperature { get; }

        long Time { get; }
    }
}
