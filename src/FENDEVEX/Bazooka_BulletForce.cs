using UnityEngine;

namespace FENDEVEX
{
	//Only need it on the child bullets, not needed on the master bullet. If it is there it will still work about the bullet won't be seen or used.
	//You can however remove them from the master bullet. Or remove the script directly. Example in Ray Bullet.

	public class Bazooka_BulletForce : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private BazookaBullet_Master bulletMasterScript;							//References this bullet's own master script, which raises only its own hits.

		[SerializeField]
		private float blastForce;												//Determines how much force an explosion will have on objects that are hit by it.
	





		private void Start()
		{
			SetInitialReferences();

			bulletMasterScript.OnHitEnemy += ApplyBlastForce;					//Used to ensure that the last enemy a bullet has hit is checked. 
																				//This may impact performance but it does give a bit more realism.
		}




		private void OnDestroy()
		{
			bulletMasterScript.OnHitEnemy -= ApplyBlastForce;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bulletMasterScript = GetComponent<BazookaBullet_Master>();
		}




		/// <summary>
		/// Runs for every enemy reported by the blast, using the rocket's own position at the time
		/// of the event.
		/// </summary>
		private void ApplyBlastForce(Vector3 hitPosition, Transform hitTransform)
		{
			if(hitTransform.GetComponent<Rigidbody>() != null)						//If the bullet hits something with a rigidbody then 
			{
				Vector3 heading = hitTransform.position - myTransform.position;		//All objects will be pushed back from the impact.
				hitTransform.GetComponent<Rigidbody>().AddForce(heading.normalized * blastForce, ForceMode.Impulse);	//Other ForcedMode types are available. Experiemnt w/ them 
																											//for a full understanding.
			}
		}
}
}
