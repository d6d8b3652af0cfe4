/*
 * Builds the character creation scene around one UnitBuilDer. Most controls are buttons that call
 * a UnitBuilDer method by name, and the builder is also given the camera, sound controller,
 * labels, windows and black fade. The order matters only for the sound controller, which must
 * exist before the builder.
 */
using UnityEngine;

// キャラクター作成のシーン "UnitBuildSean"
public static class UnitBuildScene
{
	public static void Build()
	{
		// カメラ (全身表示の位置)
		GameObject cameraObj = global::Build.Obj("Main Camera");
		cameraObj.tag = "MainCamera";
		Camera camera = cameraObj.AddComponent<Camera>();
		camera.orthographicSize = 1.2f;
		// With the avatar at the origin turned 180° about y, the camera at z = -5 faces it, and
		// the small orthographic size frames the whole body.
		cameraObj.transform.position = new Vector3(0f, 1.22f, -5f);

		GameObject ui = global::Build.Obj("UI Root");

		// 音 (UnitBuilDer の Awake より先に Awake させるため先に作る)
		SoundController sc = global::Build.Add<SoundController>("SoundController");
		UIButton soundButton = global::Build.Add<UIButton>("SoundButton", ui, false);
		Assets.SoundSetup(sc, cameraObj, soundButton);

		GameObject builderObj = global::Build.Obj("UnitBuilDer");
		UnitBuilDer ub = builderObj.AddComponent<UnitBuilDer>();
		ub.avaterPos = Vector3.zero;
		ub.avaterRotation = new Vector3(0f, 180f, 0f);
		ub.soundController = sc;
		ub._camera = camera;
		// The same Camera fills both fields.
		ub.mainCamera = camera;
		ub.tapEffect = global::Build.Add<ParticleSystem>("TapEffect");

		// 名前
		ub.nameLabel = global::Build.Label("NameLabel", ui);
		global::Build.Button("NameButton", ui, ub, "InputName", "Name");

		// 性別 (表示されるのは今と違う方のボタン)
		ub.sexChangeButton = new GameObject[2];
		ub.sexChangeButton[0] = global::Build.Button("SexChangeButton0", ui, ub, "SexChange", "Male").gameObject;
		ub.sexChangeButton[1] = global::Build.Button("SexChangeButton1", ui, ub, "SexChange", "Female").gameObject;

		// 顔・髪・髪の色
		ub.faceLabel = global::Build.Label("FaceLabel", ui);
		global::Build.Button("FaceNextButton", ui, ub, "FaceNextButton", ">");
		global::Build.Button("FaceBackButton", ui, ub, "FaceBackButton", "<");
		ub.heirLabel = global::Build.Label("HeirLabel", ui);
		global::Build.Button("HeirNextButton", ui, ub, "HeirNextButton", ">");
		global::Build.Button("HeirBackButton", ui, ub, "HeirBackButton", "<");
		ub.heirColorLabel = global::Build.Label("HeirColorLabel", ui);
		global::Build.Button("HeirColorNextButton", ui, ub, "HeirColorNextButton", ">");
		// Buttons are bound to method names as strings, so renaming a UnitBuilDer method means
		// changing these strings too. This button calls HeirBackColorButton, whose word order
		// differs from its own name.
		global::Build.Button("HeirColorBackButton", ui, ub, "HeirBackColorButton", "<");

		global::Build.Button("CameraButton", ui, ub, "CameraChange", "Camera");
		global::Build.Button("OKButton", ui, ub, "OKButton", "OK");

		// 転生後に出る案内
		ub.CharaChangeWindow = global::Build.Obj("CharaChangeWindow", ui, false);
		global::Build.Label("CharaChangeText", ub.CharaChangeWindow, "You can change your look.");
		global::Build.Button("CharaChangeYesButton", ub.CharaChangeWindow, ub, "CharaChangeYesButton", "OK");

		// 決定の確認
		ub.yesNoWindow = global::Build.Obj("YesNoWindow", ui, false);
		global::Build.Label("YesNoText", ub.yesNoWindow, "Start with this character?");
		global::Build.Button("YesButton", ub.yesNoWindow, ub, "YesButton", "Yes");
		global::Build.Button("NoButton", ub.yesNoWindow, ub, "NoButton", "No");

		// 黒い幕: 始めに明け、決定で逆再生して暗くなる
		ub.blackFeed = global::Build.Sprite("BlackFeed", ui).gameObject;
		TweenAlpha fade = global::Build.Tween<TweenAlpha>(ub.blackFeed, 1f);
		// The fade starts fully opaque and clears over one second when the scene opens.
		fade.from = 1f;
		fade.to = 0f;
		fade.enabled = true;
	}
}
