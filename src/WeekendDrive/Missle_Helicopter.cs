using UnityEngine;
using FENDEVEX;

namespace WeekendDrive{
    public class Missle_Helicopter : MonoBehaviour {

        #region Methods

        // attach to: missle prefab
        void Start () 
        {
            SetInitialReferences ();

            SetSelfDestruct ();

            Propel ();
        }

        /// <summary>
        /// Any collision detonates the missile at its first contact point and removes it.
        /// </summary>
        void OnCollisionEnter (Collision col)
        {
            ExplosionWork (col.contacts [0].point);

            Destroy (gameObject);
        }

        void ExplosionWork (Vector3 explosionPoint)
        {
            // create an explosion
            if (explosion != null) {
                Instantiate (explosion, explosionPoint, Quaternion.identity);
            }

            // create the fire glowy thing
            if (explosionField != null) {
                Instantiate (explosionField, explosionPoint, Quaternion.identity);
            }

            // apply damage to enemies around the explosion types
            hitColliders = Physics.OverlapSphere (explosionPoint, blastRadius, explosionLayers);
            foreach (Collider col in hitColliders) {
                // Zombies are checked first; a collider with both damage components is treated as
                // a zombie.
                if (col.tag == FENDEVEX.GameManager_TagReferences._enemyTag) {
                    // if standard zombie
                    if (col.GetComponent <Enemy_TakeDamage> () != null) {
                        col.GetComponent <Enemy_TakeDamage> ().ProcessDamage (damage);
                    }
                    
                    // if its nazilla
                    else if (col.GetComponent <Nazilla_TakeDamage> () != null) {
                        col.GetComponent <Nazilla_TakeDamage> ().ProcessDamage (damage);
                    }
                }
            }
        }

        void SetInitialReferences ()
        {
            myTransform = transform;
        }

        void Propel ()
        {
            // One impulse at spawn along the missile's forward axis; nothing propels it after
            // that.
            GetComponent <Rigidbody> ().AddForce (myTransform.forward * launchForce, ForceMode.Impulse);
        }

        void SetSelfDestruct ()
        {
            // Missiles that never hit anything are removed after 20 seconds.
            Destroy (gameObject, 20f);
        }

        #endregion

        #region Fields

        public GameObject explosion;
        public GameObject explosionField;

        Transform myTransform;
        public float launchForce = 10000;
        Collider[] hitColliders;
        public float blastRadius; 	                    // this needs to match up with the collider radius that the explosion fire uses
        public float explosionPower;
        public LayerMask explosionLayers;	            // which layers things can be affected by the explosion

        public int damage = 300;

        #endregion
    }
}
