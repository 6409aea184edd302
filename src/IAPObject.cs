/*
 * Defines a Unity asset describing one purchasable item: its Unity IAP product type, separate
 * identifiers for the App Store and Google Play, display name, price text, description, picture
 * and an integer cost. IsAvailable is hidden from the Inspector.
 */
using UnityEngine;

using UnityEngine.Purchasing;


[System.Serializable]
public class IAPObject : ScriptableObject {

	[Tooltip("Type d'object sur le store")]
	public ProductType productType;
	[Tooltip("Image de l'item")]
	public Sprite picture;
	[HideInInspector]
	public bool IsAvailable;

	[Tooltip("Objet achetable sur le store?")]
	public bool storeItem = true;
	[Tooltip("Identifiant du produit")]
	public string unityIAPID = string.Empty;
	[Tooltip("Identifiant du produit sur l'App Store")]
	public string productIdentifierApple = string.Empty;
	[Tooltip("Identifiant du produit sur Google Play")]
	public string productIdentifierAndroid = string.Empty;

	public string objectName = "Object Name";
	public string priceString = string.Empty;
	public string description = string.Empty;
	public int cost = 10;
}
