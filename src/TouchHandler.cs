/*
 * Turns single-pointer input into begin, move and end callbacks that carry positions in the UI
 * camera's world space. The editor reads the left mouse button, and the device reads only the
 * first touch. A begin over a UI element is not reported, and touchStart lets move and end through
 * only for a press already under way.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class TouchHandler : MonoBehaviour
{
  public static TouchHandler Instance;

  public DCAction<Vector2> OnTouchBegin;
  public DCAction<Vector2> OnTouchMove;
  public DCAction<Vector2> OnTouchEnd;

  bool touchStart;

  Camera camUI = null;
  
  void Awake() {
    Instance = this;
    // Needs an object tagged CamUI that has a Camera.
    camUI = UnityEngine.GameObject.FindGameObjectWithTag("CamUI").GetComponent<Camera>();
  }

  void OnEnable() {
    touchStart = false;
  }

  void Update()
  {
    if (Application.isEditor)
    {
      if (Input.GetMouseButtonDown(0) && !touchStart)
      {
        touchStart = true;

        PointerEventData cursor = new PointerEventData(EventSystem.current);
        cursor.position = Input.mousePosition;
        List<RaycastResult> objectsHit = new List<RaycastResult>();
        EventSystem.current.RaycastAll(cursor, objectsHit);

        // Any EventSystem raycast hit counts as UI, so a begin is reported only over empty screen.
        if(objectsHit.Count == 0)
          OnTouchBegin.doAction( camUI.ScreenToWorldPoint(Input.mousePosition) );
      }
      else if (Input.GetMouseButton(0) && touchStart)
      {
        OnTouchMove.doAction( camUI.ScreenToWorldPoint(Input.mousePosition) );
      }
      else if (Input.GetMouseButtonUp(0) && touchStart)
      {
        touchStart = false;
        OnTouchEnd.doAction( camUI.ScreenToWorldPoint(Input.mousePosition) );
      }
      return;
    }

    if (Input.touchCount > 0)
    {
      if (Input.touches[0].phase == TouchPhase.Began)
      {
        if(!EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
        {
          touchStart = true;
          OnTouchBegin.doAction( camUI.ScreenToWorldPoint(Input.touches[0].position) );
        }
      }
      else if (Input.touches[0].phase == TouchPhase.Moved && touchStart)
      {
        OnTouchMove.doAction( camUI.ScreenToWorldPoint(Input.touches[0].position) );
      }
      else if (Input.touches[0].phase == TouchPhase.Ended&& touchStart)
      {
        touchStart = false;
        OnTouchEnd.doAction( camUI.ScreenToWorldPoint(Input.touches[0].position) );
      }
    }
    else if(touchStart)
    {
      touchStart = false;
      OnTouchEnd.doAction( Vector2.zero );
    }
  }
}
