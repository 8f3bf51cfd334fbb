using UnityEngine;
using UnityEngine.UI;

namespace FENDEVEX
{
	/// <summary>
	/// Writes OnAmmoChanged counts into two InputFields under a child named "CanvasAmmo". If the
	/// canvas or a field is missing, that reference stays null and its update is skipped.
	/// </summary>
	public class Bazooka_AmmoUI : MonoBehaviour
	{
		private InputField currentAmmoField;						//The UI element that shows how much ammo there is in the magazine.
		private InputField carriedAmmoField;						//The UI element that shows how much more ammo you have.
	
		private Transform myTransform;								//References this object's transform component.
		private Bazooka_Master bazookaMasterScript;					//Referneces this object's master script.
		private Transform canvasAmmo;								//References the UI canvas that displays the ammo information.




		private void OnEnable()
		{
			SetInitialReferences();

			bazookaMasterScript.OnAmmoChanged += UpdateUI;				//Events to check whenever an action has been performed by the player so the UI can be updated.
		}




		private void OnDisable()
		{
			bazookaMasterScript.OnAmmoChanged -= UpdateUI;
		}




		private void SetInitialReferences()
		{
			bazookaMasterScript = GetComponent<Bazooka_Master>();
			myTransform = transform;

			FindCanvasAmmo();
			FindInputFields();
		}




		private void UpdateUI(int currentAmmo, int carriedAmmo)
		{
			if(currentAmmoField != null)
			{
				currentAmmoField.text = currentAmmo.ToString();
			}

			if(carriedAmmoField != null)
			{
				carriedAmmoField.text = carriedAmmo.ToString();
			}
		}




		private void FindCanvasAmmo()
		{
			// FindChild with a plain name searches direct children only, so a deeper "CanvasAmmo"
			// is not found.
			if(myTransform.FindChild("CanvasAmmo") != null)
			{
				canvasAmmo = myTransform.FindChild("CanvasAmmo");
			}
		}




		private void FindInputFields()
		{
			if(canvasAmmo != null)
			{
				FindCurrentInputField(canvasAmmo, "InputFieldCurrentAmmo");
				FindCarriedInputField(canvasAmmo, "InputFieldCarriedAmmo");
			}
		}




		/// <summary>
		/// Recurses depth-first through the hierarchy below transformToSearch. A match stops the
		/// loop at that level only.
		/// </summary>
		private void FindCurrentInputField(Transform transformToSearch, string tName)
		{
			foreach (Transform child in transformToSearch)
			{
				if(transformToSearch.name == tName)
				{
					currentAmmoField = transformToSearch.GetComponent<InputField>();
					break;
				}
				
				FindCurrentInputField(child, tName);
			}
		}




		private void FindCarriedInputField(Transform transformToSearch, string tName)
		{
			foreach (Transform child in transformToSearch)
			{
				if(transformToSearch.name == tName)
				{
					carriedAmmoField = transformToSearch.GetComponent<InputField>();
					break;
				}
				
				FindCarriedInputField(child, tName);
			}
		}
}
}
