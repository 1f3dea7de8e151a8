// Stand-in for the ASAM XIL support library: units and physical dimensions built from the mapping.

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Units
{
    using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
    using ASAM.XIL.Interfaces.Framework.Variables.Units;

    /// <summary>
    /// A unit of the mapping. A value v in this unit is v * Factor + Offset in SI (the offset
    /// only counts for absolute units).
    /// </summary>
    public class Unit : IUnit
    {
        public Unit(MappingUnitListUnit unit, MappingUnitListPhysicalDimension physicalDimension)
        {
            Name = unit.Id;
            DisplayName = unit.DisplayName ?? string.Empty;
            Factor = unit.Factor == 0.0d ? 1.0d : unit.Factor;
            Offset = unit.Offset;
            IsAbsolute = unit.IsAbsolute;
            PhysicalDimension = new PhysicalDimension(physicalDimension);
        }

        public string Name { get; }

        public string DisplayName { get; }

        public double Factor { get; }

        public double Offset { get; }

        public bool IsAbsolute { get; }

        public IPhysicalDimension PhysicalDimension { get; }

        /// <summary>
        /// Converts a value from one unit to another through SI; a null unit is the neutral unit.
        /// </summary>
        public static double Convert(double value, IUnit from, IUnit to)
        {
            double si = from == null ? value : value * from.Factor + (from.IsAbsolute ? from.Offset : 0.0d);
            return to == null ? si : (si - (to.IsAbsolute ? to.Offset : 0.0d)) / to.Factor;
        }
    }

    /// <summary>
    /// The SI base exponents of a unit's dimension.
    /// </summary>
    public class PhysicalDimension : IPhysicalDimension
    {
        public PhysicalDimension(MappingUnitListPhysicalDimension dimension)
        {
            Name = dimension.Id;
            Length = dimension.LengthExp;
            Mass = dimension.MassExp;
            Time = dimension.TimeExp;
            Current = dimension.CurrentExp;
            Temperature = dimension.TemperatureExp;
            MolarAmount = dimension.MolarAmountExp;
            LuminousIntensity = dimension.LuminousIntensityExp;
            Angle = dimension.AngleExp;
        }

        public string Name { get; }

        public long Length { get; }

        public long Mass { get; }

        public long Time { get; }

        public long Current { get; }

        public long Temperature { get; }

        public long MolarAmount { get; }

        public long LuminousIntensity { get; }

        public long Angle { get; }
    }
}
