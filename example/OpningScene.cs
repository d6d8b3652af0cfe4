/*
 * Builds the story scene. It adds a camera and a UI root holding an OpningContorller, gives the
 * controller an audio source, a story label that fades in over one second and a darkening sprite,
 * and adds a full-screen button that calls its DoClick.
 */
using UnityEngine;

// 物語のシーン "Opning"
public static class OpningScene
{
	public static void Build()
	{
		GameObject camera = global::Build.Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject ui = global::Build.Obj("UI Root");
		OpningContorller oc = global::Build.Add<OpningContorller>("OpningContorller", ui);
		oc.audio = oc.gameObject.AddComponent<AudioSource>();

		// 物語の文: 一行ごとにフェードイン・アウト
		oc.TextLabel = global::Build.Label("TextLabel", ui, "", false);
		TweenAlpha textFade = global::Build.Tween<TweenAlpha>(oc.TextLabel.gameObject, 1f);
		textFade.from = 0f;
		textFade.to = 1f;

		// 終わりの暗転: 表示されると暗くなる
		GameObject feed = global::Build.Sprite("Feed", ui, false).gameObject;
		TweenAlpha feedFade = global::Build.Tween<TweenAlpha>(feed, 1.5f);
		feedFade.from = 0f;
		feedFade.to = 1f;
		feedFade.enabled = true;
		oc.feed = feed;

		// 画面全体のボタン
		global::Build.Button("StoryButton", ui, oc, "DoClick");
	}
}
