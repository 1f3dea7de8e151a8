using ASAM.XIL.Implementation.VeriStand.Framework.Common.Symbol;
using ASAM.XIL.Implementation.VeriStand.Framework.Common.Watcher;
using ASAM.XIL.Implementation.VeriStand.Framework.Configuration;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Measuring;
using ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal;
using ASAM.XIL.Implementation.Framework.Error;
using ASAM.XIL.Implementation.TestbenchFactory.Testbench;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities;
using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.MappingInfoAPI.Enum;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.DiagPort;
using ASAM.XIL.Interfaces.Testbench.EESPort;
using MappingInfoAPIInterface = ASAM.XIL.Interfaces.Framework.MappingInfoAPI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using XILSupportLibrary = ASAM.XIL.Implementation.XILSupportLibrary;

namespace ASAM.XIL.Implementation.VeriStand.Framework
{
	/// <summary>
	/// Provides the interface to inherit the services of the testbench implementation for LabVIEW in VeriStand.
	/// </summary>
	public class Framework : IFramework
	{
		private INIVSFrameworkConfig _elnelioFrameworkConfig = null;
		private Dictionary<string, ELNELIOPortConnector> _ports = new Dictionary<string, ELNELIOPortConnector>();

		private ELNELIOAcquisition _acquisition;
		private ELNELIOStimulation _stimulation;
		private NIVSFWSignalFactory _signalFactory;
		private NIVSFWSymbolFactory _symbolFactory;
		private NIVSFWWatcherFactory _watcherFactory;

		private IQuantityFactory _dummyQuantityFactory;

		#region IFramework Members

		/// <summary>
		/// Creates a new instance of <see cref="Framework"/>.
		/// </summary>
		public Framework() : this(string.Empty)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="Framework"/>.
		/// </summary>
		public Framework(string testbenchImplementationManifestFolder)
		{
			TestbenchImplementationManifestFolder = testbenchImplementationManifestFolder;
			_dummyQuantityFactory = CreateDummyQuantityFactory();
		}

		/// <summary>
		/// Gets the <see cref="IAcquisition"/>.
		/// </summary>
		public IAcquisition Acquisition
		{
			get
			{
				// The service objects are created once on first access and are kept across Init
				// and Shutdown. They receive this framework rather than a snapshot of its
				// configuration.
				if (_acquisition == null)
				{
					_acquisition = new ELNELIOAcquisition(this);
				}
				return _acquisition;
			}
		}

		/// <summary>
		/// Gets the build version number of framework implementation and support components on which it is based.
		/// </summary>
		/// <value>The build version of number of framework implementation and support components.</value>
		public string BuildNumber
		{
			get
			{
				return "2.1";
			}
		}

		/// <summary>
		/// Gets the <see cref="IFrameworkConfig"/>.
		/// </summary>
		public IFrameworkConfig Configuration
		{
			get
			{
				return _elnelioFrameworkConfig;
			}
		}

		/// <summary>
		/// Gets the major version number of XIL standard the framework is based on.
		/// </summary>
		/// <value>The major version number of XIL standard the framework is based on.</value>
		public ulong MajorNumber
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Gets the <see cref="IFrameworkMapping"/>.
		/// </summary>
		public MappingInfoAPIInterface.IFrameworkMapping Mapping
		{
			get
			{
				// Returns null while no configuration is applied. Callers such as CreateVariable
				// check the configuration first.
				if (_elnelioFrameworkConfig == null)
				{
					return null;
				}
				return _elnelioFrameworkConfig.Mapping;
			}
		}

		/// <summary>
		/// Gets the minor version number of XIL standard the framework is based on.
		/// </summary>
		/// <value>The minor version number of XIL standard the framework is based on.</value>
		public ulong MinorNumber
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Gets the list of the available instances of <see cref="IPort"/>.
		/// </summary>
		public IList<IPort> Ports
		{
			get
			{
				// Builds a new list on every call, so changing it does not affect the registered
				// ports. The order follows the dictionary, not the init order.
				return _ports.Values.Select((value) => value.PortInstance).ToList();
			}
		}

