using UnityEngine;

namespace FENDEVEX
{
	public class Bazooka_BulletHitEffect : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private BazookaBullet_Master bulletMasterScript;							//References this bullet's own master script, which raises only its own hits.

		[SerializeField]
		private GameObject explosionPrefab;										//The prefab that is spawned when the bullet hits.




		private void Start()
		{
			SetInitialReferences();

			bulletMasterScript.OnHitDefault += SpawnExplosionPrefab;			//Spawns the explosion wherever the bullet hits.
		}




		private void OnDestroy()
		{
			bulletMasterScript.OnHitDefault -= SpawnExplosionPrefab;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bulletMasterScript = GetComponent<BazookaBullet_Master>();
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
