using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// Fires the Animator "Shoot" trigger on every OnPlayerInputBazooka. With no Animator, the
	/// event is ignored.
	/// </summary>
	public class Bazooka_Animate : MonoBehaviour
		{
			private Bazooka_Master bazookaMasterScript;			//Referneces this object's master script.
			private Animator myAnimator;						//Referneces this object's animator.



			private void OnEnable()
			{
				SetInitialReferences();

				bazookaMasterScript.OnPlayerInputBazooka += PlayShootAnimation;
			}




			private void OnDisable()
			{
				bazookaMasterScript.OnPlayerInputBazooka -= PlayShootAnimation;
			}




			private void SetInitialReferences()
			{
				bazookaMasterScript = GetComponent<Bazooka_Master>();	//Only the animator is set here. If this isn't present Unity will produces errors.

				if(transform.GetComponent<Animator>() != null)			//Adding in this null check it just for cases where no animator is used for a gun.
				{
					myAnimator = GetComponent<Animator>();
				}
			}




			private void PlayShootAnimation()
			{
				if(myAnimator != null)
				{
					myAnimator.SetTrigger("Shoot");
				}
			}
}
}