		/// <summary>
		/// Gets the product number of the vendor's software employed in the testbench environment, for which the framework implements a connection to work with testbench.
		/// </summary>
		/// <value>The product number of vendor's software.</value>
		public string ProductVersion
		{
			get
			{
				return NationalInstruments.VeriStand.VersionInformation.MajorString;
			}
		}

		/// <summary>
		/// Gets the <see cref="IQuantityFactory"/>.
		/// </summary>
		public IQuantityFactory QuantityFactory
		{
			get
			{
				// Before Init or after Shutdown, the empty-mapping factory from the constructor is
				// returned instead of null.
				if (_elnelioFrameworkConfig == null)
				{
					return _dummyQuantityFactory;
				}

				return _elnelioFrameworkConfig.QuantityFactory;
			}
		}

		/// <summary>
		/// Gets the revision number of XIL standard the framework is based on.
		/// </summary>
		/// <value>The revision number of XIL standard the framework is based on.</value>
		public ulong RevisionNumber
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets the <see cref="IFWSignalFactory"/>.
		/// </summary>
		public IFWSignalFactory SignalFactory
		{
			get
			{
				if (_signalFactory == null)
				{
					_signalFactory = new NIVSFWSignalFactory(this);
				}
				return _signalFactory;
			}
		}

		/// <summary>
		/// Gets the <see cref="IStimulation"/>.
		/// </summary>
		public IStimulation Stimulation
		{
			get
			{
				if (_stimulation == null)
				{
					_stimulation = new ELNELIOStimulation(this);
				}
				return _stimulation;
			}
		}

		/// <summary>
		/// Gets the <see cref="IFWSymbolFactory"/>.
		/// </summary>
		public IFWSymbolFactory SymbolFactory
		{
			get
			{
				if (_symbolFactory == null)
				{
					_symbolFactory = new NIVSFWSymbolFactory();
				}
				return _symbolFactory;
			}
		}

		/// <summary>
		/// Gets the name of the vendor of the framework implementation.
		/// </summary>
		/// <value>
		/// The product vendor name.
		/// </value>
		public string VendorName
		{
			get
			{
				return "Example Vendor";
			}
		}

		/// <summary>
		/// Gets the <see cref="IFWWatcherFactory"/>.
		/// </summary>
		public IFWWatcherFactory WatcherFactory
		{
			get
			{
				if (_watcherFactory == null)
				{
					_watcherFactory = new NIVSFWWatcherFactory();
				}
				return _watcherFactory;
			}
		}

		/// <summary>
		/// Creates a new instance of <see cref="IFrameworkVariable"/> by the abstract identifier.
		/// </summary>
		/// <param name="abstractidentifier">The abstract identifier.</param>
		/// <returns>The created instance of <see cref="IFrameworkVariable"/>.</returns>
		public IFrameworkVariable CreateVariable(string abstractidentifier)
		{
			//Check the configuration
			if (_elnelioFrameworkConfig == null)
			{
				// Variables need both the mapping and the connected ports, so this check comes
				// before any mapping lookup.
				throw ControlExceptionFactory.Create_eCONTROL_NO_CONFIGURATION();
			}

			MappingInfoAPIInterface.IFrameworkMappingInfo frameworkMappingInfo = null;
			MappingInfoAPIInterface.ITestbenchMappingInfo testbenchMappingInfo = null;

			// A label missing from the mapping, or any other mapping failure, is reported as a
			// generic framework failure wrapping the cause.
			try
			{
				//Get the framework mapping info containing the mapping information 
				//to obtain the testbench implementation's corresponding variable.
				frameworkMappingInfo =
					Mapping.GetFrameworkMappingInfoByLabelName(abstractidentifier);

				testbenchMappingInfo = frameworkMappingInfo.TestbenchMappingInfo;
			}
			catch (Exception exception)
			{
				throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(exception);
			}

			ELNELIOPortConnector portConnector;
			// The port named in the mapping must belong to the currently initialized
			// configuration. Otherwise the call fails even though the label itself resolved.
			if (!_ports.TryGetValue(testbenchMappingInfo.PortInstanceName, out portConnector))
			{
				throw AsamExceptionFactory.
					Create_eFW_OTHER_FAIL(string.Format(CultureInfo.InvariantCulture, Properties.Resources.NotFoundPort, testbenchMappingInfo.PortInstanceName));
			}

			//Framework variables for the EES port and diagnosis port are not supported.
			if (portConnector.PortInstance is IEESPort || portConnector.PortInstance is IDiagPort)
			{
				throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Properties.Resources.PortDoesNotSupportVariables);
			}

