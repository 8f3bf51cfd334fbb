using UnityEngine;

namespace FENDEVEX
{
	public class Bazooka_BulletRenderer : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private BazookaBullet_Master bulletMasterScript;							//References this bullet's own master script, which raises only its own hits.
		private Renderer[] myRenderers;											//References this object's renderers.




		private void Start()
		{
			SetInitialReferences();

			bulletMasterScript.OnHitDefault += DisableMyRenderers;				//Only disables the mesh not the main particle system. 
																				//This is more important if you are using particles accross multiple guns.
		}




		private void OnDestroy()
		{
			bulletMasterScript.OnHitDefault -= DisableMyRenderers;				//Unsubscribing the method.
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bulletMasterScript = GetComponent<BazookaBullet_Master>();
		}




		private void DisableMyRenderers(Vector3 pos, Transform tForm)
		{
			// Renderers are fetched at hit time, so the search covers this object and its children
			// as they are at impact. This hides the rocket for the 2 s before Destroy removes it.
			myRenderers = GetComponentsInChildren<Renderer>();						//Grabbing all the renderers attached to this bullet. This "should" include the master bullet.

			foreach (Renderer r in myRenderers)
			{
				r.enabled = false;													//This will disable all the attached renderers.
			}
		}
}
}
