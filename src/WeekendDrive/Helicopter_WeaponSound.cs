/*
 * Plays the missile launch clip at the helicopter's position each time the master raises its
 * launch event. The gun event gets no sound from this component.
 */
using UnityEngine;

namespace WeekendDrive{
    public class Helicopter_WeaponSound : MonoBehaviour {

        #region Methods

        // attach to: helicopter3 master

        void OnEnable ()
        {
            SetInitialReferences ();

            helicopterMaster.EventLaunchMissle += PlayLaunchMissileSound;
        }

        void OnDisable ()
        {
            helicopterMaster.EventLaunchMissle -= PlayLaunchMissileSound;
        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();

            // Cached once, because the sound handler reads the position on every launch.
            myTransform = transform;
        }

        void PlayLaunchMissileSound ()
        {
            // With no clip assigned, the launch event is ignored here.
            if (launchMissileSound != null) {
                // PlayClipAtPoint makes a temporary audio source at this position, so the sound
                // stays where it started and does not follow the helicopter.
                AudioSource.PlayClipAtPoint (launchMissileSound, myTransform.position, weaponVolume);
            }
        }

        #endregion

        #region Fields

        Helicopter_Master helicopterMaster;

        float weaponVolume = 1;
        Transform myTransform;

        public AudioClip launchMissileSound;

        #endregion
    }
}
