using UnityEngine;

namespace WeekendDrive{
    public class Helicopter_Health : MonoBehaviour {

        #region Methods

        // attach to: helicopter 3 master

        void OnEnable () 
        {
            SetInitialReferences ();

            helicopterMaster.EventDeductHealth += DeductHealth;
        }

        void OnDisable ()
        {
            helicopterMaster.EventDeductHealth -= DeductHealth;
        }

        void SetInitialReferences ()
        {
            helicopterMaster = GetComponent <Helicopter_Master> ();

        }

        /// <summary>
        /// Health is clamped at zero, and the first hit that reaches zero raises the destroy
        /// event; later hits are no longer counted.
        /// </summary>
        void DeductHealth (int damage) 
        {
            health -= damage;

            if (health <= 0) {
                health = 0;
                helicopterMaster.EventDeductHealth -= DeductHealth;

                helicopterMaster.CallEventHelicopterDestroy ();
            }
        }

        #endregion

        #region Fields

        public int health = 300;
        Helicopter_Master helicopterMaster;

        #endregion
    }
}
