/*
 * Forwards Unity's particle-collision and 2D trigger-enter callbacks to three actions supplied
 * through SetDelegate, which must be called before the first collision reaches this object.
 */
using System;
using UnityEngine;

public class DamageDetector : MonoBehaviour
{
    private Action itsHitSignal;
    private Action itsCrashSignal;
    private Action itsInvasionSignal;

    public void SetDelegate(Action theHitSignal, Action theCrashSignal, Action theInvasionSignal)
    {
        itsHitSignal = theHitSignal;
        itsCrashSignal = theCrashSignal;
        itsInvasionSignal = theInvasionSignal;
    }

    void OnParticleCollision()
    {
        itsHitSignal();
    }

    void OnTriggerEnter2D(Collider2D theTarget)
    {
        // Only the other collider's layer decides the outcome: layer 10 counts as invasion, and
        // every other layer as a crash.
        if(theTarget.gameObject.layer == 10)
        {
            itsInvasionSignal();
        }
        else
        {
            itsCrashSignal();
        }
    }
}