			//Create the variable appropriated to the framework mapping info
			return CreateFrameworkVariableByType(abstractidentifier, frameworkMappingInfo.Type,
				portConnector.Testbench, portConnector);
		}

		/// <summary>
		/// Gets a <see cref="IPort"/> by the name of port instance.
		/// </summary>
		/// <param name="name">The name of port instance.</param>
		/// <returns>The <see cref="IPort"/> corresponding to the port instance name.</returns>
		public IPort GetPort(string name)
		{
			ELNELIOPortConnector portConnector;
			if (!_ports.TryGetValue(name, out portConnector))
			{
				throw AsamExceptionFactory.Create_eCONTROL_UNKNOWN_PORT_NAME(name);
			}

			return portConnector.PortInstance;
		}

		/// <summary>
		/// Initializes the <see cref="Framework"/> with the specified configuration.
		/// </summary>
		/// <param name="config">The configuration.</param>
		public void Init(IFrameworkConfig config)
		{
			try
			{
				// Every failure, including a port connect error, surfaces as a single init-failed
				// control exception.
				InitCore(config);
			}
			catch (Exception exception)
			{
				throw ControlExceptionFactory.Create_eCONTROL_INIT_FAILED(exception);
			}
		}

		/// <summary>
		/// Loads the configuration.
		/// </summary>
		/// <param name="filename">The configuration file path.</param>
		/// <returns>The loaded framework configuration.</returns>
		public IFrameworkConfig LoadConfiguration(string filename)
		{
			try
			{
				// A file that cannot be read or parsed is reported as a load-configuration
				// failure. Loading alone does not apply the configuration; Init must be called
				// with the result.
				return new ELNELIOFrameworkConfig(filename);
			}
			catch (Exception exception)
			{
				throw ControlExceptionFactory.Create_eCONTROL_LOAD_CONFIGURATION_FAILED(exception);
			}
		}

		/// <summary>
		/// Shutdowns the <see cref="Framework"/>.
		/// </summary>
		/// <param name="force">indication whether the <see cref="Framework"/> needs to be stopped after an error occurred.</param>
		public void Shutdown(bool force)
		{
			try
			{
				// Errors that remain after the force handling are wrapped as a shutdown-failed
				// control exception.
				ShutdownCore(force);
			}
			catch (Exception exception)
			{
				throw ControlExceptionFactory.Create_eCONTROL_SHUTDOWN_FAILED(exception);
			}
		}
		#endregion

		#region Internals
		/// <summary>
		/// Gets or sets the folder for testbench implementation manifest.
		/// This folder may be used for testing purpose.
		/// </summary>
		/// <value>
		/// The folder for testbench implementation manifest.
		/// </value>
		internal string TestbenchImplementationManifestFolder { get; set; }
		#endregion

