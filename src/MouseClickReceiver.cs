/*
 * Receives MouseClickDispatcher's calls, filters them by serialized flags, and forwards them to
 * delegates set through SetDelegate. Until SetDelegate is called, it forwards them instead as
 * SendMessage calls to components on its GameObject. MouseIn and MouseOver also return the target
 * type that the dispatcher uses for the cursor.
 */
using UnityEngine;
using System;

public class MouseClickReceiver: MonoBehaviour
{
	[SerializeField] private bool isEnterMessageEnable;
	[SerializeField] private bool isStayMessageEnable;
	[SerializeField] private bool isRightClickEnable;
	[SerializeField] private bool isHoldMessageEnable;
	[SerializeField] private int itsTargetType;
	private bool isUseDelegate;
	private Action<int> itsMouseClickSignal;
	private Action itsMouseStaySignal;
	private Action<bool> itsMouseEnterSignal;
	private Action<int> itsMouseHoldSignal;
	
	/// <summary>
	/// The short form passes no stay or hold handler, which switches those messages off.
	/// </summary>
	public void SetDelegate(Action<int> itsClickAction, Action<bool> itsMouseInOut) => SetDelegate(itsClickAction, null, itsMouseInOut, null);

	public void SetDelegate(Action<int> theMouseClickSignal, Action theMouseStaySignal, Action<bool> theMouseEnterSignal, Action<int> theMouseHoldSignal)
	{
		// A null click handler becomes a no-op, so clicks are dropped. A null stay, enter or hold
		// handler instead clears the matching flag and leaves the old delegate field as it was.
		if(theMouseClickSignal == null) {
			itsMouseClickSignal = DummyAction;
		} else {
			itsMouseClickSignal = theMouseClickSignal;
		}
		if(theMouseStaySignal == null) {
			isStayMessageEnable = false;
		} else {
			itsMouseStaySignal = theMouseStaySignal;
		}
		if(theMouseEnterSignal == null) {
			isEnterMessageEnable = false;
		} else {
			itsMouseEnterSignal = theMouseEnterSignal;
		}
		if(theMouseHoldSignal == null) {
			isHoldMessageEnable = false;
		} else {
			itsMouseHoldSignal = theMouseHoldSignal;
		}
		// From here on SendMessage is never used, even for flags that stay on.
		isUseDelegate = true;
	}
	
	public void MouseButton(int theButton)
	{
		// Left click 0 and left double click 10 always pass. Any other code, such as 1 or 11,
		// needs isRightClickEnable.
		switch(theButton) {
		case 0:
		case 10:
			break;
		default:
			if(!isRightClickEnable) {
				return;
			}
			break;
		}
		if(isUseDelegate) {
			itsMouseClickSignal(theButton);
		} else {
			SendMessage("MouseClick", theButton, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public int MouseOver()
	{
		if(isStayMessageEnable) {
			if(isUseDelegate) {
				itsMouseStaySignal();
			} else {
				SendMessage("MouseStay", SendMessageOptions.DontRequireReceiver);
			}
		}
		return itsTargetType;
	}
	public int MouseIn()
	{
		if(isEnterMessageEnable) {
			if(isUseDelegate) {
				itsMouseEnterSignal(true);
			} else {
				SendMessage("MouseEnter", SendMessageOptions.DontRequireReceiver);
			}
		}
		return itsTargetType;
	}
	/// <summary>
	/// Enter and exit share one flag and one delegate, which tells them apart by true and false.
	/// </summary>
	public void MouseOut()
	{
		if(isEnterMessageEnable) {
			if(isUseDelegate) {
				itsMouseEnterSignal(false);
			} else {
				SendMessage("MouseExit", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void MouseHold(int theButton)
	{
		if(isHoldMessageEnable) {
			if(isUseDelegate) {
				itsMouseHoldSignal(theButton);
			} else {
				SendMessage("MouseHold", theButton, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SetTargetType(int theValue)
	{
		itsTargetType = theValue;
	}
	
	public int RefTargetType()
	{
		return itsTargetType;
	}
	
	private void DummyAction(int theValue)
	{
	}
}
