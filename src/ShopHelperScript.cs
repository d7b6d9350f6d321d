/*
 * Plays a button sound and toggles the shop panel on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHelperScript : MonoBehaviour {

public GameObject ShopPanel;

public void OpenShopPanel(){		
	  AudioManager.instance.PlaySound("Button");
      ShopPanel.SetActive(!ShopPanel.activeSelf);
}

}
