/*
 * Spawns two copies of the missle prefab whenever the master raises its launch event. Each copy
 * uses the position and rotation of its own launch transform. The weapon input component raises
 * this event on the left mouse button, at most once per second.
 */
using UnityEngine;

namespace WeekendDrive{
    public class Helicopter_LaunchMissle : MonoBehaviour {

        #region Methods

        // attach to: helicopter 3 master

        void OnEnable () 
        {
            SetInitialReferences ();

            // Subscribed in OnEnable and removed in OnDisable, so while this component is disabled
            // a launch event spawns nothing.
            helicopterMaster.EventLaunchMissle += InstantiateMissles;
        }

        void OnDisable ()
        {
            helicopterMaster.EventLaunchMissle -= InstantiateMissles;
        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();
        }

        void InstantiateMissles ()
        {
            Instantiate (missle, launchPosition1.position, launchPosition1.rotation);
            Instantiate (missle, launchPosition2.position, launchPosition2.rotation);
        }

        #endregion

        #region Fields

        public GameObject missle;
        public Transform launchPosition1;
        public Transform launchPosition2;
        Helicopter_Master helicopterMaster;

        #endregion
    }
}
