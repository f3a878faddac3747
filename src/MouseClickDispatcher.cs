/*
 * While active, finds the MouseClickReceiver under the pointer each frame and turns movement and
 * presses into enter, stay, exit, click and hold calls on it. Enabled 2D cameras are tried first
 * with a point raycast, and 3D cameras are tried only when that yields no receiver. The receiver's
 * target type drives the cursor and a type-change callback. SetActive(true) must be called before
 * anything happens, and deactivating sends exit to the current receiver.
 */
using UnityEngine;
using System;

public class MouseClickDispatcher: MonoBehaviour
{
	[SerializeField] private Camera[] itsCamera2D;
	[SerializeField] private Camera[] itsCamera3D;
	[SerializeField] private bool isStayMessageEnable;
	[SerializeField] private bool isHoldMessageEnable;
	[SerializeField] private MouseCursorManager itsMouseCursorManager;
	/// <summary>
	/// Starting at -1 makes SetTargetType(0) in Start count as a change, so the initial cursor and
	/// callback fire.
	/// </summary>
	private int itsTargetType = -1;
	private MouseClickReceiver itsCurrentReceiver;
	private Vector3 itsMousePosition = new Vector3(-1, -1, 0);
	private float itsMouseTime;
	private int itsHoldButton = -1;
	private MouseClickReceiver itsHoldReceiver;
	private int itsCameraCount2D;
	private int itsCameraCount3D;
	private readonly Rect itsUnitRect = new Rect(0f, 0f, 1f, 1f);
	private readonly Vector2 itsZeroVector = Vector2.zero;
	private bool itsStayFlag;
	private bool isActive;
	private Action<int> itsTypeChangeSignal;

	private void Awake()
	{
		if(itsMouseCursorManager is null) itsMouseCursorManager = GetComponent<MouseCursorManager>();
		// A no-op default lets SetTargetType call the signal without a null check.
		itsTypeChangeSignal = DummyDelegate;
		itsCameraCount2D = itsCamera2D.Length;
		itsCameraCount3D = itsCamera3D.Length;
	}
	
	private void Start()
	{
		SetTargetType(0);
	}
	
	private void Update()
	{
		if(isActive) {
			// マウスクリックで反応する対象を検索
			MouseClickReceiver theTarget = null;
			Vector3 theMousePosition = Input.mousePosition;
			int theMouseButton;
			if(0<itsCameraCount2D) {
				for(int i=0; i<itsCameraCount2D; ++i) {
					// Cameras whose viewport does not contain the pointer are skipped. The first
					// 2D collider hit ends the loop even if it has no receiver, and then the
					// target stays null and the 3D pass runs.
					if(itsCamera2D[i].enabled && itsUnitRect.Contains(itsCamera2D[i].ScreenToViewportPoint(theMousePosition))) {
				    	RaycastHit2D theHit = Physics2D.Raycast(itsCamera2D[i].ScreenToWorldPoint(Input.mousePosition), itsZeroVector);
				    	if(theHit.collider) {
				    		theTarget = theHit.collider.GetComponent<MouseClickReceiver>();
				    		break;
				    	}
				    }
				}
			}
			if(!theTarget && 0<itsCameraCount3D) {
				for(int i=0; i<itsCameraCount3D; ++i) {
					RaycastHit theHit;
					// Each ray starts at ScreenToWorldPoint of the pointer with depth 0 and runs
					// up to 30 units along the camera's forward axis.
					if(itsCamera3D[i].enabled && Physics.Raycast(itsCamera3D[i].ScreenToWorldPoint(Input.mousePosition), itsCamera3D[i].transform.forward, out theHit, 30f) && theHit.collider) {
						theTarget = theHit.collider.GetComponent<MouseClickReceiver>();
						break;
					}
				}
			}
			if(theTarget != null) {
				// 該当あり
				if(itsCurrentReceiver) {
					// Moving straight from one receiver to another sends exit to the old one
					// before enter to the new one, and clears the double-click state.
					if(theTarget != itsCurrentReceiver) {
						// 新規に該当
						itsCurrentReceiver.MouseOut();
						itsCurrentReceiver = theTarget;
						SetTargetType(itsCurrentReceiver.MouseIn());
						itsStayFlag = false;
					} else {
						// 該当しているオブジェクトの変更なし
						if(isStayMessageEnable) {
							itsCurrentReceiver.MouseOver();
						}
					}
				} else {
					itsCurrentReceiver = theTarget;
					SetTargetType(itsCurrentReceiver.MouseIn());
					itsStayFlag = false;
				}
				if(Input.GetMouseButtonDown(0)) {
					theMouseButton = 0;
				} else if(Input.GetMouseButtonDown(1)) {
					theMouseButton = 1;
				} else {
					theMouseButton = -1;
				}
				if(0<=theMouseButton) {
					// 何かのボタンを押したとき
					float theMouseTime = Time.time;
					// A press becomes a double click when it comes within 0.5 seconds of the last
					// press, less than 3 pixels away, and the pointer has not left a receiver
					// since. Left 0 then becomes 10 and right 1 becomes 11.
					if(theMouseTime < itsMouseTime + 0.5f && itsStayFlag) {
						if((theMousePosition - itsMousePosition).magnitude < 3f) {
							theMouseButton += 10;
						}
					}
					theTarget.MouseButton(theMouseButton);
					itsMousePosition = theMousePosition;
					itsMouseTime = theMouseTime;
					itsStayFlag = true;
					itsHoldButton = theMouseButton;
					itsHoldReceiver = theTarget;
				} else if(0<=itsHoldButton) {
					// ボタン押下を継続中の時、もう一度通知する
					if(Input.GetMouseButton(itsHoldButton%10)) {
						if(isHoldMessageEnable) {
							itsHoldReceiver.MouseHold(itsHoldButton);
						}
					} else {
						itsHoldButton = -1;
						itsHoldReceiver = null;
					}
				}
				// Re-reading the type each frame lets a receiver's SetTargetType change the cursor
				// while the pointer hovers.
				SetTargetType(itsCurrentReceiver.RefTargetType());
			} else {
				if(itsCurrentReceiver) {
					// 該当解除
					itsCurrentReceiver.MouseOut();
					SetTargetType(0);
					itsCurrentReceiver = null;
					itsStayFlag = false;
				}
				// Holds keep being reported while the pointer is over nothing.
				if(0<=itsHoldButton) {
					// ボタン押下を継続中の時、もう一度通知する
					if(Input.GetMouseButton(itsHoldButton%10)) {
						if(isHoldMessageEnable) {
							itsHoldReceiver.MouseHold(itsHoldButton);
						}
					} else {
						itsHoldButton = -1;
						itsHoldReceiver = null;
					}
				}
			}
		} else if(itsCurrentReceiver) {
			itsCurrentReceiver.MouseOut();
			SetTargetType(0);
			itsCurrentReceiver = null;
		}
	}
	
	private void SetTargetType(int theType)
	{
		// Calls with the current type do nothing, so the cursor manager and callback see only
		// changes.
		if(theType != itsTargetType) {
			itsTargetType = theType;
			itsMouseCursorManager?.SetCursor(itsTargetType);
			itsTypeChangeSignal(itsTargetType);
		}
	}
	
	public int RefTargetType()
	{
		return itsTargetType;
	}

	private void DummyDelegate(int theType)
	{
	}
	
	public void SetTypeChangeDelegate(Action<int> theDelegate)
	{
		itsTypeChangeSignal = theDelegate;
	}
	
	public void SetActive(bool theValue)
	{
		isActive = theValue;
	}
}
