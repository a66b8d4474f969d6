/*
 * Raises begin, move and end callbacks for a drag that starts on this object's collider, using the
 * mouse in the editor and the first touch on devices. Positions are viewport coordinates of camUI,
 * and touchStart, cleared on enable, gates move and end until a begin hit is found.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DCUIDragPers : MonoBehaviour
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
	
	public Camera camUI    = null;
	
	void Awake()
	{
		if(camUI == null)
		{
			// Falls back to the camera tagged MainCamera.
			camUI = Camera.main;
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
					
					// Any UI hit under the cursor abandons the press without setting touchStart,
					// so the rest of that press is ignored.
					if (hits.Count > 0)
					{
						return;
					}
				}
				
				ray = camUI.ScreenPointToRay(Input.mousePosition);
				RaycastHit[] rayHits = Physics.RaycastAll(ray, 10000, touchLayer);
				for (int i = 0; i < rayHits.Length; i++)
				{
					if (rayHits[i].transform == myTrans)
					{
						touchStart = true;
						// Viewport coordinates run from 0 to 1 across camUI's view: a click at the
						// centre of a 1920x1080 screen gives (0.5, 0.5), whatever the resolution.
						OnTouchBegin.doAction(camUI.ScreenToViewportPoint(Input.mousePosition));
						break;
					}
				}
			}
			else if (Input.GetMouseButton(0) && touchStart)
			{
				OnTouchMove.doAction(camUI.ScreenToViewportPoint(Input.mousePosition));
			}
			else if (Input.GetMouseButtonUp(0) && touchStart)
			{
				touchStart = false;
				OnTouchEnd.doAction(camUI.ScreenToViewportPoint(Input.mousePosition));
			}
		}
		else
		{
			if (Input.touchCount > 0)
			{
				if (Input.touches[0].phase == TouchPhase.Began)
				{
					
					if (allowUIOverlap == true || !EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
					{
						ray = camUI.ScreenPointToRay(Input.touches[0].position);
						// All hits within 10000 units on touchLayer are checked, so a collider in
						// front doesn't block the begin.
						RaycastHit[] rayHits = Physics.RaycastAll(ray, 10000, touchLayer);
						
						for (int i = 0; i < rayHits.Length; i++)
						{
							if (rayHits[i].transform == myTrans)
							{
								touchStart = true;
								OnTouchBegin.doAction(camUI.ScreenToViewportPoint(Input.touches[0].position));
								break;
							}
						}
					}
				}
				else if (Input.touches[0].phase == TouchPhase.Moved)
				{
					if (touchStart)
					{
						OnTouchMove.doAction(camUI.ScreenToViewportPoint(Input.touches[0].position));
					}
				}
				else if (Input.touches[0].phase == TouchPhase.Ended)
				{
					if (touchStart)
					{
						touchStart = false;
						OnTouchEnd.doAction(camUI.ScreenToViewportPoint(Input.touches[0].position));
					}
				}
			}
			else
			{
				// If the touch vanishes without an Ended phase, the drag is closed with
				// Vector2.zero, which here is the viewport's bottom-left corner.
				if (touchStart)
				{
					touchStart = false;
					OnTouchEnd.doAction(Vector2.zero);
				}
			}
		}
	}
	
}
