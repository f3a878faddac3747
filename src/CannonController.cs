/*
 * Drives the player's cannon. After a delay it rises into place, lets the player move it sideways,
 * and fires three particle emitters with a looping sound while a button is held. It sinks again
 * when Withdraw is called. A phase field runs INIT, then READY and FIRE back and forth, then
 * WITHDRAW and CLOSE. The two coroutines own the vertical moves, while Update reads input only in
 * READY and FIRE. A power value drains while firing and refills while ready. It is written into
 * each emitter's start lifetime and shown as a percentage whenever it changes.
 */
using UnityEngine;
using System.Collections;

public class CannonController : MonoBehaviour
{
    [SerializeField] private GameObject itsBeamDisplay;
    [SerializeField] private NumberDisplay itsBeamNumber;

    private Transform itsTransform;
    private ParticleSystem itsEmitter1;
    private ParticleSystem itsEmitter2;
    private ParticleSystem itsEmitter3;
    /// <summary>
    /// MainModule is a struct that forwards to its particle system, so setting properties on these
    /// cached copies still changes the emitters.
    /// </summary>
    private ParticleSystem.MainModule itsMainModule1;
    private ParticleSystem.MainModule itsMainModule2;
    private ParticleSystem.MainModule itsMainModule3;
    private LoopAudio itsLoopAudio;
    /// <summary>
    /// Multiplies particle start lifetime, so lower power makes particles die sooner; it stays
    /// between 0.01 and 1.25 while the cannon is up.
    /// </summary>
    private float itsPower;
    /// <summary>
    /// Set whenever power changes, so Update rewrites the number display only on those frames.
    /// </summary>
    private bool itsDisplayFlag;

    private enum enumCannonPhase {
        INIT,
        READY,
        FIRE,
        WITHDRAW,
        CLOSE
    };
    /// <summary>
    /// Starts as INIT, the first enum value, so Update ignores input until OpeningSequence finishes
    /// the rise.
    /// </summary>
    private enumCannonPhase itsPhase;

    void Awake()
    {
        itsTransform = transform;
        itsEmitter1 = itsTransform.Find("CannonEmitter1").GetComponent<ParticleSystem>();
        itsEmitter2 = itsTransform.Find("CannonEmitter2").GetComponent<ParticleSystem>();
        itsEmitter3 = itsTransform.Find("CannonEmitter3").GetComponent<ParticleSystem>();
        itsMainModule1 = itsEmitter1.main;
        itsMainModule2 = itsEmitter2.main;
        itsMainModule3 = itsEmitter3.main;
        itsLoopAudio = itsTransform.GetComponent<LoopAudio>();
    }

    void Start()
    {
        StartCoroutine(OpeningSequence());
    }

    private IEnumerator OpeningSequence()
    {
        Vector3 thePosition = itsTransform.localPosition;
        float thePositionY = thePosition.y;

        // The sprite appears after 1.2 s; the extra null yield starts the rise on the following
        // frame.
        yield return new WaitForSeconds(1.2f);

        GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetCannon();

        yield return null;

        while (itsPhase == enumCannonPhase.INIT)
        {
            // Rises 2 units per second and snaps to exactly -0.15 on passing it; from -0.65 the
            // rise takes about 0.25 s.
            thePositionY += 2f * Time.deltaTime;
            if (-0.15f < thePositionY)
            {
                thePosition.y = -0.15f;
                itsTransform.localPosition = thePosition;
                itsPhase = enumCannonPhase.READY;
            }
            else
            {
                thePosition.y = thePositionY;
                itsTransform.localPosition = thePosition;
            }
            yield return null;
        }

        // Power starts full, which the display shows as 125.
        itsPower = 1.25f;
        itsDisplayFlag = true;
        itsBeamDisplay.SetActive(true);
    }

