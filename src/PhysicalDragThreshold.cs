/*
 * Turns a drag threshold in centimeters into pixels for the EventSystem (its own when none is
 * assigned) using the screen dpi; for example, 0.5 cm at 326 dpi gives 0.5*326/2.54 = 64.17,
 * truncated to 64 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PhysicalDragThreshold : MonoBehaviour {

    [SerializeField]
    private EventSystem eventSystem;

    [SerializeField]
    private float dragThresholdCM = 0.5f;

    private const float inchToCm = 2.54f;

    void Start(){
        
        if(eventSystem == null){
            eventSystem = GetComponent<EventSystem>();
        }
        SetDragThreshold();
    }

    private void SetDragThreshold()
    {
        if(eventSystem != null)
        {
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi/ inchToCm);
        }
    }

}
