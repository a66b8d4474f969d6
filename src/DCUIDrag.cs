/*
 * Turns a press on this object's collider into begin, move and end callbacks carrying world
 * positions from the UI camera. Update reads the mouse in the editor and the first touch
 * elsewhere; a begin raycasts through camUI on touchLayer and starts a drag only when this
 * transform is among the hits, setting touchStart, which gates move and end and is reset on
 * enable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DCUIDrag : MonoBehaviour
{
    public DCAction<Vector2>  OnTouchBegin;
    public DCAction<Vector2>  OnTouchMove;
    public DCAction<Vector2>  OnTouchEnd;

    public LayerMask touchLayer;

    public bool allowUIOverlap;

    private PointerEventData pe;

    private Transform myTrans;
    private Ray ray;
    private bool touchStart;

    /// <summary>
    /// If left unset, Awake looks up the object tagged CamUI and takes its Camera.
    /// </summary>
    public Camera camUI    = null;

    void Awake()
    {
        if(camUI == null)
        {
           camUI = GameObject.FindGameObjectWithTag("CamUI").GetComponent<Camera>();
        }
        myTrans = transform;
    }

    void OnEnable()
    {
        pe = new PointerEventData(EventSystem.current);
        touchStart = false;
    }

    
    private void Update()
    {
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0) && !touchStart)
            {
                //trước khi play, coi thử có touch lên UI không, nêu có thì cho event kích hoạt -> return
                if (allowUIOverlap == false)
                {
                    PointerEventData pe = new PointerEventData(EventSystem.current);
                    pe.position = Input.mousePosition;
                    System.Collections.Generic.List<RaycastResult> hits = new System.Collections.Generic.List<RaycastResult>();
                    EventSystem.current.RaycastAll(pe, hits);

                    // A press that lands on any UI element is dropped for good: touchStart stays
                    // false, so the later held and released frames are ignored.
                    if (hits.Count > 0)
                    {
                        return;
                    }
                }

                ray = camUI.ScreenPointToRay(Input.mousePosition);
                // RaycastAll rather than Raycast, so another collider in front on the same layers
                // doesn't hide this object; 10000 limits how far the ray reaches.
                RaycastHit[] rayHits = Physics.RaycastAll(ray, 10000, touchLayer);
                for (int i = 0; i < rayHits.Length; i++)
                {
                    if (rayHits[i].transform == myTrans)
                    {
                        touchStart = true;
                        // Positions are world coordinates from camUI, narrowed to Vector2 for the
                        // callback.
                        OnTouchBegin.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
                        break;
                    }
                }
            }
            else if (Input.GetMouseButton(0) && touchStart)
            {
                OnTouchMove.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
            }
            else if (Input.GetMouseButtonUp(0) && touchStart)
            {
                touchStart = false;
                OnTouchEnd.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {

                    // On devices, the EventSystem's own pointer check for this finger takes the
                    // place of the editor's explicit UI raycast.
                    if (allowUIOverlap == true || !EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
                    {
                        ray = camUI.ScreenPointToRay(Input.touches[0].position);
                        RaycastHit[] rayHits = Physics.RaycastAll(ray, 10000, touchLayer);

                        for (int i = 0; i < rayHits.Length; i++)
                        {
                            if (rayHits[i].transform == myTrans)
                            {
                                touchStart = true;
                                OnTouchBegin.doAction(camUI.ScreenToWorldPoint(Input.touches[0].position));
                                break;
                            }
                        }
                    }
                }
                else if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    // A Canceled phase matches no branch; the drag then ends only once no touches
                    // remain.
                    if (touchStart)
                    {
                        OnTouchMove.doAction(camUI.ScreenToWorldPoint(Input.touches[0].position));
                    }
                }
                else if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    if (touchStart)
                    {
                        touchStart = false;
                        OnTouchEnd.doAction(camUI.ScreenToWorldPoint(Input.touches[0].position));
                    }
                }
            }
            else
            {
                // When every finger lifts without an Ended phase being seen, the drag still ends,
                // but with Vector2.zero rather than a real position.
                if (touchStart)
                {
                    touchStart = false;
                    OnTouchEnd.doAction(Vector2.zero);
                }
            }
        }
    }

}
