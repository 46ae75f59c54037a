/*
 * Animates a wheel's z rotation along a sequence of timed curve segments and picks weighted random
 * slots. spinIndex picks a stop angle inside the chosen slot. spinAngle then stretches a fresh
 * copy of the base curve so its total distance equals the base distance plus the needed angle
 * change, and it resets the clock. Update advances the clock each frame and rotates from the start
 * angle; after the last segment it runs the pending action that places the mark on the slot. A
 * spin counts as running while tVal is at most totalT, and isSpinAvailable and both spin methods
 * check this.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpinEngine : MonoBehaviour {

    public int divideNumber = 10;
    public SequenceCurve curve;
    public Transform mark;
    public Animator lightAnim;
    float totalDistance;
    SequenceCurve curveNormal;
    /// <summary>
    /// tVal starts at 1 and totalT at 0, so the wheel counts as idle before the first spin.
    /// </summary>
    float tVal = 1;
    float rZ;
    float totalT;
    System.Action actionAfterSpin;

    /// <summary>
    /// The weights sum to 100, so each one is a percentage: slot 0 has a 20% chance and slot 8 has
    /// 2%.
    /// </summary>
    float[] probabilities =new float[] { 20, 20, 17, 10, 8, 8, 6, 4, 2, 5 };

    // Use this for initialization
    void Awake ()
    {
        // totalDistance is the base curve's full rotation in degrees. curveNormal keeps an
        // unscaled copy, so each spin scales from the original instead of compounding earlier
        // scaling.
        totalDistance = curve.curves.Aggregate<Curve, float>(0, (a, c) => {

            return a + c.distance;
        });
        curveNormal = curve.copy();

        rZ = transform.localRotation.eulerAngles.z;
    }
	
	void Start ()
    {
    }

    public int getRandomIndex()
    {
        return getRandomIndex(probabilities);
    }

    public float spinIndex(int indexline)
    {
        if(tVal <= totalT)
        {
            return 0;
        }

        mark.gameObject.SetActive(false);
        float offsetWeight = UnityEngine.Random.Range(0.3f, 0.7f);
        float indexSize = 360f / divideNumber;
        // Example: with 10 slots indexSize is 36, and index 2 with offset 0.5 gives 36 * 2.5 - 18
        // = 72. The 0.3 to 0.7 offset keeps the stop within the middle 40% of the slot.
        float finalAngle = indexSize * (indexline + offsetWeight) - indexSize/2;
        float angleChange = finalAngle - transform.localRotation.eulerAngles.z;
        // Wraps the change into -180 to 180; for example, going from 350 to a target of 10 gives
        // -340, which becomes 20.
        if (angleChange > 180)
        {
            angleChange -= 360;
        }
        else if(angleChange < -180)
        {
            angleChange += 360;
        }
        float value = spinAngle(angleChange);
        actionAfterSpin = () => {
            // The mark is turned by minus the slot angle and shown only after the wheel has
            // stopped.
            mark.localRotation = Quaternion.Euler(0, 0, -indexSize * indexline);
            mark.gameObject.SetActive(true);
        };

        return value;
    }

    float spinAngle(float angle)
    {
        if (tVal <= totalT)
        {
            return 0;
        }
        // Example: if the base curve covers 1800 degrees and the angle is 20, the factor is 1820 /
        // 1800, about 1.011. It scales both durations and distances, so the spin also lasts
        // slightly longer.
        float finalDistance = totalDistance + angle;
        float totalupscalefactor = finalDistance / totalDistance;
        curve = curveNormal.copy();
        Scale(curve, totalupscalefactor, totalupscalefactor);
        tVal = 0;
        // The final rotation is this start angle plus the scaled total distance, that is, the
        // start angle plus the base distance plus the angle change.
        rZ = transform.localRotation.eulerAngles.z;
        totalT = curve.curves.Aggregate<Curve, float>(0, (a, c) =>
        {
            return a + c.duration;
        });
        return totalT;
    }

    public bool isSpinAvailable()
    {
        return tVal > totalT;
    }

    void Scale(SequenceCurve curv, float widthScale, float heightScale)
    {
        foreach (Curve c in curv.curves)
        {
            c.duration *= widthScale;
            c.distance *= heightScale;
        }
    }

    int getRandomIndex(float[] probabilities)
    {
        float totalPossible = probabilities.Aggregate(0f, (a, b) => a + b);
        // The draw is mapped onto consecutive ranges of the weights, and the first range
        // containing it wins.
        float random = UnityEngine.Random.Range(0, totalPossible);
        {
            float min = 0;
            for (int i = 0; i < probabilities.Length; ++i)
            {
                float max = min + probabilities[i];

                if(UniversalFunc.isBeetween(random, min, max))
                {
                    return i;
                }
                min = max;
            }
        }
        // If no range matched, for example at a rounding edge, the last slot is returned.
        return probabilities.Length - 1;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (tVal <= totalT)
        {
            // This uses scaled Time.deltaTime, so changing the time scale changes how fast the
            // wheel turns.
            tVal += Time.deltaTime;
            // On the last frame tVal can pass totalT; getDistance then returns the full summed
            // distance, so the wheel stops exactly at its end angle.
            transform.localRotation = Quaternion.Euler(0, 0, rZ + curve.getDistance(tVal));
        }
        else
        {
            if(actionAfterSpin != null)
            {
                actionAfterSpin();
                actionAfterSpin = null;
            }
        }
    }

    [System.Serializable]
    public class SequenceCurve
    {
        public Curve[] curves;

        /// <summary>
        /// Walks the segments, adding up their times and distances, and returns the distance
        /// covered before the segment containing t plus the partial distance inside it. Example:
        /// for segments (1 s, 360) and (2 s, 720) at t = 2, it returns 360 + 720 *
        /// curve.Evaluate(0.5). Past the end it returns the total.
        /// </summary>
        public float getDistance(float t)
        {
            float accTime = 0;
            float accDistance = 0;
            for(int i = 0; i < curves.Length; ++i)
            {
                float endTime = accTime + curves[i].duration;
                float endDistance = accDistance + curves[i].distance;
                if (endTime > t)
                {
                    float partialTime = t - accTime;
                    return accDistance + curves[i].getDistance(partialTime);
                }
                accTime = endTime;
                accDistance = endDistance;
                
            }

            return accDistance;
        }

        public SequenceCurve copy()
        {
            SequenceCurve curve = new SequenceCurve();
            // Each Curve is copied, so Scale can change durations and distances without touching
            // curveNormal. The AnimationCurve is shared, but Scale never modifies it.
            curve.curves = curves.Select(a => a.copy()).ToArray();
            return curve;
        }
    }

    [System.Serializable]
    public class Curve
    {
        public float duration;
        public float distance;
        public AnimationCurve curve;

        public float getDistance(float t)
        {
            // Dividing by duration maps t onto the curve's 0 to 1 time range, and the curve value
            // is then multiplied by the segment's distance.
            return distance * curve.Evaluate(t/duration);
        }

        public Curve copy()
        {
            Curve curveSingle = new Curve();
            curveSingle.duration = duration;
            curveSingle.distance = distance;
            curveSingle.curve = curve;
            return curveSingle;
        }
    }
}
