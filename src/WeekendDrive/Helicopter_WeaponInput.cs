/*
 * Turns held mouse buttons into rate-limited weapon events on the master. The left button raises
 * the launch-missile event and the right button the gun event. Both fire only while the game is
 * unpaused and the player is in the helicopter. Each button keeps its own next-allowed time, so
 * the two fire independently.
 */
using UnityEngine;
using WeekendDrive;
using FENDEVEX;

namespace WeekendDrive{
    public class Helicopter_WeaponInput : MonoBehaviour {

        #region Methods

        // attach to: helicopter 3 master

        void Start () 
        {
            SetInitialReferences ();
        }

        void Update ()
        {
            CheckForPrimaryFireRequest ();
            CheckForSecondaryFireRequest ();
        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();
        }

        void CheckForPrimaryFireRequest ()
        {
            if (Input.GetKey (KeyCode.Mouse0)) {
                if (Time.timeScale > 0) {
                    if (Time.time > nextPrimaryFire) { // this prevents continuous firing when mouse button held down
                        if (helicopterMaster.playerInHelicopter) {
                            // Example: holding the left button from time 10.0 fires at 10.0, then
                            // on the first frame after 11.0. The timer only moves when a shot is
                            // actually fired.
                            nextPrimaryFire = Time.time + primaryFireRate;

                            helicopterMaster.CallEventLaunchMissle ();
                        }
                    }
                }
            }
        }

        void CheckForSecondaryFireRequest ()
        {
            if (Input.GetKey (KeyCode.Mouse1)) {
                if (Time.timeScale > 0) {
                    if (Time.time > nextSecondaryFire) { // this prevents continuous firing when mouse button held down
                        if (helicopterMaster.playerInHelicopter) {
                            // The gun fires twice as often as missiles, every 0.5 seconds while
                            // held.
                            nextSecondaryFire = Time.time + secondaryFireRate;

                            helicopterMaster.CallEventFireGun ();
                        }
                    }
                }
            }
        }

        #endregion

        #region Fields 

        Helicopter_Master helicopterMaster;

        float nextPrimaryFire;
        float nextSecondaryFire;
        float primaryFireRate = 1; 
        float secondaryFireRate = .5f;

        #endregion
    }
}
