using UnityEngine;

namespace EVP
{
	/// <summary>
	/// One of the menu's level buttons. GameController reads the three statics when the mission
	/// scene loads, so they are set before the menu loads it.
	/// </summary>
	public class LevelSelection : MonoBehaviour {

		public int LevelNumber;
		public string[] LoadingTxt;		// the nine loading screen texts
		public Texture LoadingLvlImg;
		public MenuManager MenuMngr;

		public void SelectLevel(string SceneName)
		{
			GameController.CurLevleName = LevelNumber;
			GameController.LoadingIngameTxt = LoadingTxt;
			GameController.LoadingLvlImgInGame = LoadingLvlImg;
			MenuMngr.LoadLevel(SceneName);
		}
	}
}