		#region Private Helpers
		/// <summary>
		/// Any existing configuration is torn down first, with force, so failures from old ports
		/// never block the new initialization. _ports and the config are assigned only after every
		/// new port has connected. If a connect fails, the framework stays unconfigured and the
		/// ports already connected in this call are disconnected again.
		/// </summary>
		private void InitCore(IFrameworkConfig configuration)
		{
			//Shutdown the all ports of current configuration
			ShutdownCore(true);

			//Create the port-objects of new configuration
			Dictionary<string, ELNELIOPortConnector> ports =
				new Dictionary<string, ELNELIOPortConnector>(configuration.PortDefs.Count);

			//Sort the port-definition by the initialization order.
			List<IPortDef> sortedPortDefs = new List<IPortDef>(configuration.PortDefs.Count);
			foreach (IPortDef portDef in configuration.PortDefs)
			{
				// Insertion sort by init order: each definition goes before the first
				// already-placed item whose InitOrder is equal or higher. Equal orders therefore
				// end up in reverse of their order in the configuration. Example: the orders 3, 1
				// and 3 (a, b, c) sort as b(1), c(3), a(3).
				int itemIndex = sortedPortDefs.FindIndex(delegate(IPortDef item)
				{
					//The initialization order within 1..999 are ascending
					return (item.InitOrder >= portDef.InitOrder);
				});

				if (itemIndex < 0)
				{
					sortedPortDefs.Add(portDef);
				}
				else
				{
					sortedPortDefs.Insert(itemIndex, portDef);
				}
			}

			ITestbenchFactory testbenchFactory = null;
			// The parameterless constructor passes string.Empty, so by default the factory is
			// built without a manifest folder.
			if (!string.IsNullOrEmpty(TestbenchImplementationManifestFolder))
			{
				//Add the testbench implementation manifest folder for testing purpose
				testbenchFactory = new TestbenchFactory.Testbench.TestbenchFactory(TestbenchImplementationManifestFolder);
			}
			else
			{
				testbenchFactory = new TestbenchFactory.Testbench.TestbenchFactory();
			}

			// Ports are connected strictly in the sorted init order. Each one gets its own
			// vendor-specific testbench, created from its port definition.
			List<ELNELIOPortConnector> connectedPorts = new List<ELNELIOPortConnector>();
			try
			{
				foreach (IPortDef portDef in sortedPortDefs)
				{
					ITestbench testbench = testbenchFactory.CreateVendorSpecificTestbench(
						portDef.VendorName, portDef.ProductName, portDef.ProductVersion);

					ELNELIOPortConnector portConnector;
					switch (portDef.PortType)
					{
						case PortType.DiagnosisPort:
							portConnector = new DiagPortConnector(testbench);
							portConnector.Connect(portDef);
							break;
						case PortType.ECUCommunicationPort:
							portConnector = new ECUCPortConnector(testbench);
							portConnector.Connect(portDef);
							break;
						case PortType.ECUMeasurementCalibrationPort:
							portConnector = new ECUMPortConnector(testbench);
							portConnector.Connect(portDef);
							break;
						case PortType.EESPort:
							portConnector = new EESPortConnector(testbench);
							portConnector.Connect(portDef);
							break;
						case PortType.MeasurementAndAcquisition:
							portConnector = new MAPortConnector(testbench);
							portConnector.Connect(portDef);
							break;
						case PortType.NetworkPort:
							portConnector = new NetworkPortConnector(testbench);
							portConnector.Connect(portDef);
							break;
						default:
							//This else block is never executed, because of validating the configuration file.
							throw new NationalInstruments.VeriStand.UnexpectedErrorException();
					}

					connectedPorts.Add(portConnector);
					// Dictionary.Add throws on a duplicate PortInstanceName. That exception reaches
					// Init and is wrapped as an init failure.
					ports.Add(portDef.PortInstanceName, portConnector);
				}
			}
			catch (Exception)
			{
				// The ports already connected in this call are disconnected again, so none is left
				// connected where no later shutdown can reach it.
				foreach (ELNELIOPortConnector connectedPort in connectedPorts)
				{
					try
					{
						connectedPort.Disconnect();
					}
					catch (Exception)
					{
						// The failure that ended the initialization is the one reported.
					}
				}
				throw;
			}

			_ports = ports;

			//Re-use the configuration instance when the configuration to initialize is
			//created by LoadConfiguration() operation of this class
			INIVSFrameworkConfig elnelioFrameworkConfig = configuration as INIVSFrameworkConfig;
			if (elnelioFrameworkConfig == null)
			{
				elnelioFrameworkConfig = new ELNELIOFrameworkConfig(configuration);
			}

			_elnelioFrameworkConfig = elnelioFrameworkConfig;
		}

