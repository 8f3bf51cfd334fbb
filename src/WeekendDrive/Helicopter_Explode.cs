/*
 * Blows the helicopter apart with the Exploder component when the master raises its destroy event.
 * The check runs 0.1 seconds later in a coroutine. By then the exit component, if present, has
 * already cleared playerInHelicopter from its own handler on the same event.
 */
using UnityEngine;
using System.Collections;
using Exploder;

namespace WeekendDrive{
    public class Helicopter_Explode : MonoBehaviour {

        #region Methods

        // attach to: Helicopter3 master

        void OnEnable () 
        {
            SetInitialReferences ();

            helicopterMaster.EventHelicopterDestroy += DestroyHelicopter;
        }

        void OnDisable ()
        {
            helicopterMaster.EventHelicopterDestroy -= DestroyHelicopter;
        }

        void Start ()
        {

        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();
        }

        void DestroyHelicopter ()
        {
            StartCoroutine (ExplodeHelicopter ());
        }

        IEnumerator ExplodeHelicopter ()
        {
            yield return new WaitForSeconds (0.1f);

            // If the player still counts as aboard after the delay, the helicopter is left intact.
            if (helicopterMaster.playerInHelicopter == false) {
                GetComponent<ExploderObject>().Explode ();
            }
            StopAllCoroutines ();
        }

        #endregion

        #region Fields

        Helicopter_Master helicopterMaster;

        #endregion
    }
}
