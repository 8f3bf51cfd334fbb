using UnityEngine;
using FENDEVEX;

namespace WeekendDrive{
    /// <summary>
    /// The rifleman's round: flies to the enemyTarget that NPC_Aim gives it and damages the
    /// Enemy-tagged object it hits.
    /// </summary>
    [RequireComponent (typeof (Rigidbody))]
    public class Bullet : MonoBehaviour {

        #region Methods

        // attach to: bullet prefab
        void Start ()
        {
            SetInitialReferences ();

            // Bullets that never hit anything are removed after a few seconds.
            Destroy (gameObject, lifeTime);
        }

        void Update ()
        {
            FlyToTarget ();
        }

        void SetInitialReferences ()
        {
            myTransform = transform;
            myRigidbody = GetComponent <Rigidbody> ();
        }

        void FlyToTarget ()
        {
            // Once the target is gone the bullet keeps its last heading.
            if (enemyTarget != null) {
                myRigidbody.velocity = (enemyTarget.transform.position - myTransform.position).normalized * speed;
            }
        }

        void OnCollisionEnter (Collision col)
        {
            if (col.transform.tag == GameManager_TagReferences._enemyTag) {
                // if standard zombie
                if (col.transform.GetComponent <Enemy_TakeDamage> () != null) {
                    col.transform.GetComponent <Enemy_TakeDamage> ().ProcessDamage (damage);
                }

                // if its nazilla
                else if (col.transform.GetComponent <Nazilla_TakeDamage> () != null) {
                    col.transform.GetComponent <Nazilla_TakeDamage> ().ProcessDamage (damage);
                }
            }

            Destroy (gameObject);
        }

        #endregion

        #region Fields

        public GameObject enemyTarget;

        Transform myTransform;
        Rigidbody myRigidbody;

        public float speed = 400;
        public float lifeTime = 3;
        public int damage = 25;

        #endregion
    }
}
