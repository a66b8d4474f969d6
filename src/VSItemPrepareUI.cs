/*
 * Mirrors eight on/off options for versus play, held in SettingData, onto eight tab controls and
 * lets buttons flip them. Enabling the panel refreshes every tab from the stored flags. Each
 * button handler inverts its flag and then refreshes all tabs. Disabling the panel saves the
 * settings, so changes are written only when the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSItemPrepareUI : MonoBehaviour {
	public DCTab toggleWhite, toggleGreen, toggleYellow, toggleBlue, toggleRed, togglePurple, toggleLine, toggleRotate;
	private void OnEnable ()
	{
		UpdateSetting ();
	}
	/// <summary>
	/// Selects tab 0 for a flag above zero and tab 1 otherwise, re-reading all eight flags on every
	/// call.
	/// </summary>
	void UpdateSetting ()
	{
		toggleWhite.TabSelect (SettingData.Instance.vsUseWhite > 0 ? 0 : 1);
		toggleGreen.TabSelect (SettingData.Instance.vsUseGreen > 0 ? 0 : 1);
		toggleYellow.TabSelect (SettingData.Instance.vsUseYellow > 0 ? 0 : 1);
		toggleBlue.TabSelect (SettingData.Instance.vsUseBlue > 0 ? 0 : 1);
		toggleRed.TabSelect (SettingData.Instance.vsUseRed > 0 ? 0 : 1);
		togglePurple.TabSelect (SettingData.Instance.vsUsePurple > 0 ? 0 : 1);
		toggleLine.TabSelect (SettingData.Instance.vsUseLine > 0 ? 0 : 1);
		toggleRotate.TabSelect (SettingData.Instance.vsUseRotate > 0 ? 0 : 1);
	}
	public void ButtonAct_White ()
	{
		// Any positive value becomes 0 and zero or negative becomes 1, so after one press the flag
		// is always 0 or 1.
		SettingData.Instance.vsUseWhite = SettingData.Instance.vsUseWhite > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Green ()
	{
		SettingData.Instance.vsUseGreen = SettingData.Instance.vsUseGreen > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Yellow ()
	{
		SettingData.Instance.vsUseYellow = SettingData.Instance.vsUseYellow > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Blue ()
	{
		SettingData.Instance.vsUseBlue = SettingData.Instance.vsUseBlue > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Red ()
	{
		SettingData.Instance.vsUseRed = SettingData.Instance.vsUseRed > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Purple ()
	{
		SettingData.Instance.vsUsePurple = SettingData.Instance.vsUsePurple > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Line ()
	{
		SettingData.Instance.vsUseLine = SettingData.Instance.vsUseLine > 0 ? 0 : 1;
		UpdateSetting ();
	}
	public void ButtonAct_Rotate ()
	{
		SettingData.Instance.vsUseRotate = SettingData.Instance.vsUseRotate > 0 ? 0 : 1;
		UpdateSetting ();
	}
	private void OnDisable ()
	{
		SettingData.Instance.SaveSetting ();
	}
}
