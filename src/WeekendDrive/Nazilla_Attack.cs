/*
 * Turns a gobble attempt into a kill of the current target. The master passes the latest target in
 * through its target-acquired event. Each attempt-gobble event starts an attack coroutine, at most
 * once every 4 seconds. The coroutine waits another 4 seconds, then checks that the target still
 * exists, is within 30 units, and that the animator's base layer is in the Zombie_Eating state. A
 * target with the player tag raises the player-gobbled and game-over events. Any other target
 * raises the friendly-AI event and is destroyed.
 */
using UnityEngine;
using System.Collections;
using FENDEVEX;
using WeekendDrive;

namespace WeekendDrive{

    public class Nazilla_Attack : MonoBehaviour {

        #region Methods

        // attach to: npc master

        void OnEnable () {
            SetInitialReferences ();

            nazillaMasterScript.OnTargetAcquired += SetTarget;
            nazillaMasterScript.OnAttemptGobble += AttemptGobble;
        }

        void OnDisable () {
            nazillaMasterScript.OnTargetAcquired -= SetTarget;
            nazillaMasterScript.OnAttemptGobble -= AttemptGobble;

            // Stopping coroutines here drops any pending attack, so nothing is gobbled after the
            // component is disabled.
            StopAllCoroutines ();
        }

        void OnDestroy ()
        {
            StopAllCoroutines ();
        }

        void SetInitialReferences ()
        {
            myTransform = transform;
            nazillaMasterScript = GetComponent <Nazilla_Master> ();
            // Needs a scene object named exactly GameManager that has a GameManager_Master
            // component.
            gameManagerMaster = GameObject.Find ("GameManager").GetComponent <GameManager_Master> ();
            myAnimator = GetComponent <Animator> ();
        }

        void SetTarget (Transform target)
        {
            targetTransform = target;
        }

        void AttemptGobble () 
        {
            if (Time.time > nextAttack) {
                // Example: attempts at times 1 and 3 start a single attack at 1, resolved at 5.
                // The next attempt after 5 can start another.
                nextAttack = Time.time + attackRate;

                StartCoroutine (Attack ());
            }
        }

        IEnumerator Attack () 
        {
            // Everything is rechecked after the wait, because the target may have moved, changed
            // or been destroyed in the meantime.
            yield return new WaitForSeconds (attackRate);

            if (targetTransform != null) {
                if (Vector3.Distance (myTransform.position, targetTransform.position) <= attackProximity) {
                    
                    // During a transition into Zombie_Eating, the current state is still the old
                    // one, so this check fails until the transition ends.
                    if (myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Zombie_Eating")) {
                        if (targetTransform.tag == FENDEVEX.GameManager_TagReferences._playerTag) {
                            nazillaMasterScript.CallEventPlayerGobbled ();
                            gameManagerMaster.CallEventGameOver ();
                        }
                        
                        else {
                            nazillaMasterScript.CallEventFriendlyAIGobbled ();
                            Destroy (targetTransform.gameObject);
                        }
                    }
                }
            }
        }

        #endregion

        #region Fields

        float nextAttack;
        float attackRate = 4;
        float attackProximity = 30; 					// how close must enemy transform be to player transform
        Nazilla_Master nazillaMasterScript;

        Transform targetTransform;
        Transform myTransform;

        Animator myAnimator;
        GameManager_Master gameManagerMaster;

        #endregion
    }
}
