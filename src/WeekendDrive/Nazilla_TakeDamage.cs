using UnityEngine;

namespace WeekendDrive{
    /// <summary>
    /// Passes damage from weapons on to the master, where Nazilla_Health deducts it.
    /// </summary>
    public class Nazilla_TakeDamage : MonoBehaviour {

        #region Methods

        // attach to: nazilla master
        void Start ()
        {
            SetInitialReferences ();
        }

        void SetInitialReferences ()
        {
            nazillaMasterScript = GetComponent <Nazilla_Master> ();
        }

        public void ProcessDamage (int damage)
        {
            nazillaMasterScript.CallEventDeductHealth (damage);
        }

        #endregion

        #region Fields

        Nazilla_Master nazillaMasterScript;

        #endregion
    }
}
