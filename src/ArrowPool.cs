/*
 * Pools Arrow views for reuse behind a singleton loaded from resources; CreateArrow takes an arrow
 * from the pool and ReleaseArrow hands it back.
 */
using System;
using UnityEngine;
using Pelnelin;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, true, "ArrowPool")]
public class ArrowPool : UnitySingleton<ArrowPool>
{
    #region ### Serialized Fields ###
    [SerializeField] private GameObject arrowPrefab;
    #endregion ### Serialized Fields ###

    #region ### Normal Fields ###

    ViewPool<Arrow> arrowPool;

    #endregion ### Normal Fields ###

    #region ### Unity Methods ###
    private void Awake()
    {
        // The pool exists only after Awake, so calling CreateArrow or ReleaseArrow earlier would
        // reach a null pool.
        arrowPool = new ViewPool<Arrow>(arrowPrefab, transform);
    }
    #endregion ### Unity Methods ###

    #region ### Public Methods ###

    public Arrow CreateArrow()
    {
        return arrowPool.GetView();
    }
    public void ReleaseArrow(Arrow arrow)
    {
        arrowPool.ReleaseView(arrow);
    }
    #endregion ### Public Methods ###
}
