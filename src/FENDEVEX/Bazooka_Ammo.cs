using UnityEngine;
using System.Collections;

namespace FENDEVEX
{
	/// <summary>
	/// Keeps the magazine count for one bazooka and refills it from the player's ammo box entry
	/// whose name equals ammoName. A reload only produces a loaded rocket when OnReloadComplete
	/// runs.
	/// </summary>
	public class Bazooka_Ammo : MonoBehaviour
	{
		private Bazooka_Master bazookaMasterScript;										//References this Bazooka's master script.
		private Player_Master playerMasterScript;										//References the player's master script if it exists. (Used in Events).
		private GameObject player;														//References this game's player.
		private Player_AmmoBox ammoBoxScript;											//References the player's ammo box. This is what hols all the ammo for the gun.
		private Transform myTransform;													//References this object's transform component.
	
	
	
		[SerializeField]
		[Tooltip("How many bullets in a magazine?")]
		private int clipSize;															//The amount of bullets that this gun can hold in one magazine.
	
		[SerializeField]
		[Tooltip("The name of the ammo must match a name in the Player's AmmoBox.")]
		private string ammoName;														//The player's ammo box will contain a list of ammo and their names. This name is what references the specific ammo.
	
		[Tooltip("The ammo currently in the gun. If you set this too high the Sanity check will catch it and set it to the clip size.")]
		public int currentAmmo;															//The current ammo in the gun.
	
		private Animator myAnimator;													//The animator attached to this gun. Used for reloading. If none is attached just enter a value in the reload time. 
	
		[SerializeField]
		[Tooltip("If no animation is being used then the gun just reloads after some delay. If you are using an animation then no need to enter a value here.")]
		private float reloadTime;														//How long the gun takes to reload. This can be entered manually here, or will have no effect if an animation is present.
		
		[Tooltip("This is the bullet that will be used as a rocket. It needs a BazookaBullet_Master script.")]
		[SerializeField]
		private GameObject bullet;														//This is the bullet prefab used by the gun. 
	
		[SerializeField]
		[Tooltip("This is the local position within the bazooka that the bullet should be spawned at.")]
		private Vector3 localSpawnPosition;												//This is the location that the bullet is spawned at. 
			


		private void OnEnable()
		{
			// Must run first, because every subscription below uses bazookaMasterScript and the
			// reload and UI methods use ammoBoxScript.
			SetInitialReferences();

			// The count is clamped before CheckAmmoStatus so that BazookaIsLoaded is set from a
			// legal value.
			StartingSanityCheck();

			// DeductAmmo is subscribed before CheckAmmoStatus, so a shot lowers the count before
			// the status check runs. For example, 1 round becomes 0, and BazookaIsLoaded is then
			// set false.
			bazookaMasterScript.OnPlayerInputBazooka += DeductAmmo;
			bazookaMasterScript.OnPlayerInputBazooka += CheckAmmoStatus;
			bazookaMasterScript.OnRequestReload += TryToReload;
			bazookaMasterScript.OnRequestBazookaReset += ResetBazookaReloading;
			// Trying to use an unloaded bazooka also starts a reload, provided matching ammo is
			// carried.
			bazookaMasterScript.OnBazookaNotUsable += TryToReload;
			
			if(playerMasterScript != null)
			{
				playerMasterScript.OnAmmoChanged += UIAmmoUpdateRequest;
			}

			CheckAmmoStatus();
			// The refresh is delayed because Bazooka_AmmoUI subscribes in its own OnEnable, and
			// the order of that call relative to this one is not fixed.
			StartCoroutine(UpdateAmmoUIWhenEnabling());
		}




		private void OnDisable()
		{
			bazookaMasterScript.OnPlayerInputBazooka -= DeductAmmo;
			bazookaMasterScript.OnPlayerInputBazooka -= CheckAmmoStatus;
			bazookaMasterScript.OnRequestReload -= TryToReload;
			bazookaMasterScript.OnRequestBazookaReset -= ResetBazookaReloading;
			bazookaMasterScript.OnBazookaNotUsable -= TryToReload;

			if(playerMasterScript != null)
			{
				playerMasterScript.OnAmmoChanged -= UIAmmoUpdateRequest;
			}

			// Clears IsReloading so that a reload interrupted by disabling does not leave the flag
			// set and block TryToReload later.
			ResetBazookaReloading();
		}




		private void DeductAmmo()
		{
			// No lower bound is applied here. CheckAmmoStatus, subscribed right after this, sets
			// any negative value back to 0.
			currentAmmo --;

			UIAmmoUpdateRequest();
		}




		/// <summary>
		/// Starts a reload only when matching carried ammo is above 0, the magazine is not full,
		/// and no reload is running. With an Animator, the "Reload" animation must call
		/// OnReloadComplete, or IsReloading stays true.
		/// </summary>
		private void TryToReload()
		{
			//Check ammo box to see if can reload.

			//Found in AmmoBox Script. Firstly I search through the list of ammo in the box.
			for (int i = 0; i < ammoBoxScript.typesOfAmmunition.Count; i++)
			{
				//Secondly, when the ammobox is found, I need to make sure that this gun is the right type. If it is then continue on.
				if(ammoBoxScript.typesOfAmmunition[i].ammoName == ammoName)
				{
					//Thirdly, if this is indeed the ammo needed for this gun, make sure there is ammo in the ammo box left to shoot.
					if(ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried > 0 && currentAmmo != clipSize && bazookaMasterScript.IsReloading == false)
						//currentAmmo != clipSize - this makes sure the gun doesn't reload if it is already full.
						//IsReloading == false - this stops infinite reloading.
					{
						bazookaMasterScript.BazookaIsLoaded = false;
						// This flag is what makes repeat requests ignored until OnReloadComplete
						// or ResetBazookaReloading clears it.
						bazookaMasterScript.IsReloading = true;

						//Check to see if the gun has an animation. If it does play it, if not start the coroutine that acts as an animation.
						if(myAnimator != null)
						{
							myAnimator.SetTrigger("Reload");
						}

						else
						{
							StartCoroutine(ReloadWithoutAnimation());
						}
					}
				}
			}
		}




