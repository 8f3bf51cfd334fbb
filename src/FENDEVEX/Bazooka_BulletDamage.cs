using UnityEngine;

namespace FENDEVEX
{
	//Only need it on the child bullets, not needed on the master bullet. If it is there it will still work about the bullet won't be seen or used.
	//You can however remove them from the master bullet. Or remove the script directly.

	public class Bazooka_BulletDamage : MonoBehaviour

	{
		private Transform myTransform;											//References this object's transform component.
		private BazookaBullet_Master bulletMasterScript;							//References this bullet's own master script, which raises only its own hits.
	
		[SerializeField]
		private int damage;														//The amount of damage the bullet will deal to enemies.




		private void Start()
		{
			SetInitialReferences();

			bulletMasterScript.OnHitEnemy += ApplyDamage;						//Used to deal with colliding with enemies.
		}




		private void OnDestroy()
		{
			bulletMasterScript.OnHitEnemy -= ApplyDamage;
		}




		private void SetInitialReferences()
		{
			myTransform = transform;
			bulletMasterScript = GetComponent<BazookaBullet_Master>();
		}




		/// <summary>
		/// Called once for each enemy collider inside the blast radius. Enemy_TakeDamage is tried
		/// first, and an enemy with neither component takes no damage.
		/// </summary>
		private void ApplyDamage(Vector3 hitPosition, Transform hitTransform)
		{
			if(hitTransform.tag == GameManager_TagReferences._enemyTag)				//Checks to see if the bullet has hit an enemy. If so then apply the damage.
			{
				if(hitTransform.GetComponent<Enemy_TakeDamage>() != null)			//Checks to see which enemy type they are (TP or 'TPS').
				{
					hitTransform.GetComponent<Enemy_TakeDamage>().ProcessDamage(damage);
				}

				else if(hitTransform.GetComponent<WeekendDrive.Nazilla_TakeDamage>() != null)
				{
					hitTransform.GetComponent<WeekendDrive.Nazilla_TakeDamage>().ProcessDamage(damage);
				}
			}
		}
}
}
