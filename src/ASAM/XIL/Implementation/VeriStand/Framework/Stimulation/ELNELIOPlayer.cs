/*
 * Runs a stimulation player that drives signal generators on test bench ports from a set of signal
 * descriptions assigned to scalar variables. Its state combines a player part (started, paused,
 * stopped) with a stimulation part (started, stopped). Start, Pause and Stop move the player part,
 * while OnStimulationStart and OnStimulationStop move the stimulation part. Generators are
 * started, paused or stopped only when a change enters or leaves the state where both parts run.
 * Configuration is changed only while the player is stopped. Replacing the assignments sets a
 * flag, and DoStart then rebuilds one generator per port before loading and starting them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using NationalInstruments.VeriStand;
using NationalInstruments.VeriStand.SystemStorage;

using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.SignalGenerator;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Signal.STI;

using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Enum;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;

using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.ECUCPort;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.NetworkPort;
using ASAM.XIL.Interfaces.Testbench.Common.Error;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator.Enum;
using ASAM.XIL.Implementation.Testbench.Common.Error;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
  internal class ELNELIOPlayer : IPlayer
  {
    /// <summary>
    /// Each value pairs the player part (Started, Paused or Stopped) with the stimulation part
    /// (StimulationStarted or StimulationStopped), giving six states; generators are meant to run
    /// only in ePlayerStartedStimulationStarted.
    /// </summary>
    private enum PlayerInternalState
    {
      ePlayerStartedStimulationStarted,
      ePlayerStartedStimulationStopped,
      ePlayerPausedStimulationStarted,
      ePlayerPausedStimulationStopped,
      ePlayerStoppedStimulationStarted,
      ePlayerStoppedStimulationStopped
    }

    #region private members

    /// <summary>
    /// Maps each variable to the signal description it is driven by; the setter replaces null with
    /// an empty dictionary, so it is not null after construction.
    /// </summary>
    private IDictionary<IScalarVariable, IFWSignalDescription> assignments;
    private IFramework framework; //InXIL Framework
    /// <summary>
    /// Generators owned by the player, one per port, replaced only by RefreshSignalGenerators and
    /// disposed when replaced or when the configuration is cleared.
    /// </summary>
    private IList<ISignalGenerator> signalGenerators;
    private IFWSignalDescriptionSet signalDescriptionSet;
    private PlayerInternalState playerInternalState;

    /// <summary>
    /// Taken by every member that changes state or configuration; the lock is reentrant, so setters
    /// called from Load or ClearConfiguration can take it again.
    /// </summary>
    private object stateLock;
    /// <summary>
    /// True when the assignments were replaced or cleared since the generators were last built;
    /// DoStart clears it only after a successful rebuild.
    /// </summary>
    private bool assignmentsChanged;

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="activeFramework">InXIL Framework of the current instance</param>
    /// <param name="stimulationState">Returns the current stimulation state of the current instance</param>
    public ELNELIOPlayer(IFramework activeFramework, StimulationState stimulationState)
    {
      // The player part always starts as stopped; only the stimulation part comes from the
      // argument, so STATE_STARTED gives ePlayerStoppedStimulationStarted and a later Start runs
      // DoStart at once.
      switch (stimulationState)
      {
        case StimulationState.STATE_STOPPED:
          playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStopped;
          break;
        case StimulationState.STATE_STARTED:
          playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStarted;
          break;
        default:
          throw new System.ArgumentOutOfRangeException(nameof(stimulationState), stimulationState, null);
      }

      this.framework = activeFramework;
      // The lock and the state are set before the setters below run, because those setters lock
      // stateLock and call CheckState.
      this.stateLock = new object();
      this.assignmentsChanged = false;

      this.signalGenerators = new List<ISignalGenerator>();

      // Going through the setter also sets assignmentsChanged back to true, so the first DoStart
      // builds the generators.
      this.Assignments = new Dictionary<IScalarVariable, IFWSignalDescription>();
      // RefreshSignalGenerators looks up each assignment's name in this set, so a set must be
      // assigned or loaded before starting with any assignments.
      this.SignalDescriptionSet = null;
    }

    #region IPlayer implementation

    /// <summary>
    /// Gets or sets an assignment of a signal description to a variable.
    /// </summary>
    /// <value>
    /// The assignments.
    /// </value>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    public IDictionary<IScalarVariable, IFWSignalDescription> Assignments
    {
      get
      {
        return this.assignments;
      }
      set
      {
        lock (this.stateLock)
        {
          // Configuration can change only while the player is stopped, whatever the stimulation
          // state; in any other state CheckState throws.
          CheckState(PlayerInternalState.ePlayerStoppedStimulationStopped, PlayerInternalState.ePlayerStoppedStimulationStarted);

          this.assignments = value ?? new Dictionary<IScalarVariable, IFWSignalDescription>();
          // The generators are not rebuilt here; the flag defers that to the next DoStart.
          this.assignmentsChanged = true;
        }
      }
    }

    /// <summary>
    /// Gets the elapsed stimulation time since start.
    /// </summary>
    /// <value>
    /// The elapsed stimulation time since start.
    /// </value>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    public double ElapsedTime
    {
      get
      {
        double result = 0;
        lock (this.stateLock)
        {
          // Yields -1 when the player is stopped, 0 when the player runs or is paused but the
          // stimulation is stopped, and the generator time only when both parts are started.
          switch (this.playerInternalState)
          {
            case PlayerInternalState.ePlayerStartedStimulationStopped:
            case PlayerInternalState.ePlayerPausedStimulationStopped:
              result = 0;
              break;
            case PlayerInternalState.ePlayerStartedStimulationStarted:
            case PlayerInternalState.ePlayerPausedStimulationStarted:
              // Only the first generator's time is read, on the assumption that all generators
              // started together; with no generators it is 0.
              result = this.signalGenerators.Count > 0 ? this.signalGenerators[0].ElapsedTime : 0;
              break;
            case PlayerInternalState.ePlayerStoppedStimulationStarted:
            case PlayerInternalState.ePlayerStoppedStimulationStopped:
              result = -1;
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
        }

        return result;
      }
    }

    /// <summary>
    /// Gets or sets an InXIL standardized collection of all defined signal descriptions.
    /// </summary>
    /// <value>
    /// The InXIL standardized collection of all defined signal descriptions.
    /// </value>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    public IFWSignalDescriptionSet SignalDescriptionSet
    {
      get
      {
        return this.signalDescriptionSet;
      }
      set
      {
        lock (this.stateLock)
        {
          // Same rule as the Assignments setter, but this setter does not mark the assignments as
          // changed.
          CheckState(PlayerInternalState.ePlayerStoppedStimulationStopped, PlayerInternalState.ePlayerStoppedStimulationStarted);

          this.signalDescriptionSet = value;
        }
      }
    }

    /// <summary>
    /// Gets the current state of the stimulation.
    /// </summary>
    /// <value>
    /// The current state of the stimulation.
    /// </value>
    /// <exception cref="System.ArgumentOutOfRangeException"></exception>
    public StimulationState State
    {
      get
      {
        // Reports STATE_STARTED from the player part alone, so a started player awaiting
        // stimulation reports started and a paused player reports STATE_STOPPED; this getter reads
        // the state without the lock.
        switch (this.playerInternalState)
        {
          case PlayerInternalState.ePlayerStartedStimulationStarted:
          case PlayerInternalState.ePlayerStartedStimulationStopped:
            return StimulationState.STATE_STARTED;

          case PlayerInternalState.ePlayerPausedStimulationStarted:
          case PlayerInternalState.ePlayerPausedStimulationStopped:
          case PlayerInternalState.ePlayerStoppedStimulationStarted:
          case PlayerInternalState.ePlayerStoppedStimulationStopped:
            return StimulationState.STATE_STOPPED;

          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Clears the configuration.
    /// CAUTION: Use this method only when the stimulation is stopped.
    /// </summary>
    public void ClearConfiguration()
    {
      lock (this.stateLock)
      {
        // Allowed only while the player is stopped, so no generator is expected to be running when
        // they are disposed.
        CheckState(PlayerInternalState.ePlayerStoppedStimulationStopped, PlayerInternalState.ePlayerStoppedStimulationStarted);

        // Clear empties the dictionary in place; as with the setter, the generators are rebuilt on
        // the next DoStart from what is then added.
        this.Assignments.Clear();
        this.assignmentsChanged = true;
        // The setter runs CheckState again inside the same lock, which is reentrant and passes
        // because the state was just checked.
        this.SignalDescriptionSet = null;
        // Dispose failures are swallowed so that every generator gets its turn.
        foreach (var playerSignalGenerator in this.signalGenerators)
        {
          try
          {
            playerSignalGenerator.Dispose();
          }
          catch
          {
            // Nothing we can do here, not even send a log message
          }
        }

        // Emptying the list keeps RefreshSignalGenerators from disposing these generators a second
        // time.
        this.signalGenerators.Clear();
      }
    }

    /// <summary>
    /// Loads the signal descriptions and assignments to variables.
    /// </summary>
    /// <param name="reader">The reader. </param>
    /// <exception cref="Error.eSTIMULUS_ARGUMENT_NULL"></exception>
    /// <exception cref="Error.eFW_INCONSISTENT_SIGNAL_DESCRIPTION_AND_MAPPING"></exception>
    /// <exception cref="Error.eFW_IO_FAILED"></exception>
    /// <exception cref="Error.eFW_INVALID_FILE_FORMAT"></exception>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    /// <exception cref="Error.eIO_FILE_NOT_FOUND"></exception>
    /// <exception cref="Error.eUNSUPPORTED_FILE_FORMAT"></exception>
    public void Load(IPlayerReader reader)
    {
      lock (this.stateLock)
      {
        // The state, null and file checks are made before the try block, so their errors are not
        // rewrapped as eFW_INVALID_FILE_FORMAT.
        CheckState(PlayerInternalState.ePlayerStoppedStimulationStopped, PlayerInternalState.ePlayerStoppedStimulationStarted);
        if (reader == null) throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_NULL(nameof(reader));
        if (!File.Exists(reader.FileName)) throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eIO_FILE_NOT_FOUND, reader.FileName);

        try
        {
          // A temporary generator serves only as the container the file is read into and is
          // disposed when the block ends.
          using (var generator = new ELNELIOSignalGenerator(null))
          {
            var stiReader = reader as IPlayerReaderSTI;
            // If a reader implements both interfaces, both reads run against the same generator.
            if (reader is IPlayerReaderSTI) STIFileIO.Read(reader.FileName, generator);
            var stzReader = reader as IPlayerReaderSTZ;
            if (stzReader != null) StzFileIO.Read(reader.FileName, generator);
            // A reader of neither type leaves the block without returning and reaches the
            // UnexpectedErrorException after the catch, outside the wrapping.
            if (stiReader != null || stzReader != null)
            {
              // The transformer turns the loaded generator content into a player-like object whose
              // set and assignments are copied over.
              var player = new TbToFwSignalTransformer(this.framework).SignalGeneratorToPlayer(generator);
              this.SignalDescriptionSet= player.SignalDescriptionSet;
              // The setter marks the assignments as changed, so the loaded content reaches the
              // target on the next DoStart.
              this.Assignments = player.Assignments;

              return;
            }
          }
        }
        catch (Exception e)
        {
          // Any failure while reading, transforming or assigning is reported as an invalid file
          // format, with the original exception as inner exception.
          throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eFW_INVALID_FILE_FORMAT, e, e.Message);
        }

        // should never be called
        throw new UnexpectedErrorException();
      }
    }

    /// <summary>
    /// Pauses this instance.
    /// </summary>
    /// <exception cref="Error.eCOMMON_PAUSE_FAILED"></exception>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    public void Pause()
    {
      lock (this.stateLock)
      {
        // Pausing is allowed only from a started player.
        CheckState(PlayerInternalState.ePlayerStartedStimulationStarted, PlayerInternalState.ePlayerStartedStimulationStopped);
        try
        {
          switch (this.playerInternalState)
          {
            // Generators are paused only if the stimulation runs; otherwise only the state is
            // recorded.
            case PlayerInternalState.ePlayerStartedStimulationStarted:
              this.DoPause();
              this.playerInternalState = PlayerInternalState.ePlayerPausedStimulationStarted;
              break;
            case PlayerInternalState.ePlayerStartedStimulationStopped:
              this.playerInternalState = PlayerInternalState.ePlayerPausedStimulationStopped;
              break;
            case PlayerInternalState.ePlayerPausedStimulationStarted:
            case PlayerInternalState.ePlayerPausedStimulationStopped:
            case PlayerInternalState.ePlayerStoppedStimulationStarted:
            case PlayerInternalState.ePlayerStoppedStimulationStopped:
              // nothing to do
              break;
          }
        }
        catch (Exception e)
        {
          // The state is assigned after DoPause, so on failure the player stays in its previous
          // state.
          throw AsamExceptionFactory.GetExceptionWithInner(TestbenchPortExceptionFactory.Create_eCOMMON_PAUSE_FAILED(e.Message), e);
        }
      }
    }

    /// <summary>
    /// Saves the signal descriptions and assignments to variables.
    /// </summary>
    /// <param name="writer">The writer.</param>
    /// <exception cref="Error.eSTIMULUS_ARGUMENT_NULL"></exception>
    /// <exception cref="Error.eFW_IO_FAILED"></exception>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    /// <exception cref="Error.eUNSUPPORTED_FILE_FORMAT"></exception>
    public void Save(IPlayerWriter writer)
    {
      lock (this.stateLock)
      {
        // Allowed only while the player is stopped, so the saved content is the configuration in
        // use.
        CheckState(PlayerInternalState.ePlayerStoppedStimulationStopped, PlayerInternalState.ePlayerStoppedStimulationStarted);
        if (writer == null) throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_NULL(nameof(writer));

        try
        {
          // The eForSaveToFile transformation builds a generator from this player's current set
          // and assignments; the using block disposes it after writing.
          var transformer = new FwToTbSignalTransformer(FwToTbSignalTransformer.TransformationType.eForSaveToFile, this.framework);
          using (var gen = transformer.PlayerToSignalGenerator(this))
          {
            // STI is checked first, so a writer implementing both interfaces writes STI.
            if (writer is IPlayerWriterSTI)
            {
              STIFileIO.Save(gen, writer.FileName);
              return;
            }

            if (writer is IPlayerWriterSTZ)
            {
              StzFileIO.Save(writer.FileName, gen);
              return;
            }
          }
        }
        catch (Exception e)
        {
          // Any failure from the transformation or the write is reported as eFW_IO_FAILED; a
          // writer of neither type falls through to UnexpectedErrorException instead.
          throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eFW_IO_FAILED, e, e.Message);
        }

        // should never be called
        throw new UnexpectedErrorException();
      }
    }

    /// <summary>
    /// Starts this instance.
    /// </summary>
    /// <exception cref="Error.eCOMMON_START_FAILED"></exception>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    public void Start()
    {
      lock (this.stateLock)
      {
        // Starting is allowed from a paused or stopped player.
        this.CheckState(PlayerInternalState.ePlayerPausedStimulationStarted, PlayerInternalState.ePlayerPausedStimulationStopped,
          PlayerInternalState.ePlayerStoppedStimulationStarted, PlayerInternalState.ePlayerStoppedStimulationStopped);

        try
        {
          switch (this.playerInternalState)
          {
            // From paused or stopped alike, generators start only when the stimulation already
            // runs; if not, the state becomes ePlayerStartedStimulationStopped and
            // OnStimulationStart runs DoStart later.
            case PlayerInternalState.ePlayerPausedStimulationStarted:
              this.DoStart();
              this.playerInternalState = PlayerInternalState.ePlayerStartedStimulationStarted;
              break;
            case PlayerInternalState.ePlayerPausedStimulationStopped:
              this.playerInternalState = PlayerInternalState.ePlayerStartedStimulationStopped;
              break;
            case PlayerInternalState.ePlayerStoppedStimulationStarted:
              this.DoStart();
              this.playerInternalState = PlayerInternalState.ePlayerStartedStimulationStarted;
              break;
            case PlayerInternalState.ePlayerStoppedStimulationStopped:
              this.playerInternalState = PlayerInternalState.ePlayerStartedStimulationStopped;
              break;
            case PlayerInternalState.ePlayerStartedStimulationStarted:
            case PlayerInternalState.ePlayerStartedStimulationStopped:
              // nothing to do
              break;
          }
        }
        catch (Exception e)
        {
          // As in Pause, a failed DoStart leaves the state unchanged.
          throw AsamExceptionFactory.GetExceptionWithInner(TestbenchPortExceptionFactory.Create_eCOMMON_START_FAILED(e.Message), e);
        }
      }
    }

    /// <summary>
    /// Stops this instance.
    /// </summary>
    /// <exception cref="Error.eCOMMON_STOP_FAILED"></exception>
    /// <exception cref="Error.eAPPLICATION_INVALID_STATE"></exception>
    public void Stop()
    {
      lock (this.stateLock)
      {
        // Stopping is allowed from a started or paused player.
        this.CheckState(PlayerInternalState.ePlayerStartedStimulationStarted, PlayerInternalState.ePlayerStartedStimulationStopped,
          PlayerInternalState.ePlayerPausedStimulationStarted, PlayerInternalState.ePlayerPausedStimulationStopped);

        try
        {
          switch (this.playerInternalState)
          {
            // Generators are stopped and destroyed on the target whether they ran or were paused,
            // so a later Start must load them again.
            case PlayerInternalState.ePlayerStartedStimulationStarted:
            case PlayerInternalState.ePlayerPausedStimulationStarted:
              this.DoStop();
              this.playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStarted;
              break;
            case PlayerInternalState.ePlayerStartedStimulationStopped:
            case PlayerInternalState.ePlayerPausedStimulationStopped:
              this.playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStopped;
              break;
            case PlayerInternalState.ePlayerStoppedStimulationStarted:
            case PlayerInternalState.ePlayerStoppedStimulationStopped:
              // nothing to do
              break;
          }
        }
        catch (Exception e)
        {
          // A failure from DoStop leaves the state unchanged.
          throw AsamExceptionFactory.GetExceptionWithInner(TestbenchPortExceptionFactory.Create_eCOMMON_STOP_FAILED(e.Message), e);
        }
      }
    }
    #endregion

    /// <summary>
    /// Called before the stimulation is started.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void OnStimulationStart()
    {
      lock (this.stateLock)
      {
        // Only a started player starts its generators when the stimulation begins; a paused player
        // only records it, so its next Start runs DoStart, and DoStart errors pass through
        // unwrapped.
        switch (this.playerInternalState)
        {
          case PlayerInternalState.ePlayerStartedStimulationStopped:
            this.DoStart();
            this.playerInternalState = PlayerInternalState.ePlayerStartedStimulationStarted;
            break;
          case PlayerInternalState.ePlayerPausedStimulationStopped:
            this.playerInternalState = PlayerInternalState.ePlayerPausedStimulationStarted;
            break;
          case PlayerInternalState.ePlayerStoppedStimulationStopped:
            this.playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStarted;
            break;
          case PlayerInternalState.ePlayerStartedStimulationStarted:
          case PlayerInternalState.ePlayerPausedStimulationStarted:
          case PlayerInternalState.ePlayerStoppedStimulationStarted:
            // nothing to do
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Called after the stimulation is stopped.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public void OnStimulationStop()
    {
      lock (this.stateLock)
      {
        // Every state ends as ePlayerStoppedStimulationStopped, so the end of the stimulation also
        // stops the player part.
        switch (this.playerInternalState)
        {
          case PlayerInternalState.ePlayerStartedStimulationStopped:
          case PlayerInternalState.ePlayerPausedStimulationStopped:
          case PlayerInternalState.ePlayerStoppedStimulationStarted:
          case PlayerInternalState.ePlayerStoppedStimulationStopped:
            this.playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStopped;
            break;
          // DoStop is needed only where generators were started; if it throws, the state is not
          // updated.
          case PlayerInternalState.ePlayerStartedStimulationStarted:
          case PlayerInternalState.ePlayerPausedStimulationStarted:
            this.DoStop();
            this.playerInternalState = PlayerInternalState.ePlayerStoppedStimulationStopped;
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    #region private methods

    /// <summary>
    /// Refreshes the signal generators.
    /// </summary>
    private void RefreshSignalGenerators()
    {
      // New generators are collected apart from the current ones, which are replaced only after
      // every new one was created and configured.
      var newSignalGenerators = new List<ISignalGenerator>();

      // Every assigned name is looked up before any generator is built; the result is not kept,
      // and a failure here leaves the current generators untouched.
      foreach (var assignment in this.assignments)
      {
        this.signalDescriptionSet.GetByName(assignment.Value.Name);
      }

      // Without a framework no generator is built, and the current ones are still disposed and
      // replaced by an empty list.
      if (this.framework != null)
      {
        var sgDictionary = new Dictionary<IPort, Dictionary<IScalarVariable, IFWSignalDescription>>();
        foreach (var variableAssignment in this.assignments)
        {
          // A variable without its own port is resolved through the framework mapping: its
          // abstract identifier gives the port instance name, which gives the port.
          var port = variableAssignment.Key.PortInstance;
          if (port == null)
          {
              var externalLabelMapping = this.framework.Mapping.GetFrameworkMappingInfoByLabelName(variableAssignment.Key.AbstractIdentifier);
              string name = externalLabelMapping.TestbenchMappingInfo.PortInstanceName;
              port = this.framework.GetPort(name);
          }

          // Assignments are grouped by port, one generator per port; for example, two variables on
          // port A and one on port B give two generators, A's with two assignments.
          if (sgDictionary.ContainsKey(port))
            sgDictionary[port].Add(variableAssignment.Key, variableAssignment.Value);
          else
            sgDictionary.Add(port, new Dictionary<IScalarVariable, IFWSignalDescription> { { variableAssignment.Key, variableAssignment.Value } });
        }

        // eForDeploy is the transformation used for generators that run on the target, unlike the
        // one used for saving.
        var transformer = new FwToTbSignalTransformer(FwToTbSignalTransformer.TransformationType.eForDeploy, this.framework);

        try
        {
          foreach (var portAssignmentPair in sgDictionary)
          {
            ISignalGenerator sg = null;

            // The port kinds are tried in the order MA, network, ECUC, and the first generator
            // returned is used.
            if (portAssignmentPair.Key is IMAPort)
            {
              sg = ((IMAPort)portAssignmentPair.Key).CreateSignalGenerator();
            }

            if (sg == null)
            {
              if (portAssignmentPair.Key is INetworkPort)
              {
                sg = ((INetworkPort)portAssignmentPair.Key).CreateSignalGenerator();
              }
            }

            if (sg == null)
            {
              if (portAssignmentPair.Key is IECUCPort)
              {
                sg = ((IECUCPort)portAssignmentPair.Key).CreateSignalGenerator();
              }
            }

            if (sg == null)
            {
              // Throwing here leaves the previous generators in place; generators already created in
              // this call are disposed below.
              throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.NotASignalGeneratorPort);
            }

            // The generator is added to the list before it is configured, so a failing
            // transformation still gets it disposed in the catch block.
            newSignalGenerators.Add(sg);
            transformer.PlayerToSignalGenerator(this, sg, portAssignmentPair.Value);
          }
        }
        catch (Exception)
        {
          foreach (var newSignalGenerator in newSignalGenerators)
          {
            try
            {
              newSignalGenerator.Dispose();
            }
            catch
            {
              // Nothing we can do here, not even send a log message
            }
          }

          // The original exception is rethrown unchanged after the cleanup; the old generators and
          // assignmentsChanged stay as they were.
          throw;
        }
      }

      // Old generators are disposed only after all new ones succeeded, with failures swallowed so
      // each is tried.
      foreach (var oldSignalGenerator in this.signalGenerators)
      {
        try
        {
          oldSignalGenerator.Dispose();
        }
        catch
        {
          // Nothing we can do here, not even send a log message
        }
      }

      this.signalGenerators = newSignalGenerators;
    }

    /// <summary>
    /// Checks the state of the player.
    /// </summary>
    /// <param name="allowedStates">The allowed states.</param>
    private void CheckState(params PlayerInternalState[] allowedStates)
    {
      // Callers hold stateLock, so the state cannot change between this check and their
      // transition.
      if (!allowedStates.Contains(this.playerInternalState))
      {
        throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.InvalidState);
      }
    }

    /// <summary>
    /// Performs the operations when starting the signal generators.
    /// </summary>
    private void DoStart()
    {
      // Generators are rebuilt only after a configuration change; since the flag is cleared only
      // after success, a failed rebuild is retried on the next start.
      if (this.assignmentsChanged)
      {
        this.RefreshSignalGenerators();
        this.assignmentsChanged = false;
      }

      try
      {
        foreach (var generator in this.signalGenerators)
        {
          // Only a STOPPED generator is loaded to the target first; one that is loaded, running,
          // paused or finished is not loaded again, and NONE is treated as an error.
          switch (generator.State)
          {
            case SignalGeneratorState.STOPPED:
              generator.LoadToTarget();
              break;
            case SignalGeneratorState.LOADED:
            case SignalGeneratorState.RUNNING:
            case SignalGeneratorState.PAUSED:
            case SignalGeneratorState.FINISHED:
              break;
            case SignalGeneratorState.NONE:
              throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.UnexpectedError);
            default:
              throw new ArgumentOutOfRangeException();
          }
          // Start is called for every generator whatever its state; a failure on one generator
          // stops the earlier ones again below.
          generator.Start();
        }
      }
      catch (Exception)
      {
        // The player keeps its state: unless it stays paused, none of its generators is left
        // running.
        if (this.playerInternalState != PlayerInternalState.ePlayerPausedStimulationStarted)
        {
          try
          {
            this.DoStop();
          }
          catch
          {
            // The failure to start is the one reported.
          }
        }

        // Rethrowing keeps the original failure for the caller to wrap.
        throw;
      }
    }

    /// <summary>
    /// Performs the operations when stopping the signal generators.
    /// </summary>
    private void DoStop()
    {
      // Every generator is stopped and destroyed even if an earlier one fails; only the first
      // failure is reported.
      Exception firstException = null;

      foreach (var generator in this.signalGenerators)
      {
        try
        {
          try
          {
            generator.Stop();
          }
          catch (TestbenchPortException tpe)
          {
            // An illegal state error from Stop is tolerated so that DestroyOnTarget still runs for
            // that generator; any other error skips it.
            if (tpe.Code != ErrorCodes.eCOMMON_ILLEGAL_STATE)
            {
              throw;
            }
          }

          generator.DestroyOnTarget();
        }
        catch (Exception e)
        {
          firstException = firstException ?? e;
        }
      }

      if (firstException != null)
      {
        // Thrown after the loop, so every generator has been attempted before the caller sees the
        // failure.
        throw firstException;
      }
    }

    /// <summary>
    /// Performs the operations when pausing the signal generators.
    /// </summary>
    private void DoPause()
    {
      // Same pattern as DoStop, but generators are not destroyed, so they stay on the target for a
      // later Start.
      Exception firstException = null;

      foreach (var generator in this.signalGenerators)
      {
        try
        {
          try 
          {
            generator.Pause();
          }
          catch (TestbenchPortException tpe)
          {
            // An illegal state error from Pause is tolerated; any other error is kept as the first
            // failure if none came before.
            if (tpe.Code != ErrorCodes.eCOMMON_ILLEGAL_STATE)
            {
              throw;
            }
          }
        }
        catch (Exception e)
        {
          firstException = firstException ?? e;
        }
      }

      if (firstException != null)
      {
        throw firstException;
      }
    }
    #endregion
  }
}
