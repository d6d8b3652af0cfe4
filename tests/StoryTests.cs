/*
 * Plays a fresh start through the opening story scene "Opning", into character creation in
 * "UnitBuildSean", and on to the Dungeon scene at stage 1. The story advances on StoryButton
 * presses with timed waits. ReadStory is the shared path through it for the test that starts at
 * creation. Creation choices are checked in PlayerPrefs keys with the slot suffix 0.
 */
using UnityEngine;
using Xunit;

// 物語とキャラクター作成
public class StoryTests
{
	// 物語を最後まで読んでキャラクター作成へ
	static void ReadStory()
	{
		// Four presses spaced 2.5 s apart pass all the lines, and the final wait lets the next
		// scene load.
		Play.Fresh();
		Play.Wait(1.5f);
		for (int i = 0; i < 4; i++)
		{
			Play.Click("StoryButton");
			Play.Wait(2.5f);
		}
		Play.Wait(2.5f);
	}

	[Fact]
	public void StoryShowsFourLinesThenCharacterCreation()
	{
		Play.Fresh();
		Assert.Equal("Opning", Application.loadedLevelName);
		// 最初の行の前の押下は効かない
		Play.Click("StoryButton");
		Play.Wait(1.5f);
		Assert.True(Play.Shows("You are a nameless"));
		// 受け付けた直後の二度目の押下は同じ行を飛ばさない
		Play.Click("StoryButton");
		Play.Click("StoryButton");
		Play.Wait(2.5f);
		Assert.True(Play.Shows("You have come to this dungeon"));
		Play.Click("StoryButton");
		Play.Wait(2.5f);
		Assert.True(Play.Shows("I will get to the bottom"));
		Play.Click("StoryButton");
		Play.Wait(2.5f);
		Assert.True(Play.Shows("It's the only thing"));
		Play.Click("StoryButton");
		// The fifth press leaves the story, and the longer wait covers the scene load.
		Play.Wait(3.5f);
		Assert.Equal("UnitBuildSean", Application.loadedLevelName);
		Assert.True(Play.Shows("Strider"));
		// 音量をまだ保存していない最初の起動でも効果音は鳴る
		Assert.Equal(1f, Play.Get<SoundController>("SoundController").audio.volume);
	}

	[Fact]
	public void CharacterCreationChoosesLookAndNameThenEntersStageOne()
	{
		ReadStory();
		Assert.Equal("UnitBuildSean", Application.loadedLevelName);
		// Choosing sex 1 hides its own button and shows the button for 0.
		Play.Click("SexChangeButton1");
		Assert.Equal(1, PlayerPrefs.GetInt("playerSex0"));
		Assert.NotNull(Game.Find("SexChangeButton0"));
		Assert.Null(Game.Find("SexChangeButton1"));
		// 顔は 0..4 で回る
		Play.Click("FaceBackButton");
		Assert.True(Play.Shows("Face-4"));
		Play.Click("FaceNextButton");
		Play.Click("FaceNextButton");
		Assert.True(Play.Shows("Face-1"));
		Assert.Equal(1, PlayerPrefs.GetInt("QuipedArmer0_0"));
		Play.Click("HeirNextButton");
		Assert.Equal(1, PlayerPrefs.GetInt("QuipedArmer1_0"));
		// 髪の色は 0..27 で回る
		Play.Click("HeirColorBackButton");
		Assert.True(Play.Shows("Hair Color-27"));
		Assert.Equal(27, PlayerPrefs.GetInt("HeirColor0"));
		// カメラ: 寄り (女性の高さ) と全身
		Camera cam = Camera.main;
		// The first press zooms to size 0.5 at the female height of 1.55 chosen above; the second
		// press returns to 1.2.
		Play.Click("CameraButton");
		Assert.Equal(0.5f, cam.orthographicSize);
		Assert.Equal(1.55f, cam.transform.position.y, 3);
		Play.Click("CameraButton");
		Assert.Equal(1.2f, cam.orthographicSize);

		// 名前: 空と 17 文字は断られる
		Play.Click("NameButton");
		// An empty name and a 17-letter name are refused, leaving "Strider"; 16 letters are
		// accepted.
		Play.Run("type ");
		Play.Click("NameButton");
		Play.Run("type ABCDEFGHIJKLMNOPQ");
		Assert.Equal("Strider", PlayerPrefs.GetString("UnitName0"));
		Play.Click("NameButton");
		Play.Run("type ABCDEFGHIJKLMNOP");
		Assert.Equal("ABCDEFGHIJKLMNOP", PlayerPrefs.GetString("UnitName0"));
		Assert.True(Play.Shows("NameLabel: ABCDEFGHIJKLMNOP"));

		// 確認中は編集できない、No で戻る
		Play.Click("OKButton");
		// While the confirmation is open, the face button is ignored.
		Play.Click("FaceNextButton");
		Assert.True(Play.Shows("Face-1"));
		Play.Click("NoButton");
		Assert.Null(Game.Find("YesNoWindow"));
		Play.Click("OKButton");
		Play.Click("YesButton");
		Play.Wait(2.5f);
		Assert.Equal("Dungeon", Application.loadedLevelName);
		Assert.True(Play.Shows("STAGE 1"));
		// A new game starts with gold "0", ClearDansion -1 and the opening-end flag set.
		Assert.Equal("0", PlayerPrefs.GetString("HaveGold"));
		Assert.Equal(-1, PlayerPrefs.GetInt("ClearDansion"));
		Assert.True(PlayerPrefs.HasKey("OpningEvenEndFlg"));
		Assert.Equal(1, GlobalParam.playerSex);
		Assert.NotNull(Play.Setting.playerControoler);
	}
}
