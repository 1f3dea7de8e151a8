/*
 * Prints the framework's vendor and XIL version. With a configuration path, it loads that
 * configuration, passes it to Init, lists each port with its state, writes a km float and a
 * unitless int through framework variables, reads each back and shuts the framework down. Ports
 * and variables are only touched between Init and Shutdown.
 */
using System;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.MAPort;

namespace Example
{
    /// <summary>
    /// Does the host's part: creates the framework, loads the configuration given as argument,
    /// initialises its ports, writes and reads two variables and shuts down.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            Console.WriteLine($"Vendor: {framework.VendorName}");
            Console.WriteLine($"XIL version: {framework.MajorNumber}.{framework.MinorNumber}.{framework.RevisionNumber}");
            Console.WriteLine($"Build: {framework.BuildNumber}");
            // With no argument the program ends after the identity lines, before any configuration
            // is loaded or Init is called.
            if (args.Length == 0)
            {
                return;
            }

            IFrameworkConfig config = framework.LoadConfiguration(args[0]);
            framework.Init(config);
            foreach (IPort port in framework.Ports)
            {
                Console.WriteLine($"Port {port.Name}: {State(port)}");
            }

            // The cast throws InvalidCastException if the framework gives this name a variable of
            // another kind.
            var distance = (IFloatVariable)framework.CreateVariable("Distance");
            distance.Write(framework.QuantityFactory.CreateFloatQuantity(10, framework.Mapping.GetUnitByName("km")));
            var read = distance.Read();
            // The unit printed is the one the read quantity carries, not the km used for the
            // write.
            Console.WriteLine($"Distance: wrote 10 km, read {read.Value} {read.Unit.Name}");

            var gear = (IIntVariable)framework.CreateVariable("Gear");
            gear.Write(framework.QuantityFactory.CreateIntQuantity(3, framework.QuantityFactory.NeutralUnit));
            Console.WriteLine($"Gear: wrote 3, read {gear.Read().Value}");

            framework.Shutdown(false);
            Console.WriteLine("Shut down.");
        }

        private static string State(IPort port)
        {
            switch (port)
            {
                // IMAPort is matched first, so a port implementing both interfaces reports its MA
                // state. Any other port kind prints connected without any check.
                case IMAPort maPort:
                    return maPort.State.ToString();
                case IECUMPort ecumPort:
                    return ecumPort.State.ToString();
                default:
                    return "connected";
            }
        }
    }
}
