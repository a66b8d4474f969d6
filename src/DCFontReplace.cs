/*
 * Swaps a UI Text between the font, line spacing and size it had at Awake and a shared unicode
 * font scaled by fontResize, depending on whether Localization.language equals defaultLanCode;
 * OnEnable reapplies the choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCFontReplace : MonoBehaviour {
	
	public string defaultLanCode = "english";
	public float fontResize = 1.2f;
	public float lineSpacing = 1.0f;

	Font defaultFont;
	float defaultSize;
	float defaultLineSpace;
	
	Text lbl = null;
	
	void Awake()
	{
		lbl = gameObject.GetComponent<Text>();
		defaultFont = lbl.font;

		// With best fit on, the best-fit maximum is the size to restore and scale, not fontSize.
		if(lbl.resizeTextForBestFit)
			defaultSize = lbl.resizeTextMaxSize;
		else
			defaultSize = lbl.fontSize;

		defaultLineSpace = lbl.lineSpacing;
	}
	
	void OnEnable()
	{
		OnLocalize();
	}
	
	void OnLocalize()
	{
		if (lbl == null)
		{
			return;
		}
		
		if(Localization.language == defaultLanCode)
		{
			//replace default font
			if(defaultFont != null)
			{
				lbl.font = defaultFont;
				lbl.lineSpacing = defaultLineSpace;

				if(lbl.resizeTextForBestFit)
					lbl.resizeTextMaxSize = Mathf.FloorToInt(defaultSize);
				else
					lbl.fontSize = Mathf.FloorToInt(defaultSize);
			}
		}else
		{
			//replace unicode font
			if(DataClass.Instance != null)
			{
				lbl.font = DataClass.Instance.unicodeFont;
				lbl.lineSpacing = lineSpacing;

				// Sizes come from the Awake value, so switching again doesn't compound: 25 with
				// fontResize 1.2 gives 30 every time.
				if(lbl.resizeTextForBestFit)
					lbl.resizeTextMaxSize = Mathf.FloorToInt(defaultSize * fontResize);
				else
					lbl.fontSize = Mathf.FloorToInt(defaultSize * fontResize);
			}
		}
	}
}
