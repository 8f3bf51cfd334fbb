/*
 * Plays voice lines at the NPC's position about the object held in the nazilla field. A line plays
 * once at level start, when Nazilla_Health raises its weak or dead static event, and repeatedly
 * while nazilla is within 50 units. The proximity line plays at most once every 40 seconds, and
 * the first is allowed only after 30 seconds of game time.
 */
using UnityEngine;

namespace WeekendDrive{
    [RequireComponent(typeof(AudioSource))]
    public class NPC_Audio : MonoBehaviour {

        #region Methods

        // attach to: NPC master

        void Start () 
        {

        }

        void OnEnable () 
        {
            SetInitialReferences ();
            // The flag limits the level-start line to one play, even if the component is disabled
            // and enabled again.
            LevelStartVoice ();

            // These events are static and outlive this object, which is why OnDisable removes both
            // handlers.
            Nazilla_Health.nazillaDeadEvent += NazillaDead;
            Nazilla_Health.nazillaWeakEvent += NazillaHealthHalf;
        }

        void OnDisable ()
        {
            Nazilla_Health.nazillaDeadEvent -= NazillaDead;
            Nazilla_Health.nazillaWeakEvent -= NazillaHealthHalf;
        }

        void Update ()
        {
            CheckIfVeryClose ();
        }

        void CheckIfVeryClose ()
        {
            if (nazilla != null) {
                // Example: within 50 units at time 10 nothing plays. At time 31 the line plays and
                // the next is allowed after 71.
                if (Vector3.Distance (myTransform.position, nazilla.position) < checkDistance) {
                    if (Time.time > nextPlay) {
                        AudioSource.PlayClipAtPoint (nazillaReallyCloseVoice, myTransform.position);

                        nextPlay = Time.time + playRate;
                    }
                }
            }
        }

        void PlayGeneralAudioStatements ()
        {

        }

        void NazillaDead ()
        {
            AudioSource.PlayClipAtPoint (nazillaDefeatedVoice, myTransform.position);
        }

        void NazillaHealthHalf ()
        {
            AudioSource.PlayClipAtPoint (nazillaHealthHalfVoice, myTransform.position);
        }
        void SetInitialReferences ()
        {
            myTransform = transform;
        }

        void LevelStartVoice ()
        {
            if (hasPlayedLevelStartVoice == false) {
                AudioSource.PlayClipAtPoint (levelStartVoice, myTransform.position);
                hasPlayedLevelStartVoice = true;
            }
        }
        #endregion

        #region Fields

        [SerializeField] AudioClip levelStartVoice;

        [SerializeField] AudioClip nazillaHealthHalfVoice;
        [SerializeField] AudioClip nazillaDefeatedVoice;
        [SerializeField] AudioClip nazillaReallyCloseVoice;

        [SerializeField] Transform nazilla;
        float checkDistance = 50;
        float playRate = 40;
        float nextPlay = 30f;

        bool hasPlayedLevelStartVoice;

        Transform myTransform;

        #endregion
    }
}
