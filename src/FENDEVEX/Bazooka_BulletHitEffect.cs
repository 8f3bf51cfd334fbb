using UnityEngine;

namespace FENDEVEX
{
	public class Bazooka_BulletHitEffect : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private Bazooka_Master bazookaMasterScript;								//References the master script of the gun that is being used.

		[SerializeField]
		private GameObject explosionPrefab;										//The prefab that is spawned when the bullet hits.




		private void Start()
		{
			SetInitialReferences();

			bazookaMasterScript.OnHitDefault += SpawnExplosionPrefab;			//Spawns the explosion wherever the bullet hits.
		}




		private void OnDestroy()
		{
			bazookaMasterScript.OnHitDefault -= SpawnExplosionPrefab;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bazookaMasterScript = myTransform.parent.GetComponent<Bazooka_Master>();
		}




		/// <summary>
		/// The effect is spawned unparented at the contact point with identity rotation, so it
		/// outlives the rocket's Destroy.
		/// </summary>
		private void SpawnExplosionPrefab(Vector3 hitPosition, Transform hitTransform)
		{
			if(explosionPrefab != null)
			{
				Instantiate(explosionPrefab, hitPosition, Quaternion.identity);
			}
		}

}
}
