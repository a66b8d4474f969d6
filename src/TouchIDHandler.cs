/*
 * Reports every touch by finger id as begin, move and end callbacks, with points projected 100
 * units in front of the main camera. In the editor the left mouse button acts as finger 0. Device
 * touches that begin over UI get no begin, while moved, ended and cancelled phases are reported
 * for any finger without that check.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchIDHandler : MonoBehaviour
{
  public static TouchIDHandler Instance;

  public DCAction<int, Vector3> OnTouchBegin;
  public DCAction<int, Vector3> OnTouchMove;
  public DCAction<int, Vector3> OnTouchEnd;

  /// <summary>
  /// Used only by the editor mouse path; touches are not tracked between frames.
  /// </summary>
  bool touchStart;

  Camera mainCamera = null;
  
  void Awake()
  {
    Instance = this;

    mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
  }

  void OnEnable()
  {
    touchStart = false;
  }

  void Update()
  {
    if (Application.isEditor)
    {
      if (Input.GetMouseButtonDown(0) && !touchStart)
      {
        touchStart = true;

        Vector3 inputPos = Input.mousePosition;
        // ScreenToWorldPoint takes z as the distance from the camera, so every point lies on a
        // plane 100 units ahead of it.
        inputPos.z = 100f;

        OnTouchBegin.doAction(0, mainCamera.ScreenToWorldPoint(inputPos) );
      }
      else if (Input.GetMouseButton(0) && touchStart)
      {
        Vector3 inputPos = Input.mousePosition;
        inputPos.z = 100f;

        OnTouchMove.doAction(0, mainCamera.ScreenToWorldPoint(inputPos) );
      }
      else if (Input.GetMouseButtonUp(0) && touchStart)
      {
        Vector3 inputPos = Input.mousePosition;
        inputPos.z = 100f;
        touchStart = false;
        OnTouchEnd.doAction(0, mainCamera.ScreenToWorldPoint(inputPos) );
      }
      return;
    }

    for(int i = 0; i < Input.touchCount; i++)
    {
      // Stationary touches send nothing.
      if (Input.touches[i].phase == TouchPhase.Began)
      {
        if(!EventSystem.current.IsPointerOverGameObject(Input.touches[i].fingerId))
        {
          Vector3 inputPos = Input.touches[i].position;
          inputPos.z = 100f;

          OnTouchBegin.doAction(Input.touches[i].fingerId, mainCamera.ScreenToWorldPoint( inputPos ) );
        }
      }
      else if (Input.touches[i].phase == TouchPhase.Moved)
      {
        Vector3 inputPos = Input.touches[i].position;
        inputPos.z = 100f;
        OnTouchMove.doAction(Input.touches[i].fingerId, mainCamera.ScreenToWorldPoint( inputPos ) );
      }
      else if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
      {
        Vector3 inputPos = Input.touches[i].position;
        inputPos.z = 100f;
        OnTouchEnd.doAction(Input.touches[i].fingerId, mainCamera.ScreenToWorldPoint( inputPos ) );
      }
    }
  }
}
