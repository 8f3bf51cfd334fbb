using UnityEngine;

namespace FENDEVEX
{
	public class Bazooka_BulletParticleTrail : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private BazookaBullet_Master bulletMasterScript;							//References this bullet's own master script, which raises only its own launch and hits.

		[SerializeField]
		private GameObject particleTrail;										//The trail that is attached to the bullet. 




		/// <summary>
		/// The trail is switched on at launch and off at the first impact. A null particleTrail
		/// makes both handlers do nothing.
		/// </summary>
		private void Start()
		{
			SetInitialReferences();

			bulletMasterScript.OnBulletLaunched += ActivateParticleSystem;		//Ensures that the particle buttonssystem is activated when the bullet is launched.
			bulletMasterScript.OnHitDefault += DeactivateParticleSystem;		//Ensures that the particle buttonssystem is de-activated when the bullet is hits something.
		}




		private void OnDestroy()
		{
			bulletMasterScript.OnBulletLaunched -= ActivateParticleSystem;
			bulletMasterScript.OnHitDefault -= DeactivateParticleSystem;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bulletMasterScript = GetComponent<BazookaBullet_Master>();
		}




		private void ActivateParticleSystem()
		{
			if(particleTrail != null)
			{
				particleTrail.SetActive(true);
			}
		}




		private void DeactivateParticleSystem(Vector3 pos, Transform hitTransform)
		{
			if(particleTrail != null)
			{
				particleTrail.SetActive(false);
			}

		}
}
}
