using UnityEngine;

namespace FENDEVEX
{
	public class Bazooka_BulletParticleTrail : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private Bazooka_Master bazookaMasterScript;								//References the master script of the gun that is being used.

		[SerializeField]
		private GameObject particleTrail;										//The trail that is attached to the bullet. 




		/// <summary>
		/// The trail is switched on at launch and off at the first impact. A null particleTrail
		/// makes both handlers do nothing.
		/// </summary>
		private void Start()
		{
			SetInitialReferences();

			// Every bullet still subscribed to this master receives each later shot as well.
			bazookaMasterScript.OnPlayerInputBazooka += ActivateParticleSystem;	//Ensures that the particle buttonssystem is activated when the bullet is launched.
			bazookaMasterScript.OnHitDefault += DeactivateParticleSystem;		//Ensures that the particle buttonssystem is de-activated when the bullet is hits something.
		}




		private void OnDestroy()
		{
			bazookaMasterScript.OnPlayerInputBazooka -= ActivateParticleSystem;
			bazookaMasterScript.OnHitDefault -= DeactivateParticleSystem;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bazookaMasterScript = myTransform.parent.GetComponent<Bazooka_Master>();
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
