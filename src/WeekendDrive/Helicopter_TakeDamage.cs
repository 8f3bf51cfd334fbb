/*
 * Forwards damage to the master's deduct-health event. Damage comes from callers of ApplyDamage,
 * or is a fixed 500 on any collision with an object named Nazilla.
 */
using UnityEngine;

namespace WeekendDrive{
    public class Helicopter_TakeDamage : MonoBehaviour {
        #region Methods

        // attach to: helicopter 3 master
        void Start () 
        {
            // The master is looked up in Start, so ApplyDamage or a collision before Start would
            // find it unset.
            SetInitialReferences ();
        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();
        }

        public void ApplyDamage (int dmg)
        {
            helicopterMaster.CallEventHelicopterDeductHealth (dmg);
        }

        void OnCollisionEnter (Collision col)
        {
            // The name must match exactly. 500 is more than the default helicopter health of 300,
            // so one such collision destroys it.
            if (col.transform.name == "Nazilla") {
                helicopterMaster.CallEventHelicopterDeductHealth (500);
            }
        }

        #endregion

        #region Fields

        Helicopter_Master helicopterMaster;

        #endregion
    }
}
