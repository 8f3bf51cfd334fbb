/*
 * Serves as the event hub that the Nazilla_ components on this object talk through. The
 * RequireComponent attributes make Unity add the target, pursue, health, step, animation, sound
 * and attack components along with this one, so each can find the master with GetComponent. Every
 * CallEvent method raises its event only when a handler is subscribed. Targets reach the attack
 * component through the target-acquired event, and gobble attempts through the attempt-gobble
 * event. Damage reaches the health component through the deduct-health event.
 */
using UnityEngine;
using WeekendDrive;

namespace WeekendDrive{
    [RequireComponent (typeof (Nazilla_ObtainTarget))]
    [RequireComponent (typeof (Nazilla_Pursue))]
    [RequireComponent (typeof (Nazilla_Health))]
    [RequireComponent (typeof (Nazilla_OnStep))]
    [RequireComponent (typeof (Nazilla_Animation))]
    [RequireComponent (typeof (Nazilla_Sounds))]
    [RequireComponent (typeof (Nazilla_Attack))]
    public class Nazilla_Master : MonoBehaviour {

        #region Events

        public delegate void PlayerGobbled ();
        public event PlayerGobbled OnPlayerGobbled;

        public delegate void FriendlyAIGobbled ();
        public event FriendlyAIGobbled OnFriendlyAIGobbled;

        public delegate void TargetAcquired (Transform target);
        /// <summary>
        /// The target finder can raise this several times in one check, once for each closer target
        /// found. The last call carries the nearest target.
        /// </summary>
        public event TargetAcquired OnTargetAcquired;

        public delegate void AttemptGobble ();
        public event AttemptGobble OnAttemptGobble;

        public delegate void NearTarget (bool isNear);
        public event NearTarget OnNearTarget;

        public delegate void DeductHealth (int damage);
        public event DeductHealth OnDeductHealth;

        public delegate void SpitEventHandler ();
        public event SpitEventHandler EventSpit;

        public void CallEventPlayerGobbled ()
        {
            if (OnPlayerGobbled != null) {
                OnPlayerGobbled ();
            }
        }

        public void CallEventFriendlyAIGobbled ()
        {
            if (OnFriendlyAIGobbled != null) {
                OnFriendlyAIGobbled ();
            }
        }

        public void CallEventTargetAcquired (Transform target)
        {
            if (OnTargetAcquired != null) {
                OnTargetAcquired (target);
            }
        }

        public void CallEventAttemptGobble ()
        {
            if (OnAttemptGobble != null) {
                OnAttemptGobble ();
            }
        }

        public void CallEventNearTarget (bool isNear)
        {
            if (OnNearTarget != null) {
                OnNearTarget (isNear);
            }
        }

        public void CallEventDeductHealth (int damage)
        {
            if (OnDeductHealth != null) {
                // Health unsubscribes itself at zero, so later damage calls reach no health
                // handler.
                OnDeductHealth (damage);
            }
        }

        public void CallEventSpit ()
        {
            if (EventSpit != null) {
                EventSpit ();
            }
        }

        #endregion
    }
}
