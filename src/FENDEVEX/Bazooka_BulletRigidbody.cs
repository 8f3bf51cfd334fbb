using UnityEngine;

namespace FENDEVEX
{
	[RequireComponent (typeof(Rigidbody))]									//The rigidbody makes sure it doesn't travel in air. The bullet will not work if it is removed
																			//as the rigidbody stops the box collider from having an issue.
	public class Bazooka_BulletRigidbody : MonoBehaviour

	{
		private Transform myTransform;										//References this object's transform component.
		private Rigidbody myRigidbody;										//References this object's rigidbody component.
		private Bazooka_Master bazookaMasterScript;							//References the master script of the gun that is being used.




		private void OnEnable()
		{
			SetInitialReferences();

			bazookaMasterScript.OnPlayerInputBazooka += EnableRigidbody;
				//This ensures that the bullet is not mid-air when placed into the hierarchy.
		}




		private void OnDisable()
		{
			bazookaMasterScript.OnPlayerInputBazooka -= EnableRigidbody;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bazookaMasterScript = myTransform.parent.GetComponent<Bazooka_Master>();
			
			if(transform.GetComponent<Rigidbody>() != null)				//This is a check to see if there is a Rigidbody on this object.
			{
				myRigidbody = GetComponent<Rigidbody>();
			}

			// Runs inside OnEnable, where this.enabled is true, so the bullet starts kinematic and
			// stays put while held by the bazooka.
			DisableRigidbody();											//To deal with the issue of the Rigidbody referenced to for a moment - See AttemptLauch Method.
		}



	
		
		private void EnableRigidbody()									//Here to be sure that the rigidbody works correctly. 
		{
			if(myRigidbody != null)
			{
				// Makes the body dynamic on firing. AttemptLaunch also sets this.
				myRigidbody.isKinematic = false;
			}
		}




		private void DisableRigidbody()									//This is fixing the issue that the rigidbody has.
		{
			if(myRigidbody != null)
			{
				myRigidbody.isKinematic = this.enabled;
			}
		}
}
}
