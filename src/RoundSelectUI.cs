/*
 * Paged round picker for the current season. On enable it works out which page to open, fills the
 * main page's slots and hooks the drag events. Dragging moves the main page sideways and fills a
 * second page placed at the previous or next anchor. Releasing tweens the main page back to zero
 * or across by the second page's offset. When the tween finishes, PageAlignEnd steps the page
 * number, refills the main page and resets both pages. Picking an unlocked round stores it in the
 * game data and sends SELECT to the game state machine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoundSelectUI : MonoBehaviour
{

	public Text seasonNumText;
	public Text scoreText;

	public RoundSlot[] roundSlot;
	public RoundSlot[] round2Slot;

	public DotNavigator dotNavigator;

	public Transform mainPageAnchor;
	public Transform secondPageAnchor;

	public DCUIDrag dragControl;
	public Transform nextPageAnchor;
	public Transform prevPageAnchor;

	public float pageMoveSpeed;
	public iTween.EaseType pageMoveEaseType;
	
	/// <summary>
	/// Zero-based page index; PageAlignEnd only steps it within 0 to fullPage-1.
	/// </summary>
	int currentPage = 0;
	int fullPage;

	SeasonData sd;

	Vector2 dragStartPos;
	bool isDrag = false;
	bool isAligning = false;
	/// <summary>
	/// Horizontal drag distance since DragStart, in the drag control's units; SelectSlot also reads
	/// it.
	/// </summary>
	float deltaX;

	enum PageDragState{ Idle = 0, Next, Prev ,};
	PageDragState pageDragState = PageDragState.Idle;

	/// <summary>
	/// Rounds per page: page p shows rounds p*20 to p*20+19. GetLastPage divides by
	/// roundSlot.Length instead, so the two page calculations agree only while roundSlot has 20
	/// entries.
	/// </summary>
	int slotPerPage = 20;

	/// <summary>
	/// Chooses the opening page. With no round selected it uses the page of the highest-index
	/// unlocked round, or page 0 if none is unlocked. Otherwise it uses the page of the last played
	/// round. With 20 slots, unlocked rounds up to index 45 give page 45/20 = 2.
	/// </summary>
	void GetLastPage()
	{
		List<RoundData> rl = DataClass.Instance.gameData.currentSeasonData.roundData;
		int lastClearedRoundNum = 0;

		if(DataClass.Instance.gameData.currentRoundData == null)
		{
			// last cleared
			for(int i=rl.Count-1 ; i>=0 ; i--)
			{
				if(rl[i].isUnlock)
				{
					lastClearedRoundNum = i;
					break;
				}
			}

			currentPage = lastClearedRoundNum / roundSlot.Length;
		}
		else
		{
			// last played
			currentPage = DataClass.Instance.gameData.currentRoundNum / roundSlot.Length;
		}
	}
	
	void OnEnable() {

		if(!StartFlag.isStart) return;

		sd = DataClass.Instance.gameData.currentSeasonData;
		// Rounds up, so 41 rounds give 3 pages.
		fullPage = Mathf.CeilToInt((float) sd.roundData.Count / slotPerPage);

		GetLastPage();

		// Cancels any page tween still running and resets position and flags, so a half-finished
		// drag or alignment doesn't carry into this opening.
		iTween.Stop(mainPageAnchor.gameObject);
		mainPageAnchor.localPosition = Vector3.zero;
		isAligning = false;
		isDrag = false;

		UpdataSeasonData();
		UpdatePage( currentPage );
		UpdateNavigator();

		dragControl.OnTouchBegin.OnAction += DragStart;
		dragControl.OnTouchMove.OnAction += Drag;
		dragControl.OnTouchEnd.OnAction += DragEnd;
	}
	
	void OnDisable() {
		if(!StartFlag.isStart) return;

		dragControl.OnTouchBegin.OnAction -= DragStart;
		dragControl.OnTouchMove.OnAction -= Drag;
		dragControl.OnTouchEnd.OnAction -= DragEnd;
	}

	/// <summary>
	/// Fills the main page's slots with rounds from pageNum*20 on, passing each slot its absolute
	/// round index. Slots past the last round are hidden, and a page outside the list hides the
	/// whole anchor.
	/// </summary>
	void UpdatePage(int pageNum) {

		if(pageNum<0 || pageNum*slotPerPage >= sd.roundData.Count) {
			mainPageAnchor.gameObject.SetActive(false);
			return;
		}

		mainPageAnchor.gameObject.SetActive(true);
		for(int i=0;i<roundSlot.Length;i++) {
			
			if(pageNum*slotPerPage + i < sd.roundData.Count) {
				roundSlot[i].gameObject.SetActive(true);
				roundSlot[i].Init(sd.roundData[pageNum*slotPerPage + i], pageNum*slotPerPage + i);
			} else {
				roundSlot[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same as UpdatePage for the second page used during a drag; callers hide it with
	/// UpdatePage2(-1).
	/// </summary>
	void UpdatePage2(int pageNum) {

		if(pageNum<0 || pageNum*slotPerPage >= sd.roundData.Count) {
			secondPageAnchor.gameObject.SetActive(false);
			return;
		}

		secondPageAnchor.gameObject.SetActive(true);
		for(int i=0;i<round2Slot.Length;i++) {
			
			if(pageNum*slotPerPage + i < sd.roundData.Count) {
				round2Slot[i].gameObject.SetActive(true);
				round2Slot[i].Init(sd.roundData[pageNum*slotPerPage + i], pageNum*slotPerPage + i);
			} else {
				round2Slot[i].gameObject.SetActive(false);
			}
		}
	}

	void UpdataSeasonData()
	{
		seasonNumText.text = string.Format("{0} {1}", Localization.Get("season"), sd.seasonNum + 1);
		scoreText.text = sd.GetSeasonTotalScore().ToString("N0");
	}

	void UpdateNavigator() {
		dotNavigator.UpdateDot(fullPage, currentPage);
	}

	/// <summary>
	/// Ignores the tap while the drag offset exceeds 0.2, accepts only unlocked rounds, and sets a
	/// game time of 60 before sending SELECT.
	/// </summary>
	public void SelectSlot(RoundSlot slot){
		GameData gd = DataClass.Instance.gameData;
		if(Mathf.Abs(deltaX)>0.2f) {	// 스크롤 오차 보정
			return;
		}
		if(slot.roundData.isUnlock) {
			gd.currentRoundData = slot.roundData;
			gd.currentRoundNum = slot.roundNum;
			gd.currentGameTime = 60;
			GameControl.Instance.fsm.SendEvent("SELECT");
		}
	}

	public void DragStart(Vector2 pos) {

		// No new drag can begin while the page is still tweening into place.
		if(isAligning) return;

		dragStartPos = pos;
		isDrag = true;

	}
	public void Drag(Vector2 pos) {

		if(!isDrag) return;

		// The main page's local x is deltaX times 96, so one unit of drag moves the page 96.
		deltaX = (pos - dragStartPos).x;
		mainPageAnchor.localPosition = new Vector3(deltaX * 96f, 0f, 0f);

		// Past one unit either way, the second page is moved to the matching side anchor and
		// filled once per state change rather than on every move; back within ±1 it is hidden.
		if(deltaX>1f) {
			if(pageDragState != PageDragState.Prev) {
				secondPageAnchor.localPosition = prevPageAnchor.localPosition;
				UpdatePage2(currentPage-1);
				pageDragState = PageDragState.Prev;
			}
		} else if(deltaX<-1f) {
			if(pageDragState != PageDragState.Next) {
				secondPageAnchor.localPosition = nextPageAnchor.localPosition;
				UpdatePage2(currentPage+1);
				pageDragState = PageDragState.Next;
			}
		} else {
			if(pageDragState != PageDragState.Idle) {
				secondPageAnchor.localPosition = Vector3.zero;
				UpdatePage2(-1);
				pageDragState = PageDragState.Idle;
			}
		}

	}

	public void DragEnd(Vector2 pos) {

		if(!isDrag) return;
		isDrag = false;
		deltaX = 0f;

		// The page turns only if the drag passed the threshold and a page exists in that
		// direction; at the first or last page the tween just returns to zero.
		bool pageTurn = ((pageDragState == PageDragState.Next) && currentPage < fullPage-1 )
			|| ((pageDragState == PageDragState.Prev) && currentPage > 0);
		
		// animate page transition
		isAligning = true;
		// Slides the main page to the negative of the second page's x offset on a turn, or back to
		// 0; isAligning blocks drags until PageAlignEnd runs.
		iTween.MoveTo(mainPageAnchor.gameObject, iTween.Hash("moveToPath", false, "isLocal", true, "x", pageTurn? -secondPageAnchor.localPosition.x : 0f, "speed", pageMoveSpeed, "easetype", pageMoveEaseType, "onCompleteTarget", gameObject, "oncomplete", "PageAlignEnd"));

	}

	/// <summary>
	/// Called by iTween when the move completes. It steps the page in the dragged direction within
	/// bounds, then hides the second page, refills the main page with the new page and snaps it
	/// back to x 0, so the content swap follows the motion.
	/// </summary>
	void PageAlignEnd() {

		isAligning = false;

		// update data, view
		switch(pageDragState) {

		case PageDragState.Next :
			if(currentPage < fullPage-1 ) {
				currentPage++;
			}
			break;
		case PageDragState.Prev:
			if(currentPage > 0) {
				currentPage--;
			}
			break;

		}

		// reset position
		isDrag = false;
		pageDragState = PageDragState.Idle;

		UpdatePage2(-1);
		UpdatePage(currentPage);
		UpdateNavigator();
		
		dragStartPos = Vector2.zero;
		mainPageAnchor.localPosition = Vector2.zero;



	}

}
