using UnityEngine;
using System;

/// <summary>
/// A dial from 0 to its maximum, turned by its UpButton and DownButton: a press starts a turn and
/// steps once, holding steps on at a steady rate, and releasing the button ends the turn.
/// </summary>
public class UiDialControll : MonoBehaviour
{
	[SerializeField] private int itsMaxValue;
	[SerializeField] private float itsStepInterval = 0.05f;
	[SerializeField] private float itsPointerRadius = 0.2f;
	private Transform itsPointer;
	private Action itsStartSignal;
	private Action itsStopSignal;
	private Action<int> itsValueSignal;
	private int itsValue;
	private int itsDirection;
	private float itsStepTime;
	private bool isActive = true;

	private void Awake()
	{
		itsPointer = transform.Find("ValuePointer");
		transform.Find("UpButton").GetComponent<MouseClickReceiver>().
			SetDelegate(theButton => StartTurn(+1), null, null, theButton => HoldTurn());
		transform.Find("DownButton").GetComponent<MouseClickReceiver>().
			SetDelegate(theButton => StartTurn(-1), null, null, theButton => HoldTurn());
	}

	private void Update()
	{
		if(itsDirection != 0 && !Input.GetMouseButton(0)) {
			itsDirection = 0;
			itsStopSignal();
		}
	}

	private void StartTurn(int theDirection)
	{
		if(isActive && itsDirection == 0) {
			itsDirection = theDirection;
			itsStartSignal();
			StepValue();
		}
	}

	private void HoldTurn()
	{
		if(itsDirection != 0 && itsStepTime <= Time.time) {
			StepValue();
		}
	}

	private void StepValue()
	{
		itsStepTime = Time.time + itsStepInterval;
		SetValue(Mathf.Clamp(itsValue + itsDirection, 0, itsMaxValue));
		itsValueSignal(itsValue);
	}

	/// <summary>
	/// Sets the value without calling the delegates. The pointer goes round from the lower left at
	/// 0, over the top, to the lower right at the maximum.
	/// </summary>
	public void SetValue(int theValue)
	{
		itsValue = theValue;
		float theAngle = (225f - 270f * itsValue / itsMaxValue) * Mathf.Deg2Rad;
		itsPointer.localPosition = new Vector3(Mathf.Cos(theAngle), Mathf.Sin(theAngle), 0f) * itsPointerRadius;
	}

	public void SetDelegate(Action theStartSignal, Action theStopSignal, Action<int> theValueSignal)
	{
		itsStartSignal = theStartSignal;
		itsStopSignal = theStopSignal;
		itsValueSignal = theValueSignal;
	}

	/// <summary>
	/// While inactive, presses are ignored.
	/// </summary>
	public void SetActive(bool theValue)
	{
		isActive = theValue;
	}
}
