using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a DCCost: the amount of a paid cost, "0" when free and "-" when not available.
/// </summary>
public class DCCostControl : MonoBehaviour {

	public Text costText;

	public DCCost Cost{
		set{
			DCCost cost = value;
			if(cost == null || cost.type == DCCostType.notAvailable){
				costText.text = "-";
			}else if(cost.type == DCCostType.free){
				costText.text = "0";
			}else{
				costText.text = ((int)cost.amount).ToString("N0");
			}
		}
	}
}
