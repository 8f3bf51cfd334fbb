using UnityEngine;

namespace FENDEVEX
{
	public class Bazooka_BulletRenderer : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private Bazooka_Master bazookaMasterScript;								//References the master script of the gun that is being used.
		private Renderer[] myRenderers;											//References this object's renderers.




		private void Start()
		{
			SetInititalReferences();

			bazookaMasterScript.OnHitDefault += DisableMyRenderers;				//Only disables the mesh not the main particle system. 
																				//This is more important if you are using particles accross multiple guns.
		}




		private void OnDestroy()
		{
			bazookaMasterScript.OnHitDefault -= DisableMyRenderers;				//Unsubscribing the method.
		}




		private void SetInititalReferences()
		{
			myTransform = transform;
			bazookaMasterScript = myTransform.parent.GetComponent<Bazooka_Master>();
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
