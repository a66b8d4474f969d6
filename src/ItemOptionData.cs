/*
 * Pairs an item option type with an amount held as an ObscuredInt, and turns the pair into a
 * localized description and an icon for display.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

[Serializable]
public class ItemOptionData {
    public ItemOptionType optionType;
    public ObscuredInt amount;

    public ItemOptionData(ItemOptionType type, int amt) {
        optionType = type;
        amount = amt;
    }

    /// <summary>
    /// The localization key is opt_ followed by the enum name, so Range reads opt_Range and the
    /// amount fills the first format placeholder. BullsShot is formatted with no amount. None and
    /// any unlisted type give an empty string.
    /// </summary>
    public string GetOptString() {
        switch (optionType) {
            case ItemOptionType.None:
                return string.Empty;
            case ItemOptionType.Range:
                return string.Format(Localization.Get("opt_" + optionType), amount.ToString());
            case ItemOptionType.ShakeDecrease:
                return string.Format(Localization.Get("opt_" + optionType), amount.ToString());
            case ItemOptionType.ExtendArrow:
                return string.Format(Localization.Get("opt_" + optionType), amount.ToString());
            case ItemOptionType.WindDecrease:
                return string.Format(Localization.Get("opt_" + optionType), amount.ToString());
            case ItemOptionType.BullsShot:
                return string.Format(Localization.Get("opt_" + optionType));
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Each listed type maps to a fixed sprite name in SpriteProvider. None and unlisted types
    /// return null, so callers must handle a missing icon.
    /// </summary>
    public Sprite GetOptIcon() {
        switch (optionType) {
            case ItemOptionType.None:
                return null;
            case ItemOptionType.Range:
                return SpriteProvider.Instance.GetSprite("opt-range");
            case ItemOptionType.ShakeDecrease:
                return SpriteProvider.Instance.GetSprite("opt-shake");
            case ItemOptionType.ExtendArrow:
                return SpriteProvider.Instance.GetSprite("opt-arrow");
            case ItemOptionType.WindDecrease:
                return SpriteProvider.Instance.GetSprite("opt-wind");
            case ItemOptionType.BullsShot:
                return SpriteProvider.Instance.GetSprite("opt-bullsEye");
            default:
                return null;
        }
    }
}
