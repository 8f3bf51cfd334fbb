/*
 * Drives a rifle-carrying character that turns toward one assigned target and fires bursts when
 * its rifle points at an enemy. Every 0.05 seconds it turns horizontally toward target. If that
 * target is active and within 400 units, a shot attempt runs at most every 1.2 seconds. A raycast
 * along the rifle's forward axis must hit an object with the enemy tag. A coroutine then fires 1
 * to 4 bullets, 0.2 seconds apart. Each bullet plays a sound and the muzzle flash and spawns the
 * bullet prefab at an offset from bulletOrigin. When there is no target, the aim IK solver falls
 * back to forwardTarget.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

namespace WeekendDrive{
    #region Namespaces

    using System;

    #endregion

    [RequireComponent(typeof(AudioSource))]
    public class NPC_Aim : MonoBehaviour 
    {
        #region Fields

        [SerializeField] private AudioClip machineGunSound;

        [SerializeField] private Transform rifleTransform;                 // reference to weapon transform of the weapon the character's hand is using
        [SerializeField] private Transform target;                         // what the gun should be aiming at currently
    
        [SerializeField] private GameObject bullet;
        [SerializeField] private ParticleSystem muzzleFlash;

        [SerializeField] private Transform forwardTarget;
        Transform myTransform;

        float checkRate = .05f;
        float nextCheck;

        float searchRate = 1f;
        float nextSearch;

        float targetRange = 400;
        float shootRate = 1.2f;
        float nextShoot;

        Animator myAnimator;
        AudioSource myAudio;

        [SerializeField] LayerMask overlapSphereMask;

        [SerializeField] Transform bulletOrigin;
        [SerializeField] Transform nazillaHead;
        /// <summary>
        /// Local offset from bulletOrigin where bullets appear. It goes through TransformPoint, so
        /// it turns and scales with the origin.
        /// </summary>
        public float xAdj, yAdj, zAdj;

        #endregion

        #region CodeCache

        RaycastHit hit;

        #endregion

        #region Methods

        // attach to: rifleman
        void Start () {
            SetInitialValues ();

            SetAimingIdleAnim();
        }
        
        void Update ()
        {
            if (Time.time > nextCheck) {
                // The check runs about 20 times a second at most, whatever the frame rate.
                nextCheck = Time.time + checkRate;
                CheckIfTargetInRange ();
            }
        }

        void SetInitialValues ()
        {
            myAnimator = GetComponentInChildren <Animator> ();
            myTransform = transform;
        }

        void SetAimingIdleAnim ()
        {
            myAnimator.SetInteger ("WeaponType_int", 3);
            myAnimator.SetBool ("Shoot_b", false);
            myAnimator.SetBool ("Reload_b", false);
        }

        void SetShootingAnim ()
        {
            myAnimator.SetInteger ("WeaponType_int", 3);
            myAnimator.SetBool ("Shoot_b", true);
            myAnimator.SetBool ("Reload_b", false);
        }

        void CheckIfTargetInRange ()
        {
            // The character turns even when the target is out of range or inactive.
            LookAtTarget ();

            if (target != null) {
                if (target.gameObject.activeSelf) {
                    // This is a full 3D distance, so height difference counts toward the 400-unit
                    // range.
                    if (Vector3.Distance (myTransform.position, target.position) < targetRange) {
                        CheckIfTargetInSight ();
                    }
                }
            }
        }

        void CheckIfTargetInSight ()
        {
            if (Time.time > nextShoot) {
                // The timer moves even when the raycast misses, so a miss still waits the full 1.2
                // seconds before the next try.
                nextShoot = Time.time + shootRate;

                // The ray starts 1.2 units ahead of the rifle in its local space and follows the
                // rifle's forward axis, not the direction to target. So the aim pose decides what
                // gets hit, up to 400 units away.
                if (Physics.Raycast (rifleTransform.TransformPoint (0, 0, 1.2f), rifleTransform.forward, out hit, targetRange)) {
                    if (hit.transform.tag == FENDEVEX.GameManager_TagReferences._enemyTag) {
                            // A burst of 4 shots lasts 0.8 seconds, shorter than the 1.2-second
                            // shoot rate, so bursts do not overlap.
                            StartCoroutine (FireAway (hit.transform.gameObject));
                        }
                    }
                }
            }
            
            IEnumerator FireAway (GameObject enemy)
            {
                // find out how many times to shoot
                int numberOfShots = UnityEngine.Random.Range (1, 5);

                // With int arguments Random.Range excludes the upper bound, so numberOfShots is 1
                // to 4.
                for (int i = 0; i < numberOfShots; i++) {
                    // The wait comes before each shot, so even the first bullet leaves 0.2 seconds
                    // after the raycast.
                    yield return new WaitForSeconds (intervalBetweenShots);

                    ShootBullet (enemy);
                }
            }

            float intervalBetweenShots = .2f;

            void ShootBullet (GameObject enemy)
            {
                // sound
                AudioSource.PlayClipAtPoint (machineGunSound, myTransform.position, .8f);

                // particle muzzleflash
                if (muzzleFlash != null) {
                    muzzleFlash.Play ();
                }


                // instantiate bullet
                GameObject bulletClone = (GameObject) Instantiate (bullet, bulletOrigin.TransformPoint (xAdj, yAdj, zAdj), Quaternion.identity);

                // Without nazillaHead assigned, the clone's enemyTarget is left as the prefab has
                // it.
                if (nazillaHead != null) {
                    bulletClone.GetComponent <Bullet> ().enemyTarget = nazillaHead.gameObject;
                }
            }

        void LookAtTarget () // single target
        {
            if (target != null) {
                // Using the character's own height keeps the turn in the horizontal plane, so it
                // never tilts up or down.
                Vector3 lookPosition = new Vector3 (target.position.x, myTransform.position.y, target.position.z);

                myTransform.LookAt (lookPosition);

                // While a target exists, the IK solver target is left as it is.
                return;
            }
            else if (GetComponent <AimIK>().solver.target == null) {

                // set the gun to point forward
                GetComponent <AimIK>().solver.target = forwardTarget;
            }
        }

        void SearchForTarget ()
        {
            if (Time.time > nextSearch) {
                nextSearch = Time.time + searchRate;
            }
        }
        #endregion
    }
}
