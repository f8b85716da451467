using System.Collections.Generic;
using Utilities;

namespace torsaFen.MissionStorage
{
    /// <summary>
    /// Undo/redo of the user's waypoint moves: records the actions Mission.WaypointModified reports as the user's and
    /// replays them through Mission.ModifyPosition without recording them again.
    /// </summary>
    public class MissionActionsTracker
    {
        /// <summary>
        /// Undo and redo hold the same UserAction objects; Replay moves each one from one stack to
        /// the other, so an undone action can be redone.
        /// </summary>
        private readonly Mission _mission;
        private readonly Stack<UserAction> _undo = new Stack<UserAction>();
        private readonly Stack<UserAction> _redo = new Stack<UserAction>();

        public MissionActionsTracker(Mission mission)
        {
            _mission = mission;
            _mission.WaypointModified += (sender, e) =>
            {
                // Only user actions are recorded. Replay passes false to ModifyPosition, so a
                // replayed move is not pushed again and does not clear the redo stack.
                if (e.isUserAction)
                {
                    _undo.Push(e.Action);
                    // A new user move starts a new branch, so earlier undone moves can no longer
                    // be redone.
                    _redo.Clear();
                }
            };
            // Inserting, deleting or replacing items renumbers them: the recorded ids no longer apply.
            _mission.WaypointInserted += (sender, e) => Forget();
            _mission.MissionCleared += (sender, e) => Forget();
            _mission.MissionDownloaded += (sender, e) => Forget();
            _mission.WaypointLoadedFromFile += (sender, e) => Forget();
        }

        public void Undo()
        {
            Replay(_undo, _redo, true);
        }

        public void Redo()
        {
            Replay(_redo, _undo, false);
        }

        private void Replay(Stack<UserAction> from, Stack<UserAction> to, bool undo)
        {
            // If the recorded id is beyond the current waypoint count, nothing is replayed and
            // both stacks stay unchanged.
            if (from.Count == 0 || from.Peek().waypointID >= _mission.WPcount)
            {
                return;
            }
            UserAction action = from.Pop();
            // Undo restores the state before the move; redo reapplies the state after it.
            Locationwp state = undo ? action.prevWaypointState : action.newWaypointState;
            _mission.ModifyPosition(action.waypointID, new PointLatLngAlt(state.lat, state.lng, state.alt), false);
            to.Push(action);
        }

        private void Forget()
        {
            _undo.Clear();
            _redo.Clear();
        }
    }
}
