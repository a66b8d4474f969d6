/*
 * Checks that UILocalize and DCFontReplace relabel Text components and swap their fonts when
 * Localization.language is set, with no step needed. It also checks that ItemOptionData builds its
 * option text and icon in the active language.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : GameTest
{
	[Fact]
	public void Localization_LanguageSwitchRelabelsSwapsFontsAndOptionTexts()
	{
		Text byKey = null, byText = null;
		Font own = new Font();
		UnityHost.Build(() =>
		{
			byKey = new GameObject("byKey").AddComponent<Text>();
			byKey.resizeTextForBestFit = true;
			byKey.resizeTextMaxSize = 13;
			byKey.font = own;
			byKey.gameObject.AddComponent<UILocalize>().key = "ok";
			byKey.gameObject.AddComponent<DCFontReplace>();
			byText = new GameObject("byText").AddComponent<Text>();
			byText.text = "close";
			byText.font = own;
			byText.fontSize = 20;
			// Without a key, the current text "close" serves as the lookup and becomes "Close".
			byText.gameObject.AddComponent<UILocalize>();
			byText.gameObject.AddComponent<DCFontReplace>();
		});
		UnityHost.Step();
		Assert.Equal("OK", byKey.text);
		Assert.Equal("Close", byText.text);
		// Kept across the language switch so the same object's text can be read again in Korean.
		ItemOptionData range = new ItemOptionData(ItemOptionType.Range, 10);
		Assert.Equal("Range +10%", range.GetOptString());
		Assert.Equal("Bull's-eye shot", new ItemOptionData(ItemOptionType.BullsShot, 3).GetOptString());
		Assert.Equal("", new ItemOptionData(ItemOptionType.None, 3).GetOptString());
		Assert.Null(new ItemOptionData(ItemOptionType.None, 3).GetOptIcon());
		// Option types 1 to 5 map in order to these icon names, while None gives empty text and a
		// null icon.
		string[] icons = { "opt-range", "opt-shake", "opt-arrow", "opt-wind", "opt-bullsEye" };
		for (int i = 0; i < icons.Length; i++)
		{
			Assert.Equal(icons[i], new ItemOptionData((ItemOptionType)(i + 1), 1).GetOptIcon().name);
		}

		Localization.language = "korean";
		Assert.Equal("확인", byKey.text);
		Assert.Equal("닫기", byText.text);
		Assert.Equal("범위 +10%", range.GetOptString());
		// Korean swaps in the unicode font and raises sizes, 20 to 24 and a best-fit maximum of 13
		// to 15. English restores the font and sizes each component had.
		Assert.Same(DataClass.Instance.unicodeFont, byText.font);
		Assert.Equal(24, byText.fontSize);
		Assert.Equal(15, byKey.resizeTextMaxSize);

		Localization.language = "english";
		Assert.Equal("Close", byText.text);
		Assert.Same(own, byText.font);
		Assert.Equal(20, byText.fontSize);
		Assert.Equal(13, byKey.resizeTextMaxSize);
	}
}
