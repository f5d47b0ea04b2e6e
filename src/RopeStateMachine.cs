/*
 * Gives DalStateMachine the rope states and actions; LevelState registers the transitions.
 */
using Pelnelin;

public class RopeStateMachine : DalStateMachine<RopeStateMachine.RopeState, RopeStateMachine.RopeAction>
{
	public enum RopeState
    {
        CanMove = 0,
        CanMoveAndCanSend = 1,
        Temp = 2,
        Stopped = 3
    }

    public enum RopeAction
    {
        EmptyDudePathFollower = 0,
        NonEmptyDudePathFollower = 1,
        InsideCheckPoint = 2,
        OutSideCheckPoint = 3
    }
}
