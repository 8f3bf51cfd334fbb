/*
 * Acts as the hub that the helicopter components talk through. Each of them finds this component
 * on the same object, subscribes to its events and raises events through the matching CallEvent
 * methods instead of calling each other. Input raises the exit, missile and gun events. Damage
 * comes in through CallEventHelicopterDeductHealth to the health component, which raises the
 * destroy event that the exit and explode components both handle. The public fields hold the
 * shared player, camera and control references, plus the playerInHelicopter flag that the input,
 * exit and explode code read.
 */
using UnityEngine;
using WeekendDrive;
using Exploder;

namespace WeekendDrive{
    public class Helicopter_Master : MonoBehaviour {

        #region Events

        // Enter
        public delegate void EnterHelicopterEventHandler ();
        public event EnterHelicopterEventHandler EventEnterHelicopter;

        // Exit
        public delegate void ExitHelicopterEventHandler ();
        public event ExitHelicopterEventHandler EventExitHelicopter;

        // LaunchMissle
        public delegate void MissleLaunchEventHandler ();
        public event MissleLaunchEventHandler EventLaunchMissle;

        // FireGun
        public delegate void GunEventHandler ();
        public event GunEventHandler EventFireGun;

        // HelicopterDeductHealth
        public delegate void HelicopterDeductHealthEventHandler (int damage);
        public event HelicopterDeductHealthEventHandler EventDeductHealth;

        // HelicopterDestroy
        public delegate void HelicopterDestroyEventHandler (); 
        public event HelicopterDestroyEventHandler EventHelicopterDestroy;

        #endregion

        #region Methods

        void OnEnable () {
        
        }

        void OnDisable () {
        
        }

        // Use this for initialization
        void Start () {
        
        }
        
        // Update is called once per frame
        void Update () {
        
        }

        void SetInitialReferences () {
        
        }

        public void CallEventEnterHelicopter ()
        {
            // Every CallEvent method checks for null, because invoking an event with no
            // subscribers would throw a NullReferenceException.
            if (EventEnterHelicopter != null) {
                EventEnterHelicopter ();
            }
        }

        public void CallEventExitHelicopter ()
        {
            if (EventExitHelicopter != null) {
                EventExitHelicopter ();
            }
        }

        public void CallEventLaunchMissle ()
        {
            if (EventLaunchMissle != null) {
                EventLaunchMissle ();
            }
        }

        public void CallEventFireGun ()
        {
            if (EventFireGun != null) {
                EventFireGun ();
            }
        }

        /// <summary>
        /// dmg is passed on unchanged. With the health component's default of 300, one call with
        /// 300 or more destroys a helicopter at full health.
        /// </summary>
        public void CallEventHelicopterDeductHealth (int dmg)
        {
            if (EventDeductHealth != null) {
                EventDeductHealth (dmg);
            }
        }

        /// <summary>
        /// Handlers run synchronously in subscription order, so the exit handler has finished
        /// before this call returns.
        /// </summary>
        public void CallEventHelicopterDestroy ()
        {
            if (EventHelicopterDestroy != null) {
                EventHelicopterDestroy ();
            }
        }

        #endregion

        #region Fields

        public GameObject player;
        public GameObject helicopterCamera;

        public HelicopterController helicopterController;
        public ControlPanel heliControlPanel;

        public bool playerInHelicopter;

        #endregion
    }
}
