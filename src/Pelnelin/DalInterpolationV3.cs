/*
 * Keeps a start and end 3D point with an easing function and evaluates DalEasing.Interpolate
 * between them forwards, backwards, or alternating in ping-pong fashion.
 */
using UnityEngine;

namespace Pelnelin
{
    public class DalInterpolationV3
    {
        public Vector3 start;
        public Vector3 end;
        DalEasing.Function easing;

        public DalInterpolationV3(Vector3 start, Vector3 end, DalEasing.Function easing)
        {
            this.start = start; this.end = end;
            this.easing = easing;
        }

        public Vector3 Interpolate(float nTime)
        {
            return DalEasing.Interpolate(this.start, this.end, nTime, this.easing);
        }
        public Vector3 InterpolateReverse(float nTime)
        {
            return DalEasing.Interpolate(this.end, this.start, nTime, this.easing);
        }

        public Vector3 InterpolatePingPong(float time)
        {
            float clampedTime = Mathf.Repeat(time, 1.0f);
            // Every second unit of time runs backwards: time 1.3 gives Repeat(1.3,2)=1.3 ≥ 1, so
            // reverse at 0.3, while 2.3 gives 0.3 and runs forward at 0.3.
            if (Mathf.Repeat(time, 2.0f) >= 1.0f)
                return InterpolateReverse(clampedTime);
            return Interpolate(clampedTime);
        }

        public Vector3 InterpolatePingPong(float nTime, int loopCounter)
        {
            // Even counters run forward, odd ones reverse; negative odd counters also reverse,
            // since -1 % 2 is -1, not 0.
            if (loopCounter % 2 == 0)
            {
                return Interpolate(nTime);
            }
            else
            {
                return InterpolateReverse(nTime);
            }
        }
    }
}
