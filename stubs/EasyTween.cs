// Stand-in for the EasyTween UI tween package: no tween is drawn; opening shows the panel at once and
// closing hides it.
using System.Collections;
using UnityEngine;

public class EasyTween : MonoBehaviour
{
	public GameObject panel;

	/// <summary>Opens a closed panel and closes an open one.</summary>
	public void OpenCloseObjectAnimation () { panel.SetActive (!panel.activeSelf); }
}

public class ActivateOnEnable : MonoBehaviour
{
	IEnumerator PlayTween ()
	{
		GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		yield break;
	}
}