		private void CheckAmmoStatus()
		{
			if(currentAmmo <= 0)			//If the gun goes below 0 then change the value back to 0 and tell the gun it cannot be used.
			{
				currentAmmo = 0;
				bazookaMasterScript.BazookaIsLoaded = false;
			}
	
			else if(currentAmmo > 0)		//If the ammo is more than 0 then tell the gun that it is good to be used.
			{
				bazookaMasterScript.BazookaIsLoaded = true;
			}
		}




		private void StartingSanityCheck()
		{
			//Checks to see if the gun has a starting ammo that is higher than its magazine size, will set it back down if so.
			if(currentAmmo > clipSize)
			{
				currentAmmo = clipSize;
			}
		}





		/// <summary>
		/// Raises the event once for each matching entry. If no entry matches ammoName, the UI is
		/// never updated.
		/// </summary>
		private void UIAmmoUpdateRequest()
		{
			//Get the correct information from the ammobox and then update the UI with the new information.
			for (int i = 0; i < ammoBoxScript.typesOfAmmunition.Count; i++)
			{
				if(ammoBoxScript.typesOfAmmunition[i].ammoName == ammoName)
				{
					//Once all the information is gathered, pass it through the Bazooka Event System so any UI scripts can access it.
					bazookaMasterScript.CallEventAmmoChanged(currentAmmo, ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried);
				}
			}
		}




		public void OnReloadComplete()				//This will be called via an animation. This is the key part to swapping out magazines.
		{
			//Check the ammbox and ammo carried. This is intersting as it means more ammo will be put
			//into the gun than a normal magazine. This allows for more efficient ammo management that involves reloading.
			for (int i = 0; i < ammoBoxScript.typesOfAmmunition.Count; i++)
			{
				//Finds the ammo, sees how much is needed.
				if(ammoBoxScript.typesOfAmmunition[i].ammoName == ammoName)
				{
					// Example: clipSize 1, currentAmmo 0, carried 3 gives a magazine of 1 and
					// carried 2. With clipSize 4, currentAmmo 1 and carried 2, the result is
					// magazine 3 and carried 0.
					int bulletsNeeded = clipSize - currentAmmo;

					//If the player has enough ammmo to complete the reload, no ammo is wasted.
					if(ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried >= bulletsNeeded)
					{
						currentAmmo = currentAmmo + bulletsNeeded;
						ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried = ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried - bulletsNeeded;
						CheckAmmoStatus();
					}

					//If the player does not have enough to complete the reload, all the ammo is given and the player runs out.
					else if(ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried < bulletsNeeded && ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried != 0)
					{
						currentAmmo = currentAmmo + ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried;
						ammoBoxScript.typesOfAmmunition[i].ammoCurrentCarried = 0;
						CheckAmmoStatus();
					}

					InstantiateBullet();

					bazookaMasterScript.IsReloading = false;
					bazookaMasterScript.BazookaIsLoaded = true;

					UIAmmoUpdateRequest();	//Just in case the player doesn't move after the gun has been reloaded.
					// Only the first entry with this ammoName is drawn from.
					break;
				}
			}
		}




		/// <summary>
		/// Acts as a timer in place of the animation when no Animator is present.
		/// </summary>
		private IEnumerator ReloadWithoutAnimation()
		{
			yield return new WaitForSeconds(reloadTime);

			OnReloadComplete();
		}




		private void ResetBazookaReloading()
		{
			bazookaMasterScript.IsReloading = false;
			CheckAmmoStatus();
			UIAmmoUpdateRequest();
		}





		private IEnumerator UpdateAmmoUIWhenEnabling()
		{

			yield return new WaitForSeconds(0.05f);

			UIAmmoUpdateRequest();
		}




		private void SetInitialReferences()
		{
			// _player must already be set when this OnEnable runs, because player.GetComponent
			// below dereferences it.
			player = GameManager_TagReferences._player;											//References the tagged player.
			bazookaMasterScript = GetComponent<Bazooka_Master>();								//References the master script.
			ammoBoxScript = player.GetComponent<Player_AmmoBox>();								//References the player's ammo box.
			myTransform = transform;															//References this object's transform.


			//Check to see if this gun has an Animator component on it.
			if(GetComponent<Animator>() != null)
			{
				myAnimator = GetComponent<Animator>();											//References this object's animator.
			}


			//Checking to see if there is a player master. As TPS don't have them this needs to be done to elimiate errors.
			if(GameObject.Find(GameManager_TagReferences._playerTag) != null)
			{
				playerMasterScript = GameObject.Find(GameManager_TagReferences._playerTag).GetComponent<Player_Master>();	//References the player's master script if one exists. (Used for events).
			}
		}




		private void InstantiateBullet()
		{
			// Bullet scripts find Bazooka_Master through transform.parent, Bazooka_BulletRigidbody
			// in its OnEnable, which runs inside Instantiate, so the bullet is parented there.
			GameObject currentBullet = (GameObject)Instantiate(bullet, myTransform.position, myTransform.rotation, myTransform);

			// Set after parenting, so the position is relative to the bazooka.
			currentBullet.transform.localPosition = localSpawnPosition;
		}

}
}
