/*
 * Scales the object uniformly so its bounds width equals XMaxSize percent of the screen width,
 * once in Awake and then every FixedUpdate unless calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour
{
		public bool scaleDownOnly=false;
		public bool calulateStartOnly=false;
		public float XMaxSize=10f;
		
		
		void Awake () 
		{
			 Calculate();
		}
		
		
		void FixedUpdate () 
		{
			if(!calulateStartOnly)
				Calculate();
		}
			
	
		public void Calculate()
		{
				
				Rect orig = PreviewScreenUtil.getObjectBounds(this.gameObject);
				// For example, a screen 1000 wide with XMaxSize 10 gives 100.
				float maxWidth = ((Screen.width /100f)*XMaxSize);
				if(orig.width < maxWidth)
				{
					if(scaleDownOnly)
						return;
				}
				
				float correctionFactor =  maxWidth / orig.width;			
				transform.localScale =transform.localScale*correctionFactor;
				
		}
}