    void Update()
    {
        switch (itsPhase)
        {
        case enumCannonPhase.READY:
            // Firing can start only while "Void" is not held, but only releasing "Fire" stops it,
            // so pressing Void during a burst has no effect.
            if (Input.GetButton("Fire") && !Input.GetButton("Void"))
            {
                itsPhase = enumCannonPhase.FIRE;
                itsLoopAudio.PlayAudio(0.1f);
                itsEmitter1.Play();
                itsEmitter2.Play();
                itsEmitter3.Play();
            }
            // MoveCannon runs in both READY and FIRE, so the cannon can move while firing.
            MoveCannon();
            break;
        case enumCannonPhase.FIRE:
            if (!Input.GetButton("Fire"))
            {
                itsPhase = enumCannonPhase.READY;
                itsLoopAudio.StopAudio(0.1f);
                itsEmitter1.Stop();
                itsEmitter2.Stop();
                itsEmitter3.Stop();
            }
            MoveCannon();
            break;
        }

        if (itsPhase == enumCannonPhase.FIRE)
        {
            // Once power reaches the 0.01 floor, firing continues but the multipliers and display
            // are no longer rewritten.
            if (0.01f < itsPower)
            {
                // Drains 0.05 per second: from 1.25, about 24.8 s of continuous fire reaches 0.01,
                // which the display shows as 1.
                itsPower = Mathf.Max(itsPower - 0.05f * Time.deltaTime, 0.01f);
                itsMainModule1.startLifetimeMultiplier = itsPower;
                itsMainModule2.startLifetimeMultiplier = itsPower;
                itsMainModule3.startLifetimeMultiplier = itsPower;
                itsDisplayFlag = true;
            }
        }
        else if (itsPhase == enumCannonPhase.READY && itsPower < 1.25)
        {
            // Refills 0.1 per second up to 1.25, so recovering from 0.01 takes about 12.4 s.
            itsPower = Mathf.Min(itsPower + 0.1f * Time.deltaTime, 1.25f);
            itsMainModule1.startLifetimeMultiplier = itsPower;
            itsMainModule2.startLifetimeMultiplier = itsPower;
            itsMainModule3.startLifetimeMultiplier = itsPower;
            itsDisplayFlag = true;
        }

        if (itsDisplayFlag)
        {
            // Shows power as a rounded percentage: 0.847 becomes 85.
            itsBeamNumber.SetValue(Mathf.RoundToInt(itsPower * 100));
            itsDisplayFlag = false;
        }
    }

    /// <summary>
    /// Left wins when both buttons are held. The cannon moves 0.95 units per second and is clamped
    /// to x between -3.8 and 3.8. At a limit, the position is no longer written.
    /// </summary>
    private void MoveCannon()
    {
        Vector3 thePosition = itsTransform.localPosition;
        float thePositionX = thePosition.x;
        if (Input.GetButton("Left"))
        {
            if (-3.8f < thePositionX)
            {
                thePositionX -= 0.95f * Time.deltaTime;
                if (thePositionX < -3.8f)
                {
                    thePositionX = -3.8f;
                }
                thePosition.x = thePositionX;
                itsTransform.localPosition = thePosition;
            }
        }
        else if (Input.GetButton("Right"))
        {
            if (thePositionX < 3.8f)
            {
                thePositionX += 0.95f * Time.deltaTime;
                if (3.8f < thePositionX)
                {
                    thePositionX = 3.8f;
                }
                thePosition.x = thePositionX;
                itsTransform.localPosition = thePosition;
            }
        }
    }


    /// <summary>
    /// If the cannon is firing, it is first stopped and returned to READY, so the same call can
    /// then move it to WITHDRAW. In INIT, WITHDRAW or CLOSE, the call does nothing, so a withdraw
    /// during the opening rise is ignored.
    /// </summary>
    public void Withdraw()
    {
        if (itsPhase == enumCannonPhase.FIRE)
        {
            itsPhase = enumCannonPhase.READY;
            itsLoopAudio.StopAudio(0.1f);
            itsEmitter1.Stop();
            itsEmitter2.Stop();
            itsEmitter3.Stop();
        }
        if (itsPhase == enumCannonPhase.READY)
        {
            itsPhase = enumCannonPhase.WITHDRAW;
            StartCoroutine(WithdrawSequence());
        }
    }

    private IEnumerator WithdrawSequence()
    {
        Vector3 thePosition = itsTransform.localPosition;
        float thePositionY = thePosition.y;

        yield return new WaitForSeconds(0.1f);
        // Update neither refills nor redraws power in WITHDRAW or CLOSE, so this zero is never
        // shown; the display is hidden instead.
        itsPower = 0f;
        itsBeamDisplay.SetActive(false);

        while (itsPhase == enumCannonPhase.WITHDRAW)
        {
            // Sinks 2 units per second and stops at -0.65 in CLOSE, where Update does nothing
            // further.
            thePositionY -= 2f * Time.deltaTime;
            if (thePositionY < -0.65)
            {
                thePosition.y = -0.65f;
                itsTransform.localPosition = thePosition;
                itsPhase = enumCannonPhase.CLOSE;
            }
            else
            {
                thePosition.y = thePositionY;
                itsTransform.localPosition = thePosition;
            }
            yield return null;
        }
    }
}
