/*
 * Once per second, snaps the object back to height zero whenever its y position is above 1. x and
 * z stay unchanged.
 */
using UnityEngine;

namespace WeekendDrive{
    public class Nazilla_KeepOnFloor : MonoBehaviour {

        #region Methods

        // attach to: nazilla master
        void Start () 
        {
            SetInitialReferences ();
        }

        void Update ()
        {
            KeepNazillaOnFloor ();
        }

        void SetInitialReferences ()
        {
            myTransform = transform;
        }

        void KeepNazillaOnFloor ()
        {
            if (Time.time > nextCheck) {
                nextCheck = Time.time + checkRate;
                // Example: at y 0.8 nothing happens, and at y 1.5 the object moves to y 0.
                // Positions below zero are never corrected.
                if (myTransform.position.y > 1) {
                    Vector3 newPosition = new Vector3 (myTransform.position.x, 0f, myTransform.position.z); 
    
                    myTransform.position = newPosition;
                }
            }
        }
        #endregion

        #region Fields

        Transform myTransform;

        float nextCheck;
        float checkRate = 1;

        #endregion
    }
}
