/*
 * Tracks this object's health, shows it on a UI slider, and runs the defeat sequence when it
 * reaches zero. Damage arrives through the master's deduct-health event. Each hit lowers health,
 * updates the slider and checks two thresholds. Below 5000 the static weak event is raised. At
 * zero or below the handler unsubscribes, the dead event is raised, a death-yell object is
 * spawned, victory is called on the game manager, fireworks are activated and the object explodes,
 * then it is destroyed one second later.
 */
using UnityEngine;
using System.Collections;
using WeekendDrive;
using Exploder;
using UnityEngine.UI;

namespace WeekendDrive{

    public class Nazilla_Health : MonoBehaviour {

        #region Events
        public delegate void HealthHalf ();
        public static event HealthHalf nazillaWeakEvent;
        public delegate void HealthZero ();
        public static event HealthZero nazillaDeadEvent;

        #endregion

        #region Methods

        // attach to: npc master

        void OnEnable () 
        {
            SetInitialReferences ();

            nazillaMasterScript.OnDeductHealth += DeductHealth;
        }

        void OnDisable ()
        {
            nazillaMasterScript.OnDeductHealth -= DeductHealth;
        }

        void Start ()
        {
            // healthbar must be assigned. The slider shows raw health units, 10000 by default.
            healthbar.value = health;
        }

        void Update ()
        {

        }

        void SetInitialReferences ()
        {
            // Needs a scene object named exactly GameManager that has a GameManager_Master
            // component.
            gameManagerMaster = GameObject.Find ("GameManager").GetComponent <FENDEVEX.GameManager_Master> ();
            nazillaMasterScript = GetComponent <Nazilla_Master> ();
        }

        public void DeductHealth (int dmg)
        {
            health -= dmg;

            // Health is not clamped, so an overkill hit leaves it negative. The slider then shows
            // its own minimum.
            healthbar.value = health;

            CheckHealth ();
        }

        void CheckHealth ()
        {
            // Raised once, on the first hit below 5000.
            if (health < 5000 && !isWeak && nazillaWeakEvent != null) {
                // isWeak is only set when someone is subscribed. With no listener, a later hit
                // below 5000 can still raise the event.
                isWeak = true;
                nazillaWeakEvent ();
            }

            if (health <= 0) {
                // Hits arriving before the delayed destroy are no longer counted.
                nazillaMasterScript.OnDeductHealth -= DeductHealth;

                if (nazillaDeadEvent != null) {
                    nazillaDeadEvent ();
                }

                // yell
                Instantiate (deathYell, transform.position, transform.rotation);

                // handle victory
                gameManagerMaster.CallEventVictory ();

                // fireworks
                if (fireworks != null) {
                    // Fireworks stay active after this object is destroyed, unless they are its
                    // children.
                    fireworks.SetActive (true);
                }

                // Destroy is scheduled before Explode, so removal comes one second after the
                // explosion starts.
                DestroyMeImmediate ();
            }
        }

        IEnumerator DestroyMe ()
        {
            Destroy (gameObject, 1);

            yield return new WaitForSeconds (.05f);

            StopAllCoroutines ();
        }

        void DestroyMeImmediate ()
        {
            Destroy (gameObject, 1);

            GetComponent <ExploderObject>().Explode ();
        }

        #endregion 

        #region Fields

        FENDEVEX.GameManager_Master gameManagerMaster;
        Nazilla_Master nazillaMasterScript;

        [SerializeField] Slider healthbar;

        [SerializeField] GameObject fireworks;

        [SerializeField] GameObject deathYell;

        [SerializeField] int health = 10000;

        bool isWeak;

        #endregion
    }
}
