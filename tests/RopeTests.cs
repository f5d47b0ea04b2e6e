using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using State = RopeStateMachine.RopeState;
using Act = RopeStateMachine.RopeAction;

/// <summary>
/// The rules the rope rests on: its state machine, wrapping and unwrapping around corners, and the
/// way round a shape.
/// </summary>
public class RopeTests
{
    [Theory]
    [InlineData(State.CanMove, Act.InsideCheckPoint, State.CanMoveAndCanSend)]
    [InlineData(State.CanMoveAndCanSend, Act.OutSideCheckPoint, State.CanMove)]
    [InlineData(State.CanMoveAndCanSend, Act.NonEmptyDudePathFollower, State.Stopped)]
    [InlineData(State.Stopped, Act.EmptyDudePathFollower, State.Temp)]
    [InlineData(State.Temp, Act.InsideCheckPoint, State.CanMoveAndCanSend)]
    [InlineData(State.Temp, Act.OutSideCheckPoint, State.CanMove)]
    // Refused: riders cannot be sent from outside a station, and a stopped rope ignores the hook.
    [InlineData(State.CanMove, Act.NonEmptyDudePathFollower, State.CanMove)]
    [InlineData(State.Stopped, Act.InsideCheckPoint, State.Stopped)]
    [InlineData(State.Stopped, Act.OutSideCheckPoint, State.Stopped)]
    public void LevelStateMovesTheRopeThroughItsStates(State from, Act action, State to)
    {
        var machine = new LevelState().ropeStateMachine;
        machine.currentState = from;
        Assert.Equal(from != to, machine.Action(action));
        Assert.Equal(to, machine.currentState);
    }

    static readonly Vector2[] Square = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) };
    static readonly Vector2[] Outward = { new Vector2(-1, -1).normalized, new Vector2(1, -1).normalized, Vector2.one.normalized, new Vector2(-1, 1).normalized };

    [Fact]
    public void TheRopeWrapsCornersItSweepsOverAndUnwrapsThemWhenItSwingsBack()
    {
        // A 2 x 2 square at the origin; the rope starts left of it, its end above-left of it, then
        // the end swings over the square and down its right side, and back.
        var nodes = new NodeList();
        nodes.AddPolygon(Square.ToList(), Outward);
        var data = new RopeData(new Vector2(-1, 1), nodes);
        var mover = new RopeMover(data, new Vector2(-1, 3), nodes);
        var end = new Vector2(-1, 3);
        string Drag(float x, float y)
        {
            // In steps of a quarter unit, as the player's drag moves it.
            var to = new Vector2(x, y);
            while (end != to)
                mover.MoveRope(end = (to - end).magnitude < 0.25f ? to : end + (to - end).normalized * 0.25f);
            return string.Join(" ", Enumerable.Range(1, data.NodeCount).Select(i => P(data.GetPos(i))));
        }

        Assert.Equal("(0,2)", Drag(3, 3));
        Assert.Equal("(0,2) (2,2)", Drag(3, -1));
        // Pulled from one rope width out of the last corner, away from the rope's way in.
        Assert.Equal("(2,2.1)", P(mover.GetPullPos(0.1f)));
        Assert.Equal("(0,2)", Drag(3, 3));
        Assert.Equal("", Drag(-1, 3));
        Assert.Equal("(-1,1)", P(mover.GetPullPos(0.1f)));
        // A corner once unwrapped is wrapped again by a later swing.
        Assert.Equal("(0,2)", Drag(3, 3));
    }

    [Fact]
    public void ACornerSharedByTwoShapesIsOneNodeAndTheOthersKeepTheirNormals()
    {
        // Two squares side by side share (2,0) and (2,2); the second adds only (4,0) and (4,2).
        Scene(() =>
        {
            foreach (var x in new[] { 0, 2 })
            {
                var shape = new GameObject("Shape" + x).AddComponent<Shape2D>();
                shape.transform.position = new Vector3(x, 0);
                shape.localPoints = Square;
                shape.normals = Outward;
            }
        });
        var nodes = NodeList.CreateNodeList(Object.FindObjectsOfType<Shape2D>().OrderBy(s => s.transform.position.x).ToArray());
        string Node(int id) => P(nodes.GetNode(id).pos) + " " + P(nodes.GetNode(id).surfaceNormal);
        Assert.Equal(new[] { "(4,0) " + P(Outward[1]), "(4,2) " + P(Outward[2]) }, new[] { Node(4), Node(5) });
    }

    [Theory]
    [InlineData(-0.8f)]
    [InlineData(0.8f)]
    public void AShapeIsPassedTheShorterWayRound(float y)
    {
        Scene(() =>
        {
            var shape = new GameObject("Shape").AddComponent<Shape2D>();
            shape.transform.position = new Vector3(10, 0);
            shape.localPoints = Square.Select(p => p - Vector2.one).ToArray();
            shape.normals = Outward;
        });
        var path = new List<Vector2> { Vector2.zero };
        Object.FindObjectOfType<Shape2D>().GetInputPath(new Vector2(8.5f, y), new Vector2(11.5f, y), path);
        // After the point already there, from beside the left side, round the two nearer corners,
        // to beside the right side, all a quarter unit off the surface, in world space.
        float corner = Mathf.Sign(y) * (1 + 0.25f / Mathf.Sqrt(2));
        var expected = new[] { Vector2.zero, new Vector2(8.75f, y), new Vector2(9 - 0.25f / Mathf.Sqrt(2), corner), new Vector2(11 + 0.25f / Mathf.Sqrt(2), corner), new Vector2(11.25f, y) };
        Assert.Equal(expected.Select(P), path.Select(P));
    }

    [Theory]
    [InlineData(false, "(8.25,-2)")]
    [InlineData(true, "(7,0.25)")]
    public void AHookDraggedIntoAShapeGoesRoundItOrStopsWhereTheWayRoundIsBlocked(bool blocked, string hook)
    {
        // Level 1's block spans 6..8 by -4..0; its right side is nearest the middle.
        Level(1);
        if (blocked)
        {
            var wall = new GameObject("Wall");
            wall.layer = LayerMask.NameToLayer("Shape2D");
            wall.transform.position = new Vector3(8.5f, -1);
            wall.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1);
        }
        Run("press 2.5 1;move 7 1;move 7 -2;release");
        Assert.Equal(hook, P(Object.FindObjectOfType<Player>().hookTransform.position));
    }
}
