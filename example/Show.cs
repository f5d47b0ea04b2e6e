/*
 * Screen writes a header line with the scene name, the coin and star totals and, when a
 * SoundManager exists, whether music plays. Next come the enabled root canvases through Ui and
 * Children, and then World. World writes nothing when no LevelController is found; otherwise it
 * writes lines for each kind of object, found by type on every call. All positions go through P
 * and F, so they read as (x,y) with at most one decimal, and Points shortens runs of equal
 * positions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The "show" command: the screen as text. The scene's name; each visible canvas with its buttons
/// (in brackets, with the texts and pictures on them), texts and pictures; then the world: camera,
/// stations, hook and rope, riders, obstacles, traps, coins and power-ups with their positions.
/// </summary>
static class Show
{
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.Append("scene ").Append(SceneManager.GetActiveScene().name)
            .Append(" | totals: coins ").Append(CurrencyManager.CoinNumber).Append(", stars ").Append(CurrencyManager.StarNumber);
        // Checked before Instance is read, so without a SoundManager the music part is left out.
        if (SoundManager.InstanceExists)
            sb.Append(" | music ").Append(SoundManager.Instance.backgroundAudioSource.isPlaying ? "playing" : "stopped");
        sb.Append('\n');
        // Only enabled canvases without a parent start a section; a canvas nested inside one is
        // reached by Children walking its root.
        foreach (var canvas in Object.FindObjectsOfType<Canvas>())
            if (canvas.transform.parent == null && canvas.enabled)
                Ui(canvas.transform, sb);
        World(sb);
        // Every line ends in a newline, so the last one is trimmed.
        return sb.ToString().TrimEnd('\n');
    }

    static void Ui(Transform canvas, StringBuilder sb)
    {
        sb.Append(Host.PathOf(canvas)).Append(":\n");
        Children(canvas, canvas, sb);
    }

    // A button on one line with the texts and pictures on it; other texts and pictures a line each.
    static void Children(Transform canvas, Transform parent, StringBuilder sb)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var t = parent.GetChild(i);
            // An inactive object is skipped with its whole subtree, since the recursion below is
            // never reached.
            if (!t.gameObject.activeSelf)
                continue;
            var button = t.GetComponent<Button>();
            if (button != null)
            {
                // Prints the button's path relative to the canvas: cutting the canvas path's
                // length plus one drops that path and the one character after it.
                sb.Append("  [").Append(Host.PathOf(t).Substring(Host.PathOf(canvas).Length + 1)).Append(']');
                if (!button.interactable || !button.enabled)
                    sb.Append(" (disabled)");
                // The button's own graphic is left out and only its describable descendants are
                // appended; the continue below keeps the subtree from being walked again, so those
                // texts get no lines of their own.
                foreach (var part in t.GetComponentsInChildren<Graphic>())
                    if (part.transform != t && Describe(part) != null)
                        sb.Append(' ').Append(Describe(part));
                sb.Append('\n');
                continue;
            }
            var g = t.GetComponent<Graphic>();
            if (g != null && Describe(g) != null)
                sb.Append("  ").Append(Describe(g)).Append('\n');
            // Non-button objects are always walked into, whether or not they had a describable
            // graphic.
            Children(canvas, t, sb);
        }
    }

    static string Describe(Graphic g)
    {
        // A text gives name: "text". An image with a sprite gives name=sprite, plus " fill 0.5"
        // when half filled and " turned 90" when its up is turned 90 degrees counterclockwise.
        // Full fills and turns of 0.5 degrees or less are left out; anything else gives null and
        // is not printed.
        if (g is Text text)
            return Host.Name(g.transform) + ": \"" + text.text + "\"";
        if (g is Image image && image.sprite != null)
        {
            float turn = Vector2.SignedAngle(Vector2.up, g.transform.up);
            return Host.Name(g.transform) + "=" + image.sprite.name + (image.fillAmount < 1f ? " fill " + F(image.fillAmount) : "")
                + (Mathf.Abs(turn) > 0.5f ? " turned " + F(turn) : "");
        }
        return null;
    }

    static void World(StringBuilder sb)
    {
        // The menu scenes build no LevelController, so they get no world section.
        if (Object.FindObjectOfType<LevelController>() == null)
            return;
        var cam = Camera.main;
        if (cam != null)
            sb.Append("camera ").Append(P(cam.transform.position)).Append(" size ").Append(F(cam.orthographicSize)).Append('\n');

        var stations = Object.FindObjectsOfType<CheckPoint>();
        // Killed riders are ignored throughout; a rider counts as sliding while its child
        // holderSpriteRenderer is active.
        var dudes = Object.FindObjectsOfType<Dude>().Where(d => !d.killed).ToList();
        var sliding = dudes.Where(d => d.transform.Child("holderSpriteRenderer").gameObject.activeSelf).ToList();
        foreach (var cp in stations)
        {
            // A waiting rider is one not sliding whose nearest station, by rope anchor, is this
            // one, so each standing rider is counted at exactly one station.
            int waiting = dudes.Count(d => !sliding.Contains(d) && Nearest(stations, d.transform.position) == cp);
            var flag = cp.transform.Child("flagTransform");
            sb.Append("station ").Append(cp.name).Append(' ').Append(cp.type).Append(' ').Append(P(cp.transform.position))
                .Append(" cabin ").Append(Box(cp.transform.Child("cabinSpriteRenderer").GetComponent<SpriteRenderer>().bounds))
                .Append(", riders waiting ").Append(waiting)
                .Append(flag.gameObject.activeSelf ? ", flag " + flag.GetComponent<SpriteRenderer>().sprite.name : "").Append('\n');
        }

        var player = Object.FindObjectOfType<Player>();
        if (player != null)
        {
            // The hook's state comes from the colour of the first SpriteRenderer found on the hook
            // or below it.
            var hookColor = player.hookTransform.GetComponentsInChildren<SpriteRenderer>()[0].color;
            sb.Append("hook ").Append(P(player.hookTransform.position)).Append(' ').Append(State(hookColor))
                .Append(", rope").Append(Points(player.rope.lineRenderer)).Append('\n');
        }

        sb.Append("riders ").Append(dudes.Count).Append(", sliding ").Append(sliding.Count)
            .Append(Points(sliding.Select(d => d.transform.position)));
        // Booster effects are children of the riders.
        var effects = dudes.SelectMany(d => Enumerable.Range(0, d.transform.childCount).Select(d.transform.GetChild))
            .Select(Host.Name).Where(n => n != "holderSpriteRenderer" && n != "dudeDetachablePart");
        foreach (var effect in effects.GroupBy(n => n))
            sb.Append(", ").Append(effect.Key).Append(" on ").Append(effect.Count());
        // A detachable part without a parent has come off its rider.
        var fallen = Object.FindObjectsOfType<DudeDetachablePart>().Where(p => p.transform.parent == null).ToList();
        sb.Append(", fallen ").Append(fallen.Count).Append(Points(fallen.Select(p => p.transform.position))).Append('\n');

        foreach (var shape in Object.FindObjectsOfType<Shape2D>())
            sb.Append("shape ").Append(shape.name).Append(string.Concat(shape.localPoints.Select(p => " " + P(shape.transform.TransformPoint(p))))).Append('\n');
        foreach (var s in Object.FindObjectsOfType<ArrowShooter>())
        {
            // Arrows count as flying while their sprite object is active.
            var arrows = Object.FindObjectsOfType<Arrow>().Where(a => a.arrowSpriteRenderer.gameObject.activeSelf).ToList();
            sb.Append("arrow shooter ").Append(P(s.transform.position)).Append(", arrows flying ").Append(arrows.Count)
                .Append(string.Concat(arrows.Select(a => " " + P(a.transform.position)))).Append('\n');
        }
        foreach (var f in Object.FindObjectsOfType<ElectricFence>())
            sb.Append("fence ").Append(f.name).Append(' ').Append(P(f.node1.position)).Append('-').Append(P(f.node2.position))
                .Append(f.periodic ? " periodic" : " steady").Append(f.Active ? ", live" : ", off").Append('\n');
        foreach (var l in Object.FindObjectsOfType<Laser>())
            sb.Append("laser ").Append(P(l.transform.position)).Append(" beam to ").Append(P(l.lineRenderer.GetPosition(1))).Append('\n');
        foreach (var r in Object.FindObjectsOfType<Rotator>())
            sb.Append("rotator ").Append(r.name).Append(' ').Append(P(r.transform.position)).Append(" angle ")
                .Append(F(Vector2.SignedAngle(Vector2.up, r.transform.up))).Append('\n');
        foreach (var m in Object.FindObjectsOfType<LandMine>())
            sb.Append("land mine ").Append(P(m.transform.position)).Append(m.expParticle.activeSelf ? " blown"
                : m.colliding ? " blinking" : " armed").Append('\n');
        foreach (var m in Object.FindObjectsOfType<Mine>())
        {
            // The sound check allows an explosion object without an AudioSource.
            var sound = m.expParticle.GetComponent<AudioSource>();
            sb.Append("mine ").Append(P(m.transform.position)).Append(m.expParticle.activeSelf ? " blown" : " armed")
                .Append(sound != null && sound.isPlaying ? ", explosion sound playing" : "").Append('\n');
        }
        foreach (var k in Object.FindObjectsOfType<DudeKiller>())
        {
            sb.Append("killer ").Append(k.name).Append(' ').Append(P(k.transform.position));
            // The path is listed only for killers with a PathRenderer, read from their
            // LineRenderer.
            if (k.GetComponent<PathRenderer>() != null)
                sb.Append(", path drawn").Append(Points(k.GetComponent<LineRenderer>()));
            sb.Append('\n');
        }
        var coins = Object.FindObjectsOfType<Coin>();
        if (coins.Length > 0)
            sb.Append("coins").Append(string.Concat(coins.Select(c => " " + P(c.transform.position) + (c.IsHidden ? " taken" : "")))).Append('\n');
        foreach (var p in Object.FindObjectsOfType<ExtraDudePowerUp>())
            sb.Append("power-up ").Append(P(p.transform.position)).Append(", standing riders ")
                .Append(p.GetComponentsInChildren<StandingDudeView>().Length).Append('\n');
        foreach (var p in Object.FindObjectsOfType<ParallaxLayer>())
            sb.Append("parallax").Append(string.Concat(p.transforms.Select(t => " " + t.name + " " + P(t.position)))).Append('\n');
        foreach (var f in Object.FindObjectsOfType<TutorialFinger>())
            sb.Append("tutorial finger ").Append(P(f.transform.position)).Append(f.FingerMovementCompleted ? " done" : " dragging")
                .Append(", tap-and-hold hint ").Append(f.tapAndHold.activeSelf ? "shown" : "hidden")
                .Append(", path left").Append(Points(f.GetComponent<LineRenderer>())).Append('\n');
    }

    static string Points(LineRenderer line)
    {
        // Every position of the line in turn, with no run-collapsing.
        return string.Concat(Enumerable.Range(0, line.positionCount).Select(i => " " + P(line.GetPosition(i))));
    }

    // Positions in order; a run of equal ones is written once with its count ("(1,2)x3").
    static string Points(IEnumerable<Vector3> points)
    {
        var sb = new StringBuilder();
        string last = null;
        int n = 0;
        // The trailing null flushes the last run. The formatted strings are compared, so positions
        // that print alike merge: (1,2),(1,2),(1,2),(3,4) gives " (1,2)x3 (3,4)". With no
        // positions, the null matches the starting last and the result is empty.
        foreach (var p in points.Select(P).Append(null))
        {
            if (p == last)
            {
                n++;
                continue;
            }
            if (last != null)
                sb.Append(' ').Append(last).Append(n > 1 ? "x" + n : "");
            last = p;
            n = 1;
        }
        return sb.ToString();
    }

    static CheckPoint Nearest(CheckPoint[] stations, Vector2 pos)
    {
        // Squared distance orders the same as distance; OrderBy keeps array order on ties, so the
        // earlier station wins. The array is never empty here, as this is only called while
        // looping over it.
        return stations.OrderBy(s => (s.RopeAnchorPos - pos).sqrMagnitude).First();
    }

    static string State(Color c)
    {
        // CanSend is tested before Stopped, and any other colour is reported as red.
        if (Same(c, Levels.CanSend))
            return "green (can send)";
        if (Same(c, Levels.Stopped))
            return "grey (stopped)";
        return "red (can move)";
    }

    static bool Same(Color a, Color b)
    {
        // Alpha is ignored and the three channel differences are summed, so 0.004 off on each of
        // r, g and b gives 0.012 and is not the same.
        return Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) < 0.01f;
    }

    static string Box(Bounds b)
    {
        // The bounds as their min and max corners.
        return P(b.min) + "-" + P(b.max);
    }

    static string P(Vector3 v)
    {
        // The z coordinate is dropped.
        return "(" + F(v.x) + "," + F(v.y) + ")";
    }

    static string F(float f)
    {
        // At most one decimal, trailing zero dropped, with a dot in every culture so the comma
        // between x and y stays unambiguous: 2.0 prints 2 and -3.14 prints -3.1.
        return f.ToString("0.#", CultureInfo.InvariantCulture);
    }
}
