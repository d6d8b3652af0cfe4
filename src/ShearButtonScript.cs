using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ShearButtonScript : MonoBehaviour {
	private string postTextJp;

	private string postTextEn = "I'm playing Knights of Dungeon!\n #KnightsofDungeon \nhttps://knightsofdungeon.example/en/";

	public void ShearButton(){
		StartCoroutine (Share ());
	}
	
	private string imagePath {
		get {
			return Application.persistentDataPath + "/" + "image.png";
		}
	}
	public IEnumerator Share () {
		// The file is written after rendering, maybe some frames later, so the old one is removed
		// and this waits until the new one is there. It is read back from persistentDataPath.
		File.Delete(imagePath);
		Application.CaptureScreenshot("image.png");
		
		while (!File.Exists(imagePath)) yield return new WaitForEndOfFrame();
		if(GlobalParam.langage == 0)
		{
			// The stage shown in the post is saved progress plus one.
			postTextJp = "ナイツ オブ ダンジョンやってます\n" + "最高到達ステージ " + ((PlayerPrefs.GetInt("GiftMissonProgress8") + 1)) +" #ナイツオブダンジョン \nhttps://knightsofdungeon.example/" ;
			
			AndroidSocialGate.ShareTwitterGif(imagePath,postTextJp);
			
		}else{
			Texture2D ScreenTex = new Texture2D( 0, 0); 
			// LoadImage resizes the 0x0 texture to match the PNG.
			ScreenTex.LoadImage(LoadBytes(imagePath));
			AndroidSocialGate.StartShareIntent("Knights of Dungeon",postTextEn, ScreenTex,"");
		}
		yield return new WaitForSeconds(1f);
	}

	private byte[] LoadBytes(string path)
	{
		FileStream fs = new FileStream(path,FileMode.Open);
		BinaryReader bin = new BinaryReader(fs);
		Byte[] bytes = bin.ReadBytes((int)bin.BaseStream.Length);
		bin.Close();
		return bytes;
	}
}
