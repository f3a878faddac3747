/*
 * Drives a part that starts attached to a parent and does not move on its own while attached.
 * Awake derives a sideways speed from its offset to the parent. Once Update finds no parent, the
 * part activates and calls the start delegate once. It then falls 0.15 units per second in world
 * space, drifts sideways with decaying speed and spins.
 */
using UnityEngine;
using System;

public class EnemyMotorS : MonoBehaviour
{
    [SerializeField] private float itsSpinSpeed;

    private Transform itsTransform;
    private Vector3 itsSpeed = new Vector3(0f, -0.15f, 0f);
    private Vector3 itsSpin = Vector3.zero;
    private float itsSpeedX;
    private bool itsActiveFlag;
    private Action itsStartSignal;

    private void Awake()
    {
        itsTransform = transform;
        // The speed is 1.5 times the horizontal offset plus jitter of up to 0.05. A part 0.4 right
        // of its parent starts at about 0.6 outward. A parent must exist at Awake.
        itsSpeedX = (itsTransform.position.x - itsTransform.parent.position.x) * 1.5f
                                                     + UnityEngine.Random.Range(-0.05f, 0.05f);
        itsSpeed.x = itsSpeedX;

        // The spin direction is chosen with even odds.
        itsSpin.z = itsSpinSpeed * (UnityEngine.Random.value < 0.5 ? -1 : 1);
    }

    private void Update()
    {
        if (itsActiveFlag)
        {
            // Inside |x| < 4.5 the speed shrinks about 10% per second; once outside, it becomes
            // zero and stays zero, since later frames keep multiplying zero.
            itsSpeedX = Mathf.Abs(itsTransform.position.x) < 4.5f ?
                                                      itsSpeedX * (1f - 0.1f * Time.deltaTime) : 0f;
            itsSpeed.x = itsSpeedX;
            itsTransform.Translate(itsSpeed * Time.deltaTime, Space.World);
            itsTransform.Rotate(itsSpin * Time.deltaTime);
        }
        else
        {
            if (!itsTransform.parent)
            {
                // Setting the flag first means the start delegate fires only once, so it must be
                // set before the parent disappears.
                itsActiveFlag = true;
                itsStartSignal();
            }
        }
    }

    public void SetDelegate(Action theStartSignal)
    {
        itsStartSignal = theStartSignal;
    }
}
