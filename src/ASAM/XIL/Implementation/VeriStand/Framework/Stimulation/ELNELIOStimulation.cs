/*
 * Keeps the players of one stimulation and moves them between a definition state and a running
 * state. Players are created, owned and removed through a private list, and every player is
 * notified in the order it was added. Start needs the definition state and Stop needs the running
 * state; CheckState enforces both and throws a framework failure otherwise, and RemovePlayer only
 * works during definition. Both state switches happen before any player is called back.
 * StartAllPlayers and StopAllPlayers run each player without checking the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    internal class ELNELIOStimulation : IStimulation, INIVSStimulation
    {
        public ELNELIOStimulation(IFramework activeFramework)
        {
            // Starts in definition with no players. The start time is set to -1, but its getter
            // throws outside the running state, so callers never read that value.
            this.activeFramework = activeFramework;
            players = new List<ELNELIOPlayer>();
            State = StimulationState.eDefinition;
            StimulationStartTime = -1;
        }

        public IList<IPlayer> Players
        {
            // Returns a new list each time, so adding to or removing from the result does not
            // change this stimulation's players.
            get { return new List<IPlayer>(players); }
        }

        public StimulationState State
        {
            get
            {
                return state;
            }
            private set
            {
                state = value;
            }
        }

        public double StimulationStartTime
        {
            get
            {
                // The time can only be read while running; in definition, including after Stop,
                // this throws InvalidState.
                CheckState(StimulationState.eRunning);
                return stimulationStartTime;
            }
            private set
            {
                stimulationStartTime = value;
            }
        }

        public IFramework ActiveFramework
        {
            get { return activeFramework; }
        }

        public IPlayer AddNewPlayer()
        {
            // The player receives the stimulation's state at creation time. AddNewPlayer has no
            // state check of its own, so it works in either state.
            ELNELIOPlayer newPlayer = new ELNELIOPlayer(ActiveFramework, State);
            players.Add(newPlayer);
            return newPlayer;
        }

        public IPlayerReaderSTI CreatePlayerReaderSTI()
        {
            return new ELNELIOPlayerReaderSTI();
        }

        public IPlayerReaderSTZ CreatePlayerReaderSTZ()
        {
            return new ELNELIOPlayerReaderSTZ();
        }

        public IPlayerWriterSTI CreatePlayerWriterSTI()
        {
            return new ELNELIOPlayerWriterSTI();
        }

        public IPlayerWriterSTZ CreatePlayerWriterSTZ()
        {
            return new ELNELIOPlayerWriterSTZ();
        }

        public void RemovePlayer(IPlayer player)
        {
            CheckState(StimulationState.eDefinition);
            // Only players of this implementation can be removed. Any other IPlayer, or null
            // (because `is` is false for null), causes an unexpected-error failure.
            if (!(player is ELNELIOPlayer niPlayer))
            {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.UnexpectedError);
            }
            // The result of Remove is discarded, so removing a player that is not in the list does
            // nothing.
            _ = players.Remove(niPlayer);
        }

        public void Start()
        {
            CheckState(StimulationState.eDefinition);
            // The state and the start time (UTC seconds since Utils.UnixEpochTime, with fractions)
            // are both set before the loop. During OnStimulationStart, StimulationStartTime
            // therefore passes its running check and returns the new value.
            State = StimulationState.eRunning;
            stimulationStartTime = DateTime.UtcNow.Subtract(Utils.UnixEpochTime).TotalSeconds;

            foreach (ELNELIOPlayer player in players)
            {
                player.OnStimulationStart();
            }
        }

        public void StartAllPlayers()
        {
            // Has no state check; calls Start on each player in the order they were added.
            foreach (ELNELIOPlayer player in players)
            {
                player.Start();
            }
        }

        public void Stop()
        {
            CheckState(StimulationState.eRunning);
            // The state returns to definition before players are notified. From then on the start
            // time is unreadable and players can be removed again.
            State = StimulationState.eDefinition;

            foreach (ELNELIOPlayer player in players)
            {
                player.OnStimulationStop();
            }
        }

        public void StopAllPlayers()
        {
            foreach (ELNELIOPlayer player in players)
            {
                player.Stop();
            }
        }

        private void CheckState(params StimulationState[] allowedStates)
        {
            // The params array lets callers list several allowed states; a state outside the list
            // throws InvalidState.
            if (!allowedStates.Contains(State))
            {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.InvalidState);
            }
        }

        private IList<ELNELIOPlayer> players;
        private StimulationState state;
        private double stimulationStartTime;
        private IFramework activeFramework;
    }
}