		/// <summary>
		/// Shutdowns the core process.
		/// </summary>
		/// <param name="force">indication whether the <see cref="Framework"/> needs to be stopped after an error occurred.</param>
		private void ShutdownCore(bool force)
		{
			//If the _ports is empty, the _ports can be considered that it is not connected.
			if (_ports.Count == 0)
			{
				//skip disconnecting process when the _ports is empty
				return;
			}

			//Re-assign the new objects to _ports and _elnelioFrameworkConfig,
			//and then, disconnect all port objects of previous configuration without affecting the current configuration

			Dictionary<string, ELNELIOPortConnector> previousPorts = _ports;
			// Read the config through the property before the field is cleared below. Afterwards
			// previousConfig is the only reference to the old port definitions.
			IFrameworkConfig previousConfig = Configuration;

			//Reset _ports and _elnelioFrameworkConfig
			_ports = new Dictionary<string, ELNELIOPortConnector>();
			_elnelioFrameworkConfig = null;

			//Sort the port-definition of previous configuration by the shutdown-order to disconnect.
			List<IPortDef> sortedPrevPortDefs = new List<IPortDef>(previousConfig.PortDefs.Count);
			foreach (IPortDef portDef in previousConfig.PortDefs)
			{
				// The shutdown order is descending. Each definition goes before the first placed
				// item with a lower ShutdownOrder, so a higher ShutdownOrder disconnects earlier.
				// Equal orders keep their configuration order. Example: the orders 1, 5 and 5 (a,
				// b, c) disconnect as b, c, a.
				int itemIndex = sortedPrevPortDefs.FindIndex(delegate(IPortDef item)
				{
					return (item.ShutdownOrder < portDef.ShutdownOrder);
				});

				if (itemIndex < 0)
				{
					sortedPrevPortDefs.Add(portDef);
				}
				else
				{
					sortedPrevPortDefs.Insert(itemIndex, portDef);
				}
			}

			Exception firstError = null;
			foreach (IPortDef prevPortDef in sortedPrevPortDefs)
			{
				// Every port is attempted. With force, its failures are swallowed. Without force,
				// the first failing Disconnect is thrown once the remaining ports of the previous
				// configuration were disconnected.
				if (force)
				{
					try
					{
						//Disconnect and release the port object
						previousPorts[prevPortDef.PortInstanceName].Disconnect();
					}
					catch (Exception)
					{
						// Ignoring exception in case of shutdown was called by user and not by exception handling
					}
				}
				else
				{
					try
					{
						//Disconnect and release the port object
						previousPorts[prevPortDef.PortInstanceName].Disconnect();
					}
					catch (Exception exception)
					{
						firstError = firstError ?? exception;
					}
				}
			}

			if (firstError != null)
			{
				ExceptionDispatchInfo.Capture(firstError).Throw();
			}
		}

