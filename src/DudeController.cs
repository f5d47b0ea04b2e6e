/*
 * Owns the living dudes in a linked list. It spawns them all at a checkpoint or one at a time, and
 * it kills them singly or within a circle or box area. A kill either flags the dude's shield or
 * removes the dude from the list, throws its detached body with a force and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DudeController : MonoBehaviour
{
    #region ### Fields ###

    [SerializeField] private GameObject dudePrefab;
    public Transform dudeContainer;
    public LayerMask dudeMask;

    [System.NonSerialized] public readonly LinkedList<Dude> dudes = new LinkedList<Dude>();
    /// <summary>
    /// Area kills handle at most 50 overlapping colliders per call.
    /// </summary>
    private readonly Collider2D[] resultBuffer = new Collider2D[50];

    #endregion ### Fields ###

    #region ### Public Methods ###

    public void ResetAndCreateDudes(int nDudes, CheckPoint checkPoint)
    {
        foreach (var d in dudes)
        {
            Destroy(d.gameObject);
        }
        dudes.Clear();

        for (int i = 0; i < nDudes; i++)
        {
            var d = Instantiate(dudePrefab, dudeContainer).GetComponent<Dude>();
            d.view.Setup(DudeTypeList.RandomType(), i);
            d.name = "Dude " + dudes.Count;
            d.node = dudes.AddLast(d);
        }

        // The first dude created gets the highest slot index and the last one gets slot 0 at the
        // rope anchor; with 3 dudes the slots run 2, 1, 0.
        int counter = dudes.Count - 1;
        foreach (var d in dudes)
        {
            d.view.SetModeWait();
            d.transform.position = checkPoint.GetDudePos(counter--, dudes.Count);
            // Counts up from the checkpoint's current value, which is not reset here.
            checkPoint.arrivedDudeNumber++;
        }
    }

    public Dude AddDude(DudeType dudeType, int sortingOrder)
    {
        var d = Instantiate(dudePrefab, dudeContainer).GetComponent<Dude>();
        d.view.Setup(dudeType , sortingOrder);
        d.name = "Dude " + dudes.Count;
        d.node = dudes.AddLast(d);

        return d;
    }

    public void KillDude(Dude dude, Vector2 force)
    {
        if (dude == null || dude.killed)
            return;

        if(dude.shield != null)
        {
            dude.shield.damageTaken = true;
            // The shield takes the hit: it is flagged and the dude stays alive.
            return;
        }

        dude.killed = true;
        dudes.Remove(dude.node);
        // The detached part unparents itself, so it survives the Destroy below.
        dude.dudeDetachablePart.KillAndDetach(dude.view.dudeType, force);

        Destroy(dude.gameObject);
    }

    public void KillDudeCircleArea(Vector2 center, float radius)
    {
        int num = Physics2D.OverlapCircleNonAlloc(center, radius, resultBuffer, dudeMask);

        for (int i = 0; i < num; i++)
        {
            // Colliders on dudeMask must sit on the Dude's own GameObject; otherwise d is null.
            Dude d = resultBuffer[i].GetComponent<Dude>();

            Vector2 force = (d.transform.position - (Vector3)center);
            force = Quaternion.Euler(0, 0, RandomAngle()) * force;

            // The direction is turned 10 to 29 degrees either way, then scaled to a magnitude of
            // 1000.
            force *= 1000 / force.magnitude;

            KillDude(d , force);
        }
    }

    public void KillDudeRectArea(Vector2 center, Vector2 size, Vector2 forceCenter , float angle)
    {
        int num = Physics2D.OverlapBoxNonAlloc(center, size , angle , resultBuffer, dudeMask);

        for (int i = 0; i < num; i++)
        {
            Dude d = resultBuffer[i].GetComponent<Dude>();

            // The force points away from forceCenter, which can differ from the box center.
            Vector2 force =  (d.transform.position - (Vector3)forceCenter);

            force = Quaternion.Euler(0, 0, RandomAngle()) * force;

            force *= 1000 / force.magnitude;
            
            KillDude(d, force);
        }
    }

    #endregion ### Public Methods ###

    #region ### Utils ###

    float RandomAngle()
    {
        // Random.Range with ints excludes the upper bound, so angles are whole degrees from 10 to
        // 29 with a random sign.
        return (Random.value > 0.5f) ? Random.Range(10, 30) : -Random.Range(10, 30);
    }


    #endregion ### Utils ###
}
