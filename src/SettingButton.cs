/*
 * Opens the settings pop-up when its button is clicked, and listens for the click only while the
 * component is enabled.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour
{
	public UIButton Setting;

	public void OnEnable()
	{
		Setting.onClick.AddListener(OpenSettingView);
	}

	public void OnDisable()
	{
		Setting.onClick.RemoveListener(OpenSettingView);
	}

	public void OpenSettingView()
	{
		MonoSingleton<PopWindowManager>.Instance.OpenWindow<Pop_Setting>(PopWindowName.Pop_Setting);
	}
}