		private IFrameworkVariable CreateFrameworkVariableByType(string abstractidentifier,
			FrameworkVariableType type, Interfaces.Testbench.ITestbench testbench, XILSupportLibrary.Resolver.PortConnector portConnector)
		{
			// Only reached after CreateVariable has checked that a configuration exists, so the
			// field is not null here.
			XILSupportLibrary.MappingObjectProvider.SmartAccess smartAccess = _elnelioFrameworkConfig.SmartAccess;

			//Create the variable specified by the type in the mapping information
			switch (type)
			{
				#region Scalar
				case FrameworkVariableType.Int:
					return smartAccess.CreateIntVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.UInt:
					return smartAccess.CreateUIntVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.Bool:
					return smartAccess.CreateBoolVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.Float:
					return smartAccess.CreateFloatVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.String:
					return smartAccess.CreateStringVariable(abstractidentifier, this, testbench, portConnector);
				#endregion

				#region Scalar Vector
				case FrameworkVariableType.IntVector:
					return smartAccess.CreateIntVectorVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.UIntVector:
					return smartAccess.CreateUIntVectorVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.BoolVector:
					return smartAccess.CreateBoolVectorVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatVector:
					return smartAccess.CreateFloatVectorVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringVector:
					return smartAccess.CreateStringVectorVariable(abstractidentifier, this, testbench, portConnector);
				#endregion

				#region Scalar Matrix
				case FrameworkVariableType.IntMatrix:
					return smartAccess.CreateIntMatrixVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.UIntMatrix:
					return smartAccess.CreateUIntMatrixVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.BoolMatrix:
					return smartAccess.CreateBoolMatrixVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatMatrix:
					return smartAccess.CreateFloatMatrixVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringMatrix:
					return smartAccess.CreateStringMatrixVariable(abstractidentifier, this, testbench, portConnector);
				#endregion

				#region Scalar Curve
				case FrameworkVariableType.FloatIntCurve:
					return smartAccess.CreateFloatIntCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatFloatCurve:
					return smartAccess.CreateFloatFloatCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatBoolCurve:
					return smartAccess.CreateFloatBoolCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatStringCurve:
					return smartAccess.CreateFloatStringCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringIntCurve:
					return smartAccess.CreateStringIntCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringFloatCurve:
					return smartAccess.CreateStringFloatCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringBoolCurve:
					return smartAccess.CreateStringBoolCurveVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringStringCurve:
					return smartAccess.CreateStringStringCurveVariable(abstractidentifier, this, testbench, portConnector);
				#endregion

				#region Scalar Map
				case FrameworkVariableType.FloatFloatIntMap:
					return smartAccess.CreateFloatFloatIntMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatFloatFloatMap:
					return smartAccess.CreateFloatFloatFloatMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatFloatBoolMap:
					return smartAccess.CreateFloatFloatBoolMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatFloatStringMap:
					return smartAccess.CreateFloatFloatStringMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatStringIntMap:
					return smartAccess.CreateFloatStringIntMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatStringFloatMap:
					return smartAccess.CreateFloatStringFloatMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatStringBoolMap:
					return smartAccess.CreateFloatStringBoolMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.FloatStringStringMap:
					return smartAccess.CreateFloatStringStringMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringFloatIntMap:
					return smartAccess.CreateStringFloatIntMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringFloatFloatMap:
					return smartAccess.CreateStringFloatFloatMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringFloatBoolMap:
					return smartAccess.CreateStringFloatBoolMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringFloatStringMap:
					return smartAccess.CreateStringFloatStringMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringStringIntMap:
					return smartAccess.CreateStringStringIntMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringStringFloatMap:
					return smartAccess.CreateStringStringFloatMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringStringBoolMap:
					return smartAccess.CreateStringStringBoolMapVariable(abstractidentifier, this, testbench, portConnector);

				case FrameworkVariableType.StringStringStringMap:
					return smartAccess.CreateStringStringStringMapVariable(abstractidentifier, this, testbench, portConnector);
				#endregion
			}

			//This will never happen unless required non-default case is found.
			return null;
		}

		/// <summary>
		/// Builds a quantity factory over a mapping whose tables are all empty arrays. This keeps
		/// QuantityFactory usable before Init, or after Shutdown, without any mapping data.
		/// </summary>
		private static IQuantityFactory CreateDummyQuantityFactory()
		{
			return new QuantityFactory(new SmartAccess(new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.Mapping()
				{
					ComputationTableList = new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.MappingComputationTableList[0],
					ConversionTableList = new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.MappingConversionTableList[0],
					FrameworkLabelList = new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.MappingFrameworkLabelList[0],
					MappingTable = new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.MappingMappingTable[0],
					TestbenchLabelList = new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.MappingTestbenchLabelList[0],
					UnitList = new ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess.MappingUnitList[0],
				}));
		}
		#endregion
	}
}
