/*
 * Each click the receiver reports flips the assigned sub panel between shown and hidden.
 */
using UnityEngine;

public class SubPanelAction : MonoBehaviour
{
	public GameObject itsSubPanel;

	private void Awake()
	{
		GetComponent <MouseClickReceiver>().
			SetDelegate( SwitchPanel, null, null, null );
	}

	void SwitchPanel( int theButton )
	{
		itsSubPanel.SetActive( !itsSubPanel.activeSelf );
	}
}
