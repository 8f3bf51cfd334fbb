using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// A standard zombie's health: damage lowers it, and the zombie is destroyed at 0.
	/// </summary>
	public class Enemy_TakeDamage : MonoBehaviour
	{
		[SerializeField]
		private int health = 100;													//The zombie's health.




		public void ProcessDamage(int damage)
		{
			health -= damage;

			if(health <= 0)
			{
				Destroy(gameObject);
			}
		}
}
}
