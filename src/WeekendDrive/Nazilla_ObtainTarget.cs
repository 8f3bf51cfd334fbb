using UnityEngine;
using WeekendDrive;

namespace WeekendDrive{
    public class Nazilla_ObtainTarget : MonoBehaviour {

        #region Methods

        // attach to: npc master
        void Start () 
        {
            SetInitialReferences ();
        }

        void SetInitialReferences ()
        {
            nazillaMasterScript = GetComponent <Nazilla_Master> ();
            myTransform = transform;
        }

		void Update ()
        {
            CheckForClosestTarget ();
        }

        /// <summary>
        /// Every half second the monster picks the closest non-null target within 2000 units.
        /// </summary>
        void CheckForClosestTarget ()
        {
            if (Time.time > nextCheck) {
                nextCheck = Time.time + checkRate;

                // Reset each pass, so the closest target is found from scratch; targets beyond
                // 2000 are never picked.
                referenceDistance = 2000f;

                foreach (Transform target in targets) {

                    if (target != null) {
                        // calculate the distance to the target
                        float distance = Vector3.Distance (myTransform.position, target.position);

                        // with the reference distance, the zombie always keeps the closest target in memory
                        if (distance < referenceDistance) {
                            referenceDistance = distance;
                            // Raised for each closer target found during the scan, so the last
                            // call holds the closest one.
                            nazillaMasterScript.CallEventTargetAcquired (target);
                        }
                    }
                }
            }
        }
        #endregion

        #region Fields
        Nazilla_Master nazillaMasterScript;
        Transform myTransform;

        float nextCheck; 					                            // the time of the next check
        [Tooltip ("Place target Nazilla should pursue here.")]
        [SerializeField] Transform[] targets; 		                                // which target should the enemy pursue
        float referenceDistance = 2000f; 	                            // a memory of which target was closest last time; set high initially
        float checkRate = .5f;
        #endregion
    }
}
