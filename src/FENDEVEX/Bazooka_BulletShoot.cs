using UnityEngine;
using System.Collections.Generic;

namespace FENDEVEX
{
	[RequireComponent (typeof(BoxCollider))]						//The box collider is what the collisions are checked by. The Rigidbody makes sure gravity acts upon the projectile
	[RequireComponent (typeof(Rigidbody))]							//You can use other colliders for this, just remove the required component and it will work.
	public class Bazooka_BulletShoot : MonoBehaviour
	{
		private Transform myTransform;
		private Bazooka_Master bazookaMasterScript;					//References the master script so events can be called.
		private BoxCollider myBoxCollider;							//References the attached BoxCollider.
		private Rigidbody myRigidbody;								//References the attached Rigidbody.
		private bool isUsed;										//This is to check if the bullet is in play or not. Firaing and checking for damage will not occur until this is true.
		private bool hasStruck;										//Used to ensure only one enemy is hit and removed at a time.




		private RaycastHit hit;										//This is the structure that the raycast from the middle of the box collider checks for collisions.
		private Collider[] hitColliders;							//Very much like the raycast, except this forms a sphere around the bullet to check for collisions.
	
		[SerializeField]
		private float propulsionForce;								//This is the force that is applied when the bullet is launched, it is what makes it shoot forward.

		[SerializeField]
		private float blastRadius;									//How far away from the projectile the bullet will check for any enemies that are near the explosion.

		[SerializeField]
		private List<string> hitTagList = new List<string>();		//This allows other object tags to be checked. Can add more if desired.




		private void Start()
		{
			SetInitialReferences();

			bazookaMasterScript.OnPlayerInputBazooka += AttemptLaunch;
		}




		private void OnDestroy()
		{
			bazookaMasterScript.OnPlayerInputBazooka -= AttemptLaunch;
		}




		private void Update()
		{
		}




		private void SetInitialReferences()
		{
			myTransform = transform;										//References this object's transform.
			bazookaMasterScript = myTransform.parent.GetComponent<Bazooka_Master>();	//References the gun's master script.
			myBoxCollider = GetComponent<BoxCollider>();					//References the attached box collider.
			myRigidbody = GetComponent<Rigidbody>();						//References the attached rigidbody.

			// While held, the collider is off and the body kinematic, so the rocket neither falls
			// nor collides with the player.
			myBoxCollider.enabled = false;									//While it is in flight we use a Rigidbody to move the bullet. But forces must be added to each bullet to do this.
																			//So we don't want an empty Box Collider flying round the map.
																			//isKinematic fixes the box collider issue
																			//enabled = false fixes the issue of the rigidbody being used.

			myRigidbody.isKinematic = true;
		}




		private void AttemptLaunch()
		{
			// A rocket already in flight ignores later shots, because it still listens to the same
			// master.
			if(isUsed == false)
			{
				isUsed = true;						//Here so that hit detection only occurs with active bullets.
				// Detached first, so the impulse moves a free body and gun movement no longer
				// carries it.
				myTransform.parent = null;			//Wiping the heirarchy, don't need to carry this bullet with you, need to work independently.

				myBoxCollider.enabled = true;
				myRigidbody.isKinematic = false;
				// Zeroing the velocity first makes the launch speed propulsionForce / mass every
				// time. For example, force 20 and mass 2 give 10 units/s.
				myRigidbody.velocity = Vector3.zero;	//This removed the issue of the bullet retaining velocity between shots which causes it to be drunk sometimes.
				myRigidbody.AddForce(myTransform.forward * propulsionForce, ForceMode.Impulse);	//This is what actually applies the force that moves the bullet forward.
																								//Four types of ForceModes available. See scripting reference.
				GetComponent<BazookaBullet_Master>().CallEventBulletLaunched();					//This is to be sure the bullet takes priority in the view to fix an issue in Bazooka_BulletLayers.
			}
		}





		private void OnCollisionEnter(Collision col)
		{	
			// Only the first collision after launch counts. Later contacts are ignored.
			if(isUsed && !hasStruck)												//Used to enable hit detection and ensure the enemy dies.
			{
				hasStruck = true;

				GetComponent<BazookaBullet_Master>().CallEventHitDefault(col.contacts[0].point, col.transform);		//This is so the particle and sound effects can be triggered.


				// The sphere is centred on the first contact point and includes the collider hit
				// directly. An enemy with several colliders is reported once.
				hitColliders = Physics.OverlapSphere(col.contacts[0].point, blastRadius);
				List<Transform> enemiesHit = new List<Transform>();
				foreach (Collider hits in hitColliders) 
				{
					if(hits.transform.CompareTag(GameManager_TagReferences._enemyTag) && !enemiesHit.Contains(hits.transform))
					{
						enemiesHit.Add(hits.transform);
						GetComponent<BazookaBullet_Master>().CallEventHitEnemy(col.contacts[0].point, hits.transform);
					}
				}

				// The rocket remains for 2 s after impact, hidden by Bazooka_BulletRenderer,
				// before it is removed.
				Destroy(gameObject, 2f);
			}


		}
}
}
