/*
 * Copies the master's near-target event into the Animator's IsNearTarget bool, so the animator
 * controller decides how the gobble shows.
 */
using UnityEngine;
using WeekendDrive;

namespace WeekendDrive{
    public class Nazilla_Animation : MonoBehaviour {

        #region Methods

        // attach to: npc master

        void OnEnable () 
        {
            SetInitialReferences ();

            nazillaMasterScript.OnNearTarget += SetGobbleAnimation;
        }

        void OnDisable ()
        {
            nazillaMasterScript.OnNearTarget -= SetGobbleAnimation;
        }

        void SetInitialReferences ()
        {
            // The Animator must be on this same object, because GetComponent does not search
            // children.
            myAnimator = GetComponent <Animator> ();
            nazillaMasterScript = GetComponent <Nazilla_Master> ();
        }

        void SetGobbleAnimation (bool isNear)
        {
            myAnimator.SetBool ("IsNearTarget", isNear);
        }

        #endregion

        #region Fields

        Animator myAnimator;
        Nazilla_Master nazillaMasterScript;

        #endregion
    }
}
