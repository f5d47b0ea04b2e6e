/*
 * Holds the flags for one play attempt together with the rope state machine. Moving in or out of a
 * checkpoint toggles CanMove and CanMoveAndCanSend. Dudes on the path take CanMoveAndCanSend to
 * Stopped, an empty path takes Stopped to Temp, and the next checkpoint test leaves Temp.
 */
using Pelnelin;

public class LevelState
{
    public readonly RopeStateMachine ropeStateMachine;

    /// <summary>
    /// Stars earned, recomputed every frame by LevelController.
    /// </summary>
    public int nStars;
    /// <summary>
    /// While false, fixed-step simulation and input reading are skipped.
    /// </summary>
    public bool runSimulation;
    public bool missionCompleted;
    public bool missionFailed;

    public LevelState()
    {
        ropeStateMachine = new RopeStateMachine();

        ropeStateMachine.AddState(RopeStateMachine.RopeState.CanMove);
        ropeStateMachine.AddState(RopeStateMachine.RopeState.CanMoveAndCanSend);
        ropeStateMachine.AddState(RopeStateMachine.RopeState.Temp);
        ropeStateMachine.AddState(RopeStateMachine.RopeState.Stopped);

        ropeStateMachine.AddTransition(RopeStateMachine.RopeState.CanMove, RopeStateMachine.RopeState.CanMoveAndCanSend, RopeStateMachine.RopeAction.InsideCheckPoint);
        ropeStateMachine.AddTransition(RopeStateMachine.RopeState.CanMoveAndCanSend, RopeStateMachine.RopeState.CanMove, RopeStateMachine.RopeAction.OutSideCheckPoint);

        ropeStateMachine.AddTransition(RopeStateMachine.RopeState.CanMoveAndCanSend, RopeStateMachine.RopeState.Stopped, RopeStateMachine.RopeAction.NonEmptyDudePathFollower);
        // Temp lets one HandleInput pass the check after Stopped and before the checkpoint test
        // picks the next state.
        ropeStateMachine.AddTransition(RopeStateMachine.RopeState.Stopped, RopeStateMachine.RopeState.Temp, RopeStateMachine.RopeAction.EmptyDudePathFollower);
        ropeStateMachine.AddTransition(RopeStateMachine.RopeState.Temp, RopeStateMachine.RopeState.CanMoveAndCanSend, RopeStateMachine.RopeAction.InsideCheckPoint);
        ropeStateMachine.AddTransition(RopeStateMachine.RopeState.Temp, RopeStateMachine.RopeState.CanMove, RopeStateMachine.RopeAction.OutSideCheckPoint);
    }
}
