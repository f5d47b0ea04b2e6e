/*
 * Marks a start, intermediate or end station on the line. It holds a world-space area plus rope
 * anchor and hook points, and it places waiting dudes in a row back from the anchor.
 * DudeController reads GetDudePos and increments arrivedDudeNumber as it places dudes. Callers use
 * StartScaleEffect to bounce the cabin and play a pitched enter or exit sound. An end station also
 * shows its flag and loops a flag animation from Awake.
 */
using Pelnelin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    #region ### Types ###
    public enum Type
    {
        Start, CheckPoint, End
    }
    #endregion ### Types ###

    #region ### Fields ###

    public Type type;

    [SerializeField] private Rect bounds = new Rect(new Vector2(7, -26), new Vector2(14, 26));
    [SerializeField] private Transform ropeAnchorPos;
    [SerializeField] private Transform ropeHookPos;
    [SerializeField] private SpriteRenderer cabinSpriteRenderer;

    [SerializeField] private Transform flagTransform;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip dudeEnterClip;
    [SerializeField] private AudioClip dudeExitClip;

    [System.NonSerialized] public int arrivedDudeNumber;

    private Coroutine scaleEffect;
    private int pitchCounter;

    [Header("For Recording")]
    public float deckWidth = 2.5f;
    public int dudeRowNumber = 25;
    #endregion ### Fields ###

    #region ### Properties ###
    public Rect Bounds
    {
        get
        {
            // Only the center moves into world space; the size stays in local units. Example: the
            // default rect has center (14, -13), so with the transform at (100, 0), unrotated, the
            // center becomes (114, -13).
            Rect ret = bounds;
            ret.center = transform.TransformPoint(ret.center);
            return ret;
        }
    }

    public Vector2 RopeAnchorPos => ropeAnchorPos.transform.position;
    public Vector2 RopeHookPos => ropeHookPos.transform.position;

    #endregion ### Properties ###


    #region ### Unity Methods ###
    private void Awake()
    {
        if (type == Type.End)
        {
            flagTransform.gameObject.SetActive(true);

            StartCoroutine(FlagAnimation());
        }
        else
        {
            flagTransform.gameObject.SetActive(false);
        }
    }

    #endregion ### Unity Methods ###

    #region ### Public Methods ###


    public bool InsideCheckPoint(Vector2 pos)
    {
        // Tests against the cabin sprite's world bounds, not against the Bounds rect.
        return cabinSpriteRenderer.bounds.Contains(pos);
    }

    public void StartScaleEffect(bool dudeEnter)
    {
        if (scaleEffect != null)
        {
            StopCoroutine(scaleEffect);
            // ScaleEffect uses the current scale as its base, so resetting to one first keeps an
            // interrupted bounce from growing the cabin.
            cabinSpriteRenderer.transform.localScale = Vector3.one;
        }

        scaleEffect = StartCoroutine(ScaleEffect());

        if(SoundManager.SoundOn)
        {
            if(dudeEnter)
            {
                audioSource.clip = dudeEnterClip;

                // Each enter sound lowers the pitch by 0.01, and once the counter drops below zero
                // it restarts at 50. Example: counter 0 gives pitch 0.8, then the counter becomes
                // 50, so the next enter plays at 1.3.
                audioSource.pitch = 0.8f + ((pitchCounter--) * 0.01f);

                if (pitchCounter < 0)
                    pitchCounter = 50;

                audioSource.Play();
            }
            else
            {
                audioSource.clip = dudeExitClip;
                // Exit sounds share the same counter but step upward, and modulo 50 keeps the
                // pitch between 0.8 and 1.29.
                audioSource.pitch = 0.8f + (((pitchCounter++) % 50) * 0.01f);

                audioSource.Play();
            }
        }
        
    }

    #endregion ### Public Methods ###

    #region ### Coroutines ###

    private IEnumerator ScaleEffect()
    {
        Vector2 b = cabinSpriteRenderer.transform.localScale;
        var scaleInter = new DalInterpolationV2(b, b * 1.10f, DalEasing.SmoothStop2);

        // Over 0.3 seconds, twice the normalized time is passed to InterpolatePingPong between the
        // starting scale and 110% of it.
        yield return DalCoroutines.PlayAnimationLoop(0.3f, (nTime) =>
        {
            cabinSpriteRenderer.transform.localScale = scaleInter.InterpolatePingPong(nTime * 2);

            return true;
        });
    }

    IEnumerator FlagAnimation ()
    {
        const float scaleFactor = 0.9f;
        var scaleInter = new DalInterpolation(flagTransform.localScale.x, flagTransform.localScale.x * scaleFactor, DalEasing.SmoothStop2);

        // Repeats in 0.25 second cycles, passing the cycle counter to a ping-pong between the
        // flag's x scale and 90% of it.
        yield return DalCoroutines.PlayAnimationLoopRepeat(0.25f, (nTime , counter) =>
        {
            var ls = flagTransform.localScale;
            ls.x = scaleInter.InterpolatePingPong(nTime, counter);
            flagTransform.localScale = ls;
            return true;
        });
    }
    #endregion ### Coroutines ###




    #region ### OnDrawGizmos ###

    public Vector2 GetDudePos(int dudeIdx , int nDude)
    {
        // Slots wrap: when there are more dudes than dudeRowNumber, they reuse the same positions.
        // nDude must be at least 1, because the modulo throws on zero. Example: deckWidth 2.5 with
        // 5 dudes gives a spacing of 0.5, so index 7 maps to slot 2, which is 1.0 left of the
        // anchor.
        nDude = Mathf.Min(nDude, dudeRowNumber);

        return RopeAnchorPos - new Vector2(deckWidth/nDude, 0) * (dudeIdx % nDude);
    }
    void OnDrawGizmos()
    {
        switch (type)
        {
            case Type.Start:
                Gizmos.color = Color.red;
                break;
            case Type.CheckPoint:
                Gizmos.color = Color.yellow;
                break;
            case Type.End:
                Gizmos.color = Color.green;
                break;
        }

        // Only the center is transformed, matching the Bounds property.
        Gizmos.DrawWireCube((Vector2)transform.TransformPoint(bounds.center), bounds.size);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(cabinSpriteRenderer.bounds.center, cabinSpriteRenderer.bounds.size);
    }
    #endregion ### OnDrawGizmos ###

}
