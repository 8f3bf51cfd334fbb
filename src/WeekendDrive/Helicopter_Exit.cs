/*
 * Takes the player out of the helicopter, either on the E key or when the helicopter is destroyed.
 * Update polls the key and raises the master's exit event while the game is unpaused and the
 * player is aboard. One handler is subscribed to both the exit and destroy events. It stops flight
 * control, cancels camera shake, moves the player to exitPoint, swaps the helicopter camera for
 * the player object and clears playerInHelicopter. References are copied from the master in
 * OnEnable, so they must be set on the master before this component is enabled.
 */
using UnityEngine;
using Thinksquirrel.CShake;

namespace WeekendDrive{
    public class Helicopter_Exit : MonoBehaviour {

        #region Methods

        // attach to: helicopter3 master

        void OnEnable () 
        {
            // The master must be cached first, because the two subscriptions below go through it.
            SetInitialReferences ();

            helicopterMaster.EventExitHelicopter += PlayerExitHelicopter;
            helicopterMaster.EventHelicopterDestroy += PlayerExitHelicopter;
        }

        void OnDisable ()
        {
            helicopterMaster.EventExitHelicopter -= PlayerExitHelicopter;
            helicopterMaster.EventHelicopterDestroy -= PlayerExitHelicopter;
        }

        void Update ()
        {
            CheckIfPlayerTryingToExitHelicopter ();
        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();

            helicopterController = helicopterMaster.helicopterController;
            helicopterControlPanel = helicopterMaster.heliControlPanel;
            player = helicopterMaster.player;
            helicopterCamera = helicopterMaster.helicopterCamera;
        }

        void PlayerExitHelicopter () 
        {
            // Once the first exit has cleared the flag, any later exit or destroy event does
            // nothing here.
            if (helicopterMaster.playerInHelicopter) {
                // turn off shake on camera if its on
                player.GetComponent<CameraShake>().CancelShake ();

                // disable the vehicle stuff
                helicopterController.enabled = false;
                helicopterController.EngineForce = 0;
                helicopterControlPanel.enabled = false;

                // deparent the player
                player.transform.parent = null;

                // move player within range of the exit transform
                player.transform.position = exitPoint.position;

                // turn off the helicopter camera
                helicopterCamera.SetActive (false);

                // turn back on the normal player
                player.SetActive (true);
                // The explode component reads this flag 0.1 seconds after a destroy event.
                helicopterMaster.playerInHelicopter = false;
            }
        }

        void CheckIfPlayerTryingToExitHelicopter ()
        {
            if (Time.timeScale > 0 && helicopterMaster.playerInHelicopter) {
                if (Input.GetKeyDown (KeyCode.E)) {
                    helicopterMaster.CallEventExitHelicopter ();
                }
            }
        }
        #endregion

        #region Fields

        Helicopter_Master helicopterMaster;

        HelicopterController helicopterController;
        ControlPanel helicopterControlPanel;
        GameObject player;
        GameObject helicopterCamera;

        /// <summary>
        /// The player is placed exactly at this transform's position. Its rotation is not copied.
        /// </summary>
        public Transform exitPoint;

        #endregion
    }
}
