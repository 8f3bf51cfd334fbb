using UnityEngine;

namespace FENDEVEX
{
	//Only need it on the child bullets, not needed on the master bullet. If it is there it will still work about the bullet won't be seen or used.
	//You can however remove them from the master bullet. Or remove the script directly. Example in Ray Bullet.

	public class Bazooka_BulletForce : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private Bazooka_Master bazookaMasterScript;								//References the master script of the gun that is being used.

		[SerializeField]
		private float blastForce;												//Determines how much force an explosion will have on objects that are hit by it.
	





		private void Start()
		{
			SetInitialReferences();

			bazookaMasterScript.OnHitEnemy += ApplyBlastForce;					//Used to ensure that the last enemy a bullet has hit is checked. 
																				//This may impact performance but it does give a bit more realism.
		}




		private void OnDestroy()
		{
			bazookaMasterScript.OnHitEnemy -= ApplyBlastForce;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bazookaMasterScript = myTransform.parent.GetComponent<Bazooka_Master>();
		}




		/// <summary>
		/// Runs for every enemy collider reported by the blast, using the rocket's own position at
		/// the time of the event.
		/// </summary>
		private void ApplyBlastForce(Vector3 hitPosition, Transform hitTransform)
		{
			if(hitTransform.GetComponent<Rigidbody>() != null)						//If the bullet hits something with a rigidbody then 
			{
				// The heading is not normalised, so the push grows with distance from the rocket
				// to the target's pivot. For example, 2 units away with blastForce 10 gives an
				// impulse of magnitude 20.
				Vector3 heading = hitTransform.position - myTransform.position;		//All objects will be pushed back from the impact.
				hitTransform.GetComponent<Rigidbody>().AddForce(heading * blastForce, ForceMode.Impulse);	//Other ForcedMode types are available. Experiemnt w/ them 
																											//for a full understanding.
			}
		}
}
}
