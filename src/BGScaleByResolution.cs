/*
 * Scales this object so a background designed for a canvasX by canvasY screen fits the current
 * screen shape, in the editor as well as in play. Awake caches the design width-to-height ratio.
 * Update recomputes localScale only when the screen ratio changes, with separate cases for wider,
 * narrower and equal shapes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BGScaleByResolution : MonoBehaviour {

    public int canvasX = 480, canvasY = 800;
    public float defaultScale = 0.3f;

    private Transform myTrans;
    private float ratio, inverseRatio;
    private float canvasRatio, inverseCanvasRatio;
    float x;
    float oldRatio;
    float defaultScaleX = 136f;
    float defaultScaleY = 226f;

    void Awake()
    {
        ratio = (float)canvasX / canvasY;
        inverseRatio = 1f / ratio;
        myTrans = transform;
        // Zero matches no real screen ratio, so the first Update applies a scale.
        oldRatio = 0;
    }

    void Update()
    {
        canvasRatio = (float)Screen.width / Screen.height;
        if (oldRatio == canvasRatio)
            return;

        // If Awake left these unset, they are filled here so Update can still run.
        if (ratio == 0) ratio = (float)canvasX / canvasY;
        if (myTrans == null) myTrans = transform;

        inverseCanvasRatio = 1f / canvasRatio;
        // Example with 480x800 and defaultScale 0.3: a 720x1000 screen (ratio 0.72 against 0.6)
        // gives X 172.8 and Y 240.
        if (canvasRatio > ratio)
            myTrans.localScale = new Vector3(canvasX * canvasRatio * defaultScale / ratio, canvasY * defaultScale, 1f);

        else if (canvasRatio < ratio)
        {
            // Example: a 1080x1920 screen (ratio 0.5625) gives x = (81 + 0.0556) / 0.6 ≈ 135.09,
            // and Y ≈ 135.09 × 1.7778 ≈ 240.16.
            x = ((canvasX * canvasRatio * defaultScale) + (inverseCanvasRatio - inverseRatio) * 0.5f) / ratio;
            myTrans.localScale = new Vector3(x, x * inverseCanvasRatio, 1f);
        }
        else myTrans.localScale = new Vector3(canvasX * defaultScale, canvasY * defaultScale, 1);

        oldRatio = canvasRatio;
    }

}
