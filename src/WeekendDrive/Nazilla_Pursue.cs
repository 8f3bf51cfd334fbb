using UnityEngine;

namespace WeekendDrive{
    /// <summary>
    /// Walks the monster toward the target it acquired and tells the master when the target comes
    /// within reach or leaves it; while within reach it attempts a gobble every frame.
    /// </summary>
    public class Nazilla_Pursue : MonoBehaviour {

        #region Methods

        // attach to: npc master

        void OnEnable ()
        {
            SetInitialReferences ();

            nazillaMasterScript.OnTargetAcquired += SetTarget;
        }

        void OnDisable ()
        {
            nazillaMasterScript.OnTargetAcquired -= SetTarget;
        }

        void Update ()
        {
            PursueTarget ();
        }

        void SetInitialReferences ()
        {
            myTransform = transform;
            nazillaMasterScript = GetComponent <Nazilla_Master> ();
        }

        void SetTarget (Transform target)
        {
            targetTransform = target;
        }

        void PursueTarget ()
        {
            // A destroyed target counts as out of reach until the next one is acquired.
            bool isNear = targetTransform != null && Vector3.Distance (myTransform.position, targetTransform.position) <= reach;

            if (targetTransform != null && !isNear) {
                // The height is followed too; Nazilla_KeepOnFloor puts the monster back down.
                Vector3 direction = (targetTransform.position - myTransform.position).normalized;
                myTransform.position = myTransform.position + direction * speed * Time.deltaTime;
            }

            if (isNear != isNearTarget) {
                isNearTarget = isNear;
                nazillaMasterScript.CallEventNearTarget (isNearTarget);
            }

            if (isNearTarget) {
                nazillaMasterScript.CallEventAttemptGobble ();
            }
        }

        #endregion

        #region Fields

        Nazilla_Master nazillaMasterScript;
        Transform myTransform;
        Transform targetTransform;
        bool isNearTarget;

        [SerializeField] float speed = 10;                  // units a second
        [SerializeField] float reach = 25;                  // pivot to pivot, within the attack's 30

        #endregion
    }
}
