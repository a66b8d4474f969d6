/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchor points,
 * optionally inset by a pixel offset and seen through a given camera or through Camera.main. Every
 * overload forwards to DoScreenPlacement, which turns the chosen screen point into a world point
 * at the object's current depth and sets its position there.
 */
using UnityEngine;

public static class ScreenPlacementExtension {

	public static void ScreenPlacement (this GameObject target, ScreenPosition position) {
		// Requires a camera tagged MainCamera, since Camera.main is used.
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement (this GameObject target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement (this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement (this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	public static void ScreenPlacement (this Transform target, ScreenPosition position) {
		// A Transform's transform property returns the Transform itself, so these overloads pass
		// the target unchanged.
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement (this Transform target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement (this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement (this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		Vector3 targetPosition = Vector3.zero;		
		// Distance along world z from the camera to the target, so the object keeps its depth; for
		// example, a camera at z -10 and a target at 0 give 10. It matches the view depth only
		// when the camera faces along z.
		float cameraDistance = - renderingCamera.transform.position.z + target.position.z;
		switch (position) {
		case ScreenPosition.UpperLeft:
			// x moves in from the left edge and y down from the top; on an 800x600 screen, an
			// offset of (20,10) gives the point (20, 590).
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, cameraDistance));
			break;
		
		case ScreenPosition.UpperMiddle:
			// Middle columns add x to the centre, so a positive x shifts right rather than inward.
			// Screen.width/2 is integer division, so a screen 801 wide gives 400.
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (Screen.width/2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, cameraDistance));
			break;
			
			
		case ScreenPosition.UpperRight:
			// Right-hand anchors subtract x from the width, which moves the point left, inward.
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, cameraDistance));
			break;
		
			
		case ScreenPosition.Left:
			// Middle rows subtract y from half the height, so a positive y moves the point down.
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, cameraDistance));
			break;
		
		
		case ScreenPosition.Middle:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (Screen.width/2 + pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, cameraDistance));
			break;
		
			
		case ScreenPosition.Right:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (Screen.width - pixelsFromEdge.x, Screen.height/2 - pixelsFromEdge.y, cameraDistance));
			break;
		
			
		case ScreenPosition.LowerLeft:
			// Bottom anchors add y, which moves the point up from the lower edge.
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (pixelsFromEdge.x, pixelsFromEdge.y, cameraDistance));
			break;
		
			
		case ScreenPosition.LowerMiddle:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (Screen.width/2 + pixelsFromEdge.x, pixelsFromEdge.y, cameraDistance));
			break;
		
			
		
		case ScreenPosition.LowerRight:
			targetPosition = renderingCamera.ScreenToWorldPoint(new Vector3 (Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, cameraDistance));
			break;
		}
		// A position that matches no case leaves the world origin here.
		target.transform.position = targetPosition;
	  }
}
