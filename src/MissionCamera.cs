/*
 * Frames an orthographic camera on a rectangle, either at once or eased over 0.25 seconds from the
 * current size and position.
 */
using System.Collections;
using Pelnelin;
using UnityEngine;

public class MissionCamera : MonoBehaviour
{
    public Camera cam;

    private Rect visibleArea;
    private Rect cameraCenterBounds;
    private Bounds bounds;

    public void Setup(Rect missionBounds, bool animate)
    {
        var camCenter = missionBounds.center;

        // Six units of height are added, then the rectangle is fit to the camera aspect. For
        // example, 10 by 4 becomes 10 by 10 with an aspect of 1; at a camera aspect of 0.5 the
        // width governs, so the size is 10 / 0.5 / 2 = 10.
        var preferredSize = missionBounds.size + Vector2.up * 6f;
        var preferredAspect = preferredSize.x / preferredSize.y;
        var camAspect = cam.aspect;

        var camSize = 0f;
        if (preferredAspect > camAspect)
            camSize = preferredSize.x / camAspect / 2f;
        else
            camSize = preferredSize.y / 2f;

        if (animate)
        {
            StartCoroutine(SetupAnimated(camSize, camCenter));
        }
        else
        {
            cam.orthographicSize = camSize;
            cam.transform.SetXY(camCenter);
        }
    }

    private IEnumerator SetupAnimated(float newSize, Vector2 camCenter)
    {
        // Both the size and the centre ease from their current values with SmoothStop2.
        DalInterpolation sizeInter = new DalInterpolation(cam.orthographicSize, newSize, DalEasing.SmoothStop2);
        DalInterpolationV2 posInter = new DalInterpolationV2(cam.transform.position, camCenter, DalEasing.SmoothStop2);
        yield return DalCoroutines.PlayAnimationLoop(0.25f, nTime =>
        {
            cam.orthographicSize = sizeInter.Interpolate(nTime);
            cam.transform.SetXY(posInter.Interpolate(nTime));
            return true;
        });
    }
}
