using UnityEngine;

namespace FENDEVEX
{
	//Only need it on the child bullets, not needed on the master bullet. If it is there it will still work about the bullet won't be seen or used.
	//You can however remove them from the master bullet. Or remove the script directly.

	public class Bazooka_BulletLayers : MonoBehaviour

	{
		private BazookaBullet_Master bulletMasterScript;							//References the master script of the gun that is being used.
		private Transform myTransform;												//References this object's transform component.
		/// <summary>
		/// This layer must exist in the project's layer settings. NameToLayer returns -1 for an
		/// unknown name.
		/// </summary>
		private string layerName = "Mountain";										//It is easier to set this here. If you have multiple types of guns
																					//then create other scripts to change this string like I did for the
																					//RayBullet_Layers.



		private void OnEnable()
		{
			SetInitialReferences();

			// OnBulletLaunched is raised from AttemptLaunch after the bullet is detached and its
			// collider enabled.
			bulletMasterScript.OnBulletLaunched += SetLayer;						//Used to be sure that the bullet placed in the hierarchy is checked first so player to 
																					//tp bullet collisions don't occur.
		}




		private void OnDisable()
		{
			bulletMasterScript.OnBulletLaunched -= SetLayer;
		}




		private void SetInitialReferences()
		{
			bulletMasterScript = GetComponent<BazookaBullet_Master>();				
			myTransform = transform;
		}




		public void SetLayer()														//This is assigned to an event, so when the bullet is used, it is put into the 
																					//correct real at the first priority.

		{
			myTransform.gameObject.layer =  LayerMask.NameToLayer(layerName);		//Main bullet is set to layer.


			// Only direct children are changed. Grandchildren keep their original layer.
			foreach (Transform child in myTransform)								//If the bullet has children objects on it for particles etc, those objects are
			{																		//set to the same layer as the master.
				child.gameObject.layer = LayerMask.NameToLayer(layerName);
			}
		}
}
}
