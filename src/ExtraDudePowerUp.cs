/*
 * Power-up holding a row of standing dudes. Setup builds the row once with random types. The first
 * trigger contact disables the collider, copies the entering path follower's route and sets
 * DudeCounter to nDudes. After that, GetDudeType hands the types out one by one and hides each
 * view. Reset restores the trigger and every view.
 */
using UnityEngine;

public class ExtraDudePowerUp : MonoBehaviour
{
    #region ### Public Fields ###

    public int nDudes = 10;
    public GameObject standingDudePrefab;
    public float timer;

    #endregion ### Public Fields ###


    #region ### Private Fields ###

    DudeType[] dudeTypes;

    StandingDudeView[] views;

    [SerializeField] private BoxCollider2D boxCollider2D;

    #endregion ### Private Fields ###

    #region ### Properties ###

    public int DudeCounter { get; private set; }

    public float FollowerSpeed { get; private set; }
    public Vector2[] FollowerPath { get; private set; }
    public Vector2 FollowerFinalPos { get; private set; }
    public int FollowerIdx { get; private set; }
    public Vector2 FollowerPos { get; private set; }
    public CheckPoint FollowerTargetCheckPoint { get; private set; }
    #endregion ### Properties ###

    #region ### Unity Methods ###

    private void Awake()
    {
        Setup();

        Reset();
    }
    #endregion ### Unity Methods ###


    #region ### Public Methods ###

    void Setup ()
    {
        // This check makes repeated calls, from Awake and from Reset, build the row only once.
        if (views != null)
            return;

        dudeTypes = new DudeType[nDudes];
        views = new StandingDudeView[nDudes];

        float allDudeSizeX = boxCollider2D.bounds.size.x;
        

        for (int i = 0; i < nDudes; i++)
        {
            var dudeType = DudeTypeList.RandomType();
            dudeTypes[i] = dudeType;

            views[i] = Instantiate(standingDudePrefab).GetComponent<StandingDudeView>();
            
            views[i].Setup(dudeType, i);

            // Dudes are spaced evenly from the collider's left edge: a width of 5 with 10 dudes
            // puts dude 3 at 1.5 right of the minimum.
            Vector2 pos = boxCollider2D.bounds.min + new Vector3(allDudeSizeX / nDudes , 0 , 0) * i;

            views[i].transform.position = pos;
            views[i].transform.parent = transform;
        }
    }
    public void Reset()
    {
        Setup();

        boxCollider2D.enabled = true;

        // No dudes are available until a trigger contact sets the counter.
        DudeCounter = 0;

        foreach (var v in views)
        {
            v.gameObject.SetActive(true);
        }
    }
    public DudeType GetDudeType()
    {
        if (DudeCounter <= 0)
            return null;

        // Types are handed out from the end: with 10 dudes, the first call returns index 9 and
        // hides that view.
        DudeCounter--;

        views[DudeCounter].gameObject.SetActive(false);
        
        return dudeTypes[DudeCounter];
    }


    #endregion ### Public Methods ###

    void OnTriggerEnter2D(Collider2D other)
    {
        boxCollider2D.enabled = false;

        // The entering collider must have a DudePathFollower on itself or on a parent.
        DudePathFollower dude = other.gameObject.GetComponentInParent<DudePathFollower>();

        FollowerSpeed = dude.speed;
        FollowerPath = dude.wayPoints;
        FollowerIdx = dude.currentIdx;
        FollowerFinalPos = dude.finalPos;
        FollowerPos = dude.transform.position;
        FollowerTargetCheckPoint = dude.targetCheckPoint;


        DudeCounter = nDudes;
    }

    void OnDrawGizmos()
    {
        // Drawn only outside play mode, at the transform position, using the collider's size.
        if (Application.isPlaying)
            return;

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, GetComponent<BoxCollider2D>().size);

    }

}
