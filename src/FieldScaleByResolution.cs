/*
 * Fits a field lying in the XZ plane to the screen shape, using the same sums as
 * BGScaleByResolution. Width goes to X, height goes to Z, and Y stays 1. Update recomputes only
 * when the screen ratio changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FieldScaleByResolution : MonoBehaviour {

    public int canvasX = 480, canvasY = 800;
    public float defaultScale = 0.3f;

    private Transform myTrans;
    private float ratio, inverseRatio;
    private float canvasRatio, inverseCanvasRatio;
    float x;
    float oldRatio;


    void Awake ()
    {
        ratio = (float)canvasX / canvasY;

        inverseRatio = 1f / ratio;
        myTrans = transform;
        oldRatio = 0;
    }

    void Update()
    {
        canvasRatio = (float)Screen.width / Screen.height;
        if (oldRatio == canvasRatio) return;

        if (ratio == 0) ratio = (float)canvasX / canvasY;
        if (myTrans == null) myTrans = transform;

        inverseCanvasRatio = 1f / canvasRatio;

        // Example with 480x800 and defaultScale 0.3: a 720x1000 screen (ratio 0.72 against 0.6)
        // gives X 172.8 and Z 240.
        if (canvasRatio > ratio)
            myTrans.localScale = new Vector3(canvasX * canvasRatio * defaultScale / ratio, 1f, canvasY * defaultScale);

        else if (canvasRatio < ratio)
        {
            // Example: a 1080x1920 screen (ratio 0.5625) gives x ≈ 135.09 and Z ≈ 135.09 × 1.7778
            // ≈ 240.16.
            x = (canvasX * canvasRatio * defaultScale + (inverseCanvasRatio - inverseRatio) * 0.5f) / ratio;
            myTrans.localScale = new Vector3(x, 1f, x * inverseCanvasRatio);
        }
        else myTrans.localScale = new Vector3(canvasX * defaultScale, 1, canvasY * defaultScale);

        oldRatio = canvasRatio;
    }

}
